using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using DragDropControl = QUABERIX.Common.Controls.DragDropControl;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情表格：按可视行数分页显示数据源（DataProvider）中的产品，滚动条与翻页键移动可视区，
    /// 只订阅可视行的行情；列由市场类别的版面（QuaberixQuoteBoardLayout）生成
    /// </summary>
    public partial class QuaberixQuoteBoard
    {
        #region 字段

        /// <summary>自选列设置中冻结列占位字段，不生成列</summary>
        private const string FrozenPlaceholderID = "_FrozenPlaceholder";

        private QuaberixQuoteBoardLayout currentlayout;

        private readonly Style leftHeaderStyle;
        private readonly Style RightHeaderStyle;
        private readonly Style stretchHeaderStyle;
        private readonly Style stretchHeaderTipStyle;
        private readonly Style stretchBornNameHeaderStyle;
        private readonly Style stretchBornSetHeaderStyle;
        private readonly Style stretchBornNameAndSetHeaderStyle;

        private CancellationTokenSource _cts;
        private CancellationTokenSource sortCancellationSource;
        private CancellationTokenSource updateCancellation = new CancellationTokenSource();

        private List<QuoteCode> _subscribedCodes = new List<QuoteCode>();
        private List<QuoteSnapshot> CollectProductsForReplay;
        private List<QuoteSnapshot> pendingProducts;
        private DispatcherTimer sortTimer;

        private bool _isSuspended;
        private bool isRepeatScrolling;
        private bool IsThemeChanged;
        private DateTime lastBoundaryScrollTime = DateTime.MinValue;

        /// <summary>最近一次载入的菜单项</summary>
        private MarketMenuItemKey MarketMenuItem;
        /// <summary>悬停提示用的市场名称</summary>
        private string MarketNameOnlyMouse;
        /// <summary>版面类别（自定义类别或市场类别）</summary>
        private MarketCategoryType QuoteBoardLayout;
        /// <summary>当前载入的版面</summary>
        private QuaberixQuoteBoardLayout QuoteBoardXSDFile;
        private bool IsLoadXmlSchemaToQuoteTable;

        #endregion

        #region 构造

        public QuaberixQuoteBoard()
        {
            InitializeComponent();

            ProductDetail = new ObservableCollection<QuoteBoardDetailVM>();
            ViewManager = new QuoteBoardViewManager();
            DataProvider = new EmptyQuoteBoardDataProvider();
            MarketCodes = new List<QuoteCode>();
            MarketCategory = MarketCategoryType.Default;

            leftHeaderStyle = CreateHeaderStyle(HorizontalAlignment.Left);
            RightHeaderStyle = CreateHeaderStyle(HorizontalAlignment.Right);
            stretchHeaderStyle = CreateHeaderStyle(HorizontalAlignment.Center);
            stretchHeaderTipStyle = CreateHeaderStyle(HorizontalAlignment.Center);
            stretchBornNameHeaderStyle = CreateHeaderStyle(HorizontalAlignment.Center);
            stretchBornSetHeaderStyle = CreateHeaderStyle(HorizontalAlignment.Center);
            stretchBornNameAndSetHeaderStyle = CreateHeaderStyle(HorizontalAlignment.Center);

            QuoteGrid.ItemsSource = ProductDetail;
            QuoteGrid.SelectionChanged += QuaberixQuoteBoardOnSelectionChanged;
            QuoteGrid.ContextMenu = CreateContextMenu();
            DragDropControl.DragDrop.SetDragHandler(QuoteGrid, new QuoteBoardDragSource(this));
            DragDropControl.DragDrop.SetDropHandler(QuoteGrid, new QuoteBoardMethodProvider(this));

            verticalScrollBar.SetBinding(RangeBase.MaximumProperty, new Binding(nameof(QuoteBoardViewManager.Maximum)) { Source = ViewManager });
            verticalScrollBar.SetBinding(ScrollBar.ViewportSizeProperty, new Binding(nameof(QuoteBoardViewManager.ViewportSize)) { Source = ViewManager });
            verticalScrollBar.SetBinding(RangeBase.LargeChangeProperty, new Binding(nameof(QuoteBoardViewManager.ViewportSize)) { Source = ViewManager });
            verticalScrollBar.SetBinding(RangeBase.ValueProperty, new Binding(nameof(QuoteBoardViewManager.Value)) { Source = ViewManager, Mode = BindingMode.OneWay });
            verticalScrollBar.SetBinding(VisibilityProperty, new Binding(nameof(QuoteBoardViewManager.Visibility)) { Source = ViewManager });

            UcfContext.EventAggregator.Subscribe(this);
        }

        private static Style CreateHeaderStyle(HorizontalAlignment alignment)
        {
            var style = new Style(typeof(DataGridColumnHeader));
            style.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, alignment));
            return style;
        }

        private ContextMenu CreateContextMenu()
        {
            var menu = new ContextMenu();
            var exportPage = new MenuItem { Header = "导出当前页" };
            exportPage.Click += (s, e) => ExportQuoteBoard(false);
            var exportAll = new MenuItem { Header = "导出全部" };
            exportAll.Click += (s, e) => ExportQuoteBoard(true);
            var columns = new MenuItem { Header = "自选列设置" };
            columns.Click += (s, e) => ShowLayoutEditor();
            menu.Items.Add(exportPage);
            menu.Items.Add(exportAll);
            menu.Items.Add(new Separator());
            menu.Items.Add(columns);
            return menu;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 可视行（行数等于可视区行数，不足部分为空行）
        /// </summary>
        public ObservableCollection<QuoteBoardDetailVM> ProductDetail { get; }

        /// <summary>
        /// 产品数据源
        /// </summary>
        public IQuoteBoardDataProvider DataProvider { get; set; }

        /// <summary>
        /// 可视区位置与大小
        /// </summary>
        public QuoteBoardViewManager ViewManager { get; }

        /// <summary>
        /// 当前排序列
        /// </summary>
        public DataGridColumn SortedColumn { get; set; }

        public ObservableCollection<DataGridColumn> Columns => QuoteGrid.Columns;

        /// <summary>
        /// 冻结列数（不超过已有列数）
        /// </summary>
        public int FrozenColumnCount
        {
            get { return QuoteGrid.FrozenColumnCount; }
            set { QuoteGrid.FrozenColumnCount = Math.Max(0, value); }
        }

        /// <summary>
        /// 无值时显示的文字
        /// </summary>
        public string NullDisplayString => QuoteBoardDetailVM.NullDisplayString;

        public static readonly DependencyProperty MarketMenuItemKeyProperty =
            DependencyProperty.Register(nameof(MarketMenuItemKey), typeof(MarketMenuItemKey), typeof(QuaberixQuoteBoard),
                new PropertyMetadata(null, (d, e) => ((QuaberixQuoteBoard)d).OnMarketMenuItemKeyChanged((MarketMenuItemKey)e.NewValue)));

        /// <summary>
        /// 显示的市场或板块菜单项；设置后载入其产品
        /// </summary>
        public MarketMenuItemKey MarketMenuItemKey
        {
            get { return (MarketMenuItemKey)GetValue(MarketMenuItemKeyProperty); }
            set { SetValue(MarketMenuItemKeyProperty, value); }
        }

        private async void OnMarketMenuItemKeyChanged(MarketMenuItemKey key)
        {
            await SetMarketMenuItem(key);
        }

        /// <summary>
        /// 市场名称（导出文件名）
        /// </summary>
        public string MarketName { get; set; }

        /// <summary>
        /// 当前菜单项对应的市场（板块）代码
        /// </summary>
        public List<QuoteCode> MarketCodes { get; set; }

        /// <summary>
        /// 当前市场类别
        /// </summary>
        public MarketCategoryType MarketCategory { get; set; }

        /// <summary>
        /// 指定版面类别（为空时按市场类别）
        /// </summary>
        public string CustomCategory { get; set; }

        /// <summary>
        /// 行可拖动换位（自选列表）
        /// </summary>
        public bool CanReplaceRow { get; set; }

        /// <summary>
        /// 行选择方式（菜单项载入时恢复）
        /// </summary>
        public DataGridSelectionMode SelectionMode { get; set; } = DataGridSelectionMode.Single;

        /// <summary>
        /// 下次载入后要定位的产品
        /// </summary>
        public QuoteCode DefaultSelectProdcut { get; set; }

        public bool IsDefaultSelectFirstRow { get; set; } = true;

        public bool IsScrollToTopAfterSort { get; set; } = true;

        /// <summary>
        /// 支持多股同列
        /// </summary>
        public bool ShowMultiStock { get; set; } = true;

        /// <summary>
        /// 再次点击排序列时恢复默认顺序
        /// </summary>
        public bool SupportRestoreDefault { get; set; }

        public bool ShowIndexSetButton { get; set; }

        public bool ShowIndexHeaderName { get; set; } = true;

        /// <summary>
        /// 名称列前景按行的状态着色
        /// </summary>
        public bool UseKeyToSetNameForeground { get; set; }

        /// <summary>
        /// 市场排序按页向行情源请求
        /// </summary>
        public bool EnableSortByPage { get; set; } = true;

        /// <summary>
        /// 排序后定时重新排序
        /// </summary>
        public bool AutoServerSorting { get; set; }

        /// <summary>
        /// 定时重新排序的间隔（秒）
        /// </summary>
        public int AutoSortInterval { get; set; } = 5;

        /// <summary>
        /// 表格横向滚动区
        /// </summary>
        private ScrollViewer GridScrollViewer { get; set; }

        public int SelectedIndex
        {
            get { return QuoteGrid.SelectedIndex; }
            set { QuoteGrid.SelectedIndex = value; }
        }

        /// <summary>
        /// 选中的产品行（空行为 null）
        /// </summary>
        public QuoteBoardDetailVM SelectedItem
        {
            get { return QuoteGrid.SelectedItem is QuoteBoardDetailVM vm && !vm.IsEmpty ? vm : null; }
        }

        /// <summary>
        /// 选中的产品行（不含空行）
        /// </summary>
        public List<QuoteBoardDetailVM> SelectedItems
        {
            get { return QuoteGrid.SelectedItems.OfType<QuoteBoardDetailVM>().Where(p => !p.IsEmpty).ToList(); }
        }

        /// <summary>
        /// 最近选中的产品
        /// </summary>
        public QuoteCode SelectedQuoteCode { get; private set; }

        private QuoteCode CurrentRecordIndex => SelectedQuoteCode;

        #endregion

        #region 事件

        public static readonly RoutedEvent QuoteBoardSelectedEvent =
            EventManager.RegisterRoutedEvent("QuoteBoardSelected", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteBoard));

        /// <summary>
        /// 选中行的产品改变
        /// </summary>
        public event QuaberixQuoteEventHandler QuoteBoardSelected
        {
            add { AddHandler(QuoteBoardSelectedEvent, value); }
            remove { RemoveHandler(QuoteBoardSelectedEvent, value); }
        }

        protected virtual void OnQuoteBoardSelected(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }

        public static readonly RoutedEvent QuoteBoardDoubleClickedEvent =
            EventManager.RegisterRoutedEvent("QuoteBoardDoubleClicked", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteBoard));

        /// <summary>
        /// 产品行双击
        /// </summary>
        public event QuaberixQuoteEventHandler QuoteBoardDoubleClicked
        {
            add { AddHandler(QuoteBoardDoubleClickedEvent, value); }
            remove { RemoveHandler(QuoteBoardDoubleClickedEvent, value); }
        }

        protected virtual void OnQuoteBoardDoubleClicked(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }

        public static readonly RoutedEvent QuoteBoardRowClickedEvent =
            EventManager.RegisterRoutedEvent("QuoteBoardRowClicked", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteBoard));

        /// <summary>
        /// 产品行单击
        /// </summary>
        public event QuaberixQuoteEventHandler QuoteBoardRowClicked
        {
            add { AddHandler(QuoteBoardRowClickedEvent, value); }
            remove { RemoveHandler(QuoteBoardRowClickedEvent, value); }
        }

        protected virtual void OnQuoteBoardRowClicked(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }

        public static readonly RoutedEvent QuaberixQuoteMultiStockEvent =
            EventManager.RegisterRoutedEvent("QuaberixQuoteMultiStock", RoutingStrategy.Bubble, typeof(QuaberixQuoteMultiStockEventHandler), typeof(QuaberixQuoteBoard));

        /// <summary>
        /// 多股同列（Ctrl+M）
        /// </summary>
        public event QuaberixQuoteMultiStockEventHandler QuaberixQuoteMultiStock
        {
            add { AddHandler(QuaberixQuoteMultiStockEvent, value); }
            remove { RemoveHandler(QuaberixQuoteMultiStockEvent, value); }
        }

        protected virtual void OnQuaberixQuoteMultiStock(QuaberixQuoteMultiStockEventArgs args)
        {
            RaiseEvent(args);
        }

        public static readonly RoutedEvent RestoreDefaultClickedEvent =
            EventManager.RegisterRoutedEvent("RestoreDefaultClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixQuoteBoard));

        /// <summary>
        /// 没有菜单项时恢复默认顺序，交宿主重新载入
        /// </summary>
        public event RoutedEventHandler RestoreDefaultClicked
        {
            add { AddHandler(RestoreDefaultClickedEvent, value); }
            remove { RemoveHandler(RestoreDefaultClickedEvent, value); }
        }

        protected virtual void OnRestoreDefaultClicked(RoutedEventArgs args)
        {
            RaiseEvent(args);
        }

        public static readonly RoutedEvent ColumnLoadedEvent =
            EventManager.RegisterRoutedEvent("ColumnLoaded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixQuoteBoard));

        /// <summary>
        /// 按版面生成列之后
        /// </summary>
        public event RoutedEventHandler ColumnLoaded
        {
            add { AddHandler(ColumnLoadedEvent, value); }
            remove { RemoveHandler(ColumnLoadedEvent, value); }
        }

        #endregion

        #region 组件生命周期

        protected override async void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            OnComponentInitialized(new RoutedEventArgs());
            GridScrollViewer = VisualTreeOper.FindFirstVisualChild<ScrollViewer>(QuoteGrid, null);
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            UpdateViewportSize();

            // Work requested before the content existed is replayed now, the latest request first.
            if (MarketMenuItemKey != null && MarketMenuItem != MarketMenuItemKey)
            {
                await SetMarketMenuItem(MarketMenuItemKey);
            }
            else if (pendingProducts != null)
            {
                var products = pendingProducts.ToList();
                pendingProducts = null;
                await ShowSortedProducts(products, false);
            }
            else if (CollectProductsForReplay != null)
            {
                var products = CollectProductsForReplay.ToList();
                CollectProductsForReplay = null;
                await LoadProducts(products);
            }
        }

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            if (!IsComponentContentInitialized) return;
            RefreshAfterThemeChange();
        }

        private async void RefreshAfterThemeChange()
        {
            IsThemeChanged = true;
            await UpdateQuoteBoard();
            IsThemeChanged = false;
        }

        public void Dispose()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
            _cts?.Cancel();
            sortCancellationSource?.Cancel();
            updateCancellation?.Cancel();
            sortTimer?.Stop();
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            QuoteUtil.UnSubscribeQuote(this, _subscribedCodes);
            _subscribedCodes = new List<QuoteCode>();
            ProductDetail.Clear();
        }

        #endregion

        #region 列

        /// <summary>
        /// 按版面生成列（冻结列占位字段除外），再加一列填满余宽
        /// </summary>
        public void CreateDataGridColumns(QuaberixQuoteBoardLayout layout)
        {
            if (layout == null) return;
            currentlayout = layout;
            var frozen = QuoteGrid.FrozenColumnCount;
            QuoteGrid.FrozenColumnCount = 0;
            QuoteGrid.Columns.Clear();
            foreach (var field in layout.Fields.Where(f => f.ID != FrozenPlaceholderID))
            {
                QuoteGrid.Columns.Add(CreateColumn(field, null));
            }
            QuoteGrid.Columns.Add(new DataGridTextColumn { Header = string.Empty, Width = new DataGridLength(1, DataGridLengthUnitType.Star), CanUserSort = false, CanUserReorder = false });
            // The filler column is never frozen.
            QuoteGrid.FrozenColumnCount = Math.Min(frozen, QuoteGrid.Columns.Count - 1);
            if (SortedColumn != null && !QuoteGrid.Columns.Contains(SortedColumn))
            {
                var column = QuoteGrid.Columns.FirstOrDefault(c => c.SortMemberPath == SortedColumn.SortMemberPath);
                if (column != null) column.SortDirection = SortedColumn.SortDirection;
                SortedColumn = column;
            }
            RaiseEvent(new RoutedEventArgs(ColumnLoadedEvent, this));
        }

        /// <summary>
        /// 版面中的字段
        /// </summary>
        private QuaberixQuoteBoardLayoutField FindLayoutField(string id)
        {
            return GetfieldModel(id);
        }

        #endregion

        #region 可视区

        private void QuoteGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (UpdateViewportSize() && IsComponentContentInitialized)
            {
                RefreshAfterResize();
            }
        }

        private async void RefreshAfterResize()
        {
            await UpdateQuoteBoard();
        }

        /// <summary>
        /// 行数按表格高度（减列头与横向滚动条）计算；行集合补足或截去到该行数
        /// </summary>
        private bool UpdateViewportSize()
        {
            double rowHeight = double.IsNaN(QuoteGrid.RowHeight) || QuoteGrid.RowHeight <= 0 ? 24 : QuoteGrid.RowHeight;
            double header = double.IsNaN(QuoteGrid.ColumnHeaderHeight) ? 26 : QuoteGrid.ColumnHeaderHeight;
            double scroll = GridScrollViewer != null && GridScrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible ? SystemParameters.HorizontalScrollBarHeight : 0;
            int rows = Math.Max(1, (int)Math.Floor((QuoteGrid.ActualHeight - header - scroll) / rowHeight));
            if (QuoteGrid.ActualHeight <= 0 || rows == ProductDetail.Count) return false;
            while (ProductDetail.Count < rows)
            {
                var vm = new QuoteBoardDetailVM();
                ClearQuoteValues(vm, string.Empty);
                ProductDetail.Add(vm);
            }
            while (ProductDetail.Count > rows)
            {
                ProductDetail.RemoveAt(ProductDetail.Count - 1);
            }
            ViewManager.ViewportSize = rows;
            return true;
        }

        private async void VerticalScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            int value = (int)Math.Round(e.NewValue);
            if (value == ViewManager.Value) return;
            ViewManager.Value = Math.Max(0, Math.Min(value, ViewManager.Maximum));
            await UpdateQuoteBoard();
            if (updateCancellation.Token.IsCancellationRequested) return;
            ChangeFirstRecordFill();
        }

        /// <summary>
        /// 按当前可视区刷新行：载入行的产品，重设可视行订阅，填入缓存行情
        /// </summary>
        public async Task UpdateQuoteBoard()
        {
            updateCancellation?.Cancel();
            updateCancellation = new CancellationTokenSource();
            var token = updateCancellation.Token;
            await RefreshProductDetailAsync();
            if (token.IsCancellationRequested) return;
            foreach (var vm in ProductDetail)
            {
                vm.NotifyCodeChanged();
            }
            await RefreshSubscriptions();
        }

        /// <summary>
        /// 连续翻页（按住键）时只显示已缓存的行，松键后再完整刷新
        /// </summary>
        private async void RefreshDuringRepeat()
        {
            await RefreshProductDetailAsync();
        }

        /// <summary>
        /// 滚动后选中行换了产品时，按新产品发出选中通知
        /// </summary>
        private void ChangeFirstRecordFill()
        {
            var item = SelectedItem;
            if (item == null) return;
            if (SelectedQuoteCode != null && SelectedQuoteCode.ProdCode == item.ProdCode && SelectedQuoteCode.MarketCode == item.MarketCode) return;
            SelectedQuoteCode = new QuoteCode { ProdCode = item.ProdCode, MarketCode = item.MarketCode, Name = item.Name };
            OnQuoteBoardSelected(new QuaberixQuoteEventArgs(SelectedQuoteCode, QuoteBoardSelectedEvent));
        }

        private static bool IsPagingKey(Key key)
        {
            return key == Key.Up || key == Key.Down || key == Key.PageUp || key == Key.PageDown;
        }

        /// <summary>
        /// 选中第一行
        /// </summary>
        public void SelectFirstRow()
        {
            if (ProductDetail.Count > 0 && !ProductDetail[0].IsEmpty)
            {
                QuoteGrid.SelectedIndex = -1;
                QuoteGrid.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 行号按当前可视区重排
        /// </summary>
        public void ResetIndex()
        {
            for (int i = 0; i < ProductDetail.Count; i++)
            {
                if (!ProductDetail[i].IsEmpty)
                {
                    ProductDetail[i].Index = string.Format("{0}", ViewManager.Value + i + 1);
                }
            }
        }

        private void QuoteGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var row = ItemsControl.ContainerFromElement(QuoteGrid, e.OriginalSource as DependencyObject) as DataGridRow;
            if (row?.Item is QuoteBoardDetailVM vm && !vm.IsEmpty)
            {
                OnQuoteBoardRowClicked(new QuaberixQuoteEventArgs(new QuoteCode { ProdCode = vm.ProdCode, MarketCode = vm.MarketCode, Name = vm.Name }, QuoteBoardRowClickedEvent));
            }
        }

        /// <summary>
        /// Ctrl+M：以选中产品（无选中时第一只）打开多股同列
        /// </summary>
        private async void HandleMarkShortcut()
        {
            if (!ShowMultiStock) return;
            if (SelectedQuoteCode == null)
            {
                var first = await DataProvider.GetData(0, 1);
                if (first == null || first.Count == 0) return;
                SelectedQuoteCode = new QuoteCode { ProdCode = first[0].ProdCode, MarketCode = first[0].MarketCode, Name = first[0].Name };
            }
            await InitRowQuoteMultiStock();
        }

        #endregion

        #region 行情

        /// <summary>
        /// 可视行的订阅与行情：去掉已不显示的订阅，订阅新行，先填缓存快照，缺的再向行情源请求
        /// </summary>
        private async Task RefreshSubscriptions()
        {
            var visible = ProductDetail.Where(p => !p.IsEmpty).Select(p => new QuoteCode(p.ProdCode, p.MarketCode)).ToList();
            var removed = _subscribedCodes.Where(c => !visible.Exists(v => v.ProdCode == c.ProdCode && v.MarketCode == c.MarketCode)).ToList();
            var added = visible.Where(v => !_subscribedCodes.Exists(c => c.ProdCode == v.ProdCode && c.MarketCode == v.MarketCode)).ToList();
            _subscribedCodes = visible;
            if (removed.Count > 0)
            {
                QuoteUtil.UnSubscribeQuote(this, removed);
            }
            if (added.Count > 0)
            {
                QuoteUtil.SubscribeQuote(this, added);
            }

            var missing = new List<QuoteCode>();
            foreach (var code in visible)
            {
                var snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(code.ProdCode, code.MarketCode);
                if (snapshot == null)
                {
                    missing.Add(code);
                    continue;
                }
                var vm = FindDetail(code.ProdCode, code.MarketCode);
                if (vm != null)
                {
                    await UpdateQuote(vm, snapshot);
                }
            }
            if (missing.Count == 0) return;
            IList<QuoteSnapshot> snapshots;
            try
            {
                snapshots = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(missing));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "行情表格获取快照失败", HSLogLevel.Error);
                return;
            }
            foreach (var snapshot in snapshots ?? new List<QuoteSnapshot>())
            {
                var vm = snapshot == null ? null : FindDetail(snapshot.ProdCode, snapshot.MarketCode);
                if (vm != null)
                {
                    await UpdateQuote(vm, snapshot);
                }
            }
        }

        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            if (snapshot == null) return;
            Dispatcher.BeginInvoke(new Action(async () =>
            {
                var vm = FindDetail(snapshot.ProdCode, snapshot.MarketCode);
                if (vm != null)
                {
                    await UpdateQuote(vm, snapshot);
                }
            }));
        }

        /// <summary>
        /// 可视行中的产品行
        /// </summary>
        private QuoteBoardDetailVM FindDetail(string prodCode, string marketCode)
        {
            return ProductDetail.FirstOrDefault(p => !p.IsEmpty && p.ProdCode == prodCode && p.MarketCode == marketCode);
        }

        /// <summary>
        /// 行情快照字段：行属性名、取值与类别（价格按行情精度，量额按中文单位，比例两位）
        /// </summary>
        private static readonly (string Name, Func<QuoteSnapshot, object> Value, char Kind)[] SnapshotFields =
        {
            (nameof(QuoteBoardDetailVM.LastPrice), s => s.LastPrice, 'p'),
            (nameof(QuoteBoardDetailVM.Change), s => s.Change, 'p'),
            (nameof(QuoteBoardDetailVM.ChangePct), s => s.ChangePct, 'r'),
            (nameof(QuoteBoardDetailVM.PreClose), s => s.PreClose, 'p'),
            (nameof(QuoteBoardDetailVM.ChangeBasePrice), s => s.ChangeBasePrice, 'p'),
            (nameof(QuoteBoardDetailVM.OpenPrice), s => s.OpenPrice, 'p'),
            (nameof(QuoteBoardDetailVM.HighPrice), s => s.HighPrice, 'p'),
            (nameof(QuoteBoardDetailVM.LowPrice), s => s.LowPrice, 'p'),
            (nameof(QuoteBoardDetailVM.ClosePrice), s => s.ClosePrice, 'p'),
            (nameof(QuoteBoardDetailVM.BuyPrice), s => s.BuyPrice, 'p'),
            (nameof(QuoteBoardDetailVM.SellPrice), s => s.SellPrice, 'p'),
            (nameof(QuoteBoardDetailVM.BuySize), s => s.BuySize, 'a'),
            (nameof(QuoteBoardDetailVM.SellSize), s => s.SellSize, 'a'),
            (nameof(QuoteBoardDetailVM.CurrentAmount), s => s.CurrentAmount, 'a'),
            (nameof(QuoteBoardDetailVM.TotalAmount), s => s.TotalAmount, 'a'),
            (nameof(QuoteBoardDetailVM.TotalBalance), s => s.TotalBalance, 'a'),
            (nameof(QuoteBoardDetailVM.WAvgPrice), s => s.WAvgPrice, 'p'),
            (nameof(QuoteBoardDetailVM.TurnoverRatio), s => s.TurnoverRatio, 'r'),
            (nameof(QuoteBoardDetailVM.Amplitude), s => s.Amplitude, 'r'),
            (nameof(QuoteBoardDetailVM.VolRatio), s => s.VolRatio, 'r'),
            (nameof(QuoteBoardDetailVM.EntrustRate), s => s.EntrustRate, 'r'),
            (nameof(QuoteBoardDetailVM.ChangePctMin5), s => s.ChangePctMin5, 'r'),
            (nameof(QuoteBoardDetailVM.InAmount), s => s.InAmount, 'a'),
            (nameof(QuoteBoardDetailVM.OutAmount), s => s.OutAmount, 'a'),
            (nameof(QuoteBoardDetailVM.UpPrice), s => s.UpPrice, 'p'),
            (nameof(QuoteBoardDetailVM.DownPrice), s => s.DownPrice, 'p'),
            (nameof(QuoteBoardDetailVM.SettlementPrice), s => s.SettlementPrice, 'p'),
            (nameof(QuoteBoardDetailVM.PreSettlementPrice), s => s.PreSettlementPrice, 'p'),
            (nameof(QuoteBoardDetailVM.Position), s => s.Position, 'a'),
            (nameof(QuoteBoardDetailVM.AmountDelta), s => s.AmountDelta, 'a'),
            (nameof(QuoteBoardDetailVM.ExercisePrice), s => s.ExercisePrice, 'p'),
            (nameof(QuoteBoardDetailVM.PE), s => s.PE, 'r'),
            (nameof(QuoteBoardDetailVM.PB), s => s.PB, 'r'),
            (nameof(QuoteBoardDetailVM.MarketValue), s => s.MarketValue, 'a'),
            (nameof(QuoteBoardDetailVM.CirculationValue), s => s.CirculationValue, 'a'),
            (nameof(QuoteBoardDetailVM.YearChangePct), s => s.YearChangePct, 'r'),
        };

        private static readonly Dictionary<string, PropertyInfo> DetailProperties =
            typeof(QuoteBoardDetailVM).GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanWrite).ToDictionary(p => p.Name);

        /// <summary>
        /// 用快照填一行的行情字段；停牌或无成交时价格类字段显示无值文字
        /// </summary>
        internal Task UpdateQuote(QuoteBoardDetailVM vm, QuoteSnapshot snapshot)
        {
            if (vm == null || snapshot == null) return Task.CompletedTask;
            int precision = snapshot.MarketInfo?.PricePrecision ?? 2;
            bool noTrade = snapshot.LastPrice == 0m;
            if (string.IsNullOrEmpty(vm.Name) || vm.Name == NullDisplayString)
            {
                vm.Name = string.IsNullOrEmpty(snapshot.Name) ? NullDisplayString : snapshot.Name;
            }
            if (string.IsNullOrEmpty(vm.DisplayProdCode) || vm.DisplayProdCode == NullDisplayString)
            {
                vm.DisplayProdCode = string.IsNullOrEmpty(snapshot.DisplayProdCode) ? snapshot.ProdCode : snapshot.DisplayProdCode;
            }
            foreach (var field in SnapshotFields)
            {
                object value = field.Value(snapshot);
                string text;
                if (noTrade && field.Kind != 'a' && field.Name != nameof(QuoteBoardDetailVM.PreClose) && field.Name != nameof(QuoteBoardDetailVM.PreSettlementPrice))
                {
                    text = NullDisplayString;
                }
                else if (FindLayoutField(field.Name) != null)
                {
                    text = FormatFieldValue(field.Name, snapshot, value, field.Kind == 'p' ? precision : 2);
                }
                else
                {
                    decimal number = Convert.ToDecimal(value);
                    text = field.Kind == 'a' ? QuoteUtil.ConvertToChineseUnitNumber(number, 2)
                        : QuoteUtil.PriceToStr(number, field.Kind == 'p' ? precision : 2);
                }
                DetailProperties[field.Name].SetValue(vm, text);
            }
            bool showR, showT, showG;
            string tip, gName;
            QuoteUtil.SetRTMark(snapshot.SpecialMarker, out showR, out showT, out tip);
            QuoteUtil.SetGMark(snapshot.SpecialMarker, out showG, out gName);
            vm.ExistsRTC = showR;
            vm.ExistsTBS = showT;
            vm.TBSRemind = tip;
            vm.ShowGTag = showG;
            vm.GTagName = gName;
            vm.SetLastPriceValue(snapshot.LastPrice);
            vm.SetChangePctValue(snapshot.ChangePct);
            return Task.CompletedTask;
        }

        internal Task UpdateQuote(IStockBasicData basicData, QuoteBoardDetailVM vm)
        {
            return vm == null || basicData == null ? Task.CompletedTask : UpdateStockBasicDataAsync(vm, basicData);
        }

        internal Task UpdateQuote(IFundBasicData basicData, QuoteBoardDetailVM vm)
        {
            return vm == null || basicData == null ? Task.CompletedTask : UpdateFundBasicDataAsync(vm, basicData);
        }

        internal Task UpdateQuote(IBankBondBasicData basicData, QuoteBoardDetailVM vm)
        {
            return vm == null || basicData == null ? Task.CompletedTask : UpdateBankBondBasicDataAsync(vm, basicData);
        }

        /// <summary>
        /// 按版面字段格式化：精度（-1或无效时用默认）、中文单位或正号，再加前后缀
        /// </summary>
        private string FormatFieldValue(string fieldName, QuoteSnapshot snapshot, object value, int defaultDecimal)
        {
            if (value == null) return NullDisplayString;
            var field = FindLayoutField(fieldName);
            if (field == null) return value.ToString();
            int decimals;
            if (!int.TryParse(field.Precision, out decimals) || decimals == -1)
            {
                decimals = defaultDecimal;
            }
            string text;
            if (value is decimal || value is long || value is int || value is uint || value is double)
            {
                decimal number = Convert.ToDecimal(value);
                if (number == 0m && IsTrue(field.ShowNullDisplayWhenZero))
                {
                    return NullDisplayString;
                }
                if (IsTrue(field.UseChineseUnit))
                {
                    text = QuoteUtil.ConvertToChineseUnitNumber(number, decimals);
                }
                else if (field.PlusSign)
                {
                    text = QuoteUtil.PriceToStrWithPrefix(number, decimals);
                }
                else
                {
                    text = QuoteUtil.PriceToStr(number, decimals);
                }
            }
            else
            {
                text = value.ToString();
            }
            return field.ValuePrefix + text.Trim() + field.ValueSuffix;
        }

        private static bool IsTrue(string value)
        {
            bool result;
            return bool.TryParse(value, out result) && result;
        }

        /// <summary>
        /// 清空一行的行情与资料字段（null 表示无值文字）
        /// </summary>
        private void ClearQuoteValues(QuoteBoardDetailVM vm, string defaul)
        {
            if (defaul == null) defaul = NullDisplayString;
            foreach (var field in SnapshotFields)
            {
                DetailProperties[field.Name].SetValue(vm, defaul);
            }
            vm.ExistsRTC = false;
            vm.ExistsTBS = false;
            vm.ShowGTag = false;
            vm.SetLastPriceValue(0m);
            vm.SetChangePctValue(0m);
        }

        #endregion

        #region 产品来源

        /// <summary>
        /// 自选分组（菜单代码为分组名）的产品；不是分组时按代码向行情源取产品
        /// </summary>
        private List<QuoteSnapshot> GetProductListByMarketCode(string prodCode, string marketCode)
        {
            if (UserContext.IndividualManager.GetIndividualGroup().Contains(marketCode))
            {
                return UserContext.IndividualManager.GetIndividualStock(marketCode)
                    .Select(c => new QuoteSnapshot { ProdCode = c.ProdCode, MarketCode = c.MarketCode, Name = c.Name }).ToList();
            }
            return QuaberixContext.QuoteAdapter.GetProductList(new QuoteCode(prodCode, marketCode))?.ToList() ?? new List<QuoteSnapshot>();
        }

        private List<QuoteSnapshot> GetProductListByMarketCode(List<QuoteCode> blockKeyList)
        {
            return GetBlockProducts(blockKeyList);
        }

        private List<QuoteSnapshot> GetBlockProducts(List<QuoteCode> blockKeyList)
        {
            return QuaberixContext.QuoteAdapter.GetProductList(blockKeyList)?.ToList() ?? new List<QuoteSnapshot>();
        }

        private List<QuoteSnapshot> GetProductListFromUnderlyingMarket(List<string> marketCodes)
        {
            return QuaberixContext.QuoteAdapter.GetUnderlyingList(marketCodes) ?? new List<QuoteSnapshot>();
        }

        /// <summary>
        /// 数据组件板块的成分
        /// </summary>
        private List<QuoteSnapshot> GetProductListByBlockId(string blockId)
        {
            return QuaberixContext.QuoteAdapter.GetProductList(new QuoteCode(blockId, string.Empty))?.ToList() ?? new List<QuoteSnapshot>();
        }

        private List<QuoteSnapshot> GetComponentDataProducts(string blockId)
        {
            return GetProductListByBlockId(blockId);
        }

        /// <summary>
        /// 逗号分隔的市场代码
        /// </summary>
        private static List<QuoteCode> ParseMarketCodes(string marketCodes)
        {
            return (marketCodes ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(code => new QuoteCode(string.Empty, code.Trim())).ToList();
        }

        #endregion

        #region 排序

        private void QuoteGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;
            SortByClick(e.Column);
        }

        private async void SortByClick(DataGridColumn column)
        {
            await Sort(column, true, false, true);
        }

        /// <summary>
        /// 按列排序
        /// </summary>
        /// <param name="isReverseSortDirection">与当前方向相反（点击列头）</param>
        /// <param name="isTimerSort">定时重排（保持滚动位置）</param>
        /// <param name="isTotalRecordCountChanged">重新取总数</param>
        private Task Sort(DataGridColumn column, bool isReverseSortDirection, bool isTimerSort, bool isTotalRecordCountChanged)
        {
            return column == null ? Task.CompletedTask : UpdateQuoteBoardWithSorting(column, isReverseSortDirection, isTimerSort, isTotalRecordCountChanged);
        }

        private Task DataGridColumn_Click(DataGridColumn column, bool isReverseSortDirection, bool isTimerSort, bool isTotalRecordCountChanged)
        {
            return Sort(column, isReverseSortDirection, isTimerSort, isTotalRecordCountChanged);
        }

        /// <summary>
        /// 定时重排当前排序列
        /// </summary>
        private async void Sort()
        {
            if (SortedColumn != null)
            {
                await Sort(SortedColumn, false, true, false);
            }
        }

        /// <summary>
        /// 按字段降序排序（字段无对应列时不排序）
        /// </summary>
        public async void Sort(string fieldName)
        {
            var column = QuoteGrid.Columns.FirstOrDefault(c => c.SortMemberPath == fieldName);
            if (column == null) return;
            if (SortedColumn != null && SortedColumn != column) SortedColumn.SortDirection = null;
            SortedColumn = null;
            await Sort(column, true, false, true);
        }

        /// <summary>
        /// 按字段以指定方向排序
        /// </summary>
        public async void SetSortDirectionAndSort(string fieldName, ListSortDirection direction)
        {
            var column = QuoteGrid.Columns.FirstOrDefault(c => c.SortMemberPath == fieldName);
            if (column == null) return;
            if (SortedColumn != null && SortedColumn != column) SortedColumn.SortDirection = null;
            column.SortDirection = direction;
            SortedColumn = column;
            await Sort(column, false, false, true);
        }

        public void ResetSortedColumn()
        {
            if (null == SortedColumn) return;
            SortedColumn.SortDirection = null;
            SortedColumn = null;
            QuoteGrid.Sorted = false;
        }

        private static SortType ToSortType(ListSortDirection? direction)
        {
            return direction == ListSortDirection.Ascending ? SortType.ASC : SortType.DESC;
        }

        private List<QuoteSnapshot> SortQuoteProducts(List<QuoteCode> keys, SortType sortType, string sortMember, List<string> fieldKeys, int sortCount)
        {
            return QuaberixContext.QuoteAdapter.GetSortGroup(keys, null, sortMember, fieldKeys, 0, Math.Max(sortCount, keys.Count), sortType)?.ToList() ?? new List<QuoteSnapshot>();
        }

        private List<QuoteSnapshot> SortBlockProducts(List<QuoteCode> blockKeyList, SortType sortType, string sortMember, List<string> fieldKeys, int sortCount)
        {
            var result = new List<QuoteSnapshot>();
            foreach (var key in blockKeyList)
            {
                result.AddRange(SortBlockProducts(key.ProdCode, key.MarketCode, sortType, sortMember, fieldKeys, sortCount));
            }
            return result;
        }

        private List<QuoteSnapshot> SortBlockProducts(string blockCode, string marketCode, SortType sortType, string sortMember, List<string> fieldKeys, int sortCount)
        {
            int count = sortCount > 0 ? sortCount : QuaberixContext.QuoteAdapter.GetBlockSortTotalRecordCount(blockCode, marketCode, sortMember, sortType);
            return QuaberixContext.QuoteAdapter.Sort(blockCode, marketCode, sortMember, 0, count, sortType, fieldKeys)?.ToList() ?? new List<QuoteSnapshot>();
        }

        private List<QuoteSnapshot> SortMarketProducts(List<string> hqCodes, SortType sortType, string sortMember, List<string> fieldKeys, int sortCount)
        {
            int count = sortCount > 0 ? sortCount : QuaberixContext.QuoteAdapter.GetSortTotalRecordCount(null, hqCodes, sortMember, sortType);
            return QuaberixContext.QuoteAdapter.GetSortGroup(null, hqCodes, sortMember, fieldKeys, 0, count, sortType)?.ToList() ?? new List<QuoteSnapshot>();
        }

        /// <summary>
        /// 基金资料按字段排序（资料中没有该字段时保持原顺序）
        /// </summary>
        private List<IFundBasicData> SortFundBasicData(List<QuoteCode> keys, SortType sortType, string sortMember, int sortCount)
        {
            var list = QuaberixContext.InformationAdapter.GetFundBasicData(keys)?.ToList() ?? new List<IFundBasicData>();
            var property = typeof(IFundBasicData).GetProperty(sortMember);
            if (property == null) return list;
            var sorted = sortType == SortType.ASC ? list.OrderBy(f => property.GetValue(f, null)) : list.OrderByDescending(f => property.GetValue(f, null));
            return sorted.Take(Math.Max(sortCount, list.Count)).ToList();
        }

        /// <summary>
        /// 按页向行情源排序：动态数据源只取可视区所在的页
        /// </summary>
        private async Task SortOnServer(SortType sortType, string sortMember, bool isTotalRecordCountChanged, bool isTimerSort, List<string> fieldKeys)
        {
            var provider = new DynamicQuoteBoardDataProvider(MarketMenuItemKey, MarketCodes, sortType, sortMember, 200, fieldKeys);
            if (isTotalRecordCountChanged || DataProvider == null)
            {
                await provider.GetTotalRecordCount();
            }
            else
            {
                provider.TotalRecordCount = DataProvider.TotalRecordCount;
            }
            DataProvider = provider;
            ViewManager.TotalCount = DataProvider.TotalRecordCount;
            if (DefaultSelectProdcut != null)
            {
                ScrollTo(DefaultSelectProdcut);
                DefaultSelectProdcut = null;
                return;
            }
            if (!isTimerSort && IsScrollToTopAfterSort)
            {
                ViewManager.Value = 0;
            }
            await UpdateQuoteBoard();
        }

        /// <summary>
        /// 定时重排：按 AutoSortInterval 秒重排当前排序列
        /// </summary>
        private void RestartAutoServerSorting()
        {
            if (sortTimer == null)
            {
                sortTimer = new DispatcherTimer();
                sortTimer.Tick += (s, e) => Sort();
            }
            sortTimer.Stop();
            sortTimer.Interval = TimeSpan.FromSeconds(Math.Max(1, AutoSortInterval));
            sortTimer.Start();
        }

        #endregion

        #region 表格模板（字段参数）

        /// <summary>
        /// 模板已应用（之后才能按字段参数生成列）
        /// </summary>
        public bool IsTemplateApplied { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            IsTemplateApplied = true;
        }

        /// <summary>
        /// 按行情表模板的字段参数生成列（按参数顺序；前景按参数指定的转换器）
        /// </summary>
        public void CreateDataGridByFieldParamLsit(List<QuoteBoardFieldParam> fields)
        {
            if (fields == null) return;
            currentlayout = null;
            QuoteGrid.FrozenColumnCount = 0;
            QuoteGrid.Columns.Clear();
            foreach (var field in fields)
            {
                var fef = new FrameworkElementFactory(typeof(QuoteBoardGridCell));
                fef.SetBinding(QuoteBoardGridCell.ContentProperty, new Binding(field.PropertyName));
                fef.SetValue(QuoteBoardGridCell.ColumnAlignmentProperty, field.CellHorizontalAlignment);
                if (field.FontSize > 0) fef.SetValue(QuoteBoardGridCell.FontSizeProperty, field.FontSize);
                if (field.FontFamily != null) fef.SetValue(QuoteBoardGridCell.FontFamilyProperty, field.FontFamily);
                var foreground = CreateFieldParamForeground(field);
                if (foreground != null)
                {
                    fef.SetValue(QuoteBoardGridCell.ForegroundProperty, foreground);
                }
                var column = new DataGridTemplateColumn
                {
                    CellTemplate = new DataTemplate { VisualTree = fef },
                    Header = field.Header,
                    Width = field.Width,
                    MinWidth = field.MinWidth,
                    CanUserSort = field.CanUserSort,
                    SortMemberPath = field.PropertyName,
                    Visibility = field.Visibility,
                    HeaderStyle = CreateHeaderStyle(field.HeaderHorizontalAlignment)
                };
                QuoteGrid.Columns.Add(column);
            }
            QuoteGrid.Columns.Add(new DataGridTextColumn { Header = string.Empty, Width = new DataGridLength(1, DataGridLengthUnitType.Star), CanUserSort = false, CanUserReorder = false });
            RaiseEvent(new RoutedEventArgs(ColumnLoadedEvent, this));
        }

        /// <summary>
        /// 字段参数的前景：转换器名为 ForgroundWithPreClose、ForgroundWithChangeBasePrice（与昨收、
        /// 涨跌基准价比较）、ForgroundWithZero（与零比较）、ForgroundCustomConverter（宿主计算），
        /// 其余用参数的前景色
        /// </summary>
        private static object CreateFieldParamForeground(QuoteBoardFieldParam field)
        {
            switch (field.ForegroundConverter)
            {
                case nameof(ForgroundWithPreClose):
                case nameof(ForgroundWithChangeBasePrice):
                    var pair = new MultiBinding
                    {
                        Converter = field.ForegroundConverter == nameof(ForgroundWithPreClose) ? (IMultiValueConverter)new ForgroundWithPreClose() : new ForgroundWithChangeBasePrice(),
                        ConverterParameter = field
                    };
                    pair.Bindings.Add(new Binding(field.PropertyName));
                    pair.Bindings.Add(new Binding(field.ForegroundConverter == nameof(ForgroundWithPreClose) ? nameof(QuoteBoardDetailVM.PreClose) : nameof(QuoteBoardDetailVM.ChangeBasePrice)));
                    return pair;
                case nameof(ForgroundWithZero):
                    return new Binding(field.PropertyName) { Converter = new ForgroundWithZero(), ConverterParameter = field };
                case nameof(ForgroundCustomConverter):
                    var custom = new MultiBinding { Converter = new ForgroundCustomConverter(), ConverterParameter = field };
                    custom.Bindings.Add(new Binding(field.PropertyName));
                    return custom;
                default:
                    return field.Foreground;
            }
        }

        #endregion

        #region 版面编辑

        /// <summary>
        /// 打开自选列设置（支持自定义字段时为模板编辑，否则为信息列设置）；保存后重建列
        /// </summary>
        private void ShowLayoutEditor()
        {
            MarketCategoryType layoutId = QuoteBoardLayout ?? MarketCategory ?? MarketCategoryType.Default;
            Window editor = QuaberixQuoteBoardHelper.SupportCustomFields
                ? (Window)new QuaberixQuoteBoardTemplateEditor(layoutId, MarketCategory ?? MarketCategoryType.Default, MarketMenuItemKey?.Type == MenuType.Individual)
                : new QuoteBoard.QuaberixQuoteBoardHeaderEditor(layoutId);
            editor.Owner = Window.GetWindow(this);
            if (editor.ShowDialog() == true)
            {
                var layout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(layoutId);
                QuoteBoardXSDFile = layout;
                IsLoadXmlSchemaToQuoteTable = QuaberixQuoteBoardHelper.LoadQuoteBoardLayout(this, layout);
                RefreshAfterResize();
            }
        }

        #endregion
    }
}
