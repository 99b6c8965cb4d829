namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Keys of the quote brushes in the application's theme resources.
    /// </summary>
    public static class QuoteResourceKeys
    {
        public const string StockBlue = nameof(StockBlue);
    }

    /// <summary>
    /// Keys of the chart brushes in the application's theme resources.
    /// </summary>
    public static class StockChartResourceKeys
    {
        public const string StockNormalBrush = nameof(StockNormalBrush);
        public const string StockDarkNormalBrush = nameof(StockDarkNormalBrush);
    }

    /// <summary>
    /// Keys of the theme brushes the analysis charts read.
    /// </summary>
    public static class ThemeKeys
    {
        public const string DefaultModuleKeyProperty = nameof(DefaultModuleKeyProperty);
        public const string AverageTextDefaultBrushKey = nameof(AverageTextDefaultBrushKey);
    }

    /// <summary>
    /// Names of the expand/collapse button images of the seasonal cycle panel.
    /// </summary>
    public static class BasemapResource
    {
        public const string KPI_plus_normal = nameof(KPI_plus_normal);
        public const string KPI_plus_hover = nameof(KPI_plus_hover);
        public const string KPI_plus_minus = nameof(KPI_plus_minus);
        public const string KPI_minus_hover = nameof(KPI_minus_hover);
    }

    /// <summary>
    /// Template-part keys of the spreads indicator chart; each key's text is the key itself.
    /// </summary>
    internal static class ObfuscationKeys
    {
        public const string K_GlnqJf91cN13Tcz4 = nameof(K_GlnqJf91cN13Tcz4);
    }
}
