// Stands in for the ModulusFE StockChartX charting library: the chart control, its appearance settings and events.
// It draws nothing; the data it is given is kept and served back (see StockChartX.Data.cs).
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ModulusFE.LineStudies;

namespace ModulusFE
{
    public static partial class StockChartXConstants
    {
        /// <summary>Default width of the Y axis for every chart of the process.</summary>
        public static double YAxisWidth { get; set; } = 60;
    }

    public partial class StockChartX : Control, IDisposable
    {
        public StockChartX()
        {
            Loaded += (s, e) => ChartLoaded?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ChartLoaded;
        public event EventHandler ChartUpdated;
        public event EventHandler ChartZoom;
        public event EventHandler AfterZoomLevelChanged;
        public event EventHandler PaintToolBarClosed;
        public event EventHandler<RequireMoreDataEventArgs> RequireMoreData;
        public event EventHandler<InfoPanelUpdatedEventArgs> InfoPanelUpdated;
        public event EventHandler<ShowInfoPanelAndCrossHairsEventArgs> ShowInfoPanelAndCrossHairsChanged;
        public event EventHandler<CrossHairLocationChangedEventArgs> CrossHairPositionChanged;
        public event EventHandler<CrossHairVisibilityChangedEventArgs> CrossHairVisibilityChanged;
        public event EventHandler<FirstVisibleRecordChangedEventArgs> FirstVisibleRecordChanged;
        public event EventHandler<CalendarMovedEventArgs> CalendarMoved;
        public event EventHandler<CalendarMovingEventArgs> CalendarMoving;
        public event EventHandler<LineStudyCreatedEventArgs> LineStudyCreated;
        public event EventHandler<LineStudyEditingEventArgs> LineStudyEditing;
        public event Action<LineNotifyStatus, LineEntry> LineInfoUpdated;

        // Behaviour
        public string Symbol { get; set; }
        public IndicatorEngine IndicatorEngine { get; set; }
        public bool UseSpreadsFormulaEngine { get; set; }
        public bool OptimizePainting { get; set; }
        public bool ReCalc { get; set; }
        public bool IsSeasonalCycle { get; set; }
        public bool NaturalFixed { get; set; }
        public int Tick { get; set; } = 1;
        public TickPeriod TickPeriod { get; set; } = TickPeriod.Day;
        public int RequestDataPointCount { get; set; }
        public int MaxVisibleRecords { get; set; }
        public bool DisplayAllRecords { get; set; }
        public bool KeepZoomLevel { get; set; }
        public bool DisableZoomArea { get; set; }
        public bool EnableZoomAreaZoom { get; set; } = true;
        public bool EnableMouseWheel { get; set; } = true;
        public bool EnableSectionAreaStatic { get; set; }
        public bool ShowZoomButton { get; set; }
        public bool ShowPaintToolbar { get; set; }
        public bool IsChartScrollerVisible { get; set; } = true;
        public ChartScrollerProperties ChartScrollerProperties { get; } = new ChartScrollerProperties();

        // Crosshairs and info panel
        public bool CrossHairs { get; set; }
        public bool CrossHairsText { get; set; }
        public bool ShowCrossHair { get; set; }
        public bool ShowCrossHairsText { get; set; }
        public Point CrossHairsPosition { get; set; }
        public CrossHairsPositionMode CrossHairsPositionMode { get; set; }
        public CrossHairsVisibilityType CrossHairsVisibility { get; set; } = new CrossHairsVisibilityType();
        public CrossHairsVisibilityType CrossHairsTextVisibility { get; set; } = new CrossHairsVisibilityType();
        public string CrossHairsTextTimeFormat { get; set; }
        public HorizontalAlignment CrossHairsTextHorizontalAlignment { get; set; }
        public Brush CrossHairsStroke { get; set; }
        public Brush CrossHairsTextBackground { get; set; }
        public Brush CrossHairsTextBorderBrush { get; set; }
        public Brush CrossHairsTextForeground { get; set; }
        public Brush HorizontalCrossHairsTextBackground { get; set; }
        public Brush HorizontalCrossHairsTextBorderBrush { get; set; }
        public Brush HorizontalCrossHairsTextForeground { get; set; }
        public Brush VerticalCrossHairsTextBackground { get; set; }
        public Brush VerticalCrossHairsTextBorderBrush { get; set; }
        public Brush VerticalCrossHairsTextForeground { get; set; }
        public bool ShowInfoPanel { get; set; }
        public InfoPanelPositionEnum InfoPanelPosition { get; set; }
        public InfoPanelItemsOrientation InfoPanelItemsOrientation { get; set; }
        public double InfoPanelFontSize { get; set; } = 12;
        public double InfoPanelCaptionWidth { get; set; }
        public double InfoPanelValueWidth { get; set; }
        public Thickness InfoPanelBorderThickness { get; set; }
        public Brush InfoPanelBorderBrush { get; set; }
        public Brush InfoPanelLabelsBackground { get; set; } = new SolidColorBrush(Colors.Black);
        public Brush InfoPanelLabelsForeground { get; set; }
        public Brush InfoPanelValuesBackground { get; set; }
        public Brush InfoPanelValuesForeground { get; set; }
        public bool IsShowCandlesInfoAmount { get; set; }
        public Brush CandlesInfoBackground { get; set; }
        public Brush CandlesInfoBorderBrush { get; set; }
        public Brush CandlesInfoPanelDataTimeTitleForeground { get; set; }
        public Brush CandlesInfoTextBlockForeground { get; set; }

        private bool _showInfoPanelAndCrossHairs;
        public bool ShowInfoPanelAndCrossHairs
        {
            get => _showInfoPanelAndCrossHairs;
            set
            {
                if (_showInfoPanelAndCrossHairs == value) return;
                _showInfoPanelAndCrossHairs = value;
                ShowInfoPanelAndCrossHairsChanged?.Invoke(this, new ShowInfoPanelAndCrossHairsEventArgs(value));
            }
        }
        public void HideInfoPanelAndCrossHair() => ShowInfoPanelAndCrossHairs = false;

        /// <summary>Moves the crosshairs to a point on the record at index.</summary>
        public void RelocateCrossHairs(Point point, int index)
        {
            CrossHairsPosition = point;
            CrossHairPositionChanged?.Invoke(this, new CrossHairLocationChangedEventArgs(point, index, CrossHairsMoveType.User));
        }

        // Colours and look
        public Color UpColor { get; set; } = Colors.Red;
        public Color DownColor { get; set; } = Colors.Green;
        public Color ChartUpColor { get; set; } = Colors.Red;
        public Color ChartDownColor { get; set; } = Colors.Green;
        public bool CandleUpHollow { get; set; }
        public Color CandleUpOutlineColor { get; set; }
        public bool UseLineSeriesUpDownColors { get; set; }
        public bool UseVolumeUpDownColors { get; set; }
        public Series VolumeUpDownFollowSeries { get; set; }
        public Brush FontForeground { get; set; }
        public Brush XAxisFontForeground { get; set; }
        public Brush GapForeground { get; set; }
        public Brush GridStroke { get; set; }
        public Brush HeatPanelLabelsBackground { get; set; }
        public Brush CalendarBackground { get; set; }
        public Brush IndicatorDialogLabelForeground { get; set; }
        public Brush ZoomerFill { get; set; }
        public Brush ZoomerStroke { get; set; }
        public Brush ContextMenuBackground { get; set; }
        public Brush ContextMenuBorderBrush { get; set; }
        public Brush ContextMenuForeground { get; set; }
        public Brush ContextMenuMouseHoverBackground { get; set; }
        public Brush ContextMenuMouseHoverForeground { get; set; }
        public Brush ContextMenuSelectedBackground { get; set; }
        public Brush ContextMenuSelectedForeground { get; set; }
        public Brush PaintToolBarBackground { get; set; }
        public Brush PaintToolBarBorderBrush { get; set; }
        public Brush PaintToolBarButtonForeground { get; set; }
        public Brush PaintToolBarButtonMouseOverBrush { get; set; }
        public Brush PaintToolBarButtonPressBrush { get; set; }
        public Brush ChartStatisticBorderBrush { get; set; }
        public Brush ChartStatisticCloseForeground { get; set; }
        public Brush ChartStatisticDatePickerBackground { get; set; }
        public Brush ChartStatisticDatePickerBorderBrush { get; set; }
        public Brush ChartStatisticDatePickerForeground { get; set; }
        public Brush ChartStatisticPeriodBackground { get; set; }
        public Brush ChartStatisticWindowBackground { get; set; }
        public Brush ChartStatisticWindowBorderBrush { get; set; }
        public Brush ChartStatisticWindowTitleBackground { get; set; }
        public bool DisplayTitles { get; set; }
        public bool DisplayCollectBid { get; set; }
        public bool GridFrameLine { get; set; }
        public bool XGrid { get; set; } = true;
        public bool YGrid { get; set; } = true;
        public bool ShowDefaultGridLine { get; set; } = true;
        public YGridStepType YGridStepType { get; set; }
        public ScaleAlignmentTypeEnum ScaleAlignment { get; set; }
        public double YAxisWidth { get; set; } = StockChartXConstants.YAxisWidth;
        public string YAxisInvalidDataLabel { get; set; }
        public double LeftChartSpace { get; set; }
        public double RightChartSpace { get; set; }
        public bool ShowGap { get; set; }
        public int MaxGaps { get; set; }
        public int ScalePrecision { get; set; } = 2;
        public int ScalePrecisionForPercentageMode { get; set; } = 2;
        public int SymbolPrecision { get; set; } = 2;
        public int VolumeScalePrecision { get; set; }
        public double VolumeDivisor { get; set; } = 1;
        public string VolumePostfixLetter { get; set; } = "";
        public double LimitUpPrice { get; set; }
        public double LimitDownPrice { get; set; }

        // Calendar (X axis)
        public bool ShowCalendar { get; set; } = true;
        public CalendarVersionType CalendarVersion { get; set; }
        public double CalendarV2LabelGap { get; set; }
        public string CalenderXAxisDateTimeFormat { get; set; }
        public string FirstCalenderXAxisDateTimeFormat { get; set; }
        public bool RealTimeXLabels { get; set; }
        public bool PaintXAxisLabelWithTradePeriods { get; set; }
        public bool IsShowDefaultTradePeriods { get; set; } = true;
        public bool DefaultTradePeriodsMode { get; set; }
        public TradePeriods TradePeriods { get; } = new TradePeriods();
        public TradePeriod BeforeCollectBidPeriod { get; set; }
        public List<DateTime> UserXAxisLabels { get; } = new List<DateTime>();

        // Statistics window and calendar markers
        public void HideStatistic() { }
        internal MarkerDisplay MarkerDisplay { get; private set; }
        public void AddMarkerDisplay(MarkerDisplay marker) => MarkerDisplay = marker;
        /// <summary>Draws the calendar marks; nothing is drawn by this stand-in.</summary>
        public void ShowMarkerDisplay() { }
        public void ClearMarkerDisplay() => MarkerDisplay = null;

        /// <summary>Asks for a repaint of the whole application window; nothing is drawn here.</summary>
        public void ApplicationForceRedraw() => InvalidateVisual();

        public void Dispose() => ClearAll();
    }

    public partial class ChartScrollerProperties
    {
        public Brush Background { get; set; }
        public Brush TrendBackground { get; set; }
        public Brush TrendStroke { get; set; }
        public Brush ThumbBackground { get; set; }
        public Brush HandleBackground { get; set; }
    }
}
