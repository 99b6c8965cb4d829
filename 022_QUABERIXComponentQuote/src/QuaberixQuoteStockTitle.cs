/*
 * A WPF title control that shows one quoted product's name, code, last price, change and change
 * percentage, and lets the user add that product to or remove it from a personal list. A new
 * QuoteCode arrives through the StockCodeKey property or through Receive. The property callback
 * starts an async switch that unsubscribes the old feed, resolves the market category, loads a
 * snapshot from the cache or the adapter, renders it and subscribes to the new code. Later
 * snapshots come from the adapter's publish, connect and market-initialized events. Each is
 * marshalled to the dispatcher and passed to HkStockChange, which picks a formatting branch by
 * market. A version counter drops switches that a newer code has overtaken, and Dispose detaches
 * every handler attached by the constructor and by content initialization.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Input;

using QUABERIX.Common.Models;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Core;
using QUABERIX.Adapter.Quote;

using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;

using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Display state lives in the single TitleModel instance, and the subscribed codes live in
    /// prodCodeSub and marketCodeSub. Handlers are attached to QuaberixContext, UserContext and
    /// UcfContext objects, so an instance stays referenced by them until Dispose runs.
    /// </summary>
    public class QuaberixQuoteStockTitle : ComponentBase, IDisposable
    {
        /// <summary>
        /// The constructor sets this to a RelayCommand that toggles list membership through
        /// OnBtClick. A binding or setter that replaces it loses that toggle.
        /// </summary>
        public static readonly DependencyProperty IndividualCommandProperty =
          DependencyProperty.Register("IndividualCommand", typeof(ICommand), typeof(QuaberixQuoteStockTitle),
              new PropertyMetadata());

        public ICommand IndividualCommand
        {
            get { return (ICommand)GetValue(IndividualCommandProperty); }
            set { SetValue(IndividualCommandProperty, value); }
        }

        /// <summary>
        /// When true and the snapshot carries a NameExt, the first snapshot after a code change
        /// writes "(" plus that text into TitleModel.NameExt. In every other case NameExt receives
        /// the plain product name.
        /// </summary>
        public static DependencyProperty ShowNameExtProperty =
        DependencyProperty.Register("ShowNameExt", typeof(bool), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(false));
        public bool ShowNameExt
        {
            get { return (bool)base.GetValue(ShowNameExtProperty); }
            set { base.SetValue(ShowNameExtProperty, value); }
        }

        /// <summary>
        /// Registered under the name "EnableActiveAndDeactive", which matches the CLR wrapper
        /// below. While it is false (the default), component activation and deactivation neither
        /// resubscribe nor unsubscribe.
        /// </summary>
        public static DependencyProperty EnableActiveAndDeActiveProperty =
        DependencyProperty.Register("EnableActiveAndDeactive", typeof(bool), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(false));
        public bool EnableActiveAndDeactive
        {
            get { return (bool)base.GetValue(EnableActiveAndDeActiveProperty); }
            set { base.SetValue(EnableActiveAndDeActiveProperty, value); }
        }

        /// <summary>
        /// 显示空值的字符串
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty =
          DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteStockTitle),
              new PropertyMetadata("--"));

        /// <summary>
        /// Read when the constructor builds TitleModel and again each time a missing value is
        /// written. Changing it later therefore affects only values written after the change. The
        /// default is "--".
        /// </summary>
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        /// <summary>
        /// Decimal count used in the "F{n}" formats for price and change, default 2. For example,
        /// 12.5 with Precision 3 renders as "12.500". Snapshots overwrite it from TickSize or
        /// MarketInfo.PricePrecision, so a value set from outside lasts only until such a snapshot
        /// arrives.
        /// </summary>
        public static readonly DependencyProperty PrecisionProperty =
            DependencyProperty.Register("Precision", typeof(int), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(2));

        public int Precision
        {
            get { return (int)GetValue(PrecisionProperty); }
            set { SetValue(PrecisionProperty, value); }
        }


        /// <summary>
        /// This class's code never reads this brush or the other brush properties below. They only
        /// carry values for bindings, and all default to white.
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty =
           DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        [Description("平盘色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)base.GetValue(ValueNormalBrushProperty); }
            set { base.SetValue(ValueNormalBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueUpBrushProperty =
                      DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        [Description("上涨色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)base.GetValue(ValueUpBrushProperty); }
            set { base.SetValue(ValueUpBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueDownBrushProperty =
                      DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteStockTitle),
                       new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        [Description("下跌色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)base.GetValue(ValueDownBrushProperty); }
            set { base.SetValue(ValueDownBrushProperty, value); }
        }


        public static readonly DependencyProperty ItemBackgroundBrushProperty =
            DependencyProperty.Register("ItemBackgroundBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteStockTitle),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        [Description("背景色")]
        public SolidColorBrush ItemBackgroundBrush
        {
            get { return (SolidColorBrush)GetValue(ItemBackgroundBrushProperty); }
            set { SetValue(ItemBackgroundBrushProperty, value); }
        }

        [Obsolete("代码颜色随是否为自选股变化")]
        public static readonly DependencyProperty StockNameForegroundProperty =
                  DependencyProperty.Register("StockNameForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        /// <summary>
        /// 股票名称前景色
        /// </summary>
        [Description("股票名称前景色")]
        [Obsolete("代码颜色随是否为自选股变化，与报价牌一致")]
        public SolidColorBrush StockNameForeground
        {
            get { return (SolidColorBrush)base.GetValue(StockNameForegroundProperty); }
            set { base.SetValue(StockNameForegroundProperty, value); }
        }

        [Obsolete("代码颜色随是否为自选股变化")]
        public static readonly DependencyProperty StockCodeForegroundProperty =
                      DependencyProperty.Register("StockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        [Obsolete("代码颜色随是否为自选股变化")]
        public SolidColorBrush StockCodeForeground
        {
            get { return (SolidColorBrush)base.GetValue(StockCodeForegroundProperty); }
            set { base.SetValue(StockCodeForegroundProperty, value); }
        }


        /// <summary>
        /// This brush and the next one are named for codes outside and inside the personal list.
        /// IsIndividualStock is the flag this class keeps up to date for that distinction.
        /// </summary>
        public static readonly DependencyProperty NormalStockCodeForegroundProperty = DependencyProperty.Register("NormalStockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        public SolidColorBrush NormalStockCodeForeground
        {
            get { return (SolidColorBrush)base.GetValue(NormalStockCodeForegroundProperty); }
            set { base.SetValue(NormalStockCodeForegroundProperty, value); }
        }
        public static readonly DependencyProperty IndividualStockCodeForegroundProperty = DependencyProperty.Register("IndividualStockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        public SolidColorBrush IndividualStockCodeForeground
        {
            get { return (SolidColorBrush)base.GetValue(IndividualStockCodeForegroundProperty); }
            set { base.SetValue(IndividualStockCodeForegroundProperty, value); }
        }

        /// <summary>
        /// Each change runs the static OnQuoteCodeChanged callback. That callback re-arms the
        /// first-snapshot header update and starts the async unsubscribe/resubscribe switch.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
          DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(null, OnQuoteCodeChanged));

        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)base.GetValue(StockCodeKeyProperty); }
            set { base.SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>A product (QuoteCode) passed on the layout's link group is shown.</summary>
        public override void Receive<T>(T message)
        {
            // Any message that is not a QuoteCode, including null, is ignored. Otherwise the code
            // goes through StockCodeKey so that the same change callback runs.
            var code = message as QuoteCode;
            if (code == null)
                return;

            StockCodeKey = code;
        }

        /// <summary>
        /// Created once in the constructor. Every display update mutates this instance rather than
        /// assigning a new model.
        /// </summary>
        public static readonly DependencyProperty TitleModelProperty =
         DependencyProperty.Register("TitleModel", typeof(StockTitleModel), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(null));

        public StockTitleModel TitleModel
        {
            get { return (StockTitleModel)base.GetValue(TitleModelProperty); }
            set { base.SetValue(TitleModelProperty, value); }
        }

        /// <summary>
        /// True means the current code is not in the personal list, so the button adds it. Every
        /// place that recomputes this value sets IsIndividualStock to its negation.
        /// </summary>
        public static readonly DependencyProperty HasStockProperty = DependencyProperty.Register("HasStock", typeof(bool),
            typeof(QuaberixQuoteStockTitle), new PropertyMetadata(true));
        public bool HasStock
        {
            get { return (bool)GetValue(HasStockProperty); }
            set { SetValue(HasStockProperty, value); }
        }


        public static readonly DependencyProperty IsIndividualStockProperty =
          DependencyProperty.Register("IsIndividualStock", typeof(bool), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(false));
        public bool IsIndividualStock
        {
            get { return (bool)base.GetValue(IsIndividualStockProperty); }
            set { base.SetValue(IsIndividualStockProperty, value); }
        }

        /// <summary>
        /// Only stored here; no code in this class reads it.
        /// </summary>
        public static readonly DependencyProperty HasIndividualButtonProperty =
            DependencyProperty.Register("HasIndividualButton", typeof(bool), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(true));
        public bool HasIndividualButton
        {
            get { return (bool)base.GetValue(HasIndividualButtonProperty); }
            set { base.SetValue(HasIndividualButtonProperty, value); }
        }

        /// <summary>
        /// The default DateTime.Now is captured once, when the metadata is built at type
        /// initialization, not per instance. Each snapshot overwrites it with DataTime. Several
        /// price branches treat DateTime.MinValue as "no data yet".
        /// </summary>
        public static readonly DependencyProperty CurrentTimeProperty =
                DependencyProperty.Register("CurrentTime", typeof(DateTime), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(DateTime.Now));
        /// <summary>
        /// 快照时间
        /// </summary>
        [Description("快照时间")]
        public DateTime CurrentTime
        {
            get { return (DateTime)base.GetValue(CurrentTimeProperty); }
            set { base.SetValue(CurrentTimeProperty, value); }
        }

        /// <summary>
        /// The defaults of 120 and 60 only last until a layout pass. The layout method writes
        /// 198/180 for two rows and 150/100 for one row. The code switch writes 150/120 for one
        /// row.
        /// </summary>
        public static readonly DependencyProperty MaxWidthForNameProperty = DependencyProperty.Register("MaxWidthForName", typeof(double), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(120d));

        public double MaxWidthForName
        {
            get { return (double)GetValue(MaxWidthForNameProperty); }
            set { SetValue(MaxWidthForNameProperty, value); }
        }

        public static readonly DependencyProperty MaxWidthForCodeProperty = DependencyProperty.Register("MaxWidthForCode", typeof(double), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(60d));

        public double MaxWidthForCode
        {
            get { return (double)GetValue(MaxWidthForCodeProperty); }
            set { SetValue(MaxWidthForCodeProperty, value); }
        }

        /// <summary>
        /// Stored through the base class's expression-keyed GetValue/SetValue, not through a
        /// DependencyProperty registered here. Each code switch collapses it for the MMCFESRate and
        /// MMCFESBuyBack markets and shows it for all others.
        /// </summary>
        public Visibility ChangePctVisibility
        {
            get { return GetValue(() => ChangePctVisibility); }
            set { SetValue(() => ChangePctVisibility, value); }
        }

        /// <summary>
        /// Switched between SingleRow and TwoRow by the width checks in AutoTitleDisplayPattern and
        /// OnQuoteCodeChanged.
        /// </summary>
        public static readonly DependencyProperty TitleDisplayTypeProperty
            = DependencyProperty.Register("TitleDisplayType", typeof(DisplayType), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(DisplayType.SingleRow));

        public DisplayType TitleDisplayType
        {
            get { return (DisplayType)GetValue(TitleDisplayTypeProperty); }
            set { SetValue(TitleDisplayTypeProperty, value); }
        }

        /// <summary>
        /// Gates the G signal. Even when true, the signal is computed only for KSH markets; every
        /// other market clears it.
        /// </summary>
        public static readonly DependencyProperty ShowGrowthSingalProperty
            = DependencyProperty.Register("ShowGrowthSingal", typeof(bool), typeof(QuaberixQuoteStockTitle), new PropertyMetadata(true));
        public bool ShowGrowthSingal
        {
            get { return (bool)GetValue(ShowGrowthSingalProperty); }
            set { SetValue(ShowGrowthSingalProperty, value); }
        }

        /// <summary>
        /// 静态构造函数,此处仅做依赖属性绑定
        /// </summary>
        static QuaberixQuoteStockTitle()
        {
            // Lets the theme supply a default style keyed on this exact type instead of the base
            // class's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteStockTitle), new FrameworkPropertyMetadata(typeof(QuaberixQuoteStockTitle)));
        }
        public QuaberixQuoteStockTitle()
        {
            // Armed so that the first snapshot fills the name and precision.
            isInitHeaderShow = true;
            UcfContext.EventAggregator.Subscribe(this);
            // Constructor code runs before XAML attribute values are applied, so this captures the
            // default NullDisplayString.
            TitleModel = new StockTitleModel(NullDisplayString);
            HasStock = true;
            IndividualCommand = new RelayCommand<object>(OnBtClick);


            // Attached in the constructor rather than on content initialization, so list changes
            // are tracked from creation until Dispose.
            UserContext.IndividualManager.OnAddIndividualStock += IndividualManager_OnIndividualStockChanged;
            UserContext.IndividualManager.OnRemoveIndividualStock += IndividualManager_OnIndividualStockChanged;
        }

        void IndividualManager_OnIndividualStockChanged(string name, List<QuoteCode> list)
        {
            // List events can arrive off the UI thread, so the work is queued to the dispatcher.
            // Only the list named IndividualStockName matters. Membership is re-queried from the
            // manager instead of read from the passed list.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.StockCodeKey == null || name != UserContext.IndividualManager.IndividualStockName)
                {
                    return;
                }

                HasStock = !UserContext.IndividualManager.ExistIndividualStock(this.StockCodeKey.ProdCode,
                    this.StockCodeKey.MarketCode);

                IsIndividualStock = !HasStock;
            }));
        }

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // Placeholders are shown first, so the title never displays stale or empty model
            // fields while the first snapshot is pending.
            Reset();

            // Adapter events are attached here, not in the constructor, so snapshots are only
            // handled once the template content exists.
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;

            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;

            this.SizeChanged += QuaberixQuoteStockTitle_SizeChanged;

            // A code set before initialization made OnQuoteCodeChanged return early, because
            // IsComponentContentInitialized was false. The switch is replayed here for that code.
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                OnQuoteCodeChanged(StockCodeKey);
            }
        }

        private void QuaberixQuoteStockTitle_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A forced pass recomputes the row layout on every resize and does not latch
            // isLayoutUpdated.
            AutoTitleDisplayPattern(true);
        }

        private void QuoteAdapter_OnConnected(object source, ServerInfo serverInfo, SessionStatus status)
        {
            // After a (re)connection, a fresh snapshot is fetched for whatever code is currently
            // subscribed.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                RefreshQuotePc();
            }));
        }

        private void QuoteAdapter_OnMarketInitialized(object source, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Events for other markets are dropped.
                if (marketInfo.MarketCode != this.StockCodeKey?.MarketCode)
                {
                    return;
                }
                // For CJFX markets, price, change and percentage are cleared and no snapshot is
                // requested here. Published snapshots still fill them later.
                if (MarketCodeConstant.IsCJFX(marketInfo.MarketCode))
                {
                    this.TitleModel.State = RiseDirection.Normal;
                    this.TitleModel.Price = String.Empty;
                    this.TitleModel.Change = String.Empty;
                    this.TitleModel.ChangePct = String.Empty;
                    this.TitleModel.ShowChangeInfo = true;
                    return;
                }
                RefreshQuotePc();
            }));
        }

        internal void RefreshQuotePc()
        {
            // prodCodeSub and marketCodeSub are set only at the end of a successful switch, so
            // this does nothing before the first subscription. For USZhiShuQuanChang they hold the
            // rewritten "^" code.
            if (String.IsNullOrEmpty(prodCodeSub) || string.IsNullOrEmpty(marketCodeSub))
            {
                return;
            }
            HasStock = !UserContext.IndividualManager.ExistIndividualStock(prodCodeSub, marketCodeSub);
            IsIndividualStock = !HasStock;

            try
            {
                // Only exceptions thrown synchronously by GetSnapshot reach the catch below. The
                // callback's rendering runs later on the dispatcher, where HkStockChange catches
                // its own errors.
                QuaberixContext.QuoteAdapter.GetSnapshot(prodCodeSub, marketCodeSub, null, product =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        HkStockChange(product);
                    }));
                });
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "更新报价数据失败");
            }
        }

        void QuoteAdapter_OnPublished(object source, QuoteSnapshot arg)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // Only snapshots that compare equal to StockCodeKey through QuoteSnapshot.Equals
                // are rendered.
                if (!arg.Equals(this.StockCodeKey))
                    return;

                HkStockChange(arg);
            }));
        }

        #region 代码文本框预计算宽度为了导致提示代码框跳动问题

        /// <summary>
        /// 计算文本控件大小
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private Size GetTxteSize(string text)
        {
            // Builds a throwaway TextBlock with the control's font family, style, weight and
            // stretch. The size comes from the HyjInformationSymbolFont application resource, or
            // 16 when that resource is missing or not a double. A null text is measured as empty.
            var txt = new TextBlock()
            {
                Text = text ?? "",
                FontFamily = FontFamily,
                FontStyle = FontStyle,
                FontWeight = FontWeight,
                FontStretch = FontStretch,
                FontSize = (Application.Current.TryFindResource("HyjInformationSymbolFont") as double?).GetValueOrDefault(16),
            };
            // Measuring against infinite space yields the text's natural single-line size, without
            // wrapping or clipping.
            txt.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));  //将尺寸设置为无限大求值文本大小
            return txt.DesiredSize;
        }
        #endregion

        /// <summary>
        /// Sentinel value. A price or change equal to it is treated as absent and shown as
        /// NullDisplayString or left blank.
        /// </summary>
        private const decimal MaxDecimalValue = 2147479278m;

        /// <summary>
        /// 首次更新报价时初始化名称和精度
        /// </summary>
        private bool isInitHeaderShow;
        /// <summary>
        /// The code currently subscribed, recorded only after SubscribeQuote. It is used to
        /// unsubscribe on the next switch, on deactivation and in Dispose, and by RefreshQuotePc.
        /// </summary>
        private string prodCodeSub;
        private string marketCodeSub;
        /// <summary>
        /// Bumped by every switch. Each await in the switch compares its captured copy against this
        /// field and abandons the switch on mismatch.
        /// </summary>
        private int quoteCodeVersion;
        /// <summary>
        /// Recomputed from the market category at each switch. Together with isUSZhiShuQuanChang,
        /// it exempts a code from the Start/PreTrade placeholder path.
        /// </summary>
        private bool isHK;
        private bool isUSZhiShuQuanChang;
        /// <summary>
        /// Renders one snapshot in a fixed order: header and precision, the R/T/G signals, the
        /// time, the halt and pre-trade placeholders, name and code with layout, a per-market price
        /// branch, and then the shared percentage and direction tail. Branches that return early
        /// skip the tail. Any exception is logged instead of propagating to the dispatcher.
        /// </summary>
        private void HkStockChange(QuoteSnapshot product)
        {
            if (product == null)
            {
                return;
            }

            try
            {
                // The branch order below gives FwdForeignExchange first priority, then CJFX,
                // MMCFESRate, MMCFESBuyBack and FXCFES. The last branch handles every other
                // market.
                var isShowPriceAndChange = MarketCodeConstant.IsCJFX(product.MarketCode);
                var isShowOnlyNoPrice = MarketCodeConstant.IsFXCFES(product.MarketCode);
                var isShowOnlyNoPriceAndRate = MarketCodeConstant.IsMMCFESRate(product.MarketCode);
                var isShowOnlyNoPriceAndBuyBack = MarketCodeConstant.IsMMCFESBuyBack(product.MarketCode);
                // 首次更新报价时显示名称和小数位数
                if (isInitHeaderShow)
                {
                    //是否显示扩展名称
                    if (ShowNameExt && !string.IsNullOrEmpty(product.NameExt))
                        TitleModel.NameExt = "(" + product.NameExt;
                    else
                        TitleModel.NameExt = product.Name;
                    //这两类市场精度取TickSize，其余取市场信息的价格精度
                    if (isShowOnlyNoPrice || isShowPriceAndChange)
                    {
                        // isInitHeaderShow is cleared only when a precision source is found. If
                        // MarketInfo is null, the next snapshot retries the whole header,
                        // including NameExt.
                        this.Precision = product.TickSize;
                        isInitHeaderShow = false;
                    }
                    else if (product.MarketInfo != null)
                    {
                        this.Precision = product.MarketInfo.PricePrecision;
                        isInitHeaderShow = false;
                    }
                }
                //前面代码有可能没走到 isInitHeaderShow 校正，这里再做一次,为了处理服务器协议给错了
                if (isShowOnlyNoPrice || isShowPriceAndChange)
                {
                    // Reapplied on every snapshot for these two market groups, so a later TickSize
                    // change still updates Precision.
                    if (this.Precision != product.TickSize)
                    {
                        this.Precision = product.TickSize;
                    }
                }

                // R/T marks are refreshed for every market. The G mark is cleared outside the
                // gated case so a signal from the previous code does not linger.
                SetRTSignal(product.SpecialMarker, this.TitleModel);
                if (MarketCodeConstant.IsKSH(product.MarketCode) && this.ShowGrowthSingal)
                {
                    SetGSignal(product.SpecialMarker, this.TitleModel);
                }
                else
                {
                    this.TitleModel.ShowGSignal = false;
                    this.TitleModel.GSignalName = String.Empty;
                }

                // Set before the branches, because several of them compare CurrentTime with
                // DateTime.MinValue.
                CurrentTime = product.DataTime;
                // A halted product shows its name and code with a blank price and hidden change
                // info. Other empty states show NullDisplayString and keep the change info
                // visible.
                if (product.TradeStatus == TradeStatus.Halt)
                {
                    TitleModel.Name = product.Name;
                    TitleModel.Code = product.DisplayProdCode;
                    TitleModel.State = RiseDirection.Normal;
                    TitleModel.Price = String.Empty;
                    TitleModel.Change = String.Empty;
                    TitleModel.ChangePct = String.Empty;
                    TitleModel.ShowChangeInfo = false;
                    AutoTitleDisplayPattern(false);
                    return;
                }

                // Only ordinary markets get the placeholder during Start and PreTrade. Special
                // markets and the HK/USZhiShuQuanChang categories continue to the price branches.
                if (!isShowOnlyNoPrice && !isShowPriceAndChange && !isShowOnlyNoPriceAndRate && !isShowOnlyNoPriceAndBuyBack && !isHK && !isUSZhiShuQuanChang)
                {
                    if (product.TradeStatus == TradeStatus.Start
                         || product.TradeStatus == TradeStatus.PreTrade)
                    {
                        TitleModel.Name = product.Name;
                        TitleModel.Code = product.DisplayProdCode;
                        TitleModel.State = RiseDirection.Normal;
                        TitleModel.Price = NullDisplayString;
                        TitleModel.Change = String.Empty;
                        TitleModel.ChangePct = String.Empty;
                        TitleModel.ShowChangeInfo = true;
                        AutoTitleDisplayPattern(false);
                        return;
                    }
                }

                // Name and code are written before layout, because AutoTitleDisplayPattern
                // measures them. The non-forced call does real work only once per code.
                TitleModel.Name = product.Name;
                TitleModel.Code = product.DisplayProdCode;
                AutoTitleDisplayPattern(false);

                TitleModel.ShowChangeInfo = true;
                // Snapshot-level values serve as defaults; the foreign-exchange and CJFX branches
                // replace them with entries from BestPriceDataGroup.
                decimal price = product.LastPrice;
                decimal priceChg = product.Change;
                decimal priceChgPct = product.ChangePct;

                // Null entries are filtered out. A null group leaves the list null, which the
                // branches check before searching it.
                List<ExchangeBestPriceData> exchangePriceDatas =
                product.BestPriceDataGroup?.Where(i => i != null).ToList();
                // Uses the first entry with BusinessType 1. If there is none, or its price is the
                // sentinel, or no time is known, all three values become the sentinel and the
                // placeholder is shown. ChangePct is left to the shared tail. Example: price
                // 7.1234 with Precision 2 renders "7.12".
                if (MarketCodeConstant.IsFwdForeignExchange(product.MarketCode))
                {
                    ExchangeBestPriceData exchangePriceData =
                        exchangePriceDatas != null
                            ? exchangePriceDatas.FirstOrDefault(p => p.BusinessType == 1)
                            : null;
                    if (exchangePriceData != null && exchangePriceData.LastPrice != MaxDecimalValue && CurrentTime != DateTime.MinValue)
                    {
                        price = exchangePriceData.LastPrice;
                        priceChg = exchangePriceData.PriceChange;
                        priceChgPct = exchangePriceData.ChangePct;
                    }
                    else
                    {
                        price = MaxDecimalValue;
                        priceChg = MaxDecimalValue;
                        priceChgPct = MaxDecimalValue;
                    }

                    if (price == MaxDecimalValue)
                    {
                        this.TitleModel.State = RiseDirection.Normal;
                        this.TitleModel.Price = NullDisplayString;
                        this.TitleModel.Change = String.Empty;
                        this.TitleModel.ChangePct = String.Empty;
                        return;
                    }
                    TitleModel.Price = price.ToString(string.Format("F{0}", Precision));

                    if (priceChg == MaxDecimalValue)
                    {
                        this.TitleModel.Change = NullDisplayString;
                        this.TitleModel.ChangePct = NullDisplayString;
                        this.TitleModel.State = RiseDirection.Normal;
                        return;
                    }
                    TitleModel.Change = priceChg.ToString(string.Format("F{0}", Precision));
                }
                else if (isShowPriceAndChange)
                {
                    // Same fallback rules as the branch above, but using the BusinessType 2 entry.
                    // Formatting goes through QuoteUtil.KeepToValidNumbers with 8 and Precision
                    // instead of an "F" format string.
                    ExchangeBestPriceData exchangePriceData =
                       exchangePriceDatas != null
                            ? exchangePriceDatas.FirstOrDefault(p => p.BusinessType == 2)
                            : null;
                    if (exchangePriceData != null && exchangePriceData.LastPrice != MaxDecimalValue && CurrentTime != DateTime.MinValue)
                    {
                        price = exchangePriceData.LastPrice;
                        priceChg = exchangePriceData.PriceChange;
                        priceChgPct = exchangePriceData.ChangePct;
                    }
                    else
                    {
                        price = MaxDecimalValue;
                        priceChg = MaxDecimalValue;
                        priceChgPct = MaxDecimalValue;
                    }

                    if (price == MaxDecimalValue)
                    {
                        this.TitleModel.State = RiseDirection.Normal;
                        this.TitleModel.Price = NullDisplayString;
                        this.TitleModel.Change = String.Empty;
                        this.TitleModel.ChangePct = String.Empty;
                        return;
                    }
                    TitleModel.Price = QuoteUtil.KeepToValidNumbers(price, 8, Precision);

                    if (priceChg == MaxDecimalValue)
                    {
                        this.TitleModel.Change = NullDisplayString;
                        this.TitleModel.ChangePct = NullDisplayString;
                        this.TitleModel.State = RiseDirection.Normal;
                        return;
                    }
                    TitleModel.Change = QuoteUtil.KeepToValidNumbers(priceChg, 8, Precision);
                }
                else if (isShowOnlyNoPriceAndRate)
                {
                    // This one product code takes the first non-null group entry's LastPrice and
                    // PriceChange unscaled. Other codes in the market use the snapshot's
                    // LastPrice, with Change multiplied by 100.
                    if (product.ProdCode == "HKM.USD/CNH")
                    {
                        //基准汇率
                        var item = product.BestPriceDataGroup?.FirstOrDefault(p => p != null);
                        if (item == null || item.LastPrice == MaxDecimalValue || CurrentTime == DateTime.MinValue)
                        {
                            this.TitleModel.State = RiseDirection.Normal;
                            this.TitleModel.Price = NullDisplayString;
                            this.TitleModel.Change = String.Empty;
                            this.TitleModel.ChangePct = String.Empty;
                            return;
                        }
                        price = item.LastPrice;
                        priceChg = item.PriceChange;
                    }
                    else
                    {
                        price = product.LastPrice;
                        priceChg = (product.Change) * 100;
                    }
                    TitleModel.Price = price.ToString(string.Format("F{0}", Precision));
                    // The change is shown with its full decimal scale plus "%", not rounded to
                    // Precision. Example: Change 0.0125 gives 1.2500 and renders "1.2500%". There
                    // is no early return here, so the shared tail still sets ChangePct and the
                    // direction.
                    TitleModel.Change = $"{priceChg}%";
                }
                else if (isShowOnlyNoPriceAndBuyBack)
                {
                    // Uses the first non-null entry with BusinessType 1. Its PriceChange is scaled
                    // by 100 and shown with "%", as in the rate branch.
                    var item = product.BestPriceDataGroup?.FirstOrDefault(p => p != null && p.BusinessType == 1);
                    if (item == null || item.LastPrice == MaxDecimalValue || CurrentTime == DateTime.MinValue)
                    {
                        this.TitleModel.State = RiseDirection.Normal;
                        this.TitleModel.Price = NullDisplayString;
                        this.TitleModel.Change = String.Empty;
                        this.TitleModel.ChangePct = String.Empty;
                        return;
                    }
                    price = item.LastPrice;
                    priceChg = item.PriceChange * 100;
                    TitleModel.Price = price.ToString(string.Format("F{0}", Precision));
                    TitleModel.Change = $"{priceChg}%";
                }
                else if (isShowOnlyNoPrice)
                {
                    // Uses the snapshot's own values. A sentinel or zero-time price shows the
                    // placeholder.
                    if (price == MaxDecimalValue || CurrentTime == DateTime.MinValue)
                    {
                        this.TitleModel.State = RiseDirection.Normal;
                        this.TitleModel.Price = NullDisplayString;
                        this.TitleModel.Change = String.Empty;
                        this.TitleModel.ChangePct = String.Empty;
                        return;
                    }

                    // When only the change is the sentinel, the price is still shown and both
                    // change fields get NullDisplayString.
                    if (priceChg == MaxDecimalValue)
                    {
                        TitleModel.Price = price.ToString(string.Format("F{0}", Precision));
                        this.TitleModel.State = RiseDirection.Normal;
                        this.TitleModel.Change = NullDisplayString;
                        this.TitleModel.ChangePct = NullDisplayString;
                        return;
                    }
                    TitleModel.Price = price.ToString(string.Format("F{0}", Precision));
                    TitleModel.Change = priceChg.ToString(string.Format("F{0}", Precision));
                }
                else
                {
                    // A zero last price is treated as "no trade yet" and shown as the placeholder.
                    // Negative prices pass through.
                    if (price == 0)
                    {
                        this.TitleModel.State = RiseDirection.Normal;
                        this.TitleModel.Price = NullDisplayString;
                        this.TitleModel.Change = String.Empty;
                        this.TitleModel.ChangePct = String.Empty;
                        return;
                    }
                    TitleModel.Price = price.ToString(string.Format("F{0}", Precision));
                    TitleModel.Change = priceChg.ToString(string.Format("F{0}", Precision));
                }

                TitleModel.ShowChangeInfo = true;

                if (priceChgPct > 0)
                {
                    // "###0.00" rounds to two decimals with at least one integer digit. Only
                    // positive values get a "+", so 1.234 gives "+1.23", -0.5 gives "-0.50" and 0
                    // gives "0.00".
                    TitleModel.ChangePct = "+" + priceChgPct.ToString("###0.00");
                }
                else
                {
                    TitleModel.ChangePct = priceChgPct.ToString("###0.00");
                }

                // Colour direction follows the sign of the absolute change, not of the percentage.
                if (priceChg > 0)
                {
                    TitleModel.State = RiseDirection.Up;
                }
                else if (priceChg < 0)
                {
                    TitleModel.State = RiseDirection.Down;
                }
                else
                {
                    TitleModel.State = RiseDirection.Normal;
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "更新报价数据异常");
            }
        }

        /// <summary>
        /// Latches after the first non-forced layout pass for a code. OnQuoteCodeChanged resets it,
        /// so each new code is laid out once from snapshot data.
        /// </summary>
        bool isLayoutUpdated = false;
        /// <summary>
        /// 根据名称、代码和MarkTip的宽度自动调整布局到一行或两行
        /// </summary>
        /// <param name="forceUpdate">模式变更时强制触发</param>
        private void AutoTitleDisplayPattern(bool forceUpdate = false)
        {
            // Forced calls from SizeChanged always run. Example: ActualWidth 300, code 60 wide,
            // name 120 wide and R shown gives 196, and 300 - 196 = 104, which is at least 85, so
            // single row. At ActualWidth 250 the margin is 54, which is below 85, so two rows.
            if (isLayoutUpdated && !forceUpdate)
                return;
            var codeSize = this.GetTxteSize(this.TitleModel.Code);
            var nameSize = this.GetTxteSize(this.TitleModel.Name);
            double contentWidth = codeSize.Width + nameSize.Width;
            // Fixed pixel allowances per visible mark. Only the two known G names add width; any
            // other G name adds nothing.
            if (this.TitleModel.ShowRSignal)
            {
                contentWidth += 16;
            }
            if (this.TitleModel.ShowTSignal)
            {
                contentWidth += 26;
            }
            if (this.TitleModel.ShowGSignal)
            {
                if (this.TitleModel.GSignalName == "昨")
                    contentWidth += 32;
                else if (this.TitleModel.GSignalName == "除")
                    contentWidth += 28;
            }
            if ((ActualWidth - contentWidth) < 85)
            {
                this.TitleDisplayType = DisplayType.TwoRow;
                this.MaxWidthForName = 198;
                this.MaxWidthForCode = 180;
            }
            else
            {
                this.TitleDisplayType = DisplayType.SingleRow;
                this.MaxWidthForName = 150;
                this.MaxWidthForCode = 100;
            }

            if(!forceUpdate)
                this.isLayoutUpdated = true;
        }

        private void SetRTSignal(string nameTip, StockTitleModel titleModel)
        {
            if (titleModel == null)
            {
                return;
            }

            // An empty marker clears both marks without consulting QuoteUtil.
            if (String.IsNullOrEmpty(nameTip))
            {
                titleModel.ShowRSignal = false;
                titleModel.ShowTSignal = false;
                return;
            }

            bool showR = false;
            bool showT = false;
            string showRt = string.Empty;

            // 根据市场特殊代码组合判断是否需要显示融资、融券和逆回购图标
            QuoteUtil.SetRTMark(nameTip, out showR, out showT, out showRt);

            titleModel.ShowRSignal = showR;
            titleModel.ShowTSignal = showT;
        }

        private void SetGSignal(string nameTip, StockTitleModel titleModel)
        {
            if (titleModel == null)
                return;

            // An empty marker clears the G mark and its name, which also removes its width
            // allowance from the layout.
            if (String.IsNullOrEmpty(nameTip))
            {
                titleModel.ShowGSignal = false;
                titleModel.GSignalName = String.Empty;

                return;
            }


            bool showG = false;
            string gname = String.Empty;

            // 根据市场特殊代码组合判断是否需要显示昨收价和除权除息图表
            QuoteUtil.SetGMark(nameTip, out showG, out gname);

            titleModel.ShowGSignal = showG;
            titleModel.GSignalName = gname;
        }

        private static void OnQuoteCodeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var title = d as QuaberixQuoteStockTitle;
            if (title != null)
            {
                // Re-armed so the next rendered snapshot rewrites the name extension and precision
                // for the new code. The instance switch that follows is async void and not
                // awaited.
                title.isInitHeaderShow = true;
                title.OnQuoteCodeChanged(e.NewValue as QuoteCode);
            }
        }

        private async void OnQuoteCodeChanged(QuoteCode quoteCode)
        {
            // Cleared even when the switch returns early, so the next snapshot lays the title out
            // again.
            isLayoutUpdated = false;
            // Example: codes A and B set in quick succession get versions 1 and 2. When A's
            // unsubscribe completes, 1 != 2, so A stops and only B subscribes. Before content
            // initialization, the version still advances and the replay in
            // OnComponentContentInitialized does the work.
            var version = ++quoteCodeVersion;
            if (!IsComponentContentInitialized)
            {
                return;
            }

            try
            {
                // The previous code is unsubscribed first. On the first switch, both stored codes
                // are still null.
                await QuoteUtil.UnSubscribeQuote(this, prodCodeSub, marketCodeSub);
                if (version != quoteCodeVersion) return;
                // An empty or incomplete code only blanks the display after unsubscribing. The
                // stored subscription codes are not cleared here.
                if (quoteCode == null || String.IsNullOrEmpty(quoteCode.ProdCode) || String.IsNullOrEmpty(quoteCode.MarketCode))
                {
                    Reset();
                    return;
                }

                var category = await ComponentFieldsConfigOper.Instance.GetMarketCategory(quoteCode.ProdCode, quoteCode.MarketCode);
                if (version != quoteCodeVersion) return;
                // The category decides both the code rewrite below and the HK/USZhiShuQuanChang
                // exemptions in HkStockChange.
                isHK = category == MarketCategoryType.HK;

                isUSZhiShuQuanChang = category == MarketCategoryType.USZhiShuQuanChang;

                QuoteCode quotCode = null;
                if (isUSZhiShuQuanChang)
                {
                    // Keeps the text before the first '.' and prefixes "^", so "ABC.US" becomes
                    // "^ABC". Market code and name are carried over.
                    quotCode = new QuoteCode(string.Format("^{0}", quoteCode.ProdCode.Split('.')[0]), quoteCode.MarketCode, quoteCode.Name);
                }
                else
                {
                    quotCode = quoteCode;
                }
                // Membership is checked on the rewritten code, the same code that is subscribed.
                HasStock = !UserContext.IndividualManager.ExistIndividualStock(quotCode.ProdCode, quotCode.MarketCode);
                IsIndividualStock = !HasStock;

                // The cache is tried first. On a miss, the adapter is queried on the thread pool
                // so the UI thread is not blocked. Failures are logged and leave product null.
                QuoteSnapshot product = QuaberixContext.QuoteAdapter.GetSnapshotByCache(quotCode.ProdCode, quotCode.MarketCode);
                if (product == null)
                {
                    try
                    {
                        product = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(quotCode.ProdCode,
                       quotCode.MarketCode));
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "");
                    }
                    if (version != quoteCodeVersion) return;
                }
                if (product != null)
                {
                    if (String.IsNullOrEmpty(product.Name))
                    {
                        // An empty snapshot name falls back to the name carried by the QuoteCode.
                        product.Name = quotCode.Name;
                    }
                    // First layout guess, using ProdCode and Name widths without signal
                    // allowances. HkStockChange then recomputes it from DisplayProdCode and the
                    // marks, because isLayoutUpdated is still false.
                    if (85 > ActualWidth - GetTxteSize(product.ProdCode).Width - GetTxteSize(product.Name).Width)
                    {
                        this.TitleDisplayType = DisplayType.TwoRow;
                        this.MaxWidthForName = 198;
                        this.MaxWidthForCode = 180;
                    }
                    else
                    {
                        this.TitleDisplayType = DisplayType.SingleRow;
                        this.MaxWidthForName = 150;
                        this.MaxWidthForCode = 120;
                    }

                    HkStockChange(product);
                }
                else
                {
                    // With no snapshot the title is blanked, but the code is still subscribed
                    // below, so a later published snapshot can fill it in.
                    this.MaxWidthForCode = 120;
                    Reset();
                }

                if (MarketCodeConstant.IsMMCFESRate(quotCode.MarketCode) || MarketCodeConstant.IsMMCFESBuyBack(quotCode.MarketCode))
                {
                    this.ChangePctVisibility = Visibility.Collapsed;
                }
                else
                {
                    this.ChangePctVisibility = Visibility.Visible;
                }
                // The stored codes are updated only after subscribing. An exception anywhere
                // earlier leaves the previous codes recorded.
                QuoteUtil.SubscribeQuote(this, quotCode.ProdCode, quotCode.MarketCode);

                prodCodeSub = quotCode.ProdCode;
                marketCodeSub = quotCode.MarketCode;
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "切换股票代码异常");
            }
        }

        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            // When enabled, activation replays the full switch for the current key. This
            // unsubscribes the stored codes and subscribes again.
            if (!EnableActiveAndDeactive)
            {
                return;
            }
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                OnQuoteCodeChanged(StockCodeKey);
            }
        }

        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            if (!EnableActiveAndDeactive)
            {
                return;
            }
            // The stored codes are kept, so the next activation's switch unsubscribes them again
            // before resubscribing.
            QuoteUtil.UnSubscribeQuote(this, prodCodeSub, marketCodeSub);
        }

        /// <summary>
        /// 将基本数据设空
        /// </summary>
        private void Reset()
        {
            // Only name, code, price, change, percentage and direction are blanked.
            // ShowChangeInfo, the signal marks and NameExt keep their values.
            TitleModel.Name = this.NullDisplayString;
            TitleModel.State = RiseDirection.Normal;
            TitleModel.Code = this.NullDisplayString;
            TitleModel.Price = this.NullDisplayString;
            TitleModel.Change = String.Empty;
            TitleModel.ChangePct = String.Empty;
        }

        public void Dispose()
        {
            // Reverses the constructor's and content initialization's subscriptions and releases
            // the current quote subscription.
            UcfContext.EventAggregator.Unsubscribe(this);
            QuoteUtil.UnSubscribeQuote(this, prodCodeSub, marketCodeSub);
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;

            UserContext.IndividualManager.OnAddIndividualStock -= IndividualManager_OnIndividualStockChanged;
            UserContext.IndividualManager.OnRemoveIndividualStock -= IndividualManager_OnIndividualStockChanged;
            this.SizeChanged -= QuaberixQuoteStockTitle_SizeChanged;
        }

        void OnBtClick(object sender)
        {
            // Without a current code there is nothing to add or remove.
            if (StockCodeKey == null)
            {
                return;
            }

            // HasStock true means the code is not in the list, so a click adds it; otherwise a
            // click removes it. HasStock itself is not changed here. The list-change handler
            // recomputes it when the manager raises its add or remove event.
            if (HasStock)
            {
                UserContext.IndividualManager.AddIndividualStock(StockCodeKey.ProdCode,
                    StockCodeKey.MarketCode);

                // The behaviour record identifies the product as ProdCode and Mic joined by a
                // comma, with type "ADD" or "DEL".
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("ZXProductMgnt", new KeyValuePair<string, object>("type", "ADD"),
                   new KeyValuePair<string, object>("string", "QuoteStockTitle"), new KeyValuePair<string, object>("productID", StockCodeKey.ProdCode + "," + StockCodeKey.Mic));
            }
            else
            {
                UserContext.IndividualManager.RemoveIndividualStock(StockCodeKey.ProdCode,
                    StockCodeKey.MarketCode);

                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("ZXProductMgnt", new KeyValuePair<string, object>("type", "DEL"),
                  new KeyValuePair<string, object>("string", "QuoteStockTitle"), new KeyValuePair<string, object>("productID", StockCodeKey.ProdCode + "," + StockCodeKey.Mic));
            }
        }
    }
}
