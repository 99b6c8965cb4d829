/*
 * Shows one security's trade history as a scrolling list with one row per K-line bar, keeps the
 * newest row current from live quote pushes, and exports the history to a spreadsheet file. A new
 * StockCodeKey or ChartType, a reconnect, a market initialization or a theme change can each lead
 * to GetSnapshot. GetSnapshot picks a history-trade provider, clears the rows, loads the newest
 * page of bars and then subscribes to pushes. Scrolling or wheeling to the top pages in older bars
 * ahead of the existing rows, coordinated through isLoading, isLoadMore and ReqLastestKlineTime.
 * The CancellationTokenSource is replaced on every reload, so results of an earlier request are
 * dropped. Pushed snapshots are moved onto the dispatcher and written into the row held in
 * curItems, or open a new row when a later trading day begins.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 历史成交明细
    /// 行情组件
    /// </summary>
    public class QuaberixQuoteCommonHistoryTrade : ComponentBase, IDisposable
        , IHandle<ThemeChangedMessage>
    {
        /// <summary>
        /// 每次可加载的k线根数量
        /// </summary>
        private int klineLoadCount = 200;
        /// <summary>
        /// 当前分时页面标的，用于取消订阅
        /// </summary>
        private QuoteCode curProduct = null;
        /// <summary>
        /// 请求行情的Token
        /// </summary>
        private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
        /// <summary>
        /// 表头列表
        /// </summary>
        private ListBox listBox;
        /// <summary>
        /// 列表滚动组件
        /// </summary>
        private ScrollViewer scrollViewer;
        /// <summary>
        /// 交易开始时间
        /// </summary>
        private DateTime StartTime = DateTime.Now;
        /// <summary>
        /// 历史成交每个分组列表及其数据源
        /// </summary>
        private KeyValuePair<DateTime, ObservableCollection<CommonHistoryTradeVM>> curItems;

        /// <summary>
        /// 除权除息字典表
        /// </summary>
        private ConcurrentDictionary<QuoteCode, ExeRightInfo> eekInfoDir = new ConcurrentDictionary<QuoteCode, ExeRightInfo>();

        /// <summary>
        /// 初始化请求K线条数只需一次 条数+1个分时点
        /// </summary>
        private int ReqKLineNumber = 0;
        /// <summary>
        /// 持续加载历史分时时，当前最早的一条分时线时间
        /// </summary>
        private DateTime ReqLastestKlineTime = DateTime.Now;

        #region 接口

        /// <summary>
        /// 历史成交
        /// </summary>
        private IHistoryTradeProvider HistoryTradeProvider { get; set; }

        #endregion

        /// <summary>
        /// 是否还有更多数据可加载
        /// </summary>
        private bool isLoadMore = true;
        /// <summary>
        /// 是否正在加载数据
        /// </summary>
        private bool isLoading;

        #region 导出能力
        /// <summary>
        /// 引出页数
        /// </summary>
        public static readonly DependencyProperty ExportCountProperty =
            DependencyProperty.Register("ExportCount", typeof(int), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(2400));
        /// <summary>
        /// ExportCount caps how many rows PrepareExportData collects across its paged requests.
        /// With the default of 2400 and pages of 200 bars, at most twelve full pages are kept.
        /// </summary>
        public int ExportCount
        {
            get { return (int)GetValue(ExportCountProperty); }
            set { SetValue(ExportCountProperty, value); }
        }
        #endregion

        #region 样式

        /// <summary>
        /// 通用历史成交明细组件 - 表头数据源
        /// </summary>
        public static readonly DependencyProperty TitleSourceProperty =
            DependencyProperty.Register("TitleSource", typeof(ObservableCollection<CommonHistoryTradeVM>), typeof(QuaberixQuoteCommonHistoryTrade));
        /// <summary>
        /// TitleSource holds the header cells produced by the current provider's InitTitle. Export
        /// also uses each cell's Value as a spreadsheet column name, so the cells of every data row
        /// have to line up with these headers.
        /// </summary>
        public ObservableCollection<CommonHistoryTradeVM> TitleSource
        {
            get { return (ObservableCollection<CommonHistoryTradeVM>)GetValue(TitleSourceProperty); }
            set { SetValue(TitleSourceProperty, value); }
        }

        /// <summary>
        /// 历史成交 - 数据源
        /// </summary>
        public static readonly DependencyProperty HistoryTradeSourceProperty =
            DependencyProperty.Register("HistoryTradeSource", typeof(ObservableCollection<ObservableCollection<CommonHistoryTradeVM>>), typeof(QuaberixQuoteCommonHistoryTrade));
        /// <summary>
        /// HistoryTradeSource holds one inner collection of cells per K-line bar, in time order
        /// with the oldest at index 0 and the newest at the end. Paging inserts older bars at index
        /// 0, and a new trading day appends a row at the end.
        /// </summary>
        public ObservableCollection<ObservableCollection<CommonHistoryTradeVM>> HistoryTradeSource
        {
            get { return (ObservableCollection<ObservableCollection<CommonHistoryTradeVM>>)GetValue(HistoryTradeSourceProperty); }
            set { SetValue(HistoryTradeSourceProperty, value); }
        }

        /// <summary>
        /// 数据 - 品种Key
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(default(QuoteCode), OnQuoteCodeKeyChanged));
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }
        /// <summary>
        /// Changes made before the template is applied are ignored here.
        /// OnComponentContentInitialized reads StockCodeKey itself once the list and scroll viewer
        /// exist, so such a value is not lost.
        /// </summary>
        private static void OnQuoteCodeKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as QuaberixQuoteCommonHistoryTrade;
            if (control != null && control.IsComponentContentInitialized)
            {
                control.UpdateQuoteCodeKeyChanged(e.NewValue as QuoteCode);
            }
        }

        /// <summary>
        /// 股票详情标题背景色
        /// </summary>
        public static readonly DependencyProperty TitleBackgroundProperty =
            DependencyProperty.Register("TitleBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(Brushes.Gray));
        public SolidColorBrush TitleBackground
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }
        /// <summary>
        /// 股票详情标题前景色
        /// </summary>
        public static readonly DependencyProperty TitleForegroundProperty =
            DependencyProperty.Register("TitleForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(Brushes.Gray));
        public SolidColorBrush TitleForeground
        {
            get { return (SolidColorBrush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }
        /// <summary>
        /// 列表标题背景
        /// </summary>
        public static readonly DependencyProperty ListboxTitleBackgroundProperty =
            DependencyProperty.Register("ListboxTitleBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public SolidColorBrush ListboxTitleBackground
        {
            get { return (SolidColorBrush)GetValue(ListboxTitleBackgroundProperty); }
            set { SetValue(ListboxTitleBackgroundProperty, value); }
        }
        /// <summary>
        /// 股票详情标题边框色
        /// </summary>
        public static readonly DependencyProperty TitleBorderBrushProperty =
            DependencyProperty.Register("TitleBorderBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(Brushes.Gray));
        public SolidColorBrush TitleBorderBrush
        {
            get { return (SolidColorBrush)GetValue(TitleBorderBrushProperty); }
            set { SetValue(TitleBorderBrushProperty, value); }
        }
        /// <summary>
        /// 股票详情标题高度
        /// </summary>
        public static readonly DependencyProperty TitleHeightProperty =
            DependencyProperty.Register("TitleHeight", typeof(double), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(22.0));
        public double TitleHeight
        {
            get { return (double)GetValue(QUABERIX.Core.LayoutManager.LayoutElement.TitleBarHeightProperty); }
            set { SetValue(QUABERIX.Core.LayoutManager.LayoutElement.TitleBarHeightProperty, value); }
        }
        /// <summary>
        /// 股票详情标题Padding
        /// </summary>
        public static readonly DependencyProperty TitlePaddingProperty =
            DependencyProperty.Register("TitlePadding", typeof(Thickness), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(new Thickness(8, 0, 8, 0)));
        public Thickness TitlePadding
        {
            get { return (Thickness)GetValue(TitlePaddingProperty); }
            set { SetValue(TitlePaddingProperty, value); }
        }
        /// <summary>
        /// 股票详情标题中间分割色
        /// </summary>
        public static readonly DependencyProperty InnerSpliterBrushProperty =
            DependencyProperty.Register("InnerSpliterBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        public SolidColorBrush InnerSpliterBrush
        {
            get { return (SolidColorBrush)GetValue(InnerSpliterBrushProperty); }
            set { SetValue(InnerSpliterBrushProperty, value); }
        }
        /// <summary>
        /// 股票详情 背景色
        /// </summary>
        public static readonly DependencyProperty ItemBackgroundProperty =
            DependencyProperty.Register("ItemBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public SolidColorBrush ItemBackground
        {
            get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
            set { SetValue(ItemBackgroundProperty, value); }
        }
        /// <summary>
        /// 股票详情 行高
        /// </summary>
        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register("ItemHeight", typeof(double), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(26.0));
        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }
        /// <summary>
        /// 股票详情 Cell 鼠标滑过的背景色
        /// </summary>
        public static readonly DependencyProperty ItemMouseOverBackgroundProperty =
            DependencyProperty.Register("ItemMouseOverBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public SolidColorBrush ItemMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverBackgroundProperty); }
            set { SetValue(ItemMouseOverBackgroundProperty, value); }
        }
        /// <summary>
        /// 股票详情 Cell 选中的背景色
        /// </summary>
        public static readonly DependencyProperty ItemSelectedBackgroundProperty =
            DependencyProperty.Register("ItemSelectedBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public SolidColorBrush ItemSelectedBackground
        {
            get { return (SolidColorBrush)GetValue(ItemSelectedBackgroundProperty); }
            set { SetValue(ItemSelectedBackgroundProperty, value); }
        }
        /// <summary>
        /// 股票详情表格 分隔线
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty =
            DependencyProperty.Register("SpliterBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        public SolidColorBrush SpliterBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        /// <summary>
        /// 股票详情属性值正常颜色
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));

        /// <summary>
        /// ValueNormalBrush, ValueUpBrush, ValueDownBrush and BalanceBrush reach the provider only
        /// through SetHistoryTradeProviderDataParams. Changing one of these properties alone does
        /// not reach an existing provider; that needs a new provider or a theme change.
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        /// <summary>
        /// 股票详情属性值上涨颜色
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));

        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        /// <summary>
        /// 股票详情属性值下跌颜色
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }
        /// <summary>
        /// 成交量前景色
        /// </summary>
        public static readonly DependencyProperty BalanceBrushProperty =
            DependencyProperty.Register("BalanceBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteCommonHistoryTrade), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        [Description("成交量前景色")]
        public SolidColorBrush BalanceBrush
        {
            get { return (SolidColorBrush)GetValue(BalanceBrushProperty); }
            set { SetValue(BalanceBrushProperty, value); }
        }
        /// <summary>
        /// 空值或者默认显示字符串
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty =
            DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata("-"));
        /// <summary>
        /// NullDisplayString is handed to the provider together with the brushes in
        /// SetHistoryTradeProviderDataParams, and like them it has no change callback of its own.
        /// </summary>
        [Description("空值或者默认显示字符串,默认为 -")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        /// <summary>
        /// 图表标识
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty =
            DependencyProperty.Register("ChartType", typeof(StockChartType), typeof(QuaberixQuoteCommonHistoryTrade), new PropertyMetadata(StockChartType.Day, OnChartTypeChanged));
        public StockChartType ChartType
        {
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }
        /// <summary>
        /// The period is recomputed before the reload because ReloadHistoryTrade requests bars with
        /// TradePeriod. Reversing the two calls would load bars for the old period.
        /// </summary>
        private static void OnChartTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as QuaberixQuoteCommonHistoryTrade;
            if (control != null && control.IsComponentContentInitialized)
            {
                control.OnChartTypeChanged();
                control.ReloadHistoryTrade();
            }
        }
        /// <summary>
        /// Backing value for TradePeriod. It is kept here as well as in the provider, so that a
        /// newly created provider can be given the current period by
        /// SetHistoryTradeProviderDataParams.
        /// </summary>
        KLinePeriod _TradePeriod = KLinePeriod.Day;
        /// <summary>
        /// K线周期
        /// </summary>
        public KLinePeriod TradePeriod
        {
            get
            {
                return _TradePeriod;
            }
            set
            {
                _TradePeriod = value;
                // Before the first snapshot no provider exists yet. In that case only the field is
                // set, and CreateHistoryTradeProvider passes the value on later.
                if (HistoryTradeProvider != null)
                {
                    HistoryTradeProvider.TradePeriod = value;
                }
            }
        }
        /// <summary>
        /// The recovery mode is passed to every K-line request and checked by LocalTransCalPrice.
        /// Its setter does not trigger a reload, so a new mode applies from the next request
        /// onward.
        /// </summary>
        RightRecoveryMode _TradeRightRecoveryMode = RightRecoveryMode.Forward;
        /// <summary>
        /// 除权除息
        /// </summary>
        public RightRecoveryMode TradeRightRecoveryMode
        {
            get
            {
                return _TradeRightRecoveryMode;
            }
            set
            {
                _TradeRightRecoveryMode = value;
            }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public QuaberixQuoteCommonHistoryTrade()
        {
            // Subscribing to the event aggregator lets MsgHandle receive ThemeChangedMessage;
            // Dispose removes the subscription. Both collections are created here so that bindings
            // have sources before any data arrives.
            UcfContext.EventAggregator.Subscribe(this);
            TitleSource = new ObservableCollection<CommonHistoryTradeVM>();
            HistoryTradeSource = new ObservableCollection<ObservableCollection<CommonHistoryTradeVM>>();
        }

        static QuaberixQuoteCommonHistoryTrade()
        {
            // Points the default style key at this type so that the theme's style and template for
            // this control are used. The template provides the named parts looked up in
            // OnComponentContentInitialized.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteCommonHistoryTrade), new FrameworkPropertyMetadata(typeof(QuaberixQuoteCommonHistoryTrade)));
        }

        #endregion

        #region 基本事件

        /// <summary>
        /// 初始完成
        /// </summary>
        /// <param name="e"></param>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // The template must contain a ListBox named InformationContainer and a ScrollViewer
            // named ScrollViewer. If either is missing, initialization throws, because row height,
            // scrolling and paging all depend on them.
            listBox = VisualTreeOper.FindFirstVisualChild<ListBox>(this, "InformationContainer");
            if (listBox == null)
            {
                throw new ArgumentNullException(nameof(listBox));
            }
            listBox.SizeChanged += ListSizeChange;
            scrollViewer = VisualTreeOper.FindFirstVisualChild<ScrollViewer>(this, "ScrollViewer");
            if (scrollViewer == null)
            {
                throw new ArgumentNullException(nameof(scrollViewer));
            }
            scrollViewer.ScrollChanged += scrollViewerChange;
            //全局订阅行情
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            // The adapter handlers are attached here and removed in Dispose; every push from the
            // adapter reaches this control, and filtering by security happens later in
            // OnQuoteUpdateProductKLine.
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
            // Row height is fitted to the current list height before any data is loaded.
            UpdateItem();
            // A key that was set before initialization was skipped by OnQuoteCodeKeyChanged and is
            // applied here.
            if (this.StockCodeKey != null)
            {
                UpdateQuoteCodeKeyChanged(StockCodeKey);
            }
        }

        /// <summary>
        /// 更新股票Key
        /// </summary>
        /// <param name="key"></param>
        private async void UpdateQuoteCodeKeyChanged(QuoteCode key)
        {
            // A key equal to curProduct is ignored, so setting the same security again does not
            // reload. A null key leaves the current display as it is.
            if (key != null && key.Equals(curProduct) == false)
            {
                // Cancelling the old source marks any snapshot or page request still running for
                // the previous security as stale; the fresh token belongs to this change only.
                this.cancelTokenSource.Cancel();
                this.cancelTokenSource = new CancellationTokenSource();
                var token = this.cancelTokenSource.Token;
                if (curProduct != null)
                {
                    await QuoteUtil.UnSubscribeQuote(this, curProduct.ProdCode, curProduct.MarketCode);
                }
                // The unsubscribe is awaited, so another key change may have replaced the token in
                // the meantime. In that case this change stops here and the newer one proceeds.
                if (!token.IsCancellationRequested)
                {
                    // curProduct is built as a new object rather than taken from key. GetSnapshot
                    // later overwrites its MarketCode from the snapshot, and this leaves the bound
                    // StockCodeKey untouched.
                    curProduct = new QuoteCode(key.ProdCode, key.MarketCode);
                    GetSnapshot(token);
                }
            }
        }

        /// <summary>
        /// 请求数据
        /// </summary>
        /// <param name="token"></param>
        private async void GetSnapshot(CancellationToken token)
        {
            try
            {
                // The snapshot is fetched on the thread pool. The rest of the method resumes on
                // the calling UI thread, where the bound collections are changed.
                var snap = await Task.Run(() =>
                {
                    return QuaberixContext.QuoteAdapter.GetSnapshot(this.curProduct.ProdCode, this.curProduct.MarketCode);
                });

                // A null snapshot or a cancelled token leaves the existing rows and the
                // subscription state unchanged.
                if (!token.IsCancellationRequested && snap != null)
                {
                    // Paging state starts over from the current time. LoadChartData then moves
                    // ReqLastestKlineTime back to the oldest bar it receives.
                    this.ReqLastestKlineTime = DateTime.Now;
                    // The market code reported by the snapshot replaces the requested one for all
                    // later requests and subscriptions of this security.
                    this.curProduct.MarketCode = snap.MarketCode;
                    // StartTime comes from the market's initialization date and has to be set
                    // before the rows are built, because curItems is keyed by it below.
                    UpdateDataByMarket(snap?.MarketInfo);

                    CreateHistoryTradeProvider();
                    // Price precision falls back to 2 decimal places when the snapshot has no
                    // market info.
                    this.HistoryTradeProvider.PricePrecision = snap?.MarketInfo?.PricePrecision ?? 2;
                    // Rows are cleared only once the provider is ready; the newest page is then
                    // loaded as the first page.
                    HistoryTradeSource.Clear();
                    await LoadChartData();
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                    // curItems pairs StartTime with the newest row, or with null when no bars came
                    // back. Pushed quotes update this row until a later trading day starts.
                    this.curItems = new KeyValuePair<DateTime, ObservableCollection<CommonHistoryTradeVM>>(this.StartTime, this.HistoryTradeSource.LastOrDefault());

                    // The subscription is made only after the rows and curItems are in place, so
                    // pushes for this security find a row to update.
                    QuoteUtil.SubscribeQuote(this, this.curProduct.ProdCode, this.curProduct.MarketCode);
                    // Scrolling to the last item shows the newest bar.
                    if (listBox.Items.Count > 0)
                    {
                        listBox.ScrollIntoView(listBox.Items[this.listBox.Items.Count - 1]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during the load is logged, and the list keeps whatever it held at
                // that point.
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.GetSnapshot");
            }
        }
        #endregion

        #region 请求数据
        /// <summary>
        /// 创建历史交易数据
        /// </summary>
        private void CreateHistoryTradeProvider()
        {
            // Markets for which MarketCodeConstant.IsHSExBond is true get the bond provider; all
            // other markets use the base provider.
            HistoryTradeProviderType providerType = HistoryTradeProviderType.Normal;
            if (MarketCodeConstant.IsHSExBond(curProduct.MarketCode))
            {
                providerType = HistoryTradeProviderType.Bond;
            }
            // A provider of the right type is reused along with its settings and titles. Only a
            // change of type replaces it, reapplies period, brushes and null text, and rebuilds
            // the header cells.
            if (HistoryTradeProvider == null || HistoryTradeProvider.ProviderType != providerType)
            {
                switch (providerType)
                {
                    case HistoryTradeProviderType.Bond:
                        HistoryTradeProvider = new BondHistoryTradeProvider();
                        break;
                    case HistoryTradeProviderType.Normal:
                    default:
                        HistoryTradeProvider = new BaseHistoryTradeProvider();
                        break;
                }
                SetHistoryTradeProviderDataParams();
                TitleSource = HistoryTradeProvider.InitTitle();
            }
        }

        /// <summary>
        /// 设置稳健数据画图参数
        /// </summary>
        private void SetHistoryTradeProviderDataParams()
        {
            // Copies the control's period, brushes and null text into the provider. It is called
            // when a provider is created and on a theme change before reloading.
            HistoryTradeProvider.TradePeriod = TradePeriod;
            HistoryTradeProvider.BalanceBrush = BalanceBrush;
            HistoryTradeProvider.ValueNormalBrush = ValueNormalBrush;
            HistoryTradeProvider.ValueUpBrush = ValueUpBrush;
            HistoryTradeProvider.ValueDownBrush = ValueDownBrush;
            HistoryTradeProvider.NullDisplayString = NullDisplayString;
        }

        /// <summary>
        /// 请求历史成交数据 并加载历史成交
        /// </summary>
        /// <param name="isFirtPage">是否首页，否则向前加载更早的数据</param>
        /// <returns></returns>
        private async Task LoadChartData(bool isFirtPage = true)
        {
            IList<KLineInfo> klineList;
            // The token is read before the request starts, so a reload or key change during the
            // await makes this result stale.
            var token = this.cancelTokenSource.Token;
            try
            {
                klineList = await Task.Run(() =>
                {
                    return QuaberixContext.QuoteAdapter.GetKLineByOffset(curProduct.ProdCode, curProduct.MarketCode, TradePeriod,
                        isFirtPage ? 0 : ReqLastestKlineTime.ToDate(), isFirtPage ? -1 : ReqLastestKlineTime.ToKLineTime(),
                        klineLoadCount, SearchDirection.Forward, TradeRightRecoveryMode);
                });
                // A page requested for a security that has since been replaced is dropped.
                if (token.IsCancellationRequested)
                {
                    isLoading = false;
                    return;
                }
                // A full page means older bars may still exist. With klineLoadCount 200, a page of
                // 200 keeps paging on, while a page of 137 turns it off until the next first-page
                // load recomputes the flag.
                isLoadMore = klineList.Count == klineLoadCount;
                // The first bar in the returned list is treated as the oldest one, and its time
                // becomes the anchor for requesting the next older page.
                if (klineList.FirstOrDefault() != null)
                {
                    ReqLastestKlineTime = klineList.FirstOrDefault().DateTime;
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteCommonHistoryTrade",
                    HSUCF.Log.HSLogLevel.Info);
                // A failed request counts as an empty page: no rows are added, and isLoadMore and
                // the anchor time keep their previous values.
                klineList = new List<KLineInfo>();
            }

            // The first page is appended in list order. For older pages the bars are walked in
            // reverse and each is inserted at index 0, so bars A, B, C go in as C, then B, then A.
            // They end up as A, B, C ahead of the existing rows, which keeps time order.
            if (isFirtPage)
            {
                foreach (var item in klineList)
                {
                    HistoryTradeSource.Add(HistoryTradeProvider.GetHistoryTradeByKline(item));
                }
            }
            else
            {
                foreach (var item in klineList.Reverse())
                {
                    HistoryTradeSource.Insert(0, HistoryTradeProvider.GetHistoryTradeByKline(item));
                }
            }
            // Clearing isLoading here ends the guard set by the wheel and scroll handlers, whether
            // the page succeeded or failed.
            isLoading = false;
        }

        #endregion

        #region 处理数据

        /// <summary>
        /// 根据市场信息 设置开始时间
        /// </summary>
        /// <param name="marketInfo"></param>
        private void UpdateDataByMarket(MarketInfo marketInfo)
        {
            // A null market info keeps the previous StartTime.
            if (marketInfo != null)
            {
                try
                {
                    // InitDate is turned into text and parsed as an eight-digit year-month-day
                    // value. A value that does not parse is logged, and StartTime stays as it was.
                    this.StartTime = DateTime.ParseExact(marketInfo.InitDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
                }
                catch (Exception error)
                {
                    QuoteLogger.Logger.LogException(error, "QuaberixQuoteCommonHistoryTrade.UpdateDataByKline",
                        HSUCF.Log.HSLogLevel.Info);
                }
            }
        }
        /// <summary>
        /// 计算除权之后的现价
        /// </summary>
        /// <param name="product"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        private decimal LocalTransCalPrice(QuoteSnapshot product, decimal price)
        {
            try
            {
                // Original and Forward modes return the pushed price unchanged; only Backward mode
                // adjusts it.
                if (TradeRightRecoveryMode == RightRecoveryMode.Original || TradeRightRecoveryMode == RightRecoveryMode.Forward)
                {
                    return price;
                }
                ExeRightInfo exeRight = null;
                // Ex-rights info is fetched once per security and cached in eekInfoDir, using the
                // last entry of the last returned record. When nothing comes back, the price is
                // returned unchanged and nothing is cached, so the next push asks again.
                if (!eekInfoDir.ContainsKey(product))
                {
                    exeRight = QuaberixContext.QuoteAdapter.GetExeRights(new List<QuoteCode> { product })
                        ?.LastOrDefault()
                        ?.ExeRightInfoArray?.LastOrDefault();
                    if (exeRight == null)
                        return price;
                    eekInfoDir.AddOrUpdate(product, exeRight, (key, val) =>
                    {
                        return exeRight;
                    });
                }
                if (!eekInfoDir.TryGetValue(product, out exeRight))
                {
                    return price;
                }
                if (TradeRightRecoveryMode == RightRecoveryMode.Backward)
                {
                    int dotNumber = 2;
                    dotNumber = product?.MarketInfo?.PricePrecision ?? 2;
                    // Backward price = price × ExerBackwardA + ExerBackwardB / 1000, rounded to
                    // the market precision or 2 places. For example, price 10, A 1.5 and B 2000
                    // give 15 + 2 = 17. Math.Round on a decimal rounds halves to even, so 1.125 at
                    // 2 places becomes 1.12.
                    return (decimal)Math.Round((price * Convert.ToDecimal(exeRight.ExerBackwardA) + Convert.ToDecimal(exeRight.ExerBackwardB) / 1000), dotNumber);
                }
                return price;
            }
            catch
            {
                // Any exception during lookup or conversion falls back to the unadjusted price.
                return price;
            }
        }
        /// <summary>
        /// 推送行情数据(K线)
        /// </summary>
        /// <param name="productKLine"></param>
        private void OnQuoteUpdateProductKLine(QuoteSnapshot productKLine)
        {
            try
            {
                // Only pushes for the displayed security get past this point, by comparing the
                // snapshot with curProduct.
                if (productKLine == null || productKLine.Equals(curProduct) == false)
                {
                    return;
                }
                decimal newPrice;
                KLineInfo kLine;

                // At the end of trading no bar is updated. StartTime is refreshed from market info
                // instead, and if it is now later than the key of curItems, a fresh row for the
                // new day is appended and becomes the row later pushes update. A key of day N with
                // InitDate moved to day N+1 adds a row; day N again adds nothing.
                if (productKLine.TradeStatus == TradeStatus.ENDPT
                    || productKLine.TradeStatus == TradeStatus.EndTrade)
                {
                    if (productKLine?.MarketInfo != null)
                    {
                        UpdateDataByMarket(productKLine.MarketInfo);
                    }

                    if (this.curItems.Key < this.StartTime)
                    {
                        ObservableCollection<CommonHistoryTradeVM> newItems = this.HistoryTradeProvider.GetCurrentTrade(this.StartTime);
                        this.curItems = new KeyValuePair<DateTime, ObservableCollection<CommonHistoryTradeVM>>(this.StartTime, newItems);
                        this.HistoryTradeSource.Add(newItems);
                        scrollViewer.ScrollToEnd();
                    }
                    return;
                }

                newPrice = LocalTransCalPrice(productKLine, productKLine.LastPrice);

                // The snapshot is mapped to a bar whose close is the possibly adjusted last price.
                // Total balance is floored before conversion, so 12345.67 becomes 12345.
                kLine = new KLineInfo()
                {
                    DateTime = productKLine.DataTime,
                    OpenPrice = productKLine.OpenPrice,
                    HighPrice = productKLine.HighPrice,
                    LowPrice = productKLine.LowPrice,
                    ClosePrice = newPrice,
                    PreClosePrice = productKLine.PreClose,
                    Amount = Convert.ToInt64(productKLine.TotalAmount),
                    Balance = Convert.ToInt64(Math.Floor(productKLine.TotalBalance)),
                    TurnoverRatio = productKLine.TurnoverRatio
                };
                // Before trading opens, open, high and low are also set to the last price, so the
                // bar is flat at that price.
                if (productKLine.TradeStatus == TradeStatus.PreTrade)
                {
                    kLine.OpenPrice = newPrice;
                    kLine.HighPrice = newPrice;
                    kLine.LowPrice = newPrice;
                }
                // The provider writes the bar into the row held in curItems, the newest row,
                // rather than into HistoryTradeSource directly.
                this.HistoryTradeProvider.UpdateDataByKline(kLine, this.curItems.Value);

            }
            catch (Exception e)
            {
                // Errors are logged and the push is dropped; the row keeps its previous values.
                QuoteLogger.Logger.LogError($"{e.ToString()}.OnQuoteUpadeProductKLine 请求出错");
            }
        }


        #endregion

        #region 数据 通知行情数据

        /// <summary>
        /// 初始Item项目
        /// </summary>
        private void UpdateItem()
        {
            if (this.listBox != null)
            {
                // Rows are fitted to whole slots of 26 units, and the spare height minus 2 is
                // spread across them. An ActualHeight of 300 gives 11 rows (300 / 26 ≈ 11.5) and
                // an ItemHeight of (300 − 2) / 11 ≈ 27.09. Heights under 26 leave ItemHeight
                // unchanged.
                var items = (int)(this.listBox.ActualHeight / 26.0); ;
                if (items > 0)
                {
                    this.ItemHeight = (this.listBox.ActualHeight - 2) / items;
                }
            }
        }

        /// <summary>
        /// 图表类型变化
        /// </summary>
        private void OnChartTypeChanged()
        {
            // Maps the chart type to a bar period; Day and any unlisted type fall back to daily
            // bars. Setting TradePeriod also passes the period to an existing provider.
            switch (ChartType)
            {
                case StockChartType.Week:
                    TradePeriod = KLinePeriod.Week;
                    break;
                case StockChartType.Month:
                    TradePeriod = KLinePeriod.Month;
                    break;
                case StockChartType.Year:
                    TradePeriod = KLinePeriod.Year;
                    break;
                default:
                    TradePeriod = KLinePeriod.Day;
                    break;
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 监听滚动条
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            // While a page is loading, wheel input is ignored completely, so the list does not
            // scroll until the page has been inserted.
            if (isLoading)
            {
                return;
            }
            // A negative delta (wheel turned toward the user) pages down; any other delta, zero
            // included, pages up.
            Key k = (e.Delta < 0) ? Key.PageDown : Key.PageUp;
            if (k == Key.PageUp)
            {
                // At the very top with more data available, an older page is requested instead of
                // scrolling. The call is not awaited, and isLoading blocks further requests until
                // LoadChartData clears it. The event is left unhandled in this case.
                if (scrollViewer.VerticalOffset == 0 && isLoadMore)
                {
                    isLoading = true;
                    LoadChartData(false);
                }
                else
                {
                    // Otherwise the viewer moves by one page and the event is marked handled, so
                    // the default wheel scrolling is not applied as well.
                    scrollViewer?.PageUp();
                    e.Handled = true;
                }
            }
            else if (k == Key.PageDown)
            {
                scrollViewer?.PageDown();
                e.Handled = true;
            }
        }
        /// <summary>
        /// 监听滚动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scrollViewerChange(object sender, ScrollChangedEventArgs e)
        {
            // A load starts only when an upward scroll lands at the top and more data exists.
            // isLoading, shared with the wheel handler, prevents a second request while one is
            // running.
            if (e.VerticalOffset <= 0 && e.VerticalChange < 0 && isLoadMore)
            {
                if (isLoading)
                {
                    return;
                }
                isLoading = true;
                LoadChartData(false);
            }
        }
        /// <summary>
        /// 监听 ListBox 大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListSizeChange(object sender, SizeChangedEventArgs e)
        {
            // Each resize refits the row height to the new list height.
            UpdateItem();
        }
        /// <summary>
        /// 实时推送处理
        /// </summary>
        /// <param name="userState"></param>
        /// <param name="product"></param>
        private void QuoteAdapter_OnPublished(object userState, QuoteSnapshot product)
        {
            // Each push is queued on the dispatcher, so OnQuoteUpdateProductKLine runs on the
            // control's thread, where curItems and the bound rows are used.
            Dispatcher.BeginInvoke(new Action(() => { OnQuoteUpdateProductKLine(product); }));
        }
        /// <summary>
        /// 行情连接状态发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="server"></param>
        /// <param name="status"></param>
        private void QuoteAdapter_OnConnected(object sender, ServerInfo server, SessionStatus status)
        {
            // After a connection change the control reloads on the dispatcher, provided a security
            // is set; the log line records the session status.
            Dispatcher.BeginInvoke(new Action(OnAdapterLaunched));
            QuoteLogger.Logger.LogDebug($"QuoteAdapter_OnConnected Session { status }");
        }
        /// <summary>
        /// 市场状态变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="server"></param>
        /// <param name="market"></param>
        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo server, MarketInfo market)
        {
            // Only initialization of the market the current security belongs to, matched by Mic,
            // triggers a reload.
            if (market == null || market.Mic != curProduct?.Mic)
            {
                return;
            }
            Dispatcher.BeginInvoke(new Action(OnMarketStatusChanged));
        }

        #endregion
        #region 释放相关

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Removes the aggregator subscription, the three adapter handlers and the scroll
            // handler, so the adapter and aggregator stop calling into this control.
            UcfContext.EventAggregator.Unsubscribe(this);
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
            if (this.scrollViewer != null)
            {
                this.scrollViewer.ScrollChanged -= scrollViewerChange;
            }
        }

        /// <summary>
        /// 主题切换
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // A theme change can alter the brushes, so they are passed to the provider again and
            // all rows are rebuilt by a reload. Before a provider exists nothing happens, since
            // there are no rows yet.
            if (HistoryTradeProvider != null)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    SetHistoryTradeProviderDataParams();
                    ReloadHistoryTrade();
                }));
            }
        }
        #endregion

        #region 三个标签栏的通用后加载方法

        /// <summary>
        /// 引出
        /// </summary>
        public async void Export()
        {
            try
            {
                var saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Excel文件 (*.xls)|*.xls|All files (*.*)|*.*";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                // The default file name combines the chart type's description and the product
                // code.
                saveFileDialog.FileName = $"{ChartType.EnumToDesc()}_历史交易_{string.Format("{0}", curProduct.ProdCode)}";
                // Data is fetched only after the user confirms a file; a cancelled dialog does
                // nothing.
                if (saveFileDialog.ShowDialog() == true)
                {
                    var listDataTable = await PrepareExportData();
                    // An empty result writes no file and records no behavior.
                    if (listDataTable != null && listDataTable.Count > 0)
                    {
                        DataTable dt = new DataTable();
                        // One column is created per header cell, named by its Value. Each row then
                        // supplies its cells' values in the same order as the columns.
                        foreach (var item in this.TitleSource)
                        {
                            dt.Columns.Add(item.Value);
                        }
                        foreach (var DayItem in listDataTable)
                        {
                            var items = from c in DayItem
                                        select c.Value;
                            dt.Rows.Add(items.ToArray());
                        }
                        NPOIHelper.ExportDTtoExcel(dt, "", saveFileDialog.FileName.ToString());
                        // Success is recorded with the file name and the product code once the
                        // workbook has been written.
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("历史成交_导出成功", new KeyValuePair<string, object>[]{
                            new KeyValuePair<string, object>("成功/失败","成功"),
                            new KeyValuePair<string, object>("文件(路径+名字)",$"{ChartType.EnumToDesc()}_历史交易_{saveFileDialog.FileName.ToString()}"),
                            new KeyValuePair<string, object>("标的代码","" + curProduct.ProdCode + "_" + curProduct.ProdCode)});
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures anywhere in the export, including writing the file, are logged, and no
                // success is recorded.
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTradeExport",
                HSUCF.Log.HSLogLevel.Info);
            }
        }
        /// <summary>
        /// Builds the export rows independently of what is on screen. It requests the newest page,
        /// then keeps stepping back page by page from the oldest bar received, inserting at index 0
        /// to keep time order. It stops when a page comes back short or ExportCount rows are
        /// reached.
        /// </summary>
        private async Task<List<List<CommonHistoryTradeVM>>> PrepareExportData()
        {
            List<List<CommonHistoryTradeVM>> dataList = new List<List<CommonHistoryTradeVM>>();
            var exportCount = ExportCount;

            var dateTime = DateTime.Now;
            var reqCount = klineLoadCount;

            IList<KLineInfo> klineList;
            try
            {
                klineList = await Task.Run(() =>
                {
                    // This first request always takes the newest page with the current period and
                    // recovery mode.
                    return QuaberixContext.QuoteAdapter.GetKLineByOffset(curProduct.ProdCode, curProduct.MarketCode, TradePeriod, 0, -1, klineLoadCount,
                       SearchDirection.Forward, TradeRightRecoveryMode);
                });
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTrade",
               HSUCF.Log.HSLogLevel.Info);
                klineList = new List<KLineInfo>();
            }

            foreach (var item in klineList.Reverse())
            {
                dataList.Insert(0, this.HistoryTradeProvider.GetHistoryTradeByKline(item).ToList());
            }

            // A short first page means there is no older data, so no further requests are made.
            if (klineList.Count == reqCount)
            {
                dateTime = klineList.FirstOrDefault().DateTime;
                try
                {
                    // The loop runs while each page is full; reqCount takes the size of the page
                    // just received.
                    while (reqCount == klineLoadCount)
                    {
                        // 获取最老K线时间之前的数据
                        var klineListLater = await Task.Run(() =>
                        {
                            return QuaberixContext.QuoteAdapter.GetKLineByOffset(curProduct.ProdCode, curProduct.MarketCode, TradePeriod, dateTime.ToDate(), dateTime.ToKLineTime(),
                                klineLoadCount, SearchDirection.Forward, TradeRightRecoveryMode);
                        });
                        // A page that would pass the limit adds only its newest bars, in time
                        // order, and ends the loop. With ExportCount 2300 and 2200 rows collected,
                        // a page of 200 adds its newest 100. With 2400, that page fits and the
                        // next one adds none.
                        if (dataList.Count + klineListLater.Count > exportCount)
                        {
                            foreach (var item in klineListLater.Reverse().Take(this.ExportCount - dataList.Count))
                            {
                                dataList.Insert(0, this.HistoryTradeProvider.GetHistoryTradeByKline(item).ToList());
                            }
                            break;
                        }
                        else
                        {
                            foreach (var item in klineListLater.Reverse())
                            {
                                dataList.Insert(0, this.HistoryTradeProvider.GetHistoryTradeByKline(item).ToList());
                            }
                        }
                        // The oldest bar of this page becomes the anchor for the next request.
                        dateTime = klineListLater.FirstOrDefault().DateTime;
                        reqCount = klineListLater.Count;
                    }
                }
                catch (Exception ex)
                {
                    // A failure inside the loop keeps the rows collected so far, which are still
                    // returned and exported.
                    QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTrade",
                   HSUCF.Log.HSLogLevel.Info);
                }
            }

            return dataList;
        }


        #endregion
        #region 刷新界面，清空数据重新请求
        /// <summary>
        /// 清空数据重新请求
        /// </summary>
        private async void ReloadHistoryTrade()
        {
            // Cancels any in-flight snapshot or page request, issues a fresh token, unsubscribes
            // the current security and then runs the full load again. GetSnapshot reuses
            // curProduct, so the security stays the same.
            this.cancelTokenSource.Cancel();
            this.cancelTokenSource = new CancellationTokenSource();
            var token = this.cancelTokenSource.Token;
            if (curProduct != null)
            {
                await QuoteUtil.UnSubscribeQuote(this, curProduct.ProdCode, curProduct.MarketCode);
            }
            GetSnapshot(token);
        }
        /// <summary>
        /// 行情连接完后刷新组件
        /// </summary>
        private void OnAdapterLaunched()
        {
            // Reloads only when a security with both a product code and a market code is set.
            if (curProduct != null && !string.IsNullOrEmpty(curProduct.ProdCode) && !string.IsNullOrEmpty(curProduct.MarketCode))
            {
                ReloadHistoryTrade();
            }
        }
        /// <summary>
        /// 市场状态通知刷新组件
        /// </summary>
        private void OnMarketStatusChanged()
        {
            // Any initialization of the current market rebuilds the rows from fresh requests.
            ReloadHistoryTrade();
        }
        #endregion

    }
}
