/*
 * Shows an intraday price line for one bond and keeps it current. When StockCodeKey is set,
 * SetChart looks up a quote snapshot, moves the quote subscription to the new code and calls
 * ReloadChart. ReloadChart builds the trade periods, adds one top panel with a price series and an
 * extra change series, fills one empty slot per minute and then plots the tick history. Live
 * pushes append minute-aligned points, while connection, market-initialization and theme events
 * rebuild the chart. After each load a watchlist context menu is rebuilt, and IndividualManager
 * events keep it in sync. SeriesValue and SeriesValueBursh come either from info-panel updates or
 * from the crosshair position.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 债券分时走势图
    /// </summary>
    public class QuaberixQuoteBondTrendChart : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        #region 属性成员

        /// <summary>
        /// 成交量
        /// </summary>
        private string VOLUME_CAPTION = "Volume";

        /// <summary>
        /// 涨跌幅
        /// </summary>
        private string CHANGEPERCENT_CAPTION = "Change";

        /// <summary>
        /// 图表数据第二主图
        /// </summary>
        private ModulusFE.ChartPanel _rtlChartPanel = null;

        /// <summary>
        /// 取消底层操作
        /// </summary>
        private System.Threading.CancellationTokenSource _cts = new System.Threading.CancellationTokenSource();

        /// <summary>
        /// 交易时段
        /// </summary>
        private ModulusFE.TradePeriods _tradePeriods = new ModulusFE.TradePeriods();

        /// <summary>
        /// 数值保留小数点位
        /// </summary>
        private int _precision = 3;

        /// <summary>
        /// Price series created by every ReloadChart that has ticks, under the VOLUME_CAPTION name,
        /// on _rtlChartPanel. Chart_CrossHairPositionChanged reads it by record index and does
        /// nothing while it is still null.
        /// </summary>
        private ModulusFE.Series _volumeValue;

        /// <summary>
        /// 添加分组自选菜单
        /// </summary>
        internal MenuItem _addGroupMenuItem;

        /// <summary>
        /// 删除自选菜单
        /// </summary>
        internal MenuItem _removeMenuItem;

        #endregion

        #region 依赖属性

        /// <summary>
        /// 是否已加入自选
        /// </summary>
        public bool HasIndividual
        {
            // Refreshed by Chart_ContextMenuOpening just before the menu shows. Through
            // QuaberixQuoteBoardIndividualConverter it sets the header of the first menu item, and
            // SaveMenuItem_Click reads it to choose between adding and removing.
            get => GetValue(() => HasIndividual);
            set => SetValue(() => HasIndividual, value);
        }

        /// <summary>
        /// 删除自选菜单是否显示
        /// </summary>
        public bool IsIndividualGroup
        {
            // Kept equal to "_removeMenuItem has at least one child" after each change to that
            // submenu. A BoolToVisibilityConverter binding turns it into the submenu's Visibility,
            // so the submenu hides when the code is in no named group.
            get => GetValue(() => IsIndividualGroup);
            set => SetValue(() => IsIndividualGroup, value);
        }
        /// <summary>
        /// 图表
        /// </summary>
        public ModulusFE.StockChartX Chart { get; private set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// Defaults to null. Changes go through StockCodeKeyPropertyChangedCallback, which calls
        /// SetChart only once the template content exists.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register(
                nameof(StockCodeKey),
                typeof(QuoteCode),
                typeof(QuaberixQuoteBondTrendChart),
                new PropertyMetadata(null, StockCodeKeyPropertyChangedCallback));

        /// <summary>
        /// Runs on every StockCodeKey change. It can't act before content initialization because
        /// Chart is still null then, and OnComponentContentInitialized loads whatever value was set
        /// by that time.
        /// </summary>
        private static void StockCodeKeyPropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var tcs = dependencyObject as QuaberixQuoteBondTrendChart;
            // Returning here is not lost: OnComponentContentInitialized calls SetChart itself when
            // StockCodeKey is already non-null.
            if (tcs is null || !tcs.IsComponentContentInitialized)
                return;

            // Only a non-null QuoteCode reloads. Setting StockCodeKey to null leaves the chart and
            // the subscription as they were.
            if (e.NewValue is QuoteCode stockCode)
                tcs.SetChart(stockCode.ProdCode, stockCode.MarketCode);
        }

        /// <summary>
        /// 图表空值时显示内容
        /// </summary>
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        /// <summary>
        /// Text that ClearChart and Chart_InfoPanelUpdated put into SeriesValue when there is no
        /// value to show. The default is "--".
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty =
            DependencyProperty.Register(nameof(NullDisplayString), typeof(string), typeof(QuaberixQuoteBondTrendChart), new PropertyMetadata("--"));

        /// <summary>
        /// 成交量图表折线
        /// </summary>
        public SolidColorBrush VolumeStrokeBrush
        {
            get { return (SolidColorBrush)GetValue(VolumeStrokeBrushProperty); }
            set { SetValue(VolumeStrokeBrushProperty, value); }
        }

        /// <summary>
        /// Only its Color is read, once per ReloadChart, for the stroke, up and down colors of the
        /// price series. A change therefore shows on the next reload.
        /// </summary>
        public static readonly DependencyProperty VolumeStrokeBrushProperty =
            DependencyProperty.Register(nameof(VolumeStrokeBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteBondTrendChart), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// 数据下拉框文本颜色
        /// </summary>
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        /// <summary>
        /// Used when the change value is zero, missing or not parsable, and as the default of
        /// SeriesValueBursh.
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register(nameof(ValueNormalBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteBondTrendChart), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));

        /// <summary>
        /// 数据下拉框上涨文本颜色
        /// </summary>
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        /// <summary>
        /// Chosen whenever the change value (snapshot Change, info-panel change text or the
        /// crosshair's extra data) is greater than zero.
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register(nameof(ValueUpBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteBondTrendChart), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));

        /// <summary>
        /// 数据下拉框下跌文本颜色
        /// </summary>
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        /// <summary>
        /// Chosen whenever the change value is below zero, in ModifyChart, Chart_InfoPanelUpdated
        /// and Chart_CrossHairPositionChanged alike.
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register(nameof(ValueDownBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteBondTrendChart), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        ///  数据下拉框系列名称。
        /// </summary>
        public string SeriesName
        {
            get { return (string)GetValue(SeriesNameProperty); }
            set { SetValue(SeriesNameProperty, value); }
        }

        /// <summary>
        /// SetChart overwrites this with VOLUME_CAPTION followed by "预期" for each code it loads.
        /// </summary>
        public static readonly DependencyProperty SeriesNameProperty =
            DependencyProperty.Register(nameof(SeriesName), typeof(string), typeof(QuaberixQuoteBondTrendChart), new PropertyMetadata("--"));

        /// <summary>
        /// 数据下拉框系列值。
        /// </summary>
        public string SeriesValue
        {
            get { return (string)GetValue(SeriesValueProperty); }
            set { SetValue(SeriesValueProperty, value); }
        }

        /// <summary>
        /// Price text shown next to SeriesName. It is written by ModifyChart,
        /// Chart_InfoPanelUpdated, Chart_CrossHairPositionChanged and ClearChart, whichever fired
        /// last.
        /// </summary>
        public static readonly DependencyProperty SeriesValueProperty =
            DependencyProperty.Register(nameof(SeriesValue), typeof(string), typeof(QuaberixQuoteBondTrendChart), new PropertyMetadata("--"));

        /// <summary>
        /// 数据下拉框系列值颜色，说明：红涨绿跌、白色主题按黑色主题设置颜色。
        /// </summary>
        public SolidColorBrush SeriesValueBursh
        {
            get { return (SolidColorBrush)GetValue(SeriesValueBurshProperty); }
            set { SetValue(SeriesValueBurshProperty, value); }
        }

        /// <summary>
        /// Brush for SeriesValue, picked from the three value brushes by the sign of the change at
        /// the shown point.
        /// </summary>
        public static readonly DependencyProperty SeriesValueBurshProperty =
            DependencyProperty.Register(nameof(SeriesValueBursh), typeof(SolidColorBrush), typeof(QuaberixQuoteBondTrendChart),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));

        /// <summary>
        /// 证券代码
        /// </summary>
        string _prodCode;

        /// <summary>
        /// 交易市场代码
        /// </summary>
        string _marketCode;

        /// <summary>
        /// 市场日代码（例如期货按夜盘开始时间计算，当盘代码和日代码一致）
        /// </summary>
        string _mic;

        /// <summary>
        /// 证券名称
        /// </summary>
        string _stockName;

        #endregion

        /// <summary>
        /// 上次响应的行情快照数据
        /// </summary>
        public QuoteSnapshot LastStockData { get; set; }

        #region 构造函数

        /// <summary>
        /// Points the default style key at this type, so the theme template applies. That template
        /// must hold a StockChartX named "Chart" or OnComponentContentInitialized throws.
        /// </summary>
        static QuaberixQuoteBondTrendChart()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteBondTrendChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteBondTrendChart)));
        }

        /// <summary>
        /// Subscribes to theme messages and to five watchlist events at construction. The handlers
        /// keep this instance reachable from those publishers until Dispose removes them.
        /// </summary>
        public QuaberixQuoteBondTrendChart()
        {
            HSUCF.WPF.Core.UcfContext.EventAggregator.Subscribe(this); //订阅换肤事件
            UserContext.IndividualManager.OnAddIndividualGroup += IndividualManager_OnAddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup += IndividualManager_OnRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup += IndividualManager_OnRenameIndividualGroup;
            UserContext.IndividualManager.OnAddIndividualStock += IndividualManager_OnAddIndividualStock; ;
            UserContext.IndividualManager.OnRemoveIndividualStock += IndividualManager_OnRemoveIndividualStock;

        }

        #endregion

        #region 初始化组件

        /// <summary>
        /// Order matters here: find Chart, hook chart and quote-adapter events, apply
        /// InitChartSettings, and only then load the current code. SetChart and ReloadChart rely on
        /// Chart already being configured.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            // The template must contain a StockChartX named "Chart". Without it every later step
            // would dereference null, so initialization fails fast instead.
            Chart = VisualTreeOper.FindFirstVisualChild<ModulusFE.StockChartX>(this, nameof(Chart));

            if (Chart == null)
            {
                throw new ArgumentNullException(nameof(Chart), "Chart组件初始化失败");
            }

            Chart.InfoPanelUpdated += Chart_InfoPanelUpdated;
            Chart.ShowInfoPanelAndCrossHairsChanged += Chart_ShowInfoPanelAndCrossHairsChanged;

            // Only one source drives SeriesValue at a time. The crosshair handler is attached only
            // while the combined info-panel-and-crosshair mode is off, and
            // Chart_ShowInfoPanelAndCrossHairsChanged moves it when the mode flips.
            if (!Chart.ShowInfoPanelAndCrossHairs)
            {
                Chart.CrossHairPositionChanged += Chart_CrossHairPositionChanged;
            }

            //订阅行情数据
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            //订阅行情状态（连接，断开，数据初始化完成）事件
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
            //订阅行情数据初始化完成事件
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;

            //初始化图表配置
            InitChartSettings();

            //设置当前证券代码
            if (StockCodeKey != null)
                SetChart(StockCodeKey.ProdCode, StockCodeKey.MarketCode);
        }

        #endregion

        #region 初始化配置方法

        /// <summary>
        /// 清空图表数据
        /// </summary>
        private void ClearChart()
        {
            // Also reached before content initialization via SetChart with empty codes, so a
            // missing Chart is ignored.
            if (Chart == null)
                return;

            // After ClearAll the panel reference is dropped, so the next ReloadChart with ticks
            // adds and configures a fresh top panel instead of reusing the old one.
            Chart.ClearAll();

            _rtlChartPanel = null;

            Chart.Symbol = null;

            // Style and background are reapplied because ClearAll resets the chart. The value text
            // falls back to NullDisplayString.
            StockChartHelper.SetStyle(Chart, this);
            StockChartHelper.SetBackground(Chart, this.Background);
            SeriesValue = NullDisplayString;
        }

        /// <summary>
        /// 更新交易日期、交易时段
        /// </summary>
        /// <param name="snapshot">快照对象</param>
        private void CalculateTradeSections(QuoteSnapshot snapshot)
        {
            // 交易日期，无行情时间时取当天
            var dateTime = snapshot.DataTime.Date;

            // A snapshot without a quote time (DateTime.MinValue) would put the sessions in year
            // 1, so today's date is used instead.
            if (snapshot.DataTime == DateTime.MinValue)
                dateTime = DateTime.Now.Date;

            // Replaces the periods of any earlier code, since ReloadChart copies _tradePeriods
            // wholesale into Chart.TradePeriods.
            _tradePeriods.Clear();

            if (snapshot.MarketInfo != null)
            {
                //计算交易时间
                foreach (TradeSection segment in snapshot.MarketInfo.TradeSections.ToList())
                {
                    // Section offsets are minutes from midnight of the trade date. For example,
                    // OpenMinutes 570 and CloseMinutes 690 on date D give a period from D 09:30 to
                    // D 11:30.
                    _tradePeriods.Add(new ModulusFE.TradePeriod(dateTime.AddMinutes(segment.OpenMinutes),
                      dateTime.AddMinutes(segment.CloseMinutes)));
                }
            }
            else
            {
                // Without market info a single period from 07:00 to 20:00 of the trade date is
                // used, so the axis still has a frame to draw into.
                _tradePeriods.Add(new ModulusFE.TradePeriod(dateTime.AddHours(7), dateTime.AddHours(20)));
            }
        }

        /// <summary>
        /// 设置交易日期、交易时段
        /// </summary>
        private void SetTradeSections()
        {
            // Configures the top price panel's display. It is called right after the panel is
            // created and again on theme change, so theme brushes are looked up anew each time.
            if (_rtlChartPanel == null)
            {
                return;
            }

            _rtlChartPanel.ShowHighLowPriceText = false;
            _rtlChartPanel.EnableZoomArea = false;
            _rtlChartPanel.ShowSelectedBorder = false;
            // Copies the control's background at call time, so a theme change needs another call
            // to take effect.
            _rtlChartPanel.Background = this.Background;
            _rtlChartPanel.CloseBox = false;
            _rtlChartPanel.MaximizeBox = false;
            _rtlChartPanel.MinimizeBox = false;
            _rtlChartPanel.EnlargeCoordinate = false;
            _rtlChartPanel.CrossHairsAlowaysFollowSeries = false;
            _rtlChartPanel.IncludeMaxMinPoints = true;
            _rtlChartPanel.ShowCurrentPriceLine = false;
            _rtlChartPanel.DisplayTitleBar = false;
            _rtlChartPanel.ShowSeriesTitleWhenNull = false;
            _rtlChartPanel.YAxisUseUpDownColors = false;

            _rtlChartPanel.UniformDistributePoints = true;
            _rtlChartPanel.IncludeMaxMinPoints = true;


            // Reads an attached setting from this control, so markup can set it per instance.
            _rtlChartPanel.YAxisLabeltexHeightMultiples = StockChartProperties.GetYAxisLabeltexHeightMultiples(this);
            _rtlChartPanel.ShowLinesThatAreTooCloseToTheFrame = false;
            _rtlChartPanel.YFrameLine = true;
            _rtlChartPanel.XGridScaleLine = false;
            // Holds the precision current at call time. ReloadChart sets it again because SetChart
            // may change _precision for a new code.
            _rtlChartPanel.YAxisScalePrecision = _precision;
            // TryFindResource returns null for a missing key and the "as" cast gives null for a
            // non-brush, so an absent theme key leaves the panel property null.
            _rtlChartPanel.YAxesBackground = Application.Current.TryFindResource("YAxesBackground") as SolidColorBrush;
            _rtlChartPanel.TitleBarBackground = Application.Current.TryFindResource("TitleBarBackground") as SolidColorBrush;
            _rtlChartPanel.TitleBarComboxSelectBackground = Application.Current.TryFindResource("TitleBarComboxSelectBackground") as SolidColorBrush;
            _rtlChartPanel.TitleBarBorderThickness = new Thickness(0, 0, 0, 1);
            _rtlChartPanel.TitleBarBorderBrush = Application.Current.TryFindResource("TitleBarBorderBrush") as SolidColorBrush;
            _rtlChartPanel.TitleBarButtonForeground = Application.Current.TryFindResource("TitleBarButtonForeground") as SolidColorBrush;
            _rtlChartPanel.TitleBarLabelForground = Application.Current.TryFindResource("TitleBarLabelForground") as SolidColorBrush;
            _rtlChartPanel.ShowSymbolAndChartType = true;
            _rtlChartPanel.IncludeLineStudiesInSeriesMinMax = true;
            _rtlChartPanel.IncludeMaxMinPoints = true;

            // The reversal setting also comes from an attached property on this control.
            _rtlChartPanel.ReverseYCoordinate = StockChartProperties.GetReverseYCoordinate(this);

            _rtlChartPanel.YAxisMutiples = 4;


        }

        /// <summary>
        /// 初始化图表配置
        /// </summary>
        private void InitChartSettings()
        {
            // Applies chart-wide settings once on content initialization and again on every theme
            // message. Trade periods and series are left alone; ReloadChart supplies them.
            if (Chart == null)
            {
                return;
            }

            StockChartHelper.SetStyle(Chart, this);
            StockChartHelper.SetBackground(Chart, this.Background);
            Chart.HideStatistic();
            StockChartHelper.SetZoomStyle(Chart);

            Chart.DisplayCollectBid = false;
            Chart.IsChartScrollerVisible = false;
            Chart.DisableZoomArea = true;
            Chart.ShowZoomButton = false;
            Chart.ShowCalendar = true;
            Chart.CalendarVersion = ModulusFE.CalendarVersionType.ShangHai;

            //等日期宽度日期分割模式（交易时段分割）
            Chart.PaintXAxisLabelWithTradePeriods = true;

            //等宽分割支持手势操作  
            Chart.EnableSectionAreaStatic = true;

            // X 轴调用完整数据  
            Chart.DisplayAllRecords = true;
            // Together with DisplayAllRecords this keeps the whole session visible from the first
            // record, since scrolling and zooming are turned off above.
            Chart.FirstVisibleRecord = 0;

            // Every axis and crosshair time shows to the second, although plotted points are
            // aligned to whole minutes.
            Chart.FirstCalenderXAxisDateTimeFormat = "HH:mm:ss";
            Chart.CrossHairsTextTimeFormat = "HH:mm:ss";
            Chart.CalenderXAxisDateTimeFormat = "HH:mm:ss";

            // Default sessions are turned off so that only the periods ReloadChart copies from
            // _tradePeriods frame the X axis.
            Chart.IsShowDefaultTradePeriods = false;

            //左右对齐
            Chart.ScaleAlignment = ModulusFE.ScaleAlignmentTypeEnum.Left;

            Chart.YGridStepType = ModulusFE.YGridStepType.FixPixel;
            Chart.GridFrameLine = true;
            Chart.XGrid = true;
            Chart.CrossHairsText = false;
            // The chained assignment gives CrossHairs, CrossHairsText and ShowCrossHair all the
            // attached ShowCrossHair value of this control.
            Chart.CrossHairs = Chart.CrossHairsText = Chart.ShowCrossHair = StockChartProperties.GetShowCrossHair(this);
            Chart.InfoPanelCaptionWidth = 60;
            Chart.ShowInfoPanel = true;
            Chart.InfoPanelPosition = ModulusFE.InfoPanelPositionEnum.Custom;
            Chart.InfoPanelValueWidth = 70;
            Chart.UseLineSeriesUpDownColors = false;

            // Starts at 3 and is updated by SetChart from the market's price precision before
            // ReloadChart reapplies it.
            Chart.ScalePrecision = _precision;
            Chart.OptimizePainting = true;

            // The resource is read through its string form and parsed, so a Color or a
            // SolidColorBrush resource, each printing as #AARRGGBB, yields the same color.
            var upColor = (Color)ColorConverter.ConvertFromString(Application.Current.TryFindResource("UpColor")?.ToString());
            var downColor = (Color)ColorConverter.ConvertFromString(Application.Current.TryFindResource("DownColor")?.ToString());

            // Both color pairs receive the same theme values, so up and down coloring agree across
            // the chart's drawing paths.
            Chart.ChartUpColor = upColor;
            Chart.UpColor = upColor;
            Chart.ChartDownColor = downColor;
            Chart.DownColor = downColor;
        }

        /// <summary>
        /// 去掉时间的秒和毫秒，按分钟对齐
        /// </summary>
        /// <returns></returns>
        private DateTime TimeSeriesBand(DateTime realTime)
        {
            // Truncates to the start of the minute, e.g. 10:31:45.250 becomes 10:31:00.000. Ticks
            // and pushes in one minute therefore fall on the same slot made in ReloadChart.
            DateTime radTime = realTime.AddSeconds(-realTime.Second).AddMilliseconds(-realTime.Millisecond);
            return radTime;
        }

        /// <summary>
        /// 设置通用右键菜单
        /// </summary>
        private void SetContextMenu()
        {
            // Rebuilds the whole menu on each call, since group membership depends on the current
            // code. ReloadChart queues it at ApplicationIdle after every load that has ticks.
            if (Chart.ContextMenu != null)
            {
                Chart.ContextMenu = null;
            }

            Guid str = System.Guid.NewGuid();
            str.ToString();

            // A new menu replaces the old one, so menu items from an earlier build are no longer
            // shown.
            Chart.ContextMenu = new HsContextMenu()
            {
                IsPolygonVisible = Visibility.Collapsed,
                BorderThickness = new Thickness(1, 2, 1, 2),
                CornerRadius = new CornerRadius(0),
            };

            // The menu's font size follows the chart's FontSize through a binding.
            BindingOperations.SetBinding(Chart.ContextMenu, Control.FontSizeProperty, new Binding
            {
                Path = new PropertyPath("FontSize"),
                Mode = BindingMode.TwoWay,
                Source = Chart
            });
            // Theme brushes are read when the menu is built. A theme change picks them up because
            // MsgHandle triggers ReloadChart, which rebuilds the menu.
            Chart.ContextMenu.Background = Application.Current.TryFindResource("PopupMenuBackgroundBrush") as SolidColorBrush;
            Chart.ContextMenu.Foreground = Application.Current.TryFindResource("PopupMenubuttonForegroundBrush") as SolidColorBrush;
            Chart.ContextMenu.BorderBrush = Application.Current.TryFindResource("ListViewToolTipBackgroundBrush") as SolidColorBrush;

            // 创建MenuItem
            var saveMenuItem = GetGlobalMenuItem("添加自选", this);
            // The header text set here is replaced by the HasIndividual binding below, so the one
            // item reads as add or remove.
            saveMenuItem.Click += SaveMenuItem_Click;
            // 菜单标题随自选状态切换
            BindingOperations.SetBinding(saveMenuItem, HeaderedItemsControl.HeaderProperty, new Binding
            {
                Path = new PropertyPath("HasIndividual"),
                Mode = BindingMode.TwoWay,
                Source = this,
                Converter = new QuaberixQuoteBoardIndividualConverter()
            });
            saveMenuItem.IsCheckable = false;

            Chart.ContextMenu.Items.Add(saveMenuItem);

            //自选股列表菜单
            _addGroupMenuItem = GetGlobalMenuItem("添加分组自选", this);
            //自定义分组菜单
            MenuItem customMenuItem = new MenuItem
            {
                Header = "自定义",
            };
            customMenuItem.Click += CustomMenuItem_Click;
            // Inserted at index 0 so that "自定义" stays first and the named groups added below
            // follow it.
            _addGroupMenuItem.Items.Insert(0, customMenuItem);

            _removeMenuItem = GetGlobalMenuItem("删除自选", this);
            // The default group is left out of both submenus because the top-level add/remove item
            // already covers it.
            var list = UserContext.IndividualManager.GetIndividualGroup();
            foreach (var item in list)
            {
                if (item != UserContext.IndividualManager.IndividualStockName)
                {
                    var addItem = new MenuItem
                    {
                        Header = item,
                    };
                    // Reads _prodCode and _marketCode when clicked, not when built, and does
                    // nothing if no code is loaded.
                    addItem.Click += (sender, e) =>
                    {
                        if (!string.IsNullOrEmpty(_prodCode) && !string.IsNullOrEmpty(_marketCode))
                        {
                            UserContext.IndividualManager.AddIndividualStock(_prodCode, _marketCode, addItem.Header.ToString());
                        }
                    };
                    // The check mark shows membership at build time. Later changes come through
                    // IndividualManager_OnAddIndividualStock and
                    // IndividualManager_OnRemoveIndividualStock.
                    addItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(_prodCode, _marketCode, addItem.Header.ToString());
                    _addGroupMenuItem.Items.Add(addItem);
                    //删除自选菜单
                    if (UserContext.IndividualManager.ExistIndividualStock(_prodCode, _marketCode, item))
                    {
                        var subRemoveItem = new MenuItem
                        {
                            Header = item
                        };
                        subRemoveItem.Click += (sender, e) =>
                        {
                            UserContext.IndividualManager.RemoveIndividualStock(_prodCode, _marketCode, subRemoveItem.Header.ToString());
                        };
                        _removeMenuItem.Items.Add(subRemoveItem);
                    }
                }
            }
            BindingOperations.SetBinding(_removeMenuItem, UIElement.VisibilityProperty, new Binding
            {
                Path = new PropertyPath("IsIndividualGroup"),
                Mode = BindingMode.TwoWay,
                Source = this,
                Converter = new BoolToVisibilityConverter()
            });
            // Setting the bound flag shows the remove submenu only when it has at least one entry.
            IsIndividualGroup = _removeMenuItem.Items.Count > 0;

            //自选列表菜单
            Chart.ContextMenu.Items.Add(_addGroupMenuItem);
            Chart.ContextMenu.Items.Add(_removeMenuItem);

            // This method runs on every reload, so the handler is removed before it is added to
            // keep exactly one subscription.
            Chart.ContextMenuOpening -= Chart_ContextMenuOpening;
            Chart.ContextMenuOpening += Chart_ContextMenuOpening;
        }

        /// <summary>
        /// 创建MenuItem
        /// </summary>
        /// <param name="header"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        private MenuItem CreateCxMenuItem(string header, object tag = null)
        {
            // Same as GetGlobalMenuItem, but it also clears the item's validation error template.
            var item = GetGlobalMenuItem(header, tag);
            Validation.SetErrorTemplate(item, null);
            return item;
        }

        /// <summary>
        /// 创建MenuItem
        /// </summary>
        /// <param name="header"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        private MenuItem GetGlobalMenuItem(string header, object tag = null)
        {
            // Tag carries whatever the caller passes; SetContextMenu passes this control.
            return new MenuItem()
            {
                Header = header,
                Tag = tag
            };
        }

        /// <summary>
        /// 修改图表数据
        /// </summary>
        /// <param name="snapshot">快照对象</param>
        private void ModifyChart(QuoteSnapshot snapshot)
        {
            // Shows the snapshot's last price with _precision decimals and colors it by the sign
            // of Change. A null snapshot leaves the current text and brush as they are.
            if (snapshot != null)
            {
                SeriesValue = QuoteUtil.ToString(snapshot.LastPrice, _precision);

                if (snapshot.Change > decimal.Zero)
                {
                    SeriesValueBursh = ValueUpBrush;
                }
                else if (snapshot.Change < decimal.Zero)
                {
                    SeriesValueBursh = ValueDownBrush;
                }
                else
                {
                    SeriesValueBursh = ValueNormalBrush;
                }
            }
        }

        /// <summary>
        /// Keeps the last accepted push as a baseline for QuoteAdapter_OnPublished. It copies only
        /// the listed fields into one reused instance that is created on first use, so fields such
        /// as DataTime and Change are not kept.
        /// </summary>
        private void UpdateLastStockData(QuoteSnapshot snapshot)
        {
            if (snapshot == null)
                return;

            if (LastStockData == null)
                LastStockData = new QuoteSnapshot();

            LastStockData.ProdCode = snapshot.ProdCode;
            LastStockData.MarketCode = snapshot.MarketCode;
            LastStockData.TotalAmount = snapshot.TotalAmount;
            // BusinessCount is stored as received; every code path
            // that updates LastStockData goes through this method.
            LastStockData.BusinessCount = snapshot.BusinessCount;
            LastStockData.LastPrice = snapshot.LastPrice;
            LastStockData.BuyPrice = snapshot.BuyPrice;
            LastStockData.SellPrice = snapshot.SellPrice;
            LastStockData.PreClose = snapshot.PreClose;
            LastStockData.SharesPerHand = snapshot.SharesPerHand;
            LastStockData.TimeStamp = snapshot.TimeStamp;
            LastStockData.BusinessAmountAfterMarket = snapshot.BusinessAmountAfterMarket;
            LastStockData.TotalBalance = snapshot.TotalBalance;
        }

        /// <summary>
        /// 设置分时走势图
        /// </summary>
        /// <param name="prodCode">证券代码</param>
        /// <param name="marketCode">市场代码</param>
        public async void SetChart(string prodCode, string marketCode)
        {
            try
            {
                // With an empty code or market the chart is cleared and the quote subscription is
                // left as it was.
                if (string.IsNullOrEmpty(prodCode) || string.IsNullOrEmpty(marketCode))
                {
                    ClearChart();
                    return;
                }

                // Clearing the baseline makes the first push for the new code only seed
                // LastStockData instead of being compared against the old code's totals.
                LastStockData = null;

                // Cancels any earlier SetChart still waiting on a snapshot or an unsubscribe, so
                // only the newest request updates the fields and the chart.
                _cts?.Cancel();
                _cts?.Dispose();
                _cts = new();

                var cancelToken = _cts.Token;

                QuoteSnapshot snapshot = null;

                try
                {
                    // The cache answers first. A missing entry, or one without a quote time,
                    // triggers a blocking GetSnapshot on the thread pool.
                    snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketCode);
                    if (snapshot == null || snapshot.DataTime == DateTime.MinValue)
                    {
                        snapshot = await System.Threading.Tasks.Task.Run(() =>
                        {
                            return QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode);
                        });
                        if (cancelToken.IsCancellationRequested)
                            return;
                    }
                }
                catch
                {
                }

                // Any failure in the lookup above leaves snapshot null because the catch is empty,
                // and the chart is then cleared.
                if (snapshot == null)
                {
                    ClearChart();
                    return;
                }

                // Unsubscribes the previous code before the fields are overwritten, since
                // _prodCode and _marketCode still name it here.
                await QuoteUtil.UnSubscribeQuote(this, _prodCode, _marketCode);
                if (cancelToken.IsCancellationRequested)
                    return;

                //证券代码
                _prodCode = snapshot.ProdCode;
                // Codes, mic, name and precision are taken from the snapshot rather than the
                // arguments. QuoteAdapter_OnPublished filters by _prodCode and _mic.
                _marketCode = snapshot.MarketCode;
                _mic = snapshot.Mic;
                _stockName = snapshot.Name;
                // Market precision falls back to 3 when the snapshot has no market info.
                _precision = snapshot.MarketInfo?.PricePrecision ?? 3;
                SeriesName = $"{VOLUME_CAPTION}预期";
                // ReloadChart is async void and not awaited, so the subscription below starts at
                // once and pushes may arrive while ticks are still loading.
                ReloadChart();

                // Subscribes the new code so QuoteAdapter_OnPublished starts receiving its pushes.
                QuoteUtil.SubscribeQuote(this, _prodCode, _marketCode);
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "SetChart");
            }
        }

        #endregion

        /// <summary>
        /// 重新加载分时走势图
        /// </summary>
        public async void ReloadChart()
        {
            try
            {
                //获取证券代码的分笔数据
                var getTickTask = System.Threading.Tasks.Task.Run(() =>
                {
                    // The codes are read on the thread pool when the task runs, so a SetChart that
                    // changes them first decides which code is fetched.
                    return QuaberixContext.QuoteAdapter.GetTick(_prodCode, _marketCode);
                });
                var ticks = await getTickTask;


                //获取交易时段数据
                var getTradeSectionTask = System.Threading.Tasks.Task.Run(() =>
                {
                    return QuaberixContext.QuoteAdapter.GetTradeSectionsByCache(_prodCode, _marketCode);
                });

                // The two fetches run one after the other: the session task is only created after
                // the ticks are back.
                var secs = await getTradeSectionTask;
                // With ticks and cached sections, the date of the first tick anchors the sections.
                // Example: first tick on date D and a section of 540 to 690 minutes give D 09:00
                // to D 11:30. Otherwise a snapshot with the trade-section group goes through
                // CalculateTradeSections.
                if (ticks.Count > 0 && secs?.Count > 0)
                {
                    _tradePeriods.Clear();

                    var firstDateTime = ticks.FirstOrDefault().DateTime;
                    DateTime dateTime = firstDateTime.Date;

                    foreach (TradeSection segment in secs)
                    {
                        _tradePeriods.Add(new ModulusFE.TradePeriod(dateTime.AddMinutes(segment.OpenMinutes),
                          dateTime.AddMinutes(segment.CloseMinutes)));
                    }
                }
                else
                {
                    CalculateTradeSections(await System.Threading.Tasks.Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(_prodCode, _marketCode, new List<string>() { QuoteUtil.TRADE_SECTION_GRP })));
                }

                // Chart is null before content initialization, as when a connection event arrives
                // early.
                if (Chart == null)
                    return;

                // Freeze and Melt bracket the bulk changes below. Both the no-tick return and the
                // code after the try call Melt.
                Chart.Freeze();
                Chart.ClearAllSeries();

                // Without ticks ClearChart also drops _rtlChartPanel, so the next reload or push
                // rebuilds the panel.
                if (ticks.Count == 0)
                {
                    ClearChart();
                    Chart.CrossHairsText = false;
                    Chart.Melt();
                    Chart.Update();
                    return;
                }

                //Chart添加数据前需先将后端计算的交易时间加入chart的交易时段中
                Chart.TradePeriods.Clear();
                // Axis labels are the first period's start, each full hour after a period's start
                // and before its end except exactly 15:00, and each period's end. Example:
                // 09:30–11:30 and 13:00–15:00 give 09:30, 10:30, 11:30, 14:00 and 15:00. For
                // 13:00–16:00 the hourly 15:00 is skipped, leaving 14:00 and 16:00.
                Chart.UserXAxisLabels.Clear();
                Chart.TradePeriods.AddRange(_tradePeriods);
                foreach (var item in _tradePeriods)
                {
                    if (!Chart.UserXAxisLabels.Any())
                        Chart.UserXAxisLabels.Add(item.StartTime);
                    for (DateTime time = item.StartTime.AddHours(1); time < item.EndTime; time = time.AddHours(1))
                    {
                        if (time.TimeOfDay != new TimeSpan(15, 0, 0))
                            Chart.UserXAxisLabels.Add(time);
                    }
                    Chart.UserXAxisLabels.Add(item.EndTime);
                }

                // The panel is created once and kept across reloads until ClearChart drops it.
                // SetTradeSections configures it right after creation.
                if (_rtlChartPanel is null)
                {
                    _rtlChartPanel = Chart.AddChartPanel(ModulusFE.ChartPanel.PositionType.Top);
                    SetTradeSections();
                }

                // Position (0,0) is what Chart_CrossHairPositionChanged treats as "show the last
                // valid record".
                Chart.CrossHairsPosition = new Point(0, 0);

                Chart.Symbol = _stockName;
                _rtlChartPanel.SymbolName = _stockName;

                // Both scales take the precision SetChart read for this code.
                _rtlChartPanel.YAxisScalePrecision = _precision;
                Chart.ScalePrecision = _precision;

                //成交量创建图表，颜色与折线一致
                _volumeValue = Chart.AddSeries(VOLUME_CAPTION, _rtlChartPanel.Index, false);
                // Stroke, up and down colors are identical, so the price line is drawn in one
                // color whatever its direction.
                _volumeValue.StrokeColor = VolumeStrokeBrush.Color;
                _volumeValue.UpColor = VolumeStrokeBrush.Color;
                _volumeValue.DownColor = VolumeStrokeBrush.Color;

                (_volumeValue as ModulusFE.Standard).PaintDotWhileOnlyOnePoint = true;
                // The panel's crosshair follows this price series.
                _rtlChartPanel.CrossHairsFollowSeries = _volumeValue;

                // 生成空的数据源
                foreach (var item in Chart.TradePeriods)
                {
                    // Every minute from a period's start, inclusive, to its end, exclusive, gets
                    // an empty slot in both the price series and the extra change data. A
                    // 09:30–11:30 period gives 120 slots, so the X axis spans the full session
                    // before any tick arrives.
                    DateTime start = item.StartTime;

                    while (start < item.EndTime)
                    {
                        Chart.AppendValue(VOLUME_CAPTION, start);
                        Chart.AppendExtraValue(CHANGEPERCENT_CAPTION, start);
                        start = start.AddMinutes(1);
                    }
                }

                // 因为该Task需要访问已主线程创建的对象，所以要用dispatcher在主线程上执行这个Task，否则报错：调用线程无法访问此对象，因为另一个线程拥有该对象。
                // 让该Task尽快执行，因为不用等待完成
                System.Threading.Tasks.Task.Factory.StartNew(() => Dispatcher.BeginInvoke(new Action(SetContextMenu), DispatcherPriority.ApplicationIdle));

                // 按照最新的时间开始显示分笔数据
                ticks = ticks.Reverse().ToList();
                // The list was reversed above, so ticks are appended from the latest back to the
                // earliest.
                for (int i = 0; i < ticks.Count; i++)
                {
                    // Ticks whose price equals the constant below are not plotted.
                    TickInfo item = ticks[i];

                    // 跳过无效价格
                    if (item.Price == (decimal)2147479278)
                    {
                        continue;
                    }

                    // 时间按分钟对齐
                    Chart.AppendValue(VOLUME_CAPTION, TimeSeriesBand(item.DateTime), item.Price.ToDouble());
                    // The tick's Change is stored as extra data at the same minute.
                    // Chart_CrossHairPositionChanged and the info panel read it back to choose the
                    // value color.
                    Chart.AppendExtraValue(CHANGEPERCENT_CAPTION, TimeSeriesBand(item.DateTime), item.Change.ToDouble());
                }

            }
            catch (Exception ex)
            {
                // A failure is logged and the method still goes on to melt and repaint whatever
                // was built.
                QuoteLogger.Logger.LogException(ex, "OnLoadRTLChart");
            }

            // Runs after success and after a logged exception alike. Only the no-tick path and a
            // missing Chart return earlier.
            Chart.CrossHairsText = true;

            Chart.Melt();
            Chart.Update(true);
        }



        /// <summary>
        /// 订阅事件处理
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="snapshot">行情快照</param>
        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            // The adapter raises this event off the UI thread, so all work is marshalled to the
            // dispatcher before Chart is touched.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    if (Chart == null)
                        return;

                    // Matches on product code and mic, not market code, so pushes for other codes
                    // or other market days are ignored.
                    if (snapshot.ProdCode == _prodCode && snapshot.Mic == _mic)
                    {
                        // The first push after SetChart, and any push whose status is Trade or
                        // PreTrade, only updates the baseline. A point is appended only when a
                        // baseline exists and the status is neither of those.
                        if (LastStockData is null || snapshot.TradeStatus == TradeStatus.Trade || snapshot.TradeStatus == TradeStatus.PreTrade)
                        {
                            UpdateLastStockData(snapshot);
                            return;
                        }

                        // Pushes whose TotalAmount did not rise are dropped. With a baseline of
                        // 1,000,000, a push carrying 1,000,000 is ignored and one carrying
                        // 1,050,000 is plotted.
                        if (snapshot.TotalAmount <= LastStockData.TotalAmount)
                            return;

                        // Without a panel there is no series to append to, so the whole chart is
                        // rebuilt instead.
                        if (_rtlChartPanel == null)
                        {
                            ReloadChart();
                            return;
                        }

                        // The push is placed at its minute slot, the same one the tick history and
                        // the pre-filled empty points use.
                        Chart.AppendValue(VOLUME_CAPTION, TimeSeriesBand(snapshot.DataTime), snapshot.LastPrice.ToDouble());
                        Chart.AppendExtraValue(CHANGEPERCENT_CAPTION, TimeSeriesBand(snapshot.DataTime), snapshot.Change.ToDouble());
                        Chart.Update();
                        // The baseline moves on only after the point was drawn, so the next push
                        // is compared against this one's TotalAmount.
                        UpdateLastStockData(snapshot);
                    }
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QuoteAdapter_OnPublished");
                }
            }));
        }

        /// <summary>
        /// 行情连接状态变化时重新加载图表
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="serverInfo">服务器信息</param>
        /// <param name="e">连接状态</param>
        private void QuoteAdapter_OnConnected(object sender, ServerInfo serverInfo, SessionStatus e)
        {
            // Any change in session status, whether connect or disconnect, rebuilds the chart on
            // the UI thread.
            Dispatcher.BeginInvoke(new Action(ReloadChart));
        }

        /// <summary>
        ///  行情市场初始化完成事件。
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="serverInfo">服务器信息</param>
        /// <param name="c">市场信息</param>
        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo c)
        {
            // Reloads only when a code is loaded and the initialized market has the same mic as
            // the current snapshot.
            if (c != null && !string.IsNullOrEmpty(_marketCode) && c.Mic == _mic)
            {
                Dispatcher.BeginInvoke((Action)ReloadChart);
            }
        }

        private void Chart_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            // With no code loaded, HasIndividual keeps its last value.
            if (string.IsNullOrEmpty(_prodCode) || string.IsNullOrEmpty(_marketCode))
            {
                return;
            }
            // Checks membership under an empty group name, the same name SaveMenuItem_Click passes
            // to add and remove, so the menu header matches what a click will do.
            HasIndividual = UserContext.IndividualManager.ExistIndividualStock(_prodCode, _marketCode, "");
        }

        /// <summary>
        /// 添加/删除自选
        /// </summary>
        private void SaveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the code in the empty-named group. The watchlist events that follow update
            // the menus.
            if (!string.IsNullOrEmpty(_prodCode) && !string.IsNullOrEmpty(_marketCode))
            {
                if (!HasIndividual)
                {
                    UserContext.IndividualManager.AddIndividualStock(_prodCode, _marketCode, "");
                    return;
                }
                UserContext.IndividualManager.RemoveIndividualStock(_prodCode, _marketCode, "");
            }
        }

        /// <summary>
        /// 自定义分组并加入自选
        /// </summary>
        private void CustomMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is modal and owned by this control's window. The code is added under
            // InputName only when the dialog reports success.
            var dialog = new AddIndividualGroup();
            dialog.Owner = Window.GetWindow(this);
            dialog.ShowDialog();
            if (dialog.IsSuccess && !string.IsNullOrEmpty(_prodCode) && !string.IsNullOrEmpty(_marketCode))
            {
                UserContext.IndividualManager.AddIndividualStock(_prodCode, _marketCode, dialog.InputName);
            }
        }

        /// <summary>
        /// 自选股删除后更新菜单
        /// </summary>
        private void IndividualManager_OnRemoveIndividualStock(string name, List<QuoteCode> codes)
        {
            // Rechecks membership of the current code in group "name" rather than reading the
            // codes list, so it works whichever codes changed. The group's check mark is updated,
            // and its remove entry is dropped or added to match.
            var exist = UserContext.IndividualManager.ExistIndividualStock(_prodCode, _marketCode, name);
            if (_addGroupMenuItem != null)
            {
                var addItem = _addGroupMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (addItem != null)
                {
                    addItem.IsChecked = exist;
                }
            }
            if (_removeMenuItem != null)
            {
                var removeItem = _removeMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (removeItem != null && !exist)
                {
                    _removeMenuItem.Items.Remove(removeItem);
                    IsIndividualGroup = _removeMenuItem.Items.Count > 0;
                }
                // A remove entry is added only for named groups. The default group stays under the
                // top-level item.
                if (removeItem == null && exist && name != UserContext.IndividualManager.IndividualStockName)
                {
                    var subRemoveItem = new MenuItem
                    {
                        Header = name
                    };
                    subRemoveItem.Click += (sender, e) =>
                    {
                        // This entry's click removes from the group named by its header at the
                        // time of the click.
                        UserContext.IndividualManager.RemoveIndividualStock(StockCodeKey?.ProdCode, _marketCode, subRemoveItem.Header.ToString());
                    };
                    _removeMenuItem.Items.Add(subRemoveItem);
                    IsIndividualGroup = _removeMenuItem.Items.Count > 0;
                }
            }
        }

        /// <summary>
        /// 自选股添加后更新菜单
        /// </summary>
        private void IndividualManager_OnAddIndividualStock(string name, List<QuoteCode> codes)
        {
            // Same recheck-and-sync logic as the remove handler. Since both recompute membership,
            // either handler yields the right menu state for the group named in the event.
            var exist = UserContext.IndividualManager.ExistIndividualStock(StockCodeKey?.ProdCode, _marketCode, name);
            if (_addGroupMenuItem != null)
            {
                var addItem = _addGroupMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (addItem != null)
                {
                    addItem.IsChecked = exist;
                }
            }
            if (_removeMenuItem != null)
            {
                var removeItem = _removeMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (removeItem != null && !exist)
                {
                    _removeMenuItem.Items.Remove(removeItem);
                    IsIndividualGroup = _removeMenuItem.Items.Count > 0;
                }
                // When the code is now in this named group and no remove entry exists yet, one is
                // created so the remove submenu can appear.
                if (removeItem == null && exist && name != UserContext.IndividualManager.IndividualStockName)
                {
                    var subRemoveItem = new MenuItem
                    {
                        Header = name
                    };
                    subRemoveItem.Click += (sender, e) =>
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(StockCodeKey?.ProdCode, _marketCode, subRemoveItem.Header.ToString());
                    };
                    _removeMenuItem.Items.Add(subRemoveItem);
                    IsIndividualGroup = _removeMenuItem.Items.Count > 0;
                }
            }
        }

        /// <summary>
        /// 自选分组重命名后更新菜单
        /// </summary>
        private void IndividualManager_OnRenameIndividualGroup(string oldName, string newName)
        {
            // Items are matched by header text, so renaming the header keeps later add, remove and
            // rename events finding the same item.
            if (_addGroupMenuItem != null)
            {
                var addItem = _addGroupMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == oldName);
                if (addItem != null)
                {
                    addItem.Header = newName;
                }
            }
            if (_removeMenuItem != null)
            {
                var removeItem = _removeMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == oldName);
                if (removeItem != null)
                {
                    removeItem.Header = newName;
                }
            }
        }

        /// <summary>
        /// 自选分组删除后更新菜单
        /// </summary>
        private void IndividualManager_OnRemoveIndividualGroup(string name)
        {
            // Both submenu items for the deleted group go away. IsIndividualGroup is recomputed
            // only when a remove entry was actually dropped.
            if (_addGroupMenuItem != null)
            {
                var addItem = _addGroupMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (addItem != null)
                {
                    _addGroupMenuItem.Items.Remove(addItem);
                }
            }
            if (_removeMenuItem != null)
            {
                var removeItem = _removeMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (removeItem != null)
                {
                    _removeMenuItem.Items.Remove(removeItem);
                    IsIndividualGroup = _removeMenuItem.Items.Count > 0;
                }
            }
        }

        /// <summary>
        /// 自选分组添加后更新菜单
        /// </summary>
        private void IndividualManager_OnAddIndividualGroup(string name)
        {
            // A new group gets a checkable add item, or the existing item's check mark is resynced
            // if one with that name is already present.
            var exist = UserContext.IndividualManager.ExistIndividualStock(StockCodeKey?.ProdCode, _marketCode, name);
            if (_addGroupMenuItem != null)
            {
                var groupItem = _addGroupMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                if (groupItem == null)
                {
                    var addItem = new MenuItem
                    {
                        Header = name,
                        IsCheckable = true
                    };
                    // After adding, the check mark is read back from IndividualManager rather than
                    // assumed.
                    addItem.Click += (sender, e) =>
                    {
                        if (!string.IsNullOrEmpty(StockCodeKey?.ProdCode) && !string.IsNullOrEmpty(_marketCode))
                        {
                            UserContext.IndividualManager.AddIndividualStock(StockCodeKey?.ProdCode, _marketCode, addItem.Header.ToString());
                            addItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(StockCodeKey?.ProdCode, _marketCode, addItem.Header.ToString());
                        }
                    };
                    addItem.IsChecked = exist;
                    _addGroupMenuItem.Items.Add(addItem);
                }
                else
                {
                    groupItem.IsChecked = exist;
                }
            }
            if (_removeMenuItem != null)
            {
                var removeItem = _removeMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == name);
                // A remove entry is created only if the code is already in the new group.
                if (removeItem == null && exist)
                {
                    var subRemoveItem = new MenuItem
                    {
                        Header = name
                    };
                    subRemoveItem.Click += (sender, e) =>
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(StockCodeKey?.ProdCode, _marketCode, subRemoveItem.Header.ToString());
                    };
                    _removeMenuItem.Items.Add(subRemoveItem);
                    IsIndividualGroup = _removeMenuItem.Items.Count > 0;
                }
            }
        }

        /// <summary>
        /// 销毁事件
        /// </summary>
        public void Dispose()
        {
            // Removes every handler attached in the constructor and in
            // OnComponentContentInitialized, so the adapters and managers stop calling into this
            // instance.
            HSUCF.WPF.Core.UcfContext.EventAggregator.Unsubscribe(this); //取消订阅换肤事件
            if (Chart != null)
            {
                Chart.InfoPanelUpdated -= Chart_InfoPanelUpdated;
                Chart.CrossHairPositionChanged -= Chart_CrossHairPositionChanged;
                Chart.ShowInfoPanelAndCrossHairsChanged -= Chart_ShowInfoPanelAndCrossHairsChanged;
            }

            //退订行情数据
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            //退订行情状态（连接，断开，数据初始化完成）事件
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;
            //退订行情数据初始化完成事件
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;

            //自选删除
            UserContext.IndividualManager.OnAddIndividualGroup -= IndividualManager_OnAddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup -= IndividualManager_OnRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup -= IndividualManager_OnRenameIndividualGroup;

            UserContext.IndividualManager.OnAddIndividualStock -= IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock -= IndividualManager_OnRemoveIndividualStock;
        }

        /// <summary>
        ///  收到推送消息
        /// </summary>
        /// <param name="value">消息内容</param>
        /// <param name="srcHandleID">推送的标识ID</param>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // Theme changes are only applied once a code is loaded, and the work is queued at
            // Background priority on the UI thread.
            if (!string.IsNullOrEmpty(_prodCode) && !string.IsNullOrEmpty(_marketCode))
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    if (Chart != null)
                    {
                        // Settings, then panel settings, then a reload. The reload also rebuilds
                        // the context menu with the new theme brushes.
                        InitChartSettings();
                        if (_rtlChartPanel != null)
                            SetTradeSections();
                        ReloadChart();
                    }
                }));
            }
        }

        /// <summary>
        /// Info-panel mode: rows are found by caption. SeriesValue takes the price row text, or
        /// NullDisplayString when it is empty.
        /// </summary>
        private void Chart_InfoPanelUpdated(object sender, ModulusFE.StockChartX.InfoPanelUpdatedEventArgs e)
        {
            if (e.Items == null || e.Items.Count == 0)
                return;

            var item = e.Items.FirstOrDefault(x => x.Caption == VOLUME_CAPTION);
            var item1 = e.Items.FirstOrDefault(x => x.Caption == CHANGEPERCENT_CAPTION);

            SeriesValue = string.IsNullOrEmpty(item.Value) ? NullDisplayString : item.Value;

            // The change row picks the brush by sign. For example, "-0.12" gives the down brush,
            // while "0" or "--" give the normal brush.
            if (decimal.TryParse(item1.Value, out decimal value))
            {
                if (value > decimal.Zero)
                {
                    SeriesValueBursh = ValueUpBrush;
                }
                else if (value < decimal.Zero)
                {
                    SeriesValueBursh = ValueDownBrush;
                }
                else
                {
                    SeriesValueBursh = ValueNormalBrush;
                }
            }
            else
            {
                SeriesValueBursh = ValueNormalBrush;
            }
        }

        /// <summary>
        /// 显示信息板时隐藏十字线信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart_ShowInfoPanelAndCrossHairsChanged(object sender, ModulusFE.StockChartX.ShowInfoPanelAndCrossHairsEventArgs e)
        {
            // Chart is null before content initialization, so events raised then are ignored.
            if (Chart == null)
                return;

            if (!Chart.ShowInfoPanelAndCrossHairs)
            {
                // On leaving info-panel mode, the latest cached snapshot fills the value text at
                // once, before the crosshair first moves.
                var snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(_prodCode, _marketCode);
                ModifyChart(snapshot);
                Chart.CrossHairPositionChanged += Chart_CrossHairPositionChanged;
            }
            else
            {
                //显示信息板时隐藏十字线信息
                Chart.CrossHairPositionChanged -= Chart_CrossHairPositionChanged;
            }
        }

        /// <summary>
        /// 十字线信息板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart_CrossHairPositionChanged(object sender, ModulusFE.StockChartX.CrossHairLocationChangedEventArgs e)
        {
            // Nothing is shown until ReloadChart has created the price series.
            if (_volumeValue == null)
                return;

            // Record index is taken from the crosshair X pixel plus the first visible record. A
            // negative index, or the (0,0) position ReloadChart sets, falls back to the last valid
            // record.
            int index = Chart.GetReverseXInternal(Chart.CrossHairsPosition.X) + Chart.FirstVisibleRecord;
            if (index < 0 || Chart.CrossHairsPosition == new Point(0, 0))
                index = Chart.LastValidValueIndex;

            var timestamp = Chart.GetTimestampByIndex(index);
            var precision = Chart.ScalePrecision;

            // Formats with the chart's scale precision; with precision 3, 101.5 becomes "101.500".
            // An empty minute slot has no value and leaves SeriesValue null.
            SeriesValue = _volumeValue[index].Value?.ToString($"F{precision}");

            if (timestamp != null)
            {
                // The color comes from the change stored as extra data at the same timestamp. A
                // missing timestamp, caption, slot or value gives the normal brush.
                if (Chart.ExtraData.ContainsKey(CHANGEPERCENT_CAPTION) &&
                    Chart.ExtraData[CHANGEPERCENT_CAPTION].DataCollection.ContainsKey(timestamp.Value))
                {
                    var extra = Chart.ExtraData[CHANGEPERCENT_CAPTION].DataCollection[timestamp.Value].Value;

                    if (extra is not null)
                    {
                        if (extra > 0)
                        {
                            SeriesValueBursh = ValueUpBrush;
                        }
                        else if (extra < 0)
                        {
                            SeriesValueBursh = ValueDownBrush;
                        }
                        else
                        {
                            SeriesValueBursh = ValueNormalBrush;
                        }
                    }
                    else
                    {
                        SeriesValueBursh = ValueNormalBrush;
                    }
                }
                else
                {
                    SeriesValueBursh = ValueNormalBrush;
                }
            }
            else
            {
                SeriesValueBursh = ValueNormalBrush;
            }
        }
    }
}
