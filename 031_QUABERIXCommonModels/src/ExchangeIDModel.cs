namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 交易所代码（交易阶段代码按交易所区分）
    /// </summary>
    public static class ExchangeIDModel
    {
        /// <summary>
        /// 上交所
        /// </summary>
        public const string SHSE = "SHSE";
        /// <summary>
        /// 深交所
        /// </summary>
        public const string SZSE = "SZSE";
    }
}
