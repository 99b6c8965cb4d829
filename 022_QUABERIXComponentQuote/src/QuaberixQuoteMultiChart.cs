/*
 * Hosts an intraday trend chart and a K-line chart taken from the control template, and shows one
 * of them at a time depending on ChartType. Changes to StockCodeKey, GroupStockCodeKey or
 * ChartType, and calls to SetStock, all end in SetChart. SetChart does nothing until
 * OnApplyTemplate has found both parts and set _isInitcomponent. It refreshes the watch-list flag
 * and, in single-code mode, loads a quote snapshot for the product name, then hands the code to
 * SetTrendChart or SetKlineChart. While IsPageKeyUp is false it only updates the price fields and
 * records that a redraw is owed, which the IsPageKeyUp callback replays later; watch-list add and
 * remove events from UserContext keep IsIndividualStock current until Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using HSUCF.Log;

using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Core;

using ModulusFE;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 多图组件
    /// </summary>
    [TemplatePart(Name = "PART_TrendChart", Type = typeof(QuaberixQuoteTrendChart))]
    [TemplatePart(Name = "PART_KlineChart", Type = typeof(QuaberixQuoteKLineChart))]
    public partial class QuaberixQuoteMultiChart : ComponentBase, ISupportPersist, IDisposable
    {
        #region fields

        /// <summary>
        /// Set only by OnApplyTemplate once both chart parts are found. Until then SetChart returns
        /// at once, so property changes made before the template is applied take effect through the
        /// SetChart call at the end of OnApplyTemplate.
        /// </summary>
        private bool _isInitcomponent = false; //是否初始化过
        /// <summary>
        /// Selects SetChart's mode. It is true after GroupStockCodeKey changes, so the K-line chart
        /// is fed the whole code list and no snapshot is loaded. It is false after StockCodeKey
        /// changes or SetStock, for a single code.
        /// </summary>
        private bool _isKlineOrAnyUpdate = false; //是否是组合K线或者相关更新
        /// <summary>
        /// Set when SetChart ran while IsPageKeyUp was false and so only touched the price fields;
        /// the IsPageKeyUp callback clears it and runs SetChart again.
        /// </summary>
        private bool isPageDeactivated = false; //页面键按下时未刷新图表
        /// <summary>
        /// Backing delegates for the explicit events further down. The forwarding handlers attached
        /// in OnApplyTemplate read these fields each time a child event fires, so subscribers added
        /// before or after the template is applied are both reached.
        /// </summary>
        private EventHandler<RequireMoreDataEventArgs> _requireMoreData;
        private SelectionChangedEventHandler _indicatorSelectionChanged;
        private EventHandler _trendChartInitContextMenu;
        private EventHandler _klineChartInitContextMenu;
        #endregion

        #region properties

        /// <summary>
        /// TrendChart and KlineChart are assigned in OnApplyTemplate from PART_TrendChart and
        /// PART_KlineChart and are null before then. Reload and the Chart getter dereference them
        /// directly, so they expect the template to have been applied.
        /// </summary>
        public QuaberixQuoteTrendChart TrendChart { get; private set; }

        public QuaberixQuoteKLineChart KlineChart { get; private set; }
        #endregion

        #region 弹出所属板块窗口事件
        /// <summary>
        /// 空值或者默认显示字符串,默认为 -
        /// </summary>
        [Description("空值或者默认显示字符串,默认为 -")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }
        /// <summary>
        /// 所属模块单击事件
        /// </summary>
        [Description("所属模块单击事件")]
        public event QuaberixQuoteStockBlockWindowEventHandler QuaberixQuoteStockBlockWindowClicked
        {
            add { AddHandler(QuaberixQuoteStockBlockWindowClickedEvent, value); }
            remove { RemoveHandler(QuaberixQuoteStockBlockWindowClickedEvent, value); }
        }
        /// <summary>
        /// Bubbling routed event; the add and remove accessors above go through AddHandler and
        /// RemoveHandler, so handlers can also be attached on an ancestor element.
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteStockBlockWindowClickedEvent = EventManager.RegisterRoutedEvent("QuaberixQuoteStockBlockWindowClickedEvent", RoutingStrategy.Bubble, typeof(QuaberixQuoteStockBlockWindowEventHandler), typeof(QuaberixQuoteMultiChart));
        /// <summary>
        /// 空值或者默认显示字符串,默认为 -
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty = DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteMultiChart), new PropertyMetadata("-"));
        /// <summary>
        /// 股票代码
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register("StockCodeKey", typeof(QuoteCode),
            typeof(QuaberixQuoteMultiChart), new PropertyMetadata(null, OnStockCodeKeyChanged));
        /// <summary>
        /// 股票代码
        /// </summary>
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }
        /// <summary>
        /// 是否是自选股
        /// </summary>
        public static readonly DependencyProperty IsIndividualStockProperty = DependencyProperty.Register("IsIndividualStock", typeof(bool),
            typeof(QuaberixQuoteMultiChart), new PropertyMetadata(false));
        /// <summary>
        /// 是否是自选股
        /// </summary>
        public bool IsIndividualStock
        {
            get { return (bool)GetValue(IsIndividualStockProperty); }
            set { SetValue(IsIndividualStockProperty, value); }
        }
        /// <summary>
        /// 股票代码组
        /// </summary>
        public static readonly DependencyProperty GroupStockCodeKeyProperty = DependencyProperty.Register("GroupStockCodeKey", typeof(List<QuoteCode>),
            typeof(QuaberixQuoteMultiChart), new PropertyMetadata(null, OnStockGroupCodeKeyChanged));
        /// <summary>
        /// 股票代码组
        /// </summary>
        public List<QuoteCode> GroupStockCodeKey
        {
            get { return (List<QuoteCode>)GetValue(GroupStockCodeKeyProperty); }
            set { SetValue(GroupStockCodeKeyProperty, value); }
        }
        /// <summary>
        /// 产品名称
        /// </summary>
        public static DependencyProperty ProdNameProperty = DependencyProperty.Register("ProdName", typeof(string), typeof(QuaberixQuoteMultiChart), new PropertyMetadata(string.Empty));
        public string ProdName
        {
            get { return (string)GetValue(ProdNameProperty); }
            set { SetValue(ProdNameProperty, value); }
        }
        /// <summary>
        /// 价格
        /// </summary>
        public static readonly DependencyProperty PriceProperty = DependencyProperty.Register("Price", typeof(string),
            typeof(QuaberixQuoteMultiChart), new PropertyMetadata(string.Empty));
        /// <summary>
        /// 价格
        /// </summary>
        public string Price
        {
            get { return (string)GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }
        /// <summary>
        /// 涨跌幅
        /// </summary>
        public static readonly DependencyProperty ChangePctProperty = DependencyProperty.Register("ChangePct", typeof(string), typeof(QuaberixQuoteMultiChart), new PropertyMetadata(string.Empty));
        /// <summary>
        /// 涨跌幅
        /// </summary>
        public string ChangePct
        {
            get { return (string)GetValue(ChangePctProperty); }
            set { SetValue(ChangePctProperty, value); }
        }
        /// <summary>
        /// 涨跌
        /// </summary>
        public static readonly DependencyProperty ChangeProperty = DependencyProperty.Register("Change", typeof(string), typeof(QuaberixQuoteMultiChart), new PropertyMetadata(string.Empty));
        /// <summary>
        /// 涨跌
        /// </summary>
        public string Change
        {
            get { return (string)GetValue(ChangeProperty); }
            set { SetValue(ChangeProperty, value); }
        }
        /// <summary>
        /// Written from the Change text by the panel-update handlers in OnApplyTemplate through
        /// GetRiseDirection; Normal is also the registered default.
        /// </summary>
        public static readonly DependencyProperty RiseDirectionProperty = DependencyProperty.Register("RiseDirection", typeof(RiseDirection), typeof(QuaberixQuoteMultiChart), new PropertyMetadata(RiseDirection.Normal));
        /// <summary>
        /// 上涨或者下跌方向
        /// </summary>
        public RiseDirection RiseDirection
        {
            get { return (RiseDirection)GetValue(RiseDirectionProperty); }
            set { SetValue(RiseDirectionProperty, value); }
        }
        /// <summary>
        /// 页面键 按下或者抬起
        /// </summary>
        public static readonly DependencyProperty IsPageKeyUpProperty = DependencyProperty.Register("IsPageKeyUp", typeof(bool), typeof(QuaberixQuoteMultiChart), new PropertyMetadata(true, IsPageKeyUpChanged));
        /// <summary>
        /// 是否是抬起
        /// </summary>
        public bool IsPageKeyUp
        {
            get { return (bool)GetValue(IsPageKeyUpProperty); }
            set { SetValue(IsPageKeyUpProperty, value); }
        }
        /// <summary>
        /// 页面键按下抬起 变化事件
        /// </summary>
        private static void IsPageKeyUpChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Runs on every change of IsPageKeyUp but acts only when a redraw is owed. SetChart
            // records that only while the key is down, so in practice this acts on the release.
            // The redraw is queued at ApplicationIdle, so it runs after pending input and
            // rendering rather than inside the property change.
            var klineChart = d as QuaberixQuoteMultiChart;
            if (klineChart == null || !klineChart.isPageDeactivated)
                return;
            klineChart.isPageDeactivated = false;
            klineChart.Dispatcher.BeginInvoke(new Action(() => klineChart.SetChart()), DispatcherPriority.ApplicationIdle);
        }

        #endregion

        #region ChartInitComplete

        /// <summary>
        /// Chart 初始化完成事件
        /// </summary>
        public event EventHandler ChartInitComplete;

        #endregion

        #region 新增 Properties

        /// <summary>
        /// SingleDay and MultiDay select the trend chart; any other value selects the K-line chart
        /// and is passed on to it. Every change runs SetChart.
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty = DependencyProperty.Register("ChartType", typeof(StockChartType),
            typeof(QuaberixQuoteMultiChart), new PropertyMetadata(StockChartType.SingleDay, OnChartTypePropertyChanged));
        public StockChartType ChartType
        {
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }
        public static readonly DependencyProperty ChartTypeCollectionProperty = DependencyProperty.Register("ChartTypeCollection", typeof(ObservableCollection<StockChartType>),
           typeof(QuaberixQuoteMultiChart));

        public ObservableCollection<StockChartType> ChartTypeCollection
        {
            get { return (ObservableCollection<StockChartType>)GetValue(ChartTypeCollectionProperty); }
            set { SetValue(ChartTypeCollectionProperty, value); }
        }
        /// <summary>
        /// Is current price line visible
        /// </summary>
        public static readonly DependencyProperty ShowCurrentPriceLineProperty = DependencyProperty.Register("ShowCurrentPriceLine",
            typeof(bool), typeof(QuaberixQuoteMultiChart), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Copied to the trend chart once in OnApplyTemplate; there is no change callback, so later
        /// changes are not forwarded.
        /// </summary>
        public bool ShowCurrentPriceLine
        {
            get { return (bool)GetValue(ShowCurrentPriceLineProperty); }
            set { SetValue(ShowCurrentPriceLineProperty, value); }
        }
        /// <summary>
        /// Is the trend indicator panel visible
        /// </summary>
        public static readonly DependencyProperty ShowTrendIndicatorProperty =
            DependencyProperty.Register("ShowTrendIndicator",
                                        typeof(bool),
                                        typeof(QuaberixQuoteMultiChart),
                                        new PropertyMetadata(false, ShowTrendIndicatorPropertyChanged));
        /// <summary>
        /// Forwards the new value straight to the trend chart. Before the template is applied
        /// TrendChart is null and the change is skipped here, but OnApplyTemplate copies the
        /// current value at that point.
        /// </summary>
        private static void ShowTrendIndicatorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = d as QuaberixQuoteMultiChart;
            if (chart == null || chart.TrendChart == null) { return; }
            chart.TrendChart.IsIndicatorsVisible = chart.ShowTrendIndicator;
        }
        public bool ShowTrendIndicator
        {
            get { return (bool)GetValue(ShowTrendIndicatorProperty); }
            set { SetValue(ShowTrendIndicatorProperty, value); }
        }
        /// <summary>
        /// Copied to both children in OnApplyTemplate, and read again on each SetTrendChart or
        /// SetKlineChart call to decide whether the shown chart takes keyboard focus.
        /// </summary>
        public static readonly DependencyProperty IsDefaultFocusedProperty = DependencyProperty.Register("IsDefaultFocused",
            typeof(bool), typeof(QuaberixQuoteMultiChart), new PropertyMetadata(false));
        public bool IsDefaultFocused
        {
            get { return (bool)GetValue(IsDefaultFocusedProperty); }
            set { SetValue(IsDefaultFocusedProperty, value); }
        }

        #endregion
        public QuaberixQuoteMultiChart()
        {
            // The collection property is registered without a default, so each instance gets its
            // own collection here; it is cleared in Dispose. The watch-list subscriptions made
            // here stay until Dispose removes them.
            ChartTypeCollection = new ObservableCollection<StockChartType>();
            IsVisibleChanged += OnIsVisibleChanged;
            UserContext.IndividualManager.OnAddIndividualStock += OnAddIndividualStockChanged;
            UserContext.IndividualManager.OnRemoveIndividualStock += OnRemoveIndividualStockChanged;
        }
        void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
        static QuaberixQuoteMultiChart()
        {
            // Points the default style key at this type so the theme style supplying
            // PART_TrendChart and PART_KlineChart is applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteMultiChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteMultiChart)));
        }

        /// <summary>
        /// 移除自选股变化
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="codes"></param>
        private void OnRemoveIndividualStockChanged(string groupName, List<QuoteCode> codes)
        {
            // Only removals from the group named by IndividualStockName count. A code matches when
            // both ProdCode and MarketCode equal those of the current StockCodeKey; with no
            // current code there is nothing to compare.
            if (StockCodeKey == null)
                return;

            if (groupName == UserContext.IndividualManager.IndividualStockName && codes.Exists((code) => code.ProdCode == this.StockCodeKey.ProdCode && code.MarketCode == this.StockCodeKey.MarketCode))
            {
                this.IsIndividualStock = false;
            }
        }
        /// <summary>
        /// 增加自选股变化
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="codes"></param>
        private void OnAddIndividualStockChanged(string groupName, List<QuoteCode> codes)
        {
            // Mirrors the removal handler: the same group name and the same ProdCode plus
            // MarketCode match decide, but here IsIndividualStock is set to true.
            if (StockCodeKey == null)
                return;

            if (groupName == UserContext.IndividualManager.IndividualStockName && codes.Exists((code) => code.ProdCode == this.StockCodeKey.ProdCode && code.MarketCode == this.StockCodeKey.MarketCode))
            {
                this.IsIndividualStock = true;
            }
        }

        /// <summary>
        /// A group change, including one to null or to an empty list, switches SetChart to group
        /// mode. SetChart then still needs either a non-empty list or a StockCodeKey to go on.
        /// </summary>
        private static void OnStockGroupCodeKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as QuaberixQuoteMultiChart;
            if (obj == null)
                return;
            obj._isKlineOrAnyUpdate = true;
            obj.SetChart();
        }

        /// <summary>
        /// 股票代码更改事件
        /// </summary>
        private static void OnStockCodeKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A change to null fails the type check and returns, so clearing StockCodeKey leaves
            // the current chart as it is. Any real code switches back to single-code mode, even if
            // GroupStockCodeKey still holds codes.
            var obj = d as QuaberixQuoteMultiChart;
            if (obj == null)
                return;
            if (!(e.NewValue is QuoteCode))
                return;
            obj._isKlineOrAnyUpdate = false;
            // update stock code;
            obj.SetChart();
        }

        /// <summary>
        /// Keeps the current mode flag, so a group view stays in group mode when only the chart
        /// type changes.
        /// </summary>
        private static void OnChartTypePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as QuaberixQuoteMultiChart;
            if (obj == null)
                return;
            obj.SetChart();
        }

        /// <summary>
        /// Returns early when ProdCode, MarketCode and chart type all match the current ones, so a
        /// different QuoteCode object naming the same product does not reload; quoteCode itself
        /// must not be null. Otherwise it forces single-code mode. Each assignment that really
        /// changes a dependency property runs that property's callback, which calls SetChart too,
        /// before the final SetChart call here.
        /// </summary>
        [SuppressMessage("ReSharper", "RedundantCheckBeforeAssignment")]
        public void SetStock(QuoteCode quoteCode, StockChartType chartType)
        {
            if (this.StockCodeKey != null && quoteCode.ProdCode == this.StockCodeKey.ProdCode && quoteCode.MarketCode == this.StockCodeKey.MarketCode
                && ChartType == chartType)
                return;

            _isKlineOrAnyUpdate = false;
            if (StockCodeKey != quoteCode)
                StockCodeKey = quoteCode;
            if (ChartType != chartType)
                ChartType = chartType;
            SetChart();
        }
        /// <summary>
        /// 返回相关的图表对象
        /// </summary>
        public StockChartX Chart
        {
            get
            {
                // SingleDay and MultiDay map to TrendChart.Chart, and every other value, listed or
                // not, maps to KlineChart.Chart, matching the split SetChart uses; for example,
                // Minute5 and Week both give the K-line chart.
                switch (ChartType)
                {
                    case StockChartType.SingleDay:
                    case StockChartType.MultiDay:
                        return TrendChart.Chart;
                    case StockChartType.Day:
                    case StockChartType.Week:
                    case StockChartType.Month:
                    case StockChartType.Minute1:
                    case StockChartType.Minute3:
                    case StockChartType.Minute5:
                    case StockChartType.Minute10:
                    case StockChartType.Minute15:
                    case StockChartType.Minute30:
                    case StockChartType.Minute60:
                    case StockChartType.Minute120:
                    case StockChartType.Minute240:
                        return KlineChart.Chart;
                    default:
                        return KlineChart.Chart;
                }
            }
        }
        /// <summary>
        /// Toggle time series visibility
        /// </summary>
        public void ToggleSeriesVisibility()
        {
            // hide MA if current chart is Kline
            try
            {
                // Acts on whichever child is visible. For the K-line chart SetMAVisibillity is
                // called; for the trend chart ShowWavgSeries is flipped and then applied.
                // Exceptions, including those from a template that has not been applied, are
                // logged under this type's name instead of propagating.
                if (KlineChart.Visibility == Visibility.Visible)
                    KlineChart.SetMAVisibillity();

                if (TrendChart.Visibility == Visibility.Visible)
                {
                    TrendChart.ShowWavgSeries = !TrendChart.ShowWavgSeries;
                    TrendChart.ToggleWavgSeriesVisibility();
                }
            }
            catch (Exception ex)
            {
                string categoryName = this.GetType().ToString();
                string info = String.Format(@"QuaberixQuoteMultiChart_OperationFail:{0}.", ex.Message);
                QuoteAdapterLogger.Logger.LogError(info, categoryName);
            }
        }

        /// <summary>
        /// Close history trend chart
        /// </summary>
        public void CloseHistoryTrend()
        {
            // SetChart calls this before every redraw made while the page key is up.
            if (KlineChart != null)
                KlineChart.CloseHistoryTrendChart();
        }

        public void CloseStatistic()
        {
            // Calls CloseStatistic on the child components, while SetChart calls HideStatistic on
            // their inner Chart objects.
            KlineChart?.CloseStatistic();
            TrendChart?.CloseStatistic();
        }

        #region Title Margin
        /// <summary>
        /// 标题边距
        /// </summary>
        public static readonly DependencyProperty TitleMarginProperty =
            DependencyProperty.Register("TitleMargin",
                                        typeof(Thickness),
                                        typeof(QuaberixQuoteMultiChart),
                                        new FrameworkPropertyMetadata(new Thickness(0), null));

        /// <summary>
        /// 标题边距
        /// </summary>
        public Thickness TitleMargin
        {
            // Read only when the trend chart raises ChartInitComplete, where it is passed to
            // SetPanelTitleMargin; the registration has no change callback.
            get { return (Thickness)GetValue(TitleMarginProperty); }
            set { SetValue(TitleMarginProperty, value); }
        }
        #endregion

        #region Reload

        /// <summary>
        /// Reload chart
        /// </summary>
        public void Reload()
        {
            // Reloads whichever child is visible. Once SetChart has run, one is Visible and the
            // other Hidden, so only one reloads.
            if (TrendChart.Visibility == Visibility.Visible)
            {
                TrendChart.ReloadChart(false);
            }
            if (KlineChart.Visibility == Visibility.Visible)
            {
                KlineChart.ReloadChart(false);
            }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Central redraw step. It is async void, so callers do not wait for it, and another call
        /// can start while one is still awaiting its snapshot. It returns without work until the
        /// template is applied, in design mode, or when there is neither a group list nor a single
        /// code. Exceptions are logged at DEBUG and swallowed, since one escaping an async void
        /// method would be raised on the dispatcher.
        /// </summary>
        async void SetChart()
        {
            try
            {
                if (!_isInitcomponent || DesignerProperties.GetIsInDesignMode(this))
                    return;
                if (GroupStockCodeKey == null || GroupStockCodeKey.Count == 0)
                {
                    if (StockCodeKey == null)
                        return;
                }

                // Recomputed on every redraw from the watch-list manager; in group mode with no
                // single code it becomes false.
                IsIndividualStock = StockCodeKey != null && UserContext.IndividualManager.ExistIndividualStock(StockCodeKey.ProdCode, StockCodeKey.MarketCode, "");

                QuoteSnapshot snap = null;
                //异步获取当前行情快照
                if (!_isKlineOrAnyUpdate)
                {
                    // Tries the cache first and falls back to the synchronous GetSnapshot on a
                    // thread-pool thread only when the cache has nothing. The codes are copied to
                    // locals first because a dependency property cannot be read off the UI thread.
                    // The await then resumes on the dispatcher, so ProdName below is set on the UI
                    // thread.
                    snap = QuaberixContext.QuoteAdapter.GetSnapshotByCache(StockCodeKey.ProdCode, StockCodeKey.MarketCode);
                    if (snap == null)
                    {
                        string _ProdCode = StockCodeKey.ProdCode;
                        string _MarketCode = StockCodeKey.MarketCode;
                        snap = await Task.Run(() =>
                        {
                            return QuaberixContext.QuoteAdapter.GetSnapshot(_ProdCode, _MarketCode);
                        });
                    }
                    // A failed lookup clears ProdName rather than leaving the previous product's
                    // name. In group mode this whole block is skipped and ProdName keeps its old
                    // value.
                    if (snap != null)
                    {
                        ProdName = snap.Name;
                    }
                    else
                    {
                        ProdName = string.Empty;
                    }
                }
                // With the page key up the chart is redrawn, and open history-trend and statistic
                // views are closed first. For example, ChartType Week falls to the default branch,
                // which hides the trend chart, shows the K-line chart and loads it. Hidden keeps
                // each part's layout space, unlike Collapsed.
                if (IsPageKeyUp)
                {
                    CloseHistoryTrend();
                    TrendChart?.Chart?.HideStatistic();
                    KlineChart?.Chart?.HideStatistic();
                    switch (ChartType)
                    {
                        case StockChartType.SingleDay:
                        case StockChartType.MultiDay:
                            TrendChart.Visibility = Visibility.Visible;
                            KlineChart.Visibility = Visibility.Hidden;
                            SetTrendChart();
                            break;
                        default:
                            TrendChart.Visibility = Visibility.Hidden;
                            KlineChart.Visibility = Visibility.Visible;
                            SetKlineChart();
                            break;
                    }
                }
                else
                {
                    // While the page key is held, only the header fields change. Price gets the
                    // snapshot's ChangeBasePrice, or null when no snapshot was loaded, as in group
                    // mode. The change fields are emptied, and the flag makes the IsPageKeyUp
                    // callback redraw on release.
                    await Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Price = snap?.ChangeBasePrice.ToString();
                        Change = string.Empty;
                        ChangePct = string.Empty;
                    }), DispatcherPriority.Send);
                    isPageDeactivated = true;
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteMultiChart", HSLogLevel.DEBUG);
            }
        }

        /// <summary>
        /// Clears the K-line chart first when the attached ClearChartInChangeStockCode is set on
        /// this control. It then loads either the whole group or the single code with the name
        /// SetChart found, copies three attached display settings from this control to the child,
        /// and focuses the chart if IsDefaultFocused is set.
        /// </summary>
        private void SetKlineChart()
        {
            if (StockChartProperties.GetClearChartInChangeStockCode(this))
            {
                KlineChart.ClearChart(true);
            }

            KlineChart?.Chart?.HideStatistic();

            if (_isKlineOrAnyUpdate)
            {
                KlineChart.SetChartByGroup(GroupStockCodeKey, ChartType);
            }
            else if (StockCodeKey != null)
            {
                KlineChart.SetChart(StockCodeKey.ProdCode, ProdName, StockCodeKey.MarketCode, ChartType);
            }

            // Copied after loading the data, whereas SetTrendChart copies them before. Both read
            // the values from this control each time, so changes to them apply on the next redraw.
            StockChartProperties.SetIsChangedDownAndUpStyle(KlineChart, StockChartProperties.GetIsChangedDownAndUpStyle(this));
            StockChartProperties.SetYAxisLabeltexHeightMultiples(KlineChart, StockChartProperties.GetYAxisLabeltexHeightMultiples(this));
            StockChartProperties.SetSmallScreenMode(KlineChart, StockChartProperties.GetSmallScreenMode(this));

            if (IsDefaultFocused)
                KlineChart.Focus();
        }

        /// <summary>
        /// Always loads StockCodeKey, so the trend chart shows a single code even in group mode;
        /// the attached settings are copied before SetChart is called.
        /// </summary>
        private void SetTrendChart()
        {
            if (StockChartProperties.GetClearChartInChangeStockCode(this))
            {
                TrendChart.ClearChart();
            }

            // YAxisWidth is copied when the inner chart does not exist yet or its width differs
            // from this control's attached value. For example, a host value of 60 against a chart
            // width of 48 copies it, while 60 against 60 skips it.
            if (TrendChart.Chart == null || (TrendChart.Chart !=null && TrendChart.Chart.YAxisWidth != StockChartProperties.GetYAxisWidth(this)))
            {
                StockChartProperties.SetYAxisWidth(TrendChart, StockChartProperties.GetYAxisWidth(this));
            }
            StockChartProperties.SetIsChangedDownAndUpStyle(TrendChart, StockChartProperties.GetIsChangedDownAndUpStyle(this));
            StockChartProperties.SetYAxisLabeltexHeightMultiples(TrendChart, StockChartProperties.GetYAxisLabeltexHeightMultiples(this));
            StockChartProperties.SetSmallScreenMode(TrendChart, StockChartProperties.GetSmallScreenMode(this));

            TrendChart.SetChart(StockCodeKey.ProdCode, ProdName, StockCodeKey.MarketCode, ChartType);

            if (IsDefaultFocused)
                TrendChart.Focus();

        }

        #endregion

        #region Events

        /// <summary>
        /// More data required in Kline chart
        /// </summary>
        public event EventHandler<RequireMoreDataEventArgs> RequireMoreData
        {
            // Raised when the K-line chart asks for more data, with its sender and arguments
            // passed through unchanged.
            add { _requireMoreData += value; }
            remove { _requireMoreData -= value; }
        }

        /// <summary>
        /// Indicator selection changed
        /// </summary>
        public event SelectionChangedEventHandler IndicatorSelectionChanged
        {
            // Raised for indicator selection changes of either child; the sender tells them apart.
            add { _indicatorSelectionChanged += value; }
            remove { _indicatorSelectionChanged -= value; }
        }

        /// <summary>
        /// 信息面板更新事件
        /// </summary>
        public Action<InfoPanelItem, InfoPanelItem, InfoPanelItem> InfoPanelUpdated;

        /// <summary>
        /// Fired when trend chart is to init its context menu
        /// </summary>
        public event EventHandler TrendChartInitContextMenu
        {
            // Only the trend chart's context-menu event reaches these subscribers.
            add { _trendChartInitContextMenu += value; }
            remove { _trendChartInitContextMenu -= value; }
        }

        /// <summary>
        /// Fired when Kline chart is to init its context menu
        /// </summary>
        public event EventHandler KlineChartInitContextMenu
        {
            // Only the K-line chart's context-menu event reaches these subscribers.
            add { _klineChartInitContextMenu += value; }
            remove { _klineChartInitContextMenu -= value; }
        }

        #endregion
    }
}
