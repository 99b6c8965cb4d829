namespace OBVITIX
{
    /// <summary>
    /// 查询订阅行情请求
    /// </summary>
    public class TALBERIAReqQryDepthMarketDataField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }
    }
}
