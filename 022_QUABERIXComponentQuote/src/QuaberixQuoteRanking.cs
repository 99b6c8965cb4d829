/*
 * Shows a live, server-sorted ranking of the products in the block codes of BlockCodeList, holding
 * at most MaxRecordCount rows in mRankings, which is the ListBox's ItemsSource. A block change, a
 * connection or a market initialization runs StartUpdatingData, which counts the products and has
 * LoadMoreData fetch the first page of FetchRecordCount sorted rows on a worker thread;
 * mouse-wheel and key paging at either edge of the window fetch further pages, with wrap-around.
 * Only rows in the viewport hold quote subscriptions, tracked in mSubscribedStock, and published
 * snapshots update those rows. A DispatcherTimer calls ReceiptServer, which re-fetches the whole
 * window and overwrites rows in place. The context menu adds or removes the stock from individual
 * groups. OnComponentContentInitialized must find the template parts before any loading happens.
 */
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using QUABERIX.Component.Quote;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Ranking list control. It receives theme messages through the event aggregator and must be
    /// disposed to detach from the adapter-level and individual-manager events that its constructor
    /// subscribes to.
    /// </summary>
    public class QuaberixQuoteRanking : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// Cap on rows kept in mRankings. After a page is added, the surplus is trimmed from the
        /// opposite end, and ReceiptServer fetches at most this many rows.
        /// </summary>
        public const int MaxRecordCount = 300;
        /// <summary>
        /// Page size of every LoadMoreData fetch. SubscribeDown also uses it to work out where a
        /// backward page starts.
        /// </summary>
        public const int FetchRecordCount = 100;

        /// <summary>
        /// Holds the "add to group" submenu. Group events and the menu-opening handler rebuild its
        /// children, and it stays null unless ShowIndividualGroup was true during initialization.
        /// </summary>
        private MenuItem mAddIndividualMenuItem;
        private MenuItem mAddNewGroupItem;
        /// <summary>
        /// Despite its name, holds the "remove from group" submenu, filled only with the groups
        /// that already contain the menu stock.
        /// </summary>
        private MenuItem mAddGroupItem;
        private ListBox mRankingList;
        private ScrollViewer mScrollViewer;
        private DispatcherTimer mTimer;
        /// <summary>
        /// Becomes true only after both template parts are found. Until then ReceiptServer does
        /// nothing.
        /// </summary>
        private bool mLoadMoreTag = false;

        /// <summary>
        /// Field names requested from GetSortGroup. OnSortColumnChange rebuilds the list, and the
        /// sort column is always its last entry. The constructor's SortColumn assignment fills it
        /// before any fetch.
        /// </summary>
        private List<string> columns;
        /// <summary>
        /// Rows currently visible in the viewport that hold live quote subscriptions.
        /// ScrollViewer_ScrollChanged replaces the list wholesale. Deactivation, activation and
        /// Dispose use it to unsubscribe or resubscribe the same codes.
        /// </summary>
        private List<QuaberixQuoteRankingVM> mSubscribedStock;
        /// <summary>
        /// A contiguous window of the server ranking in ascending Index order. Index is the 1-based
        /// rank, so server position p appears with Index p + 1.
        /// </summary>
        private readonly ObservableCollection<QuaberixQuoteRankingVM> mRankings;
        /// <summary>
        /// Starts signaled. LoadMoreData resets it while a page loads and sets it again in its
        /// finally block, and SubscribeDown does nothing while it is reset, so wheel and key paging
        /// cannot start overlapping page loads.
        /// </summary>
        private ManualResetEventSlim mLoadingEvent;
        /// <summary>
        /// Created by each ReceiptServer call. Cancelling it, whether from LoadMoreData or from a
        /// newer refresh, makes a refresh result that arrives later get dropped instead of
        /// overwriting rows by position.
        /// </summary>
        private CancellationTokenSource mRefreshTokenSource;
        /// <summary>
        /// Copy of the selected row's codes and name, taken when the context menu opens. Every menu
        /// click handler except the dynamic group items added by OnAddIndividualGroup acts on this
        /// copy.
        /// </summary>
        private QuaberixQuoteRankingVM mMenuStock;

        public QuaberixQuoteRankingVM SelectedItem
        {
            // Null until the template's ListBox has been found, and null when the selection is not
            // a ranking row.
            get { return mRankingList?.SelectedItem as QuaberixQuoteRankingVM; }
        }
        public List<QuaberixQuoteRankingVM> RankingList
        {
            // Returns a new list on each call, so callers may enumerate it while the control keeps
            // changing mRankings.
            get { return mRankings.ToList(); }
        }

        /// <summary>
        /// When true (the default), deactivation unsubscribes the visible rows and stops the timer,
        /// and RefreshData only re-subscribes while the component is active. When false,
        /// subscriptions are kept regardless of activation.
        /// </summary>
        public static DependencyProperty EnableActiveAndDeActiveProperty =
            DependencyProperty.Register("EnableActiveAndDeActive", typeof(bool), typeof(QuaberixQuoteRanking),
                new PropertyMetadata(true));
        /// <summary>
        /// 使能激活和非激活, 非激活情况不进行行情刷新
        /// </summary>
        public bool EnableActiveAndDeactive
        {
            get { return (bool)GetValue(EnableActiveAndDeActiveProperty); }
            set { SetValue(EnableActiveAndDeActiveProperty, value); }
        }

        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register("ItemHeight", typeof(double), typeof(QuaberixQuoteRanking), new PropertyMetadata(24d));
        /// <summary>
        /// 条目高度
        /// </summary>
        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        public static readonly DependencyProperty ItemMinHeightProperty =
            DependencyProperty.Register("ItemMinHeight", typeof(double), typeof(QuaberixQuoteRanking), new PropertyMetadata(24d,ItemMinHeightChange));

        /// <summary>
        /// Recomputes the stretched row height only once the content is initialized, because
        /// CalculateItemHeight reads mRankingList and cannot run before the template part exists.
        /// </summary>
        private static void ItemMinHeightChange(DependencyObject obj,DependencyPropertyChangedEventArgs args)
        {
            if (obj is QuaberixQuoteRanking vm)
            {
                if (vm.IsComponentContentInitialized)
                {
                    vm.CalculateItemHeight();
                }
            }
        }
        
        /// <summary>
        /// 最小项高度
        /// </summary>
        public double ItemMinHeight
        {
            get { return (double)GetValue(ItemMinHeightProperty); }
            set { SetValue(ItemMinHeightProperty, value); }
        }

        /// <summary>
        /// Interval in seconds between automatic re-sorts by ReceiptServer. A value of zero or less
        /// stops the timer.
        /// </summary>
        public static readonly DependencyProperty SortIntervalProperty =
            DependencyProperty.Register("SortInterval", typeof(double), typeof(QuaberixQuoteRanking),
                new PropertyMetadata(8d, SortIntervalChange));
        /// <summary>
        /// 服务端自动排序时间间隔
        /// </summary>
        [Description("服务端自动排序时间间隔")]
        public double SortInterval
        {
            get { return (double)GetValue(SortIntervalProperty); }
            set { SetValue(SortIntervalProperty, value); }
        }

        /// <summary>
        /// Any change restarts the timer with the new interval through StartTimer, which also
        /// resets the current countdown.
        /// </summary>
        private static void SortIntervalChange(DependencyObject dpo, DependencyPropertyChangedEventArgs eventArgs)
        {
            if (!(dpo is QuaberixQuoteRanking vm))
            {
                return;
            }
            vm.StartTimer();
        }

        public static readonly DependencyProperty BlockCodeListProperty =
            DependencyProperty.Register("BlockCodeList", typeof(List<string>), typeof(QuaberixQuoteRanking),
                new PropertyMetadata(null, BlockCodesChanged));

        /// <summary>
        /// Any change to the block list reloads the ranking from the top. Before initialization
        /// StartUpdatingData returns at once, and OnComponentContentInitialized loads the list
        /// later if it is non-empty.
        /// </summary>
        private static void BlockCodesChanged(DependencyObject dpo, DependencyPropertyChangedEventArgs eventArgs)
        {
            if (dpo is QuaberixQuoteRanking vm)
            {
                vm.StartUpdatingData();
            }
        }

        public List<string> BlockCodeList
        {
            get { return (List<string>)GetValue(BlockCodeListProperty); }
            set { SetValue(BlockCodeListProperty, value); }
        }

        public static readonly DependencyProperty SortColumnProperty =
            DependencyProperty.Register("SortColumn", typeof(string), typeof(QuaberixQuoteRanking),
                new PropertyMetadata(string.Empty, OnSortColumnChange));

        public string SortColumn
        {
            get { return (string)GetValue(SortColumnProperty); }
            set { SetValue(SortColumnProperty, value); }
        }

        /// <summary>
        /// Rebuilds the requested field list with the fixed identity and price fields plus the new
        /// sort column. No reload happens here: the new column takes effect at the next page load
        /// or timed refresh, and UpdateRankingItem formats Value by the current SortColumn.
        /// </summary>
        private static void OnSortColumnChange(DependencyObject dpo, DependencyPropertyChangedEventArgs eventArgs)
        {
            if (!(dpo is QuaberixQuoteRanking vm))
            {
                return;
            }
            vm.columns = new List<string>();
            vm.columns.Add("ProdCode");//ProdCode List
            vm.columns.Add("Name");//Name List
            vm.columns.Add("MarketCode");//MarketCode List
            vm.columns.Add("MarketName");
            vm.columns.Add("TradeStatus");
            vm.columns.Add("QuoteTime");//行情时间 List
            vm.columns.Add("LastPrice");//最新价 List
            vm.columns.Add(vm.SortColumn);//列名 List
        }

        public string RankingTitle
        {
            get { return (string)GetValue(RankingTitleProperty); }
            set { SetValue(RankingTitleProperty, value); }
        }

        public static readonly DependencyProperty RankingTitleProperty =
            DependencyProperty.Register("RankingTitle", typeof(string), typeof(QuaberixQuoteRanking),
                new PropertyMetadata("列表"));

        /// <summary>
        /// Number of products in the current blocks, set by StartUpdatingData. SubscribeDown uses
        /// it to wrap paging around, and the backward branch of LoadMoreData uses it to stop
        /// removing duplicates.
        /// </summary>
        public int TotalRecordCount
        {
            get { return (int)GetValue(RecordCountProperty); }
            set { SetValue(RecordCountProperty, value); }
        }

        public static readonly DependencyProperty RecordCountProperty =
            DependencyProperty.Register("TotalRecordCount", typeof(int), typeof(QuaberixQuoteRanking), new PropertyMetadata(0));

        /// <summary>
        /// Sort direction passed to GetSortGroup, descending by default. Like SortColumn, a change
        /// takes effect at the next fetch.
        /// </summary>
        public SortType SortType
        {
            get { return (SortType)GetValue(SortTypeProperty); }
            set { SetValue(SortTypeProperty, value); }
        }

        public static readonly DependencyProperty SortTypeProperty =
            DependencyProperty.Register("SortType", typeof(SortType), typeof(QuaberixQuoteRanking), new PropertyMetadata(SortType.DESC));

        public static readonly DependencyProperty TitleBackgroundProperty =
            DependencyProperty.Register("TitleBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteRanking),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(35, 35, 37))));
        /// <summary>
        /// 标题栏背景色
        /// </summary>
        [Description("标题栏背景色")]
        public SolidColorBrush TitleBackground
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        public static readonly DependencyProperty TitleForegroundProperty =
            DependencyProperty.Register("TitleForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteRanking),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(225, 225, 225))));
        /// <summary>
        /// 标题栏前景色
        /// </summary>
        [Description("标题栏前景色")]
        public SolidColorBrush TitleForeground
        {
            get { return (SolidColorBrush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }

        public static readonly DependencyProperty TextNormalBrushProperty =
            DependencyProperty.Register("TextNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteRanking),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(18, 223, 230))));

        public SolidColorBrush TextNormalBrush
        {
            get { return (SolidColorBrush)GetValue(TextNormalBrushProperty); }
            set { SetValue(TextNormalBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueNormalBrushProperty =
            DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteRanking),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(225, 225, 225))));
        /// <summary>
        /// 股票详情属性值正常颜色
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteRanking),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 88, 88))));
        /// <summary>
        /// 股票详情属性值上涨颜色
        /// </summary>
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteRanking),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(57, 227, 101))));
        /// <summary>
        /// 股票详情属性值下跌颜色
        /// </summary>
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        [Obsolete("代码颜色随是否为自选股变化")]
        public static readonly DependencyProperty NameForegroundProperty =
            DependencyProperty.Register("NameForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteRanking),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(247, 255, 145))));

        /// <summary>
        /// 名称列颜色
        /// </summary>
        [Description("名称列颜色")]
        [Obsolete("代码颜色随是否为自选股变化")]
        public SolidColorBrush NameForeground
        {
            get { return (SolidColorBrush)GetValue(NameForegroundProperty); }
            set { SetValue(NameForegroundProperty, value); }
        }

        [Obsolete("代码颜色随是否为自选股变化")]
        public static readonly DependencyProperty ProdCodeForegroundProperty =
            DependencyProperty.Register("ProdCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteRanking),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(247, 255, 145))));

        /// <summary>
        /// 代码列颜色
        /// </summary>
        [Obsolete("代码颜色随是否为自选股变化")]
        [Description("代码列颜色")]
        public SolidColorBrush ProdCodeForeground
        {
            get { return (SolidColorBrush)GetValue(ProdCodeForegroundProperty); }
            set { SetValue(ProdCodeForegroundProperty, value); }
        }

        /// <summary>
        /// Brush for the code and name of rows that are not individual stocks.
        /// </summary>
        public static readonly DependencyProperty NormalStockCodeForegroundProperty =
            DependencyProperty.Register("NormalStockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteRanking),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255,255,255))));

        public SolidColorBrush NormalStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(NormalStockCodeForegroundProperty); }
            set { SetValue(NormalStockCodeForegroundProperty, value); }
        }

        /// <summary>
        /// Brush for the code and name of rows in the individual-stock group. UpdateRankingItem and
        /// the add and remove handlers switch between this brush and the normal one.
        /// </summary>
        public static readonly DependencyProperty IndividualStockCodeForegroundProperty =
            DependencyProperty.Register("IndividualStockCodeForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteRanking),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        public SolidColorBrush IndividualStockCodeForeground
        {
            get { return (SolidColorBrush)GetValue(IndividualStockCodeForegroundProperty); }
            set { SetValue(IndividualStockCodeForegroundProperty, value); }
        }

        public static readonly DependencyProperty IndexForegroundProperty =
            DependencyProperty.Register("IndexForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteRanking),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(247, 255, 145))));
        /// <summary>
        /// 索引列颜色
        /// </summary>
        [Description("索引列颜色")]
        public SolidColorBrush IndexForeground
        {
            get { return (SolidColorBrush)GetValue(IndexForegroundProperty); }
            set { SetValue(IndexForegroundProperty, value); }
        }

        public static readonly DependencyProperty GridLineBrushProperty =
            DependencyProperty.Register("GridLineBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteRanking),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(247, 255, 145))));
        /// <summary>
        /// 边框分割线色
        /// </summary>
        [Description("边框分割线色")]
        public SolidColorBrush GridLineBrush
        {
            get { return (SolidColorBrush)GetValue(GridLineBrushProperty); }
            set { SetValue(GridLineBrushProperty, value); }
        }

        /// <summary>
        /// Also shown in place of the last price and the value while a product is in a pre-trade,
        /// end-trade or no-trade status.
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty =
            DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteRanking),
                new PropertyMetadata("--"));
        /// <summary>
        /// 空值或者默认显示字符串
        /// </summary>
        [Description("空值或者默认显示字符串")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }
        /// <summary>
        /// Read once by SetContextMenu during initialization, so changing it later does not add or
        /// remove the group submenus. The group event handlers also check it before touching the
        /// menu.
        /// </summary>
        public static readonly DependencyProperty ShowIndividualGroupProperty =
            DependencyProperty.Register("ShowIndividualGroup", typeof(bool), typeof(QuaberixQuoteRanking),
                new PropertyMetadata(false));
        /// <summary>
        /// 是否显示自选分组右键菜单
        /// </summary>
        [Description("是否显示自选分组右键菜单")]
        public bool ShowIndividualGroup
        {
            get { return (bool)GetValue(ShowIndividualGroupProperty); }
            set { SetValue(ShowIndividualGroupProperty, value); }
        }

        /// <summary>
        /// Like ShowIndividualGroup, read only when the context menu is built during
        /// initialization.
        /// </summary>
        public static readonly DependencyProperty IsCustomIndividualProperty =
            DependencyProperty.Register("IsCustomIndividual", typeof(bool), typeof(QuaberixQuoteRanking),
                new PropertyMetadata(false));
        /// <summary>
        /// 是否显示自选股右键菜单
        /// </summary>
        [Description("是否显示自选股右键菜单")]
        public bool IsCustomIndividual
        {
            get { return (bool)GetValue(IsCustomIndividualProperty); }
            set { SetValue(IsCustomIndividualProperty, value); }
        }

        public delegate void StockEventHandler(object sender, QuaberixQuoteEventArgs e);

        /// <summary>
        /// Bubbling event raised with the product and market code of the double-clicked row.
        /// </summary>
        public static readonly RoutedEvent StockDoubleClickedEvent = EventManager.RegisterRoutedEvent("StockDoubleClicked",
           RoutingStrategy.Bubble, typeof(StockEventHandler), typeof(QuaberixQuoteRanking));
        /// <summary>
        /// 股票列表双击事件
        /// </summary>
        [Description("股票列表双击事件")]
        public event StockEventHandler StockDoubleClicked
        {
            add => AddHandler(StockDoubleClickedEvent, value);
            remove => RemoveHandler(StockDoubleClickedEvent, value);
        }

        protected virtual void OnStockDoubleClicked(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }

        public static readonly RoutedEvent StockSelectedEvent = EventManager.RegisterRoutedEvent("StockSelected",
                RoutingStrategy.Bubble, typeof(StockEventHandler), typeof(QuaberixQuoteRanking));
        /// <summary>
        /// 股票列表选中事件
        /// </summary>
        [Description("股票列表选中事件")]
        public event StockEventHandler StockSelected
        {
            add => AddHandler(StockSelectedEvent, value);
            remove => RemoveHandler(StockSelectedEvent, value);
        }

        /// <summary>
        /// Bound through a converter to the header of the add/remove individual menu item. The
        /// menu-opening handler sets it for the stock under the menu.
        /// </summary>
        public bool HasIndividual {
            get { return GetValue<bool>(() => HasIndividual); }
            set { SetValue(() => HasIndividual, value); }
        }

        /// <summary>
        /// Bound to the visibility of the "add to group" submenu. It is true when the individual
        /// manager reports at least one group.
        /// </summary>
        public bool HasIndividualGroup {
            get { return GetValue<bool>(() => HasIndividualGroup); }
            set { SetValue(() => HasIndividualGroup, value); }
        }
        protected virtual void OnStockSelected(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// Points the default style key at this type so the theme's control template is used.
        /// OnComponentContentInitialized depends on that template supplying the named ListBox.
        /// </summary>
        static QuaberixQuoteRanking()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteRanking),
               new FrameworkPropertyMetadata(typeof(QuaberixQuoteRanking)));
        }

        public QuaberixQuoteRanking() : base()
        {
            mLoadingEvent = new ManualResetEventSlim(true);
            mSubscribedStock = new List<QuaberixQuoteRankingVM>();
            mRankings = new ObservableCollection<QuaberixQuoteRankingVM>();
            UcfContext.EventAggregator.Subscribe(this);
            // Setting a value that differs from the empty default fires OnSortColumnChange, which
            // fills the columns list before any fetch can need it.
            SortColumn = "ChangePct";

            // The adapter handlers below marshal to the Dispatcher before touching mRankings,
            // which belongs to the UI thread.
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
            UserContext.IndividualManager.OnAddIndividualStock += IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += IndividualManager_OnRemoveIndividualStock;
            UserContext.IndividualManager.OnAddIndividualGroup += IndividualManager_OnAddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup += IndividualManager_OnRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup += IndividualManager_OnRenameIndividualGroup;
        }

        /// <summary>
        /// A new connection reloads the whole ranking, because counts and positions may have
        /// changed.
        /// </summary>
        private void QuoteAdapter_OnConnected(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            Dispatcher.BeginInvoke(new Action(StartUpdatingData));
        }

        /// <summary>
        /// Only the individual-stock group matters here, because it alone decides the code and name
        /// colours. Only rows in the viewport are recoloured, since SearchFromMap scans just those;
        /// other rows pick up the change the next time UpdateRankingItem refreshes them.
        /// </summary>
        private void IndividualManager_OnRemoveIndividualStock(string groupName, List<QuoteCode> codeList)
        {
            if (groupName != UserContext.IndividualManager.IndividualStockName)
            {
                return;
            }
            foreach (var code in codeList)
            {
                var vm = SearchFromMap(code.ProdCode, code.MarketCode);
                if (null != vm)
                {
                    vm.IsIndividualStock = false;
                    vm.NameBrush = this.NormalStockCodeForeground;
                    vm.ProdCodeBrush = this.NormalStockCodeForeground;
                }
            }
        }

        /// <summary>
        /// Mirror of the remove handler: visible rows of the individual-stock group switch to the
        /// individual brush.
        /// </summary>
        private void IndividualManager_OnAddIndividualStock(string groupName, List<QuoteCode> codeList)
        {
            if (groupName != UserContext.IndividualManager.IndividualStockName)
            {
                return;
            }
            foreach (var code in codeList)
            {
                var vm = SearchFromMap(code.ProdCode, code.MarketCode);
                if (null != vm)
                {
                    vm.IsIndividualStock = true;
                    vm.NameBrush = this.IndividualStockCodeForeground;
                    vm.ProdCodeBrush = this.IndividualStockCodeForeground;
                }
            }
        }

        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            Dispatcher.BeginInvoke(new Action(StartUpdatingData));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            // The snapshot is applied later on the UI thread. A row that scrolls out of view
            // before then is simply not found.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                LoadDataFromQuoteSnap(snapshot);
            }));
        }

        /// <summary>
        /// Treats VerticalOffset and ViewportHeight as row counts and scans only the visible rows.
        /// For example, an offset of 10.0 and a height of 20 check indexes 10 to 29, stopping early
        /// at the end of mRankings. A row matches on an exact product code and a market code that
        /// equals or contains the argument. It returns null before initialization.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private QuaberixQuoteRankingVM SearchFromMap(string prodCode, string marketCode)
        {
            if (!IsComponentContentInitialized || mScrollViewer == null)
            {
                return null;
            }
            for (int i = 0; i < mScrollViewer.ViewportHeight; i++)
            {
                int index = (int)mScrollViewer.VerticalOffset + i;
                if (index >= mRankings.Count)
                {
                    break;
                }
                var vm = mRankings[index];
                if (vm.ProdCode == prodCode)
                {
                    if (vm.MarketCode == marketCode || vm.MarketCode.Contains(marketCode))
                    {
                        return vm;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Updates at most one row: the first visible row whose product and market codes both match
        /// exactly. Snapshots for rows outside the viewport are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadDataFromQuoteSnap(QuoteSnapshot snapshot)
        {
            if (mScrollViewer == null)
            {
                return;
            }
            for (int i = 0; i < mScrollViewer.ViewportHeight; i++)
            {
                int index = (int)mScrollViewer.VerticalOffset + i;
                if (index >= mRankings.Count)
                {
                    break;
                }
                var vm = mRankings[index];
                if (vm.ProdCode == snapshot.ProdCode && vm.MarketCode == snapshot.MarketCode)
                {
                    UpdateRankingItem(vm, snapshot);
                    return;
                }
            }
        }

        /// <summary>
        /// Finds the template's ListBox and its ScrollViewer, then wires handlers, the items
        /// source, the row height, the timer and the menu. If either part is missing, the control
        /// stays inert: mLoadMoreTag remains false and no timer starts.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            mRankingList = VisualTreeOper.FindFirstVisualChild<ListBox>(this, "lstRankingList");
            if (mRankingList == null)
            {
                QuoteLogger.Logger.LogError("未找到排行列表控件", null);
                return;
            }
            mScrollViewer = VisualTreeOper.GetVisualChild<ScrollViewer>(mRankingList);

            if (mScrollViewer == null)
            {
                QuoteLogger.Logger.LogError("未找到排行列表滚动区域", null);
                return;
            }
            mScrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
            mLoadMoreTag = true;
            mRankingList.MouseDoubleClick += ListBox_MouseDoubleClick;
            mRankingList.PreviewKeyDown += ListBox_PreviewKeyDown;
            // The items source is assigned before any load, so rows that LoadMoreData adds appear
            // in the ListBox directly.
            mRankingList.ItemsSource = mRankings;
            mRankingList.PreviewMouseWheel += ListBox_PreviewMouseWheel;
            mRankingList.SelectionChanged += mRankingList_SelectionChanged;
            CalculateItemHeight();

            StartTimer();
            SetContextMenu();
            // The first load runs only for a non-empty block list, whereas BlockCodesChanged
            // reloads for any non-null list.
            if (BlockCodeList != null && BlockCodeList.Count > 0)
            {
                StartUpdatingData();
            }
        }

        /// <summary>
        /// Stretches rows again so that a whole number of them fills the new height.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            if (null != mRankingList)
            {
                CalculateItemHeight();
            }
        }

        /// <summary>
        /// Drops the subscriptions of the visible rows and pauses timed re-sorting, but keeps
        /// mSubscribedStock, so activation can resubscribe the same codes.
        /// </summary>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            if (!EnableActiveAndDeactive)
            {
                return;
            }
            if(mSubscribedStock == null)
            {
                return;
            }
            QuoteUtil.UnSubscribeQuote(this,
                mSubscribedStock.Select(v => new QuoteCode(v.ProdCode, v.MarketCode)).ToList());
            mTimer?.Stop();
        }

        /// <summary>
        /// Resubscribes the rows that were visible at deactivation and restarts the timer, which
        /// also resets its countdown.
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            if (!EnableActiveAndDeactive)
            {
                return;
            }
            if (mSubscribedStock == null)
            {
                return;
            }
            QuoteUtil.SubscribeQuote(this,
                mSubscribedStock.Select(v => new QuoteCode(v.ProdCode, v.MarketCode)).ToList());
            StartTimer();
        }

        /// <summary>
        /// Fits a whole number of rows of at least ItemMinHeight and stretches them to fill the
        /// list. For example, a height of 500 and a minimum of 24 give 20 rows (500/24 truncated),
        /// and ItemHeight becomes 25.
        /// </summary>
        public void CalculateItemHeight()
        {
            int countToShow = (int)(mRankingList.ActualHeight / ItemMinHeight);
            ItemHeight = mRankingList.ActualHeight / countToShow;
        }
        
        /// <summary>
        /// Diffs the rows that were visible against the rows now visible. It unsubscribes rows that
        /// left the viewport and subscribes rows that entered it, leaving rows that stayed
        /// untouched. For example, going from rows 0 to 19 to an offset of 5 unsubscribes rows 0 to
        /// 4 and subscribes rows 20 to 24.
        /// </summary>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            List<QuaberixQuoteRankingVM> olds = new List<QuaberixQuoteRankingVM>();
            olds.AddRange(mSubscribedStock);
            List<QuaberixQuoteRankingVM> news = new List<QuaberixQuoteRankingVM>();
            for (int i = 0; i < mScrollViewer.ViewportHeight; i++)
            {
                int index = i + (int)mScrollViewer.VerticalOffset;
                if (index < mRankings.Count)
                {
                    news.Add(mRankings[index]);
                }
            }
            var temps = olds.Intersect(news).ToList();
            olds = olds.Except(temps).ToList();
            var adds = news.Except(news.Intersect(mSubscribedStock)).ToList();
            // The new visible set is recorded before the subscription calls, so deactivation and
            // Dispose later act on the current viewport.
            mSubscribedStock = news;
            QuoteUtil.UnSubscribeQuote(this, olds.Select(v => new QuoteCode(v.ProdCode, v.MarketCode)).ToList());
            QuoteUtil.SubscribeQuote(this, adds.Select(v => new QuoteCode(v.ProdCode, v.MarketCode)).ToList());
        }

        /// <summary>
        /// Replaces the ListBox's own wheel scrolling with page-wise movement of the selection.
        /// Marking the event handled stops the default scroll.
        /// </summary>
        private void ListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            double? offsetCal = null;
            SearchDirection? searchDirection = null;
            if (e.Delta > 0)
            {
                // Wheel up moves one viewport back, clamped at 0. For example, an offset of 30
                // with a viewport of 20 scrolls to 10 and selects row 10. SubscribeDown runs first
                // and sees the old selection, so a previous page loads only when row 0 was already
                // selected.
                offsetCal = Math.Max(0, mScrollViewer.VerticalOffset - mScrollViewer.ViewportHeight);
                searchDirection = SearchDirection.Backward;
                if (offsetCal != null)
                {
                    SubscribeDown(searchDirection.Value);
                    mScrollViewer.ScrollToVerticalOffset(offsetCal.Value);
                    mRankingList.SelectedIndex = (int)offsetCal.Value;
                }
            }
            else if (e.Delta < 0)
            {
                // Index of the last visible row. For example, an offset of 10 with a viewport of
                // 20 gives 29. If row 29 is already selected, the target becomes 49 (capped at the
                // last row), the view scrolls to 30 and row 49 is selected; otherwise row 29 is
                // selected.
                int lastIndex = (int)(mScrollViewer.VerticalOffset + mScrollViewer.ViewportHeight - 1);
                if (mRankingList.SelectedIndex == lastIndex)
                {
                    lastIndex += (int)mScrollViewer.ViewportHeight;
                    lastIndex = Math.Min(mRankings.Count - 1, lastIndex);
                    mScrollViewer.ScrollToVerticalOffset(lastIndex - mScrollViewer.ViewportHeight + 1);
                    mRankingList.SelectedIndex = lastIndex;
                }
                else
                {
                    mRankingList.SelectedIndex = lastIndex;
                }
                searchDirection = SearchDirection.Forward;
                // Runs after the selection moves, so selecting the last loaded row triggers the
                // next page.
                SubscribeDown(searchDirection.Value);
            }
            e.Handled = true;
        }

        /// <summary>
        /// The key is not marked handled, so the ListBox still moves the selection afterwards.
        /// SubscribeDown therefore sees the selection before the move, and pressing Down or
        /// PageDown on the last row, or Up or PageUp on the first row, loads a page.
        /// </summary>
        private void ListBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Prior)
            {
                SubscribeDown(SearchDirection.Backward);
            }
            else if (e.Key == Key.Down || e.Key == Key.Next)
            {
                SubscribeDown(SearchDirection.Forward);
            }
        }

        /// <summary>
        /// Raises StockSelected for each selection change, including changes made by paging.
        /// </summary>
        private void mRankingList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (mRankingList.SelectedItem == null)
            {
                return;
            }
            if (!(mRankingList.SelectedItem is QuaberixQuoteRankingVM obj))
            {
                return;
            }
            var args = new QuaberixQuoteEventArgs(new QuoteCode() { ProdCode = obj.ProdCode, MarketCode = obj.MarketCode }, StockSelectedEvent);
            OnStockSelected(args);
        }

        /// <summary>
        /// Loads a page when the selection sits on an edge of the loaded window. It wraps around
        /// the ranking, and it does nothing while a load is running or when no rows are loaded.
        /// </summary>
        private void SubscribeDown(SearchDirection direction)
        {
            if (!mLoadingEvent.IsSet)
            {
                return;
            }
            bool loadMore = false;
            int selectedIndex = mRankingList.SelectedIndex;
            int count = mRankings.Count;
            if (count == 0)
            {
                return;
            }
            if (direction == SearchDirection.Backward)
            {
                if (selectedIndex == 0)
                {
                    // A backward page starts FetchRecordCount ranks before the first row. For
                    // example, a first Index of 201 gives 100, which loads ranks 101 to 200. A
                    // first Index of 51 gives -50, which is clamped to 0, and LoadMoreData then
                    // removes the overlapping rows.
                    int fromIndex = mRankings.FirstOrDefault()?.Index ?? 0;
                    fromIndex = fromIndex - FetchRecordCount - 1;
                    if (fromIndex < 0)
                    {
                        // Only when the first row is rank 1 does the sum come out at exactly 0. In
                        // that case paging wraps to the end of the ranking and the old rows are
                        // cleared. For example, 250 products give a start of 150, loading ranks
                        // 151 to 250, and fewer than 100 products clamp the start to 0.
                        if (fromIndex + FetchRecordCount == 0)
                        {
                            loadMore = true;
                            fromIndex += TotalRecordCount;
                            if (fromIndex < 0)
                            {
                                fromIndex = 0;
                            }
                        }
                        else
                        {
                            fromIndex = 0;
                        }
                    }
                    LoadMoreData(SearchDirection.Backward, fromIndex, loadMore);
                }
            }
            else if (direction == SearchDirection.Forward)
            {
                if (count == selectedIndex + 1)
                {
                    // The last row's 1-based Index equals the 0-based start of the next page. For
                    // example, a last Index of 100 loads ranks 101 to 200. Once the last row
                    // reaches TotalRecordCount, paging wraps to rank 1 and clears the old rows.
                    int fromIndex = mRankings.LastOrDefault()?.Index ?? 0;
                    if (fromIndex >= TotalRecordCount)
                    {
                        loadMore = true;
                        fromIndex = 0;
                    }
                    LoadMoreData(SearchDirection.Forward, fromIndex, loadMore);
                }
            }
        }

        /// <summary>
        /// Raises StockDoubleClicked for the selected row and then records the click with the
        /// behavior analysis manager, when a behavior info is attached.
        /// </summary>
        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (mRankingList.SelectedItem == null)
            {
                return;
            }

            if (!(mRankingList.SelectedItem is QuaberixQuoteRankingVM obj))
            {
                return;
            }

            var args = new QuaberixQuoteEventArgs(new QuoteCode() { ProdCode = obj.ProdCode, MarketCode = obj.MarketCode }, StockDoubleClickedEvent);
            OnStockDoubleClicked(args);

            var behaviorInfo = BehaviorProperties.GetBehaviorInfo(this);
            if (null != behaviorInfo)
            {
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.Click
                   , new KeyValuePair<string, object>("OperationModuleName", behaviorInfo.ChildMoudleName ?? "")
                   , new KeyValuePair<string, object>("OperationObjectName", behaviorInfo.MoudleName ?? "")
                   , new KeyValuePair<string, object>("OperationContent", obj.ProdCode + "|" + obj.MarketCode));
            }
        }

        /// <summary>
        /// async void, so exceptions are caught and logged here. It fetches the full product list
        /// of the blocks on a worker thread only to count it, sets TotalRecordCount, scrolls to the
        /// top and loads the first page with clearing.
        /// </summary>
        private async void StartUpdatingData()
        {
            if (!IsComponentContentInitialized)
            {
                return;
            }
            try
            {
                // The property is read on the UI thread before the await, because the worker
                // thread cannot read a dependency property.
                var blocks = BlockCodeList;
                if (blocks == null)
                {
                    return;
                }
                IList<QuoteSnapshot> prods = await Task.Run(() => GetBlockCodes(blocks));
                TotalRecordCount = prods.Count;
                mScrollViewer?.ScrollToVerticalOffset(0);
                LoadMoreData(SearchDirection.Forward, 0, true);
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "更新产品数据时发生异常");
            }
            IList<QuoteSnapshot> GetBlockCodes(List<string> codes)
            {
                // Each block code is passed as the market code of a QuoteCode whose product code
                // is empty.
                return QuaberixContext.QuoteAdapter.GetProductList(codes.Select(v => new QuoteCode(string.Empty, v)).ToList());
            }
            
        }

        /// <summary>
        /// Fetches FetchRecordCount sorted rows from the 0-based position start and splices them
        /// before or after the loaded window. It trims the window to MaxRecordCount and keeps the
        /// selection near where it was. With clearData, the old rows are removed after the new ones
        /// are added.
        /// </summary>
        private async void LoadMoreData(SearchDirection direction, int start, bool clearData = false)
        {
            // Cancels any refresh in flight, because a refresh that lands after this splice would
            // overwrite rows by their old positions.
            mRefreshTokenSource?.Cancel();
            mRefreshTokenSource?.Dispose();
            mRefreshTokenSource = null;
            try
            {
                // Blocks SubscribeDown until the finally block sets it again, even if an exception
                // is thrown.
                mLoadingEvent.Reset();
                List<QuaberixQuoteRankingVM> removeDatas = new List<QuaberixQuoteRankingVM>();
                if (clearData)
                    removeDatas.AddRange(mRankings);
                var viewCount = mScrollViewer.ViewportHeight;//视口显示的条目
                // Dependency properties are captured on the UI thread before the worker call.
                var blocks = BlockCodeList;
                var column = SortColumn;
                var sortType = SortType;
                IList<QuoteSnapshot> prods = null;
                try
                {
                    prods = await Task.Run(() => GetSortedBlock(blocks, column, sortType, start));
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "加载排序数据时发生异常");
                    // On a failed fetch the rest still runs with an empty page. With clearData,
                    // this leaves the list empty.
                    prods = new List<QuoteSnapshot>();
                }
                var selVm = mRankingList.SelectedItem as QuaberixQuoteRankingVM;
                var oldIndex = mRankings.IndexOf(selVm);
                if (direction == SearchDirection.Backward)
                {
                    // The page covers ranks start + 1 through start + prods.Count and is inserted
                    // from its highest rank down. Front rows with an Index at or below the page's
                    // top rank would be duplicates and are removed first. The removal is skipped
                    // when the page ends at the last rank, as in the wrap-to-end case.
                    int index = start + prods.Count;
                    while (index != TotalRecordCount)
                    {
                        var first = mRankings.FirstOrDefault();
                        if (first == null || first.Index > index)
                        {
                            break;
                        }
                        mRankings.Remove(first);
                    }
                    foreach (var p in Enumerable.Reverse(prods))
                    {
                        var vm = UpdateRankingItem(null, p);
                        vm.Index = index;
                        mRankings.Insert(0, vm);
                        index--;
                    }
                    // Backward paging drops the surplus from the tail, the end farthest from the
                    // new rows.
                    if (mRankings.Count > MaxRecordCount)
                    {
                        while (mRankings.Count > MaxRecordCount)
                        {
                            int lastIndex = mRankings.Count - 1;
                            mRankings.RemoveAt(lastIndex);
                        }
                    }
                    foreach (var rm in removeDatas)
                    {
                        mRankings.Remove(rm);
                    }
                    // If the selected row was removed, the last row is selected. Otherwise the
                    // selection steps up one row, unless it is at row 0 or 1, and the view scrolls
                    // by the distance the row moved. For example, a row at 0 pushed to 100 by an
                    // inserted page becomes selection 99, and the offset grows by 99.
                    int findIndex = mRankings.IndexOf(selVm);

                    if (findIndex == -1)
                    {
                        findIndex = mRankings.Count - 1;
                        this.mRankingList.SelectedIndex = findIndex;
                        this.mRankingList.ScrollIntoView(this.mRankingList.SelectedItem);
                    }
                    else
                    {
                        if (findIndex > 1)
                        {
                            findIndex--;
                        }
                        this.mRankingList.SelectedIndex = findIndex;
                        this.mRankingList.ScrollIntoView(this.mRankingList.SelectedItem);
                        mScrollViewer.ScrollToVerticalOffset(mScrollViewer.VerticalOffset + findIndex - oldIndex);
                    }
                }
                else//下拉加载数据
                {
                    // Appended rows continue the 1-based ranks from start + 1.
                    int index = start + 1;
                    foreach (var p in prods)
                    {
                        var vm = UpdateRankingItem(null, p);
                        vm.Index = index;
                        mRankings.Add(vm);
                        index++;
                    }
                    // Forward paging drops the surplus from the front.
                    if (mRankings.Count > MaxRecordCount)
                    {
                        while (mRankings.Count > MaxRecordCount)
                        {
                            int firstIndex = 0;
                            removeDatas.Add(mRankings[firstIndex]);
                            mRankings.RemoveAt(firstIndex);
                        }
                    }
                    foreach (var rm in removeDatas)
                    {
                        mRankings.Remove(rm);
                    }
                    // The selection steps down one row and the view shifts by the distance the row
                    // moved. For example, with 300 rows and row 299 selected, adding 100 rows and
                    // trimming 100 moves the row to 199, so the selection becomes 200 and the
                    // offset changes by 200 - 299 = -99.
                    int findIndex = mRankings.IndexOf(selVm);
                    //当前行滚动消失则选中第一行
                    if (findIndex == -1)
                    {
                        if (Keyboard.FocusedElement == this.mRankingList)
                            this.mRankingList.SelectedIndex = 0;
                        mScrollViewer.ScrollToVerticalOffset(0);
                    }
                    else//当前行偏移则选中下一行
                    {
                        if (findIndex < mRankings.Count - 1)
                        {
                            findIndex++;
                        }
                        this.mRankingList.SelectedIndex = findIndex;
                        mScrollViewer.ScrollToVerticalOffset(mScrollViewer.VerticalOffset + findIndex - oldIndex);
                    }
                }
                removeDatas = null;
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
            }
            finally
            {
                // Reopens paging whatever happened above.
                mLoadingEvent.Set();
            }

            // Reads the columns field when the worker runs, so a SortColumn change made before
            // that point is included.
            IList<QuoteSnapshot> GetSortedBlock(List<string> codes, string sortColumn, SortType order, int startIndex)
            {
                return QuaberixContext.QuoteAdapter.GetSortGroup(null, codes, sortColumn, columns, startIndex, FetchRecordCount,
                    order, null, ParseToProductMode.RankingData);
            }
        }

        /// <summary>
        /// Timed re-sort: it re-fetches the same rank range that is loaded and overwrites the rows
        /// in place. It does nothing before initialization, without blocks or a sort column, with a
        /// zero total, or with no rows.
        /// </summary>
        private async void ReceiptServer()
        {
            try
            {
                if (!mLoadMoreTag)
                {
                    return;
                }
                if (BlockCodeList == null)
                {
                    return;
                }
                if (string.IsNullOrWhiteSpace(SortColumn))
                {
                    return;
                }
                if (TotalRecordCount <= 0)
                {
                    return;
                }
                if (mRankings.Count == 0)
                {
                    return;
                }
                mRefreshTokenSource?.Cancel();
                mRefreshTokenSource?.Dispose();
                mRefreshTokenSource = new CancellationTokenSource();
                var token = mRefreshTokenSource.Token;
                // 0-based start of the loaded window. For example, rows with Index 101 to 300 give
                // an offset of 100 and a count of 200. The check keeps a first Index of 0 from
                // becoming -1.
                int offset = 0;
                var firstVm = mRankings.FirstOrDefault();
                if (firstVm != null)
                {
                    offset = firstVm.Index;
                    if (offset > 0)
                    {
                        offset--;
                    }
                }

                int count = Math.Min(MaxRecordCount, mRankings.Count);
                var blocks = BlockCodeList;
                var column = SortColumn;
                var sortType = SortType;
                IList<QuoteSnapshot> quoteSnapshots;
                try
                {
                    quoteSnapshots = await Task.Run(() => GetSortedBlock(blocks, column, sortType, offset, count));
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "获取自动排序数据时发生异常");
                    quoteSnapshots = new List<QuoteSnapshot>();
                }
                // Set when LoadMoreData or a newer refresh has started since this fetch began.
                // Positions may have shifted, so the result is discarded.
                if (token.IsCancellationRequested)
                {
                    return;
                }
                RefreshData(quoteSnapshots);
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "刷新排序数据时发生异常");
            }

            IList<QuoteSnapshot> GetSortedBlock(List<string> codes, string sortColumn, SortType order, int startIndex, int fetchCount)
            {
                return QuaberixContext.QuoteAdapter.GetSortGroup(null, codes, sortColumn, columns, startIndex, fetchCount,
                    order, null, ParseToProductMode.RankingData);
            }

        }

        /// <summary>
        /// Overwrites row i with server row i. A row may therefore change to a different product at
        /// the same rank. The viewport subscriptions are then adjusted and rows are dropped from
        /// the tail if the server returned fewer.
        /// </summary>
        private void RefreshData(IList<QuoteSnapshot> prods)
        {
            if (prods == null || prods.Count == 0)
            {
                return;
            }
            // The codes are captured before the update. mSubscribedStock holds the same row
            // objects that are about to change, so this is the only chance to keep the old codes.
            var oldCodes = mSubscribedStock.Select(v => new QuoteCode(v.ProdCode, v.MarketCode)).ToList();
            for (int i = 0, count = Math.Min(mRankings.Count, prods.Count); i < count; i++)
            {
                var prod = prods[i];
                {
                    var vm = mRankings[i];
                    UpdateRankingItem(vm, prod);
                }
            }
            // For example, if a visible row changes from product A to product B, A is unsubscribed
            // and B subscribed. Codes in both lists are left alone.
            if (!EnableActiveAndDeactive || IsActived)
            {
                var newCodes = mSubscribedStock.Select(v => new QuoteCode(v.ProdCode, v.MarketCode)).ToList();
                QuoteUtil.UnSubscribeQuote(this, oldCodes.Where(o => !newCodes.Any(n => n.ProdCode == o.ProdCode && n.MarketCode == o.MarketCode)).ToList());
                QuoteUtil.SubscribeQuote(this, newCodes.Where(n => !oldCodes.Any(o => o.ProdCode == n.ProdCode && o.MarketCode == n.MarketCode)).ToList());
            }
            // Rows beyond the server's result, for example after products left the blocks, are
            // removed from the end.
            if (mRankings.Count > prods.Count)
            {
                while (mRankings.Count > prods.Count)
                {
                    mRankings.RemoveAt(mRankings.Count - 1);
                }
            }
        }

        /// <summary>
        /// Creates a row when data is null, otherwise updates it in place. The price precision
        /// comes from the market, so a PricePrecision of 3 gives "F3", and "F2" is used without
        /// market info.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private QuaberixQuoteRankingVM UpdateRankingItem(QuaberixQuoteRankingVM data, QuoteSnapshot snapshot)
        {
            if (null == data)
            {
                data = new QuaberixQuoteRankingVM();
            }
            string pricePrecision = null == snapshot.MarketInfo ?
                    "F2" : string.Format("F{0}", snapshot.MarketInfo.PricePrecision);
            data.Name = snapshot.Name;
            data.ProdCode = snapshot.ProdCode;
            data.MarketCode = snapshot.MarketCode;
            // The individual-stock check uses an empty group name, as do the add and remove calls
            // made from the menu.
            data.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(data.ProdCode, data.MarketCode, "");
            // In a pre-trade, end-trade or no-trade status, the price and the value show
            // NullDisplayString in the normal brush, and the method returns before the SortColumn
            // formatting and UpdateItemBrushes run.
            if (TradeStatus.PreTrade == snapshot.TradeStatus
                || TradeStatus.EndTrade == snapshot.TradeStatus
                || TradeStatus.NoTrade == snapshot.TradeStatus)
            {
                data.LastPrice = NullDisplayString;
                data.Value = NullDisplayString;
                data.LastPriceBrush = ValueNormalBrush;
                data.ValueBrush = ValueNormalBrush;
                data.NameBrush = data.IsIndividualStock ? IndividualStockCodeForeground : NormalStockCodeForeground;
                data.ProdCodeBrush = data.IsIndividualStock ? IndividualStockCodeForeground : NormalStockCodeForeground;
                return data;
            }
            data.LastPrice = snapshot.LastPrice.ToString(pricePrecision);
            // Percentage columns get two decimals and a percent sign, VolRatio gets two decimals
            // without one, and the totals use the unit-number helper. For any other column, Value
            // is left as it was.
            switch (SortColumn)
            {
                case "ChangePct":
                    data.Value = QuoteUtil.ToString(snapshot.ChangePct, 2) + "%";
                    break;
                case "ChangePctMin5":
                    data.Value = QuoteUtil.ToString(snapshot.ChangePctMin5, 2) + "%";
                    break;
                case "EntrustRate":
                    data.Value = QuoteUtil.ToString(snapshot.EntrustRate, 2) + "%";
                    break;
                case "VolRatio":
                    data.Value = QuoteUtil.ToString(snapshot.VolRatio, 2);
                    break;
                case "Amplitude":
                    data.Value = QuoteUtil.ToString(snapshot.Amplitude, 2) + "%";
                    break;
                case "TotalBalance":
                    data.Value = QuoteUtil.ConvertToChineseUnitNumber(snapshot.TotalBalance);
                    break;
                case "TotalAmount":
                    data.Value = QuoteUtil.ConvertToChineseUnitNumber(snapshot.TotalAmount);
                    break;
            }
            UpdateItemBrushes(snapshot, data);
            return data;
        }

        /// <summary>
        /// Colours the price by comparing it with ChangeBasePrice, and colours the value by the
        /// sign of the sorted field. The code and name colours follow the individual-stock flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateItemBrushes(QuoteSnapshot snapshot, QuaberixQuoteRankingVM data)
        {
            if (snapshot.LastPrice > snapshot.ChangeBasePrice)
            {
                data.LastPriceBrush = ValueUpBrush;
            }
            else if (snapshot.LastPrice < snapshot.ChangeBasePrice)
            {
                data.LastPriceBrush = ValueDownBrush;
            }
            else
            {
                data.LastPriceBrush = ValueNormalBrush;
            }
            switch (SortColumn)
            {
                case "ChangePct":
                    if (snapshot.ChangePct > 0)
                    {
                        data.ValueBrush = ValueUpBrush;
                    }
                    else if (snapshot.ChangePct < 0)
                    {
                        data.ValueBrush = ValueDownBrush;
                    }
                    else
                    {
                        data.ValueBrush = ValueNormalBrush;
                    }
                    break;
                case "ChangePctMin5":
                    if (snapshot.ChangePctMin5 > 0)
                    {
                        data.ValueBrush = ValueUpBrush;
                    }
                    else if (snapshot.ChangePctMin5 < 0)
                    {
                        data.ValueBrush = ValueDownBrush;
                    }
                    else
                    {
                        data.ValueBrush = ValueNormalBrush;
                    }
                    break;
                case "EntrustRate":
                    if (snapshot.EntrustRate > 0)
                    {
                        data.ValueBrush = ValueUpBrush;
                    }
                    else if (snapshot.EntrustRate < 0)
                    {
                        data.ValueBrush = ValueDownBrush;
                    }
                    else
                    {
                        data.ValueBrush = ValueNormalBrush;
                    }
                    break;
                // The volume ratio is judged against 1, not 0: 1.5 is up, 0.8 is down, and 0 or
                // exactly 1 is normal.
                case "VolRatio":
                    if (snapshot.VolRatio > 1)
                    {
                        data.ValueBrush = ValueUpBrush;
                    }
                    else if (snapshot.VolRatio < 1 && snapshot.VolRatio != 0)
                    {
                        data.ValueBrush = ValueDownBrush;
                    }
                    else
                    {
                        data.ValueBrush = ValueNormalBrush;
                    }
                    break;
                case "Amplitude":
                    data.ValueBrush = ValueNormalBrush;
                    break;
                case "TotalBalance":
                    data.ValueBrush = TextNormalBrush;
                    break;
                default:
                    data.ValueBrush = TextNormalBrush;
                    break;
            }
            data.NameBrush = data.IsIndividualStock ? IndividualStockCodeForeground : NormalStockCodeForeground;
            data.ProdCodeBrush = data.IsIndividualStock ? IndividualStockCodeForeground : NormalStockCodeForeground;
        }

        /// <summary>
        /// Creates the timer once and restarts it with the current interval. For example, a
        /// SortInterval of 8 re-sorts every 8 seconds. Each call resets the countdown, and an
        /// interval of zero or less stops the timer.
        /// </summary>
        private void StartTimer()
        {
            if (SortInterval > 0)
            {
                if (mTimer == null)
                {
                    mTimer = new DispatcherTimer();
                    mTimer.Tick += Timer_Tick;
                }

                mTimer.Stop();
                mTimer.Interval = TimeSpan.FromSeconds(SortInterval);
                mTimer.Start();
            }
            else
            {
                mTimer?.Stop();
            }
        }

        /// <summary>
        /// Ticks that arrive while the component is inactive are skipped without stopping the
        /// timer.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            if (!IsActived)
            {
                return;
            }
            ReceiptServer();
        }

        /// <summary>
        /// After a theme change the rows are re-fetched, so UpdateRankingItem reapplies the current
        /// brush properties.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            ReceiptServer();
        }

        /// <summary>
        /// Detaches the handlers that the constructor and initialization attached, stops the timer
        /// and unsubscribes the rows that were visible last.
        /// </summary>
        public void Dispose()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
            UserContext.IndividualManager.OnAddIndividualGroup -= IndividualManager_OnAddIndividualGroup;
            UserContext.IndividualManager.OnRemoveIndividualGroup -= IndividualManager_OnRemoveIndividualGroup;
            UserContext.IndividualManager.OnRenameIndividualGroup -= IndividualManager_OnRenameIndividualGroup;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;
            if (null != mScrollViewer)
            {
                mScrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
            }
            if (null != mRankingList)
            {
                mRankingList.MouseDoubleClick -= ListBox_MouseDoubleClick;
                mRankingList.PreviewKeyDown -= ListBox_PreviewKeyDown;
                mRankingList.PreviewMouseWheel -= ListBox_PreviewMouseWheel;
                mRankingList.SelectionChanged -= mRankingList_SelectionChanged;
            }
            mTimer?.Stop();
            QuoteUtil.UnSubscribeQuote(this,
                mSubscribedStock.Select(v => new QuoteCode(v.ProdCode, v.MarketCode)).ToList());//所有行情订阅取消
        }

        /// <summary>
        /// Group menu items are matched by their header text, so a rename changes the header of the
        /// first item with the old name.
        /// </summary>
        private void IndividualManager_OnRenameIndividualGroup(string oldName, string currentName)
        {
            if (null != mAddIndividualMenuItem && ShowIndividualGroup)
            {
                var findMenu = mAddIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == oldName);
                if (null != findMenu)
                {
                    findMenu.Header = currentName;
                }
            }
        }

        private void IndividualManager_OnRemoveIndividualGroup(string groupName)
        {
            if (null != mAddIndividualMenuItem && ShowIndividualGroup)
            {
                var findMenu = mAddIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == groupName);
                if (null != findMenu)
                {
                    mAddIndividualMenuItem.Items.Remove(findMenu);
                }
            }
        }

        /// <summary>
        /// Adds one menu item per new group, skipping names already present. Its click adds the
        /// currently selected row to the group named by the item's header at click time.
        /// </summary>
        private void IndividualManager_OnAddIndividualGroup(string groupName)
        {
            if (null != mAddIndividualMenuItem && ShowIndividualGroup)
            {
                var findMenu = mAddIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault(p => p.Header.ToString() == groupName);
                if (null == findMenu)
                {
                    MenuItem addItem = new MenuItem();
                    addItem.Header = groupName;
                    addItem.Click += (sender, e) =>
                    {
                        if (null != SelectedItem)
                        {
                            UserContext.IndividualManager.AddIndividualStock(SelectedItem.ProdCode, SelectedItem.MarketCode, addItem.Header.ToString());
                            var behaviorInfo = BehaviorProperties.GetBehaviorInfo(this);
                            if (null != behaviorInfo)
                            {
                                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.Click
                                   , new KeyValuePair<string, object>("OperationDetails", "添加到" + addItem.Header.ToString())
                                   , new KeyValuePair<string, object>("OperationObjectName", behaviorInfo.MoudleName ?? "")
                                   , new KeyValuePair<string, object>("OperationModuleName", behaviorInfo.ChildMoudleName ?? "")
                                   , new KeyValuePair<string, object>("OperationContent", SelectedItem.ProdCode + "|" + SelectedItem.MarketCode));
                            }
                        }
                    };
                    mAddIndividualMenuItem.Items.Add(addItem);
                }
            }
        }

        /// <summary>
        /// Reuses the ListBox's HsContextMenu if it has one, or creates one styled from the theme
        /// dictionary with its font size bound to the list. Each enabled feature adds its items and
        /// hooks the opening handler once, by removing it before adding it.
        /// </summary>
        private void SetContextMenu()
        {
            if (null == mRankingList)
            {
                return;
            }
            HsContextMenu mainContextMenu = mRankingList.ContextMenu as HsContextMenu;
            if (null == mainContextMenu)
            {
                mainContextMenu = new HsContextMenu();
                mainContextMenu.SetBinding(HsContextMenu.FontSizeProperty, new Binding("ActualFontSize")
                {
                    Mode = BindingMode.TwoWay,
                    Source = mRankingList
                });
                // Looks up the "ContextMenu" entry of the theme dictionary. If it is not a Style,
                // the menu keeps its default look.
                var style = new ResourceDictionary() { Source = new Uri("pack://application:,,,/HSUCF.WPF.Themes.Dark;component/Views/PopupMenuStyles.xaml", UriKind.Absolute) }["ContextMenu"] as Style;
                if (null != style)
                {
                    mainContextMenu.Style = style;
                }
            }
            if (IsCustomIndividual)
            {
                var addStockItem = new MenuItem();
                addStockItem.Click += AddToIndividualStock;
                // The header follows HasIndividual through the converter, so the same item reads
                // as add or remove depending on the stock under the menu.
                addStockItem.SetBinding(MenuItem.HeaderProperty, new Binding("HasIndividual")
                {
                    Mode = BindingMode.TwoWay,
                    Source = this,
                    Converter = new QuaberixQuoteBoardIndividualConverter()
                });
                SetMenuItem(mainContextMenu, addStockItem);
                ContextMenuOpening -= MainContextMenu_ContextMenuOpening;
                ContextMenuOpening += MainContextMenu_ContextMenuOpening;
                mRankingList.ContextMenu = mainContextMenu;
            }
            if (ShowIndividualGroup)
            {
                mAddIndividualMenuItem = new MenuItem();
                mAddIndividualMenuItem.Header = "添加到分组";
                mAddNewGroupItem = new MenuItem { Header = "新建自选组..." };
                mAddNewGroupItem.Click += AddNewGroupClick;
                mAddIndividualMenuItem.Items.Add(mAddNewGroupItem);
                mAddGroupItem = new MenuItem();
                mAddGroupItem.Header = "从分组移除";
                mAddIndividualMenuItem.SetBinding(MenuItem.VisibilityProperty, new Binding("HasIndividualGroup")
                {
                    Mode = BindingMode.TwoWay,
                    Source = this,
                    Converter = new BoolToVisibilityConverter()
                });
                SetMenuItem(mainContextMenu, mAddIndividualMenuItem);
                SetMenuItem(mainContextMenu, mAddGroupItem);
                ContextMenuOpening -= MainContextMenu_ContextMenuOpening;
                ContextMenuOpening += MainContextMenu_ContextMenuOpening;
                mRankingList.ContextMenu = mainContextMenu;
            }
        }

        /// <summary>
        /// Cancels the menu unless it opens over a ranking row while a row with both codes is
        /// selected. It then copies the selection into mMenuStock, refreshes the two flags and
        /// rebuilds both group submenus for that stock.
        /// </summary>
        private void MainContextMenu_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (!(e.OriginalSource is DependencyObject obj))
            {
                e.Handled = true;
                return;
            }
            var listBoxItem = VisualTreeOper.FindVisualParent<ListBoxItem>(obj);
            if (null == listBoxItem)
            {
                e.Handled = true;
                return;
            }

            if (!(listBoxItem.DataContext is QuaberixQuoteRankingVM vm))
            {
                e.Handled = true;
                return;
            }
            // The menu acts on the selected row, not on the row under the cursor that was checked
            // above.
            if (null == SelectedItem || string.IsNullOrEmpty(SelectedItem.ProdCode) || string.IsNullOrEmpty(SelectedItem.MarketCode))
            {
                e.Handled = true;
                return;
            }
            mMenuStock = new QuaberixQuoteRankingVM
            {
                ProdCode = SelectedItem.ProdCode,
                MarketCode = SelectedItem.MarketCode,
                Name = SelectedItem.Name
            };
            HasIndividual = UserContext.IndividualManager.ExistIndividualStock(mMenuStock.ProdCode, mMenuStock.MarketCode, "");
            HasIndividualGroup = UserContext.IndividualManager.GetIndividualGroup().Count > 0;
            if (null != mAddIndividualMenuItem)
            {
                // The group items, including those added by OnAddIndividualGroup, are rebuilt on
                // every opening, leaving just the "new group" item before the loop.
                mAddIndividualMenuItem.Items.Clear();
                mAddIndividualMenuItem.Items.Add(mAddNewGroupItem);
            }
            // mAddGroupItem and mAddIndividualMenuItem are created together in SetContextMenu, so
            // the loop can add to both.
            if (null != mAddGroupItem)
            {
                mAddGroupItem.Items.Clear();
                foreach (var name in UserContext.IndividualManager.GetIndividualGroup())
                {
                    // The individual-stock group is left out of both submenus. The separate
                    // add/remove item handles it.
                    if (name != UserContext.IndividualManager.IndividualStockName)
                    {
                        MenuItem addItem = new MenuItem();
                        addItem.Header = name;
                        addItem.Click += (s, arg) =>
                        {
                            if (mMenuStock != null)
                            {
                                UserContext.IndividualManager.AddIndividualStock(mMenuStock.ProdCode, mMenuStock.MarketCode, addItem.Header.ToString());
                                var behaviorInfo = BehaviorProperties.GetBehaviorInfo(this);
                                if (null != behaviorInfo)
                                {
                                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.Click
                                       , new KeyValuePair<string, object>("OperationDetails", "添加到" + addItem.Header.ToString())
                                       , new KeyValuePair<string, object>("OperationObjectName", behaviorInfo.MoudleName ?? "")
                                       , new KeyValuePair<string, object>("OperationModuleName", behaviorInfo.ChildMoudleName ?? "")
                                       , new KeyValuePair<string, object>("OperationContent", mMenuStock.ProdCode + "|" + mMenuStock.MarketCode));
                                }
                            }
                        };
                        addItem.IsCheckable = true;
                        // The check mark shows whether the stock is already in this group, but a
                        // click always calls AddIndividualStock.
                        addItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(mMenuStock.ProdCode, mMenuStock.MarketCode, addItem.Header.ToString());
                        mAddIndividualMenuItem.Items.Add(addItem);
                        // Only groups that already contain the stock get a remove entry.
                        if (UserContext.IndividualManager.ExistIndividualStock(mMenuStock.ProdCode, mMenuStock.MarketCode, name))
                        {
                            MenuItem subRemoveItem = new MenuItem();
                            subRemoveItem.Header = name;
                            subRemoveItem.Click += (sender1, arg) =>
                            {
                                UserContext.IndividualManager.RemoveIndividualStock(mMenuStock.ProdCode, mMenuStock.MarketCode, subRemoveItem.Header.ToString());
                                var behaviorInfo = BehaviorProperties.GetBehaviorInfo(this);
                                if (null != behaviorInfo)
                                {
                                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.Click
                                       , new KeyValuePair<string, object>("OperationDetails", "从自选组移除" + subRemoveItem.Header.ToString())
                                       , new KeyValuePair<string, object>("OperationObjectName", behaviorInfo.MoudleName ?? "")
                                       , new KeyValuePair<string, object>("OperationModuleName", behaviorInfo.ChildMoudleName ?? "")
                                       , new KeyValuePair<string, object>("OperationContent", mMenuStock?.ProdCode + "|" + mMenuStock?.MarketCode));
                                }
                            };
                            mAddGroupItem.Items.Add(subRemoveItem);
                        }
                    }
                }
                // The remove submenu is hidden when the stock is in no named group.
                mAddGroupItem.Visibility = mAddGroupItem.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Adds the item unless an item with a matching Header is already present. When one is
        /// present it is kept, unless replace is true, in which case the new item takes its
        /// position. No caller here passes replace.
        /// </summary>
        private void SetMenuItem(HsContextMenu menus, MenuItem item, bool replace = false)
        {
            if (null == menus)
            {
                return;
            }
            bool existed = false;
            MenuItem existedItem = null;
            foreach (MenuItem menu in menus.Items)
            {
                if (menu.Header == item.Header)
                {
                    existed = true;
                    existedItem = menu;
                    break;
                }
            }
            if (!existed)
            {
                menus.Items.Add(item);
                return;
            }
            if (existed && replace)
            {
                var index = menus.Items.IndexOf(existedItem);
                menus.Items.RemoveAt(index);
                menus.Items.Insert(index, item);
            }
        }

        /// <summary>
        /// Toggles the stock in the individual-stock group according to HasIndividual, which was
        /// computed when the menu opened, and then records the action.
        /// </summary>
        private void AddToIndividualStock(object sender, RoutedEventArgs e)
        {
            if (null == mMenuStock || string.IsNullOrEmpty(mMenuStock.ProdCode) || string.IsNullOrEmpty(mMenuStock.MarketCode))
            {
                return;
            }
            string details = string.Empty;
            if (!HasIndividual)
            {
                UserContext.IndividualManager.AddIndividualStock(mMenuStock.ProdCode, mMenuStock.MarketCode, "");
                details = "添加自选";
            }
            else
            {
                UserContext.IndividualManager.RemoveIndividualStock(mMenuStock.ProdCode, mMenuStock.MarketCode, "");
                details = "取消自选";
            }
            var behaviorInfo = BehaviorProperties.GetBehaviorInfo(this);
            if (null != behaviorInfo)
            {
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.Click
                   , new KeyValuePair<string, object>("OperationDetails", details ?? "")
                   , new KeyValuePair<string, object>("OperationObjectName", behaviorInfo.MoudleName ?? "")
                   , new KeyValuePair<string, object>("OperationModuleName", behaviorInfo.ChildMoudleName ?? "")
                   , new KeyValuePair<string, object>("OperationContent", SelectedItem.ProdCode + "|" + SelectedItem.MarketCode));
            }
        }

        /// <summary>
        /// Opens the new-group dialog modally. Only when the dialog reports success is the menu
        /// stock added to the group that was entered.
        /// </summary>
        private void AddNewGroupClick(object sender, RoutedEventArgs e)
        {
            var addNewGroupDialog = new AddIndividualGroup();
            addNewGroupDialog.Owner = Window.GetWindow(this);
            addNewGroupDialog.ShowDialog();
            if (addNewGroupDialog.IsSuccess && null != mMenuStock)
            {
                UserContext.IndividualManager.AddIndividualStock(mMenuStock.ProdCode, mMenuStock.MarketCode, addNewGroupDialog.InputName);
                var behaviorInfo = BehaviorProperties.GetBehaviorInfo(this);
                if (null != behaviorInfo)
                {
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.Click
                       , new KeyValuePair<string, object>("OperationDetails", "添加到" + mAddNewGroupItem.Header.ToString())
                       , new KeyValuePair<string, object>("OperationObjectName", behaviorInfo.MoudleName ?? "")
                       , new KeyValuePair<string, object>("OperationModuleName", behaviorInfo.ChildMoudleName ?? "")
                       , new KeyValuePair<string, object>("OperationContent", mMenuStock.ProdCode + "|" + mMenuStock.MarketCode));
                }
            }
        }
    }
}
