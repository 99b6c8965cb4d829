namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查询标的合约请求。
    /// </summary>
    public class ReqQryOptUnderlyField
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 查询所有合约设置为Empty
        /// </summary>
        public string UnderlyingInstrID { get; set; }
        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeID { get; set; }
	}
}
