/*
 * Shows a quote title bar whose display values live in one BondStockInfo object, along with
 * return, export and pause commands. Setting StockCodeKey, or the content finishing
 * initialization, calls BindQuote, which unsubscribes the previous product/market pair, stores the
 * new pair and subscribes it through QuoteUtil. Quote adapter events are moved onto the Dispatcher
 * and checked against the stored pair before prices and change brushes are written into StockInfo.
 * Add and remove events from the individual-stock manager refresh the IsIndividualStock flag.
 * Dispose must be called to remove the static event subscriptions made in the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using QUABERIX.Common.Keys;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using System.Windows.Media;
using System.ComponentModel;
using QUABERIX.Component.Quote.Common;
using System.Collections.Generic;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 债券行情&详情-业务标题栏
    /// </summary>
    public class QuaberixQuoteBondBusinessTitleBar : ComponentBase, IDisposable
    {
        /// <summary>
        /// Product code of the currently bound pair; null until the first successful bind, and
        /// compared with incoming snapshots and keys.
        /// </summary>
        private string stockCode;
        /// <summary>
        /// Market identifier of the bound pair; together with stockCode it decides which snapshots
        /// and market resets apply to this control.
        /// </summary>
        private string mic;
        /// <summary>
        /// Counts bind attempts so that a BindQuote resuming after its await can tell whether a
        /// newer bind has started meanwhile.
        /// </summary>
        private int bindVersion;

        /// <summary>
        /// Changes made before the content is initialized are not bound here;
        /// OnComponentContentInitialized binds whatever value is current at that point, so either
        /// path ends in one BindQuote call for the latest key.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register(
            nameof(StockCodeKey),
            typeof(QuoteCode),
            typeof(QuaberixQuoteBondBusinessTitleBar),
            new PropertyMetadata
            {
                PropertyChangedCallback = (a, b) =>
                {
                    if (a is QuaberixQuoteBondBusinessTitleBar c && c.IsComponentContentInitialized)
                    {
                        c.BindQuote(b.NewValue as QuoteCode);
                    }
                },
            });

        /// <summary>
        /// Text used for blank fields; the constructor and OnMarketInitialized both read it, and
        /// its default is "-".
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty = DependencyProperty.Register(
            nameof(NullDisplayString),
            typeof(string),
            typeof(QuaberixQuoteBondBusinessTitleBar),
            new PropertyMetadata("-")
        );
        /// <summary>
        /// WPF raises the callback only on a real change, so the default Day never reaches it; the
        /// constructor therefore calls OnChartTypePropertyChanged itself to fill in the initial
        /// label.
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty = DependencyProperty.Register(
            nameof(ChartType),
            typeof(StockChartType),
            typeof(QuaberixQuoteBondBusinessTitleBar),
            new PropertyMetadata
            {
                DefaultValue = StockChartType.Day,
                PropertyChangedCallback = (a, b) =>
                {
                    if (a is QuaberixQuoteBondBusinessTitleBar c)
                    {
                        c.OnChartTypePropertyChanged();
                    }
                }
            }
        );

        public static readonly DependencyProperty ChartTypeVisibilityProperty = DependencyProperty.Register(
            nameof(ChartTypeVisibility),
            typeof(Visibility),
            typeof(QuaberixQuoteBondBusinessTitleBar),
            new PropertyMetadata(Visibility.Collapsed)
        );

        public static readonly DependencyProperty ReturnCommandProperty = DependencyProperty.Register(
            nameof(ReturnCommand),
            typeof(ICommand),
            typeof(QuaberixQuoteBondBusinessTitleBar)
        );

        public static readonly DependencyProperty ExportCommandProperty = DependencyProperty.Register(
            nameof(ExportCommand),
            typeof(ICommand),
            typeof(QuaberixQuoteBondBusinessTitleBar)
        );

        public static readonly DependencyProperty BackspaceVisibleProperty = DependencyProperty.Register(
            nameof(BackspaceVisible),
            typeof(Visibility),
            typeof(QuaberixQuoteBondBusinessTitleBar),
            new PropertyMetadata(Visibility.Visible)
        );

        /// <summary>
        /// GetChangeBrush returns this brush for a change of exactly zero, and market resets use it
        /// as well.
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register(
            nameof(ValueNormalBrush),
            typeof(SolidColorBrush),
            typeof(QuaberixQuoteBondBusinessTitleBar),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244)))
        );

        /// <summary>
        /// Returned by GetChangeBrush for a positive change.
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register(
            nameof(ValueUpBrush),
            typeof(SolidColorBrush),
            typeof(QuaberixQuoteBondBusinessTitleBar),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112)))
        );

        /// <summary>
        /// Returned by GetChangeBrush for a negative change.
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register(
            nameof(ValueDownBrush),
            typeof(SolidColorBrush),
            typeof(QuaberixQuoteBondBusinessTitleBar),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210)))
        );

        public static readonly DependencyProperty NormalStockCodeForegroundProperty = DependencyProperty.Register(
            nameof(NormalStockCodeForeground),
            typeof(SolidColorBrush),
            typeof(QuaberixQuoteBondBusinessTitleBar),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255)))
        );

        public static readonly DependencyProperty IndividualStockCodeForegroundProperty = DependencyProperty.Register(
           nameof(IndividualStockCodeForeground),
           typeof(SolidColorBrush),
           typeof(QuaberixQuoteBondBusinessTitleBar),
           new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255)))
        );

        public static readonly DependencyProperty IsPausedProperty = DependencyProperty.Register(
            nameof(IsPaused),
            typeof(bool),
            typeof(QuaberixQuoteBondBusinessTitleBar),
            new PropertyMetadata(false)
        );

        public static readonly DependencyProperty PausedVisibleProperty = DependencyProperty.Register(
            nameof(PausedVisible),
            typeof(Visibility),
            typeof(QuaberixQuoteBondBusinessTitleBar),
            new PropertyMetadata(Visibility.Collapsed)
        );

        /// <summary>
        /// The default matches the key PauseCommand sets when IsPaused becomes false, so the
        /// initial key fits the initial unpaused state.
        /// </summary>
        public static readonly DependencyProperty PausedResourceKeyProperty = DependencyProperty.Register(
            nameof(PausedResourceKey),
            typeof(string),
            typeof(QuaberixQuoteBondBusinessTitleBar),
            new PropertyMetadata(QuaberixCommonKeys.I116070)
        );

        /// <summary>
        /// 股票详情
        /// </summary>
        public BondStockInfo StockInfo { get; set; }

        /// <summary>
        /// 暂停事件
        /// </summary>
        public ICommand PauseCommand { get; set; }

        /// <summary>
        /// 股票产品值Key
        /// </summary>
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// 空值或者默认显示字符串
        /// </summary>
        [Description("空值或者默认显示字符串,默认为 -")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        /// <summary>
        /// 行情类型
        /// </summary>
        public StockChartType ChartType
        {
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }

        /// <summary>
        /// 行情类型 切换控件
        /// </summary>
        public Visibility ChartTypeVisibility
        {
            get { return (Visibility)GetValue(ChartTypeVisibilityProperty); }
            set { SetValue(ChartTypeVisibilityProperty, value); }
        }

        /// <summary>
        /// 后退操作实现
        /// </summary>
        public ICommand ReturnCommand
        {
            get { return (ICommand)GetValue(ReturnCommandProperty); }
            set { SetValue(ReturnCommandProperty, value); }
        }

        /// <summary>
        /// 导出实现
        /// </summary>
        public ICommand ExportCommand
        {
            get { return (ICommand)GetValue(ExportCommandProperty); }
            set { SetValue(ExportCommandProperty, value); }
        }

        public Visibility BackspaceVisible
        {
            get { return (Visibility)GetValue(BackspaceVisibleProperty); }
            set { SetValue(BackspaceVisibleProperty, value); }
        }

        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        public SolidColorBrush NormalStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(NormalStockCodeForegroundProperty); }
            set { SetValue(NormalStockCodeForegroundProperty, value); }
        }

        public SolidColorBrush IndividualStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(IndividualStockCodeForegroundProperty); }
            set { SetValue(IndividualStockCodeForegroundProperty, value); }
        }

        public bool IsPaused
        {
            get { return (bool)GetValue(IsPausedProperty); }
            set { SetValue(IsPausedProperty, value); }
        }

        public Visibility PausedVisible
        {
            get { return (Visibility)GetValue(PausedVisibleProperty); }
            set { SetValue(PausedVisibleProperty, value); }
        }

        public string PausedResourceKey
        {
            get { return (string)GetValue(PausedResourceKeyProperty); }
            set { SetValue(PausedResourceKeyProperty, value); }
        }

        /// <summary>
        /// Overrides the default style key so that WPF looks up this control's template under its
        /// own type rather than the base type.
        /// </summary>
        static QuaberixQuoteBondBusinessTitleBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteBondBusinessTitleBar), new FrameworkPropertyMetadata(typeof(QuaberixQuoteBondBusinessTitleBar)));
        }

        /// <summary>
        /// Handlers are attached to events on static context objects, which then keep this control
        /// reachable until Dispose removes them.
        /// </summary>
        public QuaberixQuoteBondBusinessTitleBar()
        {
            QuaberixContext.QuoteAdapter.OnPublished += OnQuotePublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected += OnConnected;

            UserContext.IndividualManager.OnAddIndividualStock += OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += OnRemoveIndividualStock;

            // Toggles the flag and swaps the resource key between two values; starting from false,
            // the first execution sets IsPaused to true and the key to I116069.
            this.PauseCommand = new RelayCommand(() =>
            {
                this.IsPaused = !this.IsPaused;
                this.PausedResourceKey = this.IsPaused ? QuaberixCommonKeys.I116069 : QuaberixCommonKeys.I116070;
            });

            // NullDisplayString is read during construction, so it gives the registered default
            // "-"; a later change to NullDisplayString does not rewrite these fields.
            this.StockInfo = new BondStockInfo
            {
                ProdCode = NullDisplayString,
                Name = NullDisplayString,
                ChangePct = NullDisplayString
            };
            // Must follow the StockInfo assignment, since it writes StockInfo.ChartType and would
            // fail on a null StockInfo.
            OnChartTypePropertyChanged();
        }

        /// <summary>
        /// Binds the key assigned before initialization, when the StockCodeKey callback skipped
        /// binding because IsComponentContentInitialized was still false.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            BindQuote(this.StockCodeKey);
        }

        /// <summary>
        /// Wraps the enum's description in parentheses; for example, a description "D" becomes
        /// "(D)".
        /// </summary>
        private void OnChartTypePropertyChanged()
        {
            var e = ChartType.EnumToDesc();
            StockInfo.ChartType = "(" + e + ")";
        }

        /// <summary>
        /// Async void has no task for a caller to observe, so the catch keeps every exception
        /// inside the method and only logs it.
        /// </summary>
        private async void BindQuote(QuoteCode key)
        {
            // Needs a non-null key with a market and product code, and a pair different from the
            // bound one; rebinding the same ProdCode and Mic does nothing. Mic itself is not
            // checked for emptiness here.
            if (key != null && !string.IsNullOrEmpty(key.MarketCode) && !string.IsNullOrEmpty(key.ProdCode) && (key.ProdCode != this.stockCode || key.Mic != mic))
            {
                try
                {
                    // The version is taken before the await; if bind A gets 1 and bind B starts
                    // during A's await and gets 2, then A resumes, sees 1 != 2 and returns,
                    // leaving B to finish.
                    var version = ++this.bindVersion;
                    // An unsubscribe happens only when a complete pair was bound before, which is
                    // never true on the first bind.
                    if (!string.IsNullOrEmpty(this.mic) && !string.IsNullOrEmpty(this.stockCode))
                    {
                        await QuoteUtil.UnSubscribeQuote(this, this.stockCode, this.mic);
                    }
                    // A later bind made during the await takes over; this one stops here.
                    if (version != this.bindVersion)
                    {
                        return;
                    }
                    // The pair is stored before the flag refresh and subscription, because both
                    // read stockCode and mic.
                    this.stockCode = key.ProdCode;
                    this.mic = key.Mic;
                    this.StockInfo.ProdCode = key.ProdCode;
                    this.StockInfo.MarketCode = key.MarketCode;

                    this.InitIndividualStockUI();
                    QuoteUtil.SubscribeQuote(this, this.stockCode, this.mic);
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "BindQuote");
                }
            }
        }

        /// <summary>
        /// Uses the market's price precision, or 3 decimals when the snapshot has no MarketInfo;
        /// ChangePct gets two decimals plus "%", so 1.5 becomes "1.50%" under the current culture.
        /// </summary>
        private void BindQuoteSnapshot(QuoteSnapshot quoteSnapshot)
        {
            int precision = quoteSnapshot.MarketInfo != null ? quoteSnapshot.MarketInfo.PricePrecision : 3;
            this.StockInfo.Name = quoteSnapshot.Name;
            this.StockInfo.LastPrice = QuoteUtil.ToString(quoteSnapshot.LastPrice, precision);
            this.StockInfo.ChangePct = quoteSnapshot.ChangePct.ToString("F2") + "%";
            // Both brushes depend on the sign of Change, not of ChangePct.
            this.StockInfo.ChangePctBrush = GetChangeBrush(quoteSnapshot.Change);
            this.StockInfo.LastPriceBrush = GetChangeBrush(quoteSnapshot.Change);
        }

        /// <summary>
        /// Only the sign matters: 0 gives the normal brush, 0.05 the up brush and -0.05 the down
        /// brush.
        /// </summary>
        private SolidColorBrush GetChangeBrush(decimal changeValue)
        {
            if (changeValue == 0)
            {
                return this.ValueNormalBrush;
            }
            else if (changeValue > 0)
            {
                return this.ValueUpBrush;
            }
            else
            {
                return this.ValueDownBrush;
            }
        }

        /// <summary>
        /// When either part of the pair is empty, the flag keeps its previous value instead of
        /// being reset.
        /// </summary>
        private void InitIndividualStockUI()
        {
            if (!string.IsNullOrEmpty(this.stockCode) && !string.IsNullOrEmpty(this.mic))
            {
                this.StockInfo.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(this.stockCode, this.mic, "");
            }
        }

        /// <summary>
        /// The event arguments are ignored; the flag is recalculated for the bound pair after any
        /// removal, whichever codes were removed.
        /// </summary>
        private void OnRemoveIndividualStock(string scopeKey, List<QuoteCode> productCodes)
        {
            this.InitIndividualStockUI();
        }

        /// <summary>
        /// Recalculates the flag for the bound pair after any addition, whichever codes were
        /// actually added.
        /// </summary>
        private void OnAddIndividualStock(string scopeKey, List<QuoteCode> productCodes)
        {
            this.InitIndividualStockUI();
        }

        private void OnConnected(object sender, ServerInfo serverInfo, SessionStatus serverStatus)
        {
            this.Dispatcher.BeginInvoke(new Action(() => { }));
        }

        /// <summary>
        /// Clears price and change data for the bound market only, probably before new snapshots
        /// arrive; Name, ProdCode and ChartType are left as they are.
        /// </summary>
        private void OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            // Runs on the Dispatcher, so the Mic comparison uses the pair that is bound when the
            // work item runs rather than when the event was raised.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (marketInfo.Mic == this.mic)
                {
                    this.StockInfo.LastPriceBrush = this.ValueNormalBrush;
                    this.StockInfo.LastPrice = this.NullDisplayString;
                    this.StockInfo.ChangePct = this.NullDisplayString;
                    this.StockInfo.ChangePctBrush = this.ValueNormalBrush;
                }
            }));
        }

        /// <summary>
        /// Snapshots are applied on the Dispatcher, and those for any other product or market are
        /// discarded.
        /// </summary>
        private void OnQuotePublished(object sender, QuoteSnapshot quoteSnapshot)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Both code and market must match, because the same product code could exist in
                // more than one market.
                if (quoteSnapshot.ProdCode == this.stockCode && quoteSnapshot.Mic == this.mic)
                {
                    this.BindQuoteSnapshot(quoteSnapshot);
                }
            }));
        }

        /// <summary>
        /// Dispose detaches the event handlers and unsubscribes the quote feed for the
        /// bound pair.
        /// </summary>
        public void Dispose()
        {
            // UnSubscribeQuote itself skips an incomplete pair.
            QuoteUtil.UnSubscribeQuote(this, this.stockCode, this.mic);
            // Detaching these handlers releases the references held by the static context objects;
            // a second Dispose only repeats the removals.
            UserContext.IndividualManager.OnAddIndividualStock -= OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock -= OnRemoveIndividualStock;
            QuaberixContext.QuoteAdapter.OnPublished -= OnQuotePublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected -= OnConnected;
        }
    }
}
