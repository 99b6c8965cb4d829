/*
 * Shows a live, scrolling list of trades for one quoted instrument, in one of two modes chosen by
 * DisplayTranscation. The first mode lists level-2 transactions fetched with GetL2Transcation and
 * extended by OnL2TranscationPublish pushes. The second lists tick history from GetTick or
 * GetGroupTick, extended by rows built in StockDataRecieved from the change between successive
 * snapshots. SetStockCodeKey and SetGroupStockCodeKey swap subscriptions and request index 0.
 * Replies reach the Dispatcher, then merge into or replace _tranHisList, whose length
 * TranHisListInsert caps. Reaching the list's oldest end requests the next page.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Dock.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Adapter.Quote;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The template must hold a ListBox named PART_ItemsControl. ApplyTemplateControls searches the
    /// visual tree for a ListBox of that name. If none is found, it returns before binding rows or
    /// hooking any adapter event and leaves isDataLoaded false, so a later call tries again.
    /// </summary>
    [TemplatePart(Name = "PART_ItemsControl", Type = typeof(ItemsControl))]
    public class QuaberixQuoteSimpleTick : ComponentBase, IHandle<ThemeChangedMessage>
    {
        private ListBox listBox;
        //上一次加载记录的股票代码
        private string LastTranHisStockCode;
        /// <summary>
        /// These hold the instrument of the last reply that replaced the whole list. When a reply's
        /// code equals them, the reply is treated as an older page of the same instrument and
        /// merged at the oldest end; any other reply replaces the rows. BindTickList stores the
        /// full hqTypeCode here, while GetL2Transcation stores the marketCode.
        /// </summary>
        private string LastTranHisMarketCode;
        private static QUABERIX.Core.Common.WorkQueue _workQueue = new QUABERIX.Core.Common.WorkQueue();
        /// <summary>
        /// Renewed by each ClearAndGetTransaction. Cancelling the previous source stops a task that
        /// has not started yet. It also makes a reply already on its way to the Dispatcher return
        /// without touching the rows, so only the newest L2 request writes the list.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        //逐笔更新使用，前收盘
        private decimal? _changeBasePrice = null;


        #region properties
        /// <summary>
        /// When true, BindTickList and StockDataRecieved divide tick amounts by 100 and show them
        /// with no decimals, taking precedence over IsAmountForRounding. L2 rows built in
        /// GetL2Transcation and GetVMByTranscationInfo ignore it.
        /// </summary>
        public static DependencyProperty SharesToHandProperty = DependencyProperty.Register(
           "SharesToHand", typeof(Boolean), typeof(QuaberixQuoteSimpleTick), new PropertyMetadata(false));

        /// <summary>
        /// 详情属性名称颜色
        /// </summary>
        public static readonly DependencyProperty KeyBrushProperty = DependencyProperty.Register(
        "KeyBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteSimpleTick), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(140, 164, 182))));

        /// <summary>
        /// 详情属性值
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register(
            "ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteSimpleTick), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));

        /// <summary>
        /// 详情属性值上涨
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register(
            "ValueUpBrush", typeof(Brush), typeof(QuaberixQuoteSimpleTick), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));

        /// <summary>
        /// 详情属性值下跌
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register(
            "ValueDownBrush", typeof(Brush), typeof(QuaberixQuoteSimpleTick), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 值增加
        /// </summary>
        public static readonly DependencyProperty ValChgUpStartBrushProperty = DependencyProperty.Register(
            "ValChgUpStartBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteSimpleTick), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        /// <summary>
        /// 值增加
        /// </summary>
        public static readonly DependencyProperty ValChgUpEndBrushProperty = DependencyProperty.Register(
            "ValChgUpEndBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteSimpleTick), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        /// <summary>
        /// 值降低
        /// </summary>
        public static readonly DependencyProperty ValChgDownStartBrushProperty = DependencyProperty.Register(
            "ValChgDownStartBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteSimpleTick), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        /// <summary>
        /// 值降低
        /// </summary>
        public static readonly DependencyProperty ValChgDownEndBrushProperty = DependencyProperty.Register(
            "ValChgDownEndBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteSimpleTick), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));

        public bool SharesToHand
        {
            get => (bool)GetValue(SharesToHandProperty); set => SetValue(SharesToHandProperty, value);
        }

        /// <summary>
        /// This brush is given to a row's time label when the row is built. Rows hold the brush
        /// object they received, so a new value reaches only rows created later, or all rows once
        /// MsgHandle reloads them.
        /// </summary>
        [Description("股票详情属性名称颜色")]
        public SolidColorBrush KeyBrush
        {
            get => (SolidColorBrush)GetValue(KeyBrushProperty); set => SetValue(KeyBrushProperty, value);
        }

        /// <summary>
        /// GetBrush returns this brush when a price equals its base, for example for an L2 row when
        /// no base price is known.
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get => (SolidColorBrush)GetValue(ValueNormalBrushProperty); set => SetValue(ValueNormalBrushProperty, value);
        }

        /// <summary>
        /// Used for prices above their base and, together with ValueDownBrush, for a trade's amount
        /// colour. Rows whose direction is DealDirection.Sell, or whose SetFlag result is 0, take
        /// ValueDownBrush; all others take this one.
        /// </summary>
        [Description("股票详情属性值上涨颜色")]
        public Brush ValueUpBrush
        {
            get => (Brush)GetValue(ValueUpBrushProperty); set => SetValue(ValueUpBrushProperty, value);
        }

        [Description("股票详情属性值下跌颜色")]
        public Brush ValueDownBrush
        {
            get => (Brush)GetValue(ValueDownBrushProperty); set => SetValue(ValueDownBrushProperty, value);
        }

        /// <summary>
        /// The four ValChg colours are read once, in ApplyTemplateControls, to build upBrush and
        /// downBrush. That method stops early once isDataLoaded is set, so changing them afterwards
        /// has no visible effect. Each must be non-null when the template is applied, since its
        /// Color is read directly.
        /// </summary>
        [Description("值增加开始渐变色")]
        public SolidColorBrush ValChgUpStartBrush
        {
            get => (SolidColorBrush)GetValue(ValChgUpStartBrushProperty); set => SetValue(ValChgUpStartBrushProperty, value);
        }

        [Description("值增加结束渐变色")]
        public SolidColorBrush ValChgUpEndBrush
        {
            get => (SolidColorBrush)GetValue(ValChgUpEndBrushProperty); set => SetValue(ValChgUpEndBrushProperty, value);
        }

        [Description("值降低开始渐变色")]
        public SolidColorBrush ValChgDownStartBrush
        {
            get => (SolidColorBrush)GetValue(ValChgDownStartBrushProperty); set => SetValue(ValChgDownStartBrushProperty, value);
        }

        [Description("值降低结束渐变色")]
        public SolidColorBrush ValChgDownEndBrush
        {
            get => (SolidColorBrush)GetValue(ValChgDownEndBrushProperty); set => SetValue(ValChgDownEndBrushProperty, value);
        }

        /// <summary>
        /// True, the default, formats amounts with F0, that is, with no decimal places; false uses
        /// the value's plain ToString. In the tick paths SharesToHand is checked first and
        /// overrides this.
        /// </summary>
        public bool IsAmountForRounding
        {
            get => (bool)GetValue(IsAmountForRoundingProperty); set => SetValue(IsAmountForRoundingProperty, value);
        }
        public static readonly DependencyProperty IsAmountForRoundingProperty = DependencyProperty.Register(
           "IsAmountForRounding", typeof(bool), typeof(QuaberixQuoteSimpleTick), new PropertyMetadata(true));

        /// <summary>
        /// 订阅的股票代码
        /// </summary>
        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            // Setting a new value runs SetStockCodeKey through
            // StockCodeKeyPropertyChangedCallback. WPF calls that callback only when the value
            // actually changes, so assigning an equal value reloads nothing. Reload gets around
            // this by calling SetStockCodeKey with null and then with the code.
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// StockCode, MarketCode and mic describe the instrument currently shown; empty strings
        /// mean none. Adapter pushes are matched on ProdCode plus mic, while the same-code test in
        /// SetStockCodeKey compares ProdCode plus MarketCode.
        /// </summary>
        private string StockCode { get; set; }
        private string MarketCode { get; set; }
        private string mic { get; set; }
        /// <summary>
        /// 股票信息
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register("StockCodeKey",
            typeof(QuoteCode), typeof(QuaberixQuoteSimpleTick),
            new PropertyMetadata(null, new PropertyChangedCallback(StockCodeKeyPropertyChangedCallback)));

        /// <summary>
        /// 排序
        /// </summary>
        [Description("排序")]
        public SortOrder SortOrder
        {
            // Asc keeps the oldest row at index 0, appends new trades at the end and holds the
            // view at the bottom. Desc puts the newest row at index 0 and holds the view at the
            // top. There is no change callback, so existing rows are not reordered; the value
            // steers insertion, scrolling and which end counts as oldest for paging.
            get { return (SortOrder)GetValue(SortOrderProperty); }
            set { SetValue(SortOrderProperty, value); }
        }
        /// <summary>
        /// 排序
        /// </summary>
        public static readonly DependencyProperty SortOrderProperty =
            DependencyProperty.Register("SortOrder",
            typeof(SortOrder), typeof(QuaberixQuoteSimpleTick),
            new PropertyMetadata(SortOrder.Asc));

        /// <summary>
        /// Setting a new list runs SetGroupStockCodeKey. That method resolves the codes through the
        /// adapter's group snapshot cache into a single product and shows that product's group
        /// ticks.
        /// </summary>
        public List<QuoteCode> GroupStockCodeKey
        {
            get { return (List<QuoteCode>)GetValue(GroupStockCodeKeyProperty); }
            set { SetValue(GroupStockCodeKeyProperty, value); }
        }
        public static readonly DependencyProperty GroupStockCodeKeyProperty =
            DependencyProperty.Register("GroupStockCodeKey",
            typeof(List<QuoteCode>), typeof(QuaberixQuoteSimpleTick),
            new PropertyMetadata(null, new PropertyChangedCallback(GroupStockCodeKeyPropertyChangedCallback)));

        private static void GroupStockCodeKeyPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is QuaberixQuoteSimpleTick tick)
            {
                tick.SetGroupStockCodeKey(e.NewValue as List<QuoteCode>);
            }
        }
        /// <summary>
        /// The group list last subscribed. SetGroupStockCodeKey passes it to UnSubscribeGroupQuote
        /// as the set being replaced.
        /// </summary>
        private List<QuoteCode> _groupStockCodeKey = new List<QuoteCode>();
        /// <summary>
        /// True while the shown product came from SetGroupStockCodeKey. It routes paging to
        /// ClearAndGetGroupTick instead of ClearAndGetTick and stops the Loaded handler from
        /// calling Reload. SetStockCodeKey sets it back to false.
        /// </summary>
        private bool _isGroupStockCodeKey = false;

        private const int DefaultOffset = 50;

        /// <summary>
        /// Gradient backgrounds built from the ValChg colours, running horizontally from the centre
        /// (0.5, 0.5) to the right edge (1.0, 0.5). SetRemindBackground assigns one of them to a
        /// newly pushed row. Both stay null until ApplyTemplateControls runs.
        /// </summary>
        LinearGradientBrush upBrush;
        LinearGradientBrush downBrush;
        #endregion


        //逐笔成交，成交记录列表
        ObservableCollection<QuaberixQuoteTickVM> _tranHisList = new ObservableCollection<QuaberixQuoteTickVM>();
        //成交队列，收到推送时先保存，再通知主表数据加载后取出
        ConcurrentQueue<TranscationSnap> _transcationQueue = new ConcurrentQueue<TranscationSnap>();

        /// <summary>
        /// Selects L2 transaction mode. SetStockCodeKey, the scroll handler and the L2 push handler
        /// each read it when they run. Switching it does not move the current subscription until
        /// SetStockCodeKey runs again, and while it is false OnL2TranscationPublish ignores every
        /// push.
        /// </summary>
        public static readonly DependencyProperty DisplayTranscationProperty = DependencyProperty.Register(
            "DisplayTranscation", typeof(bool), typeof(QuaberixQuoteSimpleTick), new PropertyMetadata(false));
        public bool DisplayTranscation { get => (bool)GetValue(DisplayTranscationProperty); set => SetValue(DisplayTranscationProperty, value); }

        /// <summary>
        /// Chooses the time label that GetTime produces for tick rows. When true, the label is
        /// HH:mm:ss, shortened to :ss when hour and minute match the neighbouring time. When false,
        /// the label is HH:mm only. L2 rows are not affected.
        /// </summary>
        public static readonly DependencyProperty DisplayTimeSharingTurnoverProperty = DependencyProperty.Register(
            "DisplayTimeSharingTurnover", typeof(bool), typeof(QuaberixQuoteSimpleTick), new PropertyMetadata(false));
        public bool DisplayTimeSharingTurnover { get => (bool)GetValue(DisplayTimeSharingTurnoverProperty); set => SetValue(DisplayTimeSharingTurnoverProperty, value); }
       
        /// <summary>
        /// 成交价格小数位
        /// </summary>
        string _transcationPricePrecision = "F2";

        /// <summary>
        /// The configured upper bound on the row count. The change callback copies it into
        /// _ThresholdCount, and every code change copies it again, undoing any growth from earlier
        /// paging.
        /// </summary>
        public static readonly DependencyProperty ThresholdCountProperty = DependencyProperty.Register(
            "ThresholdCount", typeof(int), typeof(QuaberixQuoteSimpleTick), new PropertyMetadata(250, new PropertyChangedCallback(ThresholdCallBack)));
        public int ThresholdCount { get => (int)GetValue(ThresholdCountProperty); set => SetValue(ThresholdCountProperty, value); }

        private static void ThresholdCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is QuaberixQuoteSimpleTick tick)
            {
                tick._ThresholdCount = tick.ThresholdCount;
            }
        }

        /// <summary>
        /// The working row cap read by TranHisListInsert. SetTranHisListThresholdCount may raise it
        /// while older pages are merged, so that paging back is not undone by eviction.
        /// </summary>
        int _ThresholdCount = 250;

        /// <summary>
        /// Set on each code change so that the first SetTranHisListThresholdCount call afterwards
        /// leaves the cap at ThresholdCount; that call clears it again.
        /// </summary>
        bool hasReset = false;
        /// <summary>
        /// The ScrollViewer inside the ListBox template. Its ScrollChanged event drives paging, so
        /// each load detaches the handler while it rewrites rows and scrolls, then reattaches it.
        /// Without this, the programmatic scroll to an end could start another page request at
        /// once.
        /// </summary>
        private System.Windows.Controls.ScrollViewer _scorllView;

        /// <summary>
        /// Set at the end of ApplyTemplateControls. It makes that method do its wiring only once,
        /// and it tells the second Loaded handler that the adapter events were hooked and may be
        /// hooked again.
        /// </summary>
        bool isDataLoaded = false;
        /// <summary>
        /// Limits the GetObject lookup to the first Loaded event.
        /// </summary>
        bool _isInit = false;
        /// <summary>
        /// False until the first SizeChanged that finds a ScrollViewer; that first event always
        /// snaps the view to the newest end.
        /// </summary>
        bool _hasScrollInit = false;

        /// <summary>
        /// Points DefaultStyleKey at this type so the control picks up its own default style, which
        /// supplies the template containing PART_ItemsControl.
        /// </summary>
        static QuaberixQuoteSimpleTick()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSimpleTick), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSimpleTick)));
        }

        public QuaberixQuoteSimpleTick()
        {
            // In the designer nothing is hooked or subscribed, so the control stays an empty
            // shell.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            // On the first Loaded only, a QuoteCode obtained through GetObject is applied as the
            // starting code. When none is found, the control waits for StockCodeKey,
            // GroupStockCodeKey or a message.
            Loaded += (s, e) =>
            {
                if (_isInit)
                    return;
                _isInit = true;
                var code = this.GetObject<QuoteCode>(typeof(QuoteCode));
                if (code == null)
                    return;
                SetStockCodeKey(code);
            };
            // Registers with the event aggregator. MsgHandle, the IHandle<ThemeChangedMessage>
            // member, then reloads the rows.
            UcfContext.EventAggregator.Subscribe(this, null);
            ComponentContentInitialized += QuaberixQuoteSimpleTick_ComponentContentInitialized;
            SizeChanged += QuaberixQuoteSimpleTick_SizeChanged;
            // Acts on each Loaded once ApplyTemplateControls has finished. Unhooking first keeps a
            // handler from being attached twice when the template wiring already added it. Reload
            // then refetches a single code after the control has been off the tree. Group mode is
            // skipped because Reload goes through SetStockCodeKey, which would switch the control
            // back to single-code mode.
            Loaded += (s, e) =>
            {
                if (!isDataLoaded)
                    return;
                UnhookAdapterEvents();
                QuaberixContext.QuoteAdapter.OnPublished += StockDataRecieved;
                QuaberixContext.QuoteAdapter.OnL2TranscationPublish += QuoteAdapter_OnL2TranscationPublish;
                QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
                QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
                // Pushes missed while unloaded are fetched again.
                if (StockCodeKey != null && !_isGroupStockCodeKey)
                    Reload();
            };
            // Only the adapter events are detached. Subscriptions made through QuoteUtil and
            // L2TranscationSubscribe remain until the code changes.
            Unloaded += (s, e) => UnhookAdapterEvents();
        }

        /// <summary>
        /// Detaches the four adapter handlers; it is called before they are hooked again and on
        /// Unloaded.
        /// </summary>
        private void UnhookAdapterEvents()
        {
            QuaberixContext.QuoteAdapter.OnPublished -= StockDataRecieved;
            QuaberixContext.QuoteAdapter.OnL2TranscationPublish -= QuoteAdapter_OnL2TranscationPublish;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
        }

        /// <summary>
        /// Keeps the view at the newest end across resizes. In Desc the newest row is at the top,
        /// so the first resize, or any resize while already at offset 0, scrolls to the top. In Asc
        /// the same applies to the bottom, tested as VerticalOffset equal to ScrollableHeight.
        /// Otherwise the current offset is applied again.
        /// </summary>
        private void QuaberixQuoteSimpleTick_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_scorllView == null)
                return;
            if (SortOrder == SortOrder.Desc)
            {
                if (!_hasScrollInit || _scorllView.VerticalOffset == 0)
                    _scorllView.ScrollToTop();
                else
                    _scorllView.ScrollToVerticalOffset(_scorllView.VerticalOffset);
            }
            else
            {
                if (!_hasScrollInit || _scorllView.VerticalOffset == _scorllView.ScrollableHeight)
                    _scorllView.ScrollToBottom();
                else
                    _scorllView.ScrollToVerticalOffset(_scorllView.VerticalOffset);
            }
            _hasScrollInit = true;
        }

        private void QuaberixQuoteSimpleTick_ComponentContentInitialized(object sender, RoutedEventArgs e)
        {
            // ApplyTemplateControls guards itself with isDataLoaded, so reaching it from here,
            // from OnApplyTemplate and from Loaded still wires the control only once.
            ApplyTemplateControls();
        }

        /// <summary>
        /// Becomes true once ApplyTemplateControls has bound the ListBox and hooked the adapter.
        /// While it is false, SetStockCodeKey and SetGroupStockCodeKey set OnApplyTempalteSub so
        /// that the wiring step applies StockCodeKey again.
        /// </summary>
        public bool IsTemplateApplied { get; private set; } = false;
        /// <summary>
        ///     When overridden in a derived class, is invoked whenever application code or internal
        ///     processes (such as a rebuilding layout pass) call
        ///     <see
        ///         cref="M:System.Windows.Controls.Control.ApplyTemplate" />
        ///     . In simplest terms, this means the method is called just before a UI element
        ///     displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Wires the control at once when it is already loaded; otherwise the wiring waits for
            // Loaded. Each template application that takes the else branch adds one more Loaded
            // handler, and the isDataLoaded guard turns the extra calls into no-ops.
            if (IsLoaded && !IsTemplateApplied)
            {
                ApplyTemplateControls();

            }
            else
            {
                Loaded += (s, e) =>
                {
                    ApplyTemplateControls();
                };
            }

        }
        bool OnApplyTempalteSub = false;

        /// <summary>
        /// Performs the one-time wiring. It builds the gradient brushes, binds _tranHisList to the
        /// ListBox, hooks ScrollChanged on its ScrollViewer, scrolls to the newest row, subscribes
        /// to the adapter and replays a code that was set too early. A missing ListBox ends it
        /// before isDataLoaded is set, so the next trigger retries.
        /// </summary>
        private void ApplyTemplateControls()
        {
            if (isDataLoaded)
            {
                return;
            }


            upBrush = new LinearGradientBrush(ValChgUpStartBrush.Color, ValChgUpEndBrush.Color, new Point(0.5, 0.5), new Point(1.0, 0.5));
            downBrush = new LinearGradientBrush(ValChgDownStartBrush.Color, ValChgDownEndBrush.Color, new Point(0.5, 0.5), new Point(1.0, 0.5));
            listBox = VisualTreeOper.FindFirstVisualChild<ListBox>(this, "PART_ItemsControl");
            if (listBox == null)
                return;
            listBox.ItemsSource = _tranHisList;

            // The ScrollViewer is taken from the realised template. If none is found, paging and
            // the SizeChanged pinning do nothing, and GetL2Transcation drops its replies because
            // it needs the viewer.
            _scorllView = listBox.FindVisualChildren<ScrollViewer>().FirstOrDefault();

            if (_scorllView != null)
            {
                _scorllView.ScrollChanged += ScorllView_ScrollChanged;
                // Marking boundary feedback as handled stops WPF from moving the window when a
                // touch pan reaches the end of the list.
                _scorllView.ManipulationBoundaryFeedback += (sender, arg) =>
                {
                    arg.Handled = true;
                };
            }
            // Rows loaded before the template was ready are brought into view at their newest end:
            // the last row in Asc, the first in Desc.
            if (_tranHisList.Count() > 0)
            {
                if (SortOrder == SortOrder.Asc)
                {
                    listBox.ScrollIntoView(_tranHisList[_tranHisList.Count - 1]);
                }
                else
                {
                    listBox.ScrollIntoView(_tranHisList[0]);
                }
            }

            // Adapter events are hooked only after the list is bound. Unloaded removes them and
            // the second Loaded handler restores them.
            QuaberixContext.QuoteAdapter.OnPublished += StockDataRecieved;
            QuaberixContext.QuoteAdapter.OnL2TranscationPublish += QuoteAdapter_OnL2TranscationPublish;
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;

            IsTemplateApplied = true;

            // Replays the code recorded while the template was missing. SetStockCodeKey returns
            // without work when that code is already the current one.
            if (this.OnApplyTempalteSub)
            {
                if (StockCodeKey != null)
                {
                    this.OnApplyTempalteSub = false;
                    SetStockCodeKey(StockCodeKey);

                }
            }
            isDataLoaded = true;

        }

        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            // The check and Reload run on the Dispatcher. Only a market whose Mic equals the shown
            // mic causes the subscription to be renewed and the rows refetched.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (marketInfo.Mic == mic)
                {
                    Reload();
                }
            }));
        }

        private void QuoteAdapter_OnConnected(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            // After a connection the rows are cleared and StockCode, MarketCode and LastStockData
            // are emptied. This makes the same-code checks in SetStockCodeKey fail, so the current
            // StockCodeKey is subscribed and fetched from index 0 again. Nothing happens when no
            // code is set.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (StockCodeKey != null)
                {
                    if (_tranHisList != null)
                        _tranHisList.Clear();
                    StockCode = string.Empty;
                    MarketCode = string.Empty;
                    LastStockData = null;
                    SetStockCodeKey(StockCodeKey);
                }
            }));
        }

        private void ScorllView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var scrollViewer = sender as ScrollViewer;
            // Fires for user scrolls and for extent changes alike. The oldest end is the bottom in
            // Desc and the top in Asc. A list shorter than the view has offset 0 and
            // ScrollableHeight 0, so in either order any such event counts as reaching it. The
            // current row count is the next start index: after a first tick page of 50 rows, the
            // request starts at 50.
            if (scrollViewer == null)
                return;

            //滚动到最早一端时加载更多
            var reachedOldest = SortOrder == SortOrder.Desc
                ? scrollViewer.ScrollableHeight == scrollViewer.VerticalOffset
                : scrollViewer.VerticalOffset == 0;
            if (!reachedOldest)
                return;

            if (DisplayTranscation)
                ClearAndGetTransaction(_tranHisList.Count);
            else if (_isGroupStockCodeKey)
                ClearAndGetGroupTick(_tranHisList.Count);
            else
                ClearAndGetTick(_tranHisList.Count);
        }


        /// <summary>
        /// 上一条行情数据
        /// </summary>
        public QuoteSnapshot LastStockData { get; set; }

        public int StartTime { set; get; }


        /// <summary>
        /// Applies a group code. An empty or null list unsubscribes the group and clears the rows.
        /// Otherwise any single-code subscription is dropped and the group is resolved to one
        /// product through GetGroupSnapshotByCache. When that product differs from the shown one,
        /// the old group is unsubscribed, the new one subscribed and page 0 requested with
        /// GetGroupTick.
        /// </summary>
        private void SetGroupStockCodeKey(List<QuoteCode> groupStockCodes)
        {
            if (!IsTemplateApplied)
            {
                OnApplyTempalteSub = true;
            }
            if (groupStockCodes == null || groupStockCodes.Count() == 0)
            {
                QuoteUtil.UnSubscribeGroupQuote(this, _groupStockCodeKey, groupStockCodes);

                StockCode = string.Empty;
                MarketCode = string.Empty;
                mic = string.Empty;
                _tranHisList.Clear();
                return;
            }
            else
            {
                // Leaving single-code mode: the plain quote subscription for the old code is
                // cancelled and the rows are cleared before the group is resolved.
                if (!_isGroupStockCodeKey && !string.IsNullOrWhiteSpace(StockCode) && !string.IsNullOrWhiteSpace(MarketCode))
                {
                    QuoteUtil.UnSubscribeQuote(this, StockCode, MarketCode);
                    StockCode = string.Empty;
                    MarketCode = string.Empty;
                    mic = string.Empty;
                    _tranHisList.Clear();
                }
            }

            // When the cache has no snapshot for the group, the method returns here. The control
            // keeps whatever mode and code it had, and this class makes no retry.
            var q = QuaberixContext.QuoteAdapter.GetGroupSnapshotByCache(groupStockCodes);
            if (q == null)
                return;

            // The resolved product is already shown, so neither the subscription nor the rows
            // change.
            if (q.ProdCode == StockCode && q.MarketCode == MarketCode)
                return;
            _isGroupStockCodeKey = true;
            if (q.ProdCode != StockCode || q.MarketCode != MarketCode)
            { QuoteUtil.UnSubscribeGroupQuote(this, _groupStockCodeKey, groupStockCodes); }
            // StockDataRecieved returns immediately while isChangingKey is true. LastStockData is
            // dropped so that the first snapshot of the new product only seeds it instead of being
            // compared with the old product.
            isChangingKey = true;
            LastStockData = null;
            StockCode = q.ProdCode;
            MarketCode = q.MarketCode;
            mic = q.Mic;

            _groupStockCodeKey = groupStockCodes;

            // The subscription list holds only the resolved product; the whole group goes in as
            // the separate argument.
            var list = new List<QuoteCode>();
            list.Add(new QuoteCode() { ProdCode = StockCode, MarketCode = MarketCode });
            isChangingKey = false;
            QuoteUtil.SubscribeGroupQuote(this, list, groupStockCodes);
            // The cap returns to ThresholdCount, and hasReset keeps the first page from growing it
            // again.
            _ThresholdCount = ThresholdCount;
            hasReset = true;
            ClearAndGetGroupTick(0);
        }

       

        private void ClearAndGetGroupTick(int startIndex)
        {
            // With no code there is nothing to ask for, so the list is simply emptied. Otherwise
            // 51 records are requested from startIndex. When all 51 come back, BindTickList shows
            // 50 and uses the last one only as the time neighbour of the 50th row.
            if (string.IsNullOrEmpty(StockCode))
            {
                _tranHisList.Clear();
                return;
            }
            GetGroupTick(StockCode, MarketCode, startIndex, 51);
        }
        private void GetGroupTick(string prodCode, string hqTypeCode, int startInde, int count)
        {
            // The adapter's callback hands the reply to the Dispatcher together with the request's
            // own code and start index. BindTickList compares that code with the current one and
            // drops replies for a code no longer shown.
            QuaberixContext.QuoteAdapter.GetGroupTick(prodCode, hqTypeCode, 0, startInde,  SearchDirection.Forward, count, (code, type, tickList) =>
            {
                Dispatcher.BeginInvoke(new Action(() => BindTickList(prodCode, hqTypeCode, startInde, count, tickList)));
            });
        }

        public override void Receive<T>(T message)
        {
            // Only QuoteCode messages are acted on. Assigning StockCodeKey goes through the
            // property callback, so a message equal to the current value changes nothing.
            var code = message as QuoteCode;
            if (code == null)
                return;

            StockCodeKey = code;
        }

        #region property callback
        private static void StockCodeKeyPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is QuaberixQuoteSimpleTick tick)
            {
                tick.SetStockCodeKey(e.NewValue as QuoteCode);
            }
        }

        #endregion

        /// <summary>
        /// Applies a single code and always leaves group mode. In L2 mode it moves the L2
        /// subscription and requests 100 transactions from index 0. Otherwise it moves the quote
        /// subscription, resets the row cap and requests 51 ticks from index 0. A null value
        /// unsubscribes and clears. A value whose ProdCode and MarketCode equal the current ones is
        /// ignored.
        /// </summary>
        public void SetStockCodeKey(QuoteCode value)
        {
            if (!IsTemplateApplied)
            {
                OnApplyTempalteSub = true;
            }
            _isGroupStockCodeKey = false;
            if (DisplayTranscation)
            {
                if (value == null)
                {
                    UnSubscribeL2Transcation(StockCode, MarketCode);
                    StockCode = string.Empty;
                    MarketCode = string.Empty;
                    mic = string.Empty;
                    _tranHisList.Clear();
                    return;
                }

                if (value.ProdCode == StockCode && value.MarketCode == MarketCode)
                {
                    return;
                }
                //切换股票
                if (value.Mic != mic || value.ProdCode != StockCode)
                {
                    // The old L2 subscription is cancelled only when a code was shown before.
                    if (!string.IsNullOrWhiteSpace(StockCode) && !string.IsNullOrWhiteSpace(MarketCode))
                    {
                        UnSubscribeL2Transcation(StockCode, MarketCode);
                    }
                }
                // isChangingKey holds StockDataRecieved off while the three code fields change
                // together.
                isChangingKey = true;
                StockCode = value.ProdCode;
                MarketCode = value.MarketCode;
                mic = value.Mic;
                TranscationSnap c;
                // Any queued L2 entries belong to the previous code and are discarded before the
                // new load.
                while (_transcationQueue.TryDequeue(out c))
                { }
                isChangingKey = false;
                // The subscription is made before the first page is requested. GetL2Transcation
                // empties the queue only after that page is shown.
                SubscribeL2Transcation(StockCode, MarketCode);
                ClearAndGetTransaction(0);
            }
            else
            {
                if (value == null)
                {
                    // Passing null cancels the quote subscription of whatever is shown and forgets
                    // LastStockData, so the next code starts from a fresh snapshot.
                    QuoteUtil.UnSubscribeQuote(this, StockCode, MarketCode);
                    StockCode = string.Empty;
                    MarketCode = string.Empty;
                    mic = string.Empty;
                    _tranHisList.Clear();
                    LastStockData = null;
                    return;
                }

                if (value.ProdCode == StockCode && value.MarketCode == MarketCode)
                {
                    return;
                }
                //切换股票
                if (LastStockData != null)
                {
                    // Reached only when a snapshot of the old code has been stored; if none has
                    // arrived yet, the old quote subscription is not cancelled here. A stored
                    // snapshot that already matches the new ProdCode and Mic ends the call.
                    if (LastStockData.ProdCode == value.ProdCode && LastStockData.Mic == value.Mic)
                        return;
                    QuoteUtil.UnSubscribeQuote(this, StockCode, MarketCode);
                }

                isChangingKey = true;
                LastStockData = null;
                StockCode = value.ProdCode;
                MarketCode = value.MarketCode;
                mic = value.Mic;
                isChangingKey = false;
                // Subscribes, resets the cap and requests page 0. hasReset makes the first reply
                // leave the cap at ThresholdCount.
                QuoteUtil.SubscribeQuote(this, StockCode, MarketCode);
                _ThresholdCount = ThresholdCount;
                hasReset = true;

                ClearAndGetTick(0);
            }
        }

        private void ClearAndGetTransaction(int startIndex)
        {
            // Cancels any L2 request still in flight and starts a new one for 100 transactions
            // from startIndex. The list itself is cleared or replaced only when the reply arrives.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();

            GetL2Transcation(StockCode, MarketCode, startIndex, 100);
        }

        private void GetL2Transcation(string prodCode, string marketCode, int startPos, int dataCount)
        {
            // Runs the cache read and the L2 query on a thread-pool task, then builds and merges
            // rows on the Dispatcher. Rows are grouped by second, newest second first. Within a
            // second one record gets the HH:mm:ss label and the rest get running numbers. A reply
            // for the instrument already shown is merged as an older page at the oldest end; any
            // other reply replaces the rows. Queued pushes are then appended and paging is
            // re-enabled.
            var token = _cancellationTokenSource.Token;
            Task.Factory.StartNew(() =>
            {
                var snap = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketCode);
                // _changeBasePrice, the base for price colours, is refreshed before the query even
                // if this request is later cancelled. When the cached snapshot is missing it
                // becomes null, and L2 prices are then coloured with ValueNormalBrush.
                _changeBasePrice = snap?.ChangeBasePrice;
                var result = QuaberixContext.QuoteAdapter.GetL2Transcation(new QuoteCode(prodCode, marketCode), startPos, dataCount);
                if (result.Count == 0)
                {
                    // An empty first page means there is nothing to show, so the rows are cleared.
                    // An empty later page just ends paging and leaves the rows unchanged.
                    if (startPos == 0)
                        Dispatcher.BeginInvoke(new Action(() => _tranHisList.Clear()));
                    return;
                }
                // The price format comes from the market's PricePrecision: 3 gives "F3", so 12.5
                // shows as "12.500". Without market info, "F2" is used.
                _transcationPricePrecision = snap?.MarketInfo == null ? "F2" : string.Format("F{0}", snap?.MarketInfo.PricePrecision);
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    //如果请求中取消
                    if (token.IsCancellationRequested)
                        return;
                    // Without the ScrollViewer the reply is dropped, since the handler is detached
                    // from and reattached to it.
                    if (_scorllView == null)
                    {
                        return;
                    }
                    // Detached so that inserting rows and scrolling to an end here does not start
                    // another page request.
                    _scorllView.ScrollChanged -= ScorllView_ScrollChanged;

                    List<QuaberixQuoteTickVM> list = new List<QuaberixQuoteTickVM>();
                    QuaberixQuoteTickVM quoteTickVM;
                    // Because this starts at uint.MaxValue, the merge filter below keeps every row
                    // of a page when no earlier row of this instrument is shown.
                    var lastTradeIndex = uint.MaxValue;
                    // The seconds are distinct fixed-width 24-hour strings, so descending string
                    // order is descending time within one day, for example "10:00:01" before
                    // "09:59:59".
                    var timeList = result.Select(info => info.BusinessTime.ToString("HH:mm:ss")).Distinct().OrderByDescending(t => t);
                    #region MyRegion

                    foreach (var time in timeList)
                    {
                        var flag = false;
                        QuaberixQuoteTickVM tickVM = null;
                        // For an older page of the same instrument, tickVM is the oldest row
                        // shown: first in Asc, last in Desc. flag is set when its label equals
                        // this second. That means the page continues a second already partly
                        // shown, so the numbering of the shown rows must shift.
                        if (LastTranHisStockCode == prodCode && LastTranHisMarketCode == marketCode)
                        {
                            tickVM = SortOrder == SortOrder.Asc ? _tranHisList?.FirstOrDefault() : _tranHisList?.LastOrDefault();
                            if (tickVM != null)
                            {
                                lastTradeIndex = tickVM.TradeIndex;
                                if (tickVM.Time == time)
                                {
                                    flag = true;
                                }
                            }

                        }
                        // Records of this second keep their order in result. They are added from
                        // last to first, so the record at index 0 becomes the group's final row
                        // and carries the time.
                        var count = result.Count(info => info.BusinessTime.ToString("HH:mm:ss") == time);
                        var transList = result.Where(info => info.BusinessTime.ToString("HH:mm:ss") == time).ToList();
                        for (int i = count - 1; i >= 0; i--)
                        {
                            quoteTickVM = new QuaberixQuoteTickVM();
                            quoteTickVM.TimeStamp = transList[i].BusinessTime.ToString();
                            // Example of the labels within a second: three trades at 10:00:05
                            // become rows "3", "2" and "10:00:05", added in that order.
                            if (i > 0)
                            {
                                quoteTickVM.Time = (i + 1).ToString();
                            }
                            else
                            {
                                quoteTickVM.Time = time;
                            }
                            quoteTickVM.TimeBrush = KeyBrush;
                            quoteTickVM.Price = transList[i].Price.ToString(_transcationPricePrecision);
                            quoteTickVM.OrignPrice = transList[i].Price;
                            // The colour compares the price with _changeBasePrice. When that is
                            // null, the difference is zero and the normal brush is used.
                            quoteTickVM.PriceBrush = GetBrush(transList[i].Price - (_changeBasePrice ?? transList[i].Price));

                            quoteTickVM.Amount = IsAmountForRounding ? transList[i].BusinessAmount.ToString("F0") : transList[i].BusinessAmount.ToString();
                            // Sell gives the down brush and down arrow; every other direction
                            // gives the up brush and up arrow.
                            quoteTickVM.AmountBrush = transList[i].BusinessDirection == DealDirection.Sell ? ValueDownBrush : ValueUpBrush;
                            quoteTickVM.ArrowUpVisibility = transList[i].BusinessDirection == DealDirection.Sell ? Visibility.Collapsed : Visibility.Visible;
                            quoteTickVM.ArrowDownVisibility = transList[i].BusinessDirection == DealDirection.Sell ? Visibility.Visible : Visibility.Collapsed;
                            quoteTickVM.TradeIndex = transList[i].TradeIndex;
                            quoteTickVM.TransIdentifyAM = transList[i].TransIdentifyAM;
                            list.Add(quoteTickVM);
                        }

                        // Called once per second with the list built so far. On the first page
                        // after a code change, the first call only clears hasReset. Later calls
                        // may raise the cap to the shown count plus the rows collected.
                        SetTranHisListThresholdCount(list);

                        if (flag)
                        {
                            if (SortOrder == SortOrder.Asc)
                            {
                                // Asc example: the top rows are "10:00:05" then "2" (two trades),
                                // and the older page holds count = 3 more trades of 10:00:05. Row
                                // 0 becomes 3 + 2 - 1 = 4 and row 1 becomes 3 + 2 = 5. The three
                                // new rows "3", "2" and "10:00:05" are later inserted above them,
                                // giving 10:00:05, 2, 3, 4, 5 from the top. Renumbering stops at
                                // the first row whose label is a full 8-character time.
                                if (_tranHisList.Count() > 2 && _tranHisList[1].Time.Length < 8)
                                {
                                    _tranHisList[0].Time = (count + Convert.ToInt32(_tranHisList[1].Time) - 1).ToString();
                                }
                                for (int i = 1; i < _tranHisList.Count; i++)
                                {
                                    if (_tranHisList[i].Time.Length < 8)
                                    {
                                        _tranHisList[i].Time = (count + Convert.ToInt32(_tranHisList[i].Time)).ToString();
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Desc mirrors the Asc case from the bottom: the oldest row is
                                // last, so renumbering walks upward from the second-to-last row.
                                if (_tranHisList.Count() > 2 && _tranHisList[_tranHisList.Count() - 2].Time.Length < 8)
                                {
                                    _tranHisList[_tranHisList.Count() - 1].Time = (count + Convert.ToInt32(_tranHisList[_tranHisList.Count() - 2].Time) - 1).ToString();
                                }
                                for (int i = _tranHisList.Count - 2; i >= 0; i--)
                                {
                                    if (_tranHisList[i].Time.Length < 8)
                                    {
                                        _tranHisList[i].Time = (count + Convert.ToInt32(_tranHisList[i].Time)).ToString();
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    if (LastTranHisStockCode == prodCode && LastTranHisMarketCode == marketCode)
                    {
                        foreach (var item in list)
                        {
                            // Only records older by TradeIndex than the oldest shown row are
                            // added, which drops any overlap with rows already present.
                            if (item.TradeIndex >= lastTradeIndex)
                            {
                                continue;
                            }
                            // Seconds in the page run newest first. Inserting each item at index 0
                            // in Asc reverses the page, while Desc appends the items in page order
                            // at the bottom. At the cap, inserting at index 0 drops rows from the
                            // newest end, which the cap growth above counteracts.
                            if (SortOrder == SortOrder.Asc)
                            {
                                TranHisListInsert(0, item);
                            }
                            else
                            {

                                TranHisListInsert(_tranHisList.Count, item);
                            }


                        }
                        if (SortOrder == SortOrder.Asc)
                        {
                            if (list.Count > 0)
                            {
                                // list[0] is inserted first, so it ends up directly above the rows
                                // shown before. Bringing it into view keeps the position near the
                                // junction instead of leaving the view at the top.
                                listBox.ScrollIntoView(list[0]);
                            }
                        }

                    }
                    else
                    {
                        //ItemsControl 属性 ScrollIntoView(list[1])会引起推送消耗大量时间，所以要分开赋值
                        if (SortOrder == SortOrder.Asc)
                            list.Reverse();
                        // Replacing the rows: in Asc the page is reversed to put the oldest first.
                        // Existing row objects are overwritten with UpdateVM as far as both lists
                        // reach. Surplus rows are then removed from the end or missing rows
                        // appended, so the collection changes only by the difference in length.
                        if (_tranHisList.Count >= list.Count)
                        {

                            for (int i = 0; i < list.Count; i++)
                            {
                                UpdateVM(_tranHisList[i], list[i]);
                            }

                            while (_tranHisList.Count > list.Count)
                            {
                                _tranHisList.RemoveAt(_tranHisList.Count - 1);
                            }
                        }
                        else
                        {

                            for (int i = 0; i < _tranHisList.Count; i++)
                            {
                                UpdateVM(_tranHisList[i], list[i]);

                            }
                            for (int i = _tranHisList.Count; i < list.Count; i++)
                            {
                                TranHisListInsert(_tranHisList.Count, list[i]);
                            }
                        }
                        // After a replacement the view jumps to the newest end: the bottom in Asc,
                        // the top in Desc.
                        if (_scorllView != null)
                        {

                            if (_tranHisList.Count > 0)
                            {
                                if (SortOrder == SortOrder.Asc)
                                {
                                    if (_scorllView != null)
                                        _scorllView.ScrollToEnd();
                                }
                                else
                                {
                                    if (_scorllView != null)
                                        _scorllView.ScrollToHome();
                                }
                            }
                        }
                    }

                    // Recorded so that the next reply for this instrument, such as a page
                    // requested by scrolling, is merged instead of replacing the rows.
                    LastTranHisStockCode = prodCode;
                    LastTranHisMarketCode = marketCode;


                    //循环取服务器推送的成交额数据,服务器上会有重复推送
                    TranscationSnap queuedSnap = null;
                    // Queued pushes go through AppendTranscation. It ignores any record whose
                    // TradeIndex is not newer than the newest shown row of the same kind, so
                    // repeated pushes add nothing.
                    while (_transcationQueue.TryDequeue(out queuedSnap))
                    {
                        queuedSnap.Transcations.ForEach((info) => AppendTranscation(info, _changeBasePrice));
                    }
                    // Paging resumes only now, after the rows and the view position are settled.
                    _scorllView.ScrollChanged += ScorllView_ScrollChanged;
                }));
            }, token, TaskCreationOptions.None, TaskScheduler.Default);
        }
        /// <summary>
        /// 追加成交信息
        /// </summary>
        /// <param name="info"></param>
        /// <param name="changeBasePrice"></param>
        private void AppendTranscation(TranscationInfo info, decimal? changeBasePrice)
        {
            // Appends one pushed record at the newest end: index 0 in Desc, the end in Asc. The
            // reference is the newest shown row of the same TransIdentifyAM kind with a non-zero
            // OrignPrice, searched among the 1000 rows nearest that end. A record whose TradeIndex
            // is not greater than the reference's is dropped as already shown. A record in the
            // same second continues the numbering: after "10:00:05" comes "2", then "3".
            if (SortOrder == SortOrder.Desc)
            {
                QuaberixQuoteTickVM tickVM = null;
                if (info.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)
                {
                    tickVM = _tranHisList.Take(1000).FirstOrDefault(vm => vm.OrignPrice != 0 && vm.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify);
                }
                else
                {
                    tickVM = _tranHisList.Take(1000).FirstOrDefault(vm => vm.OrignPrice != 0 && vm.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify);
                }
                if (tickVM != null && tickVM.TradeIndex >= info.TradeIndex)
                    return;
                var item = GetVMByTranscationInfo(info, changeBasePrice);
                if (tickVM != null)
                {
                    // Same-second test: the stored timestamp string is parsed back and reformatted
                    // to HH:mm:ss, then compared with the new row's label.
                    if (Convert.ToDateTime(tickVM.TimeStamp).ToString("HH:mm:ss") == item.Time)
                    {
                        if (tickVM.Time.Length < 8)
                        {
                            item.Time = (Convert.ToInt32(tickVM.Time) + 1).ToString();
                        }
                        else
                        {
                            item.Time = 2.ToString();
                        }
                    }
                }
                TranHisListInsert(0, item);
            }
            else
            {
                QuaberixQuoteTickVM tickVM = null;
                if (info.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)
                {
                    // In Asc the newest rows sit at the end, so the search is limited to the last
                    // 1000 rows with Skip.
                    if (_tranHisList.Count() <= 1000)
                        tickVM = _tranHisList.LastOrDefault(vm => vm.OrignPrice != 0 && vm.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify);
                    else
                        tickVM = _tranHisList.Skip(_tranHisList.Count() - 1000).LastOrDefault(vm => vm.OrignPrice != 0 && vm.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify);
                }
                else
                {
                    if (_tranHisList.Count() <= 1000)
                        tickVM = _tranHisList.LastOrDefault(vm => vm.OrignPrice != 0 && vm.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify);
                    else
                        tickVM = _tranHisList.Skip(_tranHisList.Count() - 1000).LastOrDefault(vm => vm.OrignPrice != 0 && vm.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify);
                }
                if (tickVM != null && tickVM.TradeIndex >= info.TradeIndex)
                    return;

                var item = GetVMByTranscationInfo(info, changeBasePrice);
                if (tickVM != null)
                {
                    if (Convert.ToDateTime(tickVM.TimeStamp).ToString("HH:mm:ss") == item.Time)
                    {
                        if (tickVM.Time.Length < 8)
                        {
                            item.Time = (Convert.ToInt32(tickVM.Time) + 1).ToString();
                        }
                        else
                        {
                            item.Time = 2.ToString();
                        }
                    }
                }
                TranHisListInsert(_tranHisList.Count, item);
            }
        }
        /// <summary>
        /// Builds an L2 row labelled with its full HH:mm:ss time; AppendTranscation may replace
        /// that label with a running number.
        /// </summary>
        private QuaberixQuoteTickVM GetVMByTranscationInfo(TranscationInfo info, decimal? changeBasePrice)
        {
            var tickVM = new QuaberixQuoteTickVM();
            tickVM.TimeStamp = info.BusinessTime.ToString();
            tickVM.Time = info.BusinessTime.ToString("HH:mm:ss");
            tickVM.TimeBrush = KeyBrush;
            tickVM.Price = info.Price.ToString(_transcationPricePrecision);
            tickVM.OrignPrice = info.Price;
            tickVM.PriceBrush = GetBrush(info.Price - (changeBasePrice ?? info.Price));

            tickVM.Amount = IsAmountForRounding ? info.BusinessAmount.ToString("F0") : info.BusinessAmount.ToString();
            tickVM.AmountBrush = info.BusinessDirection == DealDirection.Sell ? ValueDownBrush : ValueUpBrush;
            tickVM.ArrowUpVisibility = info.BusinessDirection == DealDirection.Sell ? Visibility.Collapsed : Visibility.Visible;
            tickVM.ArrowDownVisibility = info.BusinessDirection == DealDirection.Sell ? Visibility.Visible : Visibility.Collapsed;
            tickVM.TradeIndex = info.TradeIndex;
            tickVM.TransIdentifyAM = info.TransIdentifyAM;
            return tickVM;
        }
        /// <summary>
        /// Clearing the code first makes SetStockCodeKey unsubscribe and empty the list. Applying
        /// the same code again then resubscribes and refetches from index 0, even though the code
        /// did not change.
        /// </summary>
        public void Reload()
        {
            var code = StockCodeKey;
            SetStockCodeKey(null);
            SetStockCodeKey(code);
        }

        /// <summary>
        /// 重加载数据
        /// </summary>
        private void ClearAndGetTick(int startIndex)
        {
            // Uses the same request shape as ClearAndGetGroupTick: 51 records from startIndex, of
            // which at most 50 are shown.
            if (string.IsNullOrEmpty(StockCode))
            {
                _tranHisList.Clear();
                return;
            }
            GetTick(StockCode, MarketCode, startIndex, 51);
        }

        /// <summary>
        /// 加载实时成交数据
        /// </summary>
        private void GetTick(string prodCode, string hqTypeCode, int startInde, int count)
        {
            // The reply is handed to BindTickList on the Dispatcher with the request's own
            // arguments, so a reply for a code no longer shown can be recognised and dropped.
            QuaberixContext.QuoteAdapter.GetTick(prodCode, hqTypeCode, 0, startInde, SearchDirection.Forward, count, (code, type, tickList) =>
            {
                Dispatcher.BeginInvoke(new Action(() => BindTickList(prodCode, hqTypeCode, startInde, count, tickList)));
            });
        }
        /// <summary>
        /// Turns a tick reply into rows on the UI thread. Stale replies are dropped and rows are
        /// built. They are merged as an older page when the instrument equals the last one loaded;
        /// otherwise they replace the list. ScrollChanged is detached for the whole update and
        /// reattached in finally. Any exception is logged with its stack trace and otherwise
        /// swallowed.
        /// </summary>
        private void BindTickList(string prodCode, string hqTypeCode, int startInde, int count, IList<TickInfo> tickList)
        {
            try
            {
                if (string.IsNullOrEmpty(prodCode) || string.IsNullOrEmpty(hqTypeCode))
                {
                    return;
                }
                // The market part is the text before the first '.', so "A.B" gives "A". It is
                // compared with mic, not with MarketCode.
                var marketCode = hqTypeCode.Split('.')[0];

              
              
                if (_scorllView != null)
                {
                
                    _scorllView.ScrollChanged -= ScorllView_ScrollChanged;

                }

                try
                {
                    if (!prodCode.Equals(StockCode) || !marketCode.Equals(mic))
                        return;
                   
                    List<QuaberixQuoteTickVM> quoteTicks = new List<QuaberixQuoteTickVM>();
                    // With count 51 and 51 records returned, only the first 50 become rows. A
                    // shorter reply is shown whole, and its last row has no neighbour time.
                    for (var i = 0; i < (count == tickList.Count ? tickList.Count - 1 : tickList.Count); i++)
                    {
                        var quoteTickVM = new QuaberixQuoteTickVM();
                        quoteTickVM.TimeStamp = tickList[i].Time.ToString();
                        // The next record serves as the neighbour for the minute test in GetTime,
                        // and startInde == 0 tells GetTime that this is the first page.
                        quoteTickVM.Time = GetTime(tickList[i].Time.ToString(), i == tickList.Count() - 1 ? null : tickList[i + 1].Time.ToString(), startInde == 0);
                        quoteTickVM.TimeBrush = KeyBrush;
                        quoteTickVM.Price = tickList[i].Price.ToString();
                        quoteTickVM.Count = tickList[i].Count.ToString();
                        // The colour compares each tick with its own PreClosePrice.
                        quoteTickVM.PriceBrush = GetBrush(tickList[i].Price - tickList[i].PreClosePrice);

                        // Example: an amount of 12345 shows as "123" with SharesToHand, as "12345"
                        // with IsAmountForRounding, and as the raw value otherwise.
                        quoteTickVM.Amount = SharesToHand ? (tickList[i].Amount / 100).ToString("F0") : IsAmountForRounding ? tickList[i].Amount.ToString("F0") : tickList[i].Amount.ToString();
                        quoteTickVM.AmountBrush = tickList[i].Direction == DealDirection.Sell ? ValueDownBrush : ValueUpBrush;
                        quoteTickVM.ArrowUpVisibility = tickList[i].Direction == DealDirection.Sell ? Visibility.Collapsed : Visibility.Visible;
                        quoteTickVM.ArrowDownVisibility = tickList[i].Direction == DealDirection.Sell ? Visibility.Visible : Visibility.Collapsed;

                        quoteTicks.Add(quoteTickVM);
                    }

                    SetTranHisListThresholdCount(quoteTicks);
                    if (LastTranHisStockCode == prodCode && LastTranHisMarketCode == hqTypeCode)
                    {
                        foreach (var item in quoteTicks)
                        {
                            // TimeStamp holds the tick time as a number. A tick falling inside the
                            // time span the list already covers is treated as present and skipped.
                            // Desc example: rows run from 100 at the top down to 50, so a tick at
                            // 70 is skipped and one at 40 is appended below.
                            var t = long.Parse(item.TimeStamp);
                            if (SortOrder == SortOrder.Desc)
                            {
                                if ((_tranHisList.Count > 0 && long.Parse(_tranHisList[0].TimeStamp) >= t &&
                                    long.Parse(_tranHisList[_tranHisList.Count - 1].TimeStamp) <= t))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if ((_tranHisList.Count > 0 && long.Parse(_tranHisList[0].TimeStamp) <= t &&
                                    long.Parse(_tranHisList[_tranHisList.Count - 1].TimeStamp) >= t))
                                {
                                    continue;
                                }
                            }

                            if (SortOrder == SortOrder.Asc)
                                TranHisListInsert(0, item);
                            else
                                TranHisListInsert(_tranHisList.Count, item);
                        }
                        // quoteTicks[0] is inserted first, so it ends up directly above the rows
                        // shown before. Bringing it into view keeps the position near the
                        // junction.
                        if (SortOrder == SortOrder.Asc && quoteTicks.Count > 0)
                        {
                            listBox.ScrollIntoView(quoteTicks[0]);
                        }
                    }
                    else
                    {
                        //ItemsControl 属性 ScrollIntoView(list[1])会引起推送消耗大量时间，所以要分开赋值
                        if (SortOrder == SortOrder.Asc)
                            quoteTicks.Reverse();
                        // Replacement mirrors the L2 path: reverse for Asc, overwrite the existing
                        // rows, trim or append the rest, then scroll to the newest end. Only this
                        // path records LastTranHisStockCode and LastTranHisMarketCode, so later
                        // pages of the same code are merged.
                        if (_tranHisList.Count >= quoteTicks.Count)
                        {
                            for (int i = 0; i < quoteTicks.Count; i++)
                            {
                                UpdateVM(_tranHisList[i], quoteTicks[i]);
                            }

                            while (_tranHisList.Count > quoteTicks.Count)
                            {
                                _tranHisList.RemoveAt(_tranHisList.Count - 1);
                            }
                        }
                        else
                        {

                            for (int i = 0; i < _tranHisList.Count; i++)
                            {
                                UpdateVM(_tranHisList[i], quoteTicks[i]);
                            }
                            for (int i = _tranHisList.Count; i < quoteTicks.Count; i++)
                            {
                                TranHisListInsert(_tranHisList.Count, quoteTicks[i]);
                            }
                        }
                        if (_tranHisList.Count > 0)
                        {
                            if (SortOrder == SortOrder.Asc)
                            {
                                if (_scorllView != null)
                                    _scorllView.ScrollToEnd();
                            }
                            else
                            {
                                if (_scorllView != null)
                                    _scorllView.ScrollToHome();
                            }
                        }
                        LastTranHisStockCode = prodCode;
                        LastTranHisMarketCode = hqTypeCode;
                    }
                }
                finally
                {
                    // Reattached even when the reply was dropped or failed, so such a reply does
                    // not leave paging disabled.
                    if (_scorllView != null)
                    {
                        _scorllView.ScrollChanged += ScorllView_ScrollChanged;
                    }
                }

            }
            catch (Exception ex)
            {
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(ex.StackTrace, "QuaberixQuoteSimpleTick GetTick error");
            }
        }

        /// <summary>
        /// Copies a new row's display fields and trade identity onto an existing row, so the
        /// collection keeps its items and only their values change.
        /// </summary>
        private void UpdateVM(QuaberixQuoteTickVM origVM, QuaberixQuoteTickVM newVM)
        {
            origVM.TradeIndex = newVM.TradeIndex;
            origVM.TransIdentifyAM = newVM.TransIdentifyAM;
            origVM.TimeStamp = newVM.TimeStamp;
            origVM.Time = newVM.Time;
            origVM.TimeBrush = newVM.TimeBrush;
            origVM.Price = newVM.Price;
            origVM.PriceBrush = newVM.PriceBrush;
            origVM.Amount = newVM.Amount;
            origVM.AmountBrush = newVM.AmountBrush;
            origVM.ArrowUpVisibility = newVM.ArrowUpVisibility;
            origVM.ArrowDownVisibility = newVM.ArrowDownVisibility;
        }

        /// <summary>
        /// 获取时间
        /// </summary>
        /// <param name="time"></param>
        /// <param name="prevTime">最后一秒以及后面那秒,表格要倒着显示</param>
        /// <returns></returns>
        private string GetTime(string time, string prevTime, bool isChangeKey = false)
        {
            // time is a numeric timestamp. After left-padding to 9 digits, characters 0-1 are read
            // as hours, 2-3 as minutes and 4-5 as seconds. With DisplayTimeSharingTurnover, the
            // result is ":ss" when hour and minute match the reference time, else "HH:mm:ss";
            // without it, the result is "HH:mm". Example: "93005123" pads to "093005123" and gives
            // "09:30:05", ":05" or "09:30".
            var nextTime = time.PadLeft(9, '0');
            if (DisplayTimeSharingTurnover)
            {
                var seconde = string.Empty;
                // The reference is the given neighbour when one exists and either rows are shown
                // or this is a first page. Otherwise, on a later page with rows shown, the oldest
                // shown row is used: last in Desc, first in Asc. With no reference the full time
                // is shown.
                if (prevTime != null && (_tranHisList != null && _tranHisList.Count() > 0 || isChangeKey))
                    seconde = prevTime?.PadLeft(9, '0');
                else
                {
                    if (!isChangeKey)
                    {
                        if (_tranHisList != null && _tranHisList.Count() > 0)
                        {
                            if (SortOrder == SortOrder.Desc)
                            {
                                seconde = _tranHisList[_tranHisList.Count() - 1].TimeStamp.PadLeft(9, '0');
                            }
                            else
                            {
                                seconde = _tranHisList[0].TimeStamp.PadLeft(9, '0');
                            }
                        }
                    }
                }
                if (!string.IsNullOrWhiteSpace(seconde) && nextTime.Substring(0, 4) == seconde.Substring(0, 4))
                    return ($":{nextTime.Substring(4, 2)}");
                else
                    return ($"{nextTime.Substring(0, 2)}:{nextTime.Substring(2, 2)}:{nextTime.Substring(4, 2)}");
            }
            else
                return ($"{nextTime.Substring(0, 2)}:{nextTime.Substring(2, 2)}");
        }

        /// <summary>
        /// Returns 1, shown with the up brush and arrow, or 0, shown with the down ones. If the
        /// previous bid and offer differ, a price at or below the previous bid gives 0 and one at
        /// or above the previous offer gives 1. A price between them gives 0 only if it is at or
        /// below the current bid. With equal previous bid and offer, only the current bid decides.
        /// Example: previous 10.00/10.02, trade 10.01, current bid 10.01 gives 0.
        /// </summary>
        private int SetFlag(decimal curr_px, decimal prev_bidpx, decimal prev_offerpx, decimal curr_bidpx)
        {
            int flag = 0;
            if (prev_bidpx != prev_offerpx)
            {
                if (curr_px <= prev_bidpx)
                {
                    flag = 0;
                }
                else if (curr_px >= prev_offerpx)
                {
                    flag = 1;
                }
                else
                {
                    if (curr_px <= curr_bidpx)
                        flag = 0;
                    else
                        flag = 1;
                }
            }
            else
            {
                if (curr_px <= curr_bidpx)
                    flag = 0;
                else
                    flag = 1;
            }

            return flag;
        }

        /// <summary>
        /// 获取涨跌画刷
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private Brush GetBrush(decimal value)
        {
            // The sign of the difference picks the brush: zero gives normal, positive gives up,
            // negative gives down.
            if (value == 0)
                return ValueNormalBrush;
            else if (value > 0)
                return ValueUpBrush;
            else
                return ValueDownBrush;
        }

        private int GetTimeMinite(DateTime? dateTime = null)
        {
            var time = 0;
            var amStart = DateTime.Parse("9:30:00");//开盘
            var amEnd = DateTime.Parse("11:30:00");//上午收盘
            var pmStart = DateTime.Parse("13:00:00");//下午开盘
            var pmEnd = DateTime.Parse("15:00:00");//收盘
            var now = DateTime.Now;
            if (dateTime != null)
                now = (DateTime)dateTime;
            if (now > pmEnd)
            {
                now = pmEnd;
                time = 240;
            }
            else if (now >= pmStart && now <= pmEnd)
            {
                time = (int)(now - pmStart).TotalMinutes + 120;
            }
            else if (now > amEnd && now < pmStart)
            {
                now = amEnd;
                time = 120;
            }
            else if (now >= amStart && now <= amEnd)
            {
                time = (int)(now - amStart).TotalMinutes;
            }
            return time;
        }

        private void QuoteAdapter_OnL2TranscationPublish(object sender, TranscationSnap snap)
        {
            // The work is handed to DelayTask.Main.QueueExcute. It drops pushes outside L2 mode or
            // for another ProdCode and Mic, then appends each record. It keeps an Asc list pinned
            // to the bottom if the view was already there.
            DelayTask.Main.QueueExcute(() =>
            {
                if (!DisplayTranscation)
                {
                    return;
                }
                if (snap.ProdCode != StockCode || snap.Mic != mic)
                {
                    return;
                }
                snap.Transcations.ForEach(info => AppendTranscation(info, _changeBasePrice));
                if (SortOrder == SortOrder.Asc && _tranHisList.Count > 0)
                    if (_scorllView != null && _scorllView.ScrollableHeight == _scorllView.VerticalOffset)
                        _scorllView.ScrollToEnd();
            });
        }

        /// <summary>
        /// Builds a tick row from two successive snapshots of the shown code. Pushes that arrive
        /// during a code change, carry TimeStamp 0, belong to another ProdCode or Mic, or repeat
        /// the stored timestamp are dropped before the UI thread is involved. Dispatcher.Invoke
        /// then blocks the calling thread until the UI has run the update at ApplicationIdle
        /// priority.
        /// </summary>
        private void StockDataRecieved(object sender, QuoteSnapshot product)
        {
            if (isChangingKey)
            {
                return;
            }

            if (product?.TimeStamp == 0)
                return;
            if (!product.ProdCode.Equals(StockCode) || !product.Mic.Equals(mic))
                return;

            if (LastStockData != null)
            {
                if (product.TimeStamp == LastStockData.TimeStamp)
                    return;
            }

            Dispatcher.Invoke(new Action(() =>
            {
                if (LastStockData != null && StockCode == product.ProdCode && mic == product.Mic)
                {
                    if (LastStockData.ProdCode != product.ProdCode || LastStockData.Mic != product.Mic)
                    {
                        setLastStockData(product);
                    }
                    else
                    {
                        // A row is added only when TotalAmount is non-zero and the total, the last
                        // price or the after-market amount has moved.
                        if (product.TotalAmount != 0 && (product.TotalAmount > LastStockData.TotalAmount || product.LastPrice != LastStockData.LastPrice || product.BusinessAmountAfterMarket > LastStockData.BusinessAmountAfterMarket))
                        {
                            // The traded amount since the previous snapshot is the TotalAmount
                            // difference, or the BusinessAmountAfterMarket difference when
                            // TradeStatus is Trade. Example: totals of 10000 then 10300 give a row
                            // of 300. Below 1, no row is added and LastStockData is kept, so the
                            // next snapshot is measured against the same older one.
                            var deviate = product.TotalAmount - LastStockData.TotalAmount;
                            if (product.TradeStatus == TradeStatus.Trade)
                            {
                                deviate = product.BusinessAmountAfterMarket - LastStockData.BusinessAmountAfterMarket;
                            }
                            if (deviate >= 1)
                            {
                                var pattern = product.MarketInfo == null ? "F2" : string.Format("F{0}", product.MarketInfo.PricePrecision);
                                // The direction uses the previous snapshot's bid and offer
                                // together with the new bid.
                                int flag = SetFlag(product.LastPrice, LastStockData.BuyPrice, LastStockData.SellPrice, product.BuyPrice);
                                var item = new QuaberixQuoteTickVM();
                                item.TimeStamp = product.TimeStamp.ToString();
                                // The previous snapshot's timestamp is the neighbour. With
                                // DisplayTimeSharingTurnover on, a tick in the same minute as the
                                // last push gets the short :ss label.
                                item.Time = GetTime(product.TimeStamp.ToString(), LastStockData == null ? string.Empty : LastStockData.TimeStamp.ToString());
                                item.TimeBrush = KeyBrush;
                                item.Price = product.LastPrice.ToString(pattern);
                                // The price colour follows the snapshot's Change rather than a
                                // comparison with a base price.
                                item.PriceBrush = GetBrush(product.Change);

                                item.Amount = SharesToHand ? (deviate / 100).ToString("F0") : IsAmountForRounding ? deviate.ToString("F0") : deviate.ToString();
                                item.AmountBrush = flag == 1 ? ValueUpBrush : ValueDownBrush;
                                item.ArrowUpVisibility = flag == 1 ? Visibility.Visible : Visibility.Collapsed;
                                item.ArrowDownVisibility = flag == 1 ? Visibility.Collapsed : Visibility.Visible;
                                if (SortOrder == SortOrder.Asc)
                                    TranHisListInsert(_tranHisList.Count, item);
                                else
                                    TranHisListInsert(0, item);

                                // The highlight is applied later, and the snapshot is stored right
                                // after so the next push is compared with it.
                                SetRemindBackground(product, item);
                                setLastStockData(product);
                            }
                        }
                    }

                }

              
                // The first snapshot after a code change or a connection only seeds LastStockData
                // and adds no row.
                if (LastStockData == null)
                {
                    setLastStockData(product);
                }

                // In Asc the view follows new rows only when it was already at the bottom, so a
                // user reading older rows is not pulled away.
                if (SortOrder == SortOrder.Asc && _tranHisList.Count > 0)
                    if (_scorllView != null && _scorllView.ScrollableHeight == _scorllView.VerticalOffset)
                        _scorllView.ScrollToEnd();
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void SetRemindBackground(QuoteSnapshot product, QuaberixQuoteTickVM item)
        {
            // After a 200 ms wait on a pool thread, the highlight is set on the UI thread. SetFlag
            // reads LastStockData as it is when this runs, and by then it already holds this
            // snapshot or a later one. IsWorthChanged is raised and lowered at once, so it ends
            // false after a pulse.
            System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                System.Threading.Thread.Sleep(200);

                Dispatcher.BeginInvoke(new Action(() =>
            {
                if (LastStockData != null)
                {
                    int flag = SetFlag(product.LastPrice, LastStockData.BuyPrice, LastStockData.SellPrice, product.BuyPrice);
                    if (flag == 1)
                    {
                        item.RemindBackground = upBrush;
                        item.IsWorthChanged = true;
                        item.IsWorthChanged = false;
                    }
                    else
                    {
                        item.RemindBackground = downBrush;
                        item.IsWorthChanged = true;
                        item.IsWorthChanged = false;
                    }
                }
            }));
            });

        }

        /// <summary>
        /// Copies the code, totals, prices and timestamp of a snapshot into a QuoteSnapshot held by
        /// the control, reusing that object once created. Null input leaves the stored copy
        /// unchanged.
        /// </summary>
        private void setLastStockData(QuoteSnapshot product)
        {
            if (product == null)
                return;
            if (LastStockData == null)
            {
                LastStockData = new QuoteSnapshot();

            }
            LastStockData.ProdCode = product.ProdCode;
            LastStockData.MarketCode = product.MarketCode;
            LastStockData.TotalAmount = product.TotalAmount;
            LastStockData.LastPrice = product.LastPrice;
            LastStockData.BuyPrice = product.BuyPrice;
            LastStockData.SellPrice = product.SellPrice;
            LastStockData.PreClose = product.PreClose;
            LastStockData.TimeStamp = product.TimeStamp;
            LastStockData.BusinessAmountAfterMarket = product.BusinessAmountAfterMarket;
        }

        private void SubscribeL2Transcation(string prodCode, string marketCode)
        {
            // Add and Cancel requests go through the same adapter call, with this control as the
            // subscriber.
            QuaberixContext.QuoteAdapter.L2TranscationSubscribe(new QuoteCode(prodCode, marketCode), this, QUABERIX.Common.Models.SubscribeType.Add);
        }

        private void UnSubscribeL2Transcation(string prodCode, string marketCode)
        {
            QuaberixContext.QuoteAdapter.L2TranscationSubscribe(new QuoteCode(prodCode, marketCode), this, QUABERIX.Common.Models.SubscribeType.Cancel);
        }

        /// <summary>
        /// Inserts while respecting _ThresholdCount. Below the cap, or with one row or none, the
        /// item goes in at index. At the cap the count stays fixed: inserting at 0 removes the last
        /// row first, while any other index removes row 0 and appends at the end. Example: with cap
        /// 250 and 250 rows, inserting at 0 drops row 249 and the count stays 250.
        /// </summary>
        private void TranHisListInsert(int index, QuaberixQuoteTickVM item)
        {
            if (_tranHisList.Count < _ThresholdCount || _tranHisList.Count <= 1)
            {
                _tranHisList.Insert(index, item);
            }
            else
            {
                if (index == 0)
                {
                    _tranHisList.RemoveAt(_tranHisList.Count - 1);
                    _tranHisList.Insert(index, item);
                }
                else
                {
                    _tranHisList.RemoveAt(0);
                    _tranHisList.Insert(_tranHisList.Count, item);
                }
            }
        }
        /// <summary>
        /// Raises the cap to fit the rows already shown plus the incoming page. With cap 250, 240
        /// rows shown and 50 incoming, the cap becomes 290, so merging an older page evicts
        /// nothing. Right after a code change, hasReset skips the raise once.
        /// </summary>
        private void SetTranHisListThresholdCount(List<QuaberixQuoteTickVM> list)
        {
            if (!hasReset)
            {
                _ThresholdCount = _tranHisList.Count + list.Count > _ThresholdCount ? _tranHisList.Count + list.Count : _ThresholdCount;
            }
            hasReset = false;
        }

        /// <summary>
        /// Set around the code swaps in SetStockCodeKey and SetGroupStockCodeKey; StockDataRecieved
        /// returns at once while it is true.
        /// </summary>
        bool isChangingKey = false;
        /// <summary>
        /// Rows keep the brush objects given at creation, so after a theme change Reload rebuilds
        /// them with the current brushes.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            Reload();
        }
    
    }
}
