namespace OBVITIX
{
    /// <summary>
    /// Position detail filter by exchange and contract.
    /// </summary>
    public class TALBERIAReqQryPositionDetailField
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
