namespace OBVITIX
{
    /// <summary>
    /// 订阅行情请求
    /// </summary>
    public class TALBERIAReqDepthMarketDataField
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
