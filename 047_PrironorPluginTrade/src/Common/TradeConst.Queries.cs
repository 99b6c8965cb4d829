namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 交易常量
    /// </summary>
    public static partial class TradeConst
    {
        /// <summary>
        /// 证券资金账户的市场代码（港股、沪股、深股、美股、新加坡）
        /// </summary>
        public static class FundCode
        {
            public const string L2 = "L2";
            public const string SH = "SH";
            public const string SZ = "SZ";
            public const string USS = "USS";
            public const string US = "US";
            public const string N2 = "N2";
            public const string USZ = "USZ";
            public const string W1 = "W1";
        }
    }
}
