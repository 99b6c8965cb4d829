namespace Prironor.DataModel.Request
{
    /// <summary>
    ///  查询报价合约请求。
    /// </summary>
    public class ReqQryQuoteField
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// InstrumentID为实际的查询的普通合约号（若为NULL则查询所有）
        /// </summary>
        public string InstrumentID { get; set; }
        /// <summary>
        /// 查询类型
        /// </summary>
        public char QuoteQueryType { get; set; }
        /// <summary>
        /// 报价系统编号
        /// </summary>
        public string QuoteSysID { get; set; }
	}
}
