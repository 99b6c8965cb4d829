namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 期权行情常量
    /// </summary>
    public static class QuoteConst
    {
        /// <summary>
        /// 快照 CallPut：认购
        /// </summary>
        public const string CALLPUT_CALL = "C";

        /// <summary>
        /// 快照 CallPut：认沽
        /// </summary>
        public const string CALLPUT_PUT = "P";

        /// <summary>
        /// 期权选择窗口标的证券依赖属性名
        /// </summary>
        public const string OPTION_ICC_WND_STOCKCODEKEY = "UnderlyingStockCodeKey";
    }
}
