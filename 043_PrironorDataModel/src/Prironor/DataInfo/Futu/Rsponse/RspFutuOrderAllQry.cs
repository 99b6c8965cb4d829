namespace Prironor.DataInfo.Futu.Rsponse
{
    /// The current entrusts for all Futures
    public class RspFutuOrderAllQry
    {
        /// RequestID
        public int RequestID { get; set; }

        /// ErrorNo
        public int ErrorNo { get; set; }

        /// ErrorInfo
        public string ErrorInfo { get; set; }

        /// PositionStr
        public string PositionStr { get; set; }

        /// InitDate
        public int InitDate { get; set; }

        /// EntrustNo
        public int EntrustNo { get; set; }

        /// BatchNo
        public int BatchNo { get; set; }

        /// FundAccount
        public string FundAccount { get; set; }

        /// FutuExchType
        public string FutuExchType { get; set; }

        /// FuturesAccount
        public string FuturesAccount { get; set; }

        /// FutuCode
        public string FutuCode { get; set; }

        /// ExchangeName
        public string ExchangeName { get; set; }

        /// FutuName
        public string FutuName { get; set; }

        /// MoneyType
        public string MoneyType { get; set; }

        /// FuturesDirection
        public char FuturesDirection { get; set; }

        /// EntrustBs
        public char EntrustBs { get; set; }

        /// HedgeType
        public char HedgeType { get; set; }

        /// FutuEntrustPrice
        public double FutuEntrustPrice { get; set; }

        /// AmountPerHand
        public double AmountPerHand { get; set; }

        /// BusinessAmount
        public int BusinessAmount { get; set; }

        /// EntrustAmount
        public int EntrustAmount { get; set; }

        /// CancelAmount
        public int CancelAmount { get; set; }

        /// HoldBalance
        public double HoldBalance { get; set; }

        /// CurrEntrustMargin
        public double CurrEntrustMargin { get; set; }

        /// EntrustStatus
        public char EntrustStatus { get; set; }

        /// StatusName
        public string StatusName { get; set; }

        /// EntrustTime
        public int EntrustTime { get; set; }

        /// ReportTime
        public int ReportTime { get; set; }

        /// EntrustType
        public char EntrustType { get; set; }

        /// ConfirmId
        public string ConfirmId { get; set; }

        /// CurrEntrustFare
        public double CurrEntrustFare { get; set; }

        /// ForcedropReason
        public char ForcedropReason { get; set; }

        /// ErrorMessage
        public string ErrorMessage { get; set; }

    }
}
