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
            QuoteABSelectedEvent = EventManager.RegisterRoutedEvent("QuoteABSelected", RoutingStrategy.Bubble,
                typeof(QuaberixQuoteABHandler), typeof(QuaberixQuoteABComparison));
            QuoteABDoubleClickEvent = EventManager.RegisterRoutedEvent("QuoteABDoubleClick", RoutingStrategy.Bubble,
                typeof(QuaberixQuoteComparisonHandler), typeof(QuaberixQuoteABComparison));
            QuaberixQuoteMultiStockEvent = EventManager.RegisterRoutedEvent("QuaberixQuoteMultiStock", RoutingStrategy.Bubble,
                typeof(QuaberixQuoteComparisonStockEventHandler), typeof(QuaberixQuoteABComparison));

            PricePrecisionProperty = DependencyProperty.Register("PricePrecision",
                typeof(int), typeof(QuaberixQuoteABComparison), new PropertyMetadata(2));// 保留小数点个数依赖
            NullDisplayStringProperty = DependencyProperty.Register("NullDisplayString",
                typeof(string), typeof(QuaberixQuoteABComparison), new PropertyMetadata("--"));// 报价为空的显示依赖属性

            ValueNormalBrushProperty = DependencyProperty.Register("ValueNormalBrush",
                typeof(SolidColorBrush), typeof(QuaberixQuoteABComparison), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));// 报价单元格文字颜色
            ValueUpBrushProperty = DependencyProperty.Register("ValueUpBrush",
                typeof(SolidColorBrush), typeof(QuaberixQuoteABComparison), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));// 报价单元格文字颜色
            ValueDownBrushProperty = DependencyProperty.Register("ValueDownBrush",
                typeof(SolidColorBrush), typeof(QuaberixQuoteABComparison), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));// 报价单元格文字颜色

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
            ItemMinHeightProperty = DependencyProperty.Register("ItemMinHeight", typeof(double),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(24D, new PropertyChangedCallback(ItemMinHeightChanged)));// 默认24
            IsCustomIndividualProperty = DependencyProperty.Register("IsCustomIndividualProperty", typeof(bool),
                        typeof(QuaberixQuoteABComparison), new PropertyMetadata(false));// 控制是否使用快捷组件的个股按钮
            IsCustomExportProperty = DependencyProperty.Register("IsCustomExportProperty", typeof(bool),
              typeof(QuaberixQuoteABComparison), new PropertyMetadata(false));
            ShowStockBlockBelongProperty = DependencyProperty.Register("ShowStockBlockBelong", typeof(bool),
                                                    typeof(QuaberixQuoteABComparison), new PropertyMetadata(false));
            ShowMultiStockProperty = DependencyProperty.Register("ShowMultiStock", typeof(bool),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(false));
            ShowIndividualGroupProperty = DependencyProperty.Register("ShowIndividualGroupProperty", typeof(bool),
                typeof(QuaberixQuoteABComparison), new PropertyMetadata(false));
            EnableActiveAndDeActiveProperty =
                DependencyProperty.Register(@"EnableActiveAndDeActive", typeof(bool), typeof(QuaberixQuoteABComparison), new PropertyMetadata(true));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteABComparison), new FrameworkPropertyMetadata(typeof(QuaberixQuoteABComparison)));
            BackgroundProperty.OverrideMetadata(typeof(QuaberixQuoteABComparison),
                new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromRgb(0x23, 0x23, 0x25))));
        }

        /// <summary>
        /// 创建报价表格对象
        /// </summary>
        public QuaberixQuoteABComparison()
        {
            B02PhYVorI5 = new ObservableCollection<ABComparisonItem>();
            YKSPhF7DeiZ = new ObservableCollection<TSearchData>();
            Eg8Phoj7j0W = new QuoteBoardViewManager();
            gafPh5QZPMw = new QuoteComparisonUserConfigProvider();
            RP1PhqxjoNF = new List<QuoteCode>();
            ee7PhCSE56X = new List<QuoteCode>();
            nsCPhwEge5B = new System.Threading.CancellationTokenSource();
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            QUABERIX.Common.Keys.HotKeyManager.RegisterHotKey("Individual", "Ctrl+M", this, new RegisterKeyCommand(LoadIndividual), new KeyGesture(Key.M, ModifierKeys.Control));
            QUABERIX.Common.Keys.HotKeyManager.RegisterHotKey("IndividualReset", "Ctrl+R", this, new RegisterKeyCommand(LoadIndividual),
                new KeyGesture(Key.R, ModifierKeys.Control));
            QUABERIX.Common.Keys.HotKeyManager.RegisterHotKey("IndividualReset" + "个股", "刷新", this, new RegisterKeyCommand(LoadIndividual),
               new KeyGesture(Key.F5));
            UserContext.IndividualManager.OnAddIndividualStock += IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += IndividualManager_OnRemoveIndividualStock;

            this.ShowSearchCommand = new RelayCommand(new Action(this.ShowSearch));
        }

        private void IndividualManager_OnRemoveIndividualStock(string topic, List<QuoteCode> content)
        {
            if (topic == UserContext.IndividualManager.IndividualStockName)
            {
                foreach (var t in content)
                {
                    ABComparisonItem itemB = FindItemByQuoteCode(t.ProdCode, t.MarketCode, true);
                    if (itemB != null)
                    {
                        itemB.BIsIndividualStock = false;
                    }
                    else
                    {
                        ABComparisonItem itemA = FindItemByQuoteCode(t.ProdCode, t.MarketCode, false);

                        if (itemA != null)
                        {
                            itemA.AIsIndividualStock = false;
                        }
                    }
                }
            }
        }

        private void IndividualManager_OnAddIndividualStock(string topic, List<QuoteCode> content)
        {
            if (topic == UserContext.IndividualManager.IndividualStockName)
            {
                foreach (var t in content)
                {
                    ABComparisonItem itemB = FindItemByQuoteCode(t.ProdCode, t.MarketCode, true);
                    if (itemB != null)
                    {
                        itemB.BIsIndividualStock = true;
                    }
                    else
                    {
                        ABComparisonItem itemA = FindItemByQuoteCode(t.ProdCode, t.MarketCode, false);
                        if (itemA != null)
                        {
                            itemA.AIsIndividualStock = true;
                        }
                    }
                }
            }

        }
        private bool LoadIndividual(KeyCommandParameter obj)
        {
            switch (obj.Topic)
            {
                case "Individual":
                    if (ShowMultiStock)
                    {
                        ShowMultiStockPanel(true);
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, QUABERIX.Common.Models.BehaviorOperationEnum.Click, new KeyValuePair<string, object>("BarName", "快捷组件多股同列"), new KeyValuePair<string, object>("操作按钮", "Ctrl+M"));
                    }
                    break;
                case "IndividualReset":
                    if (ShowStockBlockBelong && ExistsStockBlock)
                    {
                        ShowStockBlockBelongPanel(true);
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, QUABERIX.Common.Models.BehaviorOperationEnum.Click, new KeyValuePair<string, object>("BarName", "快捷组件多股同列"), new KeyValuePair<string, object>("操作按钮", "Ctrl+R"));
                    }
                    break;
                case "IndividualReset" + "个股":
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
        public async Task UpdateRows()
        {
        }
        #endregion

        #region 受保护方法
        /// <summary>
        /// 当报价表格选择项发生变化时，激发事件QuoteABSelected
        /// </summary>
        /// <param name="args">事件参数对象</param>
        protected virtual void OnQuoteBoardSelected(RoutedEventArgs args)
        {
            this.RaiseEvent(args);
        }

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            QuaberixContext.QuoteAdapter.OnPublished += this.QuoteAJudgementAPIAndPublish_OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected += this.QuoteAdapter_OnConnected;
            QFmPheDMDNI = VisualTreeOper.FindFirstVisualChild<EvnoRioGrid>(this, "PART_evnoRioGrid");
            if (QFmPheDMDNI == null)
            {
                QuoteLogger.Logger.LogError("m_DataGrid is null.", null);
                throw new ArgumentNullException("PART_evnoRioGrid", "PART_evnoRioGrid is null.");
            }
            tY3PhQnAjGI = VisualTreeOper.FindFirstVisualChild<DataGridRowsPresenter>(this, "PART_ABComparison");
            if (tY3PhQnAjGI == null)
            {
                QuoteLogger.Logger.LogError("m_rowPresenter is null.", null);
                throw new ArgumentNullException("PART_ABComparison", "m_rowPresenter is null.");
            }

            this.i1cPhLKVRZO = VisualTreeOper.FindFirstVisualChild<QuaberixAutoSearch>(this, "PART_AutoSearch");
            if (i1cPhLKVRZO == null)
            {
                QuoteLogger.Logger.LogError("m_AutoSearch is null.", null);
                throw new ArgumentNullException("PART_AutoSearch", "m_AutoSearch is null.");
            }
            i1cPhLKVRZO.ItemsSource = this.SearchItemSource;
            i1cPhLKVRZO.SelectionChanged += new SelectionChangedEventHandler(onSearchSelectionChanged);
            i1cPhLKVRZO.LostFocus += (a, b) =>
            {

                if (i1cPhLKVRZO.popup!=null)
                {
                    i1cPhLKVRZO.popup.IsOpen = false;
                }
                i1cPhLKVRZO.Visibility=Visibility.Collapsed;
            };
            QFmPheDMDNI.SelectionChanged += this.m_DataGrid_SelectionChanged;

            QFmPheDMDNI.PreviewKeyDown += new KeyEventHandler(m_DataGrid_PreviewKeyDown);
            QFmPheDMDNI.PreviewKeyUp += new KeyEventHandler(m_DataGrid_PreviewKeyUp);
            QFmPheDMDNI.PreviewMouseWheel += new MouseWheelEventHandler(m_DataGrid_PreviewMouseWheel);
            QFmPheDMDNI.Sorting += new DataGridSortingEventHandler(m_DataGrid_Sorting);
            QFmPheDMDNI.PreviewMouseDoubleClick += new MouseButtonEventHandler(m_DataGrid_PreviewMouseDoubleClick);

            tY3PhQnAjGI.SizeChanged += new SizeChangedEventHandler(m_rowPresenter_SizeChanged);
            tY3PhQnAjGI.PreviewMouseDown += new MouseButtonEventHandler(RowPresenter_PreviewMouseDown);

            // 获取水平滚动条
            EkBPh15fj8o = VisualTreeOper.FindFirstVisualChild<ScrollBar>(this, "PART_ScHorizontalScrollBar");
            if (EkBPh15fj8o == null)
            {
                QuoteLogger.Logger.LogError("m_ScHorizontalScrollBar is null.", null);
                throw new ArgumentNullException("PART_ScHorizontalScrollBar", "m_ScHorizontalScrollBar is null.");
            }
            EkBPh15fj8o.ValueChanged += new RoutedPropertyChangedEventHandler<double>(m_ScHorizontalScrollBar_ValueChanged);
            EkBPh15fj8o.PreviewMouseUp += new MouseButtonEventHandler(m_ScHorizontalScrollBar_PreviewMouseUp);
            QFmPheDMDNI.ItemsSource = ProductDetail;//赋值很重要
            Apply();

            Init();


            base.OnComponentContentInitialized(e);
        }
        #endregion

        #region 事件触发
        private void onSearchSelectionChanged(object e,System.Windows.Controls.SelectionChangedEventArgs a)
        {
            if(a.AddedItems==null||a.AddedItems.Count==0)
            {
                return;
            }
            var searchData = a.AddedItems[0] as TSearchData;
            if (searchData == null)
            {
                return;
            }
            ScrollTo(new QuoteCode(searchData.ID,searchData.MarketCode));
            this.QFmPheDMDNI.Focus();
        }

        private void QuoteAdapter_OnConnected(object server, ServerInfo serverInfo, SessionStatus status)
        {
            Dispatcher.BeginInvoke((Action)UpdateColumns);
            QuoteLogger.Logger.LogDebug("Connect ServerStatus is " + status.ToString(), null);
        }
        #endregion

        void RowPresenter_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.CRSPhpIgT9I = e;
        }
    }

}
