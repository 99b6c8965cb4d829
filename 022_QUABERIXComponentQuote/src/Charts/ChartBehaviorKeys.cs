namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Field names of the chart operations recorded by the behaviour analysis.
    /// </summary>
    public static class ConstFieldName
    {
        public const string OPERATIONTYPE_FIELDNAME = "OperateType";
        public const string OPERATIONID_FIELDNAME = "OperateID";
        public const string OPERATIONCODE_FIELDNAME = "QuoteCode";
        public const string OPERATIONNAME_FIELDNAME = "QuoteName";
    }

    /// <summary>
    /// Values of the OperateType field of the chart operations.
    /// </summary>
    public static class ConstFieldValue
    {
        public const string OPERATIONTYPE_FIELDNAME = "ChartOperation";
        public const string ADDTOADDINDIVIDUAL_FIELDNAME = "ContextMenu_Individual";
    }

    /// <summary>
    /// Boards whose use the chart menus count (返回摘要 / 返回自选).
    /// </summary>
    public enum RoleType
    {
        StockFlower,
        Individual,
    }

    /// <summary>
    /// How often the user went back to each board from a chart in this session.
    /// </summary>
    public static class RoleInfoExtension
    {
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<RoleType, int> Times = new System.Collections.Concurrent.ConcurrentDictionary<RoleType, int>();

        public static int IncreaseQuoteBoardTimes(RoleType roleType) => Times.AddOrUpdate(roleType, 1, (k, v) => v + 1);
    }
}

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Keys of the spans the charts record with the behaviour analysis (class, method, arguments).
    /// </summary>
    public static class BehaviorSpanKey
    {
        public const string ClassName = "ClassName";
        public const string MethodName = "MethodName";
        public const string Args = "Args";
        public const string Args2 = "Args2";
    }

    public static class BehaviorClassString
    {
        public const string Quote_TrendChart = "QuaberixQuoteTrendChart";
    }

    public static class BehaviorMethodString
    {
        public const string Indicator_SetIndicator = "SetIndicator";
        public const string Indicator_RemoveIndicator = "RemoveIndicator";
    }

    /// <summary>
    /// Texts of the intraday chart: trade status names and amount units.
    /// </summary>
    public static class CSI18NKeys
    {
        public const string QUOTE04_AMOUNT_UNIT_WAN = "万";
        public const string QUOTE04_AMOUNT_UNIT_HUNDRED_MILLION = "亿";
        public const string QUOTE04_TRADESTATUS_TRADING = "交易中";
        public const string QUOTE04_TRADESTATUS_REST = "休市";
        public const string QUOTE04_TRADESTATUS_AUC = "集合竞价";
        public const string QUOTE04_TRADESTATUS_AUCPRICE = "收盘集合竞价";
        public const string QUOTE04_TRADESTATUS_SUSPEND = "停牌";
        public const string QUOTE04_TRADESTATUS_HALT = "暂停交易";
        public const string QUOTE04_TRADESTATUS_END = "已收盘";
        public const string QUOTE04_TRADESTATUS_DELISTING = "退市";
        public const string QUOTE04_TRADESTATUS_FLUCTUATION = "波动性中断";
        public const string QUOTE01_CLOSEDQUOTE = "闭市";
        public const string QUOTE01_MARKETCLOSED = "未开盘";
    }

    /// <summary>
    /// Names of the intraday chart's series (the names InitChart gives them).
    /// </summary>
    public static class SeriesKeys
    {
        public static string LastPriceColSeriesName => StringProtector.Get(36900);
        public static string ChangeDecerySeriesName => StringProtector.Get(36908);
        public static string ChangeRatioSeriesName => StringProtector.Get(36932);
        public static string BalanceSeriesName => StringProtector.Get(36940);
        public static string OpenInterestSeriesName => StringProtector.Get(45790);
        public static string RedGreenColumnSeriesname => StringProtector.Get(92130);
    }
}
