/*
 * Shows the daily spread between two products in two linked StockChartX charts. The upper chart
 * draws a line-area series of spread values that SpreadsCalculateManager computes, and the lower
 * chart overlays the two legs' prices. SetChart takes the long and short snapshots from the
 * manager, moves quote subscriptions to them and starts QmtsRequireMoreData. That method fetches
 * daily K-lines for both legs, passes them to the manager and rebuilds both charts. Live quotes
 * update the cached K-lines and feed the manager, whose published values are appended to both
 * charts. Zoom, scroll and crosshair changes on either chart are copied to the other, and a
 * CancellationTokenSource replaced on each load makes earlier async loads drop their results.
 */
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Quote.Model;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    // The series type, not the framework's global Standard namespace.
    using Standard = ModulusFE.Standard;

    /// <summary>
    /// 价差日线图
    /// </summary>
    [TemplatePart(Name = "PART_PriceChart", Type = typeof(StockChartX))]
    [TemplatePart(Name = "PART_SpreadsChart", Type = typeof(StockChartX))]
    public class QuaberixQuoteSpreadsDayChart : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region

        /// <summary>
        /// Registers the manager that computes the spreads. Its change callback moves this
        /// control's handlers from the old manager to the new one, so data events always come from
        /// the manager that is currently set. The default is null.
        /// </summary>
        public static readonly DependencyProperty SpreadsCalculateManagerProperty =
                DependencyProperty.Register("SpreadsCalculateManager", typeof(SpreadsCalculateManager),
                typeof(QuaberixQuoteSpreadsDayChart), new PropertyMetadata(null, CalculateMangerPropertyChangedCallback));

        /// <summary>
        /// Many methods, including SettingChartLegend, the series builders, PublishData and the
        /// load methods, read this property without a null check. It must be set before SetChart,
        /// ReloadSpreadsAsync or any K-line load runs.
        /// </summary>
        public SpreadsCalculateManager SpreadsCalculateManager
        {
            get { return (SpreadsCalculateManager)GetValue(SpreadsCalculateManagerProperty); }
            set { SetValue(SpreadsCalculateManagerProperty, value); }
        }

        /// <summary>
        /// Registered with a default of Visible. No code in this class reads or writes it, so it
        /// matters only to whatever binds to it.
        /// </summary>
        public static readonly DependencyProperty PriceStockVisibilityProperty =
        DependencyProperty.Register("PriceStockVisibility", typeof(Visibility), typeof(QuaberixQuoteSpreadsDayChart), new FrameworkPropertyMetadata(Visibility.Visible));

        public Visibility PriceStockVisibility
        {
            get { return (Visibility)GetValue(PriceStockVisibilityProperty); }
            set { SetValue(PriceStockVisibilityProperty, value); }
        }

        /// <summary>
        /// 分析类型
        /// </summary>
        public AnalysisType AnalysisType { get; set; }

        #endregion

        #region VaribleDeclare

        /// <summary>
        /// K线图
        /// </summary>
        private StockChartX _klineStockChart;

        /// <summary>
        /// 指标图
        /// </summary>
        private StockChartX _ajustStockChart;

        /// <summary>
        /// 相对值系列名
        /// </summary>
        private string _spreadsSeriesName = "";

        /// <summary>
        /// 多商品系列名
        /// </summary>
        private string _stockSeriesName = "UnNameFirstProd";

        /// <summary>
        /// 空商品系列名
        /// </summary>
        private string _nullStockSeriesName = "UnNameNullProd";

        /// <summary>
        /// K线图Pane
        /// </summary>
        private ChartPanel _klinePanle;

        /// <summary>
        /// 指标图Pane
        /// </summary>
        private ChartPanel _ajustChartPanel;

        /// <summary>
        /// K线图顶部标题
        /// </summary>
        private QuaberixQuoteCustomChartTitleBar _klineTopChartTitle;

        /// <summary>
        /// 指标图顶部标题
        /// </summary>
        private QuaberixQuoteCustomChartTitleBar _ajustChartTitle;

        /// <summary>
        /// 相对值标题
        /// </summary>
        private BaseTitle _spreadsTitle;

        /// <summary>
        /// 多商品标题
        /// </summary>
        CustomChartTitleLable _firstStockTitle;

        /// <summary>
        /// 空商品标题
        /// </summary>
        CustomChartTitleLable _nullStockTitle;

        /// <summary>
        /// 相对值Serie
        /// </summary>
        LineArea _spreadsSerie;

        /// <summary>
        /// 多商品Serie
        /// </summary>
        Standard _firstStockSerie;

        /// <summary>
        /// 空商品Serie
        /// </summary>
        Standard _nullStockSerie;

        /// <summary>
        /// 多商品
        /// </summary>
        private QuoteSnapshot _firstStock;

        /// <summary>
        /// 空商品
        /// </summary>
        private QuoteSnapshot _nullStock;
        /// <summary>
        /// 取消令牌
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// 第一个商品数据
        /// </summary>
        private List<KLineInfo> _firstProdKLines;

        /// <summary>
        /// 第2个商品数据
        /// </summary>
        private List<KLineInfo> _secondProdKLines;

        /// <summary>
        /// 是否定位第一个可见记录
        /// </summary>
        private bool _needFirstVisibleRecordChangedLocation = true;

        #endregion
        /// <summary>
        /// 构造
        /// </summary>
        static QuaberixQuoteSpreadsDayChart()
        {
            // Points the default style key at this type, so the theme's template for this control
            // is applied. The named parts that OnComponentContentInitialized looks up come from
            // that template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSpreadsDayChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSpreadsDayChart)));
        }

        /// <summary>
        /// 构造
        /// </summary>
        public QuaberixQuoteSpreadsDayChart()
        {
            // Subscribes to the quote adapter's quote, market-initialized and connected events.
            // Only Dispose removes these handlers, so an instance that is never disposed stays in
            // the adapter's event lists and keeps receiving quotes.
            QuaberixContext.QuoteAdapter.OnPublished += OnPublished;

            QuaberixContext.QuoteAdapter.OnMarketInitialized += OnMarketInitialized;

            QuaberixContext.QuoteAdapter.OnConnected += OnConnected;

            // Registers with the event aggregator, which delivers ThemeChangedMessage to
            // MsgHandle.
            UcfContext.EventAggregator.Subscribe(this);
        }

        #region 事件函数

        /// <summary>
        /// 资源被加载
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // The base call runs first so the template content exists before the visual-tree
            // searches below.
            base.OnComponentContentInitialized(e);

            // Finds the two charts by part name. The upper chart holds the spread series and the
            // lower chart holds both legs. Either may be null here, but later handlers and loaders
            // use both without checking.
            _klineStockChart = VisualTreeOper.FindFirstVisualChild<StockChartX>(this, "PART_PriceChart");
            _ajustStockChart = VisualTreeOper.FindFirstVisualChild<StockChartX>(this, "PART_SpotPriceChart");

            if (_klineStockChart != null)
            {
                // Applies the shared chart style before any handler is attached, so the style
                // changes do not raise the synchronisation events below.
                SetChartStyle(_klineStockChart, true);
                #region X轴坐标
                // The handlers attached to the upper chart copy its crosshair, zoom level and
                // first visible record to the lower chart. They also mark the visible-range spread
                // data for recomputation, or request older history.
                _klineStockChart.CrossHairPositionChanged += KlineChart_CrossHairPositionChanged;

                _klineStockChart.CrossHairVisibilityChanged += KlineChart_CrossHairVisibilityChanged;

                _klineStockChart.AfterZoomLevelChanged += KlineChart_AfterZoomLevelChanged;

                _klineStockChart.FirstVisibleRecordChanged += KlineChart_FirstVisibleRecordChanged;

                _klineStockChart.KeyUp += KlineChart_KeyUp;

                _klineStockChart.CalendarMoving += KlineChart_CalendarMoving;

                _klineStockChart.CalendarMoved += KlineChart_CalendarMoved;

                // RequireMoreData is attached only to the upper chart, so loading older history
                // always starts from the upper chart's scroll position.
                _klineStockChart.RequireMoreData += KlineChart_RequireMoreData;

                _klineStockChart.SizeChanged += KlineChart_SizeChanged;

                #endregion
            }

            if (_ajustStockChart != null)
            {
                // Styles the lower chart the same way. Its handlers copy changes back to the upper
                // chart. It has no calendar or more-data handlers.
                SetChartStyle(_ajustStockChart, false);
                #region X轴坐标事件

                _ajustStockChart.CrossHairPositionChanged += SpreadsChart_CrossHairPositionChanged;

                _ajustStockChart.AfterZoomLevelChanged += SpreadsChart_AfterZoomLevelChanged;

                _ajustStockChart.FirstVisibleRecordChanged += SpreadsChart_FirstVisibleRecordChanged;

                // Both charts share one KeyUp handler, so a pending spread recomputation is
                // flushed whichever chart has keyboard focus.
                _ajustStockChart.KeyUp += KlineChart_KeyUp;

                _ajustStockChart.CrossHairVisibilityChanged += SpreadsChart_CrossHairVisibilityChanged;
                // SettingChartLegend hides the lower chart while a leg is missing. This handler
                // redraws it when it becomes visible again.
                _ajustStockChart.IsVisibleChanged += OnVisibleChanged;
                #endregion
            }

            // The top title bar gets two labels in a fixed order. Index 0 is the date/time label
            // and index 1 holds the spread title. SettingChartLegend, InitSpreadsSeries and
            // MsgHandle all rely on these positions.
            _klineTopChartTitle = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteCustomChartTitleBar>(this, "PART_PriceTopTitle");

            #region 标题
            if (_klineTopChartTitle != null)
            {
                // The spread title object is created once and kept in a field. SettingChartLegend
                // removes it from label 1 and re-adds it, rather than creating a new one each
                // time.
                _spreadsTitle = new BaseTitle() { Foreground = StockChartHelper.GetResource(QuoteResourceKeys.StockBlue) };
                CustomChartTitleLable spreadsCustomTitle = new CustomChartTitleLable() { IsForegroundChange = true };
                spreadsCustomTitle.ChartTitles.Add(_spreadsTitle);
                _klineTopChartTitle.CustomTitleLables.Add(
                    new CustomChartTitleLable() { IsDateTime = true, Foreground = StockChartHelper.GetResource(QuoteResourceKeys.StockBlue), DateFormart = "yyyy-MM-dd(ddd) HH:mm:ss" });
                _klineTopChartTitle.CustomTitleLables.Add(spreadsCustomTitle);
            }

            // The lower title bar gets the date label at index 0, then the long-leg label, then
            // the short-leg label. SettingChartLegend removes both leg labels and appends them
            // again only when both legs are present.
            _ajustChartTitle = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteCustomChartTitleBar>(this, "PART_AdjustChartTitle");
            if (_ajustChartTitle != null)
            {
                _firstStockTitle = new CustomChartTitleLable();
                // Each leg label holds exactly one BaseTitle. SettingChartLegend and MsgHandle
                // reach it through ChartTitles[0].
                _firstStockTitle.ChartTitles.Add(new BaseTitle() { Foreground = StockChartHelper.GetResource(StockChartResourceKeys.StockNormalBrush) });
                _firstStockTitle.Foreground = StockChartHelper.GetResource(StockChartResourceKeys.StockNormalBrush);

                _nullStockTitle = new CustomChartTitleLable();
                _nullStockTitle.ChartTitles.Add(new BaseTitle() { Foreground = StockChartHelper.GetResource(StockChartResourceKeys.StockDarkNormalBrush) });
                _nullStockTitle.Foreground = StockChartHelper.GetResource(StockChartResourceKeys.StockDarkNormalBrush);

                _ajustChartTitle.CustomTitleLables.Add(
                    new CustomChartTitleLable() { IsDateTime = true, Foreground = StockChartHelper.GetResource(QuoteResourceKeys.StockBlue), DateFormart = "yyyy-MM-dd(ddd) HH:mm:ss" });
                _ajustChartTitle.CustomTitleLables.Add(_firstStockTitle);
                _ajustChartTitle.CustomTitleLables.Add(_nullStockTitle);
            }
            #endregion
        }

        /// <summary>
        /// Runs on every change of IsVisible, but does work only when the chart's own Visibility is
        /// Visible. It then melts the chart and redraws it, so appends made while it was hidden
        /// become visible.
        /// </summary>
        private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This checks the Visibility property, not the event's new value. A chart hidden only
            // through an ancestor still redraws once the ancestor is shown.
            if (_ajustStockChart.Visibility != Visibility.Visible)
            {
                return;
            }
            _ajustStockChart.Melt();
            _ajustStockChart.Update();
        }

        /// <summary>
        /// 计算管理变更
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private static void CalculateMangerPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and receives the owning control as a DependencyObject. Any
            // other owner type is ignored.
            QuaberixQuoteSpreadsDayChart chart = obj as QuaberixQuoteSpreadsDayChart;
            if (chart == null)
            {
                return;
            }
            // Detaches from the previous manager first, so the spreads it publishes no longer
            // reach this chart after the switch.
            SpreadsCalculateManager oldManager = e.OldValue as SpreadsCalculateManager;
            if (oldManager != null)
            {
                oldManager.OnSpreadsValuePublished -= chart.CalculateManager_OnSpreadsValuePublished;
                oldManager.OnMoreSpreadsValuesInit -= chart.CalculateManager_OnMoreSpreadsValuesInit;
            }
            // Attaches to the new value. This step dereferences the property, so it needs the new
            // manager to be non-null.
            chart.CalculateMangerInitialize();
        }

        /// <summary>
        /// 计算管理初始化
        /// </summary>
        private void CalculateMangerInitialize()
        {
            // Removing each handler before adding it keeps exactly one subscription, even when
            // this runs twice for the same manager.
            SpreadsCalculateManager.OnSpreadsValuePublished -= CalculateManager_OnSpreadsValuePublished;
            SpreadsCalculateManager.OnSpreadsValuePublished += CalculateManager_OnSpreadsValuePublished;
            SpreadsCalculateManager.OnMoreSpreadsValuesInit -= CalculateManager_OnMoreSpreadsValuesInit;
            SpreadsCalculateManager.OnMoreSpreadsValuesInit += CalculateManager_OnMoreSpreadsValuesInit;
        }

        /// <summary>
        ///  调整K线图TOOLTIP显示内容
        /// </summary>
        private void SettingChartLegend()
        {
            // Resets both date labels to the bar's null display text and clears their titles. The
            // fixed indices 0 and 1 require both title bars to have been found and filled in
            // OnComponentContentInitialized.
            _klineTopChartTitle.CustomTitleLables[0].Value = _klineTopChartTitle.NullDisplayString;
            _klineTopChartTitle.CustomTitleLables[0].ChartTitles.Clear();

            _ajustChartTitle.CustomTitleLables[0].Value = _ajustChartTitle.NullDisplayString;
            _ajustChartTitle.CustomTitleLables[0].ChartTitles.Clear();

            // The spread title and the leg labels are removed before they may be re-added further
            // down. Repeated calls therefore never stack duplicate titles or labels.
            _klineTopChartTitle.CustomTitleLables[1].ChartTitles.Remove(_spreadsTitle);

            _ajustChartTitle.CustomTitleLables.Remove(_firstStockTitle);
            _ajustChartTitle.CustomTitleLables.Remove(_nullStockTitle);

            // When either leg is missing, placeholder text goes into label 0 of both bars and the
            // lower chart is hidden. The method returns before the series names are rebuilt, so
            // the names keep their previous values.
            if (_firstStock == null || _nullStock == null)
            {
                _klineTopChartTitle.CustomTitleLables[0].ChartTitles.Add(new BaseTitle()
                {
                    Title = "Welcome to use Ixlavex Quant!",
                    Foreground = _klineTopChartTitle.CustomTitleLables[0].Foreground
                });
                _klineTopChartTitle.CustomTitleLables[0].Value = string.Empty;
                _klineTopChartTitle.CustomTitleLables[1].Value = string.Empty;
                _ajustChartTitle.CustomTitleLables[0].ChartTitles.Add(new BaseTitle()
                {
                    Title = "Sign In to Start Market Analytics!",
                    Foreground = _ajustChartTitle.CustomTitleLables[0].Foreground
                });
                _ajustChartTitle.CustomTitleLables[0].Value = string.Empty;
                // Hidden keeps the chart's layout space. The show step at the end of this method
                // only restores the chart from Hidden, not from Collapsed.
                _ajustStockChart.Visibility = Visibility.Hidden;
                return;
            }

            #region 更新标题
            // The operator shown in the title is "/" for Division and "-" for any other mode.
            string calculateMethod = SpreadsCalculateManager.CalculateModel.CalculateMode == CalculateMode.Division ? "/" : "-";

            // Builds the long-leg series name from the leg's name, ratio and offset. For example,
            // name "A" with ratio 2 and offset 0.5 gives "2*A+0.5", and ratio 1 with offset 0
            // gives just "A". This string is later the series key for AppendValue and GetValue.
            _stockSeriesName = $"{_firstStock.Name}";
            // The label shows the plain product name, while the series name may carry the ratio
            // and offset. Only the label text is shown in the title bar.
            _firstStockTitle.ChartTitles[0].Title = _firstStock.Name;
            _firstStockTitle.Value = _ajustChartTitle.NullDisplayString;
            _ajustChartTitle.CustomTitleLables.Add(_firstStockTitle);

            if (SpreadsCalculateManager.CalculateModel.LongStock.Ratio != decimal.One)
            {
                _stockSeriesName = SpreadsCalculateManager.CalculateModel.LongStock.Ratio.ToString() + "*" + _stockSeriesName;
            }
            if (SpreadsCalculateManager.CalculateModel.LongStock.OffsetValue != decimal.Zero)
            {
                _stockSeriesName = _stockSeriesName + "+" + SpreadsCalculateManager.CalculateModel.LongStock.OffsetValue.ToString();
            }

            // The short-leg name is rebuilt from scratch in the same way. Any prefix added by an
            // earlier SetChart is dropped until SetChart adds it again.
            _nullStockSeriesName = _nullStock.Name;

            _nullStockTitle.ChartTitles[0].Title = _nullStock.Name;
            _nullStockTitle.Value = _ajustChartTitle.NullDisplayString;
            _ajustChartTitle.CustomTitleLables.Add(_nullStockTitle);

            if (SpreadsCalculateManager.CalculateModel.ShortStock.Ratio != decimal.One)
            {
                _nullStockSeriesName = SpreadsCalculateManager.CalculateModel.ShortStock.Ratio.ToString() + "*" + _nullStockSeriesName;
            }
            if (SpreadsCalculateManager.CalculateModel.ShortStock.OffsetValue != decimal.Zero)
            {
                _nullStockSeriesName = _nullStockSeriesName + "+" + SpreadsCalculateManager.CalculateModel.ShortStock.OffsetValue.ToString();
            }

            // Joins the long-leg name, the operator and the short-leg name into the spread title.
            // With the example above and subtraction, the short leg "B" gives " 2*A+0.5) -
            // B(spot)".
            _spreadsTitle.Title = " " + _stockSeriesName + ") " + calculateMethod + " " + _nullStockSeriesName + "(spot)";
            _klineTopChartTitle.CustomTitleLables[1].ChartTitles.Add(_spreadsTitle);
            _klineTopChartTitle.CustomTitleLables[1].Value = _klineTopChartTitle.NullDisplayString;

            #endregion

            // Shows the lower chart again after a legend reset had hidden it.
            if (_ajustStockChart.Visibility == Visibility.Hidden)
            {
                _ajustStockChart.Visibility = Visibility.Visible;
            }

        }

        /// <summary>
        /// 重新加载
        /// </summary>
        public async void ReloadSpreadsAsync()
        {
            // Rebuilds both charts from the cached K-lines without fetching anything. It is async
            // void, so callers cannot await it or observe its exceptions. Nothing happens until
            // both legs are set.
            if (_firstStock == null || _nullStock == null)
            {
                return;
            }
            // Cancels and replaces the shared source. Any first-page or history load still in
            // flight stops at its next cancellation check, and this reload's own checks use the
            // new token.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            CancellationToken token = _cancellationTokenSource.Token;
            SettingChartLegend();

            // Hands the cached lists to the manager. Its recomputed SpreadsValues and
            // UnCalculateDatas are read right after the await.
            await SpreadsCalculateManager.InitKlineDataAsync(_firstProdKLines, _secondProdKLines);

            // If another load replaced the token source during the await, this reload stops here
            // and leaves the charts to the newer load.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // ToList takes copies, so building the series never iterates the manager's own
            // collections.
            InitSpreadsSeries(SpreadsCalculateManager.SpreadsValues.ToList());
            InitStockSeries(SpreadsCalculateManager.UnCalculateDatas.ToList());
            // Recomputes the spread data for the upper chart's visible range only after both
            // charts are rebuilt, so the range it reads is the new one.
            ResetOrUpdateChartSpreadsSeries(token);
        }

        /// <summary>
        /// 设置图表商品
        /// </summary>
        public async void SetChart()
        {
            // Moves the control to the pair now held by the manager. Exceptions are only logged at
            // debug level, leaving the subscriptions and charts in whatever state they had
            // reached.
            try
            {
                QuoteSnapshot eventLong = SpreadsCalculateManager.LongStock;
                QuoteSnapshot eventShort = SpreadsCalculateManager.ShortStock;

                // If either leg or its MarketInfo is missing, both old legs are unsubscribed and
                // the new, possibly null, snapshots are stored. The legend is reset and the caches
                // and charts are cleared. The null-conditional reads pass null codes when no leg
                // was set before.
                if (eventLong == null || eventShort == null || eventLong.MarketInfo == null || eventShort.MarketInfo == null)
                {
                    await QuoteUtil.UnSubscribeQuote(this, _firstStock?.ProdCode, _firstStock?.MarketCode);
                    await QuoteUtil.UnSubscribeQuote(this, _nullStock?.ProdCode, _nullStock?.MarketCode);

                    _firstStock = eventLong;
                    _nullStock = eventShort;
                    SettingChartLegend();
                    _firstProdKLines?.Clear();
                    _secondProdKLines?.Clear();
                    ResetChart();
                    return;
                }

                #region 退订变更之外的之前的商品

                // Both flags start true, so on the first call, with no previous leg, each leg
                // counts as changed and gets subscribed.
                bool longHasChanged = true, shortHasChanged = true;

                if (_firstStock != null)
                {
                    // A leg counts as changed only if ProdCode or MarketCode differs. An unchanged
                    // leg keeps its previous snapshot object and is neither unsubscribed nor
                    // subscribed again.
                    longHasChanged = _firstStock.ProdCode != eventLong.ProdCode || _firstStock.MarketCode != eventLong.MarketCode;

                    if (longHasChanged)
                    {
                        await QuoteUtil.UnSubscribeQuote(this, _firstStock.ProdCode, _firstStock.MarketCode);
                    }
                }

                if (_nullStock != null)
                {
                    shortHasChanged = _nullStock.ProdCode != eventShort.ProdCode || _nullStock.MarketCode != eventShort.MarketCode;

                    if (shortHasChanged)
                    {
                        await QuoteUtil.UnSubscribeQuote(this, _nullStock.ProdCode, _nullStock.MarketCode);
                    }
                }

                #endregion

                #region 订阅

                if (longHasChanged)
                {
                    _firstStock = eventLong;
                }

                if (shortHasChanged)
                {
                    _nullStock = eventShort;
                }

                // The legend is rebuilt before the prefixes below are added, so the titles show
                // plain names and only the series names carry the prefix.
                SettingChartLegend();
                // The spread series name is the two product codes joined, for example "A" and "B"
                // give "AB". It also becomes the upper chart's Symbol in InitSpreadsSeries.
                _spreadsSeriesName = string.Concat(_firstStock.ProdCode, _nullStock.ProdCode);
                // Adds a fixed prefix to the leg series names that SettingChartLegend just built.
                // These prefixed strings are the keys every later append to the lower chart uses.
                _nullStockSeriesName = string.Concat("(现货)", _nullStockSeriesName);
                _stockSeriesName = string.Concat("(现货)", _stockSeriesName);

                // Starts the first-page load without awaiting it. It returns at its first await,
                // so the subscriptions below are made while the K-lines are still loading.
                QmtsRequireMoreData();

                if (longHasChanged)
                {
                    // Subscribes only changed legs. An unchanged leg keeps the subscription it
                    // already had.
                    QuoteUtil.SubscribeQuote(this, _firstStock.ProdCode, _firstStock.MarketCode);
                }

                if (shortHasChanged)
                {
                    QuoteUtil.SubscribeQuote(this, _nullStock.ProdCode, _nullStock.MarketCode);
                }
                eventLong = null;
                eventShort = null;
                #endregion
            }
            catch (Exception e)
            {
                QuoteAdapterLogger.Logger.LogException(e, "切换商品", HSLogLevel.DEBUG);
            }
        }

        /// <summary>
        /// 初始化相对值图
        /// </summary>
        private void InitSpreadsSeries(List<SpreadsValue> spreadsValues)
        {
            try
            {
                // Freeze suspends redraws during the bulk append and Melt resumes them. If an
                // exception occurs in between, the catch block only logs it.
                _klineStockChart.Freeze();
                // Series are removed on every call, but an existing panel is reused.
                _klineStockChart.ClearAllSeries();

                // Without a long product code or any values, the chart is cleared and the panel
                // and series references are dropped. PublishData then ignores quotes until a later
                // build succeeds, because it checks _spreadsSerie.
                if (_firstStock == null || string.IsNullOrEmpty(_firstStock.ProdCode) || spreadsValues == null || spreadsValues.Count == 0)
                {
                    _klineStockChart.ClearAll();
                    _klineStockChart.Symbol = string.Empty;
                    _klinePanle = null;
                    _spreadsSerie = null;
                    _klineStockChart.Update(_needFirstVisibleRecordChangedLocation);
                    return;
                }

                if (_klinePanle == null)
                {
                    // 新建一个Panel
                    _klinePanle = _klineStockChart.AddChartPanel();
                }

                // Both builders start at the same zoom index, 6, so the zoom handlers begin with
                // equal levels and make no correction.
                _klineStockChart.ZoomLevelIndex = 6;
                _klineStockChart.Symbol = _spreadsSeriesName;
                // The series is added under the spread name and bound to title label 1, so that
                // label shows the series value where the crosshair points.
                _spreadsSerie = (LineArea)_klineStockChart.AddLineAreaSeries(_spreadsSeriesName, _klinePanle.Index);
                _klineTopChartTitle.CustomTitleLables[1].BindingSeries = _spreadsSerie;

                _spreadsSerie.SmoothLineChart = true;
                _spreadsSerie.Pricesion = SpreadsCalculateManager.CalculateModel.PricePrecision;
                _spreadsSerie.StrokeColor = SystemCommomStyle.StockNormalBrush.Color;
                _spreadsSerie.UpColor = SystemCommomStyle.StockUpBrush.Color;
                _spreadsSerie.DownColor = SystemCommomStyle.StockDownBrush.Color;
                // Sets the series opacity to 0.1. Stroke, up and down colors come from the shared
                // style brushes, and MsgHandle sets them again on a theme change.
                _spreadsSerie.Opacity = 0.1;// 透明度

                ChartPanelStyle(_klinePanle, _spreadsSerie, true);
                // The Y-axis color baseline is 1 for division, where values are ratios, and 0 for
                // subtraction, where values are differences. ChartPanelStyle turns on up/down
                // Y-axis colors relative to this value.
                _klinePanle.YAxisColorsBaseOnValue = SpreadsCalculateManager.CalculateModel.CalculateMode == CalculateMode.Division ? 1 : 0;
                _klinePanle.YAxisScalePrecision = SpreadsCalculateManager.CalculateModel.PricePrecision;

                // 依次添加点
                foreach (SpreadsValue spreads in spreadsValues)
                {
                    // Points are appended in list order, one AppendValue per value, keyed by the
                    // spread series name.
                    _klineStockChart.AppendValue(_spreadsSeriesName, spreads.DateTime, spreads.SpreadValue.ToDouble());
                }

                _klineStockChart.Melt();
                // The flag passed to Update starts true and nothing in this class changes it.
                _klineStockChart.Update(_needFirstVisibleRecordChangedLocation);
            }
            catch (Exception e)
            {
                QuoteLogger.Logger.LogException(e, "初始化K线图数据", HSLogLevel.DEBUG);
            }
        }

        /// <summary>
        /// 初始化商品价格图
        /// </summary>
        private void InitStockSeries(List<UnCalculateData> unCalculateDatas)
        {
            try
            {
                // Mirrors InitSpreadsSeries for the lower chart: freeze, clear the series, then
                // either clear everything or rebuild the panel and both leg series.
                _ajustStockChart.Freeze();
                _ajustStockChart.ClearAllSeries();

                if (unCalculateDatas == null || unCalculateDatas.Count == 0)
                {
                    _ajustStockChart.Symbol = string.Empty;
                    _ajustStockChart.ClearAll();
                    _ajustChartPanel = null;
                    _firstStockSerie = null;
                    _nullStockSerie = null;
                    // On empty data the calendar axis is turned off as well as the series being
                    // cleared.
                    _ajustStockChart.ShowCalendar = false;
                    _ajustStockChart.Update(_needFirstVisibleRecordChangedLocation);
                    return;
                }

                if (_ajustChartPanel == null)
                {
                    // 新建一个Panel
                    _ajustChartPanel = _ajustStockChart.AddChartPanel();
                }

                _ajustStockChart.ZoomLevelIndex = 6;

                _ajustStockChart.Symbol = _stockSeriesName;

                // The long leg is added as a Standard series with all three colors set to the up
                // brush, so its line keeps one color whatever the direction.
                _firstStockSerie = (Standard)_ajustStockChart.AddSeries(_stockSeriesName, _ajustChartPanel.Index, false);
                _firstStockTitle.BindingSeries = _firstStockSerie;
                _firstStockSerie.StrokeColor = SystemCommomStyle.StockUpBrush.Color;
                _firstStockSerie.DownColor = SystemCommomStyle.StockUpBrush.Color;
                _firstStockSerie.UpColor = SystemCommomStyle.StockUpBrush.Color;
                _firstStockSerie.VarietyInfo = new VarietyInfo("", _firstStock.ProdCode, _firstStock.MarketCode);
                // Leg precision is the market's price precision, with a minimum of 2. For example,
                // a market precision of 0 becomes 2 and a precision of 4 stays 4. It reads the
                // manager's LongStock, which needs non-null MarketInfo, as SetChart's guard
                // ensures.
                _firstStockSerie.Pricesion = SpreadsCalculateManager.LongStock.MarketInfo.PricePrecision < 2 ? 2 : SpreadsCalculateManager.LongStock.MarketInfo.PricePrecision;
                ChartPanelStyle(_ajustChartPanel, _firstStockSerie, false);

                // The short leg goes on the same panel as an overlaid (IsSuperposition) series in
                // the down color. It is not selectable, so chart interactions pick the long leg.
                _nullStockSerie = (Standard)_ajustStockChart.AddSeries(_nullStockSeriesName, _ajustChartPanel.Index, false);
                _nullStockTitle.BindingSeries = _nullStockSerie;
                _nullStockSerie.IsSuperposition = true;
                _nullStockSerie.StrokeColor = SystemCommomStyle.StockDownBrush.Color;
                _nullStockSerie.DownColor = SystemCommomStyle.StockDownBrush.Color;
                _nullStockSerie.UpColor = SystemCommomStyle.StockDownBrush.Color;
                _nullStockSerie.VarietyInfo = new VarietyInfo("", _nullStock.ProdCode, _nullStock.MarketCode);
                _nullStockSerie.Pricesion = SpreadsCalculateManager.ShortStock.MarketInfo.PricePrecision < 2 ? 2 : SpreadsCalculateManager.ShortStock.MarketInfo.PricePrecision;
                _nullStockSerie.Selectable = false;

                // The panel's Y-axis scale uses the spread's precision from the calculation model,
                // not either leg's market precision.
                _ajustChartPanel.YAxisScalePrecision = SpreadsCalculateManager.CalculateModel.PricePrecision;

                // 依次添加数据
                foreach (UnCalculateData unCalculateData in unCalculateDatas)
                {
                    // Both legs are appended with the same DateTime for each data row, so their
                    // points line up on the shared time axis.
                    _ajustStockChart.AppendValue(_stockSeriesName, unCalculateData.DateTime, unCalculateData.LongPrice.ToDouble());

                    _ajustStockChart.AppendValue(_nullStockSeriesName, unCalculateData.DateTime, unCalculateData.ShortPrice.ToDouble());
                }

                // The Y-axis color baseline is the long leg's value at the first visible record.
                // SpreadsChart_FirstVisibleRecordChanged recomputes it after every scroll.
                _ajustChartPanel.YAxisColorsBaseOnValue = _ajustStockChart.GetValue(_stockSeriesName, _ajustStockChart.FirstVisibleRecord);
                _ajustStockChart.Melt();
                _ajustStockChart.Update(true);
            }
            catch (Exception e)
            {
                QuoteLogger.Logger.LogException(e, "初始化指标图数据", HSLogLevel.DEBUG);
            }
        }

        /// <summary>
        /// 初始化统计图的样式
        /// </summary>
        private void SetChartStyle(StockChartX klineStockChartX, bool needCrossHairsFollowSeries = false)
        {
            // Used at load time and again from MsgHandle, so each setting here is applied once
            // more after a theme change.
            StockChartHelper.SetStyle(klineStockChartX, this);
            StockChartHelper.SetBackground(klineStockChartX, Background);
            StockChartHelper.SetZoomStyle(klineStockChartX);

            #region StockChartX设置图表属性

            klineStockChartX.GridFrameLine = true;
            klineStockChartX.HideStatistic();
            klineStockChartX.DisplayCollectBid = false;
            klineStockChartX.CrossHairsText = true;
            klineStockChartX.ShowCrossHair = true;
            klineStockChartX.CrossHairs = true;

            klineStockChartX.YGridStepType = YGridStepType.ChartPanelSize;
            klineStockChartX.ScaleAlignment = ScaleAlignmentTypeEnum.Left;
            klineStockChartX.UseLineSeriesUpDownColors = true;
            klineStockChartX.InfoPanelPosition = InfoPanelPositionEnum.RightTopCorner;
            klineStockChartX.IsChartScrollerVisible = false;
            klineStockChartX.IsSeasonalCycle = true;
            klineStockChartX.XGrid = false;
            klineStockChartX.CrossHairsTextTimeFormat = "yyyy-MM-dd(ddd) HH:mm:ss";
            klineStockChartX.FirstCalenderXAxisDateTimeFormat = "yyMM";
            klineStockChartX.CalenderXAxisDateTimeFormat = "MMdd";
            // Sets MaxVisibleRecords to int.MaxValue, so this property puts no cap on how many
            // bars a zoom level can show.
            klineStockChartX.MaxVisibleRecords = int.MaxValue;
            // The mouse wheel is off. The arrow and Ctrl keys, whose release KlineChart_KeyUp
            // watches, and the zoom area remain ways to move the view.
            klineStockChartX.EnableMouseWheel = false;

            klineStockChartX.DisableZoomArea = false; // 选中放大

            #endregion

        }

        /// <summary>
        /// 初始化指标图的样式
        /// </summary>
        private void ChartPanelStyle(ChartPanel chartPanelX, Series series, bool needCrossHairsFollowSeries = false)
        {
            // Panel styling shared by both panels. The flag only chooses the right Y-axis mode
            // near the end: display-only for the spread panel, disabled for the leg panel.
            chartPanelX.EnableZoomArea = false;
            chartPanelX.ShowSelectedBorder = false;
            chartPanelX.Background = this.Background;
            chartPanelX.YAxesBackground = this.Background;
            chartPanelX.CloseBox = false;
            chartPanelX.MaximizeBox = false;
            chartPanelX.MinimizeBox = false;
            // The crosshair follows the given series: the spread series on the upper panel, the
            // long leg on the lower panel.
            chartPanelX.CrossHairsFollowSeries = series;
            chartPanelX.CrossHairsAlowaysFollowSeries = StockChartProperties.GetCrossHairsAlowaysFollowSeries(this);

            chartPanelX.ShowCurrentPriceLine = false;

            chartPanelX.ShowSeriesTitleWhenNull = true;

            // Points are spread evenly unless the attached EnlargeCoordinate property on this
            // control is set.
            chartPanelX.UniformDistributePoints = !StockChartProperties.GetEnlargeCoordinateProperty(this);

            chartPanelX.IncludeMaxMinPoints = true;

            chartPanelX.YAxisLabeltexHeightMultiples = StockChartProperties.GetYAxisLabeltexHeightMultiples(this);

            chartPanelX.ShowLinesThatAreTooCloseToTheFrame = false;

            chartPanelX.XGridScaleLine = false;

            chartPanelX.YAxisUseUpDownColors = true;

            chartPanelX.YFrameLine = false;

            chartPanelX.IncludeLineStudiesInSeriesMinMax = true;

            if (needCrossHairsFollowSeries)
            {
                chartPanelX.RightYAxisDisplayMode = YAxisDisplayMode.DislayOnly;
            }
            else
            {
                chartPanelX.RightYAxisDisplayMode = YAxisDisplayMode.Disable;
            }
        }

        /// <summary>
        /// 重置或更新相对值
        /// </summary>
        private void ResetOrUpdateChartSpreadsSeries(CancellationToken? token = null)
        {
            // Calculates the spread data for the upper chart's visible index range and then has
            // the manager raise it. The token is checked between the two steps, so a load that has
            // been superseded calculates but never publishes. Callers that pass no token always
            // publish.
            SpreadsDataInfo spreadsDataInfo = SpreadsCalculateManager.CalculateSectionSpreadsData(_klineStockChart.FirstVisibleRecord, _klineStockChart.LastVisibleRecord);
            if (token != null && token.Value.IsCancellationRequested)
            {
                return;
            }
            SpreadsCalculateManager.RaiseSpreadsDataPublished(spreadsDataInfo);
        }

        /// <summary>
        /// 推送数据
        /// </summary>
        private void PublishData(QuoteSnapshot snapshot)
        {
            // Takes only quotes whose ProdCode matches one of the current legs. MarketCode is not
            // compared. Both legs must be set.
            if (_firstStock == null || _nullStock == null || (_firstStock.ProdCode != snapshot.ProdCode && _nullStock.ProdCode != snapshot.ProdCode))
            {
                return;
            }
            // Quotes that arrive before both charts have built their series are dropped.
            if (_spreadsSerie == null || _firstStockSerie == null || _nullStockSerie == null)
            {
                return;
            }
            if (snapshot.TradeStatus == TradeStatus.Halt)
            {
                return;
            }
            // Quotes in Halt, EndTrade, Unknow or PreTrade status are ignored, so only quotes in
            // another status change the daily bars.
            if (snapshot.TradeStatus == TradeStatus.EndTrade || snapshot.TradeStatus == TradeStatus.Unknow || snapshot.TradeStatus == TradeStatus.PreTrade)
            {
                return;
            }
            if (SpreadsCalculateManager.ChartType != StockChartType.Day)
            {
                return;
            }
            // The quote time is cut to its date, so each day has one bar. A date equal to
            // DateTime.MinValue marks a quote with no usable time and is skipped.
            DateTime date = snapshot.DataTime.Date;
            if (date == DateTime.MinValue)
            {
                return;
            }
            if (snapshot.ProdCode == _firstStock.ProdCode)
            {
                if (_firstProdKLines == null)
                {
                    return;
                }
                // If a bar for that date is cached, its close and settle prices are set to the
                // last price. Otherwise a new bar is appended to the end of the list, without
                // sorting.
                if (_firstProdKLines.Exists(x => x.DateTime == date))
                {
                    var info = _firstProdKLines.Find(x => x.DateTime == date);
                    info.ClosePrice = snapshot.LastPrice;
                    info.SettlePrice = snapshot.LastPrice;
                }
                else
                {
                    _firstProdKLines.Add(new KLineInfo()
                    {
                        DateTime = date,
                        SettlePrice = snapshot.LastPrice,
                        ClosePrice = snapshot.LastPrice
                    });
                }
                // Only long-leg quotes widen the lower chart's limit-up and limit-down prices, and
                // only outward.
                if (snapshot.LastPrice.ToDouble() > _ajustStockChart.LimitUpPrice)
                {
                    _ajustStockChart.LimitUpPrice = snapshot.LastPrice.ToDouble();
                }
                if (snapshot.LastPrice.ToDouble() < _ajustStockChart.LimitDownPrice)
                {
                    _ajustStockChart.LimitDownPrice = snapshot.LastPrice.ToDouble();
                }

                // The manager receives the price for that date. Whatever it then publishes through
                // OnSpreadsValuePublished is appended to the charts by
                // CalculateManager_OnSpreadsValuePublished.
                SpreadsCalculateManager.AddLongQuoteSnapshots(snapshot.LastPrice, date);
            }
            // This is a separate if, not an else. When both legs share a ProdCode, one quote
            // updates both caches and both sides of the manager.
            if (snapshot.ProdCode == _nullStock.ProdCode)
            {
                if (_secondProdKLines == null)
                {
                    return;
                }

                if (_secondProdKLines.Exists(x => x.DateTime == date))
                {
                    var info = _secondProdKLines.Find(x => x.DateTime == date);
                    info.ClosePrice = snapshot.LastPrice;
                    info.SettlePrice = snapshot.LastPrice;
                }
                else
                {
                    _secondProdKLines.Add(new KLineInfo()
                    {
                        DateTime = date,
                        SettlePrice = snapshot.LastPrice,
                        ClosePrice = snapshot.LastPrice
                    });
                }
                SpreadsCalculateManager.AddShortQuoteSnapshots(snapshot.LastPrice, date);
            }
        }

        /// <summary>
        /// 重置图表
        /// </summary>
        private void ResetChart()
        {
            // Drops the series references first, so PublishData stops at its series check until
            // the charts are rebuilt.
            _spreadsSerie = null;

            _firstStockSerie = null;

            _nullStockSerie = null;

            // Each chart is cleared only if it was found, and its panel reference is reset so the
            // next build adds a fresh panel.
            if (_klineStockChart != null)
            {
                _klineStockChart.Symbol = string.Empty;
                _klineStockChart.ClearAll();
                _klinePanle = null;
            }

            if (_ajustStockChart != null)
            {
                _ajustStockChart.Symbol = string.Empty;
                _ajustStockChart.ClearAll();
                _ajustChartPanel = null;
            }
        }

        /// <summary>
        /// K线图-十字光标位置改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KlineChart_CrossHairPositionChanged(object sender, StockChartX.CrossHairLocationChangedEventArgs e)
        {
            // Ignores moves caused by a finished series redraw and copies the position only when
            // the two charts differ. This stops the two charts from echoing the position back and
            // forth.
            if ((e.Source != CrossHairsMoveType.CS_SMT_StockChartXSeriesDrawComplete) && (_ajustStockChart.CrossHairsPosition != _klineStockChart.CrossHairsPosition))
            {
                _ajustStockChart.CrossHairsPosition = _klineStockChart.CrossHairsPosition;
            }
        }

        /// <summary>
        /// 指标图-十字光标位置改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpreadsChart_CrossHairPositionChanged(object sender, StockChartX.CrossHairLocationChangedEventArgs e)
        {
            // The reverse direction: a crosshair move on the lower chart is copied to the upper
            // chart under the same two conditions.
            if ((e.Source != CrossHairsMoveType.CS_SMT_StockChartXSeriesDrawComplete) && (_ajustStockChart.CrossHairsPosition != _klineStockChart.CrossHairsPosition))
            {
                _klineStockChart.CrossHairsPosition = _ajustStockChart.CrossHairsPosition;
            }
        }

        /// <summary>
        /// K线图-界面缩放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KlineChart_AfterZoomLevelChanged(object sender, EventArgs e)
        {
            // Moves the lower chart one zoom step toward the upper chart's index. For example,
            // with upper at 5 and lower at 6, the lower chart steps down. Its own
            // AfterZoomLevelChanged then finds equal levels and does nothing. The spread
            // recomputation is only flagged here.
            if (_ajustStockChart.ZoomLevelIndex != _klineStockChart.ZoomLevelIndex)
            {
                if (_ajustStockChart.ZoomLevelIndex > _klineStockChart.ZoomLevelIndex)
                {
                    _ajustStockChart.DownZoomLevel();
                }
                else
                {
                    _ajustStockChart.UpZoomLevel();
                }

                if (_ajustStockChart.CrossHairsPosition != _klineStockChart.CrossHairsPosition)
                {
                    _ajustStockChart.CrossHairsPosition = _klineStockChart.CrossHairsPosition;
                }
                _needResetOrUpdateSpreadsSeries = true;
            }
        }

        /// <summary>
        /// 指标图-界面缩放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpreadsChart_AfterZoomLevelChanged(object sender, EventArgs e)
        {
            // The mirror of the handler above: the upper chart steps one level toward the lower
            // chart's index, and the recomputation is flagged until a key-up or calendar move.
            if (_ajustStockChart.ZoomLevelIndex != _klineStockChart.ZoomLevelIndex)
            {
                if (_ajustStockChart.ZoomLevelIndex > _klineStockChart.ZoomLevelIndex)
                {
                    _klineStockChart.UpZoomLevel();
                }
                else
                {
                    _klineStockChart.DownZoomLevel();
                }

                if (_ajustStockChart.CrossHairsPosition != _klineStockChart.CrossHairsPosition)
                {
                    _klineStockChart.CrossHairsPosition = _ajustStockChart.CrossHairsPosition;
                }
                _needResetOrUpdateSpreadsSeries = true;
            }
        }

        /// <summary>
        /// 第一个图表-当第一个显示的记录发生改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KlineChart_FirstVisibleRecordChanged(object sender, StockChartX.FirstVisibleRecordChangedEventArgs e)
        {
            // Copies scrolling from the upper chart to the lower one. The spread recomputation
            // waits for the next arrow or Ctrl key-up or the end of a calendar drag.
            if (_klineStockChart.FirstVisibleRecord != _ajustStockChart.FirstVisibleRecord)
            {
                _ajustStockChart.FirstVisibleRecord = e.FirstVisibleRecord;
                _needResetOrUpdateSpreadsSeries = true;
            }
        }

        /// <summary>
        /// 指标图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpreadsChart_FirstVisibleRecordChanged(object sender, StockChartX.FirstVisibleRecordChangedEventArgs e)
        {
            // After a scroll, the lower panel's color baseline is reset to the long leg's value at
            // the new first visible record.
            if (_ajustChartPanel != null)
            {
                _ajustChartPanel.YAxisColorsBaseOnValue = _ajustStockChart.GetValue(_stockSeriesName, _ajustStockChart.FirstVisibleRecord);
                _ajustStockChart.Update();
            }

            // Copies a scroll made on the lower chart to the upper chart and flags the spread data
            // for recomputation.
            if (_klineStockChart.FirstVisibleRecord != _ajustStockChart.FirstVisibleRecord)
            {
                _klineStockChart.FirstVisibleRecord = e.FirstVisibleRecord;
                _needResetOrUpdateSpreadsSeries = true;
            }
        }

        /// <summary>
        /// 键盘按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KlineChart_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing an arrow or Ctrl key flushes a pending recomputation. If the current token
            // source has already been canceled, the flag stays set, so the next key-up tries
            // again.
            if (e.Key == Key.Left || e.Key == Key.Up || e.Key == Key.Right || e.Key == Key.Down || e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                if (_needResetOrUpdateSpreadsSeries)
                {
                    var token = _cancellationTokenSource.Token;
                    ResetOrUpdateChartSpreadsSeries(token);
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }
                _needResetOrUpdateSpreadsSeries = false;
            }
        }

        /// <summary>
        /// 是否需要重置
        /// </summary>
        private bool _needResetOrUpdateSpreadsSeries = false;

        /// <summary>
        /// 调整K线图显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KlineChart_CalendarMoved(object sender, StockChartX.CalendarMovedEventArgs e)
        {
            // At the end of a calendar drag, a pending recomputation runs once and the flag is
            // cleared, whether or not publishing was skipped.
            if (_needResetOrUpdateSpreadsSeries)
            {
                var token = _cancellationTokenSource.Token;
                ResetOrUpdateChartSpreadsSeries(token);
                _needResetOrUpdateSpreadsSeries = false;
            }
        }

        /// <summary>
        /// 第一个图表移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KlineChart_CalendarMoving(object sender, StockChartX.CalendarMovingEventArgs e)
        {
            // During a calendar drag, the lower chart follows the upper chart's first visible
            // record, and the recomputation waits for CalendarMoved.
            if (_klineStockChart.FirstVisibleRecord != _ajustStockChart.FirstVisibleRecord)
            {
                _ajustStockChart.FirstVisibleRecord = _klineStockChart.FirstVisibleRecord;
                _needResetOrUpdateSpreadsSeries = true;
            }
        }

        /// <summary>
        /// 第一个图的十字光标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KlineChart_CrossHairVisibilityChanged(object sender, StockChartX.CrossHairVisibilityChangedEventArgs e)
        {
            // Both charts share the info-panel and crosshair switch. When it is on, the upper
            // chart shows its full crosshair with both text labels, while the lower chart shows
            // only the vertical line with no text. When it is off, the lower chart's crosshair is
            // hidden.
            _ajustStockChart.ShowInfoPanelAndCrossHairs = _klineStockChart.ShowInfoPanelAndCrossHairs;
            if (e.Visibility == Visibility.Visible && _ajustStockChart.ShowInfoPanelAndCrossHairs)
            {
                _klineStockChart.CrossHairsVisibility = new CrossHairsVisibilityType();
                _klineStockChart.CrossHairsTextVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Visible, Vertical = Visibility.Visible };

                _ajustStockChart.CrossHairsVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Visible };
                _ajustStockChart.CrossHairsTextVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Collapsed };

                _ajustStockChart.CrossHairsPosition = _klineStockChart.CrossHairsPosition;
            }
            else
            {
                _ajustStockChart.CrossHairsVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Collapsed };
                _ajustStockChart.CrossHairsTextVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Collapsed };
            }
        }

        /// <summary>
        /// 指标图的十字光标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpreadsChart_CrossHairVisibilityChanged(object sender, StockChartX.CrossHairVisibilityChangedEventArgs e)
        {
            // The mirror case: when the crosshair is shown from the lower chart, the lower chart
            // gets the full crosshair with horizontal text, and the upper chart shows a vertical
            // line with vertical text only.
            _klineStockChart.ShowInfoPanelAndCrossHairs = _ajustStockChart.ShowInfoPanelAndCrossHairs;
            if (e.Visibility == Visibility.Visible && _klineStockChart.ShowInfoPanelAndCrossHairs)
            {
                _ajustStockChart.CrossHairsVisibility = new CrossHairsVisibilityType() { };
                _ajustStockChart.CrossHairsTextVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Visible, Vertical = Visibility.Collapsed };


                _klineStockChart.CrossHairsTextVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Visible };
                _klineStockChart.CrossHairsVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Visible };

                _klineStockChart.CrossHairsPosition = _ajustStockChart.CrossHairsPosition;
            }
            else
            {
                _klineStockChart.CrossHairsVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Collapsed };
                _klineStockChart.CrossHairsTextVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Collapsed };
            }
        }

        /// <summary>
        /// 行情事件
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="snapshot"></param>
        private void OnPublished(object obj, QuoteSnapshot snapshot)
        {
            // Every quote the adapter publishes, for any product, is queued to the dispatcher at
            // ApplicationIdle priority. PublishData does the filtering, and its exceptions are
            // logged instead of being raised.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                try
                {
                    PublishData(snapshot);
                }
                catch (Exception e)
                {
                    QuoteLogger.Logger.LogException(e, "行情推送", HSLogLevel.DEBUG);
                }
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// 市场已初始化
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="info"></param>
        /// <param name="marketInfo"></param>
        private void OnMarketInitialized(object obj, ServerInfo info, MarketInfo marketInfo)
        {
            // Reloads the first page when the initialized market's Mic matches either leg, and
            // only while the manager is in day mode.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                if (_firstStock != null && _nullStock != null && SpreadsCalculateManager != null
                       && SpreadsCalculateManager.ChartType == StockChartType.Day)
                {
                    if (marketInfo.Mic == _firstStock.Mic || marketInfo.Mic == _nullStock.Mic)
                    {
                        QmtsRequireMoreData();
                    }
                }
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// 连线
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="info"></param>
        /// <param name="arg3"></param>
        private void OnConnected(object obj, ServerInfo info, SessionStatus arg3)
        {
            // Any connection event reloads the first page while both legs are set and the manager
            // is in day mode, whichever server connected.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                if (_firstStock != null && _nullStock != null && SpreadsCalculateManager != null
                      && SpreadsCalculateManager.ChartType == StockChartType.Day)
                {
                    QmtsRequireMoreData();
                }
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        ///  计算服务推送数据
        /// </summary>
        /// <param name="unCalculateData"></param>
        /// <param name="spreadsValue"></param>
        /// <param name="lastSpreadsValue"></param>
        private void CalculateManager_OnSpreadsValuePublished(UnCalculateData unCalculateData, SpreadsValue spreadsValue, SpreadsValue lastSpreadsValue)
        {
            // The manager's callback may run on another thread, so the appends are queued to the
            // dispatcher. A null spread value is ignored, but unCalculateData is used without a
            // check.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                if (spreadsValue == null)
                {
                    return;
                }
                try
                {
                    if (SpreadsCalculateManager.ChartType == StockChartType.Day)
                    {
                        // Appends the new spread point and both leg prices keyed by the current
                        // series names, and redraws each chart, only in day mode.
                        _klineStockChart.AppendValue(_spreadsSeriesName, spreadsValue.DateTime, spreadsValue.SpreadValue.ToDouble());
                        _klineStockChart.Update(_needFirstVisibleRecordChangedLocation);


                        _ajustStockChart.AppendValue(_stockSeriesName, unCalculateData.DateTime, unCalculateData.LongPrice.ToDouble());
                        _ajustStockChart.AppendValue(_nullStockSeriesName, unCalculateData.DateTime, unCalculateData.ShortPrice.ToDouble());
                        _ajustStockChart.Update(_needFirstVisibleRecordChangedLocation);
                    }
                }
                catch (Exception e)
                {
                    QuoteLogger.Logger.LogException(e, "处理k线图数据", HSLogLevel.DEBUG);
                }
            }));
        }

        /// <summary>
        /// 处理相对值历史
        /// </summary>
        private void CalculateManager_OnMoreSpreadsValuesInit(List<UnCalculateData> unCalculateDatas, List<SpreadsValue> spreadsValues)
        {
            // Does nothing if either history list is empty. Otherwise the merged older history is
            // appended on the dispatcher.
            if (unCalculateDatas.Count == 0 || spreadsValues.Count == 0)
            {
                return;
            }
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // Saves the bar under the crosshair before the append, as an absolute index: the
                // pixel's index inside the view plus the first visible record. Its timestamp is
                // looked up so the same bar can be found again after the indices shift.
                int crossHairsIndex = _klineStockChart.GetReverseXInternal(_klineStockChart.CrossHairsPosition.X) + _klineStockChart.FirstVisibleRecord;

                DateTime? timestamp = _klineStockChart.GetTimestampByIndex(crossHairsIndex);

                // Each chart is frozen for its append loop and melted before its redraw.
                _klineStockChart.Freeze();
                foreach (var spreadsValue in spreadsValues)
                {
                    _klineStockChart.AppendValue(_spreadsSeriesName, spreadsValue.DateTime, spreadsValue.SpreadValue.ToDouble());
                }
                _klineStockChart.Melt();
                _klineStockChart.Update(_needFirstVisibleRecordChangedLocation);

                _ajustStockChart.Freeze();
                foreach (var unCalculateData in unCalculateDatas)
                {
                    _ajustStockChart.AppendValue(_stockSeriesName, unCalculateData.DateTime, unCalculateData.LongPrice.ToDouble());

                    _ajustStockChart.AppendValue(_nullStockSeriesName, unCalculateData.DateTime, unCalculateData.ShortPrice.ToDouble());
                }
                _ajustStockChart.Melt();
                _ajustStockChart.Update(_needFirstVisibleRecordChangedLocation);

                if (timestamp != null)
                {
                    // Centres the view on the saved bar. For example, with the bar at index 150
                    // and 60 visible bars, the view runs from 120 to 180. If the start falls below
                    // 0 it becomes 0 to 60; if the end passes RecordCount 170 it becomes 110 to
                    // 170.
                    int timestampIndex = _klineStockChart.GetTimeStampIndex(timestamp.Value);
                    int visibleRecordCount = _klineStockChart.VisibleRecordCount;//更新后RecordCount会变化
                    int displayCount = visibleRecordCount / 2;
                    int firstDisplayIndex = timestampIndex - displayCount;
                    int endDisplayIndex = firstDisplayIndex + visibleRecordCount;
                    if (firstDisplayIndex < 0)
                    {
                        firstDisplayIndex = 0;
                        endDisplayIndex = visibleRecordCount;
                    }
                    if (endDisplayIndex > _klineStockChart.RecordCount)
                    {
                        endDisplayIndex = _klineStockChart.RecordCount;
                        firstDisplayIndex = Math.Max(0, endDisplayIndex - visibleRecordCount);
                    }
                    _klineStockChart.FirstVisibleRecord = firstDisplayIndex;

                    // The saved bar's offset inside the new window and a point built from the
                    // saved crosshair index and Y position are used to move the crosshair, in a
                    // separate dispatcher call at Render priority.
                    var fixedIndex = timestampIndex - firstDisplayIndex;
                    Point point = new Point(_klineStockChart.GetXPixel(crossHairsIndex), _klineStockChart.CrossHairsPosition.Y);
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render,
                         new System.Action(() =>
                         {
                             _klineStockChart.RelocateCrossHairs(point, fixedIndex);
                         }));
                }

                // Recomputes without a token, so the spread data for the new visible range is
                // always published.
                ResetOrUpdateChartSpreadsSeries();

            }));

        }

        /// <summary>
        /// 商品变更
        /// </summary>
        private async void StockChange(object sender, EventArgs e)
        {
            // The early return is hit whenever a manager with both legs is present; only
            // otherwise are both legs unsubscribed and the charts cleared.
            if (SpreadsCalculateManager != null && SpreadsCalculateManager.LongStock != null && SpreadsCalculateManager.ShortStock != null)
            {
                return;
            }

            #region 退订之前的商品

            // Both old legs are unsubscribed only if both were set. Afterwards both legs are
            // cleared, the legend shows its placeholders, and the caches and charts are emptied.
            if (_firstStock != null && _nullStock != null)
            {
                await QuoteUtil.UnSubscribeQuote(this, _firstStock?.ProdCode, _firstStock?.MarketCode);
                await QuoteUtil.UnSubscribeQuote(this, _nullStock?.ProdCode, _nullStock?.MarketCode);
            }

            #endregion

            _firstStock = null;
            _nullStock = null;
            SettingChartLegend();
            _firstProdKLines?.Clear();
            _secondProdKLines?.Clear();
            ResetChart();
        }

        private void KlineChart_RequireMoreData(object sender, RequireMoreDataEventArgs e)
        {
            // Replacing the source cancels any first-page load or earlier history request still
            // running, so only the newest request fills the caches.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;
            QmtsRequireMoreDataExtension(e.DateTime, token);
        }

        private async void QmtsRequireMoreDataExtension(DateTime dt, CancellationToken token)
        {
            // Fetches older long-leg bars from the requested time, converted to date and K-line
            // time integers. The fetch stops if it is canceled or returns nothing, before the
            // short leg is requested.
            IList<KLineInfo> resultLong = await GetKlines(_firstStock.ProdCode, _firstStock.MarketCode, dt.ToDate(), dt.ToKLineTime());

            if (token.IsCancellationRequested)
            {
                return;
            }

            if (resultLong == null || resultLong.Count == 0)
            {
                return;
            }

            // The short leg is fetched only after the long leg returned data. An empty short
            // result leaves the long bars already fetched unused.
            IList<KLineInfo> resultShort = await GetKlines(_nullStock.ProdCode, _nullStock.MarketCode, dt.ToDate(), dt.ToKLineTime());

            if (token.IsCancellationRequested)
            {
                return;
            }

            if (resultShort == null || resultShort.Count == 0)
            {
                return;
            }

            // The manager merges both older lists before the local caches are extended.
            await SpreadsCalculateManager.SpreadsMoreKlineAsync(resultLong.ToList(), resultShort.ToList());

            #region 更新数据

            // The lock object is static, so this lock is shared by every instance of the control.
            // Bars are taken from last to first, and a bar is added only if no cached bar has the
            // same DateTime. Added bars go to the end of the list.
            lock (_lockProdPost)
            {
                for (int i = resultLong.Count - 1; i >= 0; i--)
                {
                    if (!_firstProdKLines.Exists((a) => a.DateTime == resultLong[i].DateTime))
                    {
                        _firstProdKLines.Add(resultLong[i]);
                    }
                }
            }

            lock (_lockProdPost)
            {
                for (int i = resultShort.Count - 1; i >= 0; i--)
                {
                    if (!_secondProdKLines.Exists((a) => a.DateTime == resultShort[i].DateTime))
                    {
                        _secondProdKLines.Add(resultShort[i]);
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// 当加载更多时加锁，不让行情解析数据干扰
        /// </summary>
        private static readonly object _lockProdPost = new object();

        /// <summary>
        /// 加载第一页数据
        /// </summary>
        private async void QmtsRequireMoreData()
        {
            // Loads the first page. The token source is replaced first, so this load cancels any
            // other load still running and is itself canceled by the next one.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;

            // Called without a date or time, so the default date 0 and time -1 are passed to the
            // adapter.
            IList<KLineInfo> resultFirst = await GetKlines(_firstStock.ProdCode, _firstStock.MarketCode);

            if (token.IsCancellationRequested)
            {
                return;
            }

            // A null result becomes an empty list. The long cache is replaced before the short
            // fetch, so a cancellation between the two leaves a new long cache next to the old
            // short cache.
            _firstProdKLines = resultFirst != null ? resultFirst.ToList() : new List<KLineInfo>();

            IList<KLineInfo> resultSecond = await GetKlines(_nullStock.ProdCode, _nullStock.MarketCode);

            if (token.IsCancellationRequested)
            {
                return;
            }

            _secondProdKLines = resultSecond != null ? resultSecond.ToList() : new List<KLineInfo>();

            // Once both caches are replaced, the manager recomputes, and both charts are rebuilt
            // and published unless a newer load took over during an await.
            await SpreadsCalculateManager.InitKlineDataAsync(_firstProdKLines, _secondProdKLines);

            if (token.IsCancellationRequested)
            {
                return;
            }

            InitSpreadsSeries(SpreadsCalculateManager.SpreadsValues.ToList());
            InitStockSeries(SpreadsCalculateManager.UnCalculateDatas.ToList());
            ResetOrUpdateChartSpreadsSeries(token);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        private async Task<IList<KLineInfo>> GetKlines(string prodCode, string marketCode, int date = 0, int time = -1)
        {
            // The requested bar count comes from the KLineDataCount attached property on this
            // control.
            var dataCount = StockChartProperties.GetKLineDataCount(this);
            try
            {
                // The adapter call runs on a thread-pool task, so the blocking fetch does not hold
                // the UI thread.
                var task = Task.Run(() =>
             {
                 return QuaberixContext.QuoteAdapter.GetKLineByOffset(prodCode, marketCode, KLinePeriod.Day, date, time, dataCount);
             });
                var result = await task;

                // A non-empty result shorter than the requested count is taken to reach the start
                // of the product's history. IssueDate is set to the first bar's DateTime, or to
                // the later of that and the stored value. For example, asking for 3000 bars and
                // getting 800 sets IssueDate. With two legs, the later of their first dates is
                // kept.
                if (result.Count > 0 && result.Count < dataCount)
                {
                    if (SpreadsCalculateManager.IssueDate != null)
                    {
                        SpreadsCalculateManager.IssueDate = TimeZoneHelper.Max(SpreadsCalculateManager.IssueDate.Value, result.First().DateTime);
                    }
                    else
                    {
                        SpreadsCalculateManager.IssueDate = result.First().DateTime;
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                // Any exception is logged and null is returned. QmtsRequireMoreData turns null
                // into an empty list, and the history loader stops on it.
                QuoteLogger.Logger.LogException(e, "获取3000条数据", HSLogLevel.DEBUG);
                return null;
            }
        }

        /// <summary>
        /// 调整图表尺寸时更新相对值
        /// </summary>
        private void KlineChart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // On resize, the visible range changes, so the spread data is recomputed and
            // published, but only in day mode and once the chart exists.
            if (SpreadsCalculateManager != null && _klineStockChart != null && SpreadsCalculateManager.ChartType == StockChartType.Day)
            {
                ResetOrUpdateChartSpreadsSeries();
            }
        }

        /// <summary>
        /// 主题切换了
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // Applies the current theme's brushes again to titles, series and both charts.
            // Failures are only logged.
            try
            {
                if (_spreadsTitle != null)
                {
                    _spreadsTitle.Foreground = StockChartHelper.GetResource(QuoteResourceKeys.StockBlue);
                }

                if (_klineTopChartTitle != null && _klineTopChartTitle.CustomTitleLables != null)
                {
                    CustomChartTitleLable dateLabel = _klineTopChartTitle.CustomTitleLables.FirstOrDefault(x => x.IsDateTime);
                    if (dateLabel != null)
                    {
                        dateLabel.Foreground = StockChartHelper.GetResource(QuoteResourceKeys.StockBlue);
                    }
                }


                if (_firstStockTitle != null)
                {
                    // After a theme change, the leg labels use the up and down brushes that match
                    // their series colors, instead of the normal brushes set at load time.
                    _firstStockTitle.ChartTitles[0].Foreground = SystemCommomStyle.StockUpBrush;
                    _firstStockTitle.Foreground = SystemCommomStyle.StockUpBrush;
                }

                if (_nullStockTitle != null)
                {
                    _nullStockTitle.ChartTitles[0].Foreground = SystemCommomStyle.StockDownBrush;
                    _nullStockTitle.Foreground = SystemCommomStyle.StockDownBrush;
                }

                if (_ajustChartTitle != null && _ajustChartTitle.CustomTitleLables != null)
                {
                    CustomChartTitleLable dateLabel = _ajustChartTitle.CustomTitleLables.FirstOrDefault(x => x.IsDateTime);
                    if (dateLabel != null)
                    {
                        dateLabel.Foreground = StockChartHelper.GetResource(QuoteResourceKeys.StockBlue);
                    }
                }

                if (_klinePanle != null && _spreadsSerie != null)
                {
                    ChartPanelStyle(_klinePanle, _spreadsSerie, true);
                    _spreadsSerie.StrokeColor = SystemCommomStyle.StockNormalBrush.Color;
                    _spreadsSerie.UpColor = SystemCommomStyle.StockUpBrush.Color;
                    _spreadsSerie.DownColor = SystemCommomStyle.StockDownBrush.Color;
                }

                if (_klineStockChart != null)
                {
                    // SetChartStyle runs again so the background and zoom style follow the new
                    // theme, then the chart is redrawn.
                    SetChartStyle(_klineStockChart, false);
                    _klineStockChart.Update();
                }

                if (_ajustChartPanel != null && _firstStockSerie != null)
                {
                    ChartPanelStyle(_ajustChartPanel, _firstStockSerie, false);
                    _firstStockSerie.StrokeColor = SystemCommomStyle.StockUpBrush.Color;
                    _firstStockSerie.UpColor = SystemCommomStyle.StockUpBrush.Color;
                    _firstStockSerie.DownColor = SystemCommomStyle.StockUpBrush.Color;
                }
                if (_nullStockSerie != null)
                {
                    _nullStockSerie.StrokeColor = SystemCommomStyle.StockDownBrush.Color;
                    _nullStockSerie.UpColor = SystemCommomStyle.StockDownBrush.Color;
                    _nullStockSerie.DownColor = SystemCommomStyle.StockDownBrush.Color;
                }

                if (_ajustStockChart != null)
                {
                    SetChartStyle(_ajustStockChart, false);
                    _ajustStockChart.Update();
                }
            }
            catch (Exception e)
            {
                QuoteLogger.Logger.LogException(e, "即时行情界面切换主题", HSLogLevel.DEBUG);
            }
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            // Leg unsubscriptions are started but not awaited. The results are discarded, so
            // Dispose returns without waiting for them.
            if (_firstStock != null)
            {
                _ = QuoteUtil.UnSubscribeQuote(this, _firstStock.ProdCode, _firstStock.MarketCode);
            }
            if (_nullStock != null)
            {
                _ = QuoteUtil.UnSubscribeQuote(this, _nullStock.ProdCode, _nullStock.MarketCode);
            }
            // Detaching from the adapter and the event aggregator stops quote, connection and
            // theme callbacks from reaching this instance.
            QuaberixContext.QuoteAdapter.OnPublished -= OnPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected -= OnConnected;
            UcfContext.EventAggregator.Unsubscribe(this);
            // Detaches from the manager's data events and from OnStockChanged, so the manager no
            // longer calls back into this control.
            if (SpreadsCalculateManager != null)
            {
                SpreadsCalculateManager.OnSpreadsValuePublished -= CalculateManager_OnSpreadsValuePublished;
                SpreadsCalculateManager.OnMoreSpreadsValuesInit -= CalculateManager_OnMoreSpreadsValuesInit;
                SpreadsCalculateManager.OnStockChanged -= StockChange;
            }

            if (_ajustChartTitle != null)
            {
                _ajustChartTitle.Dispose();
            }

            if (_klineTopChartTitle != null)
            {
                _klineTopChartTitle.Dispose();
            }

            // Each chart's handlers are removed before the chart is disposed, so no
            // synchronisation handler runs against a disposed chart.
            if (_klineStockChart != null)
            {
                _klineStockChart.CrossHairPositionChanged -= KlineChart_CrossHairPositionChanged;
                _klineStockChart.CrossHairVisibilityChanged -= KlineChart_CrossHairVisibilityChanged;
                _klineStockChart.AfterZoomLevelChanged -= KlineChart_AfterZoomLevelChanged;
                _klineStockChart.FirstVisibleRecordChanged -= KlineChart_FirstVisibleRecordChanged;
                _klineStockChart.KeyUp -= KlineChart_KeyUp;
                _klineStockChart.CalendarMoving -= KlineChart_CalendarMoving;
                _klineStockChart.CalendarMoved -= KlineChart_CalendarMoved;
                _klineStockChart.RequireMoreData -= KlineChart_RequireMoreData;
                _klineStockChart.SizeChanged -= KlineChart_SizeChanged;
                _klineStockChart.Dispose();
            }

            if (_ajustStockChart != null)
            {
                _ajustStockChart.CrossHairPositionChanged -= SpreadsChart_CrossHairPositionChanged;
                _ajustStockChart.AfterZoomLevelChanged -= SpreadsChart_AfterZoomLevelChanged;
                _ajustStockChart.FirstVisibleRecordChanged -= SpreadsChart_FirstVisibleRecordChanged;
                _ajustStockChart.KeyUp -= KlineChart_KeyUp;
                _ajustStockChart.CrossHairVisibilityChanged -= SpreadsChart_CrossHairVisibilityChanged;
                _ajustStockChart.Dispose();
            }


        }
        #endregion
    }
}
