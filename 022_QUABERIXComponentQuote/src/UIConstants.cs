namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 界面显示用的固定文字
    /// </summary>
    internal static class UIConstants
    {
        /// <summary>无数据时的显示</summary>
        public const string NullValue = "--";
        /// <summary>历史成交标题（后接周期和复权方式）</summary>
        public const string StockChangeHandicapTitle = "历史成交 ";
        /// <summary>标题结尾，与“（前复权”等配对</summary>
        public const string StockChangeHandicapTitleSuffix = "）";
        /// <summary>日期与星期之间的分隔</summary>
        public const string MinuteSecondSeparator = " ";
        public const string Sunday = "周日";
        public const string Monday = "周一";
        public const string Tuesday = "周二";
        public const string Wednesday = "周三";
        public const string Thursday = "周四";
        public const string Friday = "周五";
        public const string Saturday = "周六";
    }
}
