namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Group names of the chart menu items that act as one choice (the item checked in a group unchecks the others);
    /// callers add the chart's own id so that two charts' menus stay apart.
    /// </summary>
    public static class InfoPanelItemGroup
    {
        /// <summary>图形分类: day, week, month, year.</summary>
        public const string INFOP_CATORG_PEROID = nameof(INFOP_CATORG_PEROID);

        /// <summary>K线形态: candle, bar, close line, tower.</summary>
        public const string INFOP_CATORG_KLINESERIESTYPE = nameof(INFOP_CATORG_KLINESERIESTYPE);
    }
}
