/*
 * Hosts a quote board table and a block list taken from its template, and connects them. Picking a
 * menu item in the list updates the table's market key and the current market name. Clicks,
 * selection changes, double-clicks and multi-stock requests from the table are re-raised as
 * bubbling routed events owned by this control. OnComponentContentInitialized must run before the
 * other members that use the two children, because it finds them, attaches the handlers and sets a
 * descending sort on the Zdf column. The market name set by the list is read again when a stock is
 * double-clicked, and Dispose detaches the handlers and disposes the table.
 */
namespace QUABERIX.Component.Quote
{
    using QUABERIX.Core;
    using QUABERIX.Common.Config;
    using QUABERIX.Common.Models;
    using System;
    using System.Linq;
    using System.ComponentModel;
    using QUABERIX.Adapter.Quote;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// 沪市板块模块
    /// </summary>
    public class QuaberixQuoteHSBoard : ComponentBase, IDisposable
    {
        /// <summary>
        /// 交易滚动表
        /// </summary>
        private QuaberixQuoteBoard _quoteBoardTable;

        /// <summary>
        /// 左边的Treeview
        /// </summary>
        private QuaberixQuoteBlockList _blockList;

        /// <summary>
        /// 当前市场名称
        /// </summary>
        private string _currentMarketName;

        /// <summary>
        /// SelectedIndex属性
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(QuaberixQuoteHSBoard), new PropertyMetadata(0));


        /// <summary>
        /// 设置在菜单下方的菜单项分类和市场属性定义
        /// </summary>
        public static readonly DependencyProperty CustomMarketMenuConfigKeyProperty =
            DependencyProperty.Register("CustomMarketMenuConfigKey", typeof(string), typeof(QuaberixQuoteHSBoard));

        /// <summary>
        /// 显示更多按钮属性的显示和隐藏
        /// </summary>
        public static readonly DependencyProperty ShowMoreButtonProperty =
            DependencyProperty.Register("ShowMoreButton", typeof(bool), typeof(QuaberixQuoteHSBoard), new PropertyMetadata(false));

        /// <summary>
        /// 显示添加版块属性显示和隐藏
        /// </summary>
        public static readonly DependencyProperty ShowAddButtonProperty =
           DependencyProperty.Register("ShowAddButton", typeof(bool), typeof(QuaberixQuoteHSBoard), new PropertyMetadata(false));


        /// <summary>
        /// SelectedIndex属性
        /// </summary>
        public int SelectedIndex
        {
            // Backed by SelectedIndexProperty, whose registered default is 0.
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// 设置在菜单下方的菜单项分类和市场属性定义
        /// </summary>
        public string CustomMarketMenuConfigKey
        {
            // No default metadata is registered, so the value stays null until a caller or style
            // sets it.
            get { return (string)GetValue(CustomMarketMenuConfigKeyProperty); }
            set { SetValue(CustomMarketMenuConfigKeyProperty, value); }
        }

        /// <summary>
        /// 显示更多按钮属性的显示和隐藏
        /// </summary>
        public bool ShowMoreButton
        {
            // Registered with a default of false, so the button stays hidden unless it is set
            // explicitly.
            get { return (bool)GetValue(ShowMoreButtonProperty); }
            set { SetValue(ShowMoreButtonProperty, value); }
        }

        /// <summary>
        /// 显示添加版块属性显示和隐藏
        /// </summary>
        public bool ShowAddButton
        {
            get { return (bool)GetValue(ShowAddButtonProperty); }
            set { SetValue(ShowAddButtonProperty, value); }
        }

        /// <summary>
        /// 获取当前市场名称
        /// </summary>
        public string CurrentMarketName
        {
            get
            {
                // Starts as the literal set in the constructor and is replaced each time the block
                // list reports a selected menu item; there is no setter.
                return _currentMarketName;
            }
        }

        /// <summary>
        /// 双击StockDoubleClicked事件
        /// </summary>
        public static readonly RoutedEvent StockDoubleClickedEvent =
            EventManager.RegisterRoutedEvent("StockDoubleClicked", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteHSBoard));

        /// <summary>
        /// 股票列表双击事件
        /// </summary>
        [Description("股票列表双击事件")]
        public event QuaberixQuoteEventHandler StockDoubleClicked
        {
            // Handlers go through AddHandler, so they are called as the bubbling
            // StockDoubleClicked event passes this element.
            add { this.AddHandler(StockDoubleClickedEvent, value); }
            remove { this.RemoveHandler(StockDoubleClickedEvent, value); }
        }

        /// <summary>
        /// 双击StockDoubleClicked事件
        /// </summary>
        /// <param name="args">双击StockDoubleClicked事件参数</param>
        protected virtual void OnStockDoubleClicked(QuaberixQuoteEventArgs args)
        {
            // args must carry StockDoubleClickedEvent as its RoutedEvent, because RaiseEvent
            // routes by that identifier, not by which On method was called.
            this.RaiseEvent(args);
        }

        /// <summary>
        /// 单击StockClicked事件
        /// </summary>
        public static readonly RoutedEvent StockClickedEvent =
            EventManager.RegisterRoutedEvent("StockClicked", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteHSBoard));

        /// <summary>
        /// 股票列表单击事件
        /// </summary>
        [Description("股票列表单击事件")]
        public event QuaberixQuoteEventHandler StockClicked
        {
            add { this.AddHandler(StockClickedEvent, value); }
            remove { this.RemoveHandler(StockClickedEvent, value); }
        }

        /// <summary>
        /// 单击StockClicked事件
        /// </summary>
        /// <param name="args">单击StockClicked事件参数</param>
        protected virtual void OnStockClicked(QuaberixQuoteEventArgs args)
        {
            // Called by both QuoteBoardRowClickedChanged and QuoteBoardSelectedChanged, so either
            // kind of table interaction reaches StockClicked listeners.
            this.RaiseEvent(args);
        }

        /// <summary>
        /// 报价盘多股同列路由事件
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteMultiStockEvent =
            EventManager.RegisterRoutedEvent("QuaberixQuoteMultiStock",
            RoutingStrategy.Bubble, typeof(QuaberixQuoteMultiStockEventHandler), typeof(QuaberixQuoteHSBoard));

        /// <summary>
        /// 报价盘多股同列事件
        /// </summary>
        [Description("报价盘多股同列事件")]
        public event QuaberixQuoteMultiStockEventHandler QuaberixQuoteMultiStock
        {
            add { this.AddHandler(QuaberixQuoteMultiStockEvent, value); }
            remove { this.RemoveHandler(QuaberixQuoteMultiStockEvent, value); }
        }

        /// <summary>
        /// 报价盘多股同列事件
        /// </summary>
        /// <param name="args">报价盘多股同列事件参数</param>
        protected virtual void OnQuaberixQuoteMultiStock(QuaberixQuoteMultiStockEventArgs args)
        {
            this.RaiseEvent(args);
        }

        static QuaberixQuoteHSBoard()
        {
            // Makes WPF look up the default style keyed by this type, which must supply the named
            // parts QuoteBoardTable and BlockList.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteHSBoard), new FrameworkPropertyMetadata(typeof(QuaberixQuoteHSBoard)));
        }

        /// <summary>
        /// Initializes a new instance of the QUABERIX.Component.Quote.QuaberixQuoteHSBoard class.
        /// </summary>
        public QuaberixQuoteHSBoard()
        {
            // Kept as the current market name until the block list first reports a selection.
            _currentMarketName = "听牌";
            DesignerProperties.GetIsInDesignMode(this);
        }

        #region 重写

        /// <summary>
        /// 加载内容完毕事件
        /// </summary>
        /// <param name="e">路由事件参数</param>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {           
            base.OnComponentContentInitialized(e);
            // Both children are looked up by type and name in the applied template, so each may be
            // null if the template lacks that part.
            _quoteBoardTable = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteBoard>(this, "QuoteBoardTable");
            _blockList = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteBlockList>(this, "BlockList");
            // Without the table nothing is wired: no events are re-raised, no sort is set and the
            // menu is not loaded.
            if (_quoteBoardTable == null) { return; }
            _blockList.MenuItemSelected += new MenuItemSelectedEventHandler(LeftMenuSelectedChanged);
            _quoteBoardTable.QuoteBoardSelected += new QuaberixQuoteEventHandler(QuoteBoardSelectedChanged);
            _quoteBoardTable.QuoteBoardDoubleClicked += new QuaberixQuoteEventHandler(QuoteBoardDoubleClickedChanged);
            _quoteBoardTable.QuoteBoardRowClicked += new QuaberixQuoteEventHandler(QuoteBoardRowClickedChanged);
            _quoteBoardTable.QuaberixQuoteMultiStock += new QuaberixQuoteMultiStockEventHandler(QuoteBoardQuaberixQuoteMultiStock);
            //设置排序
            if (_quoteBoardTable.SortedColumn == null)
            {
                // With no sorted column yet, sorting is deferred to QuoteBoardTable_ColumnLoaded,
                // which runs once and then unsubscribes itself.
                _quoteBoardTable.ColumnLoaded += new RoutedEventHandler(QuoteBoardTable_ColumnLoaded);
            }
            else
            {
                // When a sorted column already exists, only its direction is switched to
                // descending and no sort call is made here.
                _quoteBoardTable.SortedColumn.SortDirection = ListSortDirection.Descending;
            }
            //加载菜单
            _blockList.InitAllItemsSource("沪A股");
        }

        private void QuoteBoardTable_ColumnLoaded(object sender, RoutedEventArgs e)
        {
            // Removal works with a new delegate because delegate equality compares target and
            // method, so this handler runs only on the first ColumnLoaded.
            _quoteBoardTable.ColumnLoaded -= new RoutedEventHandler(QuoteBoardTable_ColumnLoaded);
            // SortedColumn becomes null if no column's SortMemberPath equals Zdf; the string
            // comparison is ordinal and case-sensitive.
            _quoteBoardTable.SortedColumn = _quoteBoardTable.Columns.FirstOrDefault(a => a.SortMemberPath.Equals("Zdf"));
            // Applies the descending direction by the Zdf member path and sorts the table.
            _quoteBoardTable.SetSortDirectionAndSort("Zdf", ListSortDirection.Descending);
        }

        /// <summary>
        /// 报价盘多股同列事件处理
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void QuoteBoardQuaberixQuoteMultiStock(object sender, QuaberixQuoteMultiStockEventArgs e)
        {
            // A new args object copies StartIndex and SelectQuoteCode but carries this control's
            // event identifier, so listeners see QuaberixQuoteMultiStock raised from this control
            // rather than from the table.
            QuaberixQuoteMultiStockEventArgs args = new QuaberixQuoteMultiStockEventArgs(e.StartIndex, e.SelectQuoteCode, QuaberixQuoteMultiStockEvent);
            OnQuaberixQuoteMultiStock(args);
        }

        private void QuoteBoardRowClickedChanged(object sender, QuaberixQuoteEventArgs e)
        {
            // Events with no args or no product are dropped, so StockClicked never carries an
            // empty code from here.
            if (e == null || e.Product == null) { return; }
            //激发单击事件到报价盘
            QuoteCode products = new QuoteCode();
            products.ProdCode = e.Product.ProdCode;
            products.MarketCode = e.Product.MarketCode;


            QuaberixQuoteEventArgs args = new QuaberixQuoteEventArgs(products, StockClickedEvent);
            // Row clicks surface as the same StockClicked event that QuoteBoardSelectedChanged
            // raises, so a listener cannot tell which one fired.
            OnStockClicked(args);
        }

        /// <summary>
        /// 设置点击合市分类中的股票切换进去的时候选中市场
        /// </summary>
        /// <param name="marketCode">市场代码</param>
        /// <param name="subItemName">子菜单名称</param>
        public void SetSelectedMarketByBlock(string marketCode, string subItemName)
        {
            // Forwards to the block list; _blockList stays null until
            // OnComponentContentInitialized has run.
            _blockList.SelecteMarketByBlock(marketCode, subItemName);
        }   



        /// <summary>
        /// 设置合市需要选择的菜单
        /// </summary>
        /// <param name="parentName"></param>
        /// <param name="subName"></param>
        public void SetSelectBlockByName(string parentName, string subName)
        {
            // Forwards the parent and sub item names unchanged to the block list's
            // SelectMarketByName.
            _blockList.SelectMarketByName(parentName, subName);

        }
        #endregion

        #region 事件处理
        /// <summary>
        /// 交易列表偷换过来以后表格事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">菜单项选择改变事件参数</param>
        private void LeftMenuSelectedChanged(object sender, MenuItemSelectedEventArgs e)
        {
            // The name is stored first, so later double-clicks write the selected item's name to
            // the shared quote list provider.
            _currentMarketName = e.MenuKey.MenuItemName;
            // The table receives the whole menu key, not just the name.
            _quoteBoardTable.MarketMenuItemKey = e.MenuKey;

            // If behavior info is attached to this control, its MoudleName gets the new market
            // name; with none attached this step is skipped.
            BehaviorInfo info = BehaviorProperties.GetBehaviorInfo(this);
            if (info != null)
            {
                info.MoudleName = this._currentMarketName;
            }
        }


        /// <summary>
        /// 交易列表双击股票
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">菜单项选择改变事件参数</param>
        private void QuoteBoardDoubleClickedChanged(object sender, QuaberixQuoteEventArgs e)
        {
            // Before the event is raised, the current market name is written to
            // UserContext.CurrentQuoteListProvider, so code reading CurrentMarketBlockName sees
            // the block the stock was picked from.
            if (e == null || e.Product == null) { return; }
            //更新列表当前的信息,如果是当前跟踪项
            UserContext.CurrentQuoteListProvider.CurrentMarketBlockName = _currentMarketName;
            //激发双击事件
            QuoteCode products = new QuoteCode();
            // Like the click handlers, e and e.Product are checked above.
            products.ProdCode = e.Product.ProdCode;
            products.MarketCode = e.Product.MarketCode;
            // Carries StockDoubleClickedEvent so that RaiseEvent routes it as StockDoubleClicked
            // and not as a click.
            QuaberixQuoteEventArgs args = new QuaberixQuoteEventArgs(products, StockDoubleClickedEvent);

            OnStockDoubleClicked(args);
        }


        /// <summary>
        /// 交易列表Table股票选择改变
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">交易列表股票型号改变事件参数</param>
        private void QuoteBoardSelectedChanged(object sender, QuaberixQuoteEventArgs e)
        {
            // A selection change without args or product raises nothing.
            if (e == null || e.Product == null) { return; }
            //激发单击事件到报价盘
            QuoteCode products = new QuoteCode();
            products.ProdCode = e.Product.ProdCode;
            products.MarketCode = e.Product.MarketCode;            


            // StockClickedEvent is used here too, so a selection change reaches the same listeners
            // as a row click.
            QuaberixQuoteEventArgs args = new QuaberixQuoteEventArgs(products, StockClickedEvent);
                OnStockClicked(args);         
        }
        #endregion
        /// <summary>
        /// 资源销毁
        /// </summary>
        public void Dispose()
        {
            // Handlers were attached only when the table was found, so this check mirrors the one
            // in OnComponentContentInitialized.
            if (_quoteBoardTable != null)
            {
                _blockList.MenuItemSelected -= new MenuItemSelectedEventHandler(LeftMenuSelectedChanged);
                _quoteBoardTable.QuoteBoardRowClicked -= new QuaberixQuoteEventHandler(QuoteBoardRowClickedChanged);
                _quoteBoardTable.QuoteBoardDoubleClicked -= new QuaberixQuoteEventHandler(QuoteBoardDoubleClickedChanged);
                _quoteBoardTable.QuoteBoardSelected -= new QuaberixQuoteEventHandler(QuoteBoardSelectedChanged);
                _quoteBoardTable.QuaberixQuoteMultiStock -= new QuaberixQuoteMultiStockEventHandler(QuoteBoardQuaberixQuoteMultiStock);
                // The table is disposed only after this control's handlers have been removed from
                // it.
                _quoteBoardTable.Dispose();
            }
        }

    }
}
