namespace Prironor.Plugin.OptComb.Resources
{
    /// <summary>
    /// Display texts of the trade converters (投机套保标志 0/1/2).
    /// </summary>
    public static class Trade
    {
        public const string TradeConverter0 = "投机";
        public const string TradeConverter1 = "套保";
        public const string TradeConverter2 = "套利";
    }
}
