/*
 * Draws a two-leg spread analysis as two linked minute charts: an upper line-area of the spread
 * value and a lower chart that overlays both legs' prices. SetChart compares the bound
 * SpreadsCalculateManager's legs with the pair it already follows, re-subscribes the legs that
 * changed, rebuilds titles and series keys, and starts LoadLatestData. LoadLatestData fetches one
 * to ten days of minute trends per leg, derives trading periods, aligns time zones, hands
 * everything to the manager and redraws both charts from its results. Pushed quote snapshots are
 * merged into the cached minute lists under a shared lock and passed to the manager, and new
 * spread values from the manager's OnSpreadsValuePublished event are appended to the charts on the
 * dispatcher. Hotkeys set ChartType, the two charts mirror each other's crosshairs, theme messages
 * restyle everything, and Dispose removes what the constructor registered.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Quote.Model;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote
{
    // The series type, not the framework's global Standard namespace.
    using Standard = ModulusFE.Standard;

    /// <summary>
    /// Both charts are looked up by these names in OnComponentContentInitialized; if the template
    /// lacks one, its field stays null and its crosshair and visibility handlers are never
    /// attached.
    /// </summary>
    [TemplatePart(Name = "PART_SpreadsChart", Type = typeof(StockChartX))]
    [TemplatePart(Name = "PART_PriceChart", Type = typeof(StockChartX))]
    public class QuaberixQuoteSpreadsTrendChart : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        // 保证分时数据读写同步
        private static readonly object lockobj = new object();
        /// <summary>
        /// The spreads chart holds one line-area series keyed by spreadsCodeKey; the price chart
        /// holds two Standard series keyed by longCodeKey and shortCodeKey.
        /// </summary>
        private StockChartX _spreadsStockChart;
        private StockChartX _priceStockChart;
        /// <summary>
        /// ClearChart and the update methods index the labels of these title bars by position, so
        /// they rely on the order in which OnComponentContentInitialized adds them.
        /// </summary>
        private QuaberixQuoteCustomChartTitleBar _spreadsChartTitleBar;
        private QuaberixQuoteCustomChartTitleBar _priceChartTitleBar;
        private BaseTitle _spreadsTitle;
        private CustomChartTitleLable _longChartTitleLable;
        private CustomChartTitleLable _shortChartTitleLable;
        /// <summary>
        /// Series names on the price chart. ClearChart rebuilds them from the instrument names plus
        /// ratio and offset, and SetChart then prefixes one character. UpdateKlineChartData and the
        /// live append handler must use the same strings to reach the same series.
        /// </summary>
        private string longCodeKey;
        private string shortCodeKey;
        /// <summary>
        /// Both legs' ProdCode joined, set in SetChart; it serves as the spreads series name and as
        /// the spreads chart Symbol.
        /// </summary>
        private string spreadsCodeKey;
        /// <summary>
        /// The update methods create panels and series lazily, and SetChartToNull sets them back to
        /// null, so a null panel means the next update adds a fresh one.
        /// </summary>
        private ChartPanel _spreadsChartPanel;
        private ChartPanel _priceChartPanel;
        private LineArea _spreadsChartLineSeries;
        private Standard _longCodeChartBarSeries;
        private Standard _shortCodeChartBarSeries;
        /// <summary>
        /// Snapshots of the pair this control is subscribed to. SetChart compares them by ProdCode
        /// and MarketCode with the manager's legs to decide what to unsubscribe and resubscribe.
        /// Null means there is no active pair, and ClearChart then shows the load-failure title.
        /// </summary>
        private QuoteSnapshot _longSnapshotsKlineXType;
        private QuoteSnapshot _shortSnapshotKlineXType;
        // 订阅请求取消
        private CancellationTokenSource cts = new CancellationTokenSource();
        //品种A所属交易时段
        private TradePeriods LongCodeTradePeriods;
        //品种B所属交易时段
        private TradePeriods shortCodeTradePeriods;
        //品种A分时走势
        private List<TrendInfo> _longCodeTrendInfos;
        //品种B分时走势
        private List<TrendInfo> _shortCodeTrendInfos;

        /// <summary>
        /// Number of days loaded, from 1 to 10. LoadLatestData sets it from ChartType, and the
        /// previous/next hotkeys read it to stop at the ends of that range.
        /// </summary>
        private int _chartDayCount = 1;
        private readonly RegisterKeyCommand _spKeyCommand;
        private bool _updateChartFlag = true;
        /// <summary>
        /// Changing the manager moves the spread-value handler from the old instance to the new one
        /// through OnSpreadsCalculateManagerChanged.
        /// </summary>
        public static readonly DependencyProperty SpreadsCalculateManagerProperty = DependencyProperty.Register("SpreadsCalculateManager", typeof(SpreadsCalculateManager), typeof(QuaberixQuoteSpreadsTrendChart), new PropertyMetadata(null, OnSpreadsCalculateManagerChanged));
        /// <summary>
        /// Defaults to SingleDay and binds two-way, so a ChartType set by a hotkey flows back to a
        /// bound source.
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty = DependencyProperty.Register("ChartType", typeof(StockChartType), typeof(QuaberixQuoteSpreadsTrendChart), new FrameworkPropertyMetadata(StockChartType.SingleDay)
        {
            BindsTwoWayByDefault = true,
        });
        public static readonly DependencyProperty PriceStockVisibilityProperty = DependencyProperty.Register("PriceStockVisibility", typeof(Visibility), typeof(QuaberixQuoteSpreadsTrendChart), new FrameworkPropertyMetadata(Visibility.Visible));

        public SpreadsCalculateManager SpreadsCalculateManager
        {
            get { return (SpreadsCalculateManager)GetValue(SpreadsCalculateManagerProperty); }
            set { SetValue(SpreadsCalculateManagerProperty, value); }
        }

        public StockChartType ChartType
        {
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }

        public Visibility PriceStockVisibility
        {
            get { return (Visibility)GetValue(PriceStockVisibilityProperty); }
            set { SetValue(PriceStockVisibilityProperty, value); }
        }

        /// <summary>
        /// 分析方式
        /// </summary>
        public AnalysisType AnalysisType { get; set; }

        static QuaberixQuoteSpreadsTrendChart()
        {
            //This OverrideMetadata call tells the system that this element wants to provide a style that is different than its base class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSpreadsTrendChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSpreadsTrendChart)));
        }

        /// <summary>
        /// Registers hotkeys, quote adapter handlers and the event aggregator subscription, and
        /// Dispose removes each of them. Until Dispose runs, the adapter's events keep delegates
        /// that reference this instance.
        /// </summary>
        public QuaberixQuoteSpreadsTrendChart()
        {
            // Placeholder series names, used until ClearChart derives real ones from the
            // instrument names.
            longCodeKey = "LongKey";
            shortCodeKey = "ShortKey";
            spreadsCodeKey = "";

            //以下为热键注册
            _spKeyCommand = new RegisterKeyCommand(KeyCommandNewQuoteHandle);
            // All twelve gestures go to KeyCommandNewQuoteHandle, which tells them apart by topic,
            // so these first-argument strings must match its case labels exactly.
            HotKeyManager.RegisterHotKey("上一周期", "切换至上一周期", this, _spKeyCommand, new KeyGesture(Key.Up));
            HotKeyManager.RegisterHotKey("下一周期", "切换至下一周期", this, _spKeyCommand, new KeyGesture(Key.Down));
            HotKeyManager.RegisterHotKey("Alt+1", "Alt+1键盘消息", this, _spKeyCommand, new KeyGesture(Key.D1, ModifierKeys.Alt));
            HotKeyManager.RegisterHotKey("Alt+2", "Alt+2键盘消息", this, _spKeyCommand, new KeyGesture(Key.D2, ModifierKeys.Alt));
            HotKeyManager.RegisterHotKey("Alt+3", "Alt+3键盘消息", this, _spKeyCommand, new KeyGesture(Key.D3, ModifierKeys.Alt));
            HotKeyManager.RegisterHotKey("Alt+4", "Alt+4键盘消息", this, _spKeyCommand, new KeyGesture(Key.D4, ModifierKeys.Alt));
            HotKeyManager.RegisterHotKey("Alt+5", "Alt+5键盘消息", this, _spKeyCommand, new KeyGesture(Key.D5, ModifierKeys.Alt));
            HotKeyManager.RegisterHotKey("Alt+6", "Alt+6键盘消息", this, _spKeyCommand, new KeyGesture(Key.D6, ModifierKeys.Alt));
            HotKeyManager.RegisterHotKey("Alt+7", "Alt+7键盘消息", this, _spKeyCommand, new KeyGesture(Key.D7, ModifierKeys.Alt));
            HotKeyManager.RegisterHotKey("Alt+8", "Alt+8键盘消息", this, _spKeyCommand, new KeyGesture(Key.D8, ModifierKeys.Alt));
            HotKeyManager.RegisterHotKey("Alt+9", "Alt+9键盘消息", this, _spKeyCommand, new KeyGesture(Key.D9, ModifierKeys.Alt));
            HotKeyManager.RegisterHotKey("Alt+0", "Alt+0键盘消息", this, _spKeyCommand, new KeyGesture(Key.D0, ModifierKeys.Alt));

            // Each of these handlers re-posts its work to this control's Dispatcher at
            // ApplicationIdle priority before it touches fields or charts.
            QuaberixContext.QuoteAdapter.OnPublished += new OnQuotePublishedEventHandler(QuoteAdapter_OnPublished);
            QuaberixContext.QuoteAdapter.OnMarketInitialized += new OnMarketInitializedEventHandler(QuoteAdapter_OnMarketInitialized);
            QuaberixContext.QuoteAdapter.OnConnected += new OnServerStatusChangedEventHandler(QuoteAdapter_OnConnected);

            // This subscription is what delivers ThemeChangedMessage to MsgHandle.
            UcfContext.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Looks up the template parts once content is initialized, applies the shared chart style,
        /// and cross-wires crosshair events between the two charts. It also builds the title labels
        /// that ClearChart later edits by index.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            _spreadsStockChart = VisualTreeOper.FindFirstVisualChild<StockChartX>(this, "PART_SpreadsChart");
            _priceStockChart = VisualTreeOper.FindFirstVisualChild<StockChartX>(this, "PART_PriceChart");
            if (_spreadsStockChart != null)
            {
                InitSpreadsChartStyle(_spreadsStockChart);
                _spreadsStockChart.CrossHairPositionChanged += _spreadsStockChart_CrossHairPositionChanged;
                _spreadsStockChart.CrossHairVisibilityChanged += _spreadsStockChart_CrossHairVisibilityChanged;
            }
            if (_priceStockChart != null)
            {
                InitSpreadsChartStyle(_priceStockChart);
                _priceStockChart.CrossHairPositionChanged += _priceStockChart_CrossHairPositionChanged;
                _priceStockChart.CrossHairVisibilityChanged += _priceStockChart_CrossHairVisibilityChanged;
                _priceStockChart.IsVisibleChanged += _priceStockChart_IsVisibleChanged;
            }

            // The spreads title bar gets two labels: index 0 shows the date and time, and index 1
            // (test2) holds _spreadsTitle with the pair formula. ClearChart and
            // UpdateFilialeChartData address them by these positions.
            _spreadsChartTitleBar = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteCustomChartTitleBar>(this, "PART_SpreadsTrendLineChart_TitleBar");
            if (_spreadsChartTitleBar != null)
            {
                _spreadsTitle = new BaseTitle()
                {
                    Foreground = StockChartHelper.GetResource("FontNormalBrush"),
                };
                CustomChartTitleLable test2 = new CustomChartTitleLable()
                {
                    IsForegroundChange = true
                };
                test2.ChartTitles.Add(_spreadsTitle);
                _spreadsChartTitleBar.CustomTitleLables.Add(new CustomChartTitleLable()
                {
                    IsDateTime = true,
                    Foreground = StockChartHelper.GetResource("FontNormalBrush")
                });
                _spreadsChartTitleBar.CustomTitleLables.Add(test2);
            }
            // The price title bar gets the date label at index 0, then the long leg label in the
            // up color and the short leg label in the down color. ClearChart removes and re-adds
            // the two leg labels, so they always end up after the date label.
            _priceChartTitleBar = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteCustomChartTitleBar>(this, "PART_QuotePriceChart_TitleBar");
            if (_priceChartTitleBar != null)
            {
                _longChartTitleLable = new CustomChartTitleLable();
                _longChartTitleLable.ChartTitles.Add(new BaseTitle() { Foreground = SystemCommomStyle.StockUpBrush });
                _longChartTitleLable.Foreground = SystemCommomStyle.StockUpBrush;
                _shortChartTitleLable = new CustomChartTitleLable();
                _shortChartTitleLable.ChartTitles.Add(new BaseTitle() { Foreground = SystemCommomStyle.StockDownBrush });
                _shortChartTitleLable.Foreground = SystemCommomStyle.StockDownBrush;
                _priceChartTitleBar.CustomTitleLables.Add(new CustomChartTitleLable()
                {
                    IsDateTime = true,
                    Foreground = StockChartHelper.GetResource("FontNormalBrush")
                });
                _priceChartTitleBar.CustomTitleLables.Add(_longChartTitleLable);
                _priceChartTitleBar.CustomTitleLables.Add(_shortChartTitleLable);
            }
        }

        #region 方法

        /// <summary>
        /// 使用对应匹配类型的K线图参数，默认为日K线
        /// </summary>
        /// <param name="chartType"></param>
        public async void SetChart(StockChartType chartType)
        {
            // Runs as async void, so callers cannot await it, and any exception is caught and
            // logged here. Order of steps: drop subscriptions for changed legs, store the new
            // snapshots, rebuild titles and keys, then either clear the charts when trading
            // sections are missing or start LoadLatestData, and finally subscribe the changed
            // legs.
            try
            {
                var longSnapshot = SpreadsCalculateManager.LongStock;
                var shortSnapshot = SpreadsCalculateManager.ShortStock;
                if (longSnapshot == null || shortSnapshot == null
                    || longSnapshot?.MarketInfo == null || shortSnapshot?.MarketInfo == null)
                {
                    // When either snapshot or its MarketInfo is missing, both old subscriptions
                    // are dropped and the stored snapshots are cleared.
                    // ClearChart then shows the load-failure titles.
                    await QuoteUtil.UnSubscribeQuote(this, _longSnapshotsKlineXType?.ProdCode, _longSnapshotsKlineXType?.MarketCode);
                    await QuoteUtil.UnSubscribeQuote(this, _shortSnapshotKlineXType?.ProdCode, _shortSnapshotKlineXType?.MarketCode);
                    _longSnapshotsKlineXType = null;
                    _shortSnapshotKlineXType = null;
                    ClearChart();
                    _longCodeTrendInfos?.Clear();
                    _shortCodeTrendInfos?.Clear();
                    SetChartToNull();
                    return;
                }

                // Stored before loading because LoadLatestData reads ChartType to choose how many
                // days to fetch.
                ChartType = chartType;
                bool longCodeNeedSub = true;
                bool shortCodeNeedSub = true;

                //品种A合约切换
                if (_longSnapshotsKlineXType != null)
                {
                    // A leg counts as changed only if its product code or market code differs. For
                    // an unchanged leg the earlier snapshot object is kept, so later reads of
                    // Name, MarketInfo and ChangeBasePrice use that object, not the manager's new
                    // one.
                    longCodeNeedSub = _longSnapshotsKlineXType.ProdCode != longSnapshot.ProdCode || _longSnapshotsKlineXType.MarketCode != longSnapshot.MarketCode;
                    if (longCodeNeedSub)
                    {
                        await QuoteUtil.UnSubscribeQuote(this, _longSnapshotsKlineXType.ProdCode, _longSnapshotsKlineXType.MarketCode);
                    }
                }

                //品种B合约切换
                if (_shortSnapshotKlineXType != null)
                {
                    shortCodeNeedSub = _shortSnapshotKlineXType.ProdCode != shortSnapshot.ProdCode || _shortSnapshotKlineXType.MarketCode != shortSnapshot.MarketCode;
                    if (shortCodeNeedSub)
                    {
                        await QuoteUtil.UnSubscribeQuote(this, _shortSnapshotKlineXType.ProdCode, _shortSnapshotKlineXType.MarketCode);
                    }
                }


                if (longCodeNeedSub)
                {
                    _longSnapshotsKlineXType = longSnapshot;
                }

                if (shortCodeNeedSub)
                {
                    _shortSnapshotKlineXType = shortSnapshot;
                }

                // Runs after the stored snapshots are updated, so titles and series keys are built
                // from the current pair.
                ClearChart();

                // Example: long ProdCode "A1" and short ProdCode "B1" give the spreads key "A1B1".
                spreadsCodeKey = _longSnapshotsKlineXType.ProdCode + _shortSnapshotKlineXType.ProdCode;
                // ClearChart has just rebuilt both keys from the names, so each call adds exactly
                // one prefix character. The spreads title was already written from the unprefixed
                // text, so the series names differ from the title by that character.
                longCodeKey = "长" + longCodeKey;
                shortCodeKey = "短" + shortCodeKey;
                //进行加载前会先判断交易时段是否正确，不正确会清空图表，并且不会触发后面的加载数据行为。
                if ((_longSnapshotsKlineXType.MarketInfo.TradeSections == null || _longSnapshotsKlineXType.MarketInfo.TradeSections.Count == 0)
                   || (_shortSnapshotKlineXType.MarketInfo.TradeSections == null || _shortSnapshotKlineXType.MarketInfo.TradeSections.Count == 0))
                {
                    //清空价差图和价格图
                    SetChartToNull();

                    // With no trading sections the charts are emptied and no load starts. Changed
                    // legs are still subscribed, without awaiting, so live quotes keep arriving
                    // for them.
                    if (longCodeNeedSub) QuoteUtil.SubscribeQuote(this, _longSnapshotsKlineXType.ProdCode, _longSnapshotsKlineXType.MarketCode);
                    if (shortCodeNeedSub) QuoteUtil.SubscribeQuote(this, _shortSnapshotKlineXType.ProdCode, _shortSnapshotKlineXType.MarketCode);
                    return;
                }

                //取消之前的加载任务
                cts?.Cancel();
                // Cancelling the previous source signals any earlier LoadLatestData still running.
                // That method checks its token only after each awaited fetch, so a stale load
                // stops at its next checkpoint and does not store or draw its data over the new
                // pair's.
                cts?.Dispose();
                cts = new CancellationTokenSource();
                var token = cts.Token;
                // Not awaited: the subscriptions below go ahead while the fetches run, and the
                // returned Task is discarded.
                LoadLatestData(token);

                // Only changed legs are subscribed, matching the unsubscribes above, so an
                // unchanged leg keeps its one existing subscription.
                if (longCodeNeedSub) QuoteUtil.SubscribeQuote(this, _longSnapshotsKlineXType.ProdCode, _longSnapshotsKlineXType.MarketCode);
                if (shortCodeNeedSub) QuoteUtil.SubscribeQuote(this, _shortSnapshotKlineXType.ProdCode, _shortSnapshotKlineXType.MarketCode);
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex);
            }
        }
        #endregion

        /// <summary>
        /// 用于价差图加载时自动请求全量数据
        /// </summary>
        public void ReloadSpreads()
        {
            try
            {
                // Rebuilds both charts from the trend lists and trading periods already cached by
                // LoadLatestData, without fetching anything. It returns early when the manager or
                // either leg's StockCodeKey is missing.
                if (SpreadsCalculateManager == null ||
                    SpreadsCalculateManager.CalculateModel.LongStock.StockCodeKey == null ||
                    SpreadsCalculateManager.CalculateModel.ShortStock.StockCodeKey == null) return;

                ClearChart();

                // The manager is fed the shared trend lists inside the lock, so CovertToSnapshot
                // cannot add a point while they are being consumed.
                lock (lockobj)
                {
                    SpreadsCalculateManager.CalcSpreadsTradePeriods(LongCodeTradePeriods, shortCodeTradePeriods);
                    SpreadsCalculateManager.InitTrendData(_longCodeTrendInfos, _shortCodeTrendInfos);
                    // Without unpaired prices or trading periods there is nothing to draw, so both
                    // charts are cleared.
                    if (!SpreadsCalculateManager.UnCalculateDatas.Any() || !SpreadsCalculateManager.TradePeriods.Any())
                    {
                        //清空价差图和价格图
                        SetChartToNull();
                        return;
                    }
                    UpdateFilialeChartData(SpreadsCalculateManager.SpreadsValues.ToList());
                    UpdateKlineChartData(SpreadsCalculateManager.UnCalculateDatas.ToList());
                    // Section statistics are computed from the same SpreadsValues just drawn, then
                    // raised through the manager.
                    SpreadsCalculateManager.RaiseSpreadsDataPublished(SpreadsCalculateManager.CalculateSectionSpreadsData(SpreadsCalculateManager.SpreadsValues.ToList()));
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
            }
        }

        #region 辅助方法

        /// <summary>
        /// 清空并重新设置图表标题
        /// </summary>
        void ClearChart()
        {
            //价差图标题
            _spreadsChartTitleBar.CustomTitleLables[0].Value = _spreadsChartTitleBar.NullDisplayString;
            // Precondition: both title bars were found and filled in
            // OnComponentContentInitialized. Index 0 is the date label on both bars, and index 1
            // on the spreads bar holds the formula title.
            _spreadsChartTitleBar.CustomTitleLables[0].ChartTitles.Clear();
            //价格图标题
            _priceChartTitleBar.CustomTitleLables[0].Value = _priceChartTitleBar.NullDisplayString;
            _priceChartTitleBar.CustomTitleLables[0].ChartTitles.Clear();
            //移除品种标题
            _spreadsChartTitleBar.CustomTitleLables[1].ChartTitles.Remove(_spreadsTitle);
            // Removing the leg labels and re-adding them below keeps them after the date label and
            // prevents duplicates when ClearChart runs repeatedly.
            _priceChartTitleBar.CustomTitleLables.Remove(_longChartTitleLable);
            _priceChartTitleBar.CustomTitleLables.Remove(_shortChartTitleLable);

            // Failure path: with either leg missing, both date labels show the failure text,
            // values are blanked and the price chart is hidden. SetChart and the stock-changed
            // handler take this path after nulling the snapshots.
            if (_longSnapshotsKlineXType == null || _shortSnapshotKlineXType == null)
            {
                _spreadsChartTitleBar.CustomTitleLables[0].ChartTitles.Add(
                    new BaseTitle() { Title = $"数据加载失败", Foreground = _spreadsChartTitleBar.CustomTitleLables[0].Foreground });
                _spreadsChartTitleBar.CustomTitleLables[0].Value = string.Empty;
                _spreadsChartTitleBar.CustomTitleLables[1].Value = string.Empty;
                _priceChartTitleBar.CustomTitleLables[0].ChartTitles.Add(
                    new BaseTitle() { Title = $"数据加载失败", Foreground = _priceChartTitleBar.CustomTitleLables[0].Foreground });
                _priceChartTitleBar.CustomTitleLables[0].Value = string.Empty;
                _priceStockChart.Visibility = Visibility.Hidden;
                return;
            }
            //计算方式
            var calculateMode = SpreadsCalculateManager.CalculateModel.CalculateMode == CalculateMode.Division
                ? "比值"
                : "差值";

            // Builds the long key as the name, turns it into "ratio × name" when the ratio is not
            // 1, and appends " ＋ offset" when the offset is not 0. Example: name "A", ratio 2,
            // offset 5 give "2 × A ＋ 5".
            longCodeKey = $"{_longSnapshotsKlineXType.Name}";
            _longChartTitleLable.ChartTitles[0].Title = _longSnapshotsKlineXType.Name;
            _longChartTitleLable.Value = _priceChartTitleBar.NullDisplayString;
            _priceChartTitleBar.CustomTitleLables.Add(_longChartTitleLable);
            if (SpreadsCalculateManager.CalculateModel.LongStock.Ratio != 1.0M)
            {
                longCodeKey = SpreadsCalculateManager.CalculateModel.LongStock.Ratio + " × " + longCodeKey;
            }

            if (SpreadsCalculateManager.CalculateModel.LongStock.OffsetValue != 0.0M)
            {
                longCodeKey = longCodeKey + " ＋ " + SpreadsCalculateManager.CalculateModel.LongStock.OffsetValue;
            }

            // The short key follows the same rules as the long key; with ratio 1 and offset 0 it
            // is just the name.
            shortCodeKey = $"{_shortSnapshotKlineXType.Name}";
            _shortChartTitleLable.ChartTitles[0].Title = _shortSnapshotKlineXType.Name;
            _shortChartTitleLable.Value = _priceChartTitleBar.NullDisplayString;
            _priceChartTitleBar.CustomTitleLables.Add(_shortChartTitleLable);
            if (SpreadsCalculateManager.CalculateModel.ShortStock.Ratio != 1.0M)
            {
                shortCodeKey = SpreadsCalculateManager.CalculateModel.ShortStock.Ratio + " × " + shortCodeKey;
            }

            if (SpreadsCalculateManager.CalculateModel.ShortStock.OffsetValue != 0.0M)
            {
                shortCodeKey = shortCodeKey + " ＋ " + SpreadsCalculateManager.CalculateModel.ShortStock.OffsetValue;
            }

            // Example: long "2 × A ＋ 5" and short "B" in difference mode give "(2 × A ＋ 5)差值(B)";
            // Division mode puts 比值 in the middle.
            _spreadsTitle.Title = "(" + longCodeKey + ")" + calculateMode + "(" + shortCodeKey + ")";
            _spreadsChartTitleBar.CustomTitleLables[1].ChartTitles.Add(_spreadsTitle);
            _spreadsChartTitleBar.CustomTitleLables[1].Value = _spreadsChartTitleBar.NullDisplayString;
            // Shows the price chart again after the failure path hid it, once a valid pair is
            // present.
            if (_priceStockChart.Visibility == Visibility.Hidden)
            {
                _priceStockChart.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Property-changed callback: detaches the handler from the old manager, then attaches it
        /// to the new one. A null new value leaves the control detached.
        /// </summary>
        private static void OnSpreadsCalculateManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = d as QuaberixQuoteSpreadsTrendChart;
            if (chart == null)
            {
                return;
            }
            var oldManager = e.OldValue as SpreadsCalculateManager;
            if (oldManager != null)
            {
                oldManager.OnSpreadsValuePublished -= new SpreadsValuePublishHandleEvent(chart.SpreadsCalculateManager_OnSpreadsValuePublished);
            }
            chart.SubscribeSpreadsCalculateManager();
        }

        private void SubscribeSpreadsCalculateManager()
        {
            if (SpreadsCalculateManager == null)
            {
                return;
            }
            // Removing before adding keeps at most one subscription, even if this runs twice for
            // the same manager.
            SpreadsCalculateManager.OnSpreadsValuePublished -= new SpreadsValuePublishHandleEvent(SpreadsCalculateManager_OnSpreadsValuePublished);
            SpreadsCalculateManager.OnSpreadsValuePublished += new SpreadsValuePublishHandleEvent(SpreadsCalculateManager_OnSpreadsValuePublished);
        }

        /// <summary>
        /// 切换热键的数量
        /// </summary>
        /// <param name="input"></param>
        private bool KeyCommandNewQuoteHandle(KeyCommandParameter input)
        {
            // Returns false for every topic. Up and Down step ChartType by one within the 1 to 10
            // day range, judged by _chartDayCount, which reflects the last load and not
            // necessarily the current ChartType. Alt+digit jumps directly, with Alt+0 meaning ten
            // days.
            switch (input.Topic)
            {
                case "上一周期":
                    if (_chartDayCount > 1)
                    {
                        // When stepping down from two days, SingleDay is set explicitly; otherwise
                        // the result is the enum value one below the current one.
                        ChartType = _chartDayCount == 2 ? StockChartType.SingleDay : ChartType - 1;// 主要是考虑这个枚举类型，就可以方便进行修改赋值
                    }
                    break;
                case "下一周期":
                    if (_chartDayCount < 10)
                    {
                        // From SingleDay the next step is Day2, set explicitly; otherwise the
                        // result is the enum value one above. At _chartDayCount 10 the key does
                        // nothing.
                        ChartType = ChartType == StockChartType.SingleDay ? StockChartType.Day2 : ChartType + 1;// 主要是考虑这个枚举类型，就可以方便进行修改赋值
                    }
                    break;
                case "Alt+1":
                    ChartType = StockChartType.SingleDay;
                    break;
                case "Alt+2":
                    ChartType = StockChartType.Day2;
                    break;
                case "Alt+3":
                    ChartType = StockChartType.Day3;
                    break;
                case "Alt+4":
                    ChartType = StockChartType.Day4;
                    break;
                case "Alt+5":
                    ChartType = StockChartType.Day5;
                    break;
                case "Alt+6":
                    ChartType = StockChartType.Day6;
                    break;
                case "Alt+7":
                    ChartType = StockChartType.Day7;
                    break;
                case "Alt+8":
                    ChartType = StockChartType.Day8;
                    break;
                case "Alt+9":
                    ChartType = StockChartType.Day9;
                    break;
                case "Alt+0":
                    ChartType = StockChartType.Day10;
                    break;
            }
            // Every topic, including an unmatched one, refocuses the control and records a
            // behavior entry with the current ChartType name and both leg codes.
            Focus();
            // The behavior type depends only on AnalysisType.
            var type = AnalysisType == AnalysisType.SpreadsAnalysis ? "Q018_网页版分析器_价差折线图_5日" : "Q018_本地版分析器_价差折线图_5日";
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior(type,
                new KeyValuePair<string, object>("选择的日期", (TypeSelectorHelper.GetNameByStockChartType(ChartType) ?? "")),
                new KeyValuePair<string, object>("一级面板", "价差图和价格图"),
                new KeyValuePair<string, object>("长期合约", CodeKeyALLLongCodeKey() ?? ""),
                new KeyValuePair<string, object>("短期合约", CodeKeyALLShortCodeKey() ?? "")
            );
            return false;
        }

        /// <summary>
        /// Returns "ProdCode_MarketCode" for the long leg, or an empty string when no leg is set.
        /// Example: product "A1" on market "M" gives "A1_M".
        /// </summary>
        string CodeKeyALLLongCodeKey()
        {
            if (_longSnapshotsKlineXType == null)
                return string.Empty;
            return _longSnapshotsKlineXType.ProdCode + "_" + _longSnapshotsKlineXType.MarketCode;
        }
        string CodeKeyALLShortCodeKey()
        {
            if (_shortSnapshotKlineXType == null)
                return string.Empty;
            return _shortSnapshotKlineXType.ProdCode + "_" + _shortSnapshotKlineXType.MarketCode;
        }

        //将推送的行情快照合并到分时数据
        void CovertToSnapshot(QuoteSnapshot snapshot)
        {
            // Merges one pushed snapshot into the cached minute lists and forwards its price to
            // the manager. It returns quietly when the manager, the price chart, the model or
            // either leg is missing, or when the manager is in Day mode.
            if (SpreadsCalculateManager == null) return;
            if (_priceStockChart == null) return;
            if (SpreadsCalculateManager.CalculateModel == null) return;
            if (_longSnapshotsKlineXType == null || _shortSnapshotKlineXType == null) return;

            if (SpreadsCalculateManager.ChartType == StockChartType.Day)
            {
                return;
            }

            // Only snapshots for one of the two followed products get through; only ProdCode is
            // compared, not MarketCode.
            if (snapshot.ProdCode != _longSnapshotsKlineXType.ProdCode && snapshot.ProdCode != _shortSnapshotKlineXType.ProdCode)
            {
                return;
            }

            //排除掉不需要的消息
            if (snapshot.TradeStatus == TradeStatus.Start || snapshot.TradeStatus == TradeStatus.NoTrade ||
                snapshot.TradeStatus == TradeStatus.Unknow || snapshot.TradeStatus == TradeStatus.PreTrade)
            {
                return;
            }


            //初始的时候图表的信息是否为空
            if (string.IsNullOrEmpty(_priceStockChart.Symbol) || string.IsNullOrEmpty(_spreadsStockChart.Symbol))
            {
                // The update methods set Symbol when they draw data, and SetChartToNull empties
                // it. So ticks are ignored until both charts have been drawn at least once.
                return;
            }

            // A tick without a time cannot be placed on a minute.
            if (snapshot.DataTime == DateTime.MinValue)
            {
                return;
            }
            DateTime date = snapshot.DataTime;
            // Truncates the time to the minute and moves it to the next minute, so a tick belongs
            // to the minute that ends after it. Example: 10:15:42.300 becomes 10:15:00, then
            // 10:16:00.
            date = date.AddSeconds(-date.Second).AddMilliseconds(-date.Millisecond).AddMinutes(1);


            TrendInfo tempInfo;
            // If both legs share a ProdCode, both branches run. Any return in this long branch
            // also skips the short branch.
            if (snapshot.ProdCode == _longSnapshotsKlineXType.ProdCode)
            {
                //分时数据为空，即第一次加载，无需保存该推送数据
                if (_longCodeTrendInfos.Count == 0)
                {
                    return;
                }

                // The period check uses the rounded time before time-zone conversion; a minute
                // outside every long period is dropped.
                var b = LongCodeTradePeriods.Exists(x => x.Contains(date));
                //若此时间不在交易时间内，剔除此条数据
                if (!b)
                {
                    return;
                }

                //获取此时间的品种所在时区的时间。
                date = SpreadsCalculateManager.DateTimeConvert(date, true);
                // Find matches on the converted minute. LoadLatestData converted the stored points
                // the same way, so a tick in an already loaded minute updates that point's Price,
                // and a tick in a new minute appends a point built from the snapshot's fields.
                lock (lockobj)
                {

                    tempInfo = _longCodeTrendInfos.Find(x => x.DateTime == date);
                    if (tempInfo != null)
                    {
                        tempInfo.Price = snapshot.LastPrice;
                    }
                    else
                    {
                        tempInfo = new TrendInfo()
                        {
                            ProdCode = snapshot.ProdCode,
                            DateTime = date,
                            Price = snapshot.LastPrice,
                            AvgPrice = snapshot.WAvgPrice,
                            IndexFallTrend = snapshot.IndexFallTrend,
                            IndexRiseTrend = snapshot.IndexRiseTrend,
                            Position = snapshot.Position
                        };
                        _longCodeTrendInfos.Add(tempInfo);
                    }
                }

                // Called outside the lock with the converted minute, so the manager sees the same
                // timestamp as the cached point.
                SpreadsCalculateManager.AddLongQuoteSnapshots(snapshot.LastPrice, date);
            }

            // Mirrors the long branch for the short leg, using its own periods and isLong false
            // for conversion.
            if (snapshot.ProdCode == _shortSnapshotKlineXType.ProdCode)
            {
                if (_shortCodeTrendInfos.Count == 0)
                {
                    return;
                }

                // The same period check against the short leg's periods, again before conversion.
                var b = shortCodeTradePeriods.Exists(x => x.Contains(date));
                if (!b)
                {
                    return;
                }

                //获取此时间的品种所在时区的时间。
                date = SpreadsCalculateManager.DateTimeConvert(date, false);
                lock (lockobj)
                {

                    tempInfo = _shortCodeTrendInfos.Find(x => x.DateTime == date);
                    if (tempInfo != null)
                    {
                        tempInfo.Price = snapshot.LastPrice;
                    }
                    else
                    {
                        tempInfo = new TrendInfo()
                        {
                            ProdCode = snapshot.ProdCode,
                            DateTime = date,
                            Price = snapshot.LastPrice,
                            AvgPrice = snapshot.WAvgPrice,
                            IndexFallTrend = snapshot.IndexFallTrend,
                            IndexRiseTrend = snapshot.IndexRiseTrend,
                            Position = snapshot.Position
                        };
                        _shortCodeTrendInfos.Add(tempInfo);
                    }
                }
                // Forwards the short price with the converted minute, as the long branch does.
                SpreadsCalculateManager.AddShortQuoteSnapshots(snapshot.LastPrice, date);
            }
        }

        /// <summary>
        /// 处理图表鼠标十字线的显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _spreadsStockChart_CrossHairPositionChanged(object sender, StockChartX.CrossHairLocationChangedEventArgs e)
        {
            // Only moves whose Source is neither keyboard nor mouse are copied to the price chart;
            // this handler does not mirror keyboard or mouse moves.
            if ((e.Source != CrossHairsMoveType.Keyboard) && (e.Source != CrossHairsMoveType.Mouse))
            {
                _priceStockChart.CrossHairsPosition = e.Position;
            }
        }

        /// <summary>
        /// 处理图表鼠标十字线的显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _priceStockChart_CrossHairPositionChanged(object sender, StockChartX.CrossHairLocationChangedEventArgs e)
        {
            // Same rule in the other direction: non-keyboard, non-mouse moves on the price chart
            // are copied to the spreads chart.
            if ((e.Source != CrossHairsMoveType.Keyboard) && (e.Source != CrossHairsMoveType.Mouse))
            {
                _spreadsStockChart.CrossHairsPosition = e.Position;
            }
        }

        /// <summary>
        /// 处理图表鼠标十字线的显示
        /// 价格图表的十字光标可见性处理逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _priceStockChart_CrossHairVisibilityChanged(object sender, StockChartX.CrossHairVisibilityChangedEventArgs e)
        {
            // Copies the info-panel switch to the spreads chart first. When the price crosshair
            // appears, the price chart shows horizontal text only and the spreads chart shows just
            // a vertical line with its time text at the same position. Otherwise the spreads
            // crosshair is hidden entirely.
            _spreadsStockChart.ShowInfoPanelAndCrossHairs = _priceStockChart.ShowInfoPanelAndCrossHairs;
            if (e.Visibility == Visibility.Visible && _spreadsStockChart.ShowInfoPanelAndCrossHairs)
            {
                _priceStockChart.CrossHairsVisibility = new CrossHairsVisibilityType();
                _priceStockChart.CrossHairsTextVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Visible, Vertical = Visibility.Collapsed };
                _spreadsStockChart.CrossHairsTextVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Visible };
                _spreadsStockChart.CrossHairsVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Visible };
                _spreadsStockChart.CrossHairsPosition = _priceStockChart.CrossHairsPosition;
            }
            else
            {
                _spreadsStockChart.CrossHairsVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Collapsed };
                _spreadsStockChart.CrossHairsTextVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Collapsed };
            }
        }

        /// <summary>
        /// 处理图表鼠标十字线的显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _spreadsStockChart_CrossHairVisibilityChanged(object sender, StockChartX.CrossHairVisibilityChangedEventArgs e)
        {
            // Mirror image: the spreads chart keeps its full crosshair with both texts, and the
            // price chart shows only a vertical line, without text, at the same position;
            // otherwise the price crosshair is hidden.
            _priceStockChart.ShowInfoPanelAndCrossHairs = _spreadsStockChart.ShowInfoPanelAndCrossHairs;
            if (e.Visibility == Visibility.Visible && _priceStockChart.ShowInfoPanelAndCrossHairs)
            {
                _spreadsStockChart.CrossHairsVisibility = new CrossHairsVisibilityType();
                _spreadsStockChart.CrossHairsTextVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Visible, Vertical = Visibility.Visible };
                _priceStockChart.CrossHairsVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Visible };
                _priceStockChart.CrossHairsTextVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Collapsed };
                _priceStockChart.CrossHairsPosition = _spreadsStockChart.CrossHairsPosition;
            }
            else
            {
                _priceStockChart.CrossHairsVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Collapsed };
                _priceStockChart.CrossHairsTextVisibility = new CrossHairsVisibilityType() { Horizontal = Visibility.Collapsed, Vertical = Visibility.Collapsed };
            }
        }

        /// <summary>
        /// 实时收到推送信息
        /// </summary>
        private void SpreadsCalculateManager_OnSpreadsValuePublished(UnCalculateData unCalculateData, SpreadsValue spreadsValue, SpreadsValue lastSpreadsValue)
        {
            // Posts the append to the dispatcher. The closure ignores null values and values
            // produced while the manager's ChartType differs from the one shown, so a publish
            // under the previous setting cannot add points to the new view.
            Action ac = () =>
            {
                if (spreadsValue == null)
                {
                    return;
                }

                if (ChartType != SpreadsCalculateManager.ChartType)
                {
                    return;
                }

                try
                {
                    //添加数据至chart
                    _spreadsStockChart.AppendValue(spreadsCodeKey, spreadsValue.DateTime, spreadsValue.SpreadValue.ToDouble());
                    // The spread value is appended under spreadsCodeKey, and both raw prices under
                    // the long and short keys at unCalculateData.DateTime. These keys must match
                    // the series that the update methods created.
                    _spreadsStockChart.Update(_updateChartFlag);

                    _priceStockChart.AppendValue(longCodeKey, unCalculateData.DateTime, unCalculateData.LongPrice.ToDouble());
                    _priceStockChart.AppendValue(shortCodeKey, unCalculateData.DateTime, unCalculateData.ShortPrice.ToDouble());
                    _priceStockChart.Update(_updateChartFlag);
                }
                catch (Exception e)
                {
                    QuoteLogger.Logger.LogException(e);
                }
            };
            Dispatcher.BeginInvoke(ac);
        }

        private async void SpreadsCalculateManager_OnStockChanged(object sender, EventArgs e)
        {
            // Acts only when the manager or either of its legs has been cleared; while both legs
            // are present the event is ignored.
            if (SpreadsCalculateManager != null && SpreadsCalculateManager.LongStock != null && SpreadsCalculateManager.ShortStock != null)
            {
                return;
            }

            // Both legs are unsubscribed only when both are set. The snapshots are then nulled so
            // that ClearChart takes its failure path.
            if (_longSnapshotsKlineXType != null && _shortSnapshotKlineXType != null)
            {
                //清空行情订阅状态
                await QuoteUtil.UnSubscribeQuote(this, _longSnapshotsKlineXType?.ProdCode, _longSnapshotsKlineXType?.MarketCode);
                await QuoteUtil.UnSubscribeQuote(this, _shortSnapshotKlineXType?.ProdCode, _shortSnapshotKlineXType?.MarketCode);
            }

            _longSnapshotsKlineXType = null;
            _shortSnapshotKlineXType = null;
            ClearChart();

            _longCodeTrendInfos?.Clear();
            _shortCodeTrendInfos?.Clear();
            //清除品种A和品种B的行情图
            SetChartToNull();
        }

        #region 分时界面品种加载

        /// <summary>
        /// 加载最新的数据 ( 完全加载出分时时间内品种的趋势 )
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task LoadLatestData(CancellationToken? token = null)
        {
            try
            {
                // Maps ChartType to _chartDayCount. Day and SingleDay both mean one day, and a
                // value not listed keeps the previous count.
                switch (ChartType)
                {
                    case StockChartType.SingleDay:
                    case StockChartType.Day:
                        _chartDayCount = 1;
                        break;
                    case StockChartType.Day2:
                        _chartDayCount = 2;
                        break;
                    case StockChartType.Day3:
                        _chartDayCount = 3;
                        break;
                    case StockChartType.Day4:
                        _chartDayCount = 4;
                        break;
                    case StockChartType.Day5:
                        _chartDayCount = 5;
                        break;
                    case StockChartType.Day6:
                        _chartDayCount = 6;
                        break;
                    case StockChartType.Day7:
                        _chartDayCount = 7;
                        break;
                    case StockChartType.Day8:
                        _chartDayCount = 8;
                        break;
                    case StockChartType.Day9:
                        _chartDayCount = 9;
                        break;
                    case StockChartType.Day10:
                        _chartDayCount = 10;
                        break;
                }
                // The fresh empty lists make CovertToSnapshot drop ticks (it returns on Count 0)
                // until this load has stored data.
                lock (lockobj)
                {
                    _longCodeTrendInfos = Enumerable.Empty<TrendInfo>().ToList();
                    _shortCodeTrendInfos = Enumerable.Empty<TrendInfo>().ToList();

                }

                // Loops from the oldest day to the newest. Example: with 3 days the days argument
                // is -2, then -1, then 0, and each result is appended in that order.
                var initDays = _chartDayCount;

                IList<TrendInfo> trends = null, trendsB = null;
                while (initDays > 0)
                {
                    // The date argument 0 and the days value 1 - initDays are passed to the
                    // adapter's GetTrend unchanged.
                    trends = await GetTrendAsync(_longSnapshotsKlineXType.ProdCode, _longSnapshotsKlineXType.MarketCode, 0, -initDays + 1);

                    // Returning here skips the time conversion and chart refresh below, leaving
                    // this load's lists as they are.
                    if (token.HasValue && token.Value.IsCancellationRequested) return;


                    //品种A无数据，服务返回空，或者传入空时
                    if (trends == null || trends.Count == 0)
                    {
                        //默认服务返回最近一个交易日（无当天数据）
                        if (initDays == 1)
                        {
                            //给图表控件一个默认值，图表展示此值，但默认值并不存在服务返回的结果集中
                            trends = new List<TrendInfo>();
                            // Only the newest day gets a placeholder when the long leg returns
                            // nothing. An empty older day returns from the method instead, which
                            // skips the refresh.
                            trends.Add(CreateDefaultTrendInfo(_longSnapshotsKlineXType));
                        }
                        else return;
                    }

                    //根据品种A最后一笔数据和开盘时间计算所属交易日
                    var endTime = trends.Last().DateTime.AddMinutes(_longSnapshotsKlineXType.MarketInfo.TradeSections.First().OpenMinutes * -1);
                    // The trading day is the date of the last point after shifting it back by the
                    // first section's open offset. Example: OpenMinutes -180 and a last point at
                    // 22:30 shift to 01:30 the next day, so that evening counts toward the next
                    // trading day.
                    var date = endTime.Date;

                    // The short leg is fetched for the same trading day, so both legs cover
                    // matching days.
                    trendsB = await FullSecondTrends(date);

                    if (token.HasValue && token.Value.IsCancellationRequested) return;


                    //品种B无数据，服务返回空
                    if (trendsB == null || trendsB.Count == 0)
                    {
                        //默认服务返回最近一个交易日（无当天数据）
                        if (initDays == 1)
                        {
                            //给图表控件一个默认值，图表展示此值，但默认值并不存在服务返回的结果集中
                            trendsB = new List<TrendInfo>();
                            trendsB.Add(CreateDefaultTrendInfo(_shortSnapshotKlineXType));
                        }
                    }

                    //最近交易日分时数据，加载到分时界面上
                    if (initDays == 1)
                    {
                        //品种A交易时段
                        var longStart = trends.First().DateTime;
                        // Trading periods come only from the newest day, since this block runs
                        // only when initDays is 1. They are built from each leg's first and last
                        // timestamps, with sections sorted by OpenMinutes.
                        var longEnd = trends.Last().DateTime;
                        LongCodeTradePeriods = ConvertToTradePeriods(longStart, longEnd,
                            _longSnapshotsKlineXType.MarketInfo.TradeSections.OrderBy(x => x.OpenMinutes).ToList(), true);

                        // A null result means no sections, and the load ends without a refresh.
                        if (LongCodeTradePeriods == null)
                        {
                            return;
                        }
                        //品种B交易时段
                        if (trendsB != null && trendsB.Count > 0)
                        {
                            var shortStart = trendsB.First().DateTime;
                            var shortEnd = trendsB.Last().DateTime;
                            shortCodeTradePeriods = ConvertToTradePeriods(shortStart, shortEnd,
                                _shortSnapshotKlineXType.MarketInfo.TradeSections.OrderBy(x => x.OpenMinutes).ToList(), false);
                            if (shortCodeTradePeriods == null)
                            {
                                return;
                            }
                            //将品种A、B的交易时段存储到价差计算对象中
                            SpreadsCalculateManager.CalcSpreadsTradePeriods(LongCodeTradePeriods, shortCodeTradePeriods);
                        }
                    }

                    //服务返回的数据先存储起来
                    if (trends != null && trendsB != null)
                    {
                        // A day is stored only when both legs returned lists. FullSecondTrends
                        // yields null on failure, which drops that day's long data as well.
                        lock (lockobj)
                        {
                            _longCodeTrendInfos = _longCodeTrendInfos.Concat(trends).ToList();
                            _shortCodeTrendInfos = _shortCodeTrendInfos.Concat(trendsB).ToList();
                        }
                    }
                    // After the newest day the loop ends, with the lists holding all days in
                    // request order.
                    initDays--;
                }
            }
            catch (Exception ex)
            {
                // On an exception the cached lists are emptied and logged, and execution falls
                // through to the conversion and refresh below.
                _longCodeTrendInfos.Clear();
                _shortCodeTrendInfos.Clear();
                QuoteLogger.Logger.LogException(ex);
            }

            //因为各品种所属的时区不同，服务返回的数据是所属品种所在时区的时间，此处的转换是为了统一时间来显示
            foreach (var trendInfo in _longCodeTrendInfos)
            {
                // Conversion runs once, after all days are stored. CovertToSnapshot converts each
                // tick with the same isLong flag, so new minutes line up with these points.
                trendInfo.DateTime = SpreadsCalculateManager.DateTimeConvert(trendInfo.DateTime, true);
            }

            foreach (var trendInfo in _shortCodeTrendInfos)
            {
                trendInfo.DateTime = SpreadsCalculateManager.DateTimeConvert(trendInfo.DateTime, false);
            }
            //把全部的品种A、B的分时数据都存储到价差计算对象中
            SpreadsCalculateManager.InitTrendData(_longCodeTrendInfos, _shortCodeTrendInfos);

            //刷新图表数据
            UpdateFilialeChartData(SpreadsCalculateManager.SpreadsValues.ToList());
            // Same refresh sequence as ReloadSpreads: spreads chart, price chart, then section
            // statistics.
            UpdateKlineChartData(SpreadsCalculateManager.UnCalculateDatas.ToList());
            SpreadsCalculateManager.RaiseSpreadsDataPublished(SpreadsCalculateManager.CalculateSectionSpreadsData(SpreadsCalculateManager.SpreadsValues.ToList()));
        }

        /// <summary>
        /// 品种无分时数据时生成的默认分时数据
        /// </summary>
        /// <param name="snapshot"></param>
        /// <returns></returns>
        private TrendInfo CreateDefaultTrendInfo(QuoteSnapshot snapshot)
        {
            // The placeholder point carries only Price and DateTime; its other fields keep their
            // defaults.
            TrendInfo trendInfo = new TrendInfo();
            trendInfo.Price = snapshot.LastPrice;
            if (snapshot.DataTime == DateTime.MinValue)
            {
                // Without a snapshot time, uses today's midnight plus the first section's
                // OpenMinutes. Example: OpenMinutes 540 gives 09:00 today, and a negative value
                // lands on the previous evening.
                trendInfo.DateTime = DateTime.Now.Date.AddMinutes(snapshot.MarketInfo.TradeSections.First().OpenMinutes);
            }
            else
            {
                trendInfo.DateTime = snapshot.DataTime;
            }
            return trendInfo;
        }

        /// <summary>
        /// 请求品种的分时数据，请求失败时返回 null
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="date"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        private async Task<IList<TrendInfo>> GetTrendAsync(string prodCode, string marketCode, int date = 0, int days = 0)
        {
            try
            {
                // Task.Run keeps the blocking GetTrend call off the caller's thread, and the await
                // resumes on the caller's context.
                return await Task.Run(() => QuaberixContext.QuoteAdapter.GetTrend(prodCode, marketCode, date, days, 0, null));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// 加载品种B在指定交易日的趋势数据
        /// ( 用于补充最近交易日的数据，补充成功的话返回值不为 null， 可返回空白数据 )
        /// </summary>
        /// <param name="trendTime"></param>
        /// <returns></returns>
        private async Task<IList<TrendInfo>> FullSecondTrends(DateTime trendTime)
        {
            // Returns null when a request fails or throws. Otherwise it returns the fetched list,
            // possibly empty, or the previous day's flattened copy.
            IList<TrendInfo> result = null;
            try
            {
                // The trading day is passed as an integer in yyyyMMdd form, with days 0.
                result = await GetTrendAsync(_shortSnapshotKlineXType.ProdCode, _shortSnapshotKlineXType.MarketCode, int.Parse(trendTime.ToString("yyyyMMdd")), 0);
                if (result != null && result.Count > 0)
                {
                    //若数据所属交易日晚于指定日期，加载前一个交易日数据，并将其日期修改为指定日期
                    if (result.First().DateTime.AddMinutes(_shortSnapshotKlineXType.MarketInfo.TradeSections.First().OpenMinutes * -1).Date > trendTime)
                    {
                        result = await GetTrendAsync(_shortSnapshotKlineXType.ProdCode, _shortSnapshotKlineXType.MarketCode, int.Parse(trendTime.ToString("yyyyMMdd")), -1);
                        if (result != null && result.Count > 0)
                        {
                            // Example: requested day D and refetched data starting on D-2 give a
                            // difference of 2. Every point moves forward two days, and every price
                            // becomes the last point's price, so the chart shows a flat line.
                            var trendDayDiff = trendTime.Subtract(result.First().DateTime.Date).Days;
                            var lastTrendPrice = result.Last().Price;

                            foreach (var trendInfo in result)
                            {
                                trendInfo.DateTime = trendInfo.DateTime.AddDays(trendDayDiff);
                                trendInfo.Price = lastTrendPrice;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
            }

            return result;
        }
        #endregion

        /// <summary>
        /// 更新分时数据
        /// </summary>
        /// <param name="spreadsValues"></param>
        private void UpdateFilialeChartData(List<SpreadsValue> spreadsValues)
        {
            try
            {
                // Empty input clears the spreads chart and drops the panel reference, so the next
                // non-empty call adds a new panel.
                if (spreadsValues.Count == 0)
                {
                    _spreadsStockChart.Symbol = string.Empty;
                    _spreadsStockChart.ClearAll();

                    _spreadsChartPanel = null;

                    //更新
                    _spreadsStockChart.Update(_updateChartFlag);
                    return;
                }

                //清除之前的数据
                _spreadsStockChart.Freeze();
                // Freeze comes before clearing and appending, and Melt and Update follow at the
                // end. The existing panel is reused when present.
                _spreadsStockChart.ClearAllSeries();
                if (_spreadsChartPanel == null)
                    _spreadsChartPanel = _spreadsStockChart.AddChartPanel();
                Panel.SetZIndex(_spreadsChartPanel, 1);

                _spreadsStockChart.Symbol = spreadsCodeKey;
                // The series is bound to spreads title label 1, so that label shows this series'
                // values.
                _spreadsChartLineSeries = (LineArea)_spreadsStockChart.AddLineAreaSeries(spreadsCodeKey, _spreadsChartPanel.Index);
                _spreadsChartTitleBar.CustomTitleLables[1].BindingSeries = _spreadsChartLineSeries;
                _spreadsChartLineSeries.SmoothLineChart = true;
                _spreadsChartLineSeries.Pricesion = SpreadsCalculateManager.CalculateModel.PricePrecision;
                _spreadsChartLineSeries.StrokeColor = SystemCommomStyle.StockNormalBrush.Color;
                _spreadsChartLineSeries.UpColor = SystemCommomStyle.StockUpBrush.Color;
                _spreadsChartLineSeries.DownColor = SystemCommomStyle.StockDownBrush.Color;
                _spreadsChartLineSeries.Opacity = 0.1;
                InitChartPanelStyle(_spreadsChartPanel, _spreadsChartLineSeries, true);
                _spreadsChartPanel.YAxisScalePrecision = SpreadsCalculateManager.CalculateModel.PricePrecision;
                _spreadsChartPanel.CurrentPriceLineFollowSeries = _spreadsChartLineSeries;

                //添加价差数据
                foreach (var info in spreadsValues)
                {
                    //追加数据
                    _spreadsStockChart.AppendValue(spreadsCodeKey, info.DateTime, info.SpreadValue.ToDouble());
                }

                // The value that Y-axis colors compare against: 1 in Division mode and 0
                // otherwise, the neutral point of a ratio and of a difference.
                _spreadsChartPanel.YAxisColorsBaseOnValue = SpreadsCalculateManager.CalculateModel.CalculateMode == CalculateMode.Division ? 1 : 0;

                //坐标轴附加交易信息
                _spreadsStockChart.CalendarVersion = CalendarVersionType.TradeTimeChart;
                // Labels and periods are cleared before refilling, so repeated updates do not
                // stack labels.
                _spreadsStockChart.PaintXAxisLabelWithTradePeriods = true;
                _spreadsStockChart.UserXAxisLabels.Clear();
                _spreadsStockChart.TradePeriods.Clear();

                switch (ChartType)
                {
                    //单日
                    case StockChartType.SingleDay:
                        {
                            _spreadsStockChart.CalenderXAxisDateTimeFormat = "HH:mm";
                            _spreadsStockChart.CrossHairsTextTimeFormat = "HH:mm";

                            // Single day: the first period's start, then whole-hour steps strictly
                            // inside each period, then each period's end. Example: 09:00-11:30 and
                            // 13:30-15:00 give 09:00, 10:00, 11:00, 11:30, 14:30 and 15:00; the
                            // second start is left out because the list is no longer empty.
                            _spreadsStockChart.TradePeriods.AddRange(SpreadsCalculateManager.TradePeriods);
                            //特别处理坐标上的时间
                            foreach (var period in SpreadsCalculateManager.TradePeriods)
                            {
                                //添加第一个交易时间到坐标轴
                                if (!_spreadsStockChart.UserXAxisLabels.Any())
                                {
                                    _spreadsStockChart.UserXAxisLabels.Add(period.StartTime);
                                }

                                for (DateTime i = period.StartTime.AddHours(1); i < period.EndTime; i = i.AddHours(1))
                                {
                                    _spreadsStockChart.UserXAxisLabels.Add(i);
                                }

                                _spreadsStockChart.UserXAxisLabels.Add(period.EndTime);
                            }

                            break;
                        }
                    //多日
                    case StockChartType.Day2:
                    case StockChartType.Day3:
                    case StockChartType.Day4:
                    case StockChartType.Day5:
                    case StockChartType.Day6:
                    case StockChartType.Day7:
                    case StockChartType.Day8:
                    case StockChartType.Day9:
                    case StockChartType.Day10:
                        {
                            _spreadsStockChart.CalenderXAxisDateTimeFormat = "MM/dd";
                            _spreadsStockChart.CrossHairsTextTimeFormat = "MM/dd HH:mm";

                            _spreadsStockChart.TradePeriods.AddRange(SpreadsCalculateManager.TradePeriods);
                            //每个交易日添加一个坐标
                            foreach (var date in spreadsValues.Select(a => a.DateTime.Date).Distinct())
                            {
                                // Multi-day: one label at midnight of each distinct day present in
                                // the data.
                                if (!_spreadsStockChart.UserXAxisLabels.Exists(a => a.Date == date.Date))
                                {
                                    _spreadsStockChart.UserXAxisLabels.Add(date);
                                }
                            }

                            break;
                        }
                }

                if (ChartType != StockChartType.Day)
                {
                    // Pads future minutes with null values so the x axis spans the whole trading
                    // day. Example: last point at 10:15 with periods 09:00-11:30 and 13:30-15:00
                    // adds nulls from 10:16 through 11:30 and from 13:30 through 15:00.
                    var lastDate = spreadsValues[spreadsValues.Count - 1].DateTime.AddSeconds(60);
                    //补齐分钟数据到最新交易时段
                    foreach (var period in _spreadsStockChart.TradePeriods)
                    {
                        // Periods that end before the next minute are skipped, and a period that
                        // has not yet started is filled from its start.
                        if (lastDate > period.EndTime) continue;
                        lastDate = (lastDate > period.StartTime ? lastDate : period.StartTime);
                        while (lastDate <= period.EndTime)
                        {
                            _spreadsStockChart.AppendValue(spreadsCodeKey, lastDate, null);
                            lastDate = lastDate.AddSeconds(60);
                        }
                    }
                }

                //合并重复点
                _spreadsStockChart.Melt();

                //更新
                _spreadsStockChart.Update(_updateChartFlag);
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// 更新价格数据
        /// </summary>
        /// <param name="uncalculateDatas"></param>
        private void UpdateKlineChartData(List<UnCalculateData> uncalculateDatas)
        {
            try
            {
                //清除之前的数据
                _priceStockChart.Freeze();
                _priceStockChart.ClearAllSeries();

                // Unlike the spreads update, empty price data calls SetChartToNull, which clears
                // the spreads chart as well.
                if (uncalculateDatas.Count == 0)
                {
                    SetChartToNull();
                    return;
                }

                if (_priceChartPanel == null)
                    _priceChartPanel = _priceStockChart.AddChartPanel();
                Panel.SetZIndex(_priceChartPanel, 1);

                // The chart Symbol is the long key; once it is non-empty, CovertToSnapshot starts
                // accepting ticks.
                _priceStockChart.Symbol = longCodeKey;

                // Both series are added to the same panel; the third argument false is passed
                // through unchanged.
                _longCodeChartBarSeries = (Standard)_priceStockChart.AddSeries(longCodeKey, _priceChartPanel.Index, false);
                _longChartTitleLable.BindingSeries = _longCodeChartBarSeries;
                _longCodeChartBarSeries.StrokeColor = SystemCommomStyle.StockUpBrush.Color;
                _longCodeChartBarSeries.DownColor = SystemCommomStyle.StockUpBrush.Color;
                _longCodeChartBarSeries.UpColor = SystemCommomStyle.StockUpBrush.Color;
                _longCodeChartBarSeries.VarietyInfo = new ModulusFE.VarietyInfo("", _longSnapshotsKlineXType.ProdCode, _longSnapshotsKlineXType.MarketCode);
                // Display precision is the market's precision with a floor of 2. Example: 0
                // becomes 2, and 4 stays 4.
                _longCodeChartBarSeries.Pricesion = SpreadsCalculateManager.LongStock.MarketInfo.PricePrecision < 2 ? 2 : SpreadsCalculateManager.LongStock.MarketInfo.PricePrecision;

                _shortCodeChartBarSeries = (Standard)_priceStockChart.AddSeries(shortCodeKey, _priceChartPanel.Index, false);
                _shortChartTitleLable.BindingSeries = _shortCodeChartBarSeries;
                // The short series is overlaid on the long one in the same panel and cannot be
                // selected. Each leg uses a single color for stroke, up and down.
                _shortCodeChartBarSeries.IsSuperposition = true;
                _shortCodeChartBarSeries.StrokeColor = SystemCommomStyle.StockDownBrush.Color;
                _shortCodeChartBarSeries.DownColor = SystemCommomStyle.StockDownBrush.Color;
                _shortCodeChartBarSeries.UpColor = SystemCommomStyle.StockDownBrush.Color;
                _shortCodeChartBarSeries.VarietyInfo = new ModulusFE.VarietyInfo("", _shortSnapshotKlineXType.ProdCode, _shortSnapshotKlineXType.MarketCode);
                _shortCodeChartBarSeries.Pricesion = SpreadsCalculateManager.ShortStock.MarketInfo.PricePrecision < 2 ? 2 : SpreadsCalculateManager.ShortStock.MarketInfo.PricePrecision;
                _shortCodeChartBarSeries.Selectable = false;

                //初始化价格图样式
                InitChartPanelStyle(_priceChartPanel, _longCodeChartBarSeries, false);
                _priceStockChart.VolumeUpDownFollowSeries = _longCodeChartBarSeries;

                double changeBasePrice;

                //添加价格数据
                foreach (var info in uncalculateDatas)
                {
                    //追加数据
                    _priceStockChart.AppendValue(longCodeKey, info.DateTime, info.LongPrice.ToDouble());
                    _priceStockChart.AppendValue(shortCodeKey, info.DateTime, info.ShortPrice.ToDouble());
                }

                var firstUncalculateDataLongUpdate = uncalculateDatas?.FirstOrDefault()?.LongPrice;
                // Baseline for axis coloring is the snapshot's ChangeBasePrice, or the first long
                // price when that is 0. Example: ChangeBasePrice 0 with a first price of 3500
                // gives 3500, and 3480 stays 3480. With no first price the fallback is 0.
                changeBasePrice = firstUncalculateDataLongUpdate.GetValueOrDefault(0.0M).ToDouble();
                var snapshotChangeBasePrice = _longSnapshotsKlineXType.ChangeBasePrice.ToDouble();
                //如果快照的较昨结算价（作为比较着色的线的值）为0则引用传入的第一个长期品种最新价作为比较值
                if (snapshotChangeBasePrice == 0 && changeBasePrice != snapshotChangeBasePrice)
                {
                    snapshotChangeBasePrice = changeBasePrice;
                }
                //坐标轴参考线
                _priceChartPanel.YAxisColorsBaseOnValue = snapshotChangeBasePrice;
                // Axis colors compare the long series against that baseline.
                _priceChartPanel.YAxisColorsBaseOnSeries = _longCodeChartBarSeries;

                _priceChartPanel.YAxisScalePrecision = SpreadsCalculateManager.CalculateModel.PricePrecision;
                //坐标轴附加交易信息
                _priceStockChart.CalendarVersion = CalendarVersionType.TradeTimeChart;
                _priceStockChart.PaintXAxisLabelWithTradePeriods = true;
                _priceStockChart.UserXAxisLabels.Clear();
                _priceStockChart.TradePeriods.Clear();

                switch (ChartType)
                {
                    //单日
                    case StockChartType.SingleDay:
                        {
                            _priceStockChart.CalenderXAxisDateTimeFormat = "HH:mm";
                            _priceStockChart.CrossHairsTextTimeFormat = "HH:mm";

                            _priceStockChart.TradePeriods.AddRange(SpreadsCalculateManager.TradePeriods);
                            //特别处理坐标上的时间
                            foreach (var period in SpreadsCalculateManager.TradePeriods)
                            {
                                //添加第一个交易时间到坐标轴
                                if (!_priceStockChart.UserXAxisLabels.Any())
                                {
                                    _priceStockChart.UserXAxisLabels.Add(period.StartTime);
                                }

                                for (DateTime i = period.StartTime.AddHours(1); i < period.EndTime; i = i.AddHours(1))
                                {

                                    _priceStockChart.UserXAxisLabels.Add(i);
                                }
                                _priceStockChart.UserXAxisLabels.Add(period.EndTime);
                            }

                            break;
                        }
                    //多日
                    case StockChartType.Day2:
                    case StockChartType.Day3:
                    case StockChartType.Day4:
                    case StockChartType.Day5:
                    case StockChartType.Day6:
                    case StockChartType.Day7:
                    case StockChartType.Day8:
                    case StockChartType.Day9:
                    case StockChartType.Day10:
                        {
                            _priceStockChart.CalenderXAxisDateTimeFormat = "MM/dd";
                            _priceStockChart.CrossHairsTextTimeFormat = "MM/dd HH:mm";

                            _priceStockChart.TradePeriods.AddRange(SpreadsCalculateManager.TradePeriods);
                            //每个交易日添加一个坐标
                            foreach (var date in uncalculateDatas.Select(a => a.DateTime.Date).Distinct())
                            {
                                if (!_priceStockChart.UserXAxisLabels.Exists(a => a.Date == date.Date))
                                {
                                    _priceStockChart.UserXAxisLabels.Add(date);
                                }
                            }

                            break;
                        }
                }

                if (ChartType != StockChartType.Day)
                {
                    // The same minute padding as on the spreads chart, applied to both price
                    // series.
                    var lastDate = uncalculateDatas[uncalculateDatas.Count - 1].DateTime.AddSeconds(60);
                    //补齐分钟数据到最新交易时段
                    foreach (var period in _priceStockChart.TradePeriods)
                    {
                        if (lastDate > period.EndTime) continue;
                        lastDate = (lastDate > period.StartTime ? lastDate : period.StartTime);
                        while (lastDate <= period.EndTime)
                        {
                            _priceStockChart.AppendValue(longCodeKey, lastDate, null);
                            _priceStockChart.AppendValue(shortCodeKey, lastDate, null);
                            lastDate = lastDate.AddSeconds(60);
                        }
                    }
                }

                //合并重复点
                _priceStockChart.Melt();

                //更新
                _priceStockChart.Update(_updateChartFlag);
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Shared visual setup for both charts; MsgHandle applies it again after a theme change.
        /// </summary>
        private void InitSpreadsChartStyle(StockChartX chart)
        {
            //应用样式
            StockChartHelper.SetStyle(chart, this);
            StockChartHelper.SetBackground(chart, Background);
            chart.GridFrameLine = true;
            chart.HideStatistic();
            //不显示委买委卖
            chart.DisplayCollectBid = false;
            chart.CrossHairsText = true;
            chart.ShowCrossHair = true;
            chart.CrossHairs = true;
            chart.YGridStepType = YGridStepType.FixCount;
            chart.ScaleAlignment = ScaleAlignmentTypeEnum.Center;
            chart.DisplayAllRecords = true;
            chart.FirstVisibleRecord = 0;
            chart.FirstVisibleRecord = 0;
            chart.UseLineSeriesUpDownColors = true; //此行指示是否使用线型的涨跌颜色设置。
            chart.InfoPanelPosition = InfoPanelPositionEnum.center | InfoPanelPositionEnum.top; //设置信息窗口的位置
            chart.IsChartScrollerVisible = false;
            chart.IsSeasonalCycle = true;
            chart.XGrid = false;
        }

        /// <summary>
        /// 设置图表显示状态
        /// </summary>
        /// <param name="p"></param>
        /// <param name="series"></param>
        /// <param name="enlargeCoordinate"></param>
        private void InitChartPanelStyle(ChartPanel p, Series series, bool enlargeCoordinate = false)
        {
            // Panel setup shared by both charts, with series as the crosshair data source.
            // MsgHandle calls it again with the same series after a theme change.
            p.EnableZoomArea = false; //此行指示是否允许区域缩放。
            p.ShowSelectedBorder = false;
            p.Background = this.Background;
            p.YAxesBackground = this.Background;
            p.CloseBox = false;
            p.MaximizeBox = false;
            p.MinimizeBox = false;
            //此行指示图表窗口中的哪个股票走势用作当前值的默认数据源。
            p.CrossHairsFollowSeries = series;
            //此行指示是否允许十字线和提示框跟随数据数值。
            p.CrossHairsAlowaysFollowSeries = StockChartProperties.GetCrossHairsAlowaysFollowSeries(this);
            p.ShowCurrentPriceLine = false; //此行指示图表窗口中股票走势的当前价线是否可见。
            p.ShowSeriesTitleWhenNull = true; //此行指示当所有的图表股票都为空时是否显示图表窗口的标题。
            p.YAxisUseUpDownColors = false; //此行指示是否纵轴刻度的颜色跟随图表股票走势的涨跌颜色设置变化。
            // Uniform point spacing is the inverse of the control's enlarge-coordinate attached
            // property.
            p.UniformDistributePoints = !StockChartProperties.GetEnlargeCoordinateProperty(this);
            p.IncludeMaxMinPoints = true; //此行指示缩放图表时是否包含数据的最大值和最小值。
            p.YAxisLabeltexHeightMultiples = StockChartProperties.GetYAxisLabeltexHeightMultiples(this);
            p.ShowLinesThatAreTooCloseToTheFrame = false; //此行指示是否显示太靠近窗框的刻度线。
            p.XGridScaleLine = false; //此行指示水平方向网格是否显示为实线。
            p.YAxisUseUpDownColors = true;
            p.YFrameLine = false;

            // The spreads panel passes true and gets AllAround; the price panel gets RightOnly.
            if (enlargeCoordinate)
                p.RightYAxisDisplayMode = YAxisDisplayMode.AllAround;
            else
                p.RightYAxisDisplayMode = YAxisDisplayMode.RightOnly;
        }
        //清空价差图和价格图
        private void SetChartToNull()
        {
            // Clears data and Symbol on both charts and drops the panel and series references. The
            // next update then adds fresh ones, MsgHandle skips restyling them, and the empty
            // Symbols make CovertToSnapshot ignore ticks.
            if (_spreadsStockChart != null)
            {
                _spreadsStockChart.Symbol = string.Empty;
                _spreadsStockChart.ClearAll();

                _spreadsChartPanel = null;
                _spreadsChartLineSeries = null;
                _spreadsStockChart.Update();
            }

            if (_priceStockChart != null)
            {
                _priceStockChart.Symbol = string.Empty;
                _priceStockChart.ClearAll();

                _priceChartPanel = null;
                _longCodeChartBarSeries = null;
                _shortCodeChartBarSeries = null;
                _priceStockChart.Update();
            }
        }

        /// <summary>
        /// 将分时里面的 startTime endTime + 交易时段数据转换成图表使用的交易时段
        /// </summary>
        private TradePeriods ConvertToTradePeriods(DateTime startTime, DateTime endTime, List<TradeSection> tradeSections, bool isLong)
        {
            // Returns null when no sections are given, and callers treat null as a reason to stop
            // loading.
            TradePeriods tradePeriods;
            if (tradeSections != null && tradeSections.Count > 0)
            {
                tradePeriods = new TradePeriods();
                // When all data falls on one calendar day, sections are anchored on that date, or
                // on the next day if the first section opens at a negative offset. Each boundary
                // then goes through DateTimeConvert.
                if (startTime.Date == endTime.Date)
                {
                    DateTime beginDateTime;

                    if (tradeSections.First().OpenMinutes >= 0)
                    {
                        beginDateTime = startTime.Date;
                    }
                    else
                    {
                        // Example: a first OpenMinutes of -180 with all data on day D anchors on
                        // D+1, so that section starts at 21:00 on D before conversion.
                        beginDateTime = startTime.Date.AddDays(1);
                    }

                    foreach (var info in tradeSections)
                    {
                        var startDataTime = SpreadsCalculateManager.DateTimeConvert(beginDateTime.AddMinutes(info.OpenMinutes), isLong);
                        var endDataTime = SpreadsCalculateManager.DateTimeConvert(beginDateTime.AddMinutes(info.CloseMinutes), isLong);
                        tradePeriods.Add(new TradePeriod(startDataTime, endDataTime));
                    }
                }
                else
                {
                    // Across dates, negative-offset sections anchor on the day after startTime and
                    // the others on endTime's date, with no DateTimeConvert. Example: start 21:00
                    // on D and end 15:00 on D+1 put a -180 section at 21:00 on D and a 540 section
                    // at 09:00 on D+1.
                    DateTime beginDateTime = endTime.Date;
                    foreach (var info in tradeSections)
                    {
                        if (info.OpenMinutes < 0)
                        {
                            tradePeriods.Add(new TradePeriod(startTime.Date.AddDays(1).AddMinutes(info.OpenMinutes),
                                startTime.Date.AddDays(1).AddMinutes(info.CloseMinutes)));
                        }
                        else
                        {
                            tradePeriods.Add(new TradePeriod(beginDateTime.AddMinutes(info.OpenMinutes),
                                beginDateTime.AddMinutes(info.CloseMinutes)));
                        }
                    }
                }
            }
            else
            {
                tradePeriods = null;
            }

            return tradePeriods;
        }

        #endregion

        #region 行情代码

        /// <summary>
        /// 收到实时行情推送
        /// </summary>
        /// <param name="snapshot"></param>
        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            // Posts at ApplicationIdle priority, so tick merging runs after pending UI work;
            // errors are logged.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    if (_longSnapshotsKlineXType == null || _shortSnapshotKlineXType == null)
                    {
                        return;
                    }
                    CovertToSnapshot(snapshot);
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex);
                }
            }), DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// 市场初始化完成
        /// </summary>
        /// <param name="marketInfo"></param>
        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Reloads only outside Day mode, and only when the initialized market's Mic
                // matches either leg.
                if (_longSnapshotsKlineXType != null && _shortSnapshotKlineXType != null && SpreadsCalculateManager != null && SpreadsCalculateManager.ChartType != StockChartType.Day)
                {
                    //重新加载图表
                    if (marketInfo.Mic == _longSnapshotsKlineXType.Mic || marketInfo.Mic == _shortSnapshotKlineXType.Mic)
                    {
                        // Called without a token, so SetChart's cancellation cannot stop this
                        // load, and its Task is not awaited.
                        LoadLatestData();
                    }
                }
            }), DispatcherPriority.ApplicationIdle);
        }

        private void QuoteAdapter_OnConnected(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            // Any connection status change triggers a reload under the same conditions, whatever
            // the status value.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_longSnapshotsKlineXType != null && _shortSnapshotKlineXType != null && SpreadsCalculateManager != null && SpreadsCalculateManager.ChartType != StockChartType.Day)
                {
                    //重新加载图表
                    LoadLatestData();
                }

            }), DispatcherPriority.ApplicationIdle);
        }

        #endregion

        /// <summary>
        /// Reapplies theme brushes to titles, labels, series and both charts; each part is skipped
        /// while it has not been created.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            try
            {
                if (_spreadsTitle != null)
                {
                    _spreadsTitle.Foreground = StockChartHelper.GetResource("FontNormalBrush");
                }

                if (_spreadsChartTitleBar != null && _spreadsChartTitleBar.CustomTitleLables != null)
                {
                    var item = _spreadsChartTitleBar.CustomTitleLables.FirstOrDefault(x => x.IsDateTime);
                    if (item != null)
                    {
                        item.Foreground = StockChartHelper.GetResource("FontNormalBrush");
                    }
                }

                if (_longChartTitleLable != null)
                {
                    _longChartTitleLable.ChartTitles[0].Foreground = SystemCommomStyle.StockUpBrush;
                    _longChartTitleLable.Foreground = SystemCommomStyle.StockUpBrush;
                }

                if (_shortChartTitleLable != null)
                {
                    _shortChartTitleLable.ChartTitles[0].Foreground = SystemCommomStyle.StockDownBrush;
                    _shortChartTitleLable.Foreground = SystemCommomStyle.StockDownBrush;
                }

                if (_priceChartTitleBar != null && _priceChartTitleBar.CustomTitleLables != null)
                {
                    var item = _priceChartTitleBar.CustomTitleLables.FirstOrDefault(x => x.IsDateTime);
                    if (item != null)
                    {
                        item.Foreground = StockChartHelper.GetResource("FontNormalBrush");
                    }
                }

                // Series colors are refreshed only while the panel and series exist, that is,
                // after a draw and before SetChartToNull.
                if (_spreadsChartPanel != null && _spreadsChartLineSeries != null)
                {
                    InitChartPanelStyle(_spreadsChartPanel, _spreadsChartLineSeries, true);
                    _spreadsChartLineSeries.StrokeColor = SystemCommomStyle.StockNormalBrush.Color;
                    _spreadsChartLineSeries.UpColor = SystemCommomStyle.StockUpBrush.Color;
                    _spreadsChartLineSeries.DownColor = SystemCommomStyle.StockDownBrush.Color;
                }

                if (_spreadsStockChart != null)
                {
                    InitSpreadsChartStyle(_spreadsStockChart);
                    _spreadsStockChart.Update();
                }

                if (_priceChartPanel != null && _longCodeChartBarSeries != null)
                {
                    InitChartPanelStyle(_priceChartPanel, _longCodeChartBarSeries, false);
                    _longCodeChartBarSeries.StrokeColor = SystemCommomStyle.StockUpBrush.Color;
                    _longCodeChartBarSeries.UpColor = SystemCommomStyle.StockUpBrush.Color;
                    _longCodeChartBarSeries.DownColor = SystemCommomStyle.StockUpBrush.Color;
                }

                if (_shortCodeChartBarSeries != null)
                {
                    _shortCodeChartBarSeries.StrokeColor = SystemCommomStyle.StockDownBrush.Color;
                    _shortCodeChartBarSeries.UpColor = SystemCommomStyle.StockDownBrush.Color;
                    _shortCodeChartBarSeries.DownColor = SystemCommomStyle.StockDownBrush.Color;
                }

                if (_priceStockChart != null)
                {
                    InitSpreadsChartStyle(_priceStockChart);
                    _priceStockChart.Update();
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Releases quote subscriptions, adapter and aggregator handlers, hotkeys, manager events
        /// and both charts. UnSubscribeQuote is not awaited here.
        /// </summary>
        public void Dispose()
        {
            if (_longSnapshotsKlineXType != null)
                QuoteUtil.UnSubscribeQuote(this, _longSnapshotsKlineXType.ProdCode, _longSnapshotsKlineXType.MarketCode);
            if (_shortSnapshotKlineXType != null)
                QuoteUtil.UnSubscribeQuote(this, _shortSnapshotKlineXType.ProdCode, _shortSnapshotKlineXType.MarketCode);
            QuaberixContext.QuoteAdapter.OnPublished -= new OnQuotePublishedEventHandler(QuoteAdapter_OnPublished);
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= new OnMarketInitializedEventHandler(QuoteAdapter_OnMarketInitialized);
            QuaberixContext.QuoteAdapter.OnConnected -= new OnServerStatusChangedEventHandler(QuoteAdapter_OnConnected);
            UcfContext.EventAggregator.Unsubscribe(this);
            HotKeyManager.UnRegisterHotKey(this);
            if (SpreadsCalculateManager != null)
            {
                //事件退订
                SpreadsCalculateManager.OnSpreadsValuePublished -= new SpreadsValuePublishHandleEvent(SpreadsCalculateManager_OnSpreadsValuePublished);
                SpreadsCalculateManager.OnStockChanged -= new EventHandler(SpreadsCalculateManager_OnStockChanged);
            }
            if (_spreadsStockChart != null)
            {
                _spreadsStockChart.CrossHairPositionChanged -= _spreadsStockChart_CrossHairPositionChanged;
                _spreadsStockChart.CrossHairVisibilityChanged -= _spreadsStockChart_CrossHairVisibilityChanged;
                _spreadsStockChart.Dispose();
            }

            if (_priceStockChart != null)
            {
                _priceStockChart.CrossHairPositionChanged -= _priceStockChart_CrossHairPositionChanged;
                _priceStockChart.CrossHairVisibilityChanged -= _priceStockChart_CrossHairVisibilityChanged;
                _priceStockChart.Dispose();
            }
        }

        /// <summary>
        /// 可见性改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _priceStockChart_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // ClearChart hides the price chart and shows it again later; when it becomes visible,
            // Melt and Update redraw it.
            if (_priceStockChart.Visibility == Visibility.Visible)
            {
                _priceStockChart.Melt();
                _priceStockChart.Update();
            }
        }
    }
}
