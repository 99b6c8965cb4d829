/*
 * Shows a quote's F10 page in an embedded Chromium browser, next to a title strip with the quote's
 * name, code, last price, change percentage and up/down state. Setting StockCodeKey drives
 * everything: its change callback clears the title, moves the quote-adapter subscription from the
 * old code to the new one, points the browser at a URL built from Url, the product code, a gil
 * code and the current skin, and then fetches a snapshot in the background. Adapter events
 * (published, connected, market initialized) refresh the title on the dispatcher. Browser load
 * errors and page titles set IsSuccess. Dispose undoes the subscriptions the constructor and
 * content initialization made.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using HSUCF.WPF.WebBrowser;
using QUABERIX.Adapter.Quote;
using QUABERIX.Adapter.Information;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Common.Controls;
using NPOI.HPSF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Threading.Tasks;

namespace QUABERIX.Component.Quote
{
    [TemplatePart(Name = "PART_Cef", Type = typeof(HsWebBrowser))]
    public class QuaberixQuoteF10 : ComponentBase, IHandle<ThemeChangedMessage>, IHandle<QuaberixQuoteF10Message>, IDisposable
    {
        #region DependencyProperty

        /// <summary>
        /// The field is named with "DeActive", but it is registered as "EnableActiveAndDeactive",
        /// which matches the CLR wrapper below. XAML and bindings therefore resolve through the
        /// registered name.
        /// </summary>
        public static DependencyProperty EnableActiveAndDeActiveProperty =
          DependencyProperty.Register("EnableActiveAndDeactive", typeof(bool), typeof(QuaberixQuoteF10), new PropertyMetadata(false));

        public ICommand SelectionChangedCommand { get; set; }

        public ICommand ChangeSkinCommand { get; set; }

        /// <summary>
        /// 是否启用激活和取消激活
        /// </summary>
        public bool EnableActiveAndDeactive
        {
            get { return (bool)GetValue(EnableActiveAndDeActiveProperty); }
            set { SetValue(EnableActiveAndDeActiveProperty, value); }
        }


        /// <summary>
        /// 游离状态下显示的区域的边框颜色
        /// </summary>
        public static readonly DependencyProperty FocusBorderBrushProperty =
            DependencyProperty.Register("FocusBorderBrush", typeof(SolidColorBrush),
                typeof(QuaberixQuoteF10), new PropertyMetadata());

        public SolidColorBrush FocusBorderBrush
        {
            get => (SolidColorBrush)GetValue(FocusBorderBrushProperty);
            set => SetValue(FocusBorderBrushProperty, value);
        }


        /// <summary>
        /// 游离球显示的区域的分隔符线颜色
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty =
            DependencyProperty.Register("SpliterBrush", typeof(SolidColorBrush),
                typeof(QuaberixQuoteF10), new PropertyMetadata());

        public SolidColorBrush SpliterBrush
        {
            get => (SolidColorBrush)GetValue(SpliterBrushProperty);
            set => SetValue(SpliterBrushProperty, value);
        }

        /// <summary>
        /// Defaults to true, so the page area counts as loaded until a browser error or an
        /// error-like page title says otherwise.
        /// </summary>
        public static readonly DependencyProperty IsSuccessProperty =
            DependencyProperty.Register("IsSuccess", typeof(bool), typeof(QuaberixQuoteF10),
                new PropertyMetadata(true));

        /// <summary>
        /// 是否成功获取f10
        /// </summary>
        public bool IsSuccess
        {
            get => (bool)GetValue(IsSuccessProperty);
            set => SetValue(IsSuccessProperty, value);
        }

        /// <summary>
        /// 选中时触发的路由事件
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("SelectionChanged",
                RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler),
                typeof(QuaberixQuoteF10));

        /// <summary>
        /// 选中时触发的路由事件
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        /// <summary>
        /// Every change runs StockCodeKeyPropertyChanged. That callback is the central step that
        /// reloads the page and moves the quote subscription.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteF10)
               , new PropertyMetadata(null, StockCodeKeyPropertyChanged));


        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            get => (QuoteCode)GetValue(StockCodeKeyProperty);
            set => SetValue(StockCodeKeyProperty, value);
        }

        /// <summary>
        /// The default is an opaque black brush. ChangeSkinCommand_EventHandler replaces it with a
        /// theme resource when that resource exists.
        /// </summary>
        public static readonly DependencyProperty TitleEmptyBackgroundProperty =
            DependencyProperty.Register("TitleEmptyBackground",
                typeof(SolidColorBrush),
                typeof(QuaberixQuoteF10), new PropertyMetadata(
                    new SolidColorBrush(Color.FromRgb(0, 0, 0))));

        public SolidColorBrush TitleEmptyBackground
        {
            get => (SolidColorBrush)GetValue(TitleEmptyBackgroundProperty);
            set => SetValue(TitleEmptyBackgroundProperty, value);
        }

        public static readonly DependencyProperty TitleBackgroundProperty =
            DependencyProperty.Register("TitleBackground",
            typeof(SolidColorBrush),
            typeof(QuaberixQuoteF10), new PropertyMetadata());

        public SolidColorBrush TitleBackground
        {
            get => (SolidColorBrush)GetValue(TitleBackgroundProperty);
            set => SetValue(TitleBackgroundProperty, value);
        }

        public static readonly DependencyProperty TitleForegroundProperty =
           DependencyProperty.Register("TitleForeground",
           typeof(SolidColorBrush),
           typeof(QuaberixQuoteF10), new PropertyMetadata());

        public SolidColorBrush TitleForeground
        {
            get => (SolidColorBrush)GetValue(TitleForegroundProperty);
            set => SetValue(TitleForegroundProperty, value);
        }
        /// <summary>
        /// 空值/默认时显示的字符串
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty =
            DependencyProperty.Register("NullDisplayString", typeof(string),
                typeof(QuaberixQuoteF10), new PropertyMetadata("-"));

        [Description("空值或者默认显示字符串,默认为 -")]
        public string NullDisplayString
        {
            get => (string)GetValue(NullDisplayStringProperty);
            set => SetValue(NullDisplayStringProperty, value);
        }

        /// <summary>
        /// 数值为正常状态的颜色
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush),
                typeof(QuaberixQuoteF10), new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(235, 238, 244))));

        /// <summary>
        /// 数值为上涨状态的颜色
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush),
                typeof(QuaberixQuoteF10), new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 102, 112))));

        /// <summary>
        /// 数值为下跌状态时的颜色
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush),
                typeof(QuaberixQuoteF10), new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// F10模型显示信息
        /// </summary>
        public static readonly DependencyProperty F10InfoProperty =
            DependencyProperty.Register("F10Info", typeof(QuaberixQuoteF10Model),
                typeof(QuaberixQuoteF10), new PropertyMetadata());

        /// <summary>
        /// 正常颜色
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get => (SolidColorBrush)GetValue(ValueNormalBrushProperty);
            set => SetValue(ValueNormalBrushProperty, value);
        }

        /// <summary>
        /// 上涨颜色
        /// </summary>
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get => (SolidColorBrush)GetValue(ValueUpBrushProperty);
            set => SetValue(ValueUpBrushProperty, value);
        }

        /// <summary>
        /// 下跌颜色
        /// </summary>
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get => (SolidColorBrush)GetValue(ValueDownBrushProperty);
            set => SetValue(ValueDownBrushProperty, value);
        }

        public QuaberixQuoteF10Model F10Info
        {
            get => (QuaberixQuoteF10Model)GetValue(F10InfoProperty);
            set => SetValue(F10InfoProperty, value);
        }

        public ICommand ForwardCommand { get; set; }
        public ICommand NextCommand { get; set; }

        /// <summary>
        /// Number of decimals used to format the last price. Each snapshot that carries MarketInfo
        /// overwrites it with that market's PricePrecision.
        /// </summary>
        public static readonly DependencyProperty PrecisionProperty =
            DependencyProperty.Register("Precision", typeof(int), typeof(QuaberixQuoteF10), new PropertyMetadata(2));

        public int Precision
        {
            get { return (int)GetValue(PrecisionProperty); }
            set { SetValue(PrecisionProperty, value); }
        }




        /// <summary>
        /// LodeUrl uses this only as the prefix; it appends the query string
        /// "?prodCode=..&amp;gilCode=..&amp;skin=..". It is not used as a composite format string.
        /// </summary>
        public static readonly DependencyProperty UrlProperty =
           DependencyProperty.Register("Url", typeof(string), typeof(QuaberixQuoteF10), new PropertyMetadata("http://f10.quote.example/index.html"));

        /// <summary>
        /// 中英文Url
        /// {0}Url,{1}ProdCode,{2}gilCode,{3}skin
        /// </summary>
        public string Url
        {
            get { return (string)GetValue(UrlProperty); }
            set { SetValue(UrlProperty, value); }
        }

        /// <summary>
        /// WPF shares a metadata default across instances, so every control that never sets
        /// SkinCollection reads the same two-item list ("light", "dark").
        /// </summary>
        public static readonly DependencyProperty SkinCollectionProperty =
          DependencyProperty.Register("SkinCollection", typeof(List<string>), typeof(QuaberixQuoteF10), new PropertyMetadata(new List<string> { "light", "dark" }));
        public List<string> SkinCollection
        {
            get { return (List<string>)GetValue(SkinCollectionProperty); }
            set { SetValue(SkinCollectionProperty, value); }
        }
        #endregion

        /// <summary>
        /// Found in the template as PART_Cef during content initialization. It stays null until
        /// then, and LodeUrl does nothing while it is null.
        /// </summary>
        private HsWebBrowser webBrowser;
        /// <summary>
        /// Index into SkinCollection for the skin query parameter. It starts at 0 and is advanced
        /// cyclically by ChangeSkinCommand_EventHandler.
        /// </summary>
        private int skinIndex;

        #region Methods
        #region Constructors
        static QuaberixQuoteF10()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(QuaberixQuoteF10), new FrameworkPropertyMetadata(typeof(QuaberixQuoteF10)));
        }

        public QuaberixQuoteF10()
        {
            // In the designer the constructor stops here, so F10Info, the commands and every
            // subscription stay unset there.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            this.F10Info = new QuaberixQuoteF10Model();
            // Registers for aggregator messages; Dispose calls Unsubscribe to balance this.
            UcfContext.EventAggregator.Subscribe(this);
            SelectionChangedCommand = new RelayCommand<object>(SelectionChanged_EventHandler);
            ChangeSkinCommand = new RelayCommand<Grid>(ChangeSkinCommand_EventHandler);
            this.PreviewKeyDown += QuaberixQuoteF10_PreviewKeyDown;
            ForwardCommand = new RelayCommand<object>(ForwardCommand_EventHandler);
            NextCommand = new RelayCommand<object>(NextCommand_EventHandler);
            // A static event holds a reference to this instance until Dispose removes the handler.
            KeyboardWizardHandler.QuaberixQuoteKeyboardWizardSelected += KeyboardWizardHandler_QuaberixQuoteKeyboardWizardSelected;
        }

        /// <summary>
        /// Reacts only to keyboard-wizard selections of type Code that carry a product. Assigning
        /// StockCodeKey then runs the full reload path in StockCodeKeyPropertyChanged.
        /// </summary>
        private void KeyboardWizardHandler_QuaberixQuoteKeyboardWizardSelected(object sender, QuaberixQuoteEventArgs e)
        {
            if (e.Type == QuaberixQuoteEventType.Code && e.Product != null)
            {
                this.StockCodeKey = e.Product;
            }
        }

        /// <summary>
        /// Runs only when EnableActiveAndDeactive is true and a code is set. It resets IsSuccess,
        /// then subscribes through QuoteUtil. A failure there is logged and does not reach the
        /// caller.
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            if (!this.EnableActiveAndDeactive) return;
            if (StockCodeKey == null) return;
            SetSuccess(true);
            try
            {
                QuoteUtil.SubscribeQuote(this, StockCodeKey.ProdCode, StockCodeKey.MarketCode);
            }
             catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, "Component.Quote.QuaberixQuoteF10.OnComponentActived");
            }
        }

        /// <summary>
        /// The counterpart of activation, with the same opt-in flag. StockCodeKey may be null here,
        /// so null codes are passed through to QuoteUtil.
        /// </summary>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            if (!this.EnableActiveAndDeactive) return;
            try
            {
                QuoteUtil.UnSubscribeQuote(this, StockCodeKey?.ProdCode, StockCodeKey?.MarketCode);
            }
             catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, "Component.QuoteTick.QuaberixQuoteTick.OnComponentDeactived");
            }
        }
        /// <summary>
        /// F5 reloads the current page. When the browser or its inner Browser is not there yet, the
        /// key is ignored.
        /// </summary>
        private void QuaberixQuoteF10_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F5)
            {
                webBrowser?.Browser?.Reload();
            }
        }

        /// <summary>
        /// Hooks the adapter events first, then looks for the browser part. If PART_Cef is missing,
        /// it logs and returns before Bind_Cef and the first load, but the adapter handlers stay
        /// attached.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnQuotePublished;
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;

            this.webBrowser = VisualTreeOper.FindFirstVisualChild<HsWebBrowser>(this, "PART_Cef");
            if (this.webBrowser == null)
            {
                QuoteLogger.Logger.LogError("百合网页加载失败,请检查.");
                return;
            }

            Bind_Cef();

            // Covers a StockCodeKey assigned before the template existed: LodeUrl returned early
            // back then because webBrowser was null, so the page is loaded here instead.
            if (this.StockCodeKey != null && !string.IsNullOrEmpty(this.StockCodeKey.ProdCode)
                && !string.IsNullOrEmpty(this.StockCodeKey.MarketCode))
            {
                LodeUrl(this.StockCodeKey.ProdCode, this.StockCodeKey.MarketCode);
            }
        }

        /// <summary>
        /// Assumes webBrowser.Browser is already non-null. It also stops the browser from showing
        /// the server's own error pages.
        /// </summary>
        private void Bind_Cef()
        {
            this.webBrowser.Browser.LoadError += Web_LoadError;
            webBrowser.Browser.TitleChanged += Web_TitleChanged;
            webBrowser.Browser.IgnoreServerErrorPage = true;
        }


        /// <summary>
        /// Error code -3 is treated as success; every other load error code sets IsSuccess to
        /// false.
        /// </summary>
        private void Web_LoadError(object sender, CefLoadErrorEventArgs e)
        {
            if ((int)e.ErrorCode == -3)
            {
                // 忽略此类错误
                this.SetSuccess(true);
            }
            else
            {
                this.SetSuccess(false);
            }
        }

        /// <summary>
        /// A title counts as failure when it is non-empty and contains "HTTP Error", or when it
        /// contains either spelling of "This site can't be reached". Any other title sets IsSuccess
        /// to true.
        /// </summary>
        private void Web_TitleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var title = e.NewValue.ToString();
            if (!string.IsNullOrEmpty(title)
                && title.Contains("HTTP Error")
                || title.Contains("This site can’t be reached")
                || title.Contains("This site can't be reached"))
            {
                SetSuccess(false);
            }
            else
            {
                SetSuccess(true);
            }
        }
        #endregion
        /// <summary>
        /// Queues the write on the application dispatcher instead of setting the property directly.
        /// Browser and lifecycle handlers can all call it, and the queued writes apply in the order
        /// they were posted.
        /// </summary>
        private void SetSuccess(bool value)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.IsSuccess = value;
            }));
        }
        /// <summary>
        /// 加载f10信息
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">市场代码</param>
        private void LodeUrl(string prodCode, string marketCode)
        {
            // With no browser part yet there is nothing to navigate. OnComponentContentInitialized
            // repeats the load once the part exists.
            if (webBrowser == null) return;

            var gilCode = string.Empty;
            try
            {
                // Any exception from the gil-code lookup is swallowed and leaves gilCode empty.
                // The method then returns below without navigating.
                gilCode = QuaberixContext.QuoteAdapter.GetGilCode(marketCode);
            }
            catch
            {

            }
            if (string.IsNullOrEmpty(gilCode)) return;
            // Example: Url U, prodCode "ABC", gilCode "XY" and skinIndex 1 with the default skins
            // give "U?prodCode=ABC&gilCode=XY&skin=dark".
            var s = string.Format("{0}?prodCode={1}&gilCode={2}&skin={3}", this.Url, prodCode, gilCode, SkinCollection[skinIndex]);
            SetSuccess(true);
            // Before the inner Browser exists, the address is stored as StartUrl for the first
            // navigation. Afterwards, setting Address navigates at once.
            if (webBrowser.Browser == null)
            {
                webBrowser.StartUrl = s;
            }
            else
            {
                webBrowser.Browser.Address = s;
            }
        }


        #region EventHandler


        /// <summary>
        /// After a (re)connection, the current code's snapshot is fetched again on the UI
        /// dispatcher so the title strip is not left stale.
        /// </summary>
        private void QuoteAdapter_OnConnected(object sender, ServerInfo serverInfo, SessionStatus msg)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.StockQuoteResumeHandle();
            }));
        }


        /// <summary>
        /// Puts NullDisplayString ("-" by default) in all four text fields and the Normal state.
        /// This runs on every code change and when the market is closed or not trading.
        /// </summary>
        private void SetDefaultView()
        {
            this.F10Info.Name = this.NullDisplayString;
            this.F10Info.ProdCode = this.NullDisplayString;
            this.F10Info.ChangePct = this.NullDisplayString;
            this.F10Info.Price = this.NullDisplayString;
            this.F10Info.State = F10StateType.Normal;
        }

        /// <summary>
        /// Only a market whose Mic equals the current code's Mic triggers a refresh. A null
        /// StockCodeKey makes the right side null.
        /// </summary>
        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            this.Dispatcher.BeginInvoke(
                new Action(() => 
                {
                    if(marketInfo.Mic == this.StockCodeKey?.Mic)
                    {
                        this.StockQuoteResumeHandle();
                    }
                }));
        }

        /// <summary>
        /// Adapter callbacks are moved onto this control's dispatcher. There, snapshots are dropped
        /// unless Equals reports a match with the current StockCodeKey, so other codes' quotes
        /// never reach the title.
        /// </summary>
        private void QuoteAdapter_OnQuotePublished(object sender, QuoteSnapshot snapshot)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (!snapshot.Equals(this.StockCodeKey)) return;
                this.QuoteAdapter_OnQuotePublishedUI(snapshot);
            }));
        }

        /// <summary>
        /// Must run on the UI thread because it writes dependency properties. A null snapshot is
        /// ignored, and EndTrade or NoTrade status shows the default view instead of prices.
        /// </summary>
        internal void QuoteAdapter_OnQuotePublishedUI(QuoteSnapshot snapshot)
        {
            if (snapshot == null) return;
            if (snapshot.TradeStatus == TradeStatus.EndTrade ||
                snapshot.TradeStatus == TradeStatus.NoTrade)
            {
                SetDefaultView();
                return;
            }
            F10Info.Name = snapshot.Name;
            F10Info.ProdCode = snapshot.ProdCode;
            if (snapshot.MarketInfo != null)
            {
                this.Precision = snapshot.MarketInfo.PricePrecision;
            }
            // A zero last price is shown as NullDisplayString. Otherwise it is formatted with
            // Precision decimals, so 12.3456 at precision 2 becomes "12.35".
            this.F10Info.Price = snapshot.LastPrice == 0 ? NullDisplayString : snapshot.LastPrice.ToString($"N{this.Precision}");
            // Only positive values get an explicit plus sign, and two decimals are always used.
            // For example, 1.234 becomes "+1.23", -0.5 becomes "-0.50" and 0 becomes "0.00".
            if (snapshot.ChangePct > 0)
            {
                F10Info.ChangePct = $"+{snapshot.ChangePct.ToString($"N{2}")}";
            }
            else
            {
                F10Info.ChangePct = $"{snapshot.ChangePct.ToString($"N{2}")}";
            }
            this.F10Info.State = GetQuoteChangeType(snapshot.Change);
        }

        /// <summary>
        /// Maps the sign of the absolute change to a state: zero is Normal, above zero is Up and
        /// below zero is Down.
        /// </summary>
        private F10StateType GetQuoteChangeType(decimal value)
        {
            if (value == 0) return F10StateType.Normal;
            return value > 0 ? F10StateType.Up : F10StateType.Down;
        }
        #endregion

        /// <summary>
        /// Copies StockCodeKey into a local before starting the task, so the fetch uses the code
        /// current at call time even if the property changes meanwhile. The snapshot is read on a
        /// thread-pool task and handed back to the dispatcher. Exceptions are only logged.
        /// </summary>
        internal void StockQuoteResumeHandle()
        {
            var code = this.StockCodeKey;
            if (code == null) return;
            Task.Factory.StartNew(() => 
            {
                try
                {
                    var snap = QuaberixContext.QuoteAdapter.GetSnapshot(code.ProdCode, code.MarketCode);
                    this.Dispatcher.BeginInvoke(new Action(() => 
                    {
                        QuoteAdapter_OnQuotePublishedUI(snap);
                    }));
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "StockQuoteResumeHandle");
                }
            }, System.Threading.CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// On a code change the title is cleared first. Then the old code is removed from the
        /// adapter subscription, and the new one gets a page load, an Add subscription and an
        /// immediate snapshot fetch. Setting the property to null only clears and unsubscribes.
        /// </summary>
        private static void StockCodeKeyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = d as QuaberixQuoteF10;
            if (d == null)
                return;
            self.SetDefaultView();
            if (e.OldValue is QuoteCode oldQuote)
            {
                QuaberixContext.QuoteAdapter.Subscribe(oldQuote, self, QUABERIX.Common.Models.SubscribeType.Remove);
            }
            if (e.NewValue is QuoteCode newQuote)
            {
                self.LodeUrl(newQuote.ProdCode, newQuote.MarketCode);
                // This subscribes self.StockCodeKey, which at this point holds the same value as
                // newQuote.
                QuaberixContext.QuoteAdapter.Subscribe(self.StockCodeKey, self, QUABERIX.Common.Models.SubscribeType.Add);
                self.StockQuoteResumeHandle();
            }
        }

        /// <summary>
        /// Handles messages of this type and deliberately does nothing with them.
        /// </summary>
        public void MsgHandle(QuaberixQuoteF10Message value, string srcHandleID = null)
        {
        }
        //消息处理
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
        }

        /// <summary>
        /// Removes every handler attached in the constructor and in OnComponentContentInitialized,
        /// leaves the aggregator, and unsubscribes the current code through QuoteUtil. The browser
        /// events are detached before the browser itself is disposed.
        /// </summary>
        public void Dispose()
        {
            this.PreviewKeyDown -= QuaberixQuoteF10_PreviewKeyDown;
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnQuotePublished;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
            KeyboardWizardHandler.QuaberixQuoteKeyboardWizardSelected -= KeyboardWizardHandler_QuaberixQuoteKeyboardWizardSelected;
            UcfContext.EventAggregator.Unsubscribe(this);
            QuoteUtil.UnSubscribeQuote(this, StockCodeKey?.ProdCode, StockCodeKey?.MarketCode);
            if (this.webBrowser != null)
            {
                // Bind_Cef only attached handlers when the inner Browser existed, so they are
                // removed only under the same condition.
                if (this.webBrowser.Browser != null)
                {
                    this.webBrowser.Browser.LoadError -= Web_LoadError;
                    webBrowser.Browser.TitleChanged -= Web_TitleChanged;
                }

                this.webBrowser.Dispose();
            }
        }
        #region 事件定义
        /// <summary>
        /// 选中项改变事件
        /// </summary>
        /// <param name="obj"></param>
        private void SelectionChanged_EventHandler(object obj)
        {
            // Expects the command parameter to wrap a SelectionChangedEventArgs; any other shape
            // is ignored.
            if (!(obj is ExCommandParameter parameter))
            {
                return;
            }
            if (!(parameter.EventArgs is SelectionChangedEventArgs evt))
            {
                return;
            }
            if (evt.AddedItems.Count <= 0) return;
            // Only the first newly added item is used, and only when it is a QuoteSnapshot with a
            // non-empty MarketCode.
            var data = evt.AddedItems[0] as QuoteSnapshot;

            if (data == null || string.IsNullOrEmpty(data.MarketCode)) return;
            // A fresh QuoteCode holding just the market and product codes replaces StockCodeKey,
            // which triggers the reload path.
            this.StockCodeKey = new QuoteCode
            {
                MarketCode = data.MarketCode,
                ProdCode = data.ProdCode
            };

            // The same event args are re-tagged as this control's SelectionChanged event and
            // raised from here, so outer listeners see the selection bubble up from this control.
            evt.RoutedEvent = SelectionChangedEvent;
            RaiseEvent(evt);
        }

        /// <summary>
        /// 改变皮肤
        /// </summary>
        private void ChangeSkinCommand_EventHandler(Grid grid)
        {
            // Skins are not cycled while no usable code is set, because the page reload at the end
            // needs one.
            if (StockCodeKey == null || string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                return;
            }
            // The index wraps to 0 when it reaches the collection's size. With the two default
            // skins it alternates 0, 1, 0.
            skinIndex++;
            if (skinIndex == SkinCollection.Count)
            {
                skinIndex = 0;
            }
            // Index 0 applies the resources named with "Dark" and any other index applies those
            // named with "Light". A resource that is missing leaves its brush unchanged.
            if (skinIndex == 0)
            {
                var background = Application.Current.TryFindResource("QuaberixQuoteF10_DarkBackground") as SolidColorBrush;
                var emptyBackground = Application.Current.TryFindResource("QuaberixQuoteF10_DarkEmptyBackground") as SolidColorBrush;
                if (background != null)
                {
                    TitleBackground = background;
                }
                if (emptyBackground != null)
                {
                    TitleEmptyBackground = emptyBackground;
                }
            }
            else
            {
                var background = Application.Current.TryFindResource("QuaberixQuoteF10_LightBackground") as SolidColorBrush;
                var emptyBackground = Application.Current.TryFindResource("QuaberixQuoteF10_LightEmptyBackground") as SolidColorBrush;
                if (background != null)
                {
                    TitleBackground = background;
                }
                if (emptyBackground != null)
                {
                    TitleEmptyBackground = emptyBackground;
                }
            }
            // Reloads the page so the new skin value reaches the URL.
            LodeUrl(StockCodeKey.ProdCode, StockCodeKey.MarketCode);
        }
        /// <summary>
        /// 上一个商品报价
        /// </summary>
        /// <param name="obj"></param>
        private void ForwardCommand_EventHandler(object obj)
        {
            // The list provider chooses the previous code relative to the current one, and
            // assigning the result reruns the code-change path.
            this.StockCodeKey = UserContext.CurrentQuoteListProvider.Previous(this.StockCodeKey, null, false);
        }

        /// <summary>
        /// 下一个商品报价
        /// </summary>
        /// <param name="obj"></param>
        private void NextCommand_EventHandler(object obj)
        {
            // The same as the previous-item command, but it moves forward through the provider's
            // list.
            this.StockCodeKey = UserContext.CurrentQuoteListProvider.Next(this.StockCodeKey, null, false);
        }
        #endregion
        #endregion
    }
}
