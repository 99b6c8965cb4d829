namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 证券期权行情查询。
    /// </summary>
    public class ReqQrySecuDepthMarketField
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 证券合约编号
        /// </summary>
        public string UnderlyingInstrID { get; set; }
        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeID { get; set; }
	}
}
