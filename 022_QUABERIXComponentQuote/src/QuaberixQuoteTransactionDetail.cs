/*
 * A WPF control that shows one security's L2 trade-by-trade records as a paged list, with a title
 * showing the latest price and change. Setting StockCodeKey reaches SetQuoteCode, which subscribes
 * through the quote adapter, loads recent history on a pool thread and shows the newest page; live
 * snapshots then arrive through OnL2TranscationPublish. allDatas holds every stored trade oldest
 * first, vmCollection holds only the visible rows, and curShowStartIndex and curShowEndIndex
 * record which slice of allDatas is on screen, so every prepend of history must shift those
 * indices. Keyboard, wheel, pause and tick-click handlers move that window and fetch older trades
 * when they run out. SetQuoteCode ignores every call until OnComponentContentInitialized has found
 * the template parts and created allDatas.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using System.Threading;
using System.Threading.Tasks;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 逐笔成交明细控件
    /// </summary>
    [TemplatePart(Name = "PART_ItemsControl", Type = typeof(ItemsControl))]
    [TemplatePart(Name = "PART_transHisPause", Type = typeof(HsButton))]
    [TemplatePart(Name = "PART_Tick", Type = typeof(QuaberixQuoteTick))]
    [TemplatePart(Name = "PART_btnReturn", Type = typeof(HsButton))]
    public class QuaberixQuoteTransactionDetail : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region 字段定义

        /// <summary>
        /// Background brush looked up in application resources by DataBindInit; the list gets it
        /// whenever the visible page reaches the newest stored trade, while gray1 marks a page
        /// scrolled back into history.
        /// </summary>
        private SolidColorBrush lightBlue;
        /// <summary>
        /// Background used while the visible page is older than the newest trade; see lightBlue.
        /// </summary>
        private SolidColorBrush gray1;
        /// <summary>
        /// Template ListBox bound to vmCollection; it stays null until DataBindInit finds it, and
        /// the size handler does nothing while it is null.
        /// </summary>
        private ListBox listBox;
        /// <summary>
        /// Pause/continue button; HSButton1_Click swaps its icon key, and SetQuoteCode sets it back
        /// to the pause icon when switching securities.
        /// </summary>
        private HsButton HsButton1;
        private HsButton returnBtn;
        /// <summary>
        /// Buy/sell tick panel; SetQuoteCode hands it the same QuoteCode, and its TickSelected
        /// event jumps this list to the clicked time.
        /// </summary>
        private QuaberixQuoteTick Tick;
        //当前显示的逐笔成交行
        private ObservableCollection<QuaberixQuoteTransactionVM> vmCollection = new ObservableCollection<QuaberixQuoteTransactionVM>();
        //全部逐笔成交数据
        private List<TranscationInfo> allDatas;
        /// <summary>
        /// Held while SetQuoteCode clears allDatas and while fetched history is merged into it, so
        /// a clear and a merge do not interleave.
        /// </summary>
        private object transcationFetchLocker = new object();
        /// <summary>
        /// While true, incoming trades are still stored in allDatas but no rows are added; resuming
        /// redraws the newest page.
        /// </summary>
        private bool isPause = false;
        private QuaberixQuoteTransactionVM lastTransaction;
        private string stockCode;
        private string marketCode;
        private string mic;
        /// <summary>
        /// Reference price taken from the cached snapshot's ChangeBasePrice in PushTransaction; row
        /// price colors and the title change are measured against it, and while it is null both
        /// treat every price as unchanged.
        /// </summary>
        private decimal? latestPrice;
        /// <summary>
        /// Numeric format for prices; it stays "0" until PushTransaction replaces it from a
        /// snapshot.
        /// </summary>
        private string priceFormat = "0";
        /// <summary>
        /// Index in allDatas of the first visible row; curShowEndIndex marks the end. Every prepend
        /// into allDatas adds the number of inserted trades to both, so they keep pointing at the
        /// same trades.
        /// </summary>
        private int curShowStartIndex = 0;
        private int curShowEndIndex = 0;
        /// <summary>
        /// Rows per page: 200 until DataBindInit or a size change computes rows per column times
        /// columns from the list box size.
        /// </summary>
        private int showRows = 200;
        private int notClearTransactionCount = 0;
        /// <summary>
        /// Passed as the start index of each history request; it grows by every full fetched batch,
        /// zero-price items included, and by each live trade stored. SetQuoteCode resets it to 0.
        /// </summary>
        private int transactionCount = 0;
        private string _startDateTime = string.Empty;
        /// <summary>
        /// Trade count parsed from the clicked tick; it stays 0 when the text is not a number, and
        /// then the jump finds nothing.
        /// </summary>
        private int _businessCount = 0;
        /// <summary>
        /// Replaced on each PushTransaction; cancelling the old source makes a slower, earlier
        /// history load return without touching the list.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();


        #endregion


        #region 依赖属性

        /// <summary>
        /// Text shown for the title price and change when the price is zero.
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty =
                DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteTransactionDetail),
                new PropertyMetadata("--"));
        /// <summary>
        /// 列表背景色 
        /// </summary>
        public static readonly DependencyProperty ListBoxBackgroundProperty =
            DependencyProperty.Register("ListBoxBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteTransactionDetail),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(35, 35, 37))));

        /// <summary>
        /// 值常规颜色
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteTransactionDetail),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(140, 164, 182))));

        /// <summary>
        /// 标题名称前景色
        /// </summary>
        public static readonly DependencyProperty NameForegroundProperty =
            DependencyProperty.Register("NameForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteTransactionDetail),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(140, 164, 182))));
        /// <summary>
        /// 值上涨颜色
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteTransactionDetail),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 0, 0))));

        /// <summary>
        /// 值下跌颜色
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteTransactionDetail),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0, 230, 0))));

        /// <summary>
        /// 时间显示编号时前景色
        /// </summary>
        public static readonly DependencyProperty NumTimeBrushProperty =
            DependencyProperty.Register("NumTimeBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteTransactionDetail),
                    new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(247, 255, 145))));

        /// <summary>
        /// 选中背景色
        /// </summary>
        public static readonly DependencyProperty ItemSelectedBackgroundProperty =
            DependencyProperty.Register("ItemSelectedBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteTransactionDetail),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(31, 56, 89))));

        /// <summary>
        /// 鼠标移入背景色
        /// </summary>
        public static readonly DependencyProperty ItemMouseOverBackgroundProperty =
            DependencyProperty.Register("ItemMouseOverBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteTransactionDetail),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(17, 36, 55))));

        /// <summary>
        /// 分隔线
        /// </summary>
        public static readonly DependencyProperty LineBrushProperty =
            DependencyProperty.Register("LineBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteTransactionDetail),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(52, 52, 54))));

        /// <summary>
        /// 显示是否格式化到万,亿
        /// </summary>
        public static readonly DependencyProperty IsAmountForRoundingProperty =
            DependencyProperty.Register("IsAmountForRounding", typeof(bool), typeof(QuaberixQuoteTransactionDetail),
            new PropertyMetadata(true));

        /// <summary>
        /// 证券代码
        /// </summary>        
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteTransactionDetail),
            new PropertyMetadata(null, OnStockCodePropertyChanged));

        /// <summary>
        /// 逐笔成交行宽
        /// </summary>
        public static readonly DependencyProperty RowWidthProperty =
            DependencyProperty.Register("RowWidth", typeof(double), typeof(QuaberixQuoteTransactionDetail),
            new PropertyMetadata(250.0));

        /// <summary>
        /// 返回按钮
        /// </summary>        
        public static readonly DependencyProperty IsBackspaceVisibleProperty =
            DependencyProperty.Register("IsBackspaceVisible", typeof(Visibility), typeof(QuaberixQuoteTransactionDetail),
            new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// 显示标题名称
        /// </summary>
        public static readonly DependencyProperty TitleNameProperty =
            DependencyProperty.Register("TitleName", typeof(string), typeof(QuaberixQuoteTransactionDetail),
            new PropertyMetadata(""));

        /// <summary>
        /// 显示价格
        /// </summary>
        public static readonly DependencyProperty PriceProperty =
            DependencyProperty.Register("Price", typeof(string), typeof(QuaberixQuoteTransactionDetail),
            new PropertyMetadata(""));

        /// <summary>
        /// 显示涨跌幅
        /// </summary>
        public static readonly DependencyProperty ChangePctProperty =
            DependencyProperty.Register("ChangePct", typeof(string), typeof(QuaberixQuoteTransactionDetail),
            new PropertyMetadata(""));

        /// <summary>
        /// 价格标题颜色
        /// </summary>
        public static readonly DependencyProperty TitlePriceForegroundProperty =
            DependencyProperty.Register("TitlePriceForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteTransactionDetail),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(140, 164, 182))));

        /// <summary>
        /// 是否显示买盘卖盘
        /// </summary>
        public static readonly DependencyProperty ShowTickProperty =
            DependencyProperty.Register("ShowTick", typeof(Visibility), typeof(QuaberixQuoteTransactionDetail), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 成交逐笔列列宽
        /// </summary>
        public static readonly DependencyProperty TickColumnWidthProperty =
            DependencyProperty.Register("TickColumnWidth", typeof(double), typeof(QuaberixQuoteTransactionDetail), new PropertyMetadata(300.0));
        /// <summary>
        /// 窗体打开或关闭时，是否切换详情悬挂的证券
        /// </summary>
        public static DependencyProperty EnableActiveAndDeActiveProperty =
                          DependencyProperty.Register("EnableActiveAndDeActive", typeof(bool), typeof(QuaberixQuoteTransactionDetail), new PropertyMetadata(false));

        #endregion

        #region 路由事件


        /// <summary>
        /// The backspace clicked event
        /// </summary>
        public static readonly RoutedEvent BackSpaceClickedEvent =
            EventManager.RegisterRoutedEvent("BackSpaceClicked", RoutingStrategy.Bubble, typeof(BackSpaceEventHandler), typeof(QuaberixQuoteTransactionDetail));

        /// <summary>
        /// Occurs when [backspace clicked].
        /// </summary>
        [Description("单击返回按钮事件")]
        public event BackSpaceEventHandler BackSpaceClicked
        {
            // The handler is stored by the routed event system, so BackSpaceClicked bubbles up to
            // any ancestor that listens.
            add { this.AddHandler(BackSpaceClickedEvent, value); }
            remove { this.RemoveHandler(BackSpaceClickedEvent, value); }
        }

        /// <summary>
        /// Raises the <see cref="E:BackSpaceClicked" /> event.
        /// </summary>
        /// <param name="args">The <see cref="BackSpaceEventHandler" /> instance containing the event data.</param>
        protected virtual void OnBackSpaceClicked(BackSpaceEventArgs args)
        {
            // The caller's args are tagged with this event before raising so the routing system
            // knows which event they carry.
            args.RoutedEvent = BackSpaceClickedEvent;
            this.RaiseEvent(args);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Product code of the security currently subscribed; a clear sets it to an empty string,
        /// not null. Incoming snapshots are matched against it.
        /// </summary>
        private string StockCode
        {
            get { return stockCode; }
            set { stockCode = value; }
        }

        /// <summary>
        /// Market code used for subscription and history requests.
        /// </summary>
        private string MarketCode
        {
            get { return marketCode; }
            set { marketCode = value; }
        }

        /// <summary>
        /// Market identifier taken from QuoteCode.Mic; live snapshots and market initialization are
        /// filtered on it, apart from MarketCode, which the subscription uses.
        /// </summary>
        private string Mic
        {
            get { return mic; }
            set { mic = value; }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the null display string.
        /// </summary>
        /// <value>
        /// The null display string.
        /// </value>
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        /// <summary>
        /// Gets or sets the list box background.
        /// </summary>
        /// <value>
        /// The list box background.
        /// </value>
        [Description("逐笔成交列表背景色")]
        public SolidColorBrush ListBoxBackground
        {
            get { return (SolidColorBrush)GetValue(ListBoxBackgroundProperty); }
            set { SetValue(ListBoxBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the label normal foreground.
        /// </summary>
        /// <value>
        /// The label normal foreground.
        /// </value>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the foreground.
        /// </summary>
        /// <value>
        /// The foreground.
        /// </value>
        [Description("标题名称前景色")]
        public SolidColorBrush NameForeground
        {
            get { return (SolidColorBrush)GetValue(NameForegroundProperty); }
            set { SetValue(NameForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value up brush.
        /// </summary>
        /// <value>
        /// The value up brush.
        /// </value>
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value down brush.
        /// </summary>
        /// <value>
        /// The value down brush.
        /// </value>
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }


        /// <summary>
        /// 显示时间编号时前景颜色
        /// </summary>
        [Description("时间显示编号时前景色")]
        public SolidColorBrush NumTimeBrush
        {
            get { return (SolidColorBrush)GetValue(NumTimeBrushProperty); }
            set { SetValue(NumTimeBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the item selected background.
        /// </summary>
        /// <value>
        /// The item selected background.
        /// </value>
        [Description("选中背景色")]
        public SolidColorBrush ItemSelectedBackground
        {
            get { return (SolidColorBrush)GetValue(ItemSelectedBackgroundProperty); }
            set { SetValue(ItemSelectedBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the item mouse over background.
        /// </summary>
        /// <value>
        /// The item mouse over background.
        /// </value>
        [Description("鼠标移入背景色")]
        public SolidColorBrush ItemMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverBackgroundProperty); }
            set { SetValue(ItemMouseOverBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the line brush.
        /// </summary>
        /// <value>
        /// The line brush.
        /// </value>
        [Description("分隔线颜色")]
        public SolidColorBrush LineBrush
        {
            get { return (SolidColorBrush)GetValue(LineBrushProperty); }
            set { SetValue(LineBrushProperty, value); }
        }

        /// <summary>
        /// 显示是否格式化到万，亿
        /// </summary>
        public bool IsAmountForRounding
        {
            get { return (bool)GetValue(IsAmountForRoundingProperty); }
            set { SetValue(IsAmountForRoundingProperty, value); }
        }

        /// <summary>
        /// Gets / sets the StockCodeKey.
        /// </summary>
        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            // Assigning this runs OnStockCodePropertyChanged, which switches the list to the new
            // security.
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// 证券代码变化时切换逐笔成交
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnStockCodePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Static callback that forwards the new value to the instance; a value that is not a
            // QuoteCode arrives as null and clears the list.
            var myControl = d as QuaberixQuoteTransactionDetail;
            if (myControl != null)
            {
                myControl.SetQuoteCode(e.NewValue as QuoteCode);
            }
        }

        /// <summary>
        /// Gets/sets the row width
        /// </summary>
        public double RowWidth
        {
            // Overwritten from the list box width each time rows and columns are recomputed.
            get { return (double)GetValue(RowWidthProperty); }
            set { SetValue(RowWidthProperty, value); }
        }

        /// <summary>
        /// 返回按钮是否显示
        /// </summary>
        public Visibility IsBackspaceVisible
        {
            get { return (Visibility)GetValue(IsBackspaceVisibleProperty); }
            set { SetValue(IsBackspaceVisibleProperty, value); }
        }

        /// <summary>
        /// 显示标题名称
        /// </summary>
        public string TitleName
        {
            get { return (string)GetValue(TitleNameProperty); }
            set { SetValue(TitleNameProperty, value); }
        }

        /// <summary>
        /// 显示价格
        /// </summary>
        public string Price
        {
            get { return (string)GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }

        /// <summary>
        /// 显示涨跌幅
        /// </summary>
        public string ChangePct
        {
            get { return (string)GetValue(ChangePctProperty); }
            set { SetValue(ChangePctProperty, value); }
        }

        /// <summary>
        /// 标题价格颜色
        /// </summary>
        [Description("标题价格颜色")]
        public SolidColorBrush TitlePriceForeground
        {
            get { return (SolidColorBrush)GetValue(TitlePriceForegroundProperty); }
            set { SetValue(TitlePriceForegroundProperty, value); }
        }
        /// <summary>
        /// 买卖盘是否显示
        /// </summary>
        public Visibility ShowTick
        {
            // In this class it is read only in DataBindInit to size TickColumnWidth; a later
            // change does not resize the column from here.
            get { return (Visibility)GetValue(ShowTickProperty); }
            set { SetValue(ShowTickProperty, value); }
        }
        /// <summary>
        /// tick列的列宽
        /// </summary>
        public double TickColumnWidth
        {
            // Set to 300 or 0 in DataBindInit according to ShowTick, replacing any earlier value.
            get { return (double)GetValue(TickColumnWidthProperty); }
            set { SetValue(TickColumnWidthProperty, value); }
        }

        /// <summary>
        /// 窗体打开或关闭时，是否切换详情悬挂的证券
        /// 默认false
        /// </summary>
        public bool EnableActiveAndDeactive
        {
            // When true, deactivation clears the security and activation restores it from
            // StockCodeKey; when false both hooks return at once.
            get { return (bool)GetValue(EnableActiveAndDeActiveProperty); }
            set { SetValue(EnableActiveAndDeActiveProperty, value); }
        }

        #endregion

        #region 构造函数

        static QuaberixQuoteTransactionDetail()
        {
            // Points the default style lookup at this type so its theme template, which supplies
            // the PART_ elements, applies; the overrides that follow replace the inherited
            // Foreground, Background and BorderBrush defaults.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteTransactionDetail),
                new FrameworkPropertyMetadata(typeof(QuaberixQuoteTransactionDetail)));
            Control.ForegroundProperty.OverrideMetadata(typeof(QuaberixQuoteTransactionDetail),
                new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromRgb(163, 163, 163))));
            Control.BackgroundProperty.OverrideMetadata(typeof(QuaberixQuoteTransactionDetail),
                new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromRgb(35, 35, 37))));
            Control.BorderBrushProperty.OverrideMetadata(typeof(QuaberixQuoteTransactionDetail),
                new FrameworkPropertyMetadata(Brushes.Black));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuaberixQuoteTransactionDetail" /> class.
        /// </summary>
        public QuaberixQuoteTransactionDetail()
        {
            // In the designer the constructor stops before any subscription, so no live hooks
            // exist there.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            // Registers for ThemeChangedMessage, which MsgHandle answers with a full reload;
            // Dispose unsubscribes.
            UcfContext.EventAggregator.Subscribe(this);
            SizeChanged += QuaberixQuoteTransactionDetail_SizeChanged;
        }

        private void QuaberixQuoteTransactionDetail_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (listBox != null)
            {
                // Rows are 24 units high and column slots 276 wide, with at least one column. For
                // a 600 by 560 list: 25 rows, 2 columns, RowWidth 560/2 - 16 = 264, and showRows
                // 50.
                var height = (int)(listBox.ActualHeight / 24);
                int column = (int)(listBox.ActualWidth / 276) == 0 ? 1 : (int)(listBox.ActualWidth / 276);
                RowWidth = listBox.ActualWidth / column - 16;
                showRows = height * column;
                // The old window no longer matches the page size, so the newest page is rebuilt.
                lastTransaction = null;
                MoveToLatest();
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 订阅逐笔成交
        /// </summary>
        /// <param name="prodcode"></param>
        /// <param name="marketcode"></param>
        private void L2Subscribe(string prodcode, string marketcode)
        {

            // Nothing is subscribed without both codes.
            if (string.IsNullOrEmpty(prodcode) || string.IsNullOrEmpty(marketcode))
            {
                return;
            }

            // The adapter call runs on the thread pool through the default scheduler, so this
            // method returns before the subscription is made.
            Task.Factory.StartNew(() =>
            {
                QUABERIX.Core.QuaberixContext.QuoteAdapter.L2TranscationSubscribe(new QuoteCode(prodcode, marketcode), this, QUABERIX.Common.Models.SubscribeType.Add);
            },
            CancellationToken.None,
            TaskCreationOptions.None,
            TaskScheduler.Default);
        }

        /// <summary>
        /// 退订逐笔成交
        /// </summary>
        /// <param name="prodcode"></param>
        /// <param name="marketcode"></param>
        private void L2Unsubscribe(string prodcode, string marketcode)
        {
            if (string.IsNullOrEmpty(prodcode) || string.IsNullOrEmpty(marketcode))
            {
                return;
            }
            // Same pattern as L2Subscribe but with SubscribeType.Cancel; empty codes, as after a
            // clear, make it a no-op.
            Task.Factory.StartNew(() =>
            {
                QUABERIX.Core.QuaberixContext.QuoteAdapter.L2TranscationSubscribe(
                new QuoteCode(prodcode, marketcode), this, QUABERIX.Common.Models.SubscribeType.Cancel);
            },
            CancellationToken.None,
            TaskCreationOptions.None,
            TaskScheduler.Default);
        }

        //将最新值添加到列表中
        private void AddDataView(int count, QuaberixQuoteTransactionVM rowVm)
        {
            // While the list has room, or holds at most one row, the row is inserted at the given
            // position. Once the list is full, position 0 pushes out the last row and any other
            // position drops the first row and appends at the end, so the count stays at showRows.
            // UpdateTransaction passes the current count, which takes the append path.
            if (vmCollection.Count < showRows || vmCollection.Count <= 1)
            {
                vmCollection.Insert(count, rowVm);
            }
            else
            {
                if (count == 0)
                {
                    vmCollection.RemoveAt(vmCollection.Count - 1);
                    vmCollection.Insert(count, rowVm);
                }
                else
                {
                    vmCollection.RemoveAt(0);
                    vmCollection.Insert(vmCollection.Count, rowVm);
                }
            }
        }

        // 统一处理时间显示
        private string UpdateNextMinuteVisablity(string vmTime, QuaberixQuoteTransactionVM viewModel)
        {
            var vmDataCount = allDatas.Count(o => o.BusinessTime.ToString("yyyyMMdd") == vmTime);
            if (viewModel != null)
            {
                if (viewModel.TimeStamp.ToString("yyyyMMdd") == vmTime)
                {
                    if (viewModel.Time.Length < 8)
                    {
                        int count = Convert.ToInt32(viewModel.Time) - 1;
                        if (count == 1)
                        {
                            return vmTime;
                        }
                        vmTime = count.ToString();
                    }
                    else
                    {
                        vmTime = vmDataCount.ToString();
                    }
                }
                else
                {
                    if (vmDataCount != 1)
                    {
                        vmTime = vmDataCount.ToString();
                    }
                }
            }
            else
            {
                if (vmDataCount != 1)
                {
                    vmTime = vmDataCount.ToString();
                }
            }
            return vmTime;
        }

        // 进行前缀 需要显示时间的判断
        private string JudgeNextMinuteVisablity(string vmTime, QuaberixQuoteTransactionVM lastTransaction)
        {
            var result = vmTime;
            if (lastTransaction != null && lastTransaction.TimeStamp.ToString("yyyyMMdd") == vmTime)
            {
                if (lastTransaction.Time.Length < 8)
                {
                    var count = Convert.ToInt32(lastTransaction.Time) + 1;
                    result = count.ToString();
                }
                else
                {
                    result = "114400";
                }
            }
            notClearTransactionCount = allDatas.Count(o => o.BusinessTime.ToString("yyyyMMdd") == vmTime);
            return result;
        }

        // 生成一行逐笔成交的显示数据
        private QuaberixQuoteTransactionVM CreateRowVM(TranscationInfo transaction, decimal? refPrice)
        {
            // The price color compares the trade with refPrice; with no refPrice the difference is
            // zero and the normal brush is used. Example: refPrice 10.00 and price 10.05 give
            // +0.05, so ValueUpBrush. Time holds the business date as yyyyMMdd text, while
            // TimeStamp keeps the full DateTime that minute prefixes are compared on. Tie trades
            // get a 10 icon instead of 14, and every row starts with its down arrow hidden.
            return new QuaberixQuoteTransactionVM
            {
                TimeStamp = transaction.BusinessTime,
                Time = transaction.BusinessTime.ToString("yyyyMMdd"),
                TimeBrush = ValueNormalBrush,
                Price = transaction.Price.ToString(priceFormat),
                PriceBrush = CalUpDownBrush(transaction.Price - (refPrice ?? transaction.Price)),
                Amount = IsAmountForRounding ? transaction.BusinessAmount.ToString("0.00") : transaction.BusinessAmount.ToString(),
                AmountBrush = DealDirectToBrush(transaction.BusinessDirection),
                IconPath = GetIcoPath(transaction.BusinessDirection),
                IconSize = transaction.BusinessDirection == DealDirection.Tie ? 10 : 14,
                TradeIndex = transaction.TradeIndex,
                TransIdentifyAM = transaction.TransIdentifyAM,
                ShowDownArrow = Visibility.Hidden
            };
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void Reload()
        {
            // Clearing first empties the stored codes, so the second call is not skipped by
            // SetQuoteCode's same-security check and instead resubscribes and reloads from
            // scratch.
            var lastCode = StockCodeKey;
            this.SetQuoteCode(null);
            this.SetQuoteCode(lastCode);
        }

        /// <summary>
        /// 暂停按钮，暂停或恢复最新数据在表格中的刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HSButton1_Click(object sender, RoutedEventArgs e)
        {
            // Only the flag and icon change here; trades that arrive while paused still go into
            // allDatas, and resuming calls MoveToLatest so they appear at once.
            isPause = !isPause;
            if (isPause)
            {
                HsButton1.IconResourceKey = QUABERIX.Common.Keys.Alias.Continue;
            }
            else
            {
                HsButton1.IconResourceKey = QUABERIX.Common.Keys.Alias.Pause;
            }
            if (!isPause)
                MoveToLatest();
        }

        /// <summary>
        /// 根据涨跌值获取颜色
        /// </summary>
        /// <param name="mainIncoming"></param>
        /// <returns></returns>
        private SolidColorBrush CalUpDownBrush(decimal mainIncoming)
        {
            // Zero maps to the normal brush, positive to up and negative to down; both row prices
            // and the title use it.
            if (mainIncoming == decimal.Zero)
            {
                return ValueNormalBrush;
            }
            if (mainIncoming > decimal.Zero)
            {
                return ValueUpBrush;
            }
            return ValueDownBrush;
        }

        private Brush DealDirectToBrush(DealDirection direct)
        {
            // Buy uses the up color and Sell the down color, matching GetIcoPath; any other
            // direction, such as Tie, uses the normal brush.
            if (direct == DealDirection.Sell) return ValueDownBrush;
            if (direct == DealDirection.Buy) return ValueUpBrush;
            return ValueNormalBrush;
        }

        /// <summary>
        /// 接收到快照，用调度器发送到界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="transcationSnap"></param>
        private void OnL2TranscationPublish(object sender, TranscationSnap transcationSnap)
        {
            // The body is handed to DelayTask.Main.QueueExcute. The adapter event is shared by
            // every subscribed security, so snapshots whose ProdCode or Mic differ from the
            // current ones are ignored.
            DelayTask.Main.QueueExcute(() =>
            {
                if (transcationSnap.ProdCode != StockCode
                    || transcationSnap.Mic != Mic)
                {
                    return;
                }

                // Paused: each trade with a higher TradeIndex than the last stored one is counted,
                // and it is stored and the title updated only when its price is nonzero; no rows
                // change. With an empty store nothing is kept, because the check needs an existing
                // last entry.
                if (isPause)
                {
                    foreach (var item in transcationSnap.Transcations)
                    {
                        if (allDatas != null && allDatas.Count > 0)
                        {
                            if (allDatas.Last().TradeIndex < item.TradeIndex)
                            {
                                if (decimal.Zero != item.Price)
                                {
                                    UpdateLastPrice(item.Price);
                                    allDatas.Add(item);
                                }
                                transactionCount = transactionCount + 1;
                            }
                        }
                    }
                    return;
                }
                // Order matters: every trade is first offered to the visible list and only then
                // stored. UpdateTransaction drops trades that judgeRepeat finds at or below the
                // last stored TradeIdentify index, so storing first would make each new
                // TradeIdentify trade look like a repeat and it would never reach the screen.
                transcationSnap.Transcations.ForEach(item => UpdateTransaction(item, latestPrice));
                transcationSnap.Transcations.ForEach(item => AddTrans(item));

            });
        }

        // 新增逐笔
        private void AddTrans(TranscationInfo transaction)
        {
            //价格为0的成交数据不添加
            if (decimal.Zero == transaction.Price) return;

            //序号小于已添加到列表中的最后一条成交记录的数据丢弃
            if (judgeRepeat(transaction))
            {
                return;
            }

            // A trade is stored only when the store is empty or its TradeIndex exceeds the last
            // entry's, which keeps the tail of allDatas increasing; transactionCount grows by one
            // so the history request offset accounts for it.
            if (allDatas.Count == 0 ||
                allDatas.Last().TradeIndex < transaction.TradeIndex)
            {
                allDatas.Add(transaction);
                transactionCount++;
            }
        }

        /// <summary>
        /// 组件内容初始化完成
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // Order: template parts and adapter hooks first, then an empty store, then the
            // security already held in StockCodeKey, because SetQuoteCode ignored it before
            // initialization finished.
            base.OnComponentContentInitialized(e);
            DataBindInit();
            allDatas = new List<TranscationInfo>();
            this.SetQuoteCode(StockCodeKey);
        }

        /// <summary>
        /// 组件激活时重新挂载证券
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            if (!EnableActiveAndDeactive)
            {
                return;
            }
            // After a deactivation Clear, StockCode is empty, so reapplying the unchanged
            // StockCodeKey is not skipped as a repeat and it resubscribes.
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                this.SetQuoteCode(StockCodeKey);
            }
        }

        /// <summary>
        /// 组件失活时清除证券
        /// </summary>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            if (!EnableActiveAndDeactive)
            {
                return;
            }
            // Clear goes through SetQuoteCode(null), which unsubscribes and empties the store but
            // leaves StockCodeKey set, so the next activation can restore it.
            Clear();
        }

        /// <summary>
        /// Datas the binding initialize.
        /// </summary>
        private void DataBindInit()
        {
            // Without the list box the method stops here, leaving Tick, the buttons and the
            // adapter hooks unset.
            listBox = VisualTreeOper.FindFirstVisualChild<ListBox>(this, QUABERIX.Common.Keys.Alias.ItemsControl);
            if (listBox == null)
                return;

            Tick = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteTick>(this, QUABERIX.Common.Keys.Alias.Tick);
            Tick.TickSelected += this.OnTickClicked;

            lightBlue = Application.Current.TryFindResource(QUABERIX.Common.Keys.Alias.LightBlueBrush) as SolidColorBrush;
            gray1 = Application.Current.TryFindResource(QUABERIX.Common.Keys.Alias.GrayBlackBrush) as SolidColorBrush;

            //逐笔成交显示
            listBox.ItemsSource = vmCollection;
            // Key, mouse-down and wheel input are caught in the preview phase, so this control
            // rather than the ListBox decides scrolling and selection.
            listBox.PreviewKeyDown += ListBox_PreviewKeyDown;
            listBox.PreviewMouseDown += ListBox_PreviewMouseDown;
            listBox.PreviewMouseWheel += ListBox_PreviewMouseWheel;

            //暂停按钮
            HsButton1 = VisualTreeOper.FindFirstVisualChild<HsButton>(this, QUABERIX.Common.Keys.Alias.transHisPause);
            HsButton1.Click += HSButton1_Click;

            //返回按钮
            returnBtn = VisualTreeOper.FindFirstVisualChild<HsButton>(this, QUABERIX.Common.Keys.Alias.returnBtn);
            returnBtn.Click += ReturnBtn_Click;

            //绑定全局适配器的逐笔成交
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnL2TranscationPublish += this.OnL2TranscationPublish;
            // Handlers on the shared adapter are removed in Dispose; both a connection and a
            // market initialization lead to a reload.
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnConnected += this.QuoteAdapter_OnConnected;
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnMarketInitialized += this.OnMarketInitialized;

            // The sizing below repeats the 24 by 276 calculation of the SizeChanged handler.
            TickColumnWidth = ShowTick == Visibility.Visible ? 300 : 0;
            var height = (int)(listBox.ActualHeight / 24);
            int column = (int)(listBox.ActualWidth / 276) == 0 ? 1 : (int)(listBox.ActualWidth / 276);
            RowWidth = listBox.ActualWidth / column - 16;
            showRows = height * column;
        }

        /// <summary>
        /// Marking the tunneling mouse-down handled keeps the ListBox from processing the click, so
        /// mouse clicks do not change the selection or scroll position.
        /// </summary>
        private void ListBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            //解决点击向上向下的箭头导致重新选中第一行的问题
            e.Handled = true;
        }

        //点击买卖盘跳转到对应时间的逐笔成交
        private void OnTickClicked(object sender, TickSelectEventArgs e)
        {
            // The tick supplies TimeStamp and Count as strings; JumpToTickTime parses them.
            this.JumpToTickTime(e.TickInfo.TimeStamp, e.TickInfo.Count);
        }

        //从指定索引开始加载一页数据
        private void NextPageItemDataBindOfCount(int count)
        {
            var tempList = new List<TranscationInfo>();

            // Returns when the window already starts at index 0. Otherwise the page is the
            // showRows trades beginning at count, and the window moves there with its end one page
            // past the start.
            if (curShowStartIndex <= 0)
            {
                return;
            }
            tempList = allDatas.Skip(count).Take(showRows).ToList();
            curShowStartIndex = count;
            //当前显示记录在表格中的结束索引
            curShowEndIndex = curShowStartIndex + showRows;

            this.lastTransaction = vmCollection.FirstOrDefault();
            this.CreateReturnVmsRenewAllContent(tempList);
            // The gray background and last-row arrow signal that newer trades exist below this
            // page.
            ListBoxBackground = gray1;
            ShowLastRowDownArrow();
        }

        /// <summary>
        /// 向前获取成交数据，直到覆盖指定的开始时间
        /// </summary>
        /// <param name="startTime"></param>
        /// <returns></returns>
        private List<TranscationInfo> GetTransactionsOfTickByTime(DateTime startTime)
        {
            // Runs on a pool thread from JumpToTickTime. Each batch of 200 is requested from the
            // current transactionCount offset and inserted ahead of the earlier batches with zero
            // prices dropped; the loop stops on an empty batch or once the earliest collected
            // trade is at or before startTime.
            List<TranscationInfo> transactionsSeconds = new List<TranscationInfo>();

            //记录全部数据
            List<TranscationInfo> allData = new List<TranscationInfo>();

            do
            {
                transactionsSeconds = GetNextTranscations(new QuoteCode(StockCode, MarketCode),
                                               transactionCount, 200);
                if (transactionsSeconds == null || transactionsSeconds.Count == 0)
                {
                    break;
                }
                allData.InsertRange(0, transactionsSeconds.Where(o => o.Price != decimal.Zero));
                // The offset advances by everything the adapter returned, not only the trades
                // kept.
                transactionCount += transactionsSeconds.Count;
            }
            while (allData.Count != 0 && allData[0].BusinessTime > startTime);

            return allData;
        }

        //根据时间查找在结果集中的索引位置
        private Tuple<int, int, int> FindFristAndLastBusinessIndexByTime(DateTime startTime, DateTime endTime, int businessCount)
        {
            // Each value starts at -1, which JumpToTickTime reads as no data.
            int firstIndex = -1;
            int lastIndex = -1;
            int countIndex = -1;

            List<TranscationInfo> linkedList;

            //截取目标时间段数据
            linkedList = allDatas.Where(o => (o.BusinessTime >= startTime && o.BusinessTime.AddMilliseconds(-o.BusinessTime.Millisecond) <= endTime)).ToList();

            // The filter keeps trades from startTime up to endTime, with milliseconds dropped
            // before the upper comparison so trades later within endTime's second still count.
            // Example: endTime 09:30:05 keeps a trade at 09:30:05.800.
            if (linkedList == null || linkedList.Count == 0)
            {
                return new Tuple<int, int, int>(firstIndex, lastIndex, countIndex);
            }

            var count = linkedList.Count;

            // Only the last businessCount matching trades are kept. Example: 10 matches and
            // businessCount 4 drop the first 6. A businessCount of 0 removes every match, so the
            // check below returns all -1.
            if (count > businessCount)
            {
                //只保留最后businessCount条数据
                for (int i = 0; i < count - businessCount; i++)
                {
                    linkedList.RemoveAt(0);
                }
            }
            //超出筛选条件
            if (linkedList == null || linkedList.Count == 0)
            {
                return new Tuple<int, int, int>(firstIndex, lastIndex, countIndex);
            }
            countIndex = linkedList.Count;

            // Positions in allDatas are found with Equals against the first and last kept trades;
            // the third value is how many trades were kept.
            firstIndex = allDatas.FindIndex(lTranscationInfo => lTranscationInfo.Equals(linkedList[0]));
            lastIndex = allDatas.FindIndex(lTranscationInfo => lTranscationInfo.Equals(linkedList[linkedList.Count - 1]));

            return new Tuple<int, int, int>(firstIndex, lastIndex, countIndex);
        }

        /// <summary>
        /// 筛选出来的数据向上加载
        /// </summary>
        /// <param name="firstIndex"></param>
        /// <param name="businessCount"></param>
        private void fillItemsControlTopShow(int firstIndex, int businessCount)
        {
            // Loads the page that begins at firstIndex, so its first businessCount rows are the
            // matched trades, and selects them.
            NextPageItemDataBindOfCount(firstIndex);

            for (int i = 0; i <= businessCount - 1; i++)
            {
                vmCollection[i].IsSelected = true;
            }
        }

        /// <summary>
        /// 跳转到Tick标记时间在指定条数的成交价数据
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="businessCount"></param>
        private async void JumpToTickTime(string dateTime, string businessCount)
        {
            _startDateTime = dateTime;
            // An unparsable count leaves _businessCount at 0, which ends the jump with nothing
            // selected.
            int.TryParse(businessCount, out _businessCount);
            // Earlier selections are cleared first, so only this jump's trades stay highlighted.
            vmCollection.ToList().ForEach(x => x.IsSelected = false);
            // The time text is left-padded to 9 characters and its first six read as hours,
            // minutes and seconds. Example: "93005123" becomes "093005123" and parses as 09:30:05
            // today, and the search window starts 3 seconds earlier at 09:30:02.
            var selectedDateTime = dateTime.ToString().PadLeft(9, '0');
            DateTime.TryParse($"{selectedDateTime.Substring(0, 2)}:{selectedDateTime.Substring(2, 2)}:{selectedDateTime.Substring(4, 2)}", out DateTime endTime);

            var startTime = endTime.AddSeconds(-3);

            // When the stored trades begin after the window start, older history is fetched off
            // the UI thread and merged first. With no stored trades nothing is fetched, and the
            // index lookup below finds no data.
            if (allDatas.Count > 0 && allDatas[0].BusinessTime > startTime)
            {
                // The await resumes on the calling context before the merge, so allDatas and the
                // window indices change there and not on the pool thread.
                List<TranscationInfo> list = await Task.Run(() => GetTransactionsOfTickByTime(startTime));

                MergeHistoryTransactions(list);
            }

            //获得索引
            Tuple<int, int, int> indexResult;
            indexResult = this.FindFristAndLastBusinessIndexByTime(startTime, endTime, _businessCount);

            //不存在数据
            if (-1 == indexResult.Item1)
            {
                // No trade in the window: nothing is selected and the page stays as it is.
                return;
            }

            int firstIndex = indexResult.Item1;
            int lastIndex = indexResult.Item2;
            int businessCount1 = indexResult.Item3;

            //如果目标起始结尾均在当前页
            if (curShowStartIndex <= firstIndex
                && curShowEndIndex >= lastIndex)
            {
                // Both ends are already on screen, so rows are selected by their offset from
                // curShowStartIndex; the bound check stops at the rows actually present.
                for (int i = firstIndex - curShowStartIndex; i <= lastIndex - curShowStartIndex; i++)
                {
                    if (i >= vmCollection.Count)
                        break;
                    vmCollection[i].IsSelected = true;
                }
                return;
            }

            if (curShowStartIndex > firstIndex)
            {
                // The match starts above the page. If it spans a page or more, the current rows
                // are all selected without moving; otherwise the page is reloaded to start at the
                // first match.
                if (businessCount1 >= showRows)
                {
                    vmCollection.ToList<QuaberixQuoteTransactionVM>().ForEach(x => x.IsSelected = true);
                }
                else
                {
                    fillItemsControlTopShow(firstIndex, businessCount1);
                }

            }
            else if (curShowEndIndex < lastIndex)
            {
                // The match ends below the page, so the page moves down until it ends at the last
                // match.
                fillItemsControlBottomShow(lastIndex, businessCount1);
            }
        }

        /// <summary>
        /// 筛选出来的数据向下加载
        /// </summary>
        /// <param name="lastIndex"></param>
        /// <param name="businessCount"></param>
        private void fillItemsControlBottomShow(int lastIndex, int businessCount)
        {
            var transactionsCount = allDatas.Count;
            var linkedList = new List<TranscationInfo>();

            // The window shifts by the distance from its end to lastIndex and keeps its length. If
            // that brings it within a page of the tail, the last page is shown instead and the
            // window is pinned to the tail.
            curShowStartIndex += lastIndex - curShowEndIndex;
            curShowEndIndex = lastIndex;

            if (curShowEndIndex + showRows >= transactionsCount - 1)
            {
                linkedList = allDatas.Skip(transactionsCount - showRows).Take(showRows).ToList();

                //移动到了最后一页
                curShowStartIndex = transactionsCount - 1 - showRows;
                curShowEndIndex = transactionsCount - 1;
            }
            else
            {
                linkedList = allDatas.Skip(curShowStartIndex).Take(showRows).ToList();
            }

            FetchElementsFromTransactionsCollectoionList(linkedList);

            // A match of a page or more selects every row.
            if (businessCount >= showRows)
            {
                vmCollection.ToList<QuaberixQuoteTransactionVM>().ForEach(x => x.IsSelected = true);
                return;
            }

            for (int i = vmCollection.Count - 1; i >= vmCollection.Count - businessCount + 1; i--)
            {
                vmCollection[i].IsSelected = true;
            }

            // At the tail the list returns to the newest-page look; otherwise the last row shows
            // the down arrow.
            if (curShowEndIndex >= transactionsCount - 1)
            {
                ResetShowDownArrow();
                ListBoxBackground = lightBlue;
            }
            else
            {
                ShowLastRowDownArrow();
            }
        }

        //生成当前页数据
        private void FetchElementsFromTransactionsCollectoionList(List<TranscationInfo> list)
        {
            // Rows are filled front to back: existing view models are updated property by
            // property, and new ones are appended past the end, up to showRows, so the ListBox
            // keeps the same row objects where it can.
            var selectedIndex = listBox.SelectedIndex;
            // An empty page clears all rows.
            if (list.Count == 0)
            {
                vmCollection.Clear();
                return;
            }
            lastTransaction = vmCollection.LastOrDefault();

            for (int i = 0; i < list.Count; i++)
            {
                if (i >= showRows)
                {
                    break;
                }
                var viewModel = CreateRowVM(list[i], latestPrice);
                lastTransaction = viewModel;
                if (vmCollection.Count <= i)
                {
                    vmCollection.Add(viewModel);
                }
                else
                {
                    vmCollection[i].Amount = viewModel.Amount;
                    vmCollection[i].AmountBrush = viewModel.AmountBrush;
                    vmCollection[i].IconPath = viewModel.IconPath;
                    vmCollection[i].IconSize = viewModel.IconSize;
                    vmCollection[i].Price = viewModel.Price;
                    vmCollection[i].PriceBrush = viewModel.PriceBrush;
                    vmCollection[i].Time = viewModel.Time;
                    vmCollection[i].TimeBrush = viewModel.TimeBrush;
                    vmCollection[i].TimeStamp = viewModel.TimeStamp;
                    vmCollection[i].TradeIndex = viewModel.TradeIndex;
                    vmCollection[i].TransIdentifyAM = viewModel.TransIdentifyAM;
                    vmCollection[i].Count = viewModel.Count;
                }
            }
            //为每个数据生成是否需要显示时间
            SetNextMinuteVisibility();

            // ItemsSource is assigned the same collection again after the fill.
            listBox.ItemsSource = vmCollection;
        }

        //从尾部向前生成当前页数据
        private void CreateReturnVmsRenewAllContent(List<TranscationInfo> list)
        {
            var selectedIndex = listBox.SelectedIndex;
            // Selection is cleared first; callers select matches again afterwards.
            vmCollection.ToList().ForEach(x => x.IsSelected = false);

            if (list.Count == 0)
            {
                vmCollection.Clear();
                return;
            }

            // Extra rows are trimmed from the top, so a shorter page keeps the remaining rows for
            // in-place updates. Example: 50 rows and a 30-item page remove 20 from the top, then
            // all 30 are overwritten.
            if (vmCollection.Count > list.Count)
            {
                //多出的行从头部删除
                var copies = vmCollection.Count - list.Count;
                for (int i = 0; i < copies; i++)
                {
                    vmCollection.RemoveAt(0);
                }
            }

            // Fewer rows than items: the list is emptied and rebuilt.
            if (vmCollection.Count < list.Count)
            {
                vmCollection.Clear();
            }

            var length = list.Count;
            // Filling runs from the last item back to the first. During a rebuild each new row is
            // inserted at index 0, so the final order matches the list; when the counts match, row
            // i is overwritten by item i.
            for (int i = length - 1; i >= 0; i--)
            {
                if (i >= showRows)
                {
                    break;
                }
                var newVM = CreateRowVM(list[i], latestPrice);
                lastTransaction = newVM;
                if (vmCollection.Count < length)
                {
                    vmCollection.Insert(0, newVM);
                }
                else
                {
                    vmCollection[i].Amount = newVM.Amount;
                    vmCollection[i].AmountBrush = newVM.AmountBrush;
                    vmCollection[i].IconPath = newVM.IconPath;
                    vmCollection[i].IconSize = newVM.IconSize;
                    vmCollection[i].Price = newVM.Price;
                    vmCollection[i].PriceBrush = newVM.PriceBrush;
                    vmCollection[i].Time = newVM.Time;
                    vmCollection[i].TimeBrush = newVM.TimeBrush;
                    vmCollection[i].TimeStamp = newVM.TimeStamp;
                    vmCollection[i].TradeIndex = newVM.TradeIndex;
                    vmCollection[i].TransIdentifyAM = newVM.TransIdentifyAM;
                    vmCollection[i].Count = newVM.Count;
                    vmCollection[i].ShowDownArrow = newVM.ShowDownArrow;
                }
            }

            // Minute prefixes are recomputed for the whole page, the first row against the trade
            // just before the window.
            SetNextMinuteVisibility();

            listBox.ItemsSource = vmCollection;
        }

        /// <summary>
        /// 添加逐笔成交数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="refPrice"></param>
        private void UpdateTransaction(TranscationInfo transaction, decimal? refPrice)
        {
            //价格为0的成交数据不添加
            if (decimal.Zero == transaction.Price)
            {
                return;
            }

            //序号小于已添加到列表中的最后一条成交记录的数据丢弃
            if (judgeRepeat(transaction))
            {
                return;
            }

            #region 早盘晚盘时间计算

            // The trade is compared with the newest visible row of the same TransIdentifyAM, so
            // the two kinds each keep their own increasing TradeIndex sequence; a trade at or
            // below that row's index is dropped.
            QuaberixQuoteTransactionVM latestVm = null;
            if (transaction.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)
            {
                //早盘
                latestVm = this.vmCollection.LastOrDefault(t => t.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify);
            }
            else
            {
                //晚盘
                latestVm = this.vmCollection.LastOrDefault(t => t.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify);
            }

            //新加的数据序号小于当前已有的序号，则跳出
            if (latestVm != null && latestVm.TradeIndex >= transaction.TradeIndex)
            {
                return;
            }

            #endregion

            // The title price updates even when the check below keeps the row out of the list.
            UpdateLastPrice(transaction.Price);

            // When the newest visible row of this kind has a lower TradeIndex than the last stored
            // trade, the page is not at the tail of allDatas and no row is added; AddTrans still
            // stores the trade.
            if (latestVm != null && 0 < allDatas.Count)
            {
                //时间必须从小到大排列
                if (latestVm.TradeIndex < allDatas[allDatas.Count - 1].TradeIndex)
                {
                    return;
                }
            }

            var newVM = CreateRowVM(transaction, refPrice);

            // The row is appended, the top row drops out once the page is full, and both window
            // indices advance by one to follow the new tail.
            AddDataView(vmCollection.Count, newVM);

            curShowStartIndex++;
            curShowEndIndex++;

            // Only the new last row's minute prefix needs recomputing.
            SetLastRowMinuteVisibility();
        }

        /// <summary>
        /// 判断是否已经添加到全量数据的队列里   
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        private bool judgeRepeat(TranscationInfo transaction)
        {
            // Only the last stored TradeIdentify trade is checked: an incoming trade whose
            // TradeIndex is at or below it counts as a repeat, whatever its own kind. With no
            // store, or no TradeIdentify entry, nothing is a repeat.
            Boolean flag = false;
            //序号小于已添加的最后一条早盘成交记录的数据丢弃    
            if (allDatas != null && allDatas.Count > 0)
            {
                var allTransaction = allDatas.LastOrDefault(t => t.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify);
                if (allTransaction != null && allTransaction.TradeIndex >= transaction.TradeIndex)
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// 向上移动一行
        /// </summary>
        private void MoveToUpDataToVmTransactions()
        {
            // At the first stored trade there is nothing above to show.
            if (curShowStartIndex <= 0)
            {
                return;
            }
            // The trade just above the window is inserted at the top and the bottom row removed,
            // so the page scrolls one row and keeps its size.
            var head = GetTransactionAt(curShowStartIndex - 1);

            curShowStartIndex--;
            curShowEndIndex--;

            var tailTransactionVm = vmCollection.FirstOrDefault();
            var tempVm = CreateRowVM(head, latestPrice);

            vmCollection.Insert(0, tempVm);
            //最后一行需要移除
            vmCollection.RemoveAt(vmCollection.Count - 1);

            // Selection stays on the first row, and the gray background and last-row arrow mark
            // the page as history.
            listBox.SelectedIndex = 0;
            ListBoxBackground = gray1;
            ShowLastRowDownArrow();
            // Only row 1 needs comparing with its new neighbour above.
            SetSecondRowMinuteVisibility();
        }

        private void ResetShowDownArrow()
        {
            if (vmCollection != null)
            {
                // Hides the arrow on every row; used when the page reaches the tail and before one
                // arrow is shown.
                foreach (var v in vmCollection)
                {
                    v.ShowDownArrow = Visibility.Hidden;
                }
            }
        }

        //最后一行显示向下箭头
        private void ShowLastRowDownArrow()
        {
            // At most one row, the last, shows the down arrow.
            if (vmCollection != null && vmCollection.Count > 0)
            {
                ResetShowDownArrow();
                vmCollection[vmCollection.Count - 1].ShowDownArrow = Visibility.Visible;
            }
        }

        /// <summary>
        /// 按索引取全部数据中的一条，索引越界时取边界值
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private TranscationInfo GetTransactionAt(int index)
        {
            // Out-of-range indices are clamped to the first or last trade, so asking for the trade
            // before index 0 returns the first trade itself.
            if (index >= allDatas.Count)
            {
                index = allDatas.Count - 1;
            }
            if (index < 0)
            {
                index = 0;
            }
            return allDatas[index];
        }

        /// <summary>
        /// 最后一行前缀
        /// </summary>
        private void SetLastRowMinuteVisibility()
        {
            // Compares the ToShortTimeString text of the last two rows, and the prefix shows only
            // when they differ; a single row is left unchanged.
            if (vmCollection.Count > 1)
            {
                vmCollection[vmCollection.Count - 1].IsNextMinute =
                    vmCollection[vmCollection.Count - 1].TimeStamp.ToShortTimeString() == vmCollection[vmCollection.Count - 2].TimeStamp.ToShortTimeString()
                    ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// 在向上滚动的时候，刷新第1行的前缀
        /// </summary>
        private void SetSecondRowMinuteVisibility()
        {
            // Needs at least three rows.
            if (vmCollection.Count > 2)
            {
                vmCollection[1].IsNextMinute = vmCollection[0].TimeStamp.ToShortTimeString() == vmCollection[1].TimeStamp.ToShortTimeString()
                    ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// 显示最新一页数据
        /// </summary>
        private void MoveToLatest()
        {
            // Without a security nothing is redrawn; an empty store empties the list.
            if (StockCode == null)
            {
                return;
            }
            int count = allDatas.Count;
            if (count == 0)
            {
                if (vmCollection != null)
                {
                    vmCollection.Clear();
                }
                return;
            }
            // The window covers the last showRows trades. Example: 230 stored and showRows 50 give
            // start 180 and end 229; with 30 stored, start 0 and end 29.
            curShowStartIndex = count < showRows ? 0 : count - showRows;
            curShowEndIndex = count - 1;
            var tempList = allDatas.Skip(curShowStartIndex).Take(showRows).ToList();
            if (tempList == null || tempList.Count == 0)
            {
                if (vmCollection != null)
                {
                    vmCollection.Clear();
                }
                return;
            }
            CreateReturnVmsRenewAllContent(tempList);
            // The light blue background marks that the newest trade is on screen.
            ListBoxBackground = lightBlue;
        }
        #endregion

        #region 私有函数

        /// <summary>
        /// 鼠标滚轮翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel up pages back and wheel down pages forward; one notch moves a whole page.
            if (e.Delta > 0)
            {
                //向上滚动
                MovePageUp();
            }
            else
            {
                //向下滚动
                MovePageDown();
            }
            // Handled keeps the ListBox from scrolling on its own; paging is done only by
            // replacing rows.
            e.Handled = true;
        }

        //键盘按键事件
        private void ListBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys move one row and Page keys one page; handled keys do not reach the
            // ListBox's default navigation, and other keys pass through.
            switch (e.Key)
            {
                case Key.Up:
                    MoveToUp();
                    e.Handled = true;
                    break;
                case Key.Down:
                    MoveToDown();
                    e.Handled = true;
                    break;
                case Key.PageUp:
                    MovePageUp();
                    e.Handled = true;
                    break;
                case Key.PageDown:
                    MovePageDown();
                    e.Handled = true;
                    break;
            }
        }        

        //刷新每行是否显示分钟前缀
        private void SetNextMinuteVisibility()
        {
            // A row shows its minute prefix when its ToShortTimeString text differs from the row
            // above.
            if (vmCollection == null || vmCollection.Count < 1)
            {
                return;
            }

            //第一行与当前页之前的一条数据比较
            var lastData = GetTransactionAt(curShowStartIndex - 1);
            // The first row is compared with the trade just before the window; when the page
            // starts at index 0, GetTransactionAt clamps to that row's own trade, so its prefix is
            // hidden.
            if (lastData != null)
            {
                if (vmCollection[0].TimeStamp.ToShortTimeString() !=
                    lastData.BusinessTime.ToShortTimeString())
                {
                    //应该显示
                    vmCollection[0].IsNextMinute = Visibility.Visible;
                }
                else
                {
                    //不应该显示
                    vmCollection[0].IsNextMinute = Visibility.Collapsed;
                }
            }

            for (int i = 1; i < vmCollection.Count; i++)
            {
                if (vmCollection[i].TimeStamp.ToShortTimeString() !=
                    vmCollection[i - 1].TimeStamp.ToShortTimeString())
                {
                    vmCollection[i].IsNextMinute = Visibility.Visible;
                }
                else
                {
                    vmCollection[i].IsNextMinute = Visibility.Collapsed;
                }
            }
        }

        //整体移动一行数据
        private void ShiftRows(QuaberixQuoteTransactionVM newRow, ObservableCollection<QuaberixQuoteTransactionVM> rows, bool isUp)
        {
            if (isUp)
            {
                for (int i = rows.Count - 1; i >= 1; i--)
                {
                    CopyRow(rows[i], rows[i - 1]);
                }
                CopyRow(rows[0], newRow);
                return;
            }
            for (int i = 0; i < rows.Count - 1; i++)
            {
                CopyRow(rows[i], rows[i + 1]);
            }
            CopyRow(rows[rows.Count - 1], newRow);
        }

        //复制一行的显示数据
        private void CopyRow(QuaberixQuoteTransactionVM target, QuaberixQuoteTransactionVM source)
        {
            target.Amount = source.Amount;
            target.AmountBrush = source.AmountBrush;
            target.IconPath = source.IconPath;
            target.IconSize = source.IconSize;
            target.Price = source.Price;
            target.PriceBrush = source.PriceBrush;
            target.Time = source.Time;
            target.TimeBrush = source.TimeBrush;
            target.TimeStamp = source.TimeStamp;
            target.TradeIndex = source.TradeIndex;
            target.TransIdentifyAM = source.TransIdentifyAM;
            target.Count = source.Count;
        }

        // 向上移动一行，到达头部时加载历史数据
        private async void MoveToUp()
        {
            // With no selection the first Up press only selects the top row.
            if (listBox.SelectedIndex < 0)
            {
                listBox.SelectedIndex = 0;
            }
            else if (listBox.SelectedIndex == 0)
            {
                //针对第一个数据
                if (curShowStartIndex > 0)
                {
                    MoveToUpDataToVmTransactions();
                }
                else
                {
                    // At the first stored trade, older history is loaded on a pool thread and
                    // merged, which moves curShowStartIndex past 0 so the one-row scroll can
                    // proceed; if nothing older comes back it stays at 0 and the scroll does
                    // nothing.
                    var list = await Task.Run(() => LoadHistoryForMoveUp());
                    MergeHistoryTransactions(list);
                    MoveToUpDataToVmTransactions();
                }
            }
            else
            {
                // Inside the page only the selection moves up.
                listBox.SelectedIndex--;
            }
        }

        // 向下移动一行
        private void MoveToDown()
        {
            // The page scrolls only from the last row; elsewhere only the selection moves down.
            if (listBox.SelectedIndex == vmCollection.Count - 1)
            {
                var tail = new TranscationInfo();
                if (curShowEndIndex >= allDatas.Count - 1)
                {
                    //已经是最后一个数据
                    return;
                }

                // The trade after the window is appended and the top row removed, keeping the page
                // size.
                tail = GetTransactionAt(curShowEndIndex + 1);

                curShowStartIndex++;
                curShowEndIndex++;

                var last = vmCollection.LastOrDefault();
                var tempVm = CreateRowVM(tail, latestPrice);

                vmCollection.Insert(vmCollection.Count, tempVm);
                vmCollection.RemoveAt(0);

                listBox.SelectedIndex = vmCollection.Count - 1;

                // Reaching the tail restores the newest-page look.
                if (curShowEndIndex == allDatas.Count - 1)
                {
                    ResetShowDownArrow();
                    ListBoxBackground = lightBlue;
                }
                else
                {
                    ShowLastRowDownArrow();
                }
            }
            else
            {
                listBox.SelectedIndex++;
            }
            // The last row's prefix is recomputed after either branch.
            SetLastRowMinuteVisibility();

        }

        //向上翻页，数据不足时先加载历史数据
        private async void MovePageUp()
        {
            // When less than a full page of stored trades lies above, older history is loaded on a
            // pool thread and merged first, which raises both window indices by the number of
            // trades inserted.
            if (curShowStartIndex - showRows <= 0)
            {
                var list = await Task.Run(() => LoadHistoryForPageUp());
                MergeHistoryTransactions(list);
            }
            PageUpDataBind();
        }

        //向上翻页显示数据
        private void PageUpDataBind()
        {
            var tempList = new List<TranscationInfo>();
            // At index 0 there is nothing above.
            if (curShowStartIndex <= 0)
            {
                return;
            }

            // If the previous page would run past the start, the first showRows trades are shown;
            // otherwise the window moves back one page. Example: start 180, end 229 and showRows
            // 50 give trades 130 to 179.
            if (curShowStartIndex - showRows <= 0)
            {
                tempList = allDatas.Take(showRows).ToList();
                curShowStartIndex = 0;
                curShowEndIndex = showRows;
            }
            else
            {
                tempList = allDatas.Skip(curShowStartIndex - showRows).Take(showRows).ToList();
                curShowStartIndex -= showRows;
                curShowEndIndex -= showRows;
            }

            lastTransaction = vmCollection.FirstOrDefault();
            CreateReturnVmsRenewAllContent(tempList);
            // Gray background and arrow mark history, and the first row is selected.
            ListBoxBackground = gray1;
            ShowLastRowDownArrow();

            listBox.SelectedIndex = 0;
        }

        //向下翻页显示数据
        private void MovePageDown()
        {
            int pageSize = showRows;
            var tempList = new List<TranscationInfo>();
            int transactionsCount = allDatas.Count;
            // Already at the tail: there is nothing to page.
            if (curShowEndIndex >= transactionsCount - 1)
            {
                return;
            }

            // If the next page would reach the tail, the last page is shown and the window pinned
            // there; otherwise the next page starts right after the current end. Example: 230
            // trades, end 129, page 50: 179 is below 229, so trades 130 to 179 follow, and from
            // end 179 the next step pins to the tail.
            if (curShowEndIndex + pageSize >= transactionsCount - 1)
            {
                tempList = allDatas.Skip(transactionsCount - pageSize).Take(pageSize).ToList();
                curShowStartIndex = transactionsCount - 1 - pageSize;
                curShowEndIndex = transactionsCount - 1;
            }
            else
            {
                tempList = allDatas.Skip(curShowEndIndex + 1).Take(pageSize).ToList();
                curShowStartIndex += pageSize;
                curShowEndIndex += pageSize;
            }

            FetchElementsFromTransactionsCollectoionList(tempList);

            if (curShowEndIndex >= transactionsCount - 1)
            {
                ResetShowDownArrow();
                ListBoxBackground = lightBlue;
            }
            else
            {
                ShowLastRowDownArrow();
            }

            // Selection lands on the last row, so the Down key continues from there.
            listBox.SelectedIndex = vmCollection.Count - 1;
        }

        /// <summary>
        /// 从指定位置获取指定条数的逐笔成交
        /// </summary>
        /// <param name="quoteCode"></param>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private List<TranscationInfo> GetNextTranscations(QuoteCode quoteCode, int startIndex, int count)
        {
            // A null code yields an empty list. Adapter exceptions are logged and also yield an
            // empty list, which ends the history loops that call this.
            var list = new List<TranscationInfo>();
            if (quoteCode == null)
            {
                return list;
            }
            try
            {
                list = QUABERIX.Core.QuaberixContext.QuoteAdapter.GetL2Transcation(quoteCode, startIndex, count).ToList();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "", HSLogLevel.Error);
                return list;
            }
            return list;
        }

        /// <summary>
        /// 加载历史逐笔成交，直到满一页且不在同一时间
        /// </summary>
        /// <returns></returns>
        private List<TranscationInfo> LoadHistoryTransactions()
        {
            // Runs on a pool thread through the LoadHistoryFor helpers. Batches of 200 from the
            // transactionCount offset are prepended with zero prices dropped, until a batch comes
            // back empty or the result holds at least showRows trades whose first and last
            // BusinessTime differ.
            List<TranscationInfo> allData = new List<TranscationInfo>();
            List<TranscationInfo> transactions = new List<TranscationInfo>();
            do
            {
                transactions = GetNextTranscations(new QuoteCode(StockCode, MarketCode), transactionCount, 200);
                if (transactions == null || transactions.Count == 0)
                {
                    break;
                }
                allData.InsertRange(0, transactions.Where(o => o.Price != decimal.Zero));
                // The offset grows by the full batch size, not only by the trades kept.
                transactionCount += transactions.Count;
            }
            while (allData.Count < showRows || allData[0].BusinessTime == allData[allData.Count - 1].BusinessTime);
            return allData;
        }

        /// <summary>
        /// 将历史数据插入到全部数据的头部
        /// </summary>
        /// <param name="list"></param>
        private void MergeHistoryTransactions(List<TranscationInfo> list)
        {
            // Items are walked from last to first and each inserted at index 0, so the fetched
            // order is kept in front of the stored trades. An item is skipped when its TradeIndex
            // is at or above the first stored trade of the same TransIdentifyAM; with no stored
            // trade of that kind the nullable comparison is false and it is inserted.
            int insertCount = 0;
            lock (transcationFetchLocker)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    var transaction = list[i];
                    if (allDatas.Count != 0)
                    {
                        if (transaction.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify)
                        {
                            uint? firstIndex = allDatas.FirstOrDefault(t => t.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify)?.TradeIndex;
                            if (transaction.TradeIndex >= firstIndex)
                            {
                                continue;
                            }
                        }
                        if (transaction.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)
                        {
                            uint? firstIndex = allDatas.FirstOrDefault(t => t.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)?.TradeIndex;
                            if (transaction.TradeIndex >= firstIndex)
                            {
                                continue;
                            }
                        }
                    }
                    allDatas.Insert(0, transaction);
                    insertCount++;
                }
                // Example: stored 101 and 102, fetched 98 to 101 of the same kind: 101 is skipped
                // and 100, 99, 98 are inserted, giving 98 to 102, and both window indices increase
                // by 3 so the same trades stay on screen.
                curShowStartIndex += insertCount;
                curShowEndIndex += insertCount;
            }
        }

        /// <summary>
        /// 更新标题的最新价和涨跌幅
        /// </summary>
        /// <param name="price"></param>
        private void UpdateLastPrice(decimal price)
        {
            // A zero price shows NullDisplayString for both price and change, in the normal color.
            if (decimal.Zero == price)
            {
                Price = NullDisplayString;
                ChangePct = NullDisplayString;
                TitlePriceForeground = ValueNormalBrush;
                return;
            }
            Price = price.ToString(priceFormat);
            // The change is measured against latestPrice, the snapshot reference; without it the
            // base is the price itself and the change is zero. Example: base 10 and price 10.5
            // give change 0.5 and changePct 5, so the positive branch runs and the title gets the
            // up brush.
            decimal basePrice = latestPrice ?? price;
            decimal change = decimal.Zero == price ? decimal.Zero : price - basePrice;
            decimal changePct = basePrice == decimal.Zero ? decimal.Zero : change * 100 / basePrice;
            if (changePct > decimal.Zero)
            {
                ChangePct = string.Format("", "", changePct.ToString("0"), "");
            }
            else if (changePct < decimal.Zero)
            {
                ChangePct = string.Format("", changePct.ToString("0"), "");
            }
            else
            {
                ChangePct = "";
            }
            // The title color follows the sign of the absolute change.
            TitlePriceForeground = CalUpDownBrush(change);
        }

        /// <summary>
        /// 加载快照和逐笔成交数据
        /// </summary>
        private async void PushTransaction()
        {
            // Cancelling the old token marks any still-running load from an earlier switch as
            // stale; its continuation checks its own token after the await and returns.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;

            // The cached snapshot, when present, supplies the reference price, price format, title
            // and first title price before any trades are loaded.
            var snapshot = QUABERIX.Core.QuaberixContext.QuoteAdapter.GetSnapshotByCache(StockCode, MarketCode);
            if (snapshot != null)
            {
                latestPrice = snapshot.ChangeBasePrice;
                priceFormat = snapshot.MarketInfo == null ? "0" : string.Format("", snapshot.MarketInfo.PricePrecision);
                TitleName = string.Format("", snapshot.Name, snapshot.ProdCode, "");
                UpdateLastPrice(snapshot.LastPrice);
            }

            // History is fetched on a pool thread, and the continuation resumes on the calling
            // context.
            var list = await Task.Run(() => LoadHistoryForPush());
            if (token.IsCancellationRequested)
            {
                return;
            }
            // No history returned: the rows are cleared.
            if (list == null || list.Count <= 0)
            {
                if (vmCollection != null)
                {
                    vmCollection.Clear();
                }
                return;
            }

            MergeHistoryTransactions(list);

            int count = allDatas.Count;
            if (count == 0)
            {
                if (vmCollection != null)
                {
                    vmCollection.Clear();
                }
                return;
            }
            // Same newest-page window as MoveToLatest.
            curShowStartIndex = count < showRows ? 0 : count - showRows;
            curShowEndIndex = count - 1;
            var tempList = allDatas.Skip(curShowStartIndex).Take(showRows).ToList();
            if (tempList == null || tempList.Count == 0)
            {
                if (vmCollection != null)
                {
                    vmCollection.Clear();
                }
                return;
            }
            CreateReturnVmsRenewAllContent(tempList);
            ListBoxBackground = lightBlue;
        }

        /// <summary>
        /// 返回按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReturnBtn_Click(object sender, RoutedEventArgs e)
        {
            ((UIElement)this).Visibility = Visibility.Collapsed;
            // The control hides itself first; the event carries the product code with MarketCode
            // filled from StockCodeKey.Mic, and any exception from handlers is logged instead of
            // propagated.
            if (null != StockCodeKey)
            {
                try
                {
                    OnBackSpaceClicked(new BackSpaceEventArgs(new QuoteCode
                    {
                        ProdCode = StockCodeKey.ProdCode,
                        MarketCode = StockCodeKey.Mic
                    }));
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, $"QuaberixQuoteTransactionDetail_ComponentContentInitialized_ex:", HSLogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Drops the current security by unsubscribing and emptying the stored trades, without
        /// changing StockCodeKey.
        /// </summary>
        public void Clear()
        {
            this.SetQuoteCode(null);
        }

        /// <summary>
        /// Gets the ico path.
        /// </summary>
        /// <param name="direct">The direct.</param>
        /// <returns></returns>
        private string GetIcoPath(DealDirection direct)
        {
            // Pack URIs into this component's assembly: Buy and Sell each get their own image, any
            // other direction the circle icon.
            if (direct == DealDirection.Buy)
            {
                return @"/QUABERIX.Component.Quote;component/Image/ARed.png";
            }
            if (direct == DealDirection.Sell)
            {
                return @"/QUABERIX.Component.Quote;component/Image/AGreen.png";
            }
            return @"/QUABERIX.Component.Quote;component/Image/NCircularIcon.png";
        }

        /// <summary>
        /// 逐笔成交的逻辑控制
        /// </summary>
        /// <param name="quotCode"></param>
        /// <param name="forceStockSwitch"></param>
        private void SetQuoteCode(QuoteCode quotCode, bool forceStockSwitch = false)
        {
            // Calls made before the template is initialized are ignored;
            // OnComponentContentInitialized applies StockCodeKey afterwards.
            if (!IsComponentContentInitialized)
            {
                return;
            }

            try
            {
                // The tick panel always gets the same code, null included.
                Tick.StockCodeKey = quotCode;

                // A missing or incomplete code unsubscribes the old security, empties the store
                // under the lock and blanks the codes; the visible rows are not cleared here.
                if (null == quotCode || string.IsNullOrEmpty(quotCode.ProdCode) || string.IsNullOrEmpty(quotCode.MarketCode))
                {
                    if (!string.IsNullOrWhiteSpace(StockCode) && !string.IsNullOrWhiteSpace(MarketCode))
                        L2Unsubscribe(StockCode, MarketCode);

                    lock (transcationFetchLocker)
                    {
                        allDatas.Clear();
                    }

                    lastTransaction = null;

                    //清除逐笔数据
                    StockCode = string.Empty;
                    MarketCode = string.Empty;
                    Mic = string.Empty;
                    return;
                }

                // The same product and market are ignored unless forced, as on reconnection.
                if (!forceStockSwitch && quotCode.ProdCode == StockCode && quotCode.MarketCode == MarketCode)
                {
                    return;
                }

                if (!string.IsNullOrWhiteSpace(StockCode) && !string.IsNullOrWhiteSpace(MarketCode))
                    L2Unsubscribe(StockCode, MarketCode);

                // A switch always leaves pause mode, so the new security's trades show live.
                if (isPause)
                {
                    HsButton1.IconResourceKey = QUABERIX.Common.Keys.Alias.Pause;
                    isPause = false;
                }
                lock (transcationFetchLocker)
                {
                    allDatas.Clear();
                }

                lastTransaction = null;
                StockCode = quotCode.ProdCode;
                MarketCode = quotCode.MarketCode;
                Mic = quotCode.Mic;
                // History requests for the new security start again from offset 0.
                transactionCount = 0;
                // The subscription is queued before the history load starts, and both run
                // asynchronously.
                L2Subscribe(StockCode, MarketCode);
                PushTransaction();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, $"组件逐笔成交逻辑错误:", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 市场初始化完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="serverInfo"></param>
        /// <param name="marketInfo"></param>
        private void OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            // The adapter event is passed to the control's Dispatcher, and only a market whose Mic
            // matches the current one triggers a reload.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (marketInfo.Mic != Mic)
                {
                    return;
                }
                Reload();
            }));
        }

        /// <summary>
        /// 行情连接成功
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="serverInfo"></param>
        /// <param name="status"></param>
        private void QuoteAdapter_OnConnected(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            // Reloads through ReloadOnConnected, which forces the switch because the code itself
            // has not changed.
            Dispatcher.BeginInvoke(new Action(ReloadOnConnected));
        }

        /// <summary>
        /// 消息处理
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // A theme change reloads everything, so rows are rebuilt with the brush values current
            // at that moment.
            Reload();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Undoes the subscriptions made in the constructor and DataBindInit and cancels the L2
            // subscription; L2Unsubscribe skips empty codes.
            UcfContext.EventAggregator.Unsubscribe(this);
            SizeChanged -= QuaberixQuoteTransactionDetail_SizeChanged;
            L2Unsubscribe(StockCode, MarketCode);

            if (null != listBox)
            {
                listBox.PreviewKeyDown -= ListBox_PreviewKeyDown;
                listBox.PreviewMouseDown -= ListBox_PreviewMouseDown;
                listBox.PreviewMouseWheel -= ListBox_PreviewMouseWheel;
            }

            if (null != HsButton1)
            {
                HsButton1.Click -= HSButton1_Click;
            }

            if (null != returnBtn)
            {
                returnBtn.Click -= ReturnBtn_Click;
            }

            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnL2TranscationPublish -= this.OnL2TranscationPublish;
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnConnected -= this.QuoteAdapter_OnConnected;
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnMarketInitialized -= this.OnMarketInitialized;
            allDatas?.Clear();
        }

        private List<TranscationInfo> LoadHistoryForMoveUp()
        {
            // The three LoadHistoryFor helpers each return LoadHistoryTransactions.
            return LoadHistoryTransactions();
        }

        private List<TranscationInfo> LoadHistoryForPageUp()
        {
            return LoadHistoryTransactions();
        }

        private List<TranscationInfo> LoadHistoryForPush()
        {
            return LoadHistoryTransactions();
        }

        private void ReloadOnConnected()
        {
            // With no StockCodeKey there is nothing to restore.
            if (null != StockCodeKey)
            {
                SetQuoteCode(StockCodeKey, true);
            }
        }
        #endregion
    }
}
