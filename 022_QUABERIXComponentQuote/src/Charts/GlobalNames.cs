namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Names of the index trend chart's dependency properties.
    /// </summary>
    internal static class GlobalNames
    {
        public const string PropChangePct = "ChangePct";
        public const string PropFallCount = "FallCount";
        public const string PropFallWidth = "FallWidth";
        public const string PropPrice = "Price";
        public const string PropPriceForeground = "PriceForeground";
        public const string PropProdName = "ProdName";
        public const string PropRiseCount = "RiseCount";
        public const string PropRiseWidth = "RiseWidth";
        public const string PropShowRiseFallTie = "ShowRiseFallTie";
        public const string PropSplitBrush = "SplitBrush";
        public const string PropStockCodeKey = "StockCodeKey";
        public const string PropTLineYAxisLabeltexHeightMultiples = "TLineYAxisLabeltexHeightMultiples";
        public const string PropTieCount = "TieCount";
        public const string PropTieWidth = "TieWidth";
        public const string PropTitleBackground = "TitleBackground";
        public const string PropTitleForeground = "TitleForeground";
        public const string PropTitleMainForeground = "TitleMainForeground";
        public const string PropTitleUpDownValueForeground = "TitleUpDownValueForeground";
        public const string PropValueDownBackground = "ValueDownBackground";
        public const string PropValueDownBrush = "ValueDownBrush";
        public const string PropValueNormalBrush = "ValueNormalBrush";
        public const string PropValueTieBackground = "ValueTieBackground";
        public const string PropValueUpBrush = "ValueUpBrush";
    }
}
