/*
 * Shows a live fund-flow snapshot for one quote code: text totals for inflow, outflow and net
 * turnover, one signed bar per order-size tier, and a six-slice pie chart. A code arrives through
 * the StockCodeKey property, set directly or from a QuoteCode message in Receive. It then flows
 * through OnQuoteCodeChanged into StartQueryFundflowOrderSnapshot, which runs the HTTP query on a
 * worker task and posts the result back to the dispatcher. The template parts are found by name in
 * OnComponentInitUI, and every UI write is gated on _templateApplied, so a code that arrives
 * before the template is ready is remembered and replayed. After the first response with data, a
 * one-shot timer re-arms itself every Interval milliseconds to keep polling; reconnects, market
 * initialization and theme changes also trigger a fresh query.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Shapes;
using System.Threading;
using System.Windows.Threading;
using QUABERIX.Common.Models.QuoteEx.Model;
using QUABERIX.Adapter.Communication.http;
using HSUCF.WPF.Charts;
using HSUCF.WPF.Charts.Defaults;
using QUABERIX.Common.Models;
using QUABERIX.Common.Themes;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.QuoteEx
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using QUABERIX.Adapter.Communication;
    using QUABERIX.Core;
    using Newtonsoft.Json;

    /// <summary>
    /// 资金流实时曲线
    /// </summary>
    public class QuaberixFundflowSnapshot : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region 声明
        /// <summary>
        /// Becomes true only at the end of a successful OnComponentInitUI, after every named part
        /// has been looked up. ClearData and the result handler check it before touching any
        /// TextBlock, Rectangle or StackPanel field, because those fields stay null until then.
        /// </summary>
        bool _templateApplied = false;
        /// <summary>
        /// Set by OnQuoteCodeChanged when a code arrives before the template parts were found.
        /// OnComponentInitUI then replays the current StockCodeKey once and clears the flag.
        /// </summary>
        bool _waitStockCode = false;
        /// <summary>
        /// The TextBlocks from here to _MediumBCJ are found by element name. The result handler
        /// fills the three CJ/BCJ pairs from large_grp, medium_grp and little_grp in that order,
        /// each divided by 1000.
        /// </summary>
        TextBlock _netFund = null;
        private TextBlock _textWXZCJ = null;
        private TextBlock _textDBCJ = null;
        private TextBlock _maincaptial = null;
        private TextBlock _ExtralargeCJ = null;
        private TextBlock _LargeCJ = null;
        private TextBlock _MediumCJ = null;
        private TextBlock _ExtralargeBCJ = null;
        private TextBlock _LargeBCJ = null;
        private TextBlock _MediumBCJ = null;
        //rg
        private StackPanel _rg_superout = null;
        /// <summary>
        /// Each tier has an "out" StackPanel/Rectangle/TextBlock triple and an "in" triple. The
        /// result handler shows exactly one triple per tier, chosen by the sign of that tier's net
        /// turnover, and the Rectangle width is the bar length.
        /// </summary>
        private Rectangle _rectangle_superout = null;
        private TextBlock _textblock_superout = null;
        //cd
        private StackPanel _cd_superin = null;
        private Rectangle _rectangle_superin = null;
        private TextBlock _textblock_superin = null;
        //re
        private StackPanel _re_largeout = null;
        private Rectangle _rectangle_largeout = null;
        private TextBlock _textblock_largeout = null;
        //pw
        private StackPanel _pw_largein = null;
        private Rectangle _rectangle_largein = null;
        private TextBlock _textblock_largein = null;
        //qw_middleout
        private StackPanel _qw_middleout = null;
        private Rectangle _rectangle_middleout = null;
        private TextBlock _textblock_middleout = null;
        //nr_middlein
        private StackPanel _nr_middlein = null;
        private Rectangle _rectangle_middlein = null;
        private TextBlock _textblock_middlein = null;

        /// <summary>
        /// Found by the name chartFundflow; InitFundflowChartInfo either replaces its Series or
        /// updates the existing slice values in place.
        /// </summary>
        PieChart _chart;
        /// <summary>
        /// Created only once a response with data has been handled. Change(Interval, -1) makes it
        /// fire once, and each tick re-arms it the same way, so it runs as a chain of single shots
        /// rather than a periodic timer.
        /// </summary>
        System.Threading.Timer _timer2;
        /// <summary>
        /// Keeps Dispose from disposing the timer twice.
        /// </summary>
        private bool _disposedValue;//默认值为false
        /// <summary>
        /// The six cached slice angles, in degrees, hold the last values sent to the chart. The
        /// result handler redraws only when one of them differs, and OnQuoteCodeChanged zeroes them
        /// so the first result for a new code is always drawn.
        /// </summary>
        private double _largeInAngle = 0;
        private double _mediumInAngle = 0;
        private double _littleInAngle = 0;
        private double _littleOutAngle = 0;
        private double _mediumOutAngle = 0;
        private double _largeOutAngle = 0;

        /// <summary>
        /// Set true as soon as the "textzllr" block is found, which happens before
        /// _templateApplied. OnApplyTemplate and OnQuoteCodeChanged use it to decide whether
        /// initialization still has to happen.
        /// </summary>
        public bool IsTemplateApplied { get; private set; }

        /// <summary>
        /// FundWidth Dependency Property
        /// </summary>
        public static readonly DependencyProperty FundWidthProperty =
            DependencyProperty.Register("FundWidth", typeof(double), typeof(QuaberixFundflowSnapshot), new FrameworkPropertyMetadata(120.0));

        /// <summary>
        /// Gets or sets the FundWidth property.  
        /// </summary>
        public double FundWidth
        {
            // The widest tier bar is drawn FundWidth - 10 pixels long, so the default of 120 gives
            // 110 pixels. Component_ComponentOpened overwrites it from ActualWidth.
            get { return (double)GetValue(FundWidthProperty); }
            set { SetValue(FundWidthProperty, value); }
        }

        /// <summary>
        /// NetFundWidth Dependency Property
        /// </summary>
        public static readonly DependencyProperty NetFundWidthProperty =
            DependencyProperty.Register("NetFundWidth", typeof(double), typeof(QuaberixFundflowSnapshot), new FrameworkPropertyMetadata(120.0));

        /// <summary>
        /// Gets or sets the NetFundWidth property.  
        /// </summary>
        public double NetFundWidth
        {
            // Written by Component_ComponentOpened as half of the width left after a 50-pixel
            // margin.
            get { return (double)GetValue(NetFundWidthProperty); }
            set { SetValue(NetFundWidthProperty, value); }
        }

        /// <summary>
        /// TitleBackgroundBrush Dependency Property
        /// </summary>
        public static readonly DependencyProperty TitleBackgroundBrushProperty =
            DependencyProperty.Register("TitleBackgroundBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(40, 72, 107))));

        /// <summary>
        /// OnThemeChanged replaces this brush and TitleBackgroundBrush with theme resources, and
        /// only when both resources are found.
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty =
            DependencyProperty.Register("SpliterBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(42, 71, 105))));

        /// <summary>
        /// Gets or sets the TitleBackgroundBrush property.  
        /// </summary>
        [Description("标题栏背景色")]
        public SolidColorBrush TitleBackgroundBrush
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundBrushProperty); }
            set { SetValue(TitleBackgroundBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SpliterBrush property.  
        /// </summary>
        [Description("分隔线颜色")]
        public SolidColorBrush SpliterBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        /// <summary>
        /// TitleForegroundBrush Dependency Property
        /// </summary>
        public static readonly DependencyProperty TitleForegroundBrushProperty =
            DependencyProperty.Register("TitleForegroundBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(80, 186, 246))));

        /// <summary>
        /// Gets or sets the TitleForegroundBrush property.  
        /// </summary>
        [Description("标题栏前景色")]
        public SolidColorBrush TitleForegroundBrush
        {
            get { return (SolidColorBrush)GetValue(TitleForegroundBrushProperty); }
            set { SetValue(TitleForegroundBrushProperty, value); }
        }

        /// <summary>
        /// ValueNormalBrush Dependency Property
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(140, 164, 182))));

        /// <summary>
        /// Gets or sets the ValueNormalBrush property.  
        /// </summary>
        [Description("属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        /// <summary>
        /// StockCodeKey 注入(单例)
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixFundflowSnapshot), new PropertyMetadata(null, OnStockCodeKeyPropertyChanged));

        /// <summary>
        /// Gets or sets the StockCodeKey property.
        /// </summary>
        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// WPF calls this static callback on each StockCodeKey change, including the sets made in
        /// Receive, and it forwards the new value to the owning instance.
        /// </summary>
        private static void OnStockCodeKeyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is QuaberixFundflowSnapshot snapshot)
            {
                snapshot.OnQuoteCodeChanged(e.NewValue as QuoteCode);
            }
        }

        /// <summary>
        /// Starts a query for the new code. Because m.ProdCode is read without a null check, a null
        /// code throws here, and the catch then blanks the display.
        /// </summary>
        private void OnQuoteCodeChanged(QuoteCode m)
        {
            try
            {
                // The request below still goes out when the template is not ready. Its result is
                // dropped by the _templateApplied checks, and this flag makes OnComponentInitUI
                // issue it again once the parts exist.
                if (!IsTemplateApplied)
                {
                    _waitStockCode = true;
                }

                // Zeroing the angle cache forces the pie to redraw for the new code, even if its
                // slice angles happen to equal the previous code's.
                _largeInAngle = 0;
                _mediumInAngle = 0;
                _littleInAngle = 0;
                _littleOutAngle = 0;
                _mediumOutAngle = 0;
                _largeOutAngle = 0;

                // The request key is "ProdCode.Mic"; for example, ProdCode "000001" with Mic
                // "XSHE" becomes "000001.XSHE".
                StartQueryFundflowOrderSnapshot(new List<string>() { $"{m.ProdCode}.{m.Mic}" });
            }
            catch (Exception)
            {
                // The catch may run off the UI thread, so ClearData is posted to the dispatcher at
                // Render priority.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(delegate() { ClearData(); }));
            }
        }

        /// <summary>
        /// 定时刷新间隔
        /// </summary>
        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register("Interval", typeof(int), typeof(QuaberixFundflowSnapshot), new PropertyMetadata(5000));

        /// <summary>
        /// Gets or sets the Interval property.
        /// </summary>
        [Description("定时刷新间隔")]
        public int Interval
        {
            // Value in milliseconds, default 5000. It is read each time the timer is re-armed, so
            // a change takes effect from the next tick.
            get { return (int)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        /// <summary>
        /// ValueUpBrush Dependency Property
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));

        /// <summary>
        /// Gets or sets the ValueUpBrush property.  
        /// </summary>
        [Description("上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        /// <summary>
        /// ValueDownBrush Dependency Property
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// Gets or sets the ValueDownBrush property.  
        /// </summary>
        [Description("下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueSuperDownBrushProperty =
        DependencyProperty.Register("ValueSuperDownBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        [Description("饼图超大单流出颜色")]
        public SolidColorBrush ValueSuperDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueSuperDownBrushProperty); }
            set { SetValue(ValueSuperDownBrushProperty, value); }
        }
        /// <summary>
        /// InitFundflowChartInfo fills the outflow slices of large_grp, medium_grp and little_grp
        /// with ValueLargeDownBrush, ValueMediumDownBrush and ValueLittleDownBrush respectively.
        /// </summary>
        public static readonly DependencyProperty ValueLargeDownBrushProperty =
          DependencyProperty.Register("ValueLargeDownBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(75, 231, 210))));
        [Description("饼图大单流出颜色")]
        public SolidColorBrush ValueLargeDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueLargeDownBrushProperty); }
            set { SetValue(ValueLargeDownBrushProperty, value); }
        }
        public static readonly DependencyProperty ValueMediumDownBrushProperty =
        DependencyProperty.Register("ValueMediumDownBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(42, 210, 188))));
        [Description("饼图中单流出颜色")]
        public SolidColorBrush ValueMediumDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueMediumDownBrushProperty); }
            set { SetValue(ValueMediumDownBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueLittleDownBrushProperty =
        DependencyProperty.Register("ValueLittleDownBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(33, 175, 156))));
        [Description("饼图小单流出颜色")]
        public SolidColorBrush ValueLittleDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueLittleDownBrushProperty); }
            set { SetValue(ValueLittleDownBrushProperty, value); }
        }
        public static readonly DependencyProperty ValueSuperUpBrushProperty =
        DependencyProperty.Register("ValueSuperUpBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));
        [Description("饼图超大单流入颜色")]
        public SolidColorBrush ValueSuperUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueSuperUpBrushProperty); }
            set { SetValue(ValueSuperUpBrushProperty, value); }
        }
        /// <summary>
        /// The matching inflow slices of large_grp, medium_grp and little_grp use
        /// ValueLargeUpBrush, ValueMediumUpBrush and ValueLittleUpBrush.
        /// </summary>
        public static readonly DependencyProperty ValueLargeUpBrushProperty =
          DependencyProperty.Register("ValueLargeUpBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(225, 102, 112))));
        [Description("饼图大单流入颜色")]
        public SolidColorBrush ValueLargeUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueLargeUpBrushProperty); }
            set { SetValue(ValueLargeUpBrushProperty, value); }
        }
        public static readonly DependencyProperty ValueMediumUpBrushProperty =
        DependencyProperty.Register("ValueMediumUpBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(203, 74, 85))));
        [Description("饼图中单流入颜色")]
        public SolidColorBrush ValueMediumUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueMediumUpBrushProperty); }
            set { SetValue(ValueMediumUpBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueLittleUpBrushProperty =
        DependencyProperty.Register("ValueLittleUpBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(181, 62, 72))));
        [Description("饼图小单流入颜色")]
        public SolidColorBrush ValueLittleUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueLittleUpBrushProperty); }
            set { SetValue(ValueLittleUpBrushProperty, value); }
        }

        public static readonly DependencyProperty StrokeBrushProperty =
        DependencyProperty.Register("StrokeBrush", typeof(SolidColorBrush), typeof(QuaberixFundflowSnapshot), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 85, 114))));
        [Description("饼图扇形分隔区域填充色")]
        public SolidColorBrush StrokeBrush
        {
            get { return (SolidColorBrush)GetValue(StrokeBrushProperty); }
            set { SetValue(StrokeBrushProperty, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Points the default style key at this type, so the theme style for it supplies the
        /// template whose named parts OnComponentInitUI looks up.
        /// </summary>
        static QuaberixFundflowSnapshot()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixFundflowSnapshot), new FrameworkPropertyMetadata(typeof(QuaberixFundflowSnapshot)));
        }

        /// <summary>
        /// Hooks adapter and aggregator events for the control's lifetime; UI setup waits for the
        /// content-initialized, Loaded or template path.
        /// </summary>
        public QuaberixFundflowSnapshot()
        {
            _templateApplied = false;
            _waitStockCode = false;

            // After a market initializes or a session connects, both handlers re-query the current
            // code, which covers a first request that returned nothing.
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
            // The subscription routes ThemeChangedMessage to MsgHandle.
            UcfContext.EventAggregator.Subscribe(this);

            // ComponentContentInitialized is one of three routes into OnComponentInitUI; the
            // others are OnApplyTemplate and Loaded. Whichever runs first with the parts present
            // does the work.
            ComponentContentInitialized += QuaberixFundflowSnapshot_ComponentContentInitialized;
        }

        private void QuaberixFundflowSnapshot_ComponentContentInitialized(object sender, RoutedEventArgs e)
        {
            OnComponentInitUI();
        }

        /// <summary>
        /// Idempotent once it succeeds. It binds every named part, marks the template ready only if
        /// the "textzllr" block exists, replays a pending code, and then queries the code GetObject
        /// returns.
        /// </summary>
        private void OnComponentInitUI()
        {
            if (_templateApplied)
            {
                return;
            }

            // FindFirstVisualChild searches the live visual tree, so these lookups return null
            // until the template is applied and loaded; a later call retries.
            _netFund = this.FindFirstVisualChild<TextBlock>("netFund");
            _textWXZCJ = this.FindFirstVisualChild<TextBlock>("textwxzcj");
            _textDBCJ = this.FindFirstVisualChild<TextBlock>("textdbcj");
            _maincaptial = this.FindFirstVisualChild<TextBlock>("textzllr");
            _ExtralargeCJ = this.FindFirstVisualChild<TextBlock>("textCdcj");
            _LargeCJ = this.FindFirstVisualChild<TextBlock>("textRgcj");
            _MediumCJ = this.FindFirstVisualChild<TextBlock>("textQwcj");
            _ExtralargeBCJ = this.FindFirstVisualChild<TextBlock>("textCdbcj");
            _LargeBCJ = this.FindFirstVisualChild<TextBlock>("textPwbcj");
            _MediumBCJ = this.FindFirstVisualChild<TextBlock>("textNrbcj");
            _rg_superout = this.FindFirstVisualChild<StackPanel>("rg_superout");
            _rectangle_superout = this.FindFirstVisualChild<Rectangle>("rectangle_superout");
            _textblock_superout = this.FindFirstVisualChild<TextBlock>("textblock_superout");
            _cd_superin = this.FindFirstVisualChild<StackPanel>("cd_superin");
            _rectangle_superin = this.FindFirstVisualChild<Rectangle>("rectangle_superin");
            _textblock_superin = this.FindFirstVisualChild<TextBlock>("textblock_superin");
            _re_largeout = this.FindFirstVisualChild<StackPanel>("re_largeout");
            _rectangle_largeout = this.FindFirstVisualChild<Rectangle>("rectangle_largeout");
            _textblock_largeout = this.FindFirstVisualChild<TextBlock>("textblock_largeout");
            _pw_largein = this.FindFirstVisualChild<StackPanel>("pw_largein");
            _rectangle_largein = this.FindFirstVisualChild<Rectangle>("rectangle_largein");
            _textblock_largein = this.FindFirstVisualChild<TextBlock>("textblock_largein");
            _qw_middleout = this.FindFirstVisualChild<StackPanel>("qw_middleout");
            _rectangle_middleout = this.FindFirstVisualChild<Rectangle>("rectangle_middleout");
            _textblock_middleout = this.FindFirstVisualChild<TextBlock>("textblock_middleout");
            _nr_middlein = this.FindFirstVisualChild<StackPanel>("nr_middlein");
            _rectangle_middlein = this.FindFirstVisualChild<Rectangle>("rectangle_middlein");
            _textblock_middlein = this.FindFirstVisualChild<TextBlock>("textblock_middlein");

            // The pie chart is looked up by the same name-based search as the text parts.
            _chart = this.FindFirstVisualChild<PieChart>("chartFundflow");

            // Only _maincaptial is tested. If it is missing, the method returns with
            // _templateApplied still false, so a later trigger can run the lookups again.
            if (_maincaptial != null)
            {
                IsTemplateApplied = true;
            }
            else
            {
                return;
            }

            // Replays a code that arrived early, then clears the flag so that only one replay
            // happens.
            if (_waitStockCode == true)
            {
                if (StockCodeKey != null)
                {
                    _waitStockCode = false;
                    OnQuoteCodeChanged(StockCodeKey);
                }
            }
            // Set after the replay call, which is safe because that call's result is posted back
            // later through the dispatcher and by then sees the flag as true.
            _templateApplied = true;

            // GetObject comes from the base class; when it yields a QuoteCode, that code is
            // queried too, independently of StockCodeKey.
            var m = GetObject<QuoteCode>(typeof(QuoteCode));
            if (m != null)
            {
                StartQueryFundflowOrderSnapshot(new List<string>() { $"{m.ProdCode}.{m.Mic}" });
            }
        }

        /// <summary>
        /// The work is posted to the Dispatcher because StockCodeKey is a dependency property and
        /// must be read on the UI thread.
        /// </summary>
        private void QuoteAdapter_OnConnected(object sender, ServerInfo si, QUABERIX.Common.Models.SessionStatus ss)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                //如果之前第一次请求没有结果，需要重新通信
                if (StockCodeKey != null)
                {
                    StartQueryFundflowOrderSnapshot(new List<string>() { $"{StockCodeKey.ProdCode}.{StockCodeKey.Mic}" });
                }
            }));
        }

        /// <summary>
        /// Same re-query as QuoteAdapter_OnConnected, triggered by a market initializing instead of
        /// a session connecting.
        /// </summary>
        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo si, MarketInfo mi)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                //如果之前第一次请求没有结果，需要重新通信
                if (StockCodeKey != null)
                {
                    StartQueryFundflowOrderSnapshot(new List<string>() { $"{StockCodeKey.ProdCode}.{StockCodeKey.Mic}" });
                }
            }));
        }
        #endregion

        #region  Override
        /// <summary>
        /// Runs on each template application and attaches the ComponentOpened handler at that
        /// point.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ComponentOpened += Component_ComponentOpened;

            // If the control is already loaded when the template arrives, no Loaded event will
            // follow, so initialization runs immediately; otherwise it waits for Loaded.
            if (IsLoaded && !IsTemplateApplied)
            {
                OnComponentInitUI(); // 适应用户添加了后初始化数据
            }
            else
            {
                Loaded += QuaberixFundflowSnapshot_Loaded; // 正常View初始化数据
            }
        }

        private void QuaberixFundflowSnapshot_Loaded(object sender, RoutedEventArgs e)
        {
            OnComponentInitUI();
        }

        /// <summary>
        /// Runs on a thread-pool thread; the body is posted to the Dispatcher so it can read
        /// StockCodeKey and Interval.
        /// </summary>
        private void OnTimerCallbackEvent(Object StateObj)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // This check requires both ProdCode and MarketCode to be present, even though the
                // query key is built from ProdCode and Mic.
                if (StockCodeKey == null || string.IsNullOrEmpty(StockCodeKey.ProdCode) || string.IsNullOrEmpty(StockCodeKey.MarketCode))
                {
                    // With no usable code the timer is still re-armed, so polling resumes by
                    // itself once a code is set.
                    _timer2.Change(Interval, -1);
                }
                else
                {
                    StartQueryFundflowOrderSnapshot(new List<string>() { $"{StockCodeKey.ProdCode}.{StockCodeKey.Mic}" });
                    // Re-arming happens right after the query is started, not when it completes,
                    // so a slow response can overlap the next tick.
                    _timer2.Change(Interval, -1);
                }
            }));
        }

        /// <summary>
        /// Disposes the timer once; the adapter and aggregator subscriptions made in the
        /// constructor are left as they are.
        /// </summary>
        public void Dispose()
        {
            if (!_disposedValue)
            {
                _disposedValue = true;
                _timer2?.Dispose();
            }
        }

        #endregion

        #region Async
        /// <summary>
        /// Joins the codes with commas, runs the blocking HTTP query on a task, and posts the UI
        /// update to the dispatcher. The market argument is passed through to
        /// QueryFundflowOrderSnapshot.
        /// </summary>
        void StartQueryFundflowOrderSnapshot(List<string> enProdCodes, string market = "")
        {
            try
            {
                // A null or empty list returns before any task starts, so nothing on screen
                // changes.
                if (enProdCodes == null || enProdCodes.Count == 0)
                {
                    return;
                }

                // QueryFundflowOrderSnapshot catches its own exceptions and returns null, so
                // reading t.Result in the continuation does not rethrow.
                Task.Factory.StartNew(() =>
                {
                    return QueryFundflowOrderSnapshot(string.Join(",", enProdCodes), market);
                })
                               .ContinueWith(t =>
                               {
                                   // A null result comes from a failed download, a failed parse or
                                   // missing app keys, and it blanks the display without starting
                                   // the timer.
                                   if (t.Result == null)
                                   {
                                       this.Dispatcher.BeginInvoke(DispatcherPriority.Render,
                                               new Action(delegate() { ClearData(); }));
                                       return;
                                   }
                                   FundflowOrderSnapshotGrpModelData model = t.Result;
                                   // Every displayed amount is the raw long integer-divided by
                                   // 1000, which truncates toward zero: 12,345,678 shows as 12345
                                   // and -999 shows as 0.
                                   var multiple = 1000;
                                   this.Dispatcher.BeginInvoke(DispatcherPriority.Render,
                                               new Action(delegate()
                                               {
                                                   // Only the first group in
                                                   // fundflow_order_snapshot_grp is read; a null or
                                                   // empty list blanks the display and does not start
                                                   // the timer.
                                                   if (model.data?.fundflow_order_snapshot_grp == null || !model.data.fundflow_order_snapshot_grp.Any())
                                                   {
                                                       ClearData();
                                                       return;
                                                   }
                                                   // Totals across the three tiers. With
                                                   // large/medium/little inflows of
                                                   // 5,000,000/3,000,000/2,000,000, intotal is
                                                   // 10,000,000; with outflows of
                                                   // 4,000,000/3,500,000/1,500,000, outtotal is
                                                   // 9,000,000.
                                                   long intotal = (model.data.fundflow_order_snapshot_grp[0].large_grp.turnover_in
                                                   + model.data.fundflow_order_snapshot_grp[0].medium_grp.turnover_in
                                                   + model.data.fundflow_order_snapshot_grp[0].little_grp.turnover_in);
                                                   long outtotal = (model.data.fundflow_order_snapshot_grp[0].large_grp.turnover_out
                                                   + model.data.fundflow_order_snapshot_grp[0].medium_grp.turnover_out
                                                   + model.data.fundflow_order_snapshot_grp[0].little_grp.turnover_out);

                                                   // A response that exists but is all zero blanks the
                                                   // display and still starts polling, so the data can
                                                   // fill in later.
                                                   if (intotal == 0 && outtotal == 0)
                                                   {
                                                       ClearData();
                                                       if (_timer2 == null)
                                                       {
                                                           _timer2 = new Timer(new TimerCallback(OnTimerCallbackEvent));
                                                           _timer2.Change(Interval, -1);
                                                       }
                                                       return;
                                                   }

                                                   // With the totals above, netfund is 1,000,000 and
                                                   // shows as 1000, while the totals show as 10000 and
                                                   // 9000.
                                                   long netfund = intotal - outtotal;
                                                   // This check is placed after the timer branch above,
                                                   // so results that arrive before the template is
                                                   // ready are computed and then discarded here.
                                                   if (!_templateApplied)
                                                   {
                                                       return;
                                                   }
                                                   _textWXZCJ.Text = (intotal / multiple).ToString();
                                                   _textDBCJ.Text = (outtotal / multiple).ToString();
                                                   _netFund.Text = (netfund / multiple).ToString();

                                                   // Only a strictly positive net gets the up brush and
                                                   // the inflow label; zero falls into the outflow
                                                   // branch.
                                                   if (netfund > 0)
                                                   {
                                                       _netFund.Foreground = this.ValueUpBrush;
                                                       _maincaptial.Text = "主力流入";
                                                   }
                                                   else
                                                   {
                                                       _netFund.Foreground = this.ValueDownBrush;
                                                       _maincaptial.Text = "主力流出";
                                                   }

                                                   // Text mapping: large_grp fills the Cd/ExtralargeCJ
                                                   // pair, medium_grp fills the Rg/Pw pair, and
                                                   // little_grp fills the Qw/Nr pair.
                                                   _ExtralargeCJ.Text = (model.data.fundflow_order_snapshot_grp[0].large_grp.turnover_in / multiple).ToString();
                                                   _ExtralargeBCJ.Text = (model.data.fundflow_order_snapshot_grp[0].large_grp.turnover_out / multiple).ToString();

                                                   _LargeCJ.Text = (model.data.fundflow_order_snapshot_grp[0].medium_grp.turnover_in / multiple).ToString();
                                                   _LargeBCJ.Text = (model.data.fundflow_order_snapshot_grp[0].medium_grp.turnover_out / multiple).ToString();

                                                   _MediumCJ.Text = (model.data.fundflow_order_snapshot_grp[0].little_grp.turnover_in / multiple).ToString();
                                                   _MediumBCJ.Text = (model.data.fundflow_order_snapshot_grp[0].little_grp.turnover_out / multiple).ToString();
                                                   //比较所有的值大小
                                                   var superlargeValue = model.data.fundflow_order_snapshot_grp[0].large_grp.turnover_in - model.data.fundflow_order_snapshot_grp[0].large_grp.turnover_out;
                                                   var largeValue = model.data.fundflow_order_snapshot_grp[0].medium_grp.turnover_in - model.data.fundflow_order_snapshot_grp[0].medium_grp.turnover_out;
                                                   var middleValue = model.data.fundflow_order_snapshot_grp[0].little_grp.turnover_in - model.data.fundflow_order_snapshot_grp[0].little_grp.turnover_out;

                                                   // The longest bar is set by the largest absolute
                                                   // tier net. With nets of 1,000,000, -500,000 and
                                                   // 500,000, maxValue is 1,000,000.
                                                   var list = new List<long>() { Math.Abs(superlargeValue), Math.Abs(largeValue), Math.Abs(middleValue) };
                                                   var maxValue = list.Max(m => m);
                                                   // maxValue / multiple is integer division, so the
                                                   // scale is pixels per displayed unit. With the
                                                   // default FundWidth of 120 it is 110 / 1000 = 0.11.
                                                   var width = (FundWidth - 10) / (maxValue / multiple);
                                                   //三个条件判断
                                                   //超大单
                                                   if (superlargeValue > 0)
                                                   {
                                                       // A strictly positive net shows the "out"-named
                                                       // panel and text and hides the "in"-named pair; the
                                                       // text keeps the sign of the value.
                                                       _rg_superout.Visibility = Visibility.Visible;
                                                       _textblock_superout.Visibility = Visibility.Visible;
                                                       _cd_superin.Visibility = Visibility.Collapsed;
                                                       _textblock_superin.Visibility = Visibility.Collapsed;
                                                       _textblock_superout.Text = (superlargeValue / multiple).ToString();
                                                       // The bar length is the absolute displayed value
                                                       // times the scale: 1,000,000 gives 1000 * 0.11 = 110
                                                       // pixels, exactly FundWidth - 10 for the largest
                                                       // tier.
                                                       _rectangle_superout.Width = (Math.Abs(superlargeValue) / multiple * width);
                                                   }
                                                   else
                                                   {
                                                       // A zero or negative net shows the "in"-named pair.
                                                       // For -500,000 the text reads -500 and the bar is 55
                                                       // pixels long.
                                                       _rg_superout.Visibility = Visibility.Collapsed;
                                                       _textblock_superout.Visibility = Visibility.Collapsed;
                                                       _cd_superin.Visibility = Visibility.Visible;
                                                       _textblock_superin.Visibility = Visibility.Visible;
                                                       _textblock_superin.Text = (superlargeValue / multiple).ToString();
                                                       _rectangle_superin.Width = (Math.Abs(superlargeValue) / multiple * width);
                                                   }
                                                   //大单
                                                   if (largeValue > 0)
                                                   {
                                                       _re_largeout.Visibility = Visibility.Visible;
                                                       _textblock_largeout.Visibility = Visibility.Visible;
                                                       _pw_largein.Visibility = Visibility.Collapsed;
                                                       _textblock_largein.Visibility = Visibility.Collapsed;
                                                       _textblock_largeout.Text = (largeValue / multiple).ToString();
                                                       _rectangle_largeout.Width = (Math.Abs(largeValue) / multiple * width);
                                                   }
                                                   else
                                                   {
                                                       _re_largeout.Visibility = Visibility.Collapsed;
                                                       _textblock_largeout.Visibility = Visibility.Collapsed;
                                                       _pw_largein.Visibility = Visibility.Visible;
                                                       _textblock_largein.Visibility = Visibility.Visible;
                                                       _textblock_largein.Text = (largeValue / multiple).ToString();
                                                       _rectangle_largein.Width = (Math.Abs(largeValue) / multiple * width);
                                                   }
                                                   //中单
                                                   if (middleValue > 0)
                                                   {
                                                       _qw_middleout.Visibility = Visibility.Visible;
                                                       _textblock_middleout.Visibility = Visibility.Visible;
                                                       _nr_middlein.Visibility = Visibility.Collapsed;
                                                       _textblock_middlein.Visibility = Visibility.Collapsed;
                                                       _textblock_middleout.Text = (middleValue / multiple).ToString();
                                                       _rectangle_middleout.Width = (Math.Abs(middleValue) / multiple * width);
                                                   }
                                                   else
                                                   {
                                                       _qw_middleout.Visibility = Visibility.Collapsed;
                                                       _textblock_middleout.Visibility = Visibility.Collapsed;
                                                       _nr_middlein.Visibility = Visibility.Visible;
                                                       _textblock_middlein.Visibility = Visibility.Visible;
                                                       _textblock_middlein.Text = (middleValue / multiple).ToString();
                                                       _rectangle_middlein.Width = (Math.Abs(middleValue) / multiple * width);
                                                   }

                                                   //更新饼图
                                                   var outandintotaltempdata = intotal + outtotal;
                                                   // Each slice is 360 times its share of all six
                                                   // turnovers, so the six angles sum to 360. With the
                                                   // totals above, 5,000,000 / 19,000,000 * 360 is
                                                   // about 94.7 degrees.
                                                   var largeInAngle = (360d * model.data.fundflow_order_snapshot_grp[0].large_grp.turnover_in / outandintotaltempdata);
                                                   var mediumInAngle = (360d * model.data.fundflow_order_snapshot_grp[0].medium_grp.turnover_in / outandintotaltempdata);
                                                   var littleInAngle = (360d * model.data.fundflow_order_snapshot_grp[0].little_grp.turnover_in / outandintotaltempdata);
                                                   var littleOutAngle = (360d * model.data.fundflow_order_snapshot_grp[0].little_grp.turnover_out / outandintotaltempdata);
                                                   var mediumOutAngle = (360d * model.data.fundflow_order_snapshot_grp[0].medium_grp.turnover_out / outandintotaltempdata);
                                                   var largeOutAngle = (360d * model.data.fundflow_order_snapshot_grp[0].large_grp.turnover_out / outandintotaltempdata);
                                                   // Exact double comparison against the cached angles:
                                                   // an unchanged snapshot skips the chart update
                                                   // entirely.
                                                   if (this._largeInAngle != largeInAngle || this._mediumInAngle != mediumInAngle || this._littleInAngle != littleInAngle
                                                   || this._littleOutAngle != littleOutAngle || this._mediumOutAngle != mediumOutAngle || this._largeOutAngle != largeOutAngle)
                                                   {
                                                       // The angles are cached before drawing. They are
                                                       // passed as large in/out, medium in/out, little
                                                       // in/out into the superlarge, large and mediumLittle
                                                       // parameters of InitFundflowChartInfo.
                                                       this._largeInAngle = largeInAngle;
                                                       this._mediumInAngle = mediumInAngle;
                                                       this._littleInAngle = littleInAngle;
                                                       this._littleOutAngle = littleOutAngle;
                                                       this._mediumOutAngle = mediumOutAngle;
                                                       this._largeOutAngle = largeOutAngle;
                                                       //重新绘制扇形图，以此保证每个角度为大中小、小中大，方便直观观察
                                                       this.InitFundflowChartInfo(largeInAngle, largeOutAngle, mediumInAngle, mediumOutAngle, littleInAngle, littleOutAngle);
                                                   }

                                                   // The first response with data starts the polling
                                                   // chain; later ticks re-arm the timer themselves.
                                                   if (_timer2 == null)
                                                   {
                                                       _timer2 = new Timer(new TimerCallback(OnTimerCallbackEvent));
                                                       _timer2.Change(Interval, -1);
                                                   }

                                               }));//在主线程中执行的任务

                               });
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Returns the view to its placeholder state, a single grey pie slice with "-" everywhere.
        /// It is a no-op before the template is ready, because the part fields are still null.
        /// </summary>
        void ClearData()
        {
            if (!_templateApplied)
            {
                return;
            }

            // Passing all zeros makes InitFundflowChartInfo replace the series with its one-slice
            // placeholder.
            InitFundflowChartInfo(0, 0, 0, 0, 0, 0);
            _netFund.Text = "-";
            // The label is reset to the inflow text, and each tier shows its "out"-named panel at
            // zero width, matching the positive branch of the result handler.
            _maincaptial.Text = "主力流入";
            _ExtralargeCJ.Text = "-";
            _LargeCJ.Text = "-";
            _MediumCJ.Text = "-";
            _textWXZCJ.Text = "-";
            _textDBCJ.Text = "-";
            _LargeBCJ.Text = "-";
            _MediumBCJ.Text = "-";
            _ExtralargeBCJ.Text = "-";
            _textblock_superout.Text = "-";
            _rectangle_superout.Width = 0;
            _textblock_superin.Text = "-";
            _rectangle_superin.Width = 0;
            _rg_superout.Visibility = Visibility.Visible;
            _textblock_superout.Visibility = Visibility.Visible;
            _cd_superin.Visibility = Visibility.Collapsed;
            _textblock_superin.Visibility = Visibility.Collapsed;
            _textblock_largeout.Text = "-";
            _rectangle_largeout.Width = 0;
            _textblock_largein.Text = "-";
            _rectangle_largein.Width = 0;
            _re_largeout.Visibility = Visibility.Visible;
            _textblock_largeout.Visibility = Visibility.Visible;
            _pw_largein.Visibility = Visibility.Collapsed;
            _textblock_largein.Visibility = Visibility.Collapsed;
            _textblock_middleout.Text = "-";
            _rectangle_middleout.Width = 0;
            _textblock_middlein.Text = "-";
            _rectangle_middlein.Width = 0;
            _qw_middleout.Visibility = Visibility.Visible;
            _textblock_middleout.Visibility = Visibility.Visible;
            _nr_middlein.Visibility = Visibility.Collapsed;
            _textblock_middlein.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// 初始化资金流仪表盘的数据
        /// </summary>
        /// <param name="superlargeIn">超大资金流入</param>
        /// <param name="superlargeOut">超大资金流出</param>
        /// <param name="largeIn">大单资金流入</param>
        /// <param name="largeOut">大单资金流出</param>
        /// <param name="mediumLittleIn">中单资金流入</param>
        /// <param name="mediumLittleOut">中单资金流出</param>
        void InitFundflowChartInfo(double superlargeIn, double superlargeOut, double largeIn, double largeOut, double mediumLittleIn, double mediumLittleOut)
        {
            // Threshold in the units the caller passes, which are degrees: a slice shows its data
            // label only if its angle is at least 20 when the series are built.
            var prograss = 20;

            // Each label is the chart point's Participation value with a percent sign appended.
            Func<ChartPoint, string> labelPoint = chartPoint => string.Format("{0}%", chartPoint.Participation);

            // All-zero input draws one slice with value 1, filled from the application's
            // "BorderLight" resource and without labels, so the pie stays visible instead of
            // empty.
            if (superlargeIn == 0 && superlargeOut == 0 && largeIn == 0 && largeOut == 0 && mediumLittleIn == 0 && mediumLittleOut == 0)
            {
                _chart.Series = new SeriesCollection {
                    new PieSeries
                    {
                        Title = "",
                        Values = new ChartValues<ObservableValue> { new ObservableValue( 1) },
                        DataLabels=false,
                        Fill = Application.Current.TryFindResource("BorderLight") as SolidColorBrush,
                        StrokeThickness=1,
                        Stroke =this.StrokeBrush
                    }

                };
            }
            else
            {
                // When fewer than six series exist, for example after the placeholder, six series
                // are built. Going around the pie, the order is the three inflows from largest
                // tier to smallest, then the three outflows from smallest tier to largest.
                if (_chart.Series != null && _chart.Series.Count() < 6)
                {
                    _chart.Series = new SeriesCollection {
                        new PieSeries
                            {
                                Title = "",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(superlargeIn) },
                                DataLabels = superlargeIn>=prograss,
                                LabelPoint= labelPoint,
                                Fill=this.ValueLargeUpBrush,
                                StrokeThickness=1,
                                 Stroke =this.StrokeBrush
                            },
                            new PieSeries
                            {
                                Title = "",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(largeIn) },
                                DataLabels = largeIn>=prograss,
                                LabelPoint=labelPoint,
                                Fill=this.ValueMediumUpBrush,
                                StrokeThickness=1,
                                  Stroke =this.StrokeBrush
                            },
                            new PieSeries
                            {
                                Title = "",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(mediumLittleIn) },
                                DataLabels = mediumLittleIn>=prograss,
                                LabelPoint=labelPoint,
                                Fill=this.ValueLittleUpBrush,
                                StrokeThickness=1,
                                  Stroke =this.StrokeBrush
                            },
                            new PieSeries
                            {Title = "",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(mediumLittleOut) },
                                DataLabels = mediumLittleOut>=prograss,
                                LabelPoint=labelPoint,
                                Fill=this.ValueLittleDownBrush,
                                StrokeThickness=1,
                                  Stroke =this.StrokeBrush
                            },
                            new PieSeries
                            {Title = "",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(largeOut) },
                                DataLabels = largeOut>=prograss,
                                LabelPoint=labelPoint,
                                Fill=this.ValueMediumDownBrush,
                                StrokeThickness=1,
                                  Stroke =this.StrokeBrush
                            },
                            new PieSeries
                            {
                                Title = "",
                                Values = new ChartValues<ObservableValue> { new ObservableValue(superlargeOut) },
                                DataLabels = superlargeOut>=prograss,
                                LabelPoint=labelPoint,
                                Fill=this.ValueLargeDownBrush,
                                StrokeThickness=1,
                                  Stroke =this.StrokeBrush
                            }
                    };
                }
                else
                {
                    // With six or more series already present, only the values are rewritten in
                    // place, in the same order. Fills, strokes and the DataLabels threshold keep
                    // what was set when the series were built.
                    foreach (var item in _chart.Series[0].Values.Cast<ObservableValue>())
                    {
                        item.Value = superlargeIn;
                    }
                    foreach (var item in _chart.Series[1].Values.Cast<ObservableValue>())
                    {
                        item.Value = largeIn;
                    }
                    foreach (var item in _chart.Series[2].Values.Cast<ObservableValue>())
                    {
                        item.Value = mediumLittleIn;
                    }
                    foreach (var item in _chart.Series[3].Values.Cast<ObservableValue>())
                    {
                        item.Value = mediumLittleOut;
                    }
                    foreach (var item in _chart.Series[4].Values.Cast<ObservableValue>())
                    {
                        item.Value = largeOut;
                    }
                    foreach (var item in _chart.Series[5].Values.Cast<ObservableValue>())
                    {
                        item.Value = superlargeOut;
                    }
                }
            }
        }
        /// <summary>
        /// Runs on the worker task and blocks on the download. It returns null on any exception,
        /// including a missing URL config entry, which makes urlConfig null.
        /// </summary>
        FundflowOrderSnapshotGrpModelData QueryFundflowOrderSnapshot(string prodCodes, string market = "")
        {
            try
            {
                OpenApiConfig.Url urlConfig = GetUrlConfig(Def.UrlSettings.AppKeyUrlName);
                // Blank appKey or appSecret skips the request; in the code shown, neither value is
                // sent with it.
                if (string.IsNullOrWhiteSpace(urlConfig.appKey) || string.IsNullOrWhiteSpace(urlConfig.appSecret))
                    return null;

                // The code list is appended as the en_prod_code query value after
                // HttpUrl.FundflowOrderSnapshot, and the body is read as UTF-8.
                var responseStream = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(HttpUrl.FundflowOrderSnapshot + "en_prod_code=" + prodCodes);

                // Json.NET returns null for an empty body, and the caller treats that the same way
                // as a failed request.
                var result = JsonConvert.DeserializeObject<FundflowOrderSnapshotGrpModelData>(responseStream);
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the configured URL entry whose id matches, or null when none does.
        /// </summary>
        private static OpenApiConfig.Url GetUrlConfig(string id)
        {
            OpenApiConfig.Url url = null;
            // Exists and then Single scan the list twice; if two entries share the id, Single
            // throws, and the caller's catch turns that into a null result.
            if (QuaberixContext.OpenApiConfigInfo.Urls.Exists(s => s.id == id))
                url = QuaberixContext.OpenApiConfigInfo.Urls.Single(s => s.id == id);
            return url;
        }
        #endregion

        /// <summary>
        /// Splits the current width into two halves after a 50-pixel margin. For an ActualWidth of
        /// 500, NetFundWidth is 225 and FundWidth is 207, so the longest bar is 197 pixels.
        /// </summary>
        private void Component_ComponentOpened(object sender, RoutedEventArgs e)
        {
            var with = this.ActualWidth;
            this.FundWidth = (with - 40 - 10) / 2 - 18;
            this.NetFundWidth = (with - 40 - 10) / 2;
        }

        /// <summary>
        /// 消息接收
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="message"></param>
        public override void Receive<T>(T message)
        {
            // Messages that are not a QuoteCode are ignored.
            if (!(message is QuoteCode m))
                return;
            // Setting the dependency property goes through OnStockCodeKeyPropertyChanged, which
            // starts the query for the new code.
            StockCodeKey = m;
        }

        #region 订阅主题切换事件
        /// <summary>
        /// handle message for theme.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // Entry point for theme messages delivered through the aggregator subscription made in
            // the constructor.
            OnThemeChanged();
        }

        /// <summary>
        /// Swaps in the light-theme title and splitter brushes, then re-queries so the values are
        /// redrawn after the theme change.
        /// </summary>
        void OnThemeChanged()
        {
            SolidColorBrush brush = Application.Current.TryFindResource(ResourceToken.LightTitleBg) as SolidColorBrush;
            SolidColorBrush spliter = Application.Current.TryFindResource(ResourceToken.LightSplitterLine) as SolidColorBrush;
            // Both resources must resolve; if either is missing, the current brushes are kept
            // unchanged.
            if (spliter != null && brush != null)
            {
                this.TitleBackgroundBrush = brush;
                this.SpliterBrush = spliter;
            }
            // This uses the base class's GetObject code rather than StockCodeKey, the same source
            // OnComponentInitUI queries after binding the parts.
            var m = GetObject<QuoteCode>(typeof(QuoteCode));
            if (m != null)
            {
                StartQueryFundflowOrderSnapshot(new List<string>() { $"{m.ProdCode}.{m.Mic}" });
            }
        }
        #endregion
    }
}
