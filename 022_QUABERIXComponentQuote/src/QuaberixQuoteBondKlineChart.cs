/*
 * Shows a K-line chart for one security in a StockChartX control, with a volume panel below it,
 * and keeps the chart in step with live quotes and the user's watch-list groups. Setting
 * StockCodeKey calls SetChart, which cancels any earlier load, moves the quote subscription and
 * fetches a snapshot. RefreshKChartData then loads up to klineCount bars on a worker thread and
 * hands them to SetKLineChart, which rebuilds panels, series and data on the UI thread. Scrolling
 * to the oldest bar makes ArrayFill page in older bars, and pushed quotes write the bar for the
 * current date through RealTimeStatusChange. The zoom level and the series shape are saved through
 * the configuration provider, and Dispose detaches what the constructor and
 * OnComponentContentInitialized attach.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Common.Config;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using ModulusFE.LineStudies;
using HSUCF.Log;
using ModulusFE;
using Point = System.Windows.Point;
using HsTextBlock = HSUCF.WPF.Controls.HsTextBlock;
using System.Threading.Tasks;
using System.Windows.Threading;
using QUABERIX.Adapter.Quote;
using System.Threading;
using QUABERIX.Common.Keys;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// A templated control whose template must contain a StockChartX named quoteChart; without it
    /// OnComponentContentInitialized stops before wiring anything. Theme changes arrive as
    /// ThemeChangedMessage through the event aggregator subscription made in the constructor.
    /// </summary>
    public class QuaberixQuoteBondKlineChart : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        #region Dependency Property
        /// <summary>
        /// 证券标识
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
                                DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteBondKlineChart), new PropertyMetadata(null, new PropertyChangedCallback(SetStockCode)));

        /// <summary>
        /// 证券标识
        /// </summary>
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// Acts on a new StockCodeKey only after content is initialized; before that,
        /// OnComponentContentInitialized reads StockCodeKey itself, so a code set early is still
        /// loaded. A null new value leaves the current chart as it is, and the current ChartType is
        /// kept for the new security.
        /// </summary>
        private static void SetStockCode(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteBondKlineChart chart = d as QuaberixQuoteBondKlineChart;
            if (chart?.IsComponentContentInitialized == true)
            {
                QuoteCode key = e.NewValue as QuoteCode;
                if (key != null)
                {
                    chart.SetChart(key.ProdCode, key.MarketCode, chart.ChartType);
                }
            }
        }

        /// <summary> 系统K线图中的图形类型 </summary>
        public StockChartType ChartType
        {
            get
            {
                return _chartType;
            }
            set
            {
                _chartType = value;

                // GetPeriodTypeName reads ChartType, so the display name has to be computed after
                // the field is assigned.
                ChartTypeName = GetPeriodTypeName();

                // The period menu items bind IsChecked to ChartType through converters built from
                // closures over ChartType, so this notification is what refreshes their
                // checkmarks. Setting ChartType does not reload data; callers follow it with
                // RefreshKChartData.
                this.OnPropertyChanged(nameof(ChartType));
            }
        }

        /// <summary>
        /// 保留上次显示的K线条数
        /// <remarks>
        /// 用于跟踪保存缩放级别
        /// </remarks>
        /// </summary>
        public bool KeepRecordCount
        {
            get { return (bool)GetValue(KeepRecordCountProperty); }
            set { SetValue(KeepRecordCountProperty, value); }
        }


        /// <summary>
        /// 保留上次显示的K线条数
        /// </summary>
        public static readonly DependencyProperty KeepRecordCountProperty =
            DependencyProperty.Register("KeepRecordCount", typeof(bool), typeof(QuaberixQuoteBondKlineChart), new PropertyMetadata(false, new PropertyChangedCallback(OnModuleChanged)));

        /// <summary>
        /// Any change of KeepRecordCount writes the zoom config back at once, including the change
        /// the constructor makes when the saved config has it on. It depends on zoomConfig already
        /// being assigned, which the constructor does first.
        /// </summary>
        private static void OnModuleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteBondKlineChart chart = d as QuaberixQuoteBondKlineChart;
            if (chart == null)
                return;
            chart.SaveZoomConfig();
        }

        /// <summary>
        /// K线线条的颜色
        /// </summary>
        public System.Windows.Media.SolidColorBrush LineStrokeBrush
        {
            get { return (SolidColorBrush)GetValue(LineStrokeBrushProperty); }
            set { SetValue(LineStrokeBrushProperty, value); }
        }

        /// <summary>
        /// K线线条的颜色
        /// </summary>
        public static readonly DependencyProperty LineStrokeBrushProperty =
            DependencyProperty.Register("LineStrokeBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteBondKlineChart), new PropertyMetadata(Brushes.White));


        /// <summary>
        /// 空值的默认显示字符
        /// </summary>
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        /// <summary>
        /// 空值的默认显示字符
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty =
            DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteBondKlineChart), new PropertyMetadata("--"));


        /// <summary>
        /// 显示图形类型
        /// </summary>
        public string ChartTypeName
        {
            get { return (string)GetValue(ChartTypeNameProperty); }
            set { SetValue(ChartTypeNameProperty, value); }
        }

        public static readonly DependencyProperty ChartTypeNameProperty =
            DependencyProperty.Register("ChartTypeName", typeof(string), typeof(QuaberixQuoteBondKlineChart), new PropertyMetadata("--"));


        /// <summary>
        /// 证券名称
        /// </summary>
        public string ProdName
        {
            get { return (string)GetValue(ProdNameProperty); }
            set { SetValue(ProdNameProperty, value); }
        }

        /// <summary>
        /// Filled in SetChart from the snapshot name, falling back to NullDisplayString when that
        /// name is empty.
        /// </summary>
        public static readonly DependencyProperty ProdNameProperty =
            DependencyProperty.Register("ProdName", typeof(string), typeof(QuaberixQuoteBondKlineChart), new PropertyMetadata("--"));


        /// <summary>
        /// Price text shown beside the chart. UpdateQuote writes it from snapshots,
        /// Chart_InfoPanelUpdated from the info panel, and Chart_OldCrossHairPositionChanged from
        /// the bar under the crosshair.
        /// </summary>
        public string ClosePrice
        {
            get { return (string)GetValue(ClosePriceProperty); }
            set { SetValue(ClosePriceProperty, value); }
        }

        public static readonly DependencyProperty ClosePriceProperty =
            DependencyProperty.Register("ClosePrice", typeof(string), typeof(QuaberixQuoteBondKlineChart), new PropertyMetadata("--"));


        /// <summary>
        /// Brush for ClosePrice, chosen from ValueUpBrush, ValueDownBrush or ValueNormalBrush by
        /// the sign of the change, in the same three places that set ClosePrice.
        /// </summary>
        public SolidColorBrush ClosePriceBursh
        {
            get { return (SolidColorBrush)GetValue(ClosePriceBurshProperty); }
            set { SetValue(ClosePriceBurshProperty, value); }
        }

        public static readonly DependencyProperty ClosePriceBurshProperty =
            DependencyProperty.Register("ClosePriceBursh", typeof(SolidColorBrush), typeof(QuaberixQuoteBondKlineChart), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));


        /// <summary> 数值字段正常时的Brush</summary>
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteBondKlineChart), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));

        /// <summary> 数值字段上涨时的Brush</summary>
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteBondKlineChart), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));

        /// <summary> 数值字段下跌时的Brush</summary>
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteBondKlineChart), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        #endregion

        #region private member

        /// <summary>
        /// Replaced on every SetChart call. Cancelling the previous source makes an earlier
        /// SetChart, and the RefreshKChartData it started, drop its result instead of drawing a
        /// security that is no longer current.
        /// </summary>
        private CancellationTokenSource cancellation = new CancellationTokenSource();

        /// <summary> 系统K线图中的图形类型 </summary>
        private StockChartType _chartType = StockChartType.Day;

        /// <summary> 配置文件中的key </summary>
        private string configLineStrokeKey = "KlineZoomArea";

        /// <summary> 配置文件中的key </summary>
        private string configSeriesType = "SeriesType";

        /// <summary> 默认小数位数</summary>
        private int RecordDigit = 3;

        /// <summary> 领域K线请求条数 </summary>
        private int klineCount = 500;

        /// <summary>
        /// K线图的缩放配置
        /// </summary>
        private KLineConfigModel zoomConfig;

        /// <summary>
        /// 最后一次请求补齐数据的时间，防止重复请求
        /// </summary>
        private DateTime lastSaveDate;

        /// <summary>
        /// K线系列类型
        /// </summary>
        private SeriesTypeEnum seriesType;

        /// <summary>
        /// 主图的Series
        /// </summary>
        private Series[] chartPanelLineSeries;

        /// <summary>
        /// 成交量的序列
        /// </summary>
        private Series volumeSeries;

        /// <summary>
        /// 证券的标识
        /// </summary>
        private string onlyProdCode = string.Empty;

        /// <summary>
        /// 市场代码
        /// </summary>
        private string onlyMarketCode = string.Empty;

        /// <summary>
        /// 证券名称
        /// </summary>
        private string prodName = string.Empty;

        /// <summary>
        /// K线图表控件
        /// </summary>
        private ModulusFE.StockChartX Chart { get; set; }

        /// <summary>
        /// K线的枚举值
        /// </summary>
        public BusinessType KlineBusinessType { get; set; }

        /// <summary>
        /// 右复权类型
        /// </summary>
        public RightRecoveryMode RightRecoveryMode = RightRecoveryMode.Original;

        /// <summary> 主图 </summary>
        private ChartPanel mainPanel;

        /// <summary> 副图 </summary>
        private ChartPanel vosPanel;

        /// <summary> 所有可预览的类型的集合 </summary>
        private List<StockChartType> ChartTypeCollection { get; } = new List<StockChartType>
        {
            StockChartType.Day, StockChartType.Week, StockChartType.Month, StockChartType.Year
        };

        #endregion


        #region public member

        /// <summary>
        /// Whether the current security is in the watch list checked with the same group argument
        /// that Add_Individual uses. The first context menu item builds its header from this
        /// through a converter, and Add_Individual adds or removes based on it. It is refreshed in
        /// SetChart and each time the context menu opens.
        /// </summary>
        public bool HasIndividual
        {
            get
            {
                return this.GetValue(() => this.HasIndividual);
            }
            set { this.SetValue(() => this.HasIndividual, value); }
        }

        /// <summary>
        /// Controls the visibility of the remove-from-group submenu. Every place that edits that
        /// submenu sets this to whether the submenu has at least one item.
        /// </summary>
        public bool IsIndividualGroup
        {
            get
            {
                return this.GetValue(() => this.IsIndividualGroup);
            }
            set { this.SetValue(() => this.IsIndividualGroup, value); }
        }

        #endregion

        #region Construction


        /// <summary>
        /// static constructor
        /// </summary>
        static QuaberixQuoteBondKlineChart()
        {
            // The control looks up its default style by its own type, and that style supplies the
            // template holding quoteChart.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(QuaberixQuoteBondKlineChart),
                new FrameworkPropertyMetadata(typeof(QuaberixQuoteBondKlineChart)));
        }

        /// <summary>
        /// construction
        /// </summary>
        public QuaberixQuoteBondKlineChart()
        {
            // These handlers and the aggregator subscription are removed only in Dispose.
            this.PreviewKeyUp += QuaberixQuoteBondKlineChart_PreviewKeyUp;
            UcfContext.EventAggregator.Subscribe(this);

            // 读取上次保存的缩放配置
            KLineConfigModel config = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider()?.GetConfig<KLineConfigModel>(this.configLineStrokeKey);
            // With a saved config, zoomConfig must be set before KeepRecordCount, because changing
            // that property calls SaveZoomConfig, which writes zoomConfig back. Chart is still
            // null at that point, so the saved ZoomLevel is written back unchanged.
            if (config != null)
            {
                this.zoomConfig = config;
                this.KeepRecordCount = this.zoomConfig.KeepRecordCount;
            }
            else
            {
                // Without a saved config the zoom level starts at 5. KeepRecordCount stays at its
                // default false, so nothing is written back yet.
                config = new KLineConfigModel();
                config.ZoomLevel = 5;
                this.zoomConfig = config;
            }

            // 读取上次保存的K线形态
            this.seriesType = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider()?.GetConfig<SeriesTypeEnum>(this.configSeriesType) ?? SeriesTypeEnum.ClosingPriceLine;
            // Only the KlineSeriesType attached property is synced here, for the menu checkmarks.
            // The saved shape, or ClosingPriceLine when none is saved, reaches the chart series
            // later in SetKLineChart, because no series exist yet.
            this.SetSeriesType();
        }

        #endregion

        #region 业务方法

        /// <summary>
        /// 组件内容初始化
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            // Everything below depends on this lookup. If the template has no StockChartX named
            // quoteChart, no chart, quote or watch-list handlers are attached.
            this.Chart = this.FindFirstVisualChild<ModulusFE.StockChartX>("quoteChart");

            if (this.Chart == null)
                return;

            // Applies theme colors and date formats before any data arrives, using the default Day
            // period unless ChartType was set earlier.
            this.InitializeThemeStyle();

            if (this.zoomConfig == null)
            {
                this.zoomConfig = new KLineConfigModel();
                this.zoomConfig.ZoomLevel = this.Chart.ZoomLevelIndex;
            }

            // RequireMoreData drives the paging-in of older bars through ArrayFill. ChartZoom
            // saves the zoom level while KeepRecordCount is on.
            this.Chart.RequireMoreData += Chart_RequireMoreData;
            this.Chart.ShowInfoPanelAndCrossHairsChanged += Chart_ShowInfoPanelAndCrossHairsChanged;
            // The crosshair handler is wanted only while the chart's built-in info panel and
            // crosshair display is off. Chart_ShowInfoPanelAndCrossHairsChanged attaches or
            // detaches it when that switch changes later.
            if (this.Chart.ShowInfoPanelAndCrossHairs == false)
            {
                this.Chart.CrossHairPositionChanged += Chart_OldCrossHairPositionChanged;
            }
            this.Chart.InfoPanelUpdated += Chart_InfoPanelUpdated;
            this.Chart.ChartZoom += Chart_ChartZoom;
            (QuaberixContext.QuoteAdapter as IQuoteBase).OnPublished += OnQuotePublished;
            (QuaberixContext.QuoteAdapter as IQuoteBase).OnMarketInitialized += OnMarketInitialized;
            (QuaberixContext.QuoteAdapter as IQuoteBase).OnConnected += OnConnected;

            // Watch-list events update the context menu's group items and checkmarks in place,
            // without rebuilding the menu.
            UserContext.IndividualManager.OnAddIndividualGroup += OnAddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup += OnRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup += OnRenameIndividualGroup;
            UserContext.IndividualManager.OnAddIndividualStock += OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += OnRemoveIndividualStock;

            // 设置当前证券代码，每个组件都会对应一个RecentObservable记录当前的证券
            if (this.StockCodeKey != null)
            {
                // Loads a security that was bound before the content existed, which SetStockCode
                // skipped at that time.
                SetChart(StockCodeKey.ProdCode, StockCodeKey.MarketCode, ChartType);
            }
        }


        /// <summary>
        /// set the chart
        /// </summary>
        public async void SetChart(string prodCode, string marketCode, StockChartType chartType)
        {
            try
            {
                // Cancels any load still running from an earlier call, then creates a fresh
                // source. This call checks its token after each await, so only the most recent
                // security gets drawn.
                cancellation?.Cancel();
                cancellation?.Dispose();
                cancellation = new CancellationTokenSource();

                var token = cancellation.Token;
                // The previous subscription is released and awaited while the fields still hold
                // the old codes.
                if (!string.IsNullOrEmpty(this.onlyProdCode) && !string.IsNullOrEmpty(this.onlyMarketCode))
                    await QuoteUtil.UnSubscribeQuote(this, this.onlyProdCode, this.onlyMarketCode);//先释放

                // A newer SetChart may have started during the unsubscribe. If so, that call owns
                // the fields and this one stops.
                if (token.IsCancellationRequested) return;

                // These fields must be set before the snapshot lookup, because GetQuoteSnapshort
                // reads them on the worker thread instead of taking parameters.
                this.onlyProdCode = prodCode;
                this.onlyMarketCode = marketCode;
                this.ChartType = chartType;

                // 获取证确认该证券是否可以交易
                // 不可交易的证券没有权限订阅
                var quoteSnap = (QuaberixContext.QuoteAdapter as IQuoteBase).GetSnapshotByCache(this.onlyProdCode, this.onlyMarketCode);
                if (quoteSnap == null)
                    quoteSnap = await Task.Run(GetQuoteSnapshort);//cache获取不到，则通过网络讲所有的快照请求回来解析并cache

                // If there is no snapshot, the codes and period have already changed, but no name,
                // precision, data load or new subscription follows.
                if (quoteSnap == null || token.IsCancellationRequested)
                    return;

                // Resetting the fill guard lets the first RequireMoreData for the new security
                // through, even when its oldest date equals the one last requested for the
                // previous security.
                this.lastSaveDate = DateTime.MinValue;
                this.prodName = quoteSnap.Name;
                this.ProdName = string.IsNullOrEmpty(prodName) ? NullDisplayString : prodName;
                // Price precision drives Y-axis labels, the info panel and ClosePrice formatting.
                // A missing MarketInfo falls back to 3 decimal places.
                this.RecordDigit = quoteSnap.MarketInfo?.PricePrecision ?? 3;//默认返回3位精度
                HasIndividual = UserContext.IndividualManager.ExistIndividualStock(this.onlyProdCode, this.onlyMarketCode, "");

                //刷新K线图
                this.RefreshKChartData(token);

                // RefreshKChartData is async void and is not awaited, so this subscription starts
                // while the bars are still loading.
                QuoteUtil.SubscribeQuote(this, this.onlyProdCode, this.onlyMarketCode);//重新订阅
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
            }
        }


        /// <summary>
        /// 获取全息行情的快照
        /// </summary>
        /// <returns></returns>
        private QuoteSnapshot GetQuoteSnapshort()
        {
            // Runs on a thread-pool thread through Task.Run in SetChart and reads onlyProdCode and
            // onlyMarketCode at the moment it runs.
            return (QuaberixContext.QuoteAdapter as IQuoteBase).GetSnapshot(this.onlyProdCode, this.onlyMarketCode);
        }

        /// <summary>
        /// 请求K线数据并显示
        /// </summary>
        private async void RefreshKChartData(CancellationToken? token = null)
        {
            // The period is converted by enum member name, so every StockChartType used here needs
            // a KLinePeriod member with the same name. Otherwise the method returns without
            // loading anything.
            if (!Enum.TryParse<KLinePeriod>(this.ChartType.ToString(), out KLinePeriod period))
                return;

            // Only null codes are rejected here; empty codes still go to the adapter.
            if (this.onlyProdCode == null || this.onlyMarketCode == null)
                return;

            IList<KLineInfo> kLineItems = null;
            try
            {
                kLineItems = await Task.Run(() =>
                               {
                                   // Fetches up to klineCount (500) bars on a worker thread for
                                   // the current codes and RightRecoveryMode. A failure is logged
                                   // and leaves kLineItems null.
                                   return (QuaberixContext.QuoteAdapter as IQuoteBase).GetKLineByOffset(this.onlyProdCode, this.onlyMarketCode, period, 0, -1, this.klineCount, SearchDirection.Forward, this.RightRecoveryMode);
                               });
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
            }

            // Calls without a token (period menu, F8, theme change, connection events) have
            // nothing to cancel them. A null result leaves the chart untouched, while an empty
            // list is passed on and clears the chart.
            if (kLineItems == null || token?.IsCancellationRequested == true)
                return;

            this.SetKLineChart(kLineItems);
        }

        /// <summary>
        /// 设置K线
        /// </summary>
        /// <param name="kLineItems"></param>
        void SetKLineChart(IList<KLineInfo> kLineItems)
        {
            try
            {
                if (this.Chart == null)
                    return;

                //图形恢复原样，比如趋势线，回归通道，斐波那契颜色等参数
                this.Chart.ClearPaintStudies();
                // The Freeze here is matched by a Melt on both the empty-data return and the
                // normal end below.
                this.Chart.Freeze();//冻结
                //清除滤镜
                if (this.Chart.PanelsCollection.Count() > 0)
                {
                    this.Chart.ClearAllLineStudyFilterPaint(StudyType.Fibonacci, 0);
                    this.Chart.ClearAllLineStudyFilterPaint(StudyType.DisabledRegression, 0);
                    this.Chart.ClearAllLineStudyFilterPaint(StudyType.EnabledRegression, 0);
                }

                // Zoom style, theme and background are reapplied on every load, so the
                // period-dependent date formats set in InitializeThemeStyle follow the current
                // ChartType.
                this.Chart.HideStatistic();
                this.Chart.SetZoomStyle();
                this.InitializeThemeStyle();
                this.Chart.SetBackground(this.Background);

                // 如果服务器没有返回数据K线常规初始化操作
                if (kLineItems == null || kLineItems.Count == 0)
                {
                    // An empty result clears the whole chart and drops both panel references, so
                    // the next non-empty load creates new main and volume panels.
                    this.Chart.ClearAll();
                    this.mainPanel = null;
                    this.vosPanel = null;
                    this.Chart.ShowInfoPanelAndCrossHairs = false; //设置图形上方的数据点，和X、Y准星。但是设置此项，会导致 Y 、X轴移动缩放时，无法及时更新数据点和准星的问题
                    this.Chart.HideInfoPanelAndCrossHair(); //隐藏图形上方的数据点，和X、Y准星。但是设置此项，会导致 Y 、X轴移动缩放时，无法及时更新数据点和准星的问题
                    this.Chart.Melt();//溶解
                    this.Chart.Update();
                    return;
                }

                this.Chart.KeepZoomLevel = this.KeepRecordCount;

                // Old series are removed on every load. The panels, when they still exist, are
                // reused through the null checks below.
                this.Chart.ClearAllSeries();

                // With KeepRecordCount on, the saved zoom level is restored before the data is
                // appended and then adjusted against klineCount.
                if (this.KeepRecordCount)
                {
                    this.Chart.ZoomLevelIndex = this.zoomConfig.ZoomLevel;
                    this.Chart.AdjustZoomLevel(klineCount);
                }

                if (this.mainPanel == null)
                    this.mainPanel = this.Chart.AddChartPanel(ChartPanel.PositionType.Above);//表示在图形控件中加入一个显示图表的面板。

                this.Chart.InfoPanelItemsOrientation = StockChartProperties.GetInfoPanelItemsHorizontalOrientation(this)
                                                       ? InfoPanelItemsOrientation.Horizontal
                                                       : InfoPanelItemsOrientation.Vertical;

                //判断使用哪种指标计算引擎，普通/QFormula
                this.Chart.IndicatorEngine = StockChartProperties.UseQFormulaEngine
                              ? IndicatorEngine.QuoteEngine
                              : IndicatorEngine.ModulusEngine;

                this.Chart.Symbol = this.prodName;//表示系列交易的名称。该属性关联一个系列到图表。该属性在加载图表前值在数据文件中可用。如果该属性没设置，将使用可用的第一个系列。
                this.Chart.ScalePrecision = this.RecordDigit;//设置或返回要显示的小数点位数。如果ScalePrecision 属性被设置为 0或大于6的值，将以图表引擎决定的小数点位数显示。该属性可在运行时设置。

                // 添加Klien
                this.chartPanelLineSeries = this.Chart.AddOHLCSeries(this.Chart.Symbol, this.mainPanel.Index);

                this.Chart.CandleUpHollow = true;//表示当收盘价大于开盘价时绘制被填充的蜡烛图。

                // These colors come from SystemCommomStyle and overwrite the up/down chart colors
                // that InitializeThemeStyle set from resources just above.
                this.Chart.ChartDownColor = SystemCommomStyle.StockDownBrush.Color;//KLine下跌颜色；只有系列交易的ChartDownColorIncludeInSeries属性为false时该属性才有效。
                this.Chart.ChartUpColor = SystemCommomStyle.StockUpBrush.Color;//KLine上涨颜色；只有系列交易的ChartUpColorIncludeInSeries属性为false时该属性才有效。
                this.Chart.CandleUpOutlineColor = this.Chart.ChartUpColor; //蜡烛图上涨时，蜡烛轮廓颜色

                //依次修改Series的柱状图颜色
                foreach (var series in this.chartPanelLineSeries)
                {
                    // Every OHLC series gets the normal text color as its stroke.
                    series.StrokeColor = SystemCommomStyle.TextNormalBrush.Color;
                }


                // Element 3 of the series from AddOHLCSeries is used as the close series
                // throughout: it carries the VarietyInfo, the crosshairs follow it, and
                // Chart_OldCrossHairPositionChanged reads ClosePrice from it. Element 0 is used
                // only for the Y-axis colors.
                this.chartPanelLineSeries[3].VarietyInfo = new VarietyInfo(this.prodName, this.onlyProdCode, this.onlyMarketCode);//表示一个新分配的 Variety Change

                // SetMainChart runs before the panel settings below, so where both set the same
                // property the values here win. The title bar ends up hidden and the Y frame line
                // shown.
                this.SetMainChart();//设置主图显示的东西

                this.mainPanel.CrossHairsFollowSeries = this.chartPanelLineSeries[3];
                this.mainPanel.ChartTypeName = this.GetPeriodTypeName();
                this.mainPanel.SymbolName = this.prodName;
                this.mainPanel.EnableZoomArea = true;//主图启用缩放区
                this.mainPanel.IncludeLineStudiesInSeriesMinMax = true;//在系列中包含绘图工具线和通道的高低值。这意味着图表是自动缩放以使附加的绘图工具可见。
                this.mainPanel.IncludeMaxMinPoints = true;//在系列中包含最大值和最小值。
                this.mainPanel.ReverseYCoordinate = StockChartProperties.GetReverseYCoordinate(this);//将Y轴坐标位置反向。坐标从上到下依次递增。
                this.mainPanel.YAxisColorsBaseOnSeries = this.chartPanelLineSeries[0];//Y坐标轴相同的颜色作为参考的指派系列。
                this.mainPanel.DisplayTitleBar = false;//标题栏是否显示。
                this.mainPanel.YFrameLine = true;
                this.mainPanel.YAxisScalePrecision = this.RecordDigit;//设置Y坐标轴显示小数位数

                // The volume panel and series must exist before SetSeriesType below, because it
                // sets the volume up/down colors.
                this.SetVosChart();//成交量画布设置

                //异步创建右键菜单
                Task.Factory.StartNew(() =>
                {
                    // The menu is rebuilt after every load at idle priority, so it reflects the
                    // watch-list groups as they are then. The worker task only posts back to the
                    // dispatcher, and all menu work runs on the UI thread.
                    this.Dispatcher.BeginInvoke(new Action(() => this.SetSeriesContextMenu()), DispatcherPriority.ApplicationIdle);
                });

                this.Chart.SetBackground(this.Background);
                // Applies the saved or last chosen shape to the new series, which also resets
                // CandleUpHollow and the volume colors for that shape.
                this.SetSeriesType(this.seriesType);

                for (int index = 0; index < kLineItems.Count; index++)
                {
                    KLineInfo bondKlineItem = kLineItems[index];
                    // Bars with DateTime.MinValue are skipped. Change is close minus previous
                    // close: for a close of 101 and a previous close of 100, Change is 1 and
                    // ChangePct is 1. A previous close of 0 gives a ChangePct of 0 instead of a
                    // division by zero.
                    if (bondKlineItem.DateTime != DateTime.MinValue)
                    {
                        decimal Change = bondKlineItem.ClosePrice - bondKlineItem.PreClosePrice;
                        this.Chart.AppendOHLCValues(this.Chart.Symbol, bondKlineItem.DateTime,
                                                     bondKlineItem.OpenPrice.ToDouble(),
                                                     bondKlineItem.HighPrice.ToDouble(),
                                                     bondKlineItem.LowPrice.ToDouble(),
                                                     bondKlineItem.ClosePrice.ToDouble());
                        // Balance feeds both the volume series and the Amount extra data that
                        // Chart_InfoPanelUpdated formats.
                        this.Chart.AppendVolumeValue(this.Chart.Symbol, bondKlineItem.DateTime, (double)bondKlineItem.Balance);
                        //成交额
                        this.Chart.AppendExtraValue("Amount", bondKlineItem.DateTime, (double)bondKlineItem.Balance);
                        decimal ChangePct = 0;
                        if (bondKlineItem.PreClosePrice != 0)
                        {
                            ChangePct = Change * 100 / bondKlineItem.PreClosePrice;
                        }
                        this.Chart.AppendExtraValue("ChangePct", bondKlineItem.DateTime, ChangePct.ToDouble());
                        this.Chart.AppendExtraValue("Change", bondKlineItem.DateTime, Change.ToDouble());
                    }
                }


                //创建图形.设置Y轴坐标类型等
                this.SetVolumeTransforms();//设置成交量的最大值单位
                this.Chart.InfoPanelPosition = StockChartProperties.GetInfoPanelPosition(this);//将图形信息面板位置
                // Volume units are chosen after all bars are appended, so the visible maximum
                // includes them. Panel heights are set before the final Melt and full update.
                this.ChangeHeight();
                this.Chart.Melt();
                this.Chart.Update(true);
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
            }
        }


        /// <summary>
        /// 根据窗口调整图形高度
        /// </summary>
        private void ChangeHeight()
        {
            // Splits the chart's current height, less 20 for the scroller, between panel 0 (main)
            // and panel 1 (volume). An ActualHeight of 520 leaves 500, giving 400 and 100. An
            // ActualHeight of 170 leaves 150, which is below 200, giving 90 and 60.
            var maxheight = this.Chart.ActualHeight;

            //减去scroller的高度
            maxheight = maxheight - 20;
            if (maxheight < 200)
            {
                //高度小于200，副图调整为0.4
                Chart.SetAllPanelHeight(0, maxheight * 0.6);
                Chart.SetAllPanelHeight(1, maxheight * 0.4);
            }
            else
            {
                //高度大于200，副图调整为0.2
                Chart.SetAllPanelHeight(0, maxheight * 0.8);
                Chart.SetAllPanelHeight(1, maxheight * 0.2);
            }
        }      

        /// <summary>
        /// 添加VosChart
        /// </summary>
        private void SetVosChart()
        {
            // The volume panel is created once and reused across loads until an empty load sets it
            // to null. Its style and background are reapplied each time, and a new volume series
            // is added because ClearAllSeries removed the old one.
            if(this.vosPanel == null)
            {
                this.vosPanel = Chart.AddChartPanel(ChartPanel.PositionType.Bellow);
                this.vosPanel.ShowIndicatorCombox = false;
            }            
            //设置柱状图的相关类别
            StockChartHelper.SetStyle(this.vosPanel, this);
            this.vosPanel.SetButton = false;     //显示柱状IComBox

            this.vosPanel.SetBackground(this.Background);

            //是否在组成，图形底部显示操作按钮
            this.vosPanel.DisplayTitleBar = false;
            this.volumeSeries = Chart.AddVolumeSeries(Chart.Symbol, vosPanel.Index);

            // If the Quote_Stroke resource is missing, the volume series keeps its default stroke.
            SolidColorBrush brush = StockChartHelper.GetResource("Quote_Stroke");
            if (brush !=null)
            {
                this.volumeSeries.StrokeColor = brush.Color;
            }
        }

        #endregion

        /// <summary>
        /// 设置主图的右键菜单
        /// </summary>
        private void SetSeriesContextMenu()
        {

            // Builds the whole menu from scratch on every load and replaces the old one, so the
            // old items and their click handlers go with it.
            if (this.Chart.ContextMenu != null)
            {
                this.Chart.ContextMenu = null;
            }
            // A new suffix for the radio group names keeps this menu's period and shape groups
            // apart from those of any earlier menu.
            string groupId = Guid.NewGuid().ToString();


            this.Chart.ContextMenu = new HsContextMenu()
            {
                IsPolygonVisible = Visibility.Hidden,
                BorderThickness = new Thickness(1, 2, 1, 2),
                CornerRadius = new CornerRadius(0)
            };

            this.Chart.ContextMenu.SetBinding(Control.FontSizeProperty, new Binding("ContextMenuFontSize") { Mode = BindingMode.TwoWay, Source = Chart });


            this.Chart.ContextMenu.Background = Application.Current.TryFindResource("BgPopupDarkBrush") as SolidColorBrush;
            this.Chart.ContextMenu.Foreground = Application.Current.TryFindResource("TextNormalBrush") as SolidColorBrush;
            this.Chart.ContextMenu.BorderBrush = Application.Current.TryFindResource("StrokeNormalBrush") as SolidColorBrush;



            #region 添加自选


            // This item toggles membership through Add_Individual. Its header text comes from
            // HasIndividual through the converter, not from the caption passed here.
            MenuItem menuItem = NewMenuItem("添加自选", this);
            menuItem.Click += Add_Individual;

            menuItem.SetBinding(MenuItem.HeaderProperty, new Binding(nameof(this.HasIndividual))
            {
                Mode = BindingMode.TwoWay,
                Source = this,
                Converter = new QuaberixQuoteBoardIndividualConverter()
            });
            menuItem.IsCheckable = false;

            this.Chart.ContextMenu.Items.Add(menuItem);

            #endregion 添加自选

            #region 增加到自选分组
            // The add and remove submenus are kept in fields so the watch-list event handlers can
            // edit them in place later.
            this.addToGroupMenuItem = NewMenuItem("添加到自选分组", this);

            MenuItem individualitem = new MenuItem { Header = "创建新分组" };

            individualitem.Click += CreateIndividualGroup_Click;

            this.addToGroupMenuItem.Items.Insert(0, individualitem);

            //删除分组
            this.removeFromGroupMenuItem = NewMenuItem("删除分组", this);

            // The IndividualStockName group is skipped in both submenus. Every other group gets an
            // add item, checked when the security is already in it, and only in that case a
            // matching remove item.
            foreach (string name in UserContext.IndividualManager.GetIndividualGroup())
            {
                if (name == UserContext.IndividualManager.IndividualStockName) 
                    continue;
               
                var addItem = new MenuItem();
                addItem.Header = name;
                // The click reads the header when it happens, so after OnRenameIndividualGroup
                // changes the header, the click targets the new group name.
                addItem.Click += (sender, e) =>
                {
                    if (!string.IsNullOrEmpty(this.onlyProdCode) && !string.IsNullOrEmpty(this.onlyMarketCode))
                    {
                        UserContext.IndividualManager.AddIndividualStock(this.onlyProdCode, this.onlyMarketCode, addItem.Header.ToString());

                    }
                };
                addItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(this.onlyProdCode, this.onlyMarketCode, addItem.Header.ToString());
                this.addToGroupMenuItem.Items.Add(addItem);

                //已经选过的，就可以删除
                if (UserContext.IndividualManager.ExistIndividualStock(this.onlyProdCode, this.onlyMarketCode, name))
                {
                    var subRemoveItem = new MenuItem();
                    subRemoveItem.Header = name;
                    subRemoveItem.Click += (sender, e) =>
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(this.onlyProdCode, this.onlyMarketCode, subRemoveItem.Header.ToString());

                    };
                    this.removeFromGroupMenuItem.Items.Add(subRemoveItem);
                }
            }
            this.removeFromGroupMenuItem.SetBinding(MenuItem.VisibilityProperty, new Binding() { Path = new PropertyPath(nameof(this.IsIndividualGroup)), Mode = BindingMode.TwoWay, Source = this, Converter = new BoolToVisibilityConverter() });
            // Hides the remove submenu when the security is in none of the listed groups.
            this.IsIndividualGroup = this.removeFromGroupMenuItem.Items.Count > 0;

            this.Chart.ContextMenu.Items.Add(this.addToGroupMenuItem);
            this.Chart.ContextMenu.Items.Add(this.removeFromGroupMenuItem);
            #endregion

            #region 图形分类
            // Each period item is tagged with this control, which PeriodMenuItem_Click requires.
            // Its checkmark comes from comparing ChartType inside the converter closure; the
            // ChartType binding path only supplies the change notification.
            MenuItem family7 = NewMenuItem("图形分类", Chart);

            var individualitem1 = NewMenuItem1("日线", this);
            individualitem1.Click += PeriodMenuItem_Click;
            family7.Items.Add(individualitem1);
            individualitem1.SetGroupName(InfoPanelItemGroup.INFOP_CATORG_PEROID + groupId);
            individualitem1.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(nameof(this.ChartType)), Mode = BindingMode.TwoWay, Source = this, Converter = new QuaberixCommonConverter(() => ChartType == StockChartType.Day) });


            var individualitem2 = NewMenuItem1("周线", this);
            individualitem2.Click += PeriodMenuItem_Click;
            family7.Items.Add(individualitem2);
            individualitem2.SetGroupName(InfoPanelItemGroup.INFOP_CATORG_PEROID + groupId);
            individualitem2.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(nameof(this.ChartType)), Mode = BindingMode.TwoWay, Source = this, Converter = new QuaberixCommonConverter(() => ChartType == StockChartType.Week) });

            var individualitem3 = NewMenuItem1("月线", this);
            individualitem3.Click += PeriodMenuItem_Click;
            family7.Items.Add(individualitem3);
            individualitem3.SetGroupName(InfoPanelItemGroup.INFOP_CATORG_PEROID + groupId);
            individualitem3.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(nameof(this.ChartType)), Mode = BindingMode.TwoWay, Source = this, Converter = new QuaberixCommonConverter(() => ChartType == StockChartType.Month) });

            var individualitem4 = NewMenuItem1("年线", this);
            individualitem4.Click += PeriodMenuItem_Click;
            family7.Items.Add(individualitem4);
            individualitem4.SetGroupName(InfoPanelItemGroup.INFOP_CATORG_PEROID + groupId);
            individualitem4.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(nameof(this.ChartType)), Mode = BindingMode.TwoWay, Source = this, Converter = new QuaberixCommonConverter(() => ChartType == StockChartType.Year) });

            this.Chart.ContextMenu.Items.Add(family7);

            #endregion

            #region K线图形状

            // The shape items bind to the KlineSeriesType attached property on this control, which
            // both SetSeriesType overloads keep in step with seriesType.
            MenuItem family9 = NewMenuItem("K线形态", this);

            MenuItem candleChart = NewMenuItem1("蜡烛线", this);
            candleChart.Click += SeriesTypeMenuItem_Click;
            family9.Items.Add(candleChart);
            candleChart.SetGroupName(InfoPanelItemGroup.INFOP_CATORG_KLINESERIESTYPE + groupId);
            candleChart.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineSeriesTypeProperty), Mode = BindingMode.TwoWay, Source = this, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(this) == KlineSeriesType.Candle) });

            MenuItem barChart = NewMenuItem1("美国线", this);
            barChart.Click += SeriesTypeMenuItem_Click;
            family9.Items.Add(barChart);
            barChart.SetGroupName(InfoPanelItemGroup.INFOP_CATORG_KLINESERIESTYPE + groupId);
            barChart.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineSeriesTypeProperty), Mode = BindingMode.TwoWay, Source = this, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(this) == KlineSeriesType.StockBar) });

            MenuItem lineChart = NewMenuItem1("收盘线", this);
            lineChart.Click += SeriesTypeMenuItem_Click;
            family9.Items.Add(lineChart);
            lineChart.SetGroupName(InfoPanelItemGroup.INFOP_CATORG_KLINESERIESTYPE + groupId);
            lineChart.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineSeriesTypeProperty), Mode = BindingMode.TwoWay, Source = this, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(this) == KlineSeriesType.Line) });
           
            MenuItem towerChart = NewMenuItem1("塔形线", this);
            towerChart.Click += SeriesTypeMenuItem_Click;
            family9.Items.Add(towerChart);
            towerChart.SetGroupName(InfoPanelItemGroup.INFOP_CATORG_KLINESERIESTYPE + groupId);
            towerChart.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineSeriesTypeProperty), Mode = BindingMode.TwoWay, Source = this, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(this) == KlineSeriesType.Tower) });

            this.Chart.ContextMenu.Items.Add(family9);

            #endregion 图形类型选择

            // Detaching before attaching leaves exactly one ContextMenuOpening handler, however
            // many times the menu is rebuilt.
            this.Chart.ContextMenuOpening -= this.Chart_ContextMenuOpening;
            this.Chart.ContextMenuOpening += this.Chart_ContextMenuOpening;
        }

        private void SeriesTypeMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Maps the clicked header to both the chart's SeriesTypeEnum and the attached
            // KlineSeriesType, then saves seriesType. An unrecognized header changes nothing but
            // still saves the current shape.
            if (!(sender is MenuItem)) return;
            MenuItem item = sender as MenuItem;
            item.IsChecked = true;
            string header = item.Header as string;
            switch (header)
            {
                case ("蜡烛线"):
                    this.SetSeriesType(SeriesTypeEnum.Candle);
                    StockChartProperties.SetKlineSeriesType(this, KlineSeriesType.Candle);
                    break;
                case ("美国线"):
                    this.SetSeriesType(SeriesTypeEnum.OHLCBar);
                    StockChartProperties.SetKlineSeriesType(this, KlineSeriesType.StockBar);
                    break;
                case ("收盘线"):
                    this.SetSeriesType(SeriesTypeEnum.ClosingPriceLine);
                    StockChartProperties.SetKlineSeriesType(this, KlineSeriesType.Line);
                    break;
                case ("塔形线"):
                    this.SetSeriesType(SeriesTypeEnum.ClosingPriceHighLowBar);
                    StockChartProperties.SetKlineSeriesType(this, KlineSeriesType.Tower);
                    break;
                default:
                    break;
            }

            this.SaveSeriesTypeConfig();
        }

        /// <summary>
        /// 切换K线周期
        /// </summary>
        private void PeriodMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item == null) return;
            // Only items tagged with this control are handled, which SetSeriesContextMenu arranges
            // through NewMenuItem1.
            if (!(item.Tag is QuaberixQuoteBondKlineChart)) return;
            item.IsChecked = true;
            string header = item.Header as string;
            switch (header)
            {
                case ("日线"):
                    this.ChartType = StockChartType.Day;
                    break;
                case ("周线"):
                    this.ChartType = StockChartType.Week;
                    break;
                case ("月线"):
                    this.ChartType = StockChartType.Month;
                    break;
                case ("年线"):
                    this.ChartType = StockChartType.Year;
                    break;
                default:
                    break;
            }

            // Reloads without a cancellation token, so a SetChart started afterwards does not stop
            // this load. An unrecognized header reloads the unchanged period.
            this.RefreshKChartData();
        }

        /// <summary>
        /// 设置主图的主题
        /// </summary>
        private void InitializeThemeStyle()
        {
            // Runs when content initializes and again at every SetKLineChart, so each load
            // re-reads the theme resources and the period-based date formats.
            StockChartHelper.SetStyle(this.Chart, this);     //主图的样式
            this.Chart.SetBackground(this.Background);
            this.Chart.HideStatistic();
            this.Chart.SetZoomStyle();

            #region 主图
            this.Chart.GridFrameLine = true;            //在统计显示矩形周围绘制绘图网格框架。
            this.Chart.DisplayCollectBid = false;       //显示报价之前，如果计数器报价在Chart.CollectBids集。通讯数据提供将自动更新此集合。默认情况下，所有通讯数据供应商加入出价列表。
            this.Chart.CrossHairsText = false;          //显示系列的信息在网格的上部。
            this.Chart.EnableSectionAreaStatic = false; //启用静态绘画用SectionAreaStatic事件

            // The chained assignment gives CrossHairs, CrossHairsText and ShowCrossHair the same
            // attached-property value, replacing the false set for CrossHairsText just above.
            this.Chart.CrossHairs = this.Chart.CrossHairsText = this.Chart.ShowCrossHair = StockChartProperties.GetShowCrossHair(this);//图表显示十字光标而手动绘制区域处于非活动状态.如果要在移动图表上的鼠标时指定任意绘图工具，可选：true二：绘图工具，并显示十字光标。十字光标移动时移动先前指定的绘图工具。要停用绘图工具中的一个，首先按原注据库管理对象或右键单击它，然后选择“取消工具”。

            this.Chart.ScaleAlignment = ScaleAlignmentTypeEnum.Outside;//设置Y坐标轴的位置属性
            
            this.Chart.YGridStepType = YGridStepType.Steps120;
            this.Chart.UseLineSeriesUpDownColors = false;
            this.Chart.IsChartScrollerVisible = false;//显示图表滚动条
            this.Chart.XGrid = false;

            this.Chart.DisableZoomArea = false;
            this.Chart.ShowCalendar = true; //在图表底部显示日历滚动条
            this.Chart.ShowInfoPanel = true; //在图表上方显示信息
            this.Chart.ShowZoomButton = true; //放大图形按钮

            this.Chart.ScalePrecision = this.RecordDigit; //设置图形信息面板中显示的小数位数
            this.Chart.ScalePrecisionForPercentageMode = 2;
            this.Chart.IsShowCandlesInfoAmount = false;//获取或设置一个值，该值是显示蜡烛蜡烛图表的的全部。关于亏得值当显示蜡烛蜡烛图。蓝色值为实体阳线和蜡烛的灯。t1.蜡烛的物体的高度下跌，到开盘价滴？2.蜡烛和今天的Sundile的点之间的差异？3.用蜡烛的灯芯和蜡烛的高度开始小数点之后蜡烛的物体的百分比（例如，它包括/ 包括7.89％，如果蜡烛蜡烛图中的额外变量，高度在开始时，在体、蓝色的密度上堵上）（“（0％）。”或“0.00％”？如果该值为TRUE关于Cyan Cyan显示被删除，如果该值为TRUE，

            // Day, week and month share a month-based calendar axis, and year uses year-only
            // labels. Any other type, such as a minute type, keeps the formats already set.
            switch (ChartType)
            {
                case StockChartType.Day:
                case StockChartType.Week:
                case StockChartType.Month:
                    this.Chart.CrossHairsTextTimeFormat = "yyyy-MM-dd";
                    this.Chart.FirstCalenderXAxisDateTimeFormat = "yyyy-MM";
                    this.Chart.CalenderXAxisDateTimeFormat = "M月";
                    break;
                case StockChartType.Year:
                    this.Chart.CrossHairsTextTimeFormat = "yyyy-MM-dd";
                    this.Chart.FirstCalenderXAxisDateTimeFormat = "yyyy";
                    this.Chart.CalenderXAxisDateTimeFormat = "yyyy";
                    break;
            }
            this.Chart.InfoPanelCaptionWidth = 60;
            this.Chart.InfoPanelValueWidth = 70;

            this.Chart.OptimizePainting = true;

            // 设置红涨绿跌

            Color UpClolr = (Color)ColorConverter.ConvertFromString(Application.Current.TryFindResource("StockUpBrush")?.ToString());
            Color DownClolr = (Color)ColorConverter.ConvertFromString(Application.Current.TryFindResource("StockDownBrush")?.ToString());
            // Both pairs of up/down colors come from the StockUpBrush and StockDownBrush
            // resources, converted through their string form. SetKLineChart later replaces the
            // chart pair with SystemCommomStyle colors.
            this.Chart.ChartUpColor = UpClolr;
            this.Chart.UpColor = UpClolr;
            this.Chart.ChartDownColor = DownClolr;
            this.Chart.DownColor = DownClolr;
            #endregion
        }

        /// <summary>
        /// 动态切换K线形态
        /// </summary>
        /// <param name="type"></param>
        public void SetSeriesType(SeriesTypeEnum type)
        {
            // Needs the series created by SetKLineChart. If it is called before any load, the loop
            // throws and the exception is logged, but seriesType is already stored and is applied
            // on the next load.
            try
            {
                this.seriesType = type;
                foreach (var series in this.chartPanelLineSeries)
                {
                    series.SeriesType = type;//设置蜡烛线
                }

                // Volume colors default to the chart's up/down colors. The closing-line shape then
                // paints both directions with LineStrokeBrush, so its volume bars carry no up/down
                // distinction.
                this.volumeSeries.DownColor = this.Chart.ChartDownColor;
                this.volumeSeries.UpColor = this.Chart.ChartUpColor;

                switch (type)
                {
                    //塔形线
                    case SeriesTypeEnum.ClosingPriceHighLowBar:
                        // Tower keeps the default volume colors set above and only turns off
                        // hollow up candles.
                        this.Chart.CandleUpHollow = false;
                        break;
                    //收盘线
                    case SeriesTypeEnum.ClosingPriceLine:
                        this.Chart.CandleUpHollow = false;
                        this.volumeSeries.DownColor = this.LineStrokeBrush.Color;
                        this.volumeSeries.UpColor = this.LineStrokeBrush.Color;
                        break;
                    //蜡烛图
                    case SeriesTypeEnum.Candle:
                        this.Chart.CandleUpHollow = true;
                        this.volumeSeries.DownColor = this.Chart.ChartDownColor;
                        this.volumeSeries.UpColor = this.Chart.ChartUpColor;
                        break;
                    //OHLC Bar：这种类型的系列交易，交易的开始，最高，最低，最后，或收盘之外显示各个条（线）交易的收盘之外显示。
                    case SeriesTypeEnum.OHLCBar:
                        this.Chart.CandleUpHollow = true;
                        this.volumeSeries.DownColor = this.Chart.ChartDownColor;
                        this.volumeSeries.UpColor = this.Chart.ChartUpColor;
                        break;
                    default:
                        this.Chart.CandleUpHollow = true;
                        break;
                }

                // After the redraw, the attached KlineSeriesType is synced again so the shape menu
                // checks the matching item.
                this.Chart.Update();
                this.SetSeriesType();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
            }
        }


        /// <summary>
        /// 保存图形类型的配置
        /// </summary>
        private void SetSeriesType()
        {
            // Maps each of the four known shapes to its attached KlineSeriesType; any other value
            // leaves the attached property unchanged.
            switch (this.seriesType)
            {
                case SeriesTypeEnum.Candle:
                    StockChartProperties.SetKlineSeriesType(this, KlineSeriesType.Candle);
                    break;
                case SeriesTypeEnum.ClosingPriceHighLowBar:
                    StockChartProperties.SetKlineSeriesType(this, KlineSeriesType.Tower);
                    break;
                case SeriesTypeEnum.OHLCBar:
                    StockChartProperties.SetKlineSeriesType(this, KlineSeriesType.StockBar);
                    break;
                case SeriesTypeEnum.ClosingPriceLine:
                    StockChartProperties.SetKlineSeriesType(this, KlineSeriesType.Line);
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// 主图中的一些配置
        /// </summary>
        private void SetMainChart()
        {
            // Sets behaviour and theme brushes on mainPanel, which must already exist.
            // SetKLineChart calls it right after creating or reusing the panel.
            this.mainPanel.ShowHighLowPriceText = true;
            this.mainPanel.EnableZoomArea = true;
            this.mainPanel.ShowSelectedBorder = false;
            this.mainPanel.Background = this.Background;
            this.mainPanel.CloseBox = false;
            this.mainPanel.MaximizeBox = false;
            this.mainPanel.MinimizeBox = false;
            this.mainPanel.CrossHairsAlowaysFollowSeries = false;
            this.mainPanel.IncludeMaxMinPoints = true;
            this.mainPanel.ShowCurrentPriceLine = false;
            this.mainPanel.DisplayTitleBar = true;//标题栏是否显示。
            this.mainPanel.ShowSeriesTitleWhenNull = false;
            this.mainPanel.YAxisUseUpDownColors = false;
            // Points are spread evenly unless the enlarge-coordinate attached property is true.
            this.mainPanel.UniformDistributePoints = StockChartProperties.GetEnlargeCoordinateProperty(this) == false;
            this.mainPanel.IncludeMaxMinPoints = true;//在系列中包括最大值和最小值。
            this.mainPanel.YAxisLabeltexHeightMultiples = StockChartProperties.GetYAxisLabeltexHeightMultiples(this);//设置Y轴标签的高度倍。
            this.mainPanel.ShowLinesThatAreTooCloseToTheFrame = false;//显示距离太近的框架线
            this.mainPanel.YFrameLine = false;//如果要绘制一条线穿过Y轴，并确定该行的名称
            this.mainPanel.XGridScaleLine = false;
            this.mainPanel.YAxisScalePrecision = this.RecordDigit;//设置Y坐标轴显示小数位数

            this.mainPanel.YAxesBackground = Application.Current.TryFindResource("BgTabHeaderMouseOverBrush") as SolidColorBrush;
            this.mainPanel.TitleBarBackground = Application.Current.TryFindResource("BgChartTitleBarBrush") as SolidColorBrush;
            this.mainPanel.TitleBarComboxSelectBackground = Application.Current.TryFindResource("BgChartTitleBarBrush") as SolidColorBrush;

            //设置图形title bar bordr
            this.mainPanel.TitleBarBorderThickness = new Thickness(0, 0, 0, 1);
            this.mainPanel.TitleBarBorderBrush = Application.Current.TryFindResource("BgChartTitleBarBorderBrush") as SolidColorBrush;

            this.mainPanel.TitleBarButtonForeground = Application.Current.TryFindResource("ChartButtonBrush") as SolidColorBrush;
            this.mainPanel.TitleBarLabelForground = Application.Current.TryFindResource("ChartLabelBrush") as SolidColorBrush;

            //设置标题栏高度
            int height = Convert.ToInt32(Application.Current.TryFindResource("ChartTitleBarMinHeight"));
            // A missing resource converts to 0, and any value of 0 or less leaves
            // MinTitleBarHeight as it was.
            if(height>0)
                this.mainPanel.MinTitleBarHeight = height;

            //设置切换K线图形类型的按钮
            this.mainPanel.ShowSymbolAndChartType = true;
        }

        /// <summary>
        /// 返回当前图形类型对应的名字
        /// </summary>
        /// <returns></returns>
        private string GetPeriodTypeName()
        {
            // Types not listed give an empty string, which then becomes both ChartTypeName and the
            // main panel's period name.
            string result = string.Empty;
            switch (ChartType)
            {
                case StockChartType.Day:
                    result = "日线";
                    break;
                case StockChartType.Week:
                    result = "周线";
                    break;
                case StockChartType.Month:
                    result = "月线";
                    break;
                case StockChartType.Year:
                    result = "年线";
                    break;
                case StockChartType.Minute1:
                    result = "一分钟";
                    break;
                case StockChartType.Minute3:
                    result = "三分钟";
                    break;
                case StockChartType.Minute5:
                    result = "五分钟";
                    break;
                case StockChartType.Minute10:
                    result = "十分钟";
                    break;
                case StockChartType.Minute15:
                    result = "十五分钟";
                    break;
                case StockChartType.Minute30:
                    result = "三十分钟";
                    break;
                case StockChartType.Minute60:
                    result = "六十分钟";
                    break;
                case StockChartType.Minute120:
                    result = "一百二十分钟";
                    break;
                case StockChartType.Minute240:
                    result = "二百四十分钟";
                    break;
            }
            return result;
        }

        /// <summary>
        /// 保存K线形态的配置
        /// </summary>
        public void SaveSeriesTypeConfig()
        {
            // Saved under the key the constructor reads back. Without a configuration provider
            // nothing is saved.
            QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider()?.SetConfig<SeriesTypeEnum>(this.configSeriesType, this.seriesType);
        }

        /// <summary>
        /// array fill，需要补齐K线数据
        /// </summary>
        /// <param name="startDate"></param>
        private async void ArrayFill(DateTime startDate)
        {
            // Uses the same name-based period conversion as RefreshKChartData; an unmatched period
            // stops the fill.
            if (!Enum.TryParse<KLinePeriod>(this.ChartType.ToString(), out KLinePeriod period))
                return;

            // startDate is the chart's first timestamp. A repeated request for the same date is
            // ignored, and the guard is set before the await, so a second event during the fetch
            // is ignored too.
            if (startDate == this.lastSaveDate)
                return;

            this.lastSaveDate = startDate;

            // Code and period are captured before the await and compared after it, so bars fetched
            // for a security or period that has since been replaced are dropped.
            string prodCode = this.onlyProdCode;
            string marketCode = this.onlyMarketCode;
            StockChartType chartType = this.ChartType;
            IList<KLineInfo> kLineItems = null;
            try
            {
                kLineItems = await Task.Run(() =>
                               {
                                   // The offset date and time are both derived from lastSaveDate
                                   // by StockChartExtension helpers, and klineCount is the page
                                   // size.
                                   return (QuaberixContext.QuoteAdapter as IQuoteBase).GetKLineByOffset(this.onlyProdCode, this.onlyMarketCode, period, StockChartExtension.ToDate(this.lastSaveDate), StockChartExtension.ToKLineTime(this.lastSaveDate), this.klineCount, SearchDirection.Forward, this.RightRecoveryMode);
                               });
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
            }

            // On an empty page the guard stays set, so the same date is not requested again until
            // SetChart resets it.
            if (kLineItems == null || kLineItems.Count == 0)
            {
                return;
            }

            if (prodCode != this.onlyProdCode || marketCode != this.onlyMarketCode || chartType != this.ChartType)
                return;

            this.AppendKLineItems(kLineItems);
        }

        /// <summary>
        /// 将补齐的历史K线追加到图形中
        /// </summary>
        /// <param name="kLineItems"></param>
        private void AppendKLineItems(IList<KLineInfo> kLineItems)
        {
            if (kLineItems.Count == 0)
                return;

            // Remembers the timestamp under the crosshair before appending, because older bars
            // shift record indexes. Afterwards the view is scrolled so that bar sits near the
            // middle.
            int crossIndex = this.Chart.GetReverseXInternal(this.Chart.CrossHairsPosition.X) + this.Chart.FirstVisibleRecord;
            DateTime? crossDate = this.Chart.GetTimestampByIndex(crossIndex);

            this.Chart.Freeze();
            foreach (KLineInfo item in kLineItems)
            {
                // Change and ChangePct are derived as in SetKLineChart, with a ChangePct of 0 when
                // the previous close is 0.
                decimal Change = item.ClosePrice - item.PreClosePrice;
                this.Chart.AppendOHLCValues(Chart.Symbol, item.DateTime,
                                             item.OpenPrice.ToDouble(),
                                            item.HighPrice.ToDouble(),
                                            item.LowPrice.ToDouble(),
                                            item.ClosePrice.ToDouble());
                this.Chart.AppendVolumeValue(Chart.Symbol, item.DateTime, (double)item.Balance);
                //涨跌额
                this.Chart.AppendExtraValue("Change", item.DateTime, Change.ToDouble());

                decimal ChangePct = 0;
                if (item.PreClosePrice != 0)
                {
                    ChangePct = Change * 100 / item.PreClosePrice;
                }
                this.Chart.AppendExtraValue("ChangePct", item.DateTime, ChangePct.ToDouble());
                //成交额
                this.Chart.AppendExtraValue("Amount", item.DateTime, (double)item.Balance);
            }

            this.Chart.Melt();
            this.Chart.Update();

            //将准星所在的K线置为显示
            if (crossDate.HasValue)
            {
                // Centers the view on the remembered bar, clamped to the data. With pos 300 and
                // 100 visible records: half is 50, first 250, last 350. With only 320 records,
                // last becomes 320 and first 220. With pos 20, first is clamped to 0.
                int pos = this.Chart.GetTimeStampIndex(crossDate.Value);
                int visibleRecordCount = this.Chart.VisibleRecordCount;
                int half = visibleRecordCount / 2;
                int first = pos - half;
                int last = first + visibleRecordCount;
                if (first < 0)
                {
                    first = 0;
                    last = visibleRecordCount;
                }
                if (last > this.Chart.RecordCount)
                {
                    last = this.Chart.RecordCount;
                    first = Math.Max(0, last - visibleRecordCount);
                }
                this.Chart.FirstVisibleRecord = first;
            }
        }

        /// <summary>
        /// 更新K线
        /// </summary>
        /// <param name="quoteEvent"></param>
        private void UpdateQuote(QuoteSnapshot quoteEvent)
        {
            // 始终显示最新价格和最新价的颜色
            if (quoteEvent != null)
            {
                // Formats LastPrice with the security's precision and colors it by the sign of
                // Change. A null snapshot changes nothing.
                this.ClosePrice = QuoteUtil.ToString(quoteEvent.LastPrice, this.RecordDigit);

                if (quoteEvent.Change > 0)
                {
                    this.ClosePriceBursh = this.ValueUpBrush;
                }
                else if (quoteEvent.Change < 0)
                {
                    this.ClosePriceBursh = this.ValueDownBrush;
                }
                else
                {
                    this.ClosePriceBursh = this.ValueNormalBrush;
                }
            }
        }

        /// <summary>
        /// 设置成交量的Y坐标上的单位
        /// </summary>
        private void SetVolumeTransforms()
        {
            try
            {
                if (this.volumeSeries != null)
                {

                    // Picks the volume unit from the largest visible value. Below 100000 there is
                    // no postfix and the divisor is 1, so values show unscaled. Below 1000000000
                    // the divisor is 10000, so 250000 shows as 25. Anything larger uses a divisor
                    // of 100000000. Without a volume series nothing changes.
                    double maxVolum = this.Chart.GetVisibleMaxValue(this.volumeSeries).GetValueOrDefault();//设置成交量的单位显示
                    if (maxVolum < 100000)
                    {
                        this.Chart.VolumePostfixLetter = string.Empty;//以左下角为单位,支持万、亿
                        this.Chart.VolumeDivisor = 1;
                    }
                    else if (maxVolum < 1000000000)
                    {
                        this.Chart.VolumePostfixLetter = "万";
                        this.Chart.VolumeDivisor = 10000;
                    }
                    else
                    {
                        this.Chart.VolumePostfixLetter = "亿";
                        this.Chart.VolumeDivisor = 100000000;
                    }
                    this.Chart.VolumeScalePrecision = 0;
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "SetVolumeTransforms");
            }

        }

        /// <summary>
        /// 保存K线图的缩放配置
        /// </summary>
        public void SaveZoomConfig()
        {
            // KeepRecordCount is always saved, but the zoom level only once Chart exists. The
            // object goes under the same key the constructor reads back.
            this.zoomConfig.KeepRecordCount = this.KeepRecordCount;
            if (this.Chart != null)
            {
                zoomConfig.ZoomLevel = this.Chart.ZoomLevelIndex;
            }
            QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider()?.SetConfig<KLineConfigModel>(this.configLineStrokeKey, zoomConfig);
        }
       

        /// <summary>
        /// 响应主题修改的消息
        /// </summary>
        /// <param name="value"></param>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // A theme change reloads the bars, which reapplies the theme style, the chart colors
            // and the context menu with the new resources. The reload is queued at Background
            // priority and skipped while no security is set.
            if (string.IsNullOrEmpty(this.onlyProdCode) == false && string.IsNullOrEmpty(this.onlyMarketCode) == false)
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    RefreshKChartData();
                }));
            }
        }

        public void Dispose()
        {
            // Reverses the subscriptions made in the constructor and OnComponentContentInitialized
            // and releases the quote subscription for the current codes.
            this.PreviewKeyUp -= QuaberixQuoteBondKlineChart_PreviewKeyUp;
            UcfContext.EventAggregator.Unsubscribe(this);

            if (!string.IsNullOrEmpty(this.onlyProdCode) && !string.IsNullOrEmpty(this.onlyMarketCode))
            {
                QuoteUtil.UnSubscribeQuote(this, this.onlyProdCode, this.onlyMarketCode);
            }
            
            if (this.Chart != null)
            {
                this.Chart.RequireMoreData -= Chart_RequireMoreData;
                this.Chart.InfoPanelUpdated -= Chart_InfoPanelUpdated;
                this.Chart.ChartZoom -= Chart_ChartZoom;
                this.Chart.CrossHairPositionChanged -= Chart_OldCrossHairPositionChanged;
                this.Chart.ShowInfoPanelAndCrossHairsChanged -= Chart_ShowInfoPanelAndCrossHairsChanged;
            }


            (QuaberixContext.QuoteAdapter as IQuoteBase).OnPublished -= OnQuotePublished;
            (QuaberixContext.QuoteAdapter as IQuoteBase).OnMarketInitialized -= OnMarketInitialized;
            (QuaberixContext.QuoteAdapter as IQuoteBase).OnConnected -= OnConnected;

            UserContext.IndividualManager.OnAddIndividualGroup -= OnAddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup -= OnRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup -= OnRenameIndividualGroup;
            UserContext.IndividualManager.OnAddIndividualStock -= OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock -= OnRemoveIndividualStock;
        }

        private void Chart_ChartZoom(object sender, EventArgs e)
        {
            // Zoom changes are saved only while KeepRecordCount is on; turning it on saves at once
            // through OnModuleChanged.
            if (this.KeepRecordCount)
            {
                SaveZoomConfig();
            }
        }

        /// <summary>
        /// 设置信息面板,dynamic set infopanel
        /// </summary> 
        private void Chart_InfoPanelUpdated(object sender, ModulusFE.StockChartX.InfoPanelUpdatedEventArgs e)
        {
            // Edits the info panel items in place before they are shown, and updates ClosePrice
            // and its brush from them.
            if (e.Items == null) return;

            // 取出时间
            CalendarInfoPanelItem dateTimeInfoPanelItem = e.Items.FirstOrDefault(p => p is CalendarInfoPanelItem) as CalendarInfoPanelItem;

            #region 显示数据的顺序

            // The three items are looked up before any removals below, so Amount is still
            // formatted even though the list changes in between.
            var closePriceInfoPanelItem = e.Items.FirstOrDefault(p => p.Caption == UCFL.ClosePrice);//收盘价

            var amountInfoPanelItem = e.Items.FirstOrDefault(p => p.Caption == "Amount");//成交额

            var changeInfoPanelItem = e.Items.FirstOrDefault(p => p.Caption == "Change");//涨跌额

            #endregion

            // An empty close value shows NullDisplayString. A Change value that is missing or
            // doesn't parse gives the normal brush; otherwise its sign picks the brush.
            this.ClosePrice = string.IsNullOrEmpty(closePriceInfoPanelItem?.Value) ? this.NullDisplayString : closePriceInfoPanelItem.Value;

            //设置信息面板中数值的颜色,DynamicResource类型的属性无法设置
            if (decimal.TryParse(changeInfoPanelItem?.Value, out var change))
            {
                if (change > 0)
                {
                    this.ClosePriceBursh = this.ValueUpBrush;
                }
                else if (change < 0)
                {
                    this.ClosePriceBursh = this.ValueDownBrush;
                }
                else
                {
                    this.ClosePriceBursh = this.ValueNormalBrush;
                }
            }
            else
            {
                this.ClosePriceBursh = this.ValueNormalBrush;
            }

            // 移除掉开盘价
            e.Items.Remove(e.Items.FirstOrDefault(p => p.Caption == UCFL.OpenPrice));

            // 将自定义的日期格式放到infopanelitem
            if (dateTimeInfoPanelItem != null)
            {
                // For day, week and month, the calendar item is replaced by one that shows the
                // date as yyyy-MM-dd in both caption and value, inserted first. For other periods
                // the original calendar item stays.
                DateTimeUserInfoPanelItem dateTimeItem = new DateTimeUserInfoPanelItem();
                if (ChartType == StockChartType.Day || ChartType == StockChartType.Week || ChartType == StockChartType.Month)
                {
                    dateTimeItem.Value = dateTimeInfoPanelItem.DateTime.ToString("yyyy-MM-dd");
                    dateTimeItem.Caption = dateTimeInfoPanelItem.DateTime.ToString("yyyy-MM-dd");

                    e.Items.Insert(0, dateTimeItem);
                    e.Items.Remove(dateTimeInfoPanelItem);
                }
            }

            // The closing-line shape also drops high, low and change percent. For other shapes,
            // ChangePct, which is stored as a plain number, gets a percent sign.
            if (this.seriesType == SeriesTypeEnum.ClosingPriceLine)
            {
                //移除开盘价/最低/最高/涨跌幅
                e.Items.Remove(e.Items.FirstOrDefault(p => p.Caption == UCFL.OpenPrice));
                e.Items.Remove(e.Items.FirstOrDefault(p => p.Caption == UCFL.Highs));
                e.Items.Remove(e.Items.FirstOrDefault(p => p.Caption == UCFL.Lows));
                e.Items.Remove(e.Items.FirstOrDefault(p => p.Caption == "ChangePct"));
            }
            else
            {
                InfoPanelItem changePctInfoPanelItem = e.Items.FirstOrDefault(p => p.Caption == "ChangePct");
                if (changePctInfoPanelItem != null)
                    changePctInfoPanelItem.Value += "%";
            }


            // 处理成交额，如果数据无效的情况下显示
            if (amountInfoPanelItem != null)
            {
                // An empty or zero amount shows NullDisplayString, and other parsable amounts go
                // through QuoteUtil.ConvertToChineseUnitNumber. Text that doesn't parse is left as
                // it is.
                if (string.IsNullOrEmpty(amountInfoPanelItem.Value))
                {
                    amountInfoPanelItem.Value = this.NullDisplayString;
                }
                else
                {
                    if (decimal.TryParse(amountInfoPanelItem.Value, out var amount))
                    {
                        amountInfoPanelItem.Value = amount == 0
                            ? this.NullDisplayString
                            : QuoteUtil.ConvertToChineseUnitNumber(amount);
                    }
                }
            }

        }

        private void Chart_RequireMoreData(object sender, RequireMoreDataEventArgs e)
        {
            //防止多次调用
            if (this.lastSaveDate == e.DateTime)
                return;

            // Only a request for the chart's first timestamp in the Forward direction fetches more
            // bars. The date check above stops repeats even before ArrayFill's own guard.
            if (e.DateTime != this.Chart.FirstTimeStamp)
                return;

            if (e.Direction == DataDirection.Forward)
            {
                this.ArrayFill(e.DateTime);
            }
        }

        /// <summary>
        /// 主图准星的显示,MainPatron crosshair show and hidden
        /// </summary> 
        private void Chart_ShowInfoPanelAndCrossHairsChanged(object sender, ModulusFE.StockChartX.ShowInfoPanelAndCrossHairsEventArgs e)
        {
            if (this.Chart == null)
                return;
            // While the built-in panel is on, the custom crosshair handler is detached. When it is
            // off, ClosePrice is refreshed from the cached snapshot and the handler is attached.
            if (this.Chart.ShowInfoPanelAndCrossHairs)
            {
                this.Chart.CrossHairPositionChanged -= Chart_OldCrossHairPositionChanged;
                return;
            }

            QuoteSnapshot bondQuoteEvent = (QuaberixContext.QuoteAdapter as IQuoteBase).GetSnapshotByCache(this.onlyProdCode, this.onlyMarketCode);
            this.UpdateQuote(bondQuoteEvent);
            this.Chart.CrossHairPositionChanged += Chart_OldCrossHairPositionChanged;
        }

        /// <summary>
        /// 旧的准星位置改变的事件，当ShowInfoPanelAndCrossHair设置为false后执行该事件
        /// </summary>
        private void Chart_OldCrossHairPositionChanged(object sender, ModulusFE.StockChartX.CrossHairLocationChangedEventArgs e)
        {
            //刷新图形时，赋值为null
            if ((this.chartPanelLineSeries == null) || this.chartPanelLineSeries.Count() == 0)
                return;

            // The record index under the crosshair is its on-screen position plus the first
            // visible record. A negative index, or a crosshair at the origin, falls back to the
            // last valid value, so the newest bar is shown.
            int index = this.Chart.GetReverseXInternal(this.Chart.CrossHairsPosition.X) + this.Chart.FirstVisibleRecord;
            if (index < 0 || this.Chart.CrossHairsPosition == new System.Windows.Point(0, 0))
            {
                index = this.Chart.LastValidValueIndex;
            }

            DateTime? dateTime = this.Chart.GetTimestampByIndex(index);

            // 保留当前的数据格式
            int ScalePrecision = this.Chart.ScalePrecision;
            if (index < this.chartPanelLineSeries[3].AllValues.Count())
            {
                // Formats with the chart's scale precision: a precision of 3 uses N3, so 101.25
                // shows as 101.250. An index past the end of the close series leaves ClosePrice as
                // it was.
                this.ClosePrice = this.chartPanelLineSeries[3][index].Value?.ToString(string.Format("N{0}", ScalePrecision));
            }
               
            // The brush follows the sign of the Change extra value at that timestamp. A missing
            // timestamp, key or value gives the normal brush.
            if (dateTime != null)
            {
                // ExtraData="Change" 是指涨跌额，在历史数据中需要添加相应的值，才能显示
                if (this.Chart.ExtraData.ContainsKey("Change"))
                {
                    if (this.Chart.ExtraData["Change"].DataCollection.ContainsKey(dateTime.Value))
                    {

                        double? upDown = this.Chart.ExtraData["Change"].DataCollection[dateTime.Value].Value;
                        if (upDown != null)
                        {
                            if (upDown > 0)
                            {
                                this.ClosePriceBursh = this.ValueUpBrush;
                            }
                            else if (upDown < 0)
                            {
                                this.ClosePriceBursh = this.ValueDownBrush;
                            }
                            else
                            {
                                this.ClosePriceBursh = this.ValueNormalBrush;
                            }
                        }
                        else
                        {
                            this.ClosePriceBursh = this.ValueNormalBrush;
                        }
                    }
                    else
                    {
                        this.ClosePriceBursh = this.ValueNormalBrush;
                    }
                }
                else
                {
                    this.ClosePriceBursh = this.ValueNormalBrush;
                }
            }
            else
            {
                this.ClosePriceBursh = this.ValueNormalBrush;
            }
        }

        /// <summary>
        /// 连接行情服务器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="server"></param>
        /// <param name="sessionStatus"></param>
        private void OnConnected(object sender, ServerInfo server, SessionStatus sessionStatus)
        {
            // Every connection reloads the bars at idle priority, whichever server connected.
            this.Dispatcher.BeginInvoke(new Action(() => { this.RefreshKChartData(); }), DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// 市场服务器初始化(市场即将开启)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="server"></param>
        /// <param name="market"></param>
        private void OnMarketInitialized(object sender, ServerInfo server, MarketInfo market)
        {
            if (market != null)
            {
                // Compares the market's Mic with the part of onlyMarketCode before the first dot,
                // so X.Y is compared as X. A code without a dot is compared whole.
                string marketMic = string.IsNullOrEmpty(this.onlyMarketCode) ? string.Empty : this.onlyMarketCode.Split('.')[0];
                if (market.Mic == marketMic)
                {
                    this.Dispatcher.BeginInvoke(new Action(() => { this.RefreshKChartData(); }), DispatcherPriority.ApplicationIdle);
                }
            }
        }

        /// <summary>
        /// 远程推送报价
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="quoteEvent"></param>
        private void OnQuotePublished(object sender, QuoteSnapshot quoteEvent)
        {
            // Quotes for the current security, matched by MarketCode or by Mic, are passed to the
            // dispatcher at idle priority.
            if (quoteEvent.ProdCode == this.onlyProdCode && (quoteEvent.MarketCode == this.onlyMarketCode || quoteEvent.Mic == this.onlyMarketCode))
            {
                this.Dispatcher.BeginInvoke(new Action(() => { this.RealTimeStatusChange(quoteEvent); }), DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// 刷新Chart内容
        /// </summary>
        /// <param name="bondQuoteEvent"></param>
        void RealTimeStatusChange(QuoteSnapshot bondQuoteEvent)
        {
            if (bondQuoteEvent == null || this.Chart == null || string.IsNullOrEmpty(this.Chart.Symbol))
                return;
            // The codes are checked again because the security may have changed while this call
            // waited in the dispatcher queue.
            if (bondQuoteEvent.ProdCode != this.onlyProdCode || (bondQuoteEvent.MarketCode != this.onlyMarketCode && bondQuoteEvent.Mic != this.onlyMarketCode)) return;

            // 首先做必要的校验（休市不刷新）
            if (bondQuoteEvent.TradeStatus == TradeStatus.EndTrade || bondQuoteEvent.TradeStatus == TradeStatus.Halt) return;

            try
            {
                // The live quote writes the bar keyed by the quote's calendar date, with LastPrice
                // as the close and TotalBalance as both volume and Amount. ChangePct and Change
                // are taken from the snapshot instead of being computed as in SetKLineChart.
                DateTime changedDateTime = bondQuoteEvent.DataTime.Date;

                this.Chart.AppendOHLCValues(this.Chart.Symbol, changedDateTime,
                                              bondQuoteEvent.OpenPrice.ToDouble(),
                                              bondQuoteEvent.HighPrice.ToDouble(),
                                              bondQuoteEvent.LowPrice.ToDouble(),
                                              bondQuoteEvent.LastPrice.ToDouble());
                this.Chart.AppendVolumeValue(this.Chart.Symbol, changedDateTime, bondQuoteEvent.TotalBalance.ToDouble());
                this.Chart.AppendExtraValue("Amount", changedDateTime, bondQuoteEvent.TotalBalance.ToDouble());
                this.Chart.AppendExtraValue("ChangePct", changedDateTime, bondQuoteEvent.ChangePct.ToDouble());
                this.Chart.AppendExtraValue("Change", changedDateTime, bondQuoteEvent.Change.ToDouble());

                //创建图形
                this.Chart.Update();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "RealTimeStatusChange");
            }
        }

        #region 自选股菜单
        /// <summary>
        /// 菜单的实时状态，当前点击的图形添加自选状态判断
        /// </summary>
        private void Chart_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (string.IsNullOrEmpty(this.onlyProdCode) == true || string.IsNullOrEmpty(this.onlyMarketCode) == true)
                return;
            // Refreshing HasIndividual here keeps the first item's header current each time the
            // menu opens.
            this.HasIndividual = UserContext.IndividualManager.ExistIndividualStock(this.onlyProdCode, this.onlyMarketCode, "");
        }

        private void OnRemoveIndividualStock(string groupname, List<QuoteCode> prodcodes)
        {
            //是否自选分组--如果是则需要修改HasIndividual； 如果不是则需要修改分组下的菜单
            bool stockIsIndividual = UserContext.IndividualManager.ExistIndividualStock(this.onlyProdCode, this.onlyMarketCode, groupname);

            if (this.addToGroupMenuItem != null)
            {
                MenuItem item = this.addToGroupMenuItem.Items.Cast<MenuItem>()?.FirstOrDefault(p => p.Header.ToString() == groupname);
                if (item != null) item.IsChecked = stockIsIndividual;
            }

            if (this.removeFromGroupMenuItem != null)
            {
                MenuItem subitem = this.removeFromGroupMenuItem.Items.Cast<MenuItem>()?.FirstOrDefault(p => p.Header.ToString() == groupname);
                if (subitem != null && !stockIsIndividual)
                {
                    this.removeFromGroupMenuItem.Items.Remove(subitem);
                    this.IsIndividualGroup = this.removeFromGroupMenuItem.Items.Count > 0;
                }
                if (subitem == null && stockIsIndividual && groupname!=UserContext.IndividualManager.IndividualStockName)
                {
                    var subRemoveItem = new MenuItem();
                    subRemoveItem.Header = groupname;
                    subRemoveItem.Click += (sender, e) =>
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(this.StockCodeKey?.ProdCode, this.onlyMarketCode, subRemoveItem.Header.ToString());
                    };
                    this.removeFromGroupMenuItem.Items.Add(subRemoveItem);
                    this.IsIndividualGroup = this.removeFromGroupMenuItem.Items.Count > 0;

                }
            }
        }

        /// <summary>
        /// 刷新获取自选股设置
        /// </summary>
        /// <param name="prodcodes"></param>
        /// <param name="groupname"></param>
        private void OnAddIndividualStock(string groupname, List<QuoteCode> prodcodes)
        {
            //是否自选分组--如果是则需要修改HasIndividual； 如果不是则需要修改分组下的菜单
            bool stockIsIndividual = UserContext.IndividualManager.ExistIndividualStock(this.StockCodeKey?.ProdCode, this.onlyMarketCode, groupname);

            if (this.addToGroupMenuItem != null)
            {
                MenuItem item = this.addToGroupMenuItem.Items.Cast<MenuItem>()?.FirstOrDefault(p => p.Header.ToString() == groupname);
                if (item != null) item.IsChecked = stockIsIndividual;
            }

            if (this.removeFromGroupMenuItem != null)
            {
                MenuItem subitem = this.removeFromGroupMenuItem.Items.Cast<MenuItem>()?.FirstOrDefault(p => p.Header.ToString() == groupname);
                if (subitem != null && !stockIsIndividual)
                {
                    this.removeFromGroupMenuItem.Items.Remove(subitem);
                    this.IsIndividualGroup = this.removeFromGroupMenuItem.Items.Count > 0;
                }
                if (subitem == null && stockIsIndividual && groupname != UserContext.IndividualManager.IndividualStockName)
                {
                    var subRemoveItem = new MenuItem();
                    subRemoveItem.Header = groupname;
                    subRemoveItem.Click += (sender, e) =>
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(this.StockCodeKey?.ProdCode, this.onlyMarketCode, subRemoveItem.Header.ToString());

                    };

                    this.removeFromGroupMenuItem.Items.Add(subRemoveItem);
                    this.IsIndividualGroup = this.removeFromGroupMenuItem.Items.Count > 0;

                }
            }         
        }

        private void OnRenameIndividualGroup(string oldname, string newname)
        {
            // Only the headers change. The click lambdas read the header when clicked, so they
            // follow the new name.
            if (this.addToGroupMenuItem != null)
            {
                MenuItem item = this.addToGroupMenuItem.Items.Cast<MenuItem>()?.FirstOrDefault(p => p.Header.ToString() == oldname);
                if (item != null) { item.Header = newname; }
            }
            if (this.removeFromGroupMenuItem != null)
            {
                MenuItem item = this.removeFromGroupMenuItem.Items.Cast<MenuItem>()?.FirstOrDefault(p => p.Header.ToString() == oldname);
                if (item != null) { item.Header = newname; }
            }

        }

        private void OnRemoveIndividualGroup(string name)
        {
            // Removes the group's items from both submenus. The visibility flag is recomputed only
            // when the remove submenu changes.
            if (this.addToGroupMenuItem != null)
            {
                MenuItem item = this.addToGroupMenuItem.Items.Cast<MenuItem>()?.FirstOrDefault(p => p.Header.ToString() == name);
                if (item != null) this.addToGroupMenuItem.Items.Remove(item);
            }
            if (this.removeFromGroupMenuItem != null)
            {
                MenuItem item = this.removeFromGroupMenuItem.Items.Cast<MenuItem>()?.FirstOrDefault(p => p.Header.ToString() == name);
                if (item != null) { this.removeFromGroupMenuItem.Items.Remove(item); this.IsIndividualGroup = this.removeFromGroupMenuItem.Items.Count > 0; }

            }
        }

        private void OnAddIndividualGroup(string name)
        {
            //是否自选分组--如果是则需要修改HasIndividual； 如果不是则需要修改分组下的菜单
            bool stockIsIndividual = UserContext.IndividualManager.ExistIndividualStock(this.StockCodeKey?.ProdCode, this.onlyMarketCode, name);

            if (this.addToGroupMenuItem != null)
            {
                MenuItem item = this.addToGroupMenuItem.Items.Cast<MenuItem>()?.FirstOrDefault(p => p.Header.ToString() == name);
                if (item == null)
                {
                    var addItem = new MenuItem();
                    addItem.Header = name;
                    addItem.IsCheckable = true;
                    // Unlike the items built in SetSeriesContextMenu, this item is checkable and
                    // re-reads membership right after adding.
                    addItem.Click += (sender, e) =>
                    {
                        if (!string.IsNullOrEmpty(this.StockCodeKey?.ProdCode) && !string.IsNullOrEmpty(this.onlyMarketCode))
                        {
                            UserContext.IndividualManager.AddIndividualStock(this.StockCodeKey?.ProdCode, this.onlyMarketCode, addItem.Header.ToString());
                            addItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(this.StockCodeKey?.ProdCode, this.onlyMarketCode, addItem.Header.ToString());

                        }
                    };
                    addItem.IsChecked = stockIsIndividual;
                    this.addToGroupMenuItem.Items.Add(addItem);
                }
                else
                {
                    item.IsChecked = stockIsIndividual;
                }
            }
            if (this.removeFromGroupMenuItem != null)
            {
                MenuItem subitem = this.removeFromGroupMenuItem.Items.Cast<MenuItem>()?.FirstOrDefault(p => p.Header.ToString() == name);
                if (subitem == null && stockIsIndividual)
                {
                    var addItem = new MenuItem();
                    addItem.Header = name;
                    addItem.Click += (sender, e) =>
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(this.StockCodeKey?.ProdCode, this.onlyMarketCode, addItem.Header.ToString());
                    };
                    this.removeFromGroupMenuItem.Items.Add(addItem);
                    this.IsIndividualGroup = this.removeFromGroupMenuItem.Items.Count > 0;
                }
            }          
        }

        private void QuaberixQuoteBondKlineChart_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F8)
            {
                // F8 steps through ChartTypeCollection: Day, Week, Month, Year, then back to Day.
                // Year is at index 3, the last, so it wraps around. A minute type is not in the
                // list (index -1) and also goes to Day. Each step reloads the bars.
                int index = this.ChartTypeCollection.IndexOf(this.ChartType);
                if (index < 0 || index >= this.ChartTypeCollection.Count - 1)
                {
                    this.ChartType = StockChartType.Day;
                }
                else
                {
                    this.ChartType = this.ChartTypeCollection[index + 1];
                }

                this.RefreshKChartData();
            }
        }

        #region create context menu
        /// <summary>
        /// create menu item
        /// </summary>
        /// <param name="itemCaption"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        private MenuItem NewMenuItem(string itemCaption, object tag = null)
        {
            // Tag carries the owning object, which PeriodMenuItem_Click checks.
            MenuItem newMenu = new MenuItem()
            {
                Header = itemCaption,
                Tag = tag
            };

            return newMenu;
        }

        /// <summary>
        /// 删除默认样式的那条边线
        /// </summary>
        /// <param name="itemCaption"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        private MenuItem NewMenuItem1(string itemCaption, object tag = null)
        {
            // Same as NewMenuItem except that the validation error template is cleared.
            MenuItem newMenu = this.NewMenuItem(itemCaption, tag);
            Validation.SetErrorTemplate(newMenu, null);
            return newMenu;
        }
        #endregion

        private void Add_Individual(object sender, RoutedEventArgs e)
        {
            // Toggles membership using the same group argument as the HasIndividual check, so the
            // action matches the header shown. Nothing happens while no security is set.
            if (!string.IsNullOrEmpty(this.onlyProdCode) && !string.IsNullOrEmpty(this.onlyMarketCode))
            {
                if (!HasIndividual)
                {
                    UserContext.IndividualManager.AddIndividualStock(this.onlyProdCode, this.onlyMarketCode, "");
                }
                else
                {
                    UserContext.IndividualManager.RemoveIndividualStock(this.onlyProdCode, this.onlyMarketCode, "");
                }
            }
        }

        /// <summary> 添加到自选分组的菜单 </summary>
        internal MenuItem addToGroupMenuItem;

        /// <summary> 删除分组的菜单 </summary>
        internal MenuItem removeFromGroupMenuItem;

        private void CreateIndividualGroup_Click(object sender, RoutedEventArgs e)
        {
            // Shows the modal dialog owned by this control's window. On success, and only if a
            // security is set, the current security is added to the group whose name the dialog
            // returns.
            AddIndividualGroup dialog = new AddIndividualGroup();
            dialog.Owner = Window.GetWindow(this);
            dialog.ShowDialog();
            if (dialog.IsSuccess)
            {
                if (!string.IsNullOrEmpty(this.onlyProdCode) && !string.IsNullOrEmpty(this.onlyMarketCode))
                {
                    UserContext.IndividualManager.AddIndividualStock(this.onlyProdCode, this.onlyMarketCode, dialog.InputName);
                }
            }
        }

        #endregion

    }
}
