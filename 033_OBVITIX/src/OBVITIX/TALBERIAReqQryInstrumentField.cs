namespace OBVITIX
{
    /// <summary>
    /// Query filter for instrument lookups by exchange and contract code, answered with
    /// TALBERIARspQryInstrumentField rows.
    /// </summary>
    public class TALBERIAReqQryInstrumentField
    {
        /// <summary>
        /// 品种交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }
    }
}
