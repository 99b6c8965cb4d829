/*
 * Shows a list of quote codes split into one collapsible group per market that configuration
 * enables, with each group rendered by the templated items control. Assigning StockKeyList
 * rebuilds the groups in InitStockCategorys. That method sorts the codes by market type, selects
 * the first item of the first non-empty group, and resubscribes quotes while the component is
 * active. Activation and deactivation subscribe and unsubscribe the same per-group lists. A
 * selection in one group clears the others, sets the current product on UserContext and raises the
 * bubbling selected event. Additions and removals reported by UserContext.IndividualManager are
 * passed to the board inside the matching group's generated container.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Both parts are looked up with as-casts, so a template without them leaves the fields null
    /// and only disables the related features.
    /// </summary>
    [TemplatePart(Name = "PART_ScaleBtn", Type = typeof(HsButton))]
    [TemplatePart(Name = "PART_IndividualItemsControl", Type = typeof(ItemsControl))]
    public class QuaberixQuoteSimpleBoardView : ComponentBase
    {
        //列表容器
        private ItemsControl _PART_IndividualItemsControl;
        private HsButton _PART_ScaleBtn;
        /// <summary>
        /// One view model per enabled market, in the fixed order built by InitStockCategorys. This
        /// same instance becomes the items control's ItemsSource, so it is cleared and refilled
        /// rather than replaced.
        /// </summary>
        private ObservableCollection<QuaberixQuoteSimpleBoardViewCateVM> StockCategorys;
        private List<QuoteSnapshot> SnapshotPool;
        
        public static readonly DependencyProperty HqTypeCodeProperty =
        DependencyProperty.Register("HqTypeCode", typeof(string), typeof(QuaberixQuoteSimpleBoardView),
        new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty StockCodeProperty =
        DependencyProperty.Register("StockCode", typeof(string), typeof(QuaberixQuoteSimpleBoardView),
        new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty StockNameProperty =
        DependencyProperty.Register("StockName", typeof(string), typeof(QuaberixQuoteSimpleBoardView),
        new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// The change callback regroups only for a non-null new value, so assigning null keeps the
        /// current groups and subscriptions.
        /// </summary>
        public static readonly DependencyProperty StockKeyListProperty =
        DependencyProperty.Register("StockKeyList", typeof(List<QuoteCode>), typeof(QuaberixQuoteSimpleBoardView),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, StockKeyListChanged));

        /// <summary>
        /// Both events bubble, so any ancestor can handle them without a direct reference to this
        /// control.
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteSimpleBoardDoubleClickedEvent = EventManager.RegisterRoutedEvent("QuaberixQuoteSimpleBoardDoubleClicked", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteSimpleBoardView));
        public static readonly RoutedEvent QuaberixQuoteSimpleBoardSelectEvent = EventManager.RegisterRoutedEvent("QuaberixQuoteSimpleBoardSelected", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteSimpleBoardView));


        public string HqTypeCode
        {
            get { return (string)GetValue(HqTypeCodeProperty); }
            set { SetValue(HqTypeCodeProperty, value); }
        }

        public string StockCode
        {
            get { return (string)GetValue(StockCodeProperty); }
            set { SetValue(StockCodeProperty, value); }
        }

        public string StockName
        {
            get { return (string)GetValue(StockNameProperty); }
            set { SetValue(StockNameProperty, value); }
        }

        public List<QuoteCode> StockKeyList
        {
            get { return (List<QuoteCode>)GetValue(StockKeyListProperty); }
            set { SetValue(StockKeyListProperty, value); }
        }

        static void StockKeyListChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var d_sender = sender as QuaberixQuoteSimpleBoardView;
            if (d_sender != null)
            {
                // The list is compared by reference, so the callback runs only when a different
                // list instance is assigned; editing the current list in place does not regroup.
                var product = (List<QuoteCode>)e.NewValue;
                if (product != null)
                {
                    d_sender.InitStockCategorys(product);
                }
            }
        }

        static QuaberixQuoteSimpleBoardView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSimpleBoardView), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSimpleBoardView)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The items control is captured once, while the scale button is fetched again on every
            // template application.
            if (_PART_IndividualItemsControl == null)
            {
                _PART_IndividualItemsControl = GetTemplateChild("PART_IndividualItemsControl") as ItemsControl;
            }

            _PART_ScaleBtn = GetTemplateChild("PART_ScaleBtn") as HsButton;
            if (_PART_ScaleBtn != null)
            {
                _PART_ScaleBtn.Click += ScaleBtn_Click;
            }


            if (_PART_IndividualItemsControl != null)
            {
                // ItemsSource is assigned only when empty, so a source supplied by the template or
                // a binding is kept. Otherwise the live StockCategorys collection is bound, and
                // later Clear and Add calls show up without reassignment.
                if (_PART_IndividualItemsControl.ItemsSource == null)
                    _PART_IndividualItemsControl.ItemsSource = StockCategorys;
            }

            //初始化自选
            UserContext.IndividualManager.OnAddIndividualStock += IndividualManager_OnAddIndividualStock;
            // These handlers update the generated boards directly instead of rebuilding the
            // groups.
            UserContext.IndividualManager.OnRemoveIndividualStock += IndividualManager_OnRemoveIndividualStock;

        }

        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);

            // Subscription uses each group's list as it is at activation; groups rebuilt while
            // active are subscribed when they are rebuilt.
            foreach (QuaberixQuoteSimpleBoardViewCateVM category in StockCategorys)
            {
                QuoteUtil.SubscribeQuote(this, category.StockKeyList);
            }
        }

        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);

            foreach (QuaberixQuoteSimpleBoardViewCateVM category in StockCategorys)
            {
                QuoteUtil.UnSubscribeQuote(this, category.StockKeyList);
            }
        }

        public QuaberixQuoteSimpleBoardView()
        {
             // Both collections are created here, before any property callback can run, so the
             // activation handlers and InitStockCategorys always find StockCategorys non-null.
             StockCategorys = new ObservableCollection<QuaberixQuoteSimpleBoardViewCateVM>();
             SnapshotPool = new List<QuoteSnapshot>();
             if (DesignerProperties.GetIsInDesignMode(this))
                return;
        }

        /// <summary>
        /// Order matters here. Old subscriptions are dropped while the old groups still exist, then
        /// the groups are rebuilt. Handlers are attached before StockKeyList and SelectedIndex are
        /// set, and the new lists are subscribed last.
        /// </summary>
        private void InitStockCategorys(List<QuoteCode> product)
        {
            if (StockCategorys == null)
            {
                StockCategorys = new ObservableCollection<QuaberixQuoteSimpleBoardViewCateVM>();
            }
            if (IsActived)
            {
                // This must happen before Clear, because afterwards the old groups and their lists
                // are no longer reachable for unsubscribing.
                foreach (QuaberixQuoteSimpleBoardViewCateVM category in StockCategorys)
                {
                    QuoteUtil.UnSubscribeQuote(this, category.StockKeyList);
                }
            }
            StockCategorys.Clear();

            //初始化顺序要与枚举MarketType定义的内容一致

            //沪深
            if (QuaberixContext.Config.SupportHSMarket)
            {
                // A group exists only for an enabled market, so codes whose market has no group
                // are not shown at all.
                StockCategorys.Add(new QuaberixQuoteSimpleBoardViewCateVM { MarketName = "沪深", MarketType = MarketType.HS });
            }
            //港股
            if (QuaberixContext.Config.SupportHKMarket)
            {
                StockCategorys.Add(new QuaberixQuoteSimpleBoardViewCateVM { MarketName = "港股", MarketType = MarketType.HK });
            }
            //美股
            if (QuaberixContext.Config.SupportUSMarket)
            {
                StockCategorys.Add(new QuaberixQuoteSimpleBoardViewCateVM { MarketName = "美股", MarketType = MarketType.US });
            }

            //期货
            if (QuaberixContext.Config.SupportFutures)
            {
                StockCategorys.Add(new QuaberixQuoteSimpleBoardViewCateVM { MarketName = "期货", MarketType = MarketType.QH });
            }

            //基金
            if (QuaberixContext.Config.SupportFund)
            {
                StockCategorys.Add(new QuaberixQuoteSimpleBoardViewCateVM { MarketName = "基金", MarketType = MarketType.EU });
            }
            //债券
            if (QuaberixContext.Config.SupportBonds)
            {
                StockCategorys.Add(new QuaberixQuoteSimpleBoardViewCateVM { MarketName = "债券", MarketType = MarketType.D });
            }

            //注意：先订阅事件，在设置Source, 这样界面加载完后，第一只股票会被选中
            foreach (QuaberixQuoteSimpleBoardViewCateVM cate in StockCategorys)
            {
                cate.PropertyChanged += cate_PropertyChanged;
            }

            //初始化自选
            var first = false;
            foreach (QuaberixQuoteSimpleBoardViewCateVM cate in StockCategorys)
            {
                // For example, with HS and US enabled, the input [HS code A, US code B, HS code C]
                // gives the HS group [A, C] and the US group [B], keeping input order.
                var stockKeys = product.Where(p => QuoteUtil.GetMarketType(p) == cate.MarketType).ToList();
                cate.StockKeyList = stockKeys;

                // Only the first non-empty group gets SelectedIndex 0; when every group is empty,
                // nothing is selected. The resulting notification is acted on only if that group's
                // SelectedItem is already non-null at that moment.
                if (first == false && cate.StockKeyList.Count > 0)
                {
                    cate.SelectedIndex = 0;
                    first = true;
                }
            }

            // Only the new lists are subscribed; an inactive view defers this to
            // OnComponentActived.
            if (IsActived)
            {
                foreach (QuaberixQuoteSimpleBoardViewCateVM category in StockCategorys)
                {
                    QuoteUtil.SubscribeQuote(this, category.StockKeyList);
                }
            }
        }

        private void StockList_Selected(object sender, QuaberixQuoteEventArgs e)
        {
            // The product is re-raised with this control's select event, so handlers see this view
            // as the source.
            var eventArgs = new QuaberixQuoteEventArgs(e.Product, QuaberixQuoteSimpleBoardSelectEvent);
            OnQuaberixQuoteSimpleBoardSelected(eventArgs);
        }

        private void ScaleBtn_Click(object sender, RoutedEventArgs e)
        {
            //向控件树的上层查找

            HsButton btn = sender as HsButton;
            // The category is found through the button's templated parent, which must be the
            // ContentPresenter whose Content is the group view model; any other arrangement makes
            // the click do nothing.
            DependencyObject parent = btn.TemplatedParent as DependencyObject;
            if (parent != null  && parent is ContentPresenter) 
            {
                QuaberixQuoteSimpleBoardViewCateVM category = (parent as ContentPresenter).Content as QuaberixQuoteSimpleBoardViewCateVM;
                if(category != null)
                {
                    var scaleBtn = sender as HsButton;
                    // Any value other than Visible, including Hidden, counts as hidden and
                    // switches to Visible. The icon key follows: Refresh_UP when collapsed,
                    // Refresh_DOWN when shown.
                    if (category.ListBoxVisibility == Visibility.Visible)
                    {
                        category.ListBoxVisibility = Visibility.Collapsed;
                        scaleBtn.IconResourceKey = "Refresh_UP";

                    }
                    else
                    {
                        category.ListBoxVisibility = Visibility.Visible;
                        scaleBtn.IconResourceKey = "Refresh_DOWN";
                    }
                }
            }
            
        }
  
        void cate_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var vm = sender as QuaberixQuoteSimpleBoardViewCateVM;
            if (e.PropertyName.Equals("SelectedIndex"))
            {
                // A SelectedIndex change with no item, such as -1 after clearing, is ignored. It
                // neither clears other groups nor raises the event, and it also ends any re-entry
                // caused by clearing the other groups below.
                if (vm.SelectedItem == null) return;

                foreach (QuaberixQuoteSimpleBoardViewCateVM category in StockCategorys)
                {
                    // MarketType identifies a group uniquely, because each market is added at most
                    // once.
                    if (category.MarketType == vm.MarketType) continue;
                    category.SelectedItem = null;
                }

                // The selected item is expected to be a QuaberixQuoteSimpleBoardVM; its code and
                // market build both the current product and the event payload.
                var item = vm.SelectedItem as QuaberixQuoteSimpleBoardVM;
                // The current product is set without a name, while the raised event also carries
                // the stock name.
                UserContext.SetCurrentProduct(new QuoteCode { ProdCode = item.StockCode, MarketCode = item.MarketCode });
                var eventArgs = new QuaberixQuoteEventArgs(new QuoteCode { ProdCode = item.StockCode, MarketCode = item.MarketCode, Name = item.StockName }, QuaberixQuoteSimpleBoardSelectEvent);

                OnQuaberixQuoteSimpleBoardSelected(eventArgs);                
            }
        }

        /// <summary>
        /// 列表双击事件
        /// </summary>
        [Description("股票列表双击事件")]
        public event QuaberixQuoteEventHandler QuaberixQuoteSimpleBoardDoubleClicked
        {
            add { AddHandler(QuaberixQuoteSimpleBoardDoubleClickedEvent, value); }
            remove { RemoveHandler(QuaberixQuoteSimpleBoardDoubleClickedEvent, value); }
        }
        /// <summary>
        /// RaiseEvent routes by the event stored in args, so callers must build args with
        /// QuaberixQuoteSimpleBoardDoubleClickedEvent.
        /// </summary>
        protected virtual void OnQuaberixQuoteDoubleClicked(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// 列表单选事件
        /// </summary>
        [Description("股票列表单选事件")]
        public event QuaberixQuoteEventHandler QuaberixQuoteSimpleBoardSelected
        {
            add { AddHandler(QuaberixQuoteSimpleBoardSelectEvent, value); }
            remove { RemoveHandler(QuaberixQuoteSimpleBoardSelectEvent, value); }
        }
        /// <summary>
        /// As above, args must carry QuaberixQuoteSimpleBoardSelectEvent for selected-event
        /// handlers to receive it.
        /// </summary>
        protected virtual void OnQuaberixQuoteSimpleBoardSelected(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// 获取盘口
        /// </summary>
        /// <param name="market"></param>
        /// <returns></returns>
        public QuaberixQuoteSimpleBoard GetQuaberixQuoteSimpleBoard(QuaberixQuoteSimpleBoardViewCateVM market)
        {
            // Returns null before the template is applied, when no container has been generated
            // yet for the group, or when the container has no content template. The board is then
            // found by name inside that container's template instance.
            if (_PART_IndividualItemsControl == null)
                return null;
            var container = (ContentPresenter)_PART_IndividualItemsControl.ItemContainerGenerator.ContainerFromItem(market);
            if (container != null && container.ContentTemplate != null)
            {
                var list = container.ContentTemplate.FindName("STOCK_CODE_LIST_VIEW", container) as QuaberixQuoteSimpleBoard;
                return list;
            }

            return null;
        }
        

        #region 自选

        /// <summary>
        /// Each code goes to the board of the group with its market type; codes without a group are
        /// skipped. The group's StockKeyList is not changed here, so SetFocus and quote
        /// subscription keep using the list from the last rebuild.
        /// </summary>
        void IndividualManager_OnAddIndividualStock(string workStationId, List<QuoteCode> quoteCodeList)
        {
            foreach (var quoteCode in quoteCodeList)
            {
                foreach (QuaberixQuoteSimpleBoardViewCateVM cate in StockCategorys)
                {
                    if (QuoteUtil.GetMarketType(quoteCode) == cate.MarketType)
                    {
                        QuaberixQuoteSimpleBoard board = GetQuaberixQuoteSimpleBoard(cate);
                        if (board != null)
                        {
                            board.StockAdd(quoteCode);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// This mirrors the add handler, removing each code from the board of its market's group.
        /// </summary>
        void IndividualManager_OnRemoveIndividualStock(string workStationId, List<QuoteCode> quoteCodeList)
        {
            foreach (var quoteCode in quoteCodeList)
            {
                foreach (QuaberixQuoteSimpleBoardViewCateVM cate in StockCategorys)
                {
                    if (QuoteUtil.GetMarketType(quoteCode) == cate.MarketType)
                    {
                        QuaberixQuoteSimpleBoard board = GetQuaberixQuoteSimpleBoard(cate);
                        if (board != null)
                        {
                            board.StockRemove(quoteCode);
                        }
                    }
                }
            }
        }

        #endregion

        #region 公共接口

        /// <summary>
        /// Groups are searched in order and the search stops at the first group containing the
        /// code, even when that group's board cannot be found. A code found in no group changes
        /// nothing.
        /// </summary>
        public void SetFocus(QuoteCode quoteCode)
        {
            foreach (QuaberixQuoteSimpleBoardViewCateVM cate in StockCategorys)
            {
                // The position in the group's list is used as the board's index, which requires
                // the board to list items in the same order. For example, an HS group [A, C] and
                // SetFocus(C) give index 1.
                var index = cate.StockKeyList.FindIndex(p => p.ProdCode == quoteCode.ProdCode && p.MarketCode == quoteCode.MarketCode);

                if (-1 != index)
                {
                    var stockListbox = GetQuaberixQuoteSimpleBoard(cate);
                    if (stockListbox == null)
                    {
                        break;
                    }
                    stockListbox.SelectedIndex = index;
                    break;
                }
            }
        }

        #endregion

        #region 事件处理

        public ICommand FoldItemListCommand
        {
            get
            {
                // A new command is created on each read; its parameter is expected to be the
                // clicked HsButton.
                return new RelayCommand<object>(FoldItemList_Clicked);
            }
        }

        private void FoldItemList_Clicked(object args)
        {
            var scaleBtn = args as HsButton;
            // Passing null is harmless because ScaleBtn_Click never reads its event arguments.
            ScaleBtn_Click(scaleBtn, null);

        }

         #endregion
    }
}
