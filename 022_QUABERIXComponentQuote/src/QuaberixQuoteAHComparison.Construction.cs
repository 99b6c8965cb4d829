/*
 * Displays paired A-share and Hong Kong quotes as rows of AHComparisonItem in a grid, with a
 * search box that scrolls the grid to a chosen code. The constructor creates the code lists and
 * cancellation source. Outside the designer it also registers the Ctrl+M, Ctrl+R and F5 hotkeys
 * and listens for individual-stock group changes. Once the template content is ready, the control
 * subscribes to the quote adapter, finds its required template parts, wires their events, binds
 * ProductDetail and starts initialization. Server connection changes queue a Reload on the UI
 * dispatcher, and group changes flip the A or H individual-stock flag on matching rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;

using HSUCF.WPF.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Threading;

using QUABERIX.Core;
using QUABERIX.Adapter;
using QUABERIX.Engine;
using QUABERIX.Common.Config;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;

using QUABERIX.Common.Controls;

using QUABERIX.Component.Quote.Common;
using HSUCF.WPF.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// AH,HK对比
    /// </summary>
    public partial class QuaberixQuoteAHComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {

        /// <summary>
        /// 行情报价列表行最小高度
        /// </summary>
        public static readonly DependencyProperty ItemMinHeightProperty = DependencyProperty.Register(nameof(ItemMinHeight), typeof(double), typeof(QuaberixQuoteAHComparison), new PropertyMetadata((double)24, OnItemMinHeightChanged));

        /// <summary>
        /// 是否可以激活和取消激活行情，true可以双击，false禁止双击
        /// </summary>
        public static readonly DependencyProperty EnableActiveAndDeActiveProperty = DependencyProperty.Register(nameof(EnableActiveAndDeactive), typeof(bool), typeof(QuaberixQuoteAHComparison), new PropertyMetadata(true));

        /// <summary>
        /// 股票报价用到的数据集合
        /// </summary>
        private ObservableCollection<AHComparisonItem> productDetail = new ObservableCollection<AHComparisonItem>();

        /// <summary>
        /// 搜索的建议项
        /// </summary>
        private ObservableCollection<TSearchData> searchItemSource = new ObservableCollection<TSearchData>();

        private QuoteBoardViewManager viewManager = new QuoteBoardViewManager();


        [MethodImpl(MethodImplOptions.NoInlining)]
        static QuaberixQuoteAHComparison()
        {
            // Overriding the default style key makes the control pick up the default style and
            // template keyed to this type, which supplies the template parts looked up in
            // OnComponentContentInitialized.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteAHComparison), new FrameworkPropertyMetadata(typeof(QuaberixQuoteAHComparison)));
            // Gives every instance a solid background brush built from fixed RGB values unless a
            // style or local value overrides it.
            BackgroundProperty.OverrideMetadata(typeof(QuaberixQuoteAHComparison), new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x23, 0x23, 0x25))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuaberixQuoteAHComparison()
        {
            subscribedCodes = new List<QuoteCode>();
            visibleCodes = new List<QuoteCode>();

            cancellationTokenSource = new CancellationTokenSource();
            // In the designer the constructor stops here, so the lists and token source exist but
            // no hotkeys or UserContext handlers are registered.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Each hotkey topic ("M", "R", TopicRefresh) is the string that OnHotKey switches on,
            // so a topic changed here must also change there.
            HotKeyManager.RegisterHotKey("M", "CtrlM", this, new RegisterKeyCommand(OnHotKey), new KeyGesture(Key.M, ModifierKeys.Control));
            HotKeyManager.RegisterHotKey("R", "CtrlR", this, new RegisterKeyCommand(OnHotKey), new KeyGesture(Key.R, ModifierKeys.Control));
            HotKeyManager.RegisterHotKey(MarketStockPanel.TopicRefresh, "RefreshStock", this, new RegisterKeyCommand(OnHotKey), new KeyGesture(Key.F5));
            UserContext.IndividualManager.OnAddIndividualStock += OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += OnRemoveIndividualStock;

            ShowSearchCommand = new RelayCommand(ActivateOnce);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRemoveIndividualStock(string groupName, List<QuoteCode> codes)
        {
            // Only changes to the configured individual-stock group matter, and changes to any
            // other group name are ignored.
            if (groupName != UserContext.IndividualManager.IndividualStockName)
                return;
            foreach (var i in codes)
            {
                //判断是A股还是港股
                var item = GetItemByCodes(i.ProdCode, i.MarketCode, MarketType.HK);
                if (item != null)
                    item.HIsIndividualStock = false;
                else
                {
                    item = GetItemByCodes(i.ProdCode, i.MarketCode, MarketType.HS);
                    if (item != null)
                        item.AIsIndividualStock = false;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAddIndividualStock(string groupName, List<QuoteCode> codes)
        {
            if (groupName != UserContext.IndividualManager.IndividualStockName)
                return;
            foreach (var i in codes)
            {
                //判断是A股还是港股
                var item = GetItemByCodes(i.ProdCode, i.MarketCode, MarketType.HK);
                if (item != null)
                    item.HIsIndividualStock = true;
                else
                {
                    item = GetItemByCodes(i.ProdCode, i.MarketCode, MarketType.HS);
                    if (item != null)
                        item.AIsIndividualStock = true;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool OnHotKey(KeyCommandParameter parameter)
        {
            switch (parameter.Topic)
            {
                case "M":
                    // Ctrl+M acts only while ShowMultiStock is true. The behaviour record is
                    // written only when the action actually runs.
                    if (ShowMultiStock)
                    {
                        RaiseMultiStockEventAsync(true);
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.Shortcut, new KeyValuePair<string, object>("OperationEvent", "FastKey"), new KeyValuePair<string, object>("OperationAction", "CtrlM"));
                    }
                    break;
                case "R":
                    // Ctrl+R needs both the block-belonging view enabled and a stock block to
                    // exist.
                    if (ShowStockBlockBelong && ExistsStockBlock)
                    {
                        ShowStockBlock(true);
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.Shortcut, new KeyValuePair<string, object>("OperationEvent", "FastKey"), new KeyValuePair<string, object>("OperationAction", "CtrlR"));
                    }
                    break;
                case MarketStockPanel.TopicRefresh:
                    // F5 registers only the A-share codes of the rows, in their current
                    // ProductDetail order, as the current quote list, and tags that list with the
                    // AH block name.
                    UserContext.CurrentQuoteListProvider.Register(ProductDetail.Select(item => new QuoteCode(item.AProdCode, item.AMarketCode)).ToList());
                    UserContext.CurrentQuoteListProvider.CurrentMarketBlockName = QuoteCommon.QuoteAHBlockName;
                    break;
            }
            // Returns false whichever branch ran, handled or not.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnQuoteBoardSelected(RoutedEventArgs args)
        {
            RaiseEvent(args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // These subscriptions happen before the template parts are looked up, so they are
            // already attached if a missing part causes an exception below.
            QuaberixContext.QuoteAdapter.OnPublished += QuoteCallBack;

            QuaberixContext.QuoteAdapter.OnConnected += OnServerConnected;

            evnoRioGrid = VisualTreeOper.FindFirstVisualChild<EvnoRioGrid>(this, TemplateParts.PART_evnoRioGrid);
            // Each required part is logged and then turned into an ArgumentNullException, so
            // initialization stops at the first missing part and nothing after it is wired.
            if (evnoRioGrid == null)
            {
                QuoteLogger.Logger.LogError("未找到行情表格控件");
                throw new ArgumentNullException(TemplateParts.PART_evnoRioGrid, "未找到行情表格控件");
            }
            rowsPresenter = VisualTreeOper.FindFirstVisualChild<DataGridRowsPresenter>(this, "PART_RowsPresenter");
            if (rowsPresenter == null)
            {
                QuoteLogger.Logger.LogError("未找到表格行容器");
                throw new ArgumentNullException("PART_RowsPresenter", "未找到表格行容器");
            }
            autoSearch = VisualTreeOper.FindFirstVisualChild<QuaberixAutoSearch>(this, TemplateParts.PART_SearchBar);   //搜索框
            if (autoSearch == null)
            {
                QuoteLogger.Logger.LogError("未找到搜索框");
                throw new ArgumentNullException(TemplateParts.PART_SearchBar, "未找到搜索框");
            }
            // The search box shares SearchItemSource, so changes to that collection appear
            // directly as suggestions.
            autoSearch.ItemsSource = SearchItemSource;
            autoSearch.SelectionChanged += SearchBar_SelectionChanged;
            autoSearch.LostFocus += SearchBar_LostFocus;

            evnoRioGrid.SelectionChanged += DataGrid_SelectionChanged;
            evnoRioGrid.PreviewKeyDown += OnDataGridKeyDown;
            evnoRioGrid.PreviewKeyUp += OnDataGridKeyUp;
            evnoRioGrid.PreviewMouseWheel += DataGrid_PreviewMouseWheel;
            evnoRioGrid.Sorting += EvnoRioGrid_Sorting;
            evnoRioGrid.PreviewMouseDoubleClick += UserControl_MouseDoubleClick;
            rowsPresenter.SizeChanged += EvnoRioGrid_SizeChanged;
            rowsPresenter.PreviewMouseDown += RowsPresenter_PreviewMouseDown;
            // The scroll bar stored here is the one found under the PART_HorizontalScrollBar name.
            verticalScrollBar = VisualTreeOper.FindFirstVisualChild<ScrollBar>(this, TemplateParts.PART_HorizontalScrollBar);    //横向滚动条
            if (verticalScrollBar == null)
            {
                QuoteLogger.Logger.LogError("未找到横向滚动条");
                throw new ArgumentNullException(TemplateParts.PART_HorizontalScrollBar, "未找到横向滚动条");
            }
            verticalScrollBar.ValueChanged += ScrollBar_ValueChanged;
            verticalScrollBar.PreviewMouseUp += ScrollBar_PreviewMouseUp;

            // ItemsSource is bound before FormInitialize and InitializeDataAsync run, so whatever they
            // add to ProductDetail shows up through the bound collection.
            evnoRioGrid.ItemsSource = ProductDetail;

            // FormInitialize runs synchronously before InitializeDataAsync is started, and the
            // base handler is called only after both have been invoked.
            FormInitialize();

            InitializeDataAsync();

            base.OnComponentContentInitialized(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SearchBar_LostFocus(object sender, RoutedEventArgs e)
        {
            // The popup may be null, so it is closed only when present, and the box is collapsed
            // in either case.
            if (autoSearch.popup != null)
            {
                autoSearch.popup.IsOpen = false;
            }
            autoSearch.Visibility = Visibility.Collapsed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SearchBar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Deselections and empty changes are ignored. Only the first added item is used, and
            // items that are not TSearchData are skipped.
            if (e.AddedItems == null || e.AddedItems.Count == 0) return;
            var item = e.AddedItems[0] as TSearchData;
            if (item == null) return;
            // The suggestion's ID is used as the product code together with its market code to
            // locate the row.
            ScrollTo(new QuoteCode(item.ID, item.MarketCode));

            // Focus returns to the grid so later key presses go to the rows rather than the
            // collapsed search box.
            evnoRioGrid.Focus();
        }

        /// <summary>
        /// 行情服务器状态改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="server"></param>
        /// <param name="status"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnServerConnected(object sender, ServerInfo server, SessionStatus status)
        {

            // Reload is queued on the control's dispatcher without waiting, so it runs on the UI
            // thread for every status change, not only successful connections.
            Dispatcher.BeginInvoke(new Action(Reload));
            QuoteLogger.Logger.LogDebug("ConnectedChanged" + status.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RowsPresenter_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Keeps the latest mouse-down arguments from the rows area. Because this is a preview
            // handler, they are stored before the grid itself handles the press.
            lastMouseButtonArgs = e;
        }
    }
}
