namespace QUABERIX.Component.Quote.Common.Language
{
    /// <summary>
    /// 界面文字
    /// </summary>
    public static class LanguageSwitch
    {
        /// <summary>
        /// 委卖队列
        /// </summary>
        public static string Sell { get { return "卖一"; } }

        /// <summary>
        /// 委买队列
        /// </summary>
        public static string Buy { get { return "买一"; } }
    }
}
