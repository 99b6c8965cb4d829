namespace Prironor.Plugin.HQ
{
    /// <summary>
    /// 行情插件打开的交易(K线)插件: the chart of one code with its bid/offer, opened docked and
    /// found again by its plugin ID, so every quote screen drives the same one.
    /// </summary>
    public static class PluginManager
    {
        /// <summary>
        /// 插件程序集
        /// </summary>
        public const string TradePluginPath = "Prironor.Plugin.KLines";

        /// <summary>
        /// 插件类全名
        /// </summary>
        public const string TradePluginName = "Prironor.Plugin.KLines.KLineFromQUABERIX";

        /// <summary>
        /// 插件ID
        /// </summary>
        public const string TradePluginID = "KLineFromQUABERIX";
    }
}
