// Stands in for the ModulusFE StockChartX charting library: the enumerations its callers name.
namespace ModulusFE
{
    public enum SeriesTypeEnum { Line, Area, Bar, BarLine, Candle, CandleBar, CandleStick, Candlestick, CandleWithSolidBody, HollowCandlestick, CloseBar, ClosingPriceHighLowBar, ClosingPriceLine, EveryTick, OHLC, OHLCBar, Open, StockBar, TimeShare, Tower }
    public enum InfoPanelPositionEnum { TopLeft, TopRight, BottomRight, FollowMouse, Hidden, None, Off, Custom, CrossHairsText, FloatingRightDown, Middle, Overlay, RightTopCorner, center, top }
    public enum InfoPanelItemsOrientation { Horizontal, Vertical }
    public enum ScaleAlignmentTypeEnum { Right, Left, Both, LeftRight, Center, Outside, Value, ZOOM_POINT }
    public enum YGridStepType { Auto, Adaptive, ChartPanelSize, EquivalentLines, FixCount, FixPixel, FixedNumberOfLines, Info, Manual, ScaleAlignmentAllTitles, Steps120, Stretch, Symmetric, TypeTwo }
    public enum YAxisDisplayMode { Always, Never, Disable, None, AllAround, CurrentPrice, DislayOnly, LastValueOnly, LowAndHigh, NormalVaue, RightOnly, ValueAsPercentage, VisibleIfMinHeightPermits }
    public enum CalendarVersionType { Default, Custom, CommodityExchFixedTimes, Decimals2, Decimals3, Four, Second, ShangHai, TradeTimeChart, UTC, YearMonthDayTime }
    public enum SymbolType { UP, DOWN, ArrowUp, ArrowDown, IndicatorCondition, MarketAlert, MarketAlert1, StockPriceAlert }
    public enum LinePattern { 实线, 虚线, 点线, 虚实交替线, 不可见, Dot, Dotted }
    public enum IndicatorEngine { DefaultEngine, ModulusEngine, QFormulaEngine, QFormula, QuoteEngine, JavaCore }
    public enum IndicatorType { Default }
    public enum ChartAppearanceType { OnlyPrice, PriceAndVol, PriceAndIndicator }
    public enum SeriesTypeOHLC { CandlesticksOpen, CandlesticksHigh, CandlesticksLow, CandlesticksClose }
    public enum StandSeriesBarType { Solid, Line, OutLine }
    public enum TickPeriod { Minute, Day, Week, Month, Year }
    public enum CrossHairsPositionMode { Auto, User }
    public enum CrossHairsMoveType { Mouse, Keyboard, User, CS_SMT_StockChartXSeriesDrawComplete }
    public enum DataDirection { Backward, Forward }
    public enum RowTypes { Candle, Volume, Indicator }
    public enum DataTypes { Values, Fields }
    public enum MarkerType { Manual, Legal, Handle }
    public enum MarkerStage { OnChartBackground, OnChartForeground }
}

namespace ModulusFE.LineStudies
{
    public enum StudyType { HorizontalLine, TextString, Symbol, Ellipse, Rectangle, Polyline, Gann, Fibonacci, FibonacciProjection, FibonacciRetracement, FibonacciZone, Disparity, PriceBar, BoundedLine, BoundedReggression, EnabledRegression, DisabledRegression, Image }
    public enum LineNotifyStatus { Created, Added, Modified, Moving, Removed, Deleted }
}
