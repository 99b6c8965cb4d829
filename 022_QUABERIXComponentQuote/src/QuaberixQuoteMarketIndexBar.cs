/*
 * Shows a bar that rolls through groups of market index quotes, one group at a time, on a
 * template-supplied Canvas. Each inner list of MarketInfoList becomes one
 * QuaberixQuoteMarketIndexBarItem. Init builds these items whenever the list is replaced or the
 * template content is ready. A DispatcherTimer then calls StartAnimation every RollInterval
 * seconds, which slides the current item out and the next item in. The freeze button toggles
 * IsPausedRoll and the timer. Item double-clicks are re-raised as this control's bubbling routed
 * event, and theme-change messages reload every item.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The template should provide a Canvas named PART_animationGrid; without it Init returns early
    /// and no items are ever shown. The freeze part is looked up as an HsIconButton, and when it is
    /// not found every button-related step is skipped.
    /// </summary>
    [
        TemplatePart(Name = "PART_animationGrid", Type = typeof(Canvas)),
        TemplatePart(Name = "PART_btnFreeze", Type = typeof(Button))
    ]
    public class QuaberixQuoteMarketIndexBar : ComponentBase,
        IHandle<ThemeChangedMessage>,
        IDisposable
    {
        /// <summary>
        /// Created lazily by SetAnimationTimer and reused across later Init calls, so its Tick
        /// handler is attached only once. It stays null when RollInterval has never been positive.
        /// </summary>
        private DispatcherTimer _rollTimer;
        /// <summary>
        /// One item per inner list of MarketInfoList, in the same order; Init rebuilds it, and
        /// StartAnimation indexes into it.
        /// </summary>
        private List<QuaberixQuoteMarketIndexBarItem> _indexBarItems;
        /// <summary>
        /// Position of the item that the next StartAnimation call will slide out; Init resets it to
        /// 0.
        /// </summary>
        private int _index = 0;
        /// <summary>
        /// Null until OnComponentContentInitialized finds the template part; Init uses that null as
        /// its not-ready signal.
        /// </summary>
        private Canvas _animationGrid;
        private HsIconButton _btnFreeze;

        #region 依赖属性
        #region 市场列表
        /// <summary>
        /// 市场列表
        /// </summary>
        [Description("市场列表")]
        public List<List<MarketInfoKey>> MarketInfoList
        {
            get { return (List<List<MarketInfoKey>>)base.GetValue(MarketInfoListProperty); }
            set { base.SetValue(MarketInfoListProperty, value); }
        }
        /// <summary>
        /// 市场列表
        /// </summary>
        public static readonly DependencyProperty MarketInfoListProperty = DependencyProperty.Register(
            "MarketInfoList",
            typeof(List<List<MarketInfoKey>>),
            typeof(QuaberixQuoteMarketIndexBar),
            new PropertyMetadata(null, OnSetValueCallback));

        /// <summary>
        /// Runs only when a different list instance is assigned, because a dependency property does
        /// not report in-place changes to the same list. Adding or removing groups therefore needs
        /// a new list for the bar to rebuild.
        /// </summary>
        private static void OnSetValueCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var temp = d as QuaberixQuoteMarketIndexBar;
            if (temp == null) { return; }
            temp.Init();
        }
        #endregion

        #region 状态栏类型
        /// <summary>
        /// 状态栏类型
        /// </summary>
        [Description("状态栏类型")]
        public IndexBarType StatusBarType
        {
            get { return (IndexBarType)base.GetValue(StatusBarTypeProperty); }
            set { base.SetValue(StatusBarTypeProperty, value); }
        }
        /// <summary>
        /// 状态栏类型
        /// </summary>
        public static readonly DependencyProperty StatusBarTypeProperty = DependencyProperty.Register(
            "StatusBarType",
            typeof(IndexBarType),
            typeof(QuaberixQuoteMarketIndexBar),
            new PropertyMetadata(IndexBarType.MainWindow));
        #endregion

        #region 滚动时间
        /// <summary>
        /// 滚动时间
        /// </summary>
        public int RollInterval
        {
            // Measured in whole seconds and read only by SetAnimationTimer during Init, so a
            // change takes effect at the next rebuild. A value of zero or less turns rolling off.
            get { return (int)base.GetValue(RollIntervalProperty); }
            set { base.SetValue(RollIntervalProperty, value); }
        }
        /// <summary>
        /// 滚动时间
        /// </summary>
        public static readonly DependencyProperty RollIntervalProperty = DependencyProperty.Register(
            "RollInterval",
            typeof(int),
            typeof(QuaberixQuoteMarketIndexBar),
            new PropertyMetadata(5));
        #endregion

        #region 是否暂停滚动
        /// <summary>
        /// 是否暂停滚动
        /// </summary>
        public bool IsPausedRoll
        {
            // Setting this from code neither stops the timer nor rotates the button; ticks simply
            // return early while it is true.
            get { return (bool)base.GetValue(IsPausedRollProperty); }
            set { base.SetValue(IsPausedRollProperty, value); }
        }
        /// <summary>
        /// 是否暂停滚动
        /// </summary>
        public static readonly DependencyProperty IsPausedRollProperty = DependencyProperty.Register(
            "IsPausedRoll",
            typeof(bool),
            typeof(QuaberixQuoteMarketIndexBar),
            new PropertyMetadata(false));
        #endregion

        #region 指数单独一行显示
        /// <summary>
        /// 指数单独一行显示
        /// </summary>
        [Description("指数单独一行显示")]
        public bool ShowInSingleRow
        {
            // When false, both width handlers leave each market's ItemWidth untouched.
            get { return (bool)base.GetValue(ShowInSingleRowProperty); }
            set { base.SetValue(ShowInSingleRowProperty, value); }
        }
        /// <summary>
        /// 指数单独一行显示
        /// </summary>
        public static readonly DependencyProperty ShowInSingleRowProperty = DependencyProperty.Register(
            nameof(ShowInSingleRow),
            typeof(bool),
            typeof(QuaberixQuoteMarketIndexBar),
            new PropertyMetadata(false));
        #endregion
        #endregion

        #region 事件
        #region 代码双击事件
        /// <summary>
        /// 代码双击事件
        /// </summary>
        [Description("代码双击事件")]
        public event QuaberixQuoteMarketIndexDoubleClickEventHandler QuaberixQuoteMarketIndexDoubleClicked
        {
            add { base.AddHandler(QuaberixQuoteMarketIndexDoubleClickedEvent, value); }
            remove { base.RemoveHandler(QuaberixQuoteMarketIndexDoubleClickedEvent, value); }
        }
        /// <summary>
        /// 代码双击事件
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteMarketIndexDoubleClickedEvent =
            EventManager.RegisterRoutedEvent("QuaberixQuoteMarketIndexDoubleClicked", RoutingStrategy.Bubble,
                typeof(QuaberixQuoteMarketIndexDoubleClickEventHandler), typeof(QuaberixQuoteMarketIndexBar));
        /// <summary>
        /// 引发代码双击事件
        /// </summary>
        protected virtual void OnQuaberixQuoteMarketIndexDoubleClicked(QuaberixQuoteMarketIndexDoubleClickArgs args)
        {
            // The args carry this control's routed event, so the event bubbles from the bar to its
            // ancestors.
            base.RaiseEvent(args);
        }
        #endregion
        #endregion

        #region 构造函数
        static QuaberixQuoteMarketIndexBar()
        {
            // Points the default style key at this type so the theme style that supplies the PART_
            // elements is applied.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(QuaberixQuoteMarketIndexBar),
                new FrameworkPropertyMetadata(typeof(QuaberixQuoteMarketIndexBar)));
        }

        public QuaberixQuoteMarketIndexBar()
        {
            _indexBarItems = new List<QuaberixQuoteMarketIndexBarItem>();

            //消息订阅
            UcfContext.EventAggregator.Subscribe(this);
            var InDesMode = DesignerProperties.GetIsInDesignMode(this);
        }
        #endregion

        #region UI
        #region 场景初始化 - 当场景开始初始化时触发
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // The parts are searched in the visual tree, so this must run after the template
            // content exists; this is also the first point where Init can build items.
            _animationGrid = this.FindFirstVisualChild<Canvas>("PART_animationGrid");
            _btnFreeze = this.FindFirstVisualChild<HsIconButton>("PART_btnFreeze");
            if (this._btnFreeze != null)
            {
                this._btnFreeze.Click += B_btnFreeze_Click;
            }
            this.SizeChanged += QuaberixQuoteMarketIndexBar_SizeChanged;
            // Builds the items now in case MarketInfoList was assigned before the canvas existed,
            // because that earlier Init call returned without doing anything.
            Init();
        }

        private void QuaberixQuoteMarketIndexBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.MarketInfoList == null) return;
            if (this.ShowInSingleRow == false) return;

            // A single group spreads its markets across the full width; otherwise the width is
            // split as if into four columns, whatever the real group count.
            bool isOneRow = this.MarketInfoList.Count == 1;
            foreach (var item in this._indexBarItems)
            {
                foreach (var market in item.MarketList)
                {
                    if (market.MarketCode.StartsWith("CSI.") || market.MarketCode.StartsWith("SSE.") || market.MarketCode.StartsWith("HK_GREM") || market.MarketCode.StartsWith("HK_GEM") || market.MarketCode.StartsWith("US_PINK"))
                    {
                        // Codes with these prefixes get five slots per column after a 50 unit
                        // margin. Example: ActualWidth 1000 with several groups gives ((960 / 4) -
                        // 50) / 5 = 38; with one group of 3 markets it gives ((960 / 3) - 50) / 5
                        // = 54.
                        market.ItemWidth = isOneRow ? (((ActualWidth - 40) / this.MarketInfoList[0].Count) - 50) / 5 : (((ActualWidth - 40) / 4) - 50) / 5;
                    }
                    else
                    {
                        // Other codes get four slots after a 40 unit margin. Example: ActualWidth
                        // 1000 with several groups gives ((960 / 4) - 40) / 4 = 50.
                        market.ItemWidth = isOneRow ? (((ActualWidth - 40) / this.MarketInfoList[0].Count) - 40) / 4 : (((ActualWidth - 40) / 4) - 40) / 4;
                    }
                }
            }
        }
        #endregion

        private void B_btnFreeze_Click(object sender, RoutedEventArgs e)
        {
            if (IsPausedRoll)
            {
                IsPausedRoll = false;
                // The origin is left at (0,0) and the rotation centre is set explicitly from Width
                // and Height, so the icon turns about its middle. Angle 0 restores it, and -45
                // marks the paused state.
                _btnFreeze.RenderTransformOrigin = new Point(0, 0);
                var rotateTransform = new RotateTransform(0);
                rotateTransform.CenterX = _btnFreeze.Width / 2;
                rotateTransform.CenterY = _btnFreeze.Height / 2;
                var group = new TransformGroup();
                group.Children.Add(rotateTransform);
                _btnFreeze.RenderTransform = group;
                this._btnFreeze.ToolTip = "暂停滚动";
                _rollTimer?.Start();
            }
            else
            {
                IsPausedRoll = true;
                _btnFreeze.RenderTransformOrigin = new Point(0, 0);
                var rotateTransform = new RotateTransform(-45);
                rotateTransform.CenterX = _btnFreeze.Width / 2;
                rotateTransform.CenterY = _btnFreeze.Height / 2;
                var group = new TransformGroup();
                group.Children.Add(rotateTransform);
                _btnFreeze.RenderTransform = group;
                this._btnFreeze.ToolTip = "继续滚动";
                _rollTimer?.Stop();
            }
            // Logs the state after the toggle, so the label describes the action just taken.
            var operation = IsPausedRoll ? "暂停滚动" : "开启滚动";
            QuaberixContext.BehaviorAnalysisManager
                      .ReocrdBehavior(BehaviorTypes.Operation_点击,
                                      new KeyValuePair<string, object>(BehaviorFieldTypes.Control_控件功能, operation));
        }
        #endregion

        #region 方法
        /// <summary>
        /// 重载数据
        /// </summary>
        public void Reload()
        {
            // Each item reloads itself; the item list and the roll position are kept.
            foreach (var item in _indexBarItems)
            {
                item.Reload();
            }
        }

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // A theme change only refreshes item content, without rebuilding the groups.
            Reload();
        }

        private void Init()
        {
            // Called from the property callback and from content initialization; before the canvas
            // exists there is nowhere to place items.
            if (_animationGrid == null)
            {
                return;
            }
            // Old items are dropped and the roll restarts from the first group, so the bar always
            // mirrors the current list.
            this._indexBarItems.Clear();
            this._index = 0;
            this._animationGrid?.Children?.Clear();
            if (MarketInfoList == null || MarketInfoList.Count == 0)
            {
                // With nothing to roll, the timer is stopped and the freeze button is hidden,
                // leaving an empty canvas.
                _rollTimer?.Stop();
                if (this._btnFreeze != null)
                {
                    this._btnFreeze.Visibility = Visibility.Collapsed;
                }
                return;
            }
            else
            {
                if (this._btnFreeze != null)
                {
                    this._btnFreeze.Visibility = Visibility.Visible;
                }
            }

            for (int i = 0; i < MarketInfoList.Count; i++)
            {
                var item = new QuaberixQuoteMarketIndexBarItem();
                // Hooked before the item joins the canvas, so its first layout pass already
                // resizes the canvas.
                item.SizeChanged += Item_SizeChanged;
                item.StatusBarType = StatusBarType;
                item.SetMarketList(MarketInfoList[i]);
                _animationGrid.Children.Add(item);
                // Only the first group gets true here; 25 is passed unchanged to the item's
                // placement logic.
                item.InitLocation(i == 0, 25);

                item.QuaberixQuoteMarketIndexDoubleClicked += Item_QuaberixQuoteMarketIndexDoubleClicked;
                _indexBarItems.Add(item);
            }
            //刚好直接开始播放第一个
            StartAnimation();
            // StartAnimation runs once right away, and the timer then repeats it every
            // RollInterval seconds.
            SetAnimationTimer();
        }

        private void SetAnimationTimer()
        {
            if (RollInterval > 0)
            {
                if (_rollTimer == null)
                {
                    _rollTimer = new DispatcherTimer();
                    _rollTimer.Tick += t_Tick;
                }
                _rollTimer.Stop();
                // TimeSpan ticks are 100 ns, so 10,000,000 per second; the default of 5 gives
                // 50,000,000 ticks, or 5 seconds. The timer is stopped before the interval is set
                // so that counting restarts from now.
                _rollTimer.Interval = new TimeSpan(RollInterval * 10000000L);
                _rollTimer.Start();
            }
            else
            {
                _rollTimer?.Stop();
            }
        }

        private void Item_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The canvas takes the largest size among all items so that any group fits when it is
            // rolled in; a zero maximum, as before layout, leaves the current size unchanged.
            var newMaxHeight = _indexBarItems.Max(c => c.ActualHeight);
            var newMaxWidth = _indexBarItems.Max(c => c.ActualWidth);

            if (newMaxHeight > 0)
            {
                _animationGrid.Height = newMaxHeight;
            }
            if (newMaxWidth > 0)
            {
                _animationGrid.Width = newMaxWidth;
            }

            if (this.ShowInSingleRow == false) return;

            // The same width rule as the bar's own SizeChanged handler, applied again whenever any
            // item's size changes.
            bool isOneRow = this.MarketInfoList.Count == 1;
            foreach (var item in this._indexBarItems)
            {
                foreach (var market in item.MarketList)
                {
                    if (market.MarketCode.StartsWith("CSI.") || market.MarketCode.StartsWith("SSE.") || market.MarketCode.StartsWith("HK_GREM") || market.MarketCode.StartsWith("HK_GEM") || market.MarketCode.StartsWith("US_PINK"))
                    {
                        market.ItemWidth = isOneRow ? (((ActualWidth - 40) / this.MarketInfoList[0].Count) - 50) / 5 : (((ActualWidth - 40) / 4) - 50) / 5;
                    }
                    else
                    {
                        market.ItemWidth = isOneRow ? (((ActualWidth - 40) / this.MarketInfoList[0].Count) - 40) / 4 : (((ActualWidth - 40) / 4) - 40) / 4;
                    }
                }
            }
        }

        private void Item_QuaberixQuoteMarketIndexDoubleClicked(object sender, QuaberixQuoteMarketIndexDoubleClickArgs e)
        {
            // The item's ViewModel is wrapped in new args bound to this bar's event, so listeners
            // on the bar see one event type whichever item was clicked.
            QuaberixQuoteMarketIndexDoubleClickArgs args = new QuaberixQuoteMarketIndexDoubleClickArgs(e.ViewModel, QuaberixQuoteMarketIndexDoubleClickedEvent);
            this.OnQuaberixQuoteMarketIndexDoubleClicked(args);

            // Records the quote as ProdCode.MarketCode; a null ViewModel yields just ".".
            QuaberixContext.BehaviorAnalysisManager
                      .ReocrdBehavior(BehaviorTypes.Page_切换市场信息,
                                      new KeyValuePair<string, object>(BehaviorFieldTypes.Control_使用详情, e.ViewModel?.ProdCode + "." + e.ViewModel?.MarketCode));
        }

        private void t_Tick(object sender, EventArgs e)
        {
            // A hovered or paused tick is skipped rather than delayed, so rolling resumes on the
            // first tick after the mouse leaves or the pause ends.
            if (IsMouseOver || IsPausedRoll)
            {
                return;
            }
            StartAnimation();
        }

        /// <summary>
        /// 开始动画
        /// </summary>
        private void StartAnimation()
        {
            if (this._indexBarItems.Count == 0) return;

            // _index should always be within the list; if it is past the end, wrap to 0 first.
            if (_index >= this._indexBarItems.Count)
            {
                _index = 0;
            }
            // The current item slides out across the canvas height, and the next one slides in
            // below.
            this._indexBarItems[_index].StartAnimation(false, _animationGrid.ActualHeight);
            _index++;

            // Wraps around. Example with 3 items: _index 2 slides item 2 out, becomes 3, resets to
            // 0, and item 0 slides in. With a single item, that same item is animated out and then
            // back in.
            if (_index == this._indexBarItems.Count)
            {
                _index = 0;
            }

            this._indexBarItems[_index].StartAnimation(true, _animationGrid.ActualHeight);
        }
        #endregion

        /// <summary>
        /// Only the timer is stopped, so no further ticks start animations.
        /// </summary>
        public void Dispose()
        {
            _rollTimer?.Stop();
        }
    }
}
