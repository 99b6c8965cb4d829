namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Pushed or queried record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsClientNoticeField
    {
        public string AccountID { get; set; }

        public string MsgBody { get; set; }

        public string MsgTitle { get; set; }

        public sbyte MsgType { get; set; }

        public int MsgDate { get; set; }

        public int MsgTime { get; set; }
    }

    /// <summary>
    /// Start-up settings handed to Init: configuration and licence files, and the communication security settings.
    /// </summary>
    public class TALBERIAInsConfigField
    {
        public string ConfigPath { get; set; }

        public string LicenseFile { get; set; }

        public string LicenseNo { get; set; }

        public string SafeLevel { get; set; }

        public string CommPwd { get; set; }

        public string SslVersion { get; set; }

        public string CertFile { get; set; }

        public string CertPwd { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqAuthenticateField
    {
        public string BrokerID { get; set; }

        public string OperatorID { get; set; }

        public string Password { get; set; }

        public string AppID { get; set; }

        public string AuthCode { get; set; }

        public string UserApplicationInfo { get; set; }
    }

    /// <summary>
    /// Request record that carries no fields; the account comes from the session.
    /// </summary>
    public class TALBERIAInsReqBillConfirmField
    {
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqExerciseOrderInsertField
    {
        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

        public double OrderVolume { get; set; }

        public sbyte HedgeType { get; set; }

        public sbyte ExerciseType { get; set; }

        public sbyte OffsetFlag { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqFundTransField
    {
        public sbyte TransDirection { get; set; }

        public sbyte CurrencyID { get; set; }

        public double OccurBalance { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqOperLoginField
    {
        public string BrokerID { get; set; }

        public string OperatorID { get; set; }

        public string Password { get; set; }

        public sbyte UserApplicationType { get; set; }

        public string UserApplicationInfo { get; set; }

        public string UserApplicationVersion { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqOperPasswordUpdateField
    {
        public string Password { get; set; }

        public sbyte PasswordType { get; set; }

        public string NewPassword { get; set; }

        public string OperatorID { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqOrderActionField
    {
        public string AccountID { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

        public string OrderSysID { get; set; }

        public string OrderRef { get; set; }

        public int SessionID { get; set; }

        public string OrderActionRef { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqOrderInsertField
    {
        public string AccountID { get; set; }

        public string InstrumentID { get; set; }

        public sbyte Direction { get; set; }

        public sbyte OffsetFlag { get; set; }

        public string ExchangeID { get; set; }

        public sbyte HedgeType { get; set; }

        public string OrderRef { get; set; }

        public double OrderPrice { get; set; }

        public double OrderVolume { get; set; }

        public int OrderCommand { get; set; }

        public double MinVolume { get; set; }

        public double SpringPrice { get; set; }

        public sbyte SwapOrderFlag { get; set; }

        public string CombPositionID { get; set; }
    }

    /// <summary>
    /// Request record that carries no fields; the account comes from the session.
    /// </summary>
    public class TALBERIAInsReqQryAccountField
    {
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQryBillContentField
    {
        public int BeginDate { get; set; }

        public int EndDate { get; set; }

        public sbyte CurrencyID { get; set; }

        public sbyte BillType { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQryClientNoticeField
    {
        public string AccountID { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQryCombActionInstrumentField
    {
        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

        public string AccountID { get; set; }
    }

    /// <summary>
    /// Request record that carries no fields; the account comes from the session.
    /// </summary>
    public class TALBERIAInsReqQryFundFlowField
    {
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQryHisDeliverField
    {
        public int BeginDate { get; set; }

        public int EndDate { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQryHisOrderField
    {
        public int BeginDate { get; set; }

        public int EndDate { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQryHisTradeField
    {
        public int BeginDate { get; set; }

        public int EndDate { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQryHisTransferField
    {
        public int BeginDate { get; set; }

        public int EndDate { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQryTradingAccountRiskField
    {
        public string AccountID { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQryTransferField
    {
        public string BankID { get; set; }

        public int TransferSerialID { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQueryBankAccountField
    {
        public string BankID { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQueryBankBalanceField
    {
        public string BankID { get; set; }

        public string BankPassword { get; set; }

        public string FundPassword { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQueryExerciseVolumeField
    {
        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqQueryMaxOrderVolumeField
    {
        public string AccountID { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

        public sbyte Direction { get; set; }

        public sbyte OffsetFlag { get; set; }

        public sbyte HedgeType { get; set; }

        public double OrderPrice { get; set; }

        public int OrderCommand { get; set; }

        public string CombPositionID { get; set; }
    }

    /// <summary>
    /// Request record; Req* turns it into the native record.
    /// </summary>
    public class TALBERIAInsReqTransferField
    {
        public string AccountID { get; set; }

        public string BankID { get; set; }

        public sbyte TransferType { get; set; }

        public double OccurBalance { get; set; }

        public string FundPassword { get; set; }

        public string BankPassword { get; set; }

        public sbyte CurrencyID { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspAuthenticateField
    {
        public string BrokerID { get; set; }

        public string OperatorID { get; set; }

        public string UserApplicationInfo { get; set; }

        public string AppID { get; set; }

        public sbyte AppIDType { get; set; }

        public sbyte SystemType { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspBillConfirmField
    {
        public string AccountID { get; set; }

        public sbyte BillConfirmStatus { get; set; }

        public int ConfirmDate { get; set; }

        public int ConfirmTime { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspFundTransField
    {
        public int FundTransSerialID { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspInfoField
    {
        public int ErrorID { get; set; }

        public string ErrorMsg { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspOperLoginField
    {
        public string BrokerID { get; set; }

        public int BranchID { get; set; }

        public string OperatorID { get; set; }

        public string UserName { get; set; }

        public int TradingDay { get; set; }

        public int PreTradingDay { get; set; }

        public sbyte BillConfirmFlag { get; set; }

        public int FrontID { get; set; }

        public int SessionID { get; set; }

        public string MaxOrderRef { get; set; }

        public string UserApplicationInfo { get; set; }

        public string RiskLevel { get; set; }

        public string LastMacAddress { get; set; }

        public string LastIPAddress { get; set; }

        public int LastLoginTime { get; set; }

        public sbyte PasswordRiskType { get; set; }
    }

    /// <summary>
    /// Reply record that carries no fields; its presence tells the request went through.
    /// </summary>
    public class TALBERIAInsRspOperLogoutField
    {
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspOperPasswordUpdateField
    {
        public string BrokerID { get; set; }

        public string OperatorID { get; set; }

        public string Password { get; set; }

        public string NewPassword { get; set; }

        public sbyte PasswordType { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspOrderActionField
    {
        public string AccountID { get; set; }

        public string BrokerOrderID { get; set; }

        public string OrderSysID { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

        public int FrontID { get; set; }

        public int SessionID { get; set; }

        public string OrderRef { get; set; }

        public string OrderActionRef { get; set; }

        public sbyte OrderStatus { get; set; }

        public int InsertTime { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspOrderInsertField
    {
        public string AccountID { get; set; }

        public string OrderSysID { get; set; }

        public string BrokerOrderID { get; set; }

        public int SessionID { get; set; }

        public string OrderRef { get; set; }

        public string InstrumentID { get; set; }

        public string ExchangeID { get; set; }

        public sbyte Direction { get; set; }

        public sbyte OffsetFlag { get; set; }

        public sbyte HedgeType { get; set; }

        public double OrderPrice { get; set; }

        public double OrderVolume { get; set; }

        public sbyte OrderStatus { get; set; }

        public int OrderCommand { get; set; }

        public int InsertTime { get; set; }

        public double MinVolume { get; set; }

        public double SpringPrice { get; set; }

        public sbyte SwapOrderFlag { get; set; }

        public string CombPositionID { get; set; }

        public string ExchangeAccountID { get; set; }

        public string ProxyOperatorID { get; set; }

        public string ProjectID { get; set; }

        public string StrategyID { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQryAccountField
    {
        public int BranchID { get; set; }

        public string AccountID { get; set; }

        public string UserName { get; set; }

        public sbyte AssetProperty { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQryBillContentField
    {
        public string AccountID { get; set; }

        public string BillContent { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQryCombActionInstrumentField
    {
        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

        public sbyte Direction { get; set; }

        public sbyte SecondDirection { get; set; }

        public double CombMarginCoeff { get; set; }

        public double PriorityLevel { get; set; }

        public string CombStrategyID { get; set; }

        public string AccountID { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQryFundFlowField
    {
        public string AccountID { get; set; }

        public int CurrDate { get; set; }

        public int CurrTime { get; set; }

        public int FundSerialID { get; set; }

        public string BusinessName { get; set; }

        public double OccurBalance { get; set; }

        public double PostBalance { get; set; }

        public sbyte CurrencyID { get; set; }

        public string Remarks { get; set; }

        public int TradingDay { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQryHisDeliverField
    {
        public string AccountID { get; set; }

        public int TradingDay { get; set; }

        public string ExchangeID { get; set; }

        public sbyte PositionType { get; set; }

        public string InstrumentID { get; set; }

        public string InstrumentName { get; set; }

        public string UnderlyingInstrID { get; set; }

        public sbyte Direction { get; set; }

        public sbyte OffsetFlag { get; set; }

        public sbyte HedgeType { get; set; }

        public double TradePrice { get; set; }

        public double TradeVolume { get; set; }

        public double TradeBalance { get; set; }

        public double PostBalance { get; set; }

        public double PostVolume { get; set; }

        public string BrokerOrderID { get; set; }

        public string TradeID { get; set; }

        public int ReportTime { get; set; }

        public int TradeTime { get; set; }

        public string BusinessName { get; set; }

        public double Commission { get; set; }

        public double StampDuty { get; set; }

        public double TransferFee { get; set; }

        public string OrderSysID { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQryHisOrderField
    {
        public string AccountID { get; set; }

        public string OrderSysID { get; set; }

        public string BrokerOrderID { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

        public sbyte Direction { get; set; }

        public sbyte OffsetFlag { get; set; }

        public sbyte HedgeType { get; set; }

        public double OrderPrice { get; set; }

        public double OrderVolume { get; set; }

        public sbyte OrderStatus { get; set; }

        public double TradeVolume { get; set; }

        public double CancelVolume { get; set; }

        public int TradingDay { get; set; }

        public int InsertTime { get; set; }

        public double MinVolume { get; set; }

        public double SpringPrice { get; set; }

        public sbyte ForceCloseReason { get; set; }

        public string UnderlyingInstrID { get; set; }

        public sbyte SwapOrderFlag { get; set; }

        public string CombPositionID { get; set; }

        public int SessionID { get; set; }

        public string OrderRef { get; set; }

        public double TradePrice { get; set; }

        public int InsertDate { get; set; }

        public int ReportTime { get; set; }

        public int OrderCommand { get; set; }

        public string ErrorMsg { get; set; }

        public sbyte OrderSource { get; set; }

        public string ExchangeAccountID { get; set; }

        public string ProxyOperatorID { get; set; }

        public string ProjectID { get; set; }

        public string StrategyID { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQryHisTradeField
    {
        public string AccountID { get; set; }

        public string TradeID { get; set; }

        public string BrokerOrderID { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

        public sbyte Direction { get; set; }

        public sbyte OffsetFlag { get; set; }

        public sbyte HedgeType { get; set; }

        public double TradeVolume { get; set; }

        public double TradePrice { get; set; }

        public int TradingDay { get; set; }

        public int TradeTime { get; set; }

        public double Commission { get; set; }

        public string CombPositionID { get; set; }

        public string OrderSysID { get; set; }

        public int SessionID { get; set; }

        public string OrderRef { get; set; }

        public double TotalTradeVolume { get; set; }

        public double OrderPrice { get; set; }

        public double OrderVolume { get; set; }

        public sbyte OrderStatus { get; set; }

        public string UnderlyingInstrID { get; set; }

        public string ExchangeAccountID { get; set; }

        public string ProxyOperatorID { get; set; }

        public string ProjectID { get; set; }

        public string StrategyID { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQryHisTransferField
    {
        public int TransferSerialID { get; set; }

        public string BankID { get; set; }

        public string BankName { get; set; }

        public double OccurBalance { get; set; }

        public int TradingDay { get; set; }

        public int OrderSourceDate { get; set; }

        public int TransferTime { get; set; }

        public sbyte TransferStatus { get; set; }

        public sbyte TransferSource { get; set; }

        public sbyte CurrencyID { get; set; }

        public string Remarks { get; set; }

        public string AccountID { get; set; }

        public string BusinessName { get; set; }

        public string TransferOccasion { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQrySecuDepthMarketField
    {
        public string ExchangeID { get; set; }

        public string UnderlyingInstrID { get; set; }

        public string UnderlyingName { get; set; }

        public double LastPrice { get; set; }

        public double UnderlyingPreClosePrice { get; set; }

        public double OpenPrice { get; set; }

        public double HighestPrice { get; set; }

        public double LowestPrice { get; set; }

        public double TradeVolume { get; set; }

        public double TradeBalance { get; set; }

        public double BidPrice1 { get; set; }

        public double BidVolume1 { get; set; }

        public double AskPrice1 { get; set; }

        public double AskVolume1 { get; set; }

        public double BidPrice2 { get; set; }

        public double BidVolume2 { get; set; }

        public double AskPrice2 { get; set; }

        public double AskVolume2 { get; set; }

        public double BidPrice3 { get; set; }

        public double BidVolume3 { get; set; }

        public double AskPrice3 { get; set; }

        public double AskVolume3 { get; set; }

        public double BidPrice4 { get; set; }

        public double BidVolume4 { get; set; }

        public double AskPrice4 { get; set; }

        public double AskVolume4 { get; set; }

        public double BidPrice5 { get; set; }

        public double BidVolume5 { get; set; }

        public double AskPrice5 { get; set; }

        public double AskVolume5 { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQueryBankAccountField
    {
        public string BankID { get; set; }

        public string BankName { get; set; }

        public string BankAccountID { get; set; }

        public string AccountID { get; set; }

        public sbyte CurrencyID { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQueryBankBalanceField
    {
        public int TransferSerialID { get; set; }

        public string AccountID { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQueryExerciseVolumeField
    {
        public string AccountID { get; set; }

        public double MaxOrderVolumeUnit { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspQueryMaxOrderVolumeField
    {
        public string AccountID { get; set; }

        public double MaxOrderVolume { get; set; }

        public double MaxOrderVolumeUnit { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

        public int OrderCommand { get; set; }

        public sbyte Direction { get; set; }

        public sbyte OffsetFlag { get; set; }

        public sbyte HedgeType { get; set; }

        public double OrderPrice { get; set; }

        public string CombPositionID { get; set; }
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspStopLossActionField
    {
        public string AccountID { get; set; }

        public double OrderVolume { get; set; }

        public double OrderPrice { get; set; }

        public string StopID { get; set; }

        public double StopLossPrice { get; set; }

        public double StopProfitPrice { get; set; }

        public double BasePrice { get; set; }

        public double LossFloatTicks { get; set; }

        public sbyte LossPriceType { get; set; }

        public double LossTimes { get; set; }

        public sbyte ProfitPriceType { get; set; }

        public double ProfitTimes { get; set; }

        public double ClosePriceType { get; set; }

        public double CloseFloatTicks { get; set; }

        public sbyte StopType { get; set; }
    }

    /// <summary>
    /// Reply record that carries no fields; its presence tells the request went through.
    /// </summary>
    public class TALBERIAInsRspSubmitUserSystemInfoField
    {
    }

    /// <summary>
    /// Reply record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsRspTransferField
    {
        public int TransferSerialID { get; set; }

        public string AccountID { get; set; }

        public string BankID { get; set; }

        public sbyte TransferType { get; set; }

        public double OccurBalance { get; set; }

        public sbyte CurrencyID { get; set; }

        public string TransferOccasion { get; set; }
    }

    /// <summary>
    /// Pushed or queried record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsStopLossField
    {
        public string AccountID { get; set; }

        public string OrderSysID { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

        public double OrderVolume { get; set; }

        public double OrderPrice { get; set; }

        public sbyte Direction { get; set; }

        public sbyte OffsetFlag { get; set; }

        public sbyte HedgeType { get; set; }

        public sbyte OrderCommand { get; set; }

        public double MinVolume { get; set; }

        public double SpringPrice { get; set; }

        public sbyte SwapOrderFlag { get; set; }

        public double StopLossPrice { get; set; }

        public double StopProfitPrice { get; set; }

        public double BasePrice { get; set; }

        public double LossFloatTicks { get; set; }

        public sbyte LossPriceType { get; set; }

        public double LossTimes { get; set; }

        public sbyte ProfitPriceType { get; set; }

        public double ProfitTimes { get; set; }

        public double ClosePriceType { get; set; }

        public double CloseFloatTicks { get; set; }

        public sbyte StopType { get; set; }

        public string StopID { get; set; }

        public sbyte StopStatus { get; set; }

        public int InsertDate { get; set; }

        public int InsertTime { get; set; }

        public int ContingentDate { get; set; }

        public int ContingentTime { get; set; }

        public string ErrorMsg { get; set; }
    }

    /// <summary>
    /// Pushed or queried record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsTradingAccountRiskField
    {
        public string AccountID { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

        public string ProductID { get; set; }

        public string TradingRiskID { get; set; }

        public sbyte RiskFlag { get; set; }

        public sbyte TradingRiskType { get; set; }

        public string RiskContent { get; set; }
    }

    /// <summary>
    /// Pushed or queried record, filled from the native record by the callback forwarders.
    /// </summary>
    public class TALBERIAInsTransferField
    {
        public string AccountID { get; set; }

        public int TransferSerialID { get; set; }

        public sbyte CurrencyID { get; set; }

        public string BankID { get; set; }

        public string BankName { get; set; }

        public string BusinessName { get; set; }

        public double OccurBalance { get; set; }

        public double PostBalance { get; set; }

        public int TransferTime { get; set; }

        public sbyte TransferStatus { get; set; }

        public sbyte TransferSource { get; set; }

        public string Remarks { get; set; }

        public int TradingDay { get; set; }

        public string TransferOccasion { get; set; }

        public int OrderSourceDate { get; set; }
    }
}
