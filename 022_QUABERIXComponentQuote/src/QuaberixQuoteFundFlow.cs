/*
 * A templated WPF control exposes dependency properties for the quote code, several colours and a
 * placeholder string, along with a bubbling selection event. It also listens to three
 * notifications from the quote adapter reached through the static QuaberixContext. The static
 * constructor ties the control to its themed default style. Each content initialisation attaches
 * the connect, market-initialised and publish handlers to that adapter, and Dispose detaches them.
 * The adapter therefore holds the control between those two calls, and a later content
 * initialisation attaches the handlers again even after Dispose.
 */
using HSUCF.WPF.WebBrowser;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Declares that the template is expected to contain an HsWebBrowser named PART_Cef; WPF does
    /// not check this at run time, it is metadata for tools and template authors.
    /// </summary>
    [TemplatePart(Name = "PART_Cef", Type = typeof(HsWebBrowser))]
    public class QuaberixQuoteFundFlow : ComponentBase, IDisposable
    {
        #region 字段

        /// <summary>
        /// WebBrowser
        /// </summary>
        private HsWebBrowser webbrowser;

        #endregion 字段

        #region 属性

        /// <summary>
        /// 焦点边框颜色
        /// </summary>
        public static readonly DependencyProperty FocusBorderBrushProperty = DependencyProperty.Register(
            nameof(FocusBorderBrush),
            typeof(SolidColorBrush),
            typeof(QuaberixQuoteFundFlow),
            new PropertyMetadata((PropertyChangedCallback)null)
            );

        public SolidColorBrush FocusBorderBrush
        {
            get { return (SolidColorBrush)GetValue(FocusBorderBrushProperty); }
            set { SetValue(FocusBorderBrushProperty, value); }
        }

        /// <summary>
        /// The cast to PropertyChangedCallback selects the callback constructor of
        /// PropertyMetadata, so no default value is given and the property starts as null with no
        /// change callback; FocusBorderBrush, TitleBackground and TitleForeground are registered
        /// the same way.
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty = DependencyProperty.Register(
            nameof(SpliterBrush),
            typeof(SolidColorBrush),
            typeof(QuaberixQuoteFundFlow),
            new PropertyMetadata((PropertyChangedCallback)null)
        );

        public SolidColorBrush SpliterBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        /// <summary>
        /// 控件是否有效, 报价服务器未连接, 数据不能下载此时控件无效
        /// </summary>
        public static readonly DependencyProperty IsSuccessProperty = DependencyProperty.Register(
            nameof(IsSuccess),
             typeof(bool),
              typeof(QuaberixQuoteFundFlow),
              new PropertyMetadata(true)
              );

        /// <summary>
        /// Starts as true from its metadata default, so the control counts as valid until something
        /// sets it to false.
        /// </summary>
        public bool IsSuccess
        {
            get { return (bool)GetValue(IsSuccessProperty); }
            set { SetValue(IsSuccessProperty, value); }
        }

        /// <summary>
        /// 切换当前所属选项卡的事件
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectionChanged),
            RoutingStrategy.Bubble,
            typeof(SelectionChangedEventHandler),
            typeof(QuaberixQuoteFundFlow));

        /// <summary>
        /// Wrapper that turns += and -= into AddHandler and RemoveHandler; with Bubble routing a
        /// raised event reaches this control first and then each ancestor in turn, and any handler
        /// can mark it handled to stop it.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged { add { AddHandler(SelectionChangedEvent, value); } remove { RemoveHandler(SelectionChangedEvent, value); } }

        /// <summary>
        /// Defaults to null; WPF calls the static Changed_StockCodeKey only when the effective
        /// value changes, passing the old and new QuoteCode in the event args, so assigning a value
        /// equal to the current one raises no callback.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register(
            nameof(StockCodeKey),
            typeof(QuoteCode),
            typeof(QuaberixQuoteFundFlow),
            new PropertyMetadata(null, Changed_StockCodeKey));

        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// The default is one opaque black brush, created once when the property is registered;
        /// that single object is the default for every instance that does not set its own.
        /// </summary>
        public static readonly DependencyProperty TitleEmptyBackgroundProperty = DependencyProperty.Register(
            nameof(TitleEmptyBackground),
            typeof(SolidColorBrush),
            typeof(QuaberixQuoteFundFlow),
            new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0, 0, 0))));


        public SolidColorBrush TitleEmptyBackground
        {
            get { return (SolidColorBrush)GetValue(TitleEmptyBackgroundProperty); }
            set { SetValue(TitleEmptyBackgroundProperty, value); }
        }

        public static readonly DependencyProperty TitleBackgroundProperty = DependencyProperty.Register(
            nameof(TitleBackground),
            typeof(SolidColorBrush),
            typeof(QuaberixQuoteFundFlow),
            new PropertyMetadata((PropertyChangedCallback)null));

        public SolidColorBrush TitleBackground
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        public static readonly DependencyProperty TitleForegroundProperty = DependencyProperty.Register(
            nameof(TitleForeground),
            typeof(SolidColorBrush),
            typeof(QuaberixQuoteFundFlow),
            new PropertyMetadata((PropertyChangedCallback)null)
        );

        public SolidColorBrush TitleForeground
        {
            get { return (SolidColorBrush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }

        /// <summary>
        /// The default placeholder is a single hyphen; a style or a caller can replace it for each
        /// control.
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty = DependencyProperty.Register(
            nameof(NullDisplayString),
            typeof(string),
            typeof(QuaberixQuoteFundFlow),
            new PropertyMetadata("-")
        );

        [Description("空值或者默认显示字符串,默认为 -")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        /// <summary>
        /// UIPropertyMetadata differs from PropertyMetadata only by an animation-prohibition flag,
        /// which is left unset here; Color.FromRgb gives full alpha, and, like the other default
        /// brushes, this brush instance is shared by all controls that keep the default.
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register(
            nameof(ValueNormalBrush),
            typeof(SolidColorBrush),
            typeof(QuaberixQuoteFundFlow),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));

        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register(
             nameof(ValueUpBrush),
             typeof(SolidColorBrush),
             typeof(QuaberixQuoteFundFlow),
             new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));

        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register(
            nameof(ValueDownBrush),
            typeof(SolidColorBrush),
            typeof(QuaberixQuoteFundFlow),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        #endregion 属性

        #region 构造函数

        /// <summary>
        /// Points the default style key at this type, so the theme must supply a style and template
        /// for QuaberixQuoteFundFlow or nothing is drawn.
        /// </summary>
        static QuaberixQuoteFundFlow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteFundFlow), new FrameworkPropertyMetadata(typeof(QuaberixQuoteFundFlow)));
        }

        public QuaberixQuoteFundFlow()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
            }
        }

        #endregion 构造函数

        #region override（模板加载 程序加载）

        /// <summary>
        /// 组件被激活
        /// </summary>
        /// <param name="e"></param>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            // Only forwards to ComponentBase; this override and the deactivation one add no
            // behaviour of their own.
            base.OnComponentActived(e);
        }

        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
        }

        /// <summary>
        /// Subscribes to the shared quote adapter on every content initialisation; any earlier
        /// subscription is removed first so each handler is attached once.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // Each handler is an instance method, so the adapter keeps a reference to this control
            // for as long as the handlers stay attached, and Dispose is what releases it.
            base.OnComponentContentInitialized(e);

            // If the content initialises twice, the second pass removes the three handlers added
            // by the first and then adds them back, leaving one of each; without the removals,
            // each published snapshot would reach Quote_OnPublished twice.
            QuaberixContext.QuoteAdapter.OnPublished -= Quote_OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected -= Quote_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= Quote_OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnPublished += Quote_OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected += Quote_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += Quote_OnMarketInitialized;
        }

        private void Quote_OnConnected(object sender, ServerInfo serverInfo, SessionStatus status)
        {
        }

        private void LoadWeb()
        {
        }

        private void Quote_OnMarketInitialized(object sender, ServerInfo server, MarketInfo market)
        {
        }

        private void Quote_OnPublished(object sender, QuoteSnapshot q)
        {
        }

        /// <summary>
        /// Must be static to fit PropertyMetadata, so the control arrives as sender and has to be
        /// cast to QuaberixQuoteFundFlow before its instance members can be used.
        /// </summary>
        private static void Changed_StockCodeKey(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion override（模板加载 程序加载）

        #region IDisposable 成员

        /// <summary>
        /// Detaches the quote adapter handlers; does not release the browser.
        /// </summary>
        public void Dispose()
        {
            // Removes the same three handlers that OnComponentContentInitialized attaches; a
            // second Dispose only repeats the removals, and a later content initialisation
            // attaches the handlers again.
            QuaberixContext.QuoteAdapter.OnPublished -= Quote_OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected -= Quote_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= Quote_OnMarketInitialized;
        }

        #endregion IDisposable 成员
    }
}
