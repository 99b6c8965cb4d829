/*
 * Builds the A-B comparison quote control and connects it to its template, hotkeys and data
 * sources. The static constructor registers the brush, row-height and multi-stock dependency
 * properties and points the default style at this type. The instance constructor creates the row
 * and search collections. Outside the designer it also registers three hotkeys that all go to
 * LoadIndividual and subscribes to individual-stock add and remove events, which flip the A or B
 * flag on matching rows. When the template content is ready, OnComponentContentInitialized finds
 * each named part, throws if one is missing, hooks its events, binds the grid to ProductDetail and
 * then calls Initialize.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.QuoteAdapter.QuoteCommon;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using QUABERIX.Engine.QFormula;
using QUABERIX.Common.Config;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 报价A-B对比
    /// </summary>
    public partial class QuaberixQuoteABComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        static QuaberixQuoteABComparison()
        {
            // The three value brushes all default to gray. A default given in metadata is one
            // brush instance, shared by every control that leaves the property unset.
            ValueNormalBrushProperty = DependencyProperty.Register("ValueNormalBrush",
                typeof(SolidColorBrush), typeof(QuaberixQuoteABComparison), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));// 报价单元格文字颜色
            ValueUpBrushProperty = DependencyProperty.Register("ValueUpBrush",
                typeof(SolidColorBrush), typeof(QuaberixQuoteABComparison), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));// 报价单元格文字颜色
            ValueDownBrushProperty = DependencyProperty.Register("ValueDownBrush",
                typeof(SolidColorBrush), typeof(QuaberixQuoteABComparison), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));// 报价单元格文字颜色

            // The label, separator, item-background and foreground brushes all default to white.
            // Only the Background override at the end of this constructor uses a dark gray.
            NormalStockCodeForegroundProperty = DependencyProperty.Register("NormalStockCodeForeground",
                typeof(SolidColorBrush), typeof(QuaberixQuoteABComparison), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff)))); // 正常lable颜色依赖属性
            IndividualStockCodeForegroundProperty = DependencyProperty.Register("IndividualStockCodeForeground",
                typeof(SolidColorBrush), typeof(QuaberixQuoteABComparison), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff)))); // 个股lable颜色依赖属性

            SpliterBrushProperty = DependencyProperty.Register("SpliterBrush", typeof(SolidColorBrush),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff)))); // 分割线颜色依赖属性
            ItemBackgroundProperty = DependencyProperty.Register("ItemBackground", typeof(SolidColorBrush),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff)))); // 默认背景颜色
            ItemMouseOverBackgroundProperty = DependencyProperty.Register("ItemMouseOverBackground", typeof(SolidColorBrush),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff)))); // 鼠标悬浮颜色
            ItemSelectedBackgroundProperty = DependencyProperty.Register("ItemSelectedBackground", typeof(SolidColorBrush),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff)))); // 选中时的颜色依赖属性

            TitleForegroundProperty = DependencyProperty.Register("TitleForeground", typeof(SolidColorBrush),
                        typeof(QuaberixQuoteABComparison), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff)))); // 标题栏字的颜色
            IndexForegroundProperty = DependencyProperty.Register("IndexForeground", typeof(SolidColorBrush),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff)))); // 序号数据的前景色
            InfoForegroundProperty = DependencyProperty.Register("InfoForeground", typeof(SolidColorBrush),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff)))); // info数据的前景色
            DynamicForegroundProperty = DependencyProperty.Register("DynamicForeground", typeof(SolidColorBrush),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff)))); // 动态列数据的前景色

            ItemRowHeightProperty = DependencyProperty.Register("ItemRowHeight", typeof(double),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(24D));// 默认24
            // Only ItemMinHeight has a change callback, so a change to ItemRowHeight runs no code
            // in this class.
            ItemMinHeightProperty = DependencyProperty.Register("ItemMinHeight", typeof(double),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(24D, new PropertyChangedCallback(ItemMinHeightChanged)));// 默认24
            ShowMultiStockProperty = DependencyProperty.Register("ShowMultiStock", typeof(bool),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(false));

            // With this style key, WPF looks up the theme style keyed by this type. That style
            // supplies the template whose named parts OnComponentContentInitialized searches for.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteABComparison), new FrameworkPropertyMetadata(typeof(QuaberixQuoteABComparison)));
            BackgroundProperty.OverrideMetadata(typeof(QuaberixQuoteABComparison),
                new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x23, 0x23, 0x25))));
        }

        /// <summary>
        /// 创建报价表格对象
        /// </summary>
        public QuaberixQuoteABComparison()
        {
            // The collections are created before the design-mode check, so they exist even in the
            // designer.
            productDetail = new ObservableCollection<ABComparisonItem>();
            searchItemSource = new ObservableCollection<TSearchData>();
            viewManager = new QuoteBoardViewManager();
            startQuoteList = new List<QuoteCode>();
            startIndiQoteList = new List<QuoteCode>();
            tokenSrc = new System.Threading.CancellationTokenSource();
            // In the designer the constructor returns here. No hotkeys are registered, no
            // individual-stock events are hooked, and ShowSearchCommand stays unset.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            // LoadIndividual receives all three hotkeys and switches on the first argument, which
            // is the topic. The topics are "Individual", "IndividualReset" and the concatenation
            // "IndividualReset个股" used for F5.
            QUABERIX.Common.Keys.HotKeyManager.RegisterHotKey("Individual", "Ctrl+M", this, new RegisterKeyCommand(LoadIndividual), new KeyGesture(Key.M, ModifierKeys.Control));
            QUABERIX.Common.Keys.HotKeyManager.RegisterHotKey("IndividualReset", "Ctrl+R", this, new RegisterKeyCommand(LoadIndividual),
                new KeyGesture(Key.R, ModifierKeys.Control));
            QUABERIX.Common.Keys.HotKeyManager.RegisterHotKey("IndividualReset" + "个股", "刷新", this, new RegisterKeyCommand(LoadIndividual),
               new KeyGesture(Key.F5));
            // These handlers keep rows already in ProductDetail in step when codes join or leave
            // the individual-stock list.
            UserContext.IndividualManager.OnAddIndividualStock += IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += IndividualManager_OnRemoveIndividualStock;

            this.ShowSearchCommand = new RelayCommand(new Action(this.ShowAutoSearch));
        }

        /// <summary>
        /// Acts only when the topic is the individual-stock name. For each code it first looks for
        /// a row with the code on its B side (third argument true) and falls back to the A side
        /// only when none is found. So a code found on a B side never has an A-side match cleared
        /// in the same pass.
        /// </summary>
        private void IndividualManager_OnRemoveIndividualStock(string topic, List<QuoteCode> content)
        {
            if (topic == UserContext.IndividualManager.IndividualStockName)
            {
                foreach (var t in content)
                {
                    ABComparisonItem itemB = GetABComparisonItem(t.ProdCode, t.MarketCode, true);
                    if (itemB != null)
                    {
                        itemB.BIsIndividualStock = false;
                    }
                    else
                    {
                        ABComparisonItem itemA = GetABComparisonItem(t.ProdCode, t.MarketCode, false);

                        if (itemA != null)
                        {
                            itemA.AIsIndividualStock = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the remove handler but sets the flags to true, with the same rule: a B-side
        /// match wins and the A-side lookup is skipped.
        /// </summary>
        private void IndividualManager_OnAddIndividualStock(string topic, List<QuoteCode> content)
        {
            if (topic == UserContext.IndividualManager.IndividualStockName)
            {
                foreach (var t in content)
                {
                    ABComparisonItem itemB = GetABComparisonItem(t.ProdCode, t.MarketCode, true);
                    if (itemB != null)
                    {
                        itemB.BIsIndividualStock = true;
                    }
                    else
                    {
                        ABComparisonItem itemA = GetABComparisonItem(t.ProdCode, t.MarketCode, false);
                        if (itemA != null)
                        {
                            itemA.AIsIndividualStock = true;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Returns false in every case. Ctrl+M acts only when ShowMultiStock is true, and Ctrl+R
        /// only when ShowStockBlockBelong and ExistsStockBlock are both true. Each of these records
        /// a shortcut behavior entry with the key name.
        /// </summary>
        private bool LoadIndividual(KeyCommandParameter obj)
        {
            switch (obj.Topic)
            {
                case "Individual":
                    if (ShowMultiStock)
                    {
                        // The call is not awaited, so the key handler returns before the
                        // multi-stock work finishes.
                        RaiseMultiStockEventAsync(true);
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, QUABERIX.Common.Models.BehaviorOperationEnum.Shortcut, new KeyValuePair<string, object>("BarName", "快捷组件多股同列"), new KeyValuePair<string, object>("操作按钮", "Ctrl+M"));
                    }
                    break;
                case "IndividualReset":
                    if (ShowStockBlockBelong && ExistsStockBlock)
                    {
                        AddIndividualItem_Click(true);
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, QUABERIX.Common.Models.BehaviorOperationEnum.Shortcut, new KeyValuePair<string, object>("BarName", "快捷组件多股同列"), new KeyValuePair<string, object>("操作按钮", "Ctrl+R"));
                    }
                    break;
                case "IndividualReset" + "个股":
                    // ToList takes the codes as they stand at the key press and registers them as
                    // the current quote list. The block name is then set to "个股".
                    UserContext.CurrentQuoteListProvider.Register(ProductDetail.Select(t => t.QuoteCode).ToList());
                    UserContext.CurrentQuoteListProvider.CurrentMarketBlockName = "个股";
                    break;
                default:
                    break;
            }
            return false;
        }
        #endregion

        #region 公开方法
        /// <summary>
        /// Its only work is to await UpdateViewportSizeAsync, so callers can await a
        /// viewport-driven refresh of the rows.
        /// </summary>
        public async Task UpdateRows()
        {
            await UpdateViewportSizeAsync();
        }
        #endregion

        #region 受保护方法
        /// <summary>
        /// 当报价表格选择项发生变化时，激发事件QuoteABSelected
        /// </summary>
        /// <param name="args">事件参数对象</param>
        protected virtual void OnQuoteBoardSelected(RoutedEventArgs args)
        {
            // The caller must set the RoutedEvent on args before this call, because RaiseEvent
            // routes by that event.
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Each template part is logged and then reported with ArgumentNullException when absent.
        /// The quote adapter events are hooked before the part lookups.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            QuaberixContext.QuoteAdapter.OnPublished += this.QuoteAdapter_Published;
            QuaberixContext.QuoteAdapter.OnConnected += this.QuoteAdapter_OnConnected;
            dg = VisualTreeOper.FindFirstVisualChild<EvnoRioGrid>(this, "PART_evnoRioGrid");
            if (dg == null)
            {
                QuoteLogger.Logger.LogError("m_DataGrid is null.", null);
                throw new ArgumentNullException("PART_evnoRioGrid", "PART_evnoRioGrid is null.");
            }
            rowsPresenter = VisualTreeOper.FindFirstVisualChild<DataGridRowsPresenter>(this, "PART_ABComparison");
            if (rowsPresenter == null)
            {
                QuoteLogger.Logger.LogError("m_rowPresenter is null.", null);
                throw new ArgumentNullException("PART_ABComparison", "m_rowPresenter is null.");
            }

            this.m_scanStock = VisualTreeOper.FindFirstVisualChild<QuaberixAutoSearch>(this, "PART_AutoSearch");
            if (m_scanStock == null)
            {
                QuoteLogger.Logger.LogError("m_AutoSearch is null.", null);
                throw new ArgumentNullException("PART_AutoSearch", "m_AutoSearch is null.");
            }
            // The search box lists SearchItemSource. Picking an entry scrolls the grid to that
            // code in onSearchSelectionChanged.
            m_scanStock.ItemsSource = this.SearchItemSource;
            m_scanStock.SelectionChanged += new SelectionChangedEventHandler(onSearchSelectionChanged);
            // On losing focus, the search box closes its popup if there is one and collapses
            // itself.
            m_scanStock.LostFocus += (a, b) =>
            {

                if (m_scanStock.popup!=null)
                {
                    m_scanStock.popup.IsOpen = false;
                }
                m_scanStock.Visibility=Visibility.Collapsed;
            };
            dg.SelectionChanged += this._dg_SelectionChanged;

            dg.PreviewKeyDown += new KeyEventHandler(_dg_PreviewKeyDown);
            dg.PreviewKeyUp += new KeyEventHandler(_dg_PreviewKeyUp);
            dg.PreviewMouseWheel += new MouseWheelEventHandler(_dg_PreviewMouseWheel);
            dg.Sorting += new DataGridSortingEventHandler(_mainGrid_Sorting);
            dg.PreviewMouseDoubleClick += new MouseButtonEventHandler(_dg_PreviewMouseDoubleClick);

            rowsPresenter.SizeChanged += new SizeChangedEventHandler(Grid_SizeChanged);
            rowsPresenter.PreviewMouseDown += new MouseButtonEventHandler(RowPresenter_PreviewMouseDown);

            // 获取水平滚动条
            scrollObj = VisualTreeOper.FindFirstVisualChild<ScrollBar>(this, "PART_ScHorizontalScrollBar");
            if (scrollObj == null)
            {
                QuoteLogger.Logger.LogError("m_ScHorizontalScrollBar is null.", null);
                throw new ArgumentNullException("PART_ScHorizontalScrollBar", "m_ScHorizontalScrollBar is null.");
            }
            scrollObj.ValueChanged += new RoutedPropertyChangedEventHandler<double>(ScrollViewer_ScrollChanged);
            scrollObj.PreviewMouseUp += new MouseButtonEventHandler(_scroller1_PreviewMouseUp);
            // ProductDetail is the same collection that the individual-stock handlers and the F5
            // hotkey read, so rows placed in it show in this grid.
            dg.ItemsSource = ProductDetail;//赋值很重要
            AddRightMouseMenu();

            // Initialize runs after the grid is bound and the context menu is added.
            Initialize();


            // The base handler is called last, after all parts are found and wired.
            base.OnComponentContentInitialized(e);
        }
        #endregion

        #region 事件触发
        private void onSearchSelectionChanged(object e,System.Windows.Controls.SelectionChangedEventArgs a)
        {
            // Ignores events that only remove a selection. Only the first added item is used.
            if(a.AddedItems==null||a.AddedItems.Count==0)
            {
                return;
            }
            var searchData = a.AddedItems[0] as TSearchData;
            if (searchData == null)
            {
                return;
            }
            // Builds a QuoteCode from the search entry's ID and MarketCode and scrolls the grid to
            // that row.
            ScrollTo(new QuoteCode(searchData.ID,searchData.MarketCode));
            // Focus goes back to the grid so that its preview key handlers get the next keys.
            this.dg.Focus();
        }

        private void QuoteAdapter_OnConnected(object server, ServerInfo serverInfo, SessionStatus status)
        {
            // BeginInvoke queues ReloadData on the control's dispatcher without waiting, so the
            // debug log below runs before the reload. The reload is queued for every status value.
            Dispatcher.BeginInvoke((Action)ReloadData);
            QuoteLogger.Logger.LogDebug("Connect ServerStatus is " + status.ToString(), null);
        }
        #endregion

        void RowPresenter_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The mouse-down preview event tunnels, so this stores the args before the rows handle
            // the press. Each new press overwrites firstMosueDown.
            this.firstMosueDown = e;
        }
    }

}
