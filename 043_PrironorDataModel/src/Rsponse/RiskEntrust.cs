namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 触发风控的委托信息, filled by AutoCopy from the trade API's reply, so the names match it.
    /// </summary>
    public class RiskEntrust
    {
        public char PtriskindexKind { get; set; }
        public string PtriskindexId { get; set; }
        public double PtRisktriggerValue { get; set; }
        public int ThresholdId { get; set; }
        public int EntrustNo { get; set; }
        public int InitDate { get; set; }
        public char AccountLevel { get; set; }
        public char EntrustType { get; set; }
        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        public char HedgeType { get; set; }
        public string AccountGroupCode { get; set; }
        public string OperatorNo { get; set; }
        public string OrganFundaccount { get; set; }
        public string TradeAccount { get; set; }
        public string BrokerId { get; set; }
        public char AccessPlatType { get; set; }
        public double EntrustMargin { get; set; }
        public char WeaveType { get; set; }
        public char EntrustBs { get; set; }
        public string FutucodeType { get; set; }
        public char FuturesDirection { get; set; }
        public double FutuEntrustPrice { get; set; }
        public string PtEntrustProp { get; set; }
        public string TraderId { get; set; }
        public string ProdAccount { get; set; }
    }
}
