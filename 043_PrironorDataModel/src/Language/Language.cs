namespace Prironor.DataModel.Language
{
    /// <summary>
    /// 界面文字 (text keys; an unknown key is shown as written)
    /// </summary>
    public static class Language
    {
        /// <summary>
        /// 五档卖价, listed from the top row down: the fifth level first.
        /// </summary>
        public const string CURRENT_COMPLETE_ASK_PRICE1 = "卖五";
        public const string CURRENT_COMPLETE_ASK_PRICE2 = "卖四";
        public const string CURRENT_COMPLETE_ASK_PRICE3 = "卖三";
        public const string CURRENT_COMPLETE_ASK_PRICE4 = "卖二";
        public const string CURRENT_COMPLETE_ASK_PRICE5 = "卖一";

        /// <summary>
        /// 五档买价, the first level first.
        /// </summary>
        public const string COMMON_BUY_PRICE1 = "买一";
        public const string COMMON_BUY_PRICE2 = "买二";
        public const string COMMON_BUY_PRICE3 = "买三";
        public const string COMMON_BUY_PRICE4 = "买四";
        public const string COMMON_BUY_PRICE5 = "买五";

        public const string QUOTATION_CURRENT_PRICE = "最新";
        public const string QUOTE_LIMIT = "涨跌停";

        /// <summary>
        /// 五档面板的展开/收起按钮
        /// </summary>
        public const string QUOTATION_QUOTE_STYLE_OPEN = "展开";
        public const string QUOTATION_QUOTE_STYLE_CLOSE = "收起";
    }
}
