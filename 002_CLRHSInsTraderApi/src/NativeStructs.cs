using System.Runtime.InteropServices;

// Native records of the vendor trader API as the callback forwarders read them. Character fields
// are fixed-width zero-terminated ANSI buffers; records that are read by byte offset only carry
// their size.

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsStopLossField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte OrderSysID[33];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte InstrumentID[81];
    public double OrderVolume;
    public double OrderPrice;
    public sbyte Direction;
    public sbyte OffsetFlag;
    public sbyte HedgeType;
    public sbyte OrderCommand;
    public double MinVolume;
    public double SpringPrice;
    public sbyte SwapOrderFlag;
    public double StopLossPrice;
    public double StopProfitPrice;
    public double BasePrice;
    public double LossFloatTicks;
    public sbyte LossPriceType;
    public double LossTimes;
    public sbyte ProfitPriceType;
    public double ProfitTimes;
    public double ClosePriceType;
    public double CloseFloatTicks;
    public sbyte StopType;
    public fixed sbyte StopID[33];
    public sbyte StopStatus;
    public int InsertDate;
    public int InsertTime;
    public int ContingentDate;
    public int ContingentTime;
    public fixed sbyte ErrorMsg[256];
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspInfoField
{
    public int ErrorID;
    public fixed sbyte ErrorMsg[256];
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsOrderField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte OrderSysID[33];
    public fixed sbyte BrokerOrderID[33];
    public int SessionID;
    public fixed sbyte OrderRef[33];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte InstrumentID[81];
    public sbyte Direction;
    public sbyte OffsetFlag;
    public sbyte HedgeType;
    public double OrderPrice;
    public double OrderVolume;
    public sbyte OrderStatus;
    public double TradeVolume;
    public double CancelVolume;
    public double TradePrice;
    public int TradingDay;
    public int InsertDate;
    public int InsertTime;
    public int ReportTime;
    public int OrderCommand;
    public double MinVolume;
    public double SpringPrice;
    public sbyte SwapOrderFlag;
    public sbyte ForceCloseReason;
    public fixed sbyte ErrorMsg[256];
    public fixed sbyte UnderlyingInstrID[81];
    public sbyte OrderSource;
    public fixed sbyte CombPositionID[33];
    public fixed sbyte ExchangeAccountID[33];
    public fixed sbyte ProxyOperatorID[33];
    public fixed sbyte ProjectID[33];
    public fixed sbyte StrategyID[33];
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsTradeField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte TradeID[33];
    public fixed sbyte OrderSysID[33];
    public fixed sbyte BrokerOrderID[33];
    public int SessionID;
    public fixed sbyte OrderRef[33];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte InstrumentID[81];
    public sbyte Direction;
    public sbyte OffsetFlag;
    public sbyte HedgeType;
    public double TradeVolume;
    public double TradePrice;
    public int TradingDay;
    public double TotalTradeVolume;
    public double OrderPrice;
    public double OrderVolume;
    public sbyte OrderStatus;
    public int TradeDate;
    public int TradeTime;
    public double Commission;
    public fixed sbyte UnderlyingInstrID[81];
    public fixed sbyte CombPositionID[33];
    public fixed sbyte ExchangeAccountID[33];
    public double CloseProfit;
    public double CloseProfitByDate;
    public fixed sbyte ProxyOperatorID[33];
    public fixed sbyte ProjectID[33];
    public fixed sbyte StrategyID[33];
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsExerciseField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte ExerciseOrderSysID[33];
    public fixed sbyte BrokerOrderID[33];
    public int SessionID;
    public fixed sbyte ExerciseRef[33];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte InstrumentID[81];
    public sbyte HedgeType;
    public sbyte ExerciseType;
    public double OrderVolume;
    public sbyte OrderStatus;
    public int InsertDate;
    public int InsertTime;
    public fixed sbyte ErrorMsg[256];
    public fixed sbyte UnderlyingInstrID[81];
    public sbyte OrderSource;
    public sbyte CloseFlag;
    public sbyte OffsetFlag;
    public double ExercisePreFrozenMargin;
    public double ExercisePreFrozenCommission;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsCombActionField
{
    public fixed sbyte AccountID[19];
    public int SessionID;
    public fixed sbyte ComOrderRef[33];
    public fixed sbyte CombOrderSysID[33];
    public fixed sbyte CombPositionID[33];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte InstrumentID[81];
    public fixed sbyte CombStrategyID[33];
    public sbyte Direction;
    public sbyte CombDirection;
    public sbyte HedgeType;
    public double OrderVolume;
    public double PositionMargin;
    public sbyte OrderStatus;
    public int TradingDay;
    public int InsertDate;
    public int InsertTime;
    public fixed sbyte ErrorMsg[256];
    public sbyte OrderSource;
    public sbyte SecondHedgeType;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsLockField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte LockOrderSysID[33];
    public int SessionID;
    public fixed sbyte LockRef[33];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte UnderlyingInstrID[81];
    public sbyte LockType;
    public double OrderVolume;
    public sbyte OrderStatus;
    public int TradingDay;
    public int InsertTime;
    public fixed sbyte ErrorMsg[256];
    public sbyte OrderSource;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsInstrumentStatusField
{
    public fixed sbyte ExchangeID[5];
    public fixed sbyte ProductID[33];
    public fixed sbyte InstrumentID[81];
    public sbyte InstrumentTradeStatus;
    public sbyte TradingFlag;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsTransferField
{
    public fixed sbyte AccountID[19];
    public int TransferSerialID;
    public sbyte CurrencyID;
    public fixed sbyte BankID[33];
    public fixed sbyte BankName[33];
    public fixed sbyte BusinessName[33];
    public double OccurBalance;
    public double PostBalance;
    public int TransferTime;
    public sbyte TransferStatus;
    public sbyte TransferSource;
    public fixed sbyte Remarks[33];
    public int TradingDay;
    public fixed sbyte TransferOccasion[33];
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsClientNoticeField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte MsgBody[33];
    public fixed sbyte MsgTitle[33];
    public sbyte MsgType;
    public int MsgDate;
    public int MsgTime;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsOptOffsetSerialField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte InstrumentID[81];
    public double OrderVolume;
    public sbyte SelfCloseType;
    public sbyte OrderStatus;
    public sbyte SetSelfCloseType;
    public fixed sbyte MsgContent[33];
    public fixed sbyte OrderSysID[33];
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsQuoteField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte InstrumentID[81];
    public fixed sbyte QuoteBrokerID[33];
    public sbyte OrderStatus;
    public sbyte BidOffsetFlag;
    public sbyte BidHedgeType;
    public double BidOrderPrice;
    public double BidOrderVolume;
    public sbyte AskOffsetFlag;
    public sbyte AskHedgeType;
    public double AskOrderPrice;
    public double AskOrderVolume;
    public fixed sbyte QuoteRef[33];
    public fixed sbyte ForQuoteSysID[33];
    public fixed sbyte ErrorMsg[256];
    public fixed sbyte QuoteSysID[33];
    public fixed sbyte BidOrderSysID[33];
    public fixed sbyte AskOrderSysID[33];
    public fixed sbyte BidBrokerOrderID[33];
    public fixed sbyte AskBrokerOrderID[33];
    public fixed sbyte BidOrderRef[33];
    public fixed sbyte AskOrderRef[33];
    public int SessionID;
    public int TradingDay;
    public int InsertDate;
    public int InsertTime;
    public int ReportTime;
    public sbyte TopOrderType;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsTradingAccountRiskField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte InstrumentID[81];
    public fixed sbyte ProductID[33];
    public fixed sbyte TradingRiskID[33];
    public sbyte RiskFlag;
    public sbyte TradingRiskType;
    public fixed sbyte RiskContent[33];
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsQuoteExField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte InstrumentID[81];
    public fixed sbyte QuoteBrokerID[33];
    public sbyte BidOffsetFlag;
    public double BidOrderPrice;
    public double BidOrderVolume;
    public double BidTradePrice;
    public double BidTradeVolume;
    public double BidCancelVolume;
    public fixed sbyte BidBrokerOrderID[33];
    public sbyte BidOrderStatus;
    public sbyte AskOffsetFlag;
    public double AskOrderPrice;
    public double AskOrderVolume;
    public double AskTradePrice;
    public double AskTradeVolume;
    public double AskCancelVolume;
    public sbyte AskOrderStatus;
    public fixed sbyte AskBrokerOrderID[33];
    public fixed sbyte ErrorMsg[256];
    public int TradingDay;
    public int InsertDate;
    public int InsertTime;
    public int ReportTime;
    public int SessionID;
    public fixed sbyte UnderlyingInstrID[81];
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsConditionField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte OrderSysID[33];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte InstrumentID[81];
    public sbyte Direction;
    public sbyte OffsetFlag;
    public sbyte HedgeType;
    public double OrderPrice;
    public double OrderVolume;
    public int OrderCommand;
    public double MinVolume;
    public double SpringPrice;
    public sbyte SwapOrderFlag;
    public sbyte ContingentConditionType;
    public sbyte ContingentPriceType;
    public sbyte ContingentType;
    public double ContingentPrice;
    public double ContingentTimes;
    public double OrderPriceType;
    public double PriceFloatTicks;
    public int ActiveDate;
    public fixed sbyte ConditionID[33];
    public sbyte ConditionStatus;
    public int InsertDate;
    public int InsertTime;
    public int ContingentDate;
    public int ContingentTime;
    public fixed sbyte ErrorMsg[256];
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspQryPositionDetailField
{
    public fixed sbyte AccountID[19];
    public int SerialID;
    public fixed sbyte TradeID[33];
    public int OpenDate;
    public fixed sbyte ExchangeID[5];
    public fixed sbyte InstrumentID[81];
    public sbyte Direction;
    public sbyte HedgeType;
    public double YdPositionVolume;
    public double CurrentPositionVolume;
    public double TradeVolume;
    public double PositionPrice;
    public double Margin;
    public double CloseProfitByDate;
    public double TodayCloseVolume;
    public fixed sbyte ArbitPositionID[33];
    public double LegID;
    public fixed sbyte CombStrategyID[33];
    public double SettlementPrice;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspQryCombActionPositionField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte CombPositionID[33];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte InstrumentID[81];
    public fixed sbyte CombStrategyID[33];
    public sbyte HedgeType;
    public sbyte Direction;
    public double YdPositionVolume;
    public double AvailablePositionVolume;
    public double TotalCombVolume;
    public double TotalSplitVolume;
    public double PositionMargin;
    public int OpenDate;
    public sbyte SecondHedgeType;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspQryCoveredShortField
{
    public fixed sbyte AccountID[19];
    public fixed sbyte ExchangeID[5];
    public fixed sbyte UnderlyingInstrID[81];
    public double CoveredLockVolume;
    public double CoveredShortVolume;
    public double CoveredEstimateShortVolume;
    public fixed sbyte MsgContent[33];
}

[StructLayout(LayoutKind.Sequential, Size = 232)]
internal struct CHSInsRspQryExerciseAssignField { }

[StructLayout(LayoutKind.Sequential, Size = 120)]
internal struct CHSInsRspQryOptOffsetResultField { }

[StructLayout(LayoutKind.Sequential, Size = 460)]
internal struct CHSInsRspQryInstrumentField { }

[StructLayout(LayoutKind.Sequential, Size = 224)]
internal struct CHSInsRspQryMarginField { }

[StructLayout(LayoutKind.Sequential, Size = 320)]
internal struct CHSInsRspQryCommissionField { }

[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CHSInsRspQryExchangeRateField { }

[StructLayout(LayoutKind.Sequential, Size = 400)]
internal struct CHSInsDepthMarketDataField { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CHSInsRspQryExchangeField { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CHSInsRspQryExchangeTimeField { }

[StructLayout(LayoutKind.Sequential, Size = 320)]
internal struct CHSInsRspQryOptUnderlyField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsTraderSpi { }

[StructLayout(LayoutKind.Sequential, Size = 100)]
internal struct CHSInsRspAuthenticateField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspSubmitUserSystemInfoField { }

[StructLayout(LayoutKind.Sequential, Size = 264)]
internal struct CHSInsRspOperLoginField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspOperLogoutField { }

[StructLayout(LayoutKind.Sequential, Size = 88)]
internal struct CHSInsRspOperPasswordUpdateField { }

[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct CHSInsRspQryAccountField { }

[StructLayout(LayoutKind.Sequential, Size = 52)]
internal struct CHSInsRspQryBillContentField { }

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CHSInsRspBillConfirmField { }

[StructLayout(LayoutKind.Sequential, Size = 180)]
internal struct CHSInsRspQueryMaxOrderVolumeField { }

[StructLayout(LayoutKind.Sequential, Size = 416)]
internal struct CHSInsRspOrderInsertField { }

[StructLayout(LayoutKind.Sequential, Size = 252)]
internal struct CHSInsRspOrderActionField { }

[StructLayout(LayoutKind.Sequential, Size = 120)]
internal struct CHSInsRspQueryExerciseVolumeField { }

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspExerciseOrderInsertField
{
    public Ansi19 AccountID;
    public Ansi33 BrokerOrderID;
    public Ansi33 ExerciseOrderSysID;
    public int SessionID;
    public Ansi33 ExerciseRef;
    public Ansi5 ExchangeID;
    public Ansi81 InstrumentID;
    public double OrderVolume;
    public sbyte ExerciseType;
    public sbyte HedgeType;
    public sbyte OrderStatus;
    public int InsertTime;
    public sbyte OffsetFlag;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspExerciseOrderActionField
{
    public Ansi19 AccountID;
    public Ansi33 BrokerOrderID;
    public Ansi5 ExchangeID;
    public Ansi33 ExerciseOrderSysID;
    public Ansi33 ExerciseRef;
    public int SessionID;
    public sbyte OrderStatus;
    public Ansi33 ExecOrderActionRef;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspQueryLockVolumeField
{
    public Ansi19 AccountID;
    public Ansi5 ExchangeID;
    public Ansi81 UnderlyingInstrID;
    public sbyte LockType;
    public double AvailablePositionVolume;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspLockInsertField
{
    public Ansi19 AccountID;
    public Ansi33 LockOrderSysID;
    public int SessionID;
    public Ansi33 LockRef;
    public Ansi5 ExchangeID;
    public Ansi81 UnderlyingInstrID;
    public sbyte LockType;
    public double OrderVolume;
    public Ansi33 UnderlyingAccountID;
    public sbyte OrderStatus;
    public int InsertTime;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspQryCombVolumeField
{
    public Ansi19 AccountID;
    public Ansi5 ExchangeID;
    public Ansi81 InstrumentID;
    public Ansi33 CombStrategyID;
    public Ansi33 CombPositionID;
    public sbyte CombDirection;
    public double MaxOrderVolumeUnit;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspCombActionInsertField
{
    public Ansi19 AccountID;
    public int SessionID;
    public Ansi33 ComOrderRef;
    public Ansi33 CombOrderSysID;
    public Ansi5 ExchangeID;
    public Ansi81 InstrumentID;
    public Ansi33 CombStrategyID;
    public Ansi33 CombPositionID;
    public sbyte CombDirection;
    public double OrderVolume;
    public sbyte HedgeType;
    public sbyte OrderStatus;
    public int InsertTime;
    public sbyte Direction;
    public sbyte SecondHedgeType;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspForQuoteInsertField
{
    public Ansi19 AccountID;
    public Ansi5 ExchangeID;
    public Ansi81 InstrumentID;
    public sbyte OrderStatus;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspQuoteInsertField
{
    public Ansi19 AccountID;
    public Ansi5 ExchangeID;
    public Ansi81 InstrumentID;
    public sbyte BidOffsetFlag;
    public sbyte BidHedgeType;
    public double BidOrderPrice;
    public double BidOrderVolume;
    public Ansi33 BidOrderRef;
    public sbyte AskOffsetFlag;
    public sbyte AskHedgeType;
    public double AskOrderPrice;
    public double AskOrderVolume;
    public Ansi33 AskOrderRef;
    public Ansi33 ForQuoteSysID;
    public Ansi33 QuoteRef;
    public Ansi33 QuoteBrokerID;
    public Ansi33 BidOrderSysID;
    public Ansi33 AskOrderSysID;
    public int SessionID;
    public int InsertTime;
    public sbyte OrderStatus;
    public sbyte TopOrderType;
    public Ansi33 QuoteSysID;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspQuoteActionField
{
    public Ansi19 AccountID;
    public Ansi33 QuoteSysID;
    public Ansi5 ExchangeID;
    public int SessionID;
    public Ansi33 QuoteRef;
    public Ansi33 QuoteActionRef;
    public sbyte OrderStatus;
    public int InsertTime;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspOptOffsetSetField
{
    public Ansi19 AccountID;
    public Ansi5 ExchangeID;
    public Ansi81 InstrumentID;
    public double OrderVolume;
    public sbyte SelfCloseType;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspOptOffsetActionField
{
    public Ansi19 AccountID;
    public Ansi5 ExchangeID;
    public Ansi81 InstrumentID;
    public sbyte SelfCloseType;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspQryPositionField
{
    public Ansi19 AccountID;
    public Ansi5 ExchangeID;
    public Ansi81 InstrumentID;
    public sbyte Direction;
    public sbyte HedgeType;
    public double YdPositionVolume;
    public double PositionVolume;
    public double TodayPositionVolume;
    public double AvailablePositionVolume;
    public double TodayAvailablePositionVolume;
    public double PositionMargin;
    public double Premium;
    public double Commission;
    public double OpenFrozenVolume;
    public double CloseFrozenVolume;
    public double CombVolume;
    public double ExerciseFrozenVolume;
    public double FrozenMargin;
    public double ExerciseFrozenMargin;
    public double FrozenPremium;
    public double FrozenCommission;
    public double OpenVolume;
    public double CloseVolume;
    public double OpenBalance;
    public double CloseBalance;
    public double OpenCost;
    public double PositionCost;
    public double PositionProfit;
    public double CloseProfit;
    public double PositionProfitByDate;
    public double CloseProfitByDate;
    public double OptionsMarketValue;
    public Ansi81 UnderlyingInstrID;
    public sbyte CurrencyID;
    public double TASPositionVolume;
    public double TASPositionCost;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CHSInsRspQryTradingAccountField
{
    public Ansi19 AccountID;
    public double YdBalance;
    public double YdPositionMargin;
    public double YdFundEquity;
    public int YdWarrantMortgage;
    public double FundEquity;
    public double OptionsMarketValue;
    public double Equity;
    public double AvailableBalance;
    public double WithdrawBalance;
    public double Margin;
    public double FrozenMargin;
    public double ExerciseFrozenMargin;
    public int RiskDegree;
    public double Premium;
    public double FrozenPremium;
    public double Commission;
    public double FrozenCommission;
    public double CloseProfit;
    public double PositionProfit;
    public double CloseProfitByDate;
    public double PositionProfitByDate;
    public double Deposit;
    public double Withdraw;
    public double FundMortgage;
    public int WarrantMortgage;
    public double FrozenBalance;
    public double UnFrozenBalance;
    public sbyte CurrencyID;
    public int HedgeRiskDegree;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspQrySecuDepthMarketField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspQryCombActionInstrumentField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspTransferField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspQueryBankBalanceField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspQueryBankAccountField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspFundTransField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspQryFundFlowField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspQryHisOrderField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspQryHisTradeField { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CHSInsRspQryHisTransferField { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct CHSInsRspQryHisDeliverField { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct CHSInsRspQryHisExerciseField { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct CHSInsRspQryHisLockField { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct CHSInsRspQryHisCombActionField { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct CHSInsRspConditionInsertField { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct CHSInsRspConditionStatusActionField { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct CHSInsRspConditionActionField { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct CHSInsRspStopLossInsertField { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct CHSInsRspStopLossStatusActionField { }

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct CHSInsRspStopLossActionField { }

/// <summary>Character field of 5 bytes, read through its address.</summary>
[StructLayout(LayoutKind.Sequential, Size = 5)]
internal struct Ansi5 { }

/// <summary>Character field of 19 bytes, read through its address.</summary>
[StructLayout(LayoutKind.Sequential, Size = 19)]
internal struct Ansi19 { }

/// <summary>Character field of 33 bytes, read through its address.</summary>
[StructLayout(LayoutKind.Sequential, Size = 33)]
internal struct Ansi33 { }

/// <summary>Character field of 81 bytes, read through its address.</summary>
[StructLayout(LayoutKind.Sequential, Size = 81)]
internal struct Ansi81 { }
