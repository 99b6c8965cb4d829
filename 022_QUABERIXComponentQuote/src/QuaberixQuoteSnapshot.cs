/*
 * Shows a live quote snapshot for one instrument as label/value rows in the template's
 * PART_itemsControl. Setting StockCodeKey, a theme message or reactivation runs UpdateStockCode.
 * It cancels any earlier switch, unsubscribes the old codes and blanks the rows. It then sets the
 * FX and bond-forward flags, builds the list of codes to subscribe (the main code plus BP:, FC: or
 * BD: companions), resolves the field layout through UpdateQuoteSnapshotAsync, renders cached
 * snapshots and subscribes. Feed events arrive off the UI thread and are queued to the dispatcher;
 * UpdateDataVM filters each snapshot against the stored codes, formats one row per layout field,
 * and either replaces ItemsSource or copies the values into the existing rows. The stored codes,
 * flags, _quoteCodes and _newQuoteSnapshotLayout are written by the switch and read by every
 * update, and Dispose removes the subscriptions.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    ///     实时报价面板
    /// </summary>
    [TemplatePart(Name = "PART_itemsControl", Type = typeof(ItemsControl))]
    public class QuaberixQuoteSnapshot : ComponentBase, IHandle<QUABERIX.Common.Models.ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        ///     空值价格
        /// </summary>
        private const long PriceNull = 2147479278;

        /// <summary>
        /// Business-type keys matched against BestPriceDataGroup entries. Trade entries feed every
        /// forward FX row. The forward-points price minus the best-price price gives the
        /// ForwardPoints and LittlePointChange rows.
        /// </summary>
        private const int BusinessTypeTrade = 1;
        private const int BusinessTypeBestPrice = 2;
        private const int BusinessTypeForwardPoints = 3;

        /// <summary>
        ///     行情快照的展示层面板
        /// </summary>
        private ItemsControl _itemsControl;

        /// <summary>
        ///     整个股票屏幕的市场分类
        /// </summary>
        private MarketCategoryType _marketCategoryType = MarketCategoryType.Default;

        /// <summary>
        ///     最新的布局
        /// </summary>
        private QUABERIX.Component.Quote.Common.Model.QuaberixQuoteSnapshotLayout _newQuoteSnapshotLayout;

        /// <summary>
        ///     当前最新的快照
        /// </summary>
        private QUABERIX.Common.Models.QuoteSnapshot _quoteSnapshot;

        /// <summary>
        ///     股票代码
        /// </summary>
        private string _stockCodeKeyProdCode;

        /// <summary>
        /// Market code of the current instrument, possibly replaced for FX by the finer code from
        /// GetTypeCode. With the prod code it keys the layout lookup and active snapshot requests,
        /// and Clear empties both.
        /// </summary>
        private string _stockCodeKeyMarketCode;

        /// <summary>
        /// Mic of the current instrument, compared with each incoming snapshot's Mic on the plain
        /// path of UpdateDataVM; Clear does not reset it.
        /// </summary>
        private string _stockCodeKeyMic;

        /// <summary>
        /// Category the current ItemsSource was built for. While it equals _marketCategoryType,
        /// updates are copied into the existing row objects instead of replacing the list.
        /// </summary>
        private MarketCategoryType _previousMarketCategoryType = MarketCategoryType.Default;

        // 外汇交易市场
        private bool _isFXMarketCodeNew;

        // 外汇即期
        private bool _isSpotForeignExchangeNew;

        // 外汇掉期
        private bool _isSwapForeignExchangeNew;

        // 如果是远期的场合，要使用tickSize,而不是pricePrecision
        private bool _isForwardForeignExchange;

        // 债券交易市场
        private bool _isFXMarketCode;

        // 是否为债券远期合约
        private bool _isOptionSwap;

        /// <summary>
        ///     当前订阅的key
        /// </summary>
        private List<QUABERIX.Common.Models.QuoteCode> _quoteCodes = new List<QuoteCode>();

        /// <summary>
        /// Replaced on every switch. Each await in UpdateStockCode and UpdateQuoteSnapshotAsync is
        /// followed by a token check, so an older switch that resumes after a newer one has started
        /// stops before it touches shared state.
        /// </summary>
        private CancellationTokenSource _updateStockCodeCancellationToken = new CancellationTokenSource();

        /// <summary>
        ///     股票的编号
        /// </summary>
        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            // Assigning this goes through StockCodePropertyChangedCallback, so every assignment
            // triggers a full unsubscribe, clear and resubscribe.
            get => (QuoteCode)GetValue(StockCodeKeyProperty);
            set => SetValue(StockCodeKeyProperty, value);
        }

        /// <summary>
        ///     动态数值颜色
        /// </summary>
        [Description("动态数值颜色")]
        public SolidColorBrush DynamicBrush
        {
            // Used for fields whose brush setting is DynamicColor.
            get => (SolidColorBrush)GetValue(DynamicBrushProperty);
            set => SetValue(DynamicBrushProperty, value);
        }

        /// <summary>
        ///     股票详情属性值正常颜色
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            // Used for Normal and NormalColor fields, for a zero up/down difference, and for rows
            // blanked before trade or in the bond-forward paths.
            get => (SolidColorBrush)GetValue(ValueNormalBrushProperty);
            set => SetValue(ValueNormalBrushProperty, value);
        }

        /// <summary>
        ///     股票详情属性值上涨颜色
        /// </summary>
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            // Returned by GetColor for a positive difference and for fields set to ShowUpColor.
            get => (SolidColorBrush)GetValue(ValueUpBrushProperty);
            set => SetValue(ValueUpBrushProperty, value);
        }

        /// <summary>
        ///     股票详情属性值下跌颜色
        /// </summary>
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            // Returned by GetColor for a negative difference and for fields set to ShowDownColor.
            get => (SolidColorBrush)GetValue(ValueDownBrushProperty);
            set => SetValue(ValueDownBrushProperty, value);
        }

        /// <summary>
        ///     股票详情属性名称颜色
        /// </summary>
        [Description("股票详情属性名称颜色")]
        public SolidColorBrush KeyBrush
        {
            // Label brush for fields whose label setting resolves to Normal or an unrecognised
            // type.
            get => (SolidColorBrush)GetValue(KeyBrushProperty);
            set => SetValue(KeyBrushProperty, value);
        }

        /// <summary>
        ///     默认股票详情属性名称颜色
        /// </summary>
        [Description("默认股票详情属性名称颜色")]
        public SolidColorBrush DefaultKeyBrush
        {
            // Label brush for fields whose label brush setting is empty.
            get => (SolidColorBrush)GetValue(DefaultKeyBrushProperty);
            set => SetValue(DefaultKeyBrushProperty, value);
        }

        /// <summary>
        ///     基本报价盘背景色
        /// </summary>
        [Description("基本报价盘背景色")]
        public SolidColorBrush BackgroundBrush
        {
            get => (SolidColorBrush)GetValue(BackgroundBrushProperty);
            set => SetValue(BackgroundBrushProperty, value);
        }

        /// <summary>
        ///     最大行数
        /// </summary>
        public int RowCount
        {
            get => (int)GetValue(RowCountProperty);
            set => SetValue(RowCountProperty, value);
        }

        /// <summary>
        ///     空值或者默认显示字符串
        /// </summary>
        [Description("空值或者默认显示字符串,默认为 --")]
        public string NullDisplayString
        {
            // Defaults to "--". It is used as placeholder text and also as a marker: UpdateDataVM
            // compares a row's text with it to skip up/down colouring and to decide whether
            // bond-forward rows may still be overwritten.
            get => (string)GetValue(NullDisplayStringProperty);
            set => SetValue(NullDisplayStringProperty, value);
        }

        /// <summary>
        /// When true, deactivation unsubscribes, activation resubscribes, and UpdateStockCode does
        /// nothing while the control is inactive. When false, the subscription stays live whatever
        /// the activation state.
        /// </summary>
        public bool IsClearDataForDeactived { get; set; } = false;

        /// <summary>
        /// The only property registered with a change callback. The brush and string properties
        /// below only carry defaults, which rows pick up the next time they are built.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register(nameof(StockCodeKey), typeof(QuoteCode), typeof(QuaberixQuoteSnapshot),
                new PropertyMetadata(null, StockCodePropertyChangedCallback));

        public static readonly DependencyProperty DynamicBrushProperty =
            DependencyProperty.Register(nameof(DynamicBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteSnapshot),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xEB, 0xEE, 0xF4))));

        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register(nameof(ValueNormalBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteSnapshot),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0xEB, 0xEE, 0xF4))));

        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register(nameof(ValueUpBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteSnapshot),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0xFF, 0x66, 0x70))));

        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register(nameof(ValueDownBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteSnapshot),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x2D, 0xE7, 0xD2))));

        public static readonly DependencyProperty KeyBrushProperty =
            DependencyProperty.Register(nameof(KeyBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteSnapshot),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x8C, 0xA4, 0xB6))));

        public static readonly DependencyProperty DefaultKeyBrushProperty =
            DependencyProperty.Register(nameof(DefaultKeyBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteSnapshot),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x8C, 0xA4, 0xB6))));

        public static readonly DependencyProperty BackgroundBrushProperty =
            DependencyProperty.Register(nameof(BackgroundBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteSnapshot),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0xFF, 0x66, 0x70))));

        public static readonly DependencyProperty RowCountProperty =
            DependencyProperty.Register(nameof(RowCount), typeof(int), typeof(QuaberixQuoteSnapshot),
                new PropertyMetadata(5));

        public static readonly DependencyProperty NullDisplayStringProperty =
            DependencyProperty.Register(nameof(NullDisplayString), typeof(string), typeof(QuaberixQuoteSnapshot),
                new PropertyMetadata("--"));

        static QuaberixQuoteSnapshot()
        {
            // Points DefaultStyleKey at this type so WPF uses the control's own default style,
            // whose template must provide PART_itemsControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSnapshot),
                new FrameworkPropertyMetadata(typeof(QuaberixQuoteSnapshot)));
        }

        public QuaberixQuoteSnapshot()
        {
            // Registers with the event aggregator so theme-change messages reach MsgHandle;
            // Dispose removes the registration.
            UcfContext.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Runs once the template content exists. The initial switch happens here because
        /// UpdateStockCode returns early until the content is initialized, so a StockCodeKey set
        /// earlier, for example in XAML, would otherwise never subscribe.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            // Clear and UpdateDataVM dereference _itemsControl, so the template must contain an
            // ItemsControl with this name.
            _itemsControl = VisualTreeOper.FindFirstVisualChild<ItemsControl>(this, "PART_itemsControl");

            // These handlers are removed only in Dispose.
            QuaberixContext.QuoteAdapter.OnPublished += UDPApi_OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected += UDPApi_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += UDPApi_OnMarketInitialized;
            // On first load ItemsSource is still null, so Clear only resets the stored codes.
            Clear();
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) &&
                !string.IsNullOrEmpty(StockCodeKey.MarketCode))
                UpdateStockCode(StockCodeKey);
        }

        /// <summary>
        /// Handles a market's initialization, which may arrive off the UI thread. Only when its Mic
        /// matches the current code does it re-request the snapshot; it does not resubscribe or
        /// rebuild the layout.
        /// </summary>
        private void UDPApi_OnMarketInitialized(object sender, ServerInfo e, MarketInfo newValue)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (newValue.Mic == StockCodeKey?.Mic)
                    this.UpdateStockMarketCodeOnly();
            }));
        }

        /// <summary>
        /// Resubscribes only in clear-on-deactivate mode, pairing with the unsubscribe in
        /// OnComponentDeactived.
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);

            if (!IsClearDataForDeactived) return;

            //订阅产品
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) &&
                !string.IsNullOrEmpty(StockCodeKey.MarketCode))
                UpdateStockCode(StockCodeKey);
        }


        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);

            // _quoteCodes is kept here, so the next activation's UpdateStockCode unsubscribes the
            // same list again before rebuilding it.
            if (!IsClearDataForDeactived) return;

            QuoteUtil.UnSubscribeQuoteAsync(this, _quoteCodes.ToList());
        }


        /// <summary>
        /// After a reconnect, a one-off snapshot request for the stored codes refills the rows; the
        /// subscription list is left as it is.
        /// </summary>
        private void UDPApi_OnConnected(object sender, ServerInfo serverInfo, SessionStatus newValue)
        {
            // 重连时，重新请求行情数据
            this.Dispatcher.BeginInvoke(new Action(() => UpdateStockMarketCodeOnly()));
        }

        /// <summary>
        ///     切换Item
        /// </summary>
        /// <param name="value"></param>
        private async void UpdateStockCode(QuoteCode value)
        {
            // async void: it is started from the property callback, theme messages and activation
            // without being awaited. Exceptions are therefore caught inside, and overlapping calls
            // are resolved through the cancellation token.
            if (!IsComponentContentInitialized)
                return;
            // In clear-on-deactivate mode an inactive control stays unsubscribed until
            // OnComponentActived repeats the switch.
            if (IsClearDataForDeactived && !IsActived)
                return;

            try
            {
                // Cancelling the previous source makes an earlier switch, and any
                // UpdateQuoteSnapshotAsync it is awaiting, give up at its next token check. A
                // fresh source is then created for this call.
                _updateStockCodeCancellationToken?.Cancel();
                _updateStockCodeCancellationToken?.Dispose();
                _updateStockCodeCancellationToken = new CancellationTokenSource();
                // 采用基于CTS的线程取消模式
                var ct = _updateStockCodeCancellationToken.Token;

                // 取消订阅产品
                await QuoteUtil.UnSubscribeQuoteAsync(this, _quoteCodes.ToList());
                // If a newer switch started during the unsubscribe, that switch now owns
                // _quoteCodes and the rows, so this call stops.
                if (ct.IsCancellationRequested)
                    return;

                // 清除
                _quoteCodes.Clear();

                // 初始化ItemsSource
                Clear();

                // An empty or incomplete code leaves the panel cleared and unsubscribed. The FX
                // and bond-forward flags are reset so later feed updates follow the plain path.
                if (value == null || string.IsNullOrEmpty(value.ProdCode) || string.IsNullOrEmpty(value.MarketCode))
                {
                    _isOptionSwap = false;
                    _isFXMarketCodeNew = false;
                    _isFXMarketCode = false;
                    _isSpotForeignExchangeNew = false;
                    _isSwapForeignExchangeNew = false;
                    _isForwardForeignExchange = false;
                    return;
                }

                // 用于更改布局
                _isFXMarketCode = MarketCodeConstant.IsBONDCFES(value.Mic);
                // The two FX-related flags come from the Mic, while _isOptionSwap comes from the
                // market code. Together they choose the filtering branch in UDPApi_OnPublished and
                // UpdateDataVM.
                _isFXMarketCodeNew = MarketCodeConstant.IsFXCFES(value.Mic);
                _isOptionSwap = MarketCodeConstant.IsBondFwdContract(value.MarketCode);

                // 获取最细的交易场市，询价规则用
                if (_isFXMarketCodeNew)
                    try
                    {
                        // GetTypeCode runs on a worker thread. A non-empty result overwrites
                        // value.MarketCode, changing the passed QuoteCode object, which is the
                        // StockCodeKey instance on the callback and theme paths. Every later step
                        // uses the refined code, and on failure the original code is kept.
                        var mic = await Task.Run(() =>
                        {
                            // 市场计算出来的结果
                            return QuaberixContext.QuoteAdapter.GetTypeCode(value.ProdCode, value.MarketCode);
                        });
                        if (ct.IsCancellationRequested)
                            return;
                        if (!string.IsNullOrEmpty(mic)) value.MarketCode = mic;
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "获取最细的交易场市失败");
                    }

                // Stored after the refinement, so the layout lookup, UpdateStockMarketCodeOnly and
                // the UpdateDataVM filter all use the refined market code.
                _stockCodeKeyProdCode = value.ProdCode;
                _stockCodeKeyMarketCode = value.MarketCode;
                _stockCodeKeyMic = value.Mic;
                // Spot, swap and forward are decided from the possibly refined market code, unlike
                // the Mic-based flags above.
                _isSpotForeignExchangeNew = MarketCodeConstant.IsSpotForeignExchange(value.MarketCode);
                _isSwapForeignExchangeNew = MarketCodeConstant.IsSwapForeignExchange(value.MarketCode);
                _isForwardForeignExchange = MarketCodeConstant.IsFwdForeignExchange(value.MarketCode);
                // A bond forward contract's own code is never subscribed, only its FC: and BD:
                // companions, so UpdateDataVM accepts snapshots for those two codes only.
                if (!_isOptionSwap)
                    _quoteCodes.Add(new QuoteCode(value.ProdCode, value.MarketCode));
                if (_isSpotForeignExchangeNew)
                {
                    // 如果是外汇即期，需要加入外汇询价的产品编码
                    var strProdCodeInquiry = value.ProdCode.Split('.')[0];
                    // The companion prefix is the prod code up to its first dot. For example
                    // "ABC.X" gives "ABC", and a code with no dot is used whole. FC: is added only
                    // on the FXCFESSpotExchange market, while BP: is always added on the spot
                    // best-price market.
                    if (MarketCodeConstant.FXCFESSpotExchange == value.MarketCode)
                        _quoteCodes.Add(new QuoteCode($"FC:{strProdCodeInquiry}", MarketCodeConstant.FXCFESSpotExchange));
                    _quoteCodes.Add(new QuoteCode($"BP:{strProdCodeInquiry}",
                        MarketCodeConstant.GetSpotBestPriceMarketCode(value.MarketCode)));
                }
                else if (_isSwapForeignExchangeNew)
                {
                    // Swaps subscribe only the BP: companion, on the swap best-price market.
                    var strProdCodeInquiry = value.ProdCode.Split('.')[0];
                    _quoteCodes.Add(new QuoteCode($"BP:{strProdCodeInquiry}",
                        MarketCodeConstant.GetSwapBestPriceMarketCode(value.MarketCode)));
                }
                else if (_isOptionSwap)
                {
                    // Both bond-forward companions share the instrument's own market code.
                    var strProdCodeInquiry = value.ProdCode.Split('.')[0];
                    _quoteCodes.Add(new QuoteCode($"FC:{strProdCodeInquiry}", _stockCodeKeyMarketCode));
                    _quoteCodes.Add(new QuoteCode($"BD:{strProdCodeInquiry}", _stockCodeKeyMarketCode));
                }

                // The main snapshot comes from the cache only and may be null.
                // UpdateQuoteSnapshotAsync may fetch one for bond categories, but only to choose
                // the layout, so only a cached snapshot is rendered here.
                var quoteSnapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(value.ProdCode, value.MarketCode);
                // The layout must be resolved before any UpdateDataVM call, because UpdateDataVM
                // builds no rows while _newQuoteSnapshotLayout is null.
                await UpdateQuoteSnapshotAsync(quoteSnapshot);
                if (ct.IsCancellationRequested)
                    return;

                if (quoteSnapshot != null) UpdateDataVM(quoteSnapshot);

                // 外汇最优价格
                if (_isFXMarketCodeNew)
                {
                    // FX best-price companions are read from the cache only and rendered through
                    // UpdateDataVM, which lets them through when they match an entry in
                    // _quoteCodes.
                    if (_isSpotForeignExchangeNew)
                    {
                        var snapShot = QuaberixContext.QuoteAdapter.GetSnapshotByCache($@"BP:{value.ProdCode.Split('.')[0]}",
                            MarketCodeConstant.GetSpotBestPriceMarketCode(value.MarketCode));
                        if (snapShot != null) UpdateDataVM(snapShot);
                    }
                    else if (_isSwapForeignExchangeNew)
                    {
                        var snapShot = QuaberixContext.QuoteAdapter.GetSnapshotByCache($@"BP:{value.ProdCode.Split('.')[0]}",
                            MarketCodeConstant.GetSwapBestPriceMarketCode(value.MarketCode));
                        if (snapShot != null) UpdateDataVM(snapShot);
                    }
                }

                // 债券远期展示接收两笔行情的处理
                if (_isOptionSwap)
                {
                    // The bond-forward companions may need a direct request when they are not
                    // cached, so each runs on a worker thread, and the token is checked after each
                    // before rendering.
                    var strProdCodeInquiry = value.ProdCode.Split('.')[0];
                    var snapShot1 = await Task.Run(() => GetSnapshotOrRequest(
                        $@"FC:{strProdCodeInquiry}",
                        value.MarketCode));
                    if (ct.IsCancellationRequested)
                        return;
                    if (snapShot1 != null) UpdateDataVM(snapShot1);

                    var snapShot2 = await Task.Run(() => GetSnapshotOrRequest(
                        $@"BD:{strProdCodeInquiry}",
                        value.MarketCode));
                    if (ct.IsCancellationRequested)
                        return;
                    if (snapShot2 != null) UpdateDataVM(snapShot2);
                }

                // Subscribing last means live publishes start only after the layout and initial
                // rows exist. ToList hands over a copy, so a later _quoteCodes.Clear does not
                // change the list passed here.
                QuoteUtil.SubscribeQuote(this, _quoteCodes.ToList());
            }
            catch (Exception ex)
            {
                // A failure is logged, and the panel keeps whatever codes, flags and rows it
                // reached.
                QuoteLogger.Logger.LogException(ex, "切换订阅产品时订阅报价数据失败");
            }
        }

        /// <summary>
        ///     先从缓存取快照，缓存中没有时主动请求
        /// </summary>
        private QuoteSnapshot GetSnapshotOrRequest(string prodCode, string marketCode)
        {
            // The direct request's return value is used as the result, so callers run this on a
            // worker thread. A failed request is logged and yields null, which callers skip.
            var snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketCode);
            if (snapshot == null)
                try
                {
                    snapshot = QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode, null, null);
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "获取行情快照失败");
                }

            return snapshot;
        }

        /// <summary>
        ///     清空显示内容
        /// </summary>
        private void Clear()
        {
            // Emptying the stored codes makes UpdateStockMarketCodeOnly a no-op until a new switch
            // stores them. Existing rows keep their labels and only their text is blanked.
            _stockCodeKeyProdCode = string.Empty;
            _stockCodeKeyMarketCode = string.Empty;
            if (_itemsControl.ItemsSource == null) return;

            foreach (var item in _itemsControl.ItemsSource)
                if (item is QuaberixQuoteSnapshotDataVM dataVM)
                    dataVM.Text = NullDisplayString;
        }

        /// <summary>
        ///     Publish收到
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="newValue"></param>
        private void UDPApi_OnPublished(object sender, QuoteSnapshot newValue)
        {
            // Queues every publish to the UI thread as a rough pre-filter. FX snapshots pass when
            // StockCodeKey's prod code starts with the first six characters of the published code,
            // so "ABCDEFG" needs a key starting "ABCDEF". Bond forwards pass any non-empty code,
            // and other snapshots must equal StockCodeKey. UpdateDataVM then applies the exact
            // check.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_isFXMarketCodeNew)
                {
                    if (newValue == null || string.IsNullOrEmpty(newValue.ProdCode) ||
                        string.IsNullOrEmpty(StockCodeKey.ProdCode)) return;

                    if (!StockCodeKey.ProdCode.StartsWith(newValue.ProdCode.Substring(0,
                            Math.Min(newValue.ProdCode.Length, 6))))
                        return;
                }
                else if (_isOptionSwap)
                {
                    if (newValue == null || string.IsNullOrEmpty(newValue.ProdCode) ||
                        string.IsNullOrEmpty(StockCodeKey.ProdCode)) return;
                }
                else
                {
                    if (!newValue.Equals(StockCodeKey)) return;
                }

                UpdateDataVM(newValue);
            }));
        }

        /// <summary>
        ///     依赖属性更改回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void StockCodePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Any change, including to null, runs a full switch; UpdateStockCode handles null by
            // unsubscribing, clearing and resetting the flags.
            if (d is QuaberixQuoteSnapshot control) control.UpdateStockCode(e.NewValue as QuoteCode);
        }

        /// <summary>
        ///     更新布局配置 依赖属性刷新或者系统类型变化之后
        /// </summary>
        /// <param name="snap"></param>
        private async Task UpdateQuoteSnapshotAsync(QuoteSnapshot snap)
        {
            // Reads the token of the switch that is current when it starts, so a newer switch
            // cancels it as well. The category comes from the field-config service for the stored
            // codes and is stored only while this switch is still current.
            try
            {
                var ct = _updateStockCodeCancellationToken.Token;
                var marketCategoryType = await ComponentFieldsConfigOper.Instance.GetMarketCategory(_stockCodeKeyProdCode,
                    _stockCodeKeyMarketCode);
                if (ct.IsCancellationRequested)
                    return;
                _marketCategoryType = marketCategoryType;

                // 获取市场目录的分类信息
                var mc = await ComponentFieldsConfigOper.Instance.GetMarketCategoryEnum(_stockCodeKeyProdCode,
                    _stockCodeKeyMarketCode);
                if (ct.IsCancellationRequested)
                    return;

                // Bond instruments outside the stock-warrant layout need a snapshot to inspect
                // SpecialMarker. When none was cached, one is requested on a worker thread, and a
                // failure simply skips the override.
                if (mc == MarketCategoryEnum.Bond && _marketCategoryType.Type != "_QuoteSnapshotLayout_StockWarrant")
                {
                    if (snap == null)
                        try
                        {
                            snap = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(_stockCodeKeyProdCode,
                                _stockCodeKeyMarketCode, null, null));
                        }
                        catch (Exception ex)
                        {
                            QuoteLogger.Logger.LogException(ex, "UpdateQuoteSnapshot");
                        }

                    if (ct.IsCancellationRequested)
                        return;

                    // When SpecialMarker parses as a long with bit 0x400000000000 set, the
                    // category is replaced by the _QuoteSnapshotLayout_Cnbond layout. A null,
                    // non-numeric or bit-clear marker keeps the category from the config service.
                    if (snap != null &&
                        snap.SpecialMarker != null &&
                        _marketCategoryType.Type != "_QuoteSnapshotLayout_Cnbond" &&
                        long.TryParse(snap.SpecialMarker, out var specialMarker) &&
                        (specialMarker & 0x400000000000) != 0)
                        _marketCategoryType = new MarketCategoryType()
                        {
                            Type = "_QuoteSnapshotLayout_Cnbond",
                        };
                }

                // Reached unless the switch was cancelled; an exception anywhere above leaves the
                // previous layout in place.
                _newQuoteSnapshotLayout = ComponentFieldsConfigOper.Instance.GetQuoteSnapshotLayout(_marketCategoryType);
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "UpdateQuoteSnapshot");
            }
        }

        /// <summary>
        ///     根据最小变动位数获取点值倍数
        /// </summary>
        private decimal GetPointValue(int tickSize)
        {
            // Converts a price difference into points. A tick size of zero or less gives 1,
            // otherwise 10 to the tick size, capped at 10^4. For example, tick size 4 gives 10000,
            // so 0.0012 becomes 12, and tick size 6 is also capped at 10000.
            if (tickSize <= 0)
                return 1m;
            return Convert.ToDecimal(Math.Pow(10d, Math.Min(tickSize, 4)));
        }

        private static decimal? GetBestPriceLastPrice(QuoteSnapshot snapshot, int businessType)
        {
            // Picks the first non-null best-price entry of the given business type. It returns
            // null when the group is missing or has no such entry, so callers check for null as
            // well as PriceNull.
            return snapshot.BestPriceDataGroup?.FirstOrDefault(p =>
                p != null && p.BusinessType == businessType)?.LastPrice;
        }

        /// <summary>
        /// Updates a bound row in place. Des and IsStretch are not copied and keep the values from
        /// when the list was built.
        /// </summary>
        private static void CopyDataVM(QuaberixQuoteSnapshotDataVM target, QuaberixQuoteSnapshotDataVM source)
        {
            target.Lable = source.Lable;
            target.LableBrush = source.LableBrush;
            target.Text = source.Text;
            target.ValueBrush = source.ValueBrush;
            target.Unit = source.Unit;
        }

        /// <summary>
        ///     更新界面图形的数据值
        /// </summary>
        private void UpdateDataVM(QuoteSnapshot product)
        {
            // Null snapshots are dropped before the thread check.
            if (product == null) return;

            // Re-queues itself onto the UI thread, so callers on worker threads may call it
            // directly.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => UpdateDataVM(product)));
                return;
            }

            // Without a StockCodeKey no rows are built, even for snapshots that match the stored
            // codes.
            if (StockCodeKey == null) return;

            // FX and bond-forward snapshots are accepted when their prod code and Mic match any
            // subscribed code, which admits the BP:, FC: and BD: companions. Other instruments
            // must match the stored prod code and Mic exactly.
            if (_isFXMarketCodeNew)
            {
                if (!_quoteCodes.Any(p => product.ProdCode.Equals(p.ProdCode) && product.Mic.Equals(p.Mic)))
                    return;
            }
            else if (_isOptionSwap)
            {
                if (!_quoteCodes.Any(p => product.ProdCode.Equals(p.ProdCode) && product.Mic.Equals(p.Mic)))
                    return;
            }
            else if (!product.ProdCode.Equals(_stockCodeKeyProdCode) || !product.Mic.Equals(_stockCodeKeyMic))
            {
                return;
            }

            var itemsSource = new List<QuaberixQuoteSnapshotDataVM>();
            // PreTrade or Start. It is used only in the merge step to blank rows flagged
            // ClearBeforeTrade.
            var isBeforeTrade = product.TradeStatus == TradeStatus.PreTrade ||
                                product.TradeStatus == TradeStatus.Start;

            // Snapshots that arrive before UpdateQuoteSnapshotAsync has set a layout are dropped.
            if (_newQuoteSnapshotLayout == null || _newQuoteSnapshotLayout.Fields == null)
                return;

            // Forward FX rows read from the first trade-type best-price entry, not from the
            // snapshot itself, and use TickSize as their default precision.
            if (_isForwardForeignExchange)
            {
                var bestPriceData = product.BestPriceDataGroup?.FirstOrDefault(p =>
                    p != null && p.BusinessType == BusinessTypeTrade);
                var tickSize = product.TickSize;
                foreach (var field in _newQuoteSnapshotLayout.Fields)
                {
                    var dataVM = new QuaberixQuoteSnapshotDataVM
                    {
                        Lable = field.Name,
                        Text = this.NullDisplayString,
                        LableBrush = ConvertToLableBrush(field.LableBrush),
                        ValueBrush = ConvertToValueBrush(field.ValueBrushType),
                        Unit = field.ValueSuffix,
                        Des = field.Description,
                        IsStretch = field.Stretch,
                    };
                    // 跨日远期超过营业时间 报价时间显示为--
                    if (product.DataTime == DateTime.MinValue && field.ID != QuoteFieldIds.LastRequestTime ||
                        bestPriceData == null)
                    {
                        // Because && binds tighter than ||, a MinValue DataTime leaves every row
                        // but LastRequestTime at the placeholder, and a missing trade entry leaves
                        // every row at the placeholder.
                        itemsSource.Add(dataVM);
                        continue;
                    }

                    // The type is looked up on the best-price entry type. Numeric fields are
                    // formatted with a precision, and the rest are shown with ToString.
                    var propertyType =
                        QuoteSnapshotBooster.GetBestPricePropertyType(field.ID);

                    // 获取精度
                    int fieldPoint;

                    // A configured Precision that parses as an int wins, for example "2" gives two
                    // places. The Default value or an unparsable value falls back to the
                    // instrument's TickSize.
                    if (field.Precision == QuoteFieldValues.Default ||
                        !int.TryParse(field.Precision, out fieldPoint)) //没有配置，则使用当前产品的精度
                        fieldPoint = tickSize;

                    switch (propertyType)
                    {
                        case ReflectionPropertyType.Numeric:
                            {
                                #region 最优价 数值格式化

                                var value =
                                    Convert.ToDecimal(QuoteSnapshotBooster.GetValue(bestPriceData, field.ID,
                                        0m));

                                // With ShowNullDisplayWhenZero, a zero is still passed to the
                                // formatter, but through the overload that also receives
                                // NullDisplayString.
                                if (field.ShowNullDisplayWhenZero == QuoteFieldValues.True &&
                                    value == 0) //如果为零 直接展示为空值表示[--]
                                {
                                    if (field.UseChineseUnit == QuoteFieldValues.True)
                                        dataVM.Text = QuoteUtil.ConvertToChineseUnitNumber(value,
                                            fieldPoint, this.NullDisplayString);
                                    else
                                        dataVM.Text = QuoteUtil.ToString(value, fieldPoint,
                                            this.NullDisplayString);
                                }
                                else if (field.UseChineseUnit == QuoteFieldValues.True)
                                    dataVM.Text = QuoteUtil.ConvertToChineseUnitNumber(value, fieldPoint);
                                else
                                    dataVM.Text = QuoteUtil.ToString(value, fieldPoint);

                                decimal? bsp = null;
                                // For up/down colouring, Base is either a literal number or the ID
                                // of another field on the same entry, and the sign of value minus
                                // base picks the brush. For example, value 7.1 with Base "7" gives
                                // +0.1 and ValueUpBrush.
                                if (ComponentFieldsConfigData.FieldModel.GetValueBrushType(
                                        field.ValueBrushType) ==
                                    ValueBrushType
                                        .ShowUpAndDownColor)
                                {
                                    if (!decimal.TryParse(field.Base, out decimal bspDecimal))
                                        bspDecimal = Convert.ToDecimal(QuoteSnapshotBooster
                                            .GetValue(bestPriceData, field.Base, 0m));
                                    bsp = value - bspDecimal;
                                }

                                dataVM.ValueBrush =
                                    ConvertToValueBrush(field.ValueBrushType, bsp);

                                #endregion

                                break;
                            }
                        default:
                            {
                                #region 最优报价 时间、日期、字符串格式化

                                // A missing value falls back to NullDisplayString before ToString.
                                var stringValue = QuoteSnapshotBooster
                                    .GetValue(bestPriceData, field.ID, this.NullDisplayString)
                                    .ToString();

                                dataVM.Text = stringValue;

                                dataVM.ValueBrush =
                                    ConvertToValueBrush(field.ValueBrushType);

                                #endregion
                            }
                            break;
                    }

                    itemsSource.Add(dataVM);
                }
            }
            else
            {
                foreach (var field in _newQuoteSnapshotLayout.Fields)
                {
                    var dataVM = new QuaberixQuoteSnapshotDataVM
                    {
                        Lable = field.Name,
                        LableBrush = ConvertToLableBrush(field.LableBrush),
                        Unit = field.ValueSuffix,
                        Des = field.Description,

                        IsStretch = field.Stretch,
                    };
                    // The default precision is TickSize for FX instruments. Other instruments use
                    // the market's PricePrecision, or 2 when MarketInfo is missing.
                    var pricePrecision = _isFXMarketCodeNew ? product.TickSize : product.MarketInfo == null ? 2 : product.MarketInfo.PricePrecision;

                    // 获取精度
                    int fieldPoint;

                    if (field.Precision == QuoteFieldValues.Default ||
                        !int.TryParse(field.Precision, out fieldPoint)) //没有配置，则使用当前产品的精度
                        fieldPoint = pricePrecision;

                    // A negative last, bid or offer price shows the Prompt_IgnoreMarketValue
                    // resource text instead of a number; the same check is repeated for the next
                    // two fields.
                    if (field.ID == QuoteFieldIds.LastPrice)
                    {
                        if (Convert.ToDecimal(QuoteSnapshotBooster.GetValue(product, field.ID, 0m)) < 0)
                        {
                            dataVM.Text = Properties.Resources.Prompt_IgnoreMarketValue;
                            dataVM.ValueBrush = ConvertToValueBrush(field.ValueBrushType);
                            itemsSource.Add(dataVM);
                            continue;
                        }
                    }
                    else if (field.ID == QuoteFieldIds.BidPrice)
                    {
                        if (Convert.ToDecimal(QuoteSnapshotBooster.GetValue(product, field.ID, 0m)) < 0)
                        {
                            dataVM.Text = Properties.Resources.Prompt_IgnoreMarketValue;
                            dataVM.ValueBrush = ConvertToValueBrush(field.ValueBrushType);
                            itemsSource.Add(dataVM);
                            continue;
                        }
                    }
                    else if (field.ID == QuoteFieldIds.OfferPrice)
                    {
                        if (Convert.ToDecimal(QuoteSnapshotBooster.GetValue(product, field.ID, 0m)) < 0)
                        {
                            dataVM.Text = Properties.Resources.Prompt_IgnoreMarketValue;
                            dataVM.ValueBrush = ConvertToValueBrush(field.ValueBrushType);
                            itemsSource.Add(dataVM);
                            continue;
                        }
                    }
                    else if (field.ID == QuoteFieldIds.RiseCountDiffDownCount) //平盘家数=交易家数-上涨家数-下跌家数
                    {
                        // Flat count is MemberCount minus RiseCount minus FallCount; for example,
                        // 100 members with 40 rising and 35 falling shows 25.
                        var value = Convert.ToDecimal(product.MemberCount - product.RiseCount - product.FallCount);
                        dataVM.Text = QuoteUtil.ToString(value, fieldPoint);
                        dataVM.ValueBrush = ConvertToValueBrush(field.ValueBrushType);
                        itemsSource.Add(dataVM);
                        continue;
                    }
                    else if (field.ID == QuoteFieldIds.LatestOfficialPriceToChange) //百分比
                    {
                        decimal lastPrice;
                        // The percentage base is PreCloseRate for the ExchangeRate category and
                        // YesterdayClosingPrice for any other category.
                        if (_newQuoteSnapshotLayout.Category.Description == "ExchangeRate")
                            lastPrice = Convert.ToDecimal(QuoteSnapshotBooster.GetValue(product, QuoteFieldIds.PreCloseRate, 0m));
                        else
                            lastPrice = Convert.ToDecimal(QuoteSnapshotBooster.GetValue(product, QuoteFieldIds.YesterdayClosingPrice, 0m));
                        // Percent equals (LatestPrice - base) / base * 100. For example, base 8.00
                        // and latest 8.20 give 2.5. A zero base shows the placeholder and colours
                        // as zero.
                        var result = lastPrice == 0 ? 0 : (Convert.ToDecimal(QuoteSnapshotBooster.GetValue(product, QuoteFieldIds.LatestPrice, 0m)) - lastPrice) / lastPrice * 100;
                        dataVM.Text = lastPrice == 0 ? NullDisplayString : QuoteUtil.ToString(result, fieldPoint);
                        dataVM.ValueBrush = ConvertToValueBrush(field.ValueBrushType, result);
                        itemsSource.Add(dataVM);
                        continue;
                    }

                    // For FX, a snapshot with no data time or a PriceNull last price blanks every
                    // row except LastRequestTime, which holds a date and is formatted normally.
                    if (_isFXMarketCodeNew)
                    {
                        if (product.DataTime == DateTime.MinValue ||
                            (product.LastPrice == PriceNull)) //如果是空值，则展示为默认值 [--]
                            if (field.ID != QuoteFieldIds.LastRequestTime) //询价时间包含日期 不用初始化成nullstring
                            {
                                dataVM.Text = this.NullDisplayString;
                                dataVM.ValueBrush = ConvertToValueBrush(field.ValueBrushType, 0m);
                                itemsSource.Add(dataVM);
                                continue;
                            }

                        if (field.ID == QuoteFieldIds.ForwardPoints) //远端点差
                        {
                            // Forward points are the forward-points entry price minus the
                            // best-price entry price, unscaled and in the normal colour; for
                            // example, 7.1250 and 7.1200 give a difference of 0.005. Any missing
                            // or PriceNull entry, or a missing data time, shows the placeholder.
                            var forwardPrice = GetBestPriceLastPrice(product, BusinessTypeForwardPoints);
                            var bestPrice = GetBestPriceLastPrice(product, BusinessTypeBestPrice);
                            if (product.BestPriceDataGroup == null ||
                                forwardPrice == null ||
                                bestPrice == null ||
                                forwardPrice == PriceNull ||
                                bestPrice == PriceNull ||
                                product.DataTime == DateTime.MinValue)
                            {
                                dataVM.Text = this.NullDisplayString; //筛选显示为--
                                dataVM.ValueBrush = ConvertToValueBrush(field.ValueBrushType, 0m);
                            }
                            else
                            {
                                var ffp = Convert.ToDecimal(forwardPrice) - Convert.ToDecimal(bestPrice);
                                dataVM.Text = StockChartExtension.ToDouble(ffp).ToString();

                                dataVM.ValueBrush = ValueNormalBrush;
                            }

                            itemsSource.Add(dataVM);
                            continue;
                        }
                        else if (field.ID == QuoteFieldIds.LittlePointChange) //变动小数点
                        {
                            // Uses the same difference as ForwardPoints, multiplied by
                            // GetPointValue(TickSize). With TickSize 4, a difference of 0.0050
                            // becomes 50.
                            var forwardPrice = GetBestPriceLastPrice(product, BusinessTypeForwardPoints);
                            var bestPrice = GetBestPriceLastPrice(product, BusinessTypeBestPrice);
                            if (product.BestPriceDataGroup == null ||
                                forwardPrice == null ||
                                bestPrice == null ||
                                forwardPrice == PriceNull ||
                                bestPrice == PriceNull ||
                                product.DataTime == DateTime.MinValue)
                            {
                                dataVM.Text = this.NullDisplayString; //筛选显示为--
                                dataVM.ValueBrush = ConvertToValueBrush(field.ValueBrushType, 0m);
                            }
                            else
                            {
                                var ffp = Convert.ToDecimal(forwardPrice) - Convert.ToDecimal(bestPrice);

                                dataVM.Text = StockChartExtension.ToDouble(ffp * GetPointValue(product.TickSize)).ToString();

                                dataVM.ValueBrush = ConvertToValueBrush(field.ValueBrushType);
                            }

                            itemsSource.Add(dataVM);
                            continue;
                        }
                        else if (field.ID == QuoteFieldIds.Poin) //小数点位数
                        {
                            // Shows StartPrice scaled by GetPointValue, but colours by the sign of
                            // the unscaled StartPrice.
                            var poin = Convert.ToDecimal(QuoteSnapshotBooster.GetValue(product, QuoteFieldIds.StartPrice, 0m));
                            dataVM.Text = StockChartExtension.ToDouble(poin * GetPointValue(product.TickSize)).ToString();
                            dataVM.ValueBrush = ConvertToValueBrush(field.ValueBrushType, poin);
                            itemsSource.Add(dataVM);
                            continue;
                        }
                    }

                    // Bond-forward handling depends on prod-code substrings. A snapshot whose code
                    // contains "CADCNY20" fills only the BestPrice row, from LastPrice, and blanks
                    // every other row. A "CADCNY18" code shows the placeholder for BestPrice when
                    // that row's text is empty. The merge step below relies on these blanks.
                    if (_isOptionSwap)
                    {
                        if (product.ProdCode.Contains("CADCNY20"))
                        {
                            if (field.ID == QuoteFieldIds.BestPrice)
                            {
                                if (product.DataTime == DateTime.MinValue ||
                                    (product.LastPrice == PriceNull)) //如果是空值，则展示为默认值 [--]
                                {
                                    dataVM.Text = this.NullDisplayString;
                                }
                                else
                                {
                                    // Formats the raw LastPrice with the precision chosen for this
                                    // instrument above.
                                    dataVM.Text = QuoteUtil.PriceToStr(product.LastPrice, pricePrecision);
                                }

                                dataVM.ValueBrush = ValueNormalBrush;
                                itemsSource.Add(dataVM);
                                continue;
                            }
                            else
                            {
                                dataVM.Text = this.NullDisplayString;
                                dataVM.ValueBrush = ValueNormalBrush;
                                itemsSource.Add(dataVM);
                                continue;
                            }
                        }
                        else if (product.ProdCode.Contains("CADCNY18") && field.ID == QuoteFieldIds.BestPrice && string.IsNullOrEmpty(dataVM.Text))
                        {
                            dataVM.Text = this.NullDisplayString;
                            dataVM.ValueBrush = ValueNormalBrush;
                            itemsSource.Add(dataVM);
                            continue;
                        }
                    }


                    // General path for fields not handled above: the type is looked up on the
                    // snapshot type.
                    var propertyType = QuoteSnapshotBooster.GetPropertyType(field.ID);

                    switch (propertyType)
                    {
                        case ReflectionPropertyType.Numeric:
                            {
                                #region 数值格式化

                                var value = Convert.ToDecimal(QuoteSnapshotBooster.GetValue(product, field.ID, 0m));

                                // PriceNull in any numeric field shows the placeholder, and this
                                // check comes before the zero handling.
                                if (value == PriceNull)
                                    dataVM.Text = this.NullDisplayString;
                                else if (field.ShowNullDisplayWhenZero == QuoteFieldValues.True && value == 0) //如果为零 直接展示为空值表示[--]
                                {
                                    if (field.UseChineseUnit == QuoteFieldValues.True)
                                        dataVM.Text = QuoteUtil.ConvertToChineseUnitNumber(value, fieldPoint, this.NullDisplayString);
                                    else
                                        dataVM.Text = QuoteUtil.ToString(value, fieldPoint, this.NullDisplayString);
                                }
                                else
                                {
                                    if (field.UseChineseUnit == QuoteFieldValues.True)
                                        dataVM.Text = QuoteUtil.ConvertToChineseUnitNumber(value, fieldPoint);
                                    else
                                        dataVM.Text = QuoteUtil.ToString(value, fieldPoint);
                                }

                                decimal? referenceValue = null;
                                // Up/down colouring is skipped when the text is the placeholder,
                                // so blank rows keep the normal brush; otherwise the same Base
                                // rule as the forward branch applies.
                                if (dataVM.Text != NullDisplayString && ComponentFieldsConfigData.FieldModel.GetValueBrushType(
                                        field.ValueBrushType) ==
                                    ValueBrushType
                                        .ShowUpAndDownColor)
                                {
                                    if (!decimal.TryParse(field.Base, out var _referenceValue))
                                        _referenceValue = Convert.ToDecimal(QuoteSnapshotBooster.GetValue(product, field.Base, 0m));
                                    referenceValue = value - _referenceValue;
                                }


                                dataVM.ValueBrush =
                                    ConvertToValueBrush(field.ValueBrushType, referenceValue);

                                #endregion
                            }
                            break;
                        default:
                            {
                                #region 时间、日期、字符串格式化

                                // A missing value falls back to NullDisplayString before ToString.
                                var stringValue = QuoteSnapshotBooster.GetValue(product, field.ID, this.NullDisplayString)
                                    .ToString();

                                dataVM.Text = stringValue;

                                dataVM.ValueBrush =
                                    ConvertToValueBrush(field.ValueBrushType);

                                #endregion
                            }
                            break;
                    }

                    itemsSource.Add(dataVM);
                }
            }


            // The list is replaced on the first render and whenever the category differs from the
            // one the rows were built for. Otherwise existing rows are updated in place by
            // matching labels, so a companion snapshot can change only its own rows.
            if (_previousMarketCategoryType == MarketCategoryType.Default
                || _previousMarketCategoryType != _marketCategoryType)
            {
                _itemsControl.ItemsSource = itemsSource;
                _previousMarketCategoryType = _marketCategoryType;
                return;
            }

            foreach (var i in _itemsControl.ItemsSource)
            {
                if (!(i is QuaberixQuoteSnapshotDataVM itemDv)) continue;

                // Because && binds tighter than ||, the first case covers before-trade for
                // instruments that are not FX, bond or bond forward, and any instrument after
                // EndTrade. Rows flagged ClearBeforeTrade are blanked, and the rest take the new
                // values.
                if (isBeforeTrade && !_isFXMarketCodeNew && !_isFXMarketCode && !_isOptionSwap ||
                    product.TradeStatus == TradeStatus.EndTrade)
                {
                    // Rows are matched to layout fields and new values by label text, so the first
                    // field with a given Name decides.
                    var sourceLayout = _newQuoteSnapshotLayout.Fields.FirstOrDefault(p1 => p1.Name == itemDv.Lable);
                    var sourceDics = itemsSource.Where(p => p.Lable.Equals(itemDv.Lable)).FirstOrDefault();
                    if (sourceLayout != null && sourceLayout.ClearBeforeTrade == QuoteFieldValues.True)
                    {
                        itemDv.LableBrush = sourceDics.LableBrush;
                        itemDv.Text = this.NullDisplayString;
                        itemDv.ValueBrush = ValueNormalBrush;
                    }
                    else if (sourceDics != null)
                    {
                        CopyDataVM(itemDv, sourceDics);
                    }
                }
                else
                {
                    var source = itemsSource.Where(p => p.Lable.Equals(itemDv.Lable)).FirstOrDefault();
                    // Rows whose label has no counterpart in the new list are left unchanged.
                    if (source == null) continue;

                    if (_isFXMarketCodeNew)
                    {
                        // An FX snapshot whose code contains "CNHbtn1W" updates only the T_Column3
                        // row, and one containing "CSPbtn1W" updates only the ForwardPoints row.
                        // Either ends the whole update at once. Both labels are excluded from the
                        // general copy below, so other snapshots never overwrite them.
                        if (product.ProdCode.Contains("CNHbtn1W"))
                        {
                            if (itemDv.Lable != "T_Column3")
                                continue;

                            CopyDataVM(itemDv, source);
                            return;
                        }

                        if (product.ProdCode.Contains("CSPbtn1W"))
                        {
                            if (itemDv.Lable != "ForwardPoints")
                                continue;

                            CopyDataVM(itemDv, source);
                            return;
                        }
                    }

                    if (_isOptionSwap)
                    {
                        // A "CADCNY20" snapshot copies BestChangePrice and ends the update. Its
                        // other rows are copied only while the existing row still shows the
                        // placeholder, so values set by the other companion survive. A "CADCNY18"
                        // snapshot never touches BestChangePrice.
                        if (product.ProdCode.Contains("CADCNY20"))
                        {
                            if (itemDv.Lable == "BestChangePrice")
                            {
                                CopyDataVM(itemDv, source);
                                return;
                            }

                            if (itemDv.Text != this.NullDisplayString)
                                continue;
                        }
                        else if (product.ProdCode.Contains("CADCNY18") && itemDv.Lable == "BestChangePrice")
                        {
                            continue;
                        }
                    }

                    if (itemDv.Lable != "T_Column3" && itemDv.Lable != "ForwardPoints")
                        CopyDataVM(itemDv, source);
                }
            }
        }

        /// <summary>
        ///     根据配置获取数值前景色
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private Brush ConvertToValueBrush(string a, decimal? b = null)
        {
            // Up/down colouring uses the sign of b, with null counting as zero and giving the
            // normal brush. Custom parses the setting string itself as a colour, and unrecognised
            // types fall back to the normal brush.
            switch (ComponentFieldsConfigData.FieldModel.GetValueBrushType(a))
            {
                default:
                case ValueBrushType.Normal:
                    return ValueNormalBrush;
                case ValueBrushType.ShowUpAndDownColor:
                    return GetColor(b ?? 0);
                case ValueBrushType.ShowUpColor:
                    return ValueUpBrush;
                case ValueBrushType.ShowDownColor:
                    return ValueDownBrush;
                case ValueBrushType.NormalColor:
                    return ValueNormalBrush;
                case ValueBrushType.DynamicColor:
                    return DynamicBrush;
                case ValueBrushType.Custom:
                    return new SolidColorBrush(ColorRevert.ToColor(a));
            }
        }

        /// <summary>
        ///     主动请求行情数据
        /// </summary>
        internal void UpdateStockMarketCodeOnly()
        {
            // Does nothing after Clear or before a switch has stored codes. The reply arrives
            // through OnSnapshotReceived and then passes the usual UpdateDataVM filter.
            if (string.IsNullOrEmpty(_stockCodeKeyProdCode) || string.IsNullOrEmpty(_stockCodeKeyMarketCode)) return;

            try
            {
                QuaberixContext.QuoteAdapter.GetSnapshot(_stockCodeKeyProdCode, _stockCodeKeyMarketCode,
                    null, new Action<QuoteSnapshot>(OnSnapshotReceived));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "主动请求行情数据失败");
            }
        }

        /// <summary>
        ///     根据配置获取属性名称前景色
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private Brush ConvertToLableBrush(string a)
        {
            // An empty setting uses DefaultKeyBrush, Normal or an unrecognised type uses KeyBrush,
            // and Custom parses the setting string as a colour.
            if (string.IsNullOrEmpty(a)) return DefaultKeyBrush;
            switch (ComponentFieldsConfigData.FieldModel.ConvertToLableBrush(a))
            {
                default:
                case LableBrushType.Normal:
                    return KeyBrush;
                case LableBrushType.Custom:
                    {
                        return new SolidColorBrush(ColorRevert.ToColor(a));
                    }
            }
        }

        public void MsgHandle(QUABERIX.Common.Models.ThemeChangedMessage value, string srcHandleID = null)
        {
            // Reruns the full switch for the current code, so row brushes are recomputed from the
            // brush properties then in effect.
            UpdateStockCode(StockCodeKey);
        }

        /// <summary>
        ///     根据数值获取前景色
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public Brush GetColor(decimal value)
        {
            // Positive gives ValueUpBrush, negative gives ValueDownBrush and zero gives
            // ValueNormalBrush; for example, -0.01 gives ValueDownBrush.
            if (value > 0)
                return ValueUpBrush;
            if (value < 0)
                return ValueDownBrush;
            return ValueNormalBrush;
        }

        public void Dispose()
        {
            // Undoes the constructor's aggregator registration and the event hooks added in
            // OnComponentContentInitialized, and unsubscribes the current quote codes.
            UcfContext.EventAggregator.Unsubscribe(this);

            QuoteUtil.UnSubscribeQuoteAsync(this, this._quoteCodes.ToList());
            QuaberixContext.QuoteAdapter.OnPublished -= UDPApi_OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected -= UDPApi_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= UDPApi_OnMarketInitialized;
        }

        /// <summary>
        ///     主动请求的行情数据返回
        /// </summary>
        private void OnSnapshotReceived(QuoteSnapshot product)
        {
            // The reply is queued to the dispatcher and then passes through the same filter as
            // published snapshots.
            Dispatcher.BeginInvoke(new Action(() => UpdateDataVM(product)));
        }
    }
}
