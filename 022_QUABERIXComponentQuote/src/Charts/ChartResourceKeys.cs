namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Keys of the chart brushes and sizes in the application's theme resources.
    /// </summary>
    public static class ResourceKeys
    {
        public const string QUABERIXQuoteChartStatisticBorderBrushBrush = nameof(QUABERIXQuoteChartStatisticBorderBrushBrush);
        public const string QUABERIXQuoteChartStatisticCloseForegroundBrush = nameof(QUABERIXQuoteChartStatisticCloseForegroundBrush);
        public const string QUABERIXQuoteChartStatisticDatePickerBackgroundBrush = nameof(QUABERIXQuoteChartStatisticDatePickerBackgroundBrush);
        public const string QUABERIXQuoteChartStatisticDatePickerBorderBrushBrush = nameof(QUABERIXQuoteChartStatisticDatePickerBorderBrushBrush);
        public const string QUABERIXQuoteChartStatisticDatePickerForegroundBrush = nameof(QUABERIXQuoteChartStatisticDatePickerForegroundBrush);
        public const string QUABERIXQuoteChartStatisticPeriodBackgroundBrush = nameof(QUABERIXQuoteChartStatisticPeriodBackgroundBrush);
        public const string QUABERIXQuoteChartStatisticWindowBackgroundBrush = nameof(QUABERIXQuoteChartStatisticWindowBackgroundBrush);
        public const string QUABERIXQuoteChartStatisticWindowBorderBrushBrush = nameof(QUABERIXQuoteChartStatisticWindowBorderBrushBrush);
        public const string QUABERIXQuoteChartStatisticWindowTitleBackgroundBrush = nameof(QUABERIXQuoteChartStatisticWindowTitleBackgroundBrush);
        public const string QUABERIXQuoteContextMenuBackgroundBrush = nameof(QUABERIXQuoteContextMenuBackgroundBrush);
        public const string QUABERIXQuoteContextMenuForegroundBrush = nameof(QUABERIXQuoteContextMenuForegroundBrush);
        public const string QUABERIXQuoteContextMenuMouseHoverBackgroundBrush = nameof(QUABERIXQuoteContextMenuMouseHoverBackgroundBrush);
        public const string QUABERIXQuoteContextMenuMouseHoverForegroundBrush = nameof(QUABERIXQuoteContextMenuMouseHoverForegroundBrush);
        public const string QUABERIXQuoteContextMenuSelectedBackgroundBrush = nameof(QUABERIXQuoteContextMenuSelectedBackgroundBrush);
        public const string QUABERIXQuoteContextMenuSelectedForegroundBrush = nameof(QUABERIXQuoteContextMenuSelectedForegroundBrush);
        public const string QUABERIXQuotePaintToolBarBackgroundBrush = nameof(QUABERIXQuotePaintToolBarBackgroundBrush);
        public const string QUABERIXQuotePaintToolBarBorderBrushBrush = nameof(QUABERIXQuotePaintToolBarBorderBrushBrush);
        public const string QUABERIXQuotePaintToolBarButtonForegroundBrush = nameof(QUABERIXQuotePaintToolBarButtonForegroundBrush);
        public const string QUABERIXQuotePaintToolBarButtonMouseOverBrushBrush = nameof(QUABERIXQuotePaintToolBarButtonMouseOverBrushBrush);
        public const string QUABERIXQuotePaintToolBarButtonPressBrushBrush = nameof(QUABERIXQuotePaintToolBarButtonPressBrushBrush);
        public const string QUABERIXQuotePanelCollectBidAreaBackgroundBrush = nameof(QUABERIXQuotePanelCollectBidAreaBackgroundBrush);
        public const string QUABERIXQuotePanelTitleBarBackgroundBrush = nameof(QUABERIXQuotePanelTitleBarBackgroundBrush);
        public const string QUABERIXQuotePanelTitleBarBorderBrushBrush = nameof(QUABERIXQuotePanelTitleBarBorderBrushBrush);
        public const string QUABERIXQuotePanelTitleBarButtonForegroundBrush = nameof(QUABERIXQuotePanelTitleBarButtonForegroundBrush);
        public const string QUABERIXQuotePanelTitleBarComboxSelectBackgroundBrush = nameof(QUABERIXQuotePanelTitleBarComboxSelectBackgroundBrush);
        public const string QUABERIXQuotePanelTitleBarMinHeight = nameof(QUABERIXQuotePanelTitleBarMinHeight);
        public const string QUABERIXQuoteYAxesBackgroundBrush = nameof(QUABERIXQuoteYAxesBackgroundBrush);
        public const string QUABERIXQuoteZoomerFillBrush = nameof(QUABERIXQuoteZoomerFillBrush);
        public const string QUABERIXQuoteZoomerStrokeBrush = nameof(QUABERIXQuoteZoomerStrokeBrush);
    }
}
