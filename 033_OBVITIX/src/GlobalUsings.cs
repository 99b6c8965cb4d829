// The callback forwarders of Module1 name the same native objects and records in three ways: the
// short names of Module1.cs, Module1.OrderAndAccountReplies.cs, Module1.TradeQueryReplies.cs and
// Module1.HistoryAndRtnReplies.cs (c.*), the TALBERIA names of Module1.FundAndMarginReplies.cs and
// the descriptive names of Module1.ReplyForwardersAndCrtRuntime.cs. These are the same types.

// The callback object the native API calls into (vtable, then the handle of the managed callbacks).
global using TALBERIA_THISTYPE = c.s4;
global using SpiHandle = c.s4;

// The native reply records under the names Module1.ReplyForwardersAndCrtRuntime.cs uses.
global using RspInfoField = c.Z7;
global using ExerciseResponse = c.s7;
global using LockQueryResponse = c.sr;
global using CombActionResponse = c.sy;
global using PositionCombineDetailResponse = c.so;
global using InstrumentResponse = c.s6;
global using CoveredShortResponse = c.sU;
global using ExerciseAssignResponse = c.sR;
global using TransferResponse = c.sL;
global using OptUnderlyResponse = c.sA;
global using SecuDepthMarketResponse = c.su;
global using HistOrderResponse = c.s0;
global using TradeResponse = c.sS;
global using OrderStatusResponse = c.s2;
global using ClientNoticeResponse = c.sF;
global using QryTransferResponse = CLR_Inter.TALBERIAStruct.TALBERIARspQryTransferField;
global using BankBalanceResponse = CLR_Inter.TALBERIAStruct.TALBERIARspQueryBankBalanceField;
global using BankAccountResponse = CLR_Inter.TALBERIAStruct.TALBERIARspQueryBankAccountField;
global using MultiCentreFundTransferResponse = CLR_Inter.TALBERIAStruct.TALBERIARspMultiCentreFundTransField;
global using BillContentResponse = CLR_Inter.TALBERIAStruct.TALBERIARspQueryBillContentField;
global using BillConfirmResponse = CLR_Inter.TALBERIAStruct.TALBERIARspBillConfirmField;
global using MarginResponse = CLR_Inter.TALBERIAStruct.TALBERIARspQryMarginField;
global using CommissionResponse = CLR_Inter.TALBERIAStruct.TALBERIARspQryCommissionField;
global using PositionDetailResponse = CLR_Inter.TALBERIAStruct.TALBERIARspQryPositionDetailField;
global using ExchangeRateResponse = CLR_Inter.TALBERIAStruct.TALBERIARspQryExchangeRateField;
global using SysConfigResponse = CLR_Inter.TALBERIAStruct.TALBERIARspQrySysConfigField;
global using DepthMarketDataResponse = CLR_Inter.TALBERIAStruct.TALBERIADepthMarketDataField;
global using FundTransferResponse = CLR_Inter.TALBERIAStruct.TALBERIARspFundTransField;
global using FundTransResponse = CLR_Inter.TALBERIAStruct.TALBERIARspQryFundTransField;
