namespace QUABERIX.Component.Quote
{
    public static partial class QuoteUtil
    {
        // Captions and series names of the intraday charts' info panel and extra data.
        public const string QUOTE_Change_CHART = "涨跌";
        public const string QUOTE_ChangePct_CHART = "涨跌幅";
        public const string QUOTE_MS_BUYBACK_PRICECHANGE_CHART = "利率涨跌";
        public const string QUOTE_UNINIT_PRICE = "昨收";
        public const string INFO_PANEL_ITEM_DATE = "日期";
        public const string INFO_PANEL_ITEM_TIME = "时间";
        public const string INTFO_PANEL_ITEM_AMOUNT = "成交量";
        public const string INTFO_PANEL_ITEM_WAVGPRICE_TEXT2 = "均价";
        public const string MENU_TICK_QUOTED = "报价";

        // Number formats.
        public const string PERCENT_SYMBOL = "%";
        public const string PRICE_POSITIVE = "+";
        public const string PERCENT_RATIO_PRECISION = "0.00";
        public const string PRICE_PRECISION = "0.00";
        public const string AMOUNT_POST_WAN = "万";
        public const string AMOUNT_POST_ONE = "亿";
        public const string QUOTE_DASH = "--";
        public const string QUOTE_MS_BUYBACK_FORMAT2 = "{0:0.00}BP";

        /// <summary>A price the quote server sends for "no data".</summary>
        public const decimal NoData = 2147479278m;

        /// <summary>Key of a chart's saved drawings: product, market, chart kind.</summary>
        public const string MINE_PATTERN_KEY = "{0}_{1}_{2}";
    }
}
