/*
 * Shows a fixed set of index quotes in an embedded quote board and re-raises the board's row
 * events as this control's own bubbling routed events. Once the content is initialized, the
 * control finds the board part and binds it, either at once or after the board reports that it has
 * initialized. Binding builds the columns and then loads the products listed in _productCodes on a
 * worker thread before sorting them on the UI thread. The same binding runs again whenever the
 * quote adapter reports a connection, and Dispose releases the board and the adapter subscription.
 */
using QUABERIX.Engine.QFormula;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 股票列表,股票汇总排名的列表
    /// </summary>
    public class QuaberixQuoteHKIndexBoard : ComponentBase, IDisposable
    {
        /// <summary>
        /// Comma-separated product list; _GetBlockWithComponent splits it into one quote code per
        /// item, so the three items set in the constructor give three codes.
        /// </summary>
        private string _productCodes;
        
        private QuaberixQuoteBoard _quoteboard;//核心盘口控件

        /// <summary>
        /// Block name used as the board's market name, returned by CurrentMarketName and recorded
        /// on double-click.
        /// </summary>
        private string _blockCode;
               
        #region RoutedEvent
        //盘面双击事件

        public static readonly RoutedEvent StockDoubleClickedEvent = EventManager.RegisterRoutedEvent("StockDoubleClicked", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteHKIndexBoard));

        /// <summary>
        /// 股票列表双击事件
        /// </summary>
        [Description("股票列表双击事件")]
        public event QuaberixQuoteEventHandler StockDoubleClicked
        {
            add { AddHandler(StockDoubleClickedEvent, value); }
            remove { RemoveHandler(StockDoubleClickedEvent, value); }
        }

        /// <summary>
        /// 引发<see cref="StockDoubleClicked"/>事件
        /// </summary>
        /// <param name="args">事件参数<see cref="QuaberixQuoteEventArgs"/></param>
        protected virtual void OnStockDoubleClicked(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }
        //盘面单击事件

        public static readonly RoutedEvent StockClickedEvent = EventManager.RegisterRoutedEvent("StockClicked", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteHKIndexBoard));

        /// <summary>
        /// 股票列表单击事件
        /// </summary>
        [Description("股票列表单击事件")]
        public event QuaberixQuoteEventHandler StockClicked
        {
            add { AddHandler(StockClickedEvent, value); }
            remove { RemoveHandler(StockClickedEvent, value); }
        }

        /// <summary>
        /// 引发<see cref="StockClicked"/>事件
        /// </summary>
        /// <param name="args">事件参数<see cref="QuaberixQuoteEventArgs"/></param>
        protected virtual void OnStockClicked(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }

        /// <summary>
        /// 报价盘多股同列事件
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteMultiStockEvent = EventManager.RegisterRoutedEvent("QuaberixQuoteMultiStock", RoutingStrategy.Bubble, typeof(QuaberixQuoteMultiStockEventHandler), typeof(QuaberixQuoteHKIndexBoard));

        /// <summary>
        /// 报价盘多股同列事件
        /// </summary>
        [Description("报价盘多股同列事件")]
        public event QuaberixQuoteMultiStockEventHandler QuaberixQuoteMultiStock
        {
            add
            {
                AddHandler(QuaberixQuoteMultiStockEvent, value);
            }
            remove
            {
                RemoveHandler(QuaberixQuoteMultiStockEvent, value);
            }
        }
        /// <summary>
        /// 报价盘多股同列事件
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnQuaberixQuoteMultiStock(QuaberixQuoteMultiStockEventArgs args)
        {
            RaiseEvent(args);
        }
        #endregion
        #region DependencyProerty       
        public static readonly DependencyProperty SelectedIndexProperty =
    DependencyProperty.Register("SelectedIndex", typeof(int),
    typeof(QuaberixQuoteHKIndexBoard), new PropertyMetadata(0));

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// 当前市场的中文名称
        /// </summary>
        public string CurrentMarketName
        {
            get { return _blockCode; }
        }
        #endregion

        /// <summary>
        /// Makes WPF look up the default style keyed to this class, so the template searched for
        /// PART_QuoteBoard comes from that style rather than the base class's.
        /// </summary>
        static QuaberixQuoteHKIndexBoard()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteHKIndexBoard), new FrameworkPropertyMetadata(typeof(QuaberixQuoteHKIndexBoard)));
        }
                
        public QuaberixQuoteHKIndexBoard()
        {
            // The product list and block name are fixed here, and nothing else in this class
            // assigns them.
            _productCodes = "999999:1001,399001:1001,399006:1001";
            _blockCode = "香港大盘";
            DesignerProperties.GetIsInDesignMode(this);
        }
        
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // Subscribed before the board lookup, so it stays in place even when the lookup below
            // returns early; only Dispose removes it.
            QuaberixContext.QuoteAdapter.OnConnected += _OnConnected;
            _quoteboard = this.FindFirstVisualChild<QuaberixQuoteBoard>("PART_QuoteBoard");
            if (_quoteboard == null)
            {
                return;
            }

            // Columns and data are loaded only after the board reports that its content is
            // initialized: now if it already has, otherwise from its ComponentInitialized event.
            if (_quoteboard.IsComponentContentInitialized)
            {
                _BindList(null, null);
            }
            else
            {
                _quoteboard.ComponentInitialized += _BindList;
            }
            // Selection and row click are both forwarded as StockClicked.
            _quoteboard.QuoteBoardSelected += this._QuoteBoard_QuoteBoardSelected;//单击
            _quoteboard.QuoteBoardRowClicked += _QuoteBoard_QuoteBoardRowClicked;//单击
            _quoteboard.QuaberixQuoteMultiStock += _QuoteBoard_QuaberixQuoteMultiStock;
            _quoteboard.QuoteBoardDoubleClicked += _QuoteBoard_QuoteBoardDoubleClicked;//双击
        }


        #region private 
        private void _OnConnected(object sender, ServerInfo serverInfo, SessionStatus sessionStatus)
        {
            // BeginInvoke queues the rebind on this control's dispatcher at ApplicationIdle
            // priority, so it runs on the UI thread after pending higher-priority work, whichever
            // thread raised OnConnected.
            this.Dispatcher.BeginInvoke(new Action(_WhenReConnectToInitData), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }
        #endregion
        #region event

        private void _QuoteBoard_QuaberixQuoteMultiStock(object sender, QuaberixQuoteMultiStockEventArgs args)
        {
            // A new args object is built with this control's routed event so the notification
            // bubbles from here; only StartIndex and SelectQuoteCode carry over.
            QuaberixQuoteMultiStockEventArgs eventArgs = new QuaberixQuoteMultiStockEventArgs(args.StartIndex, args.SelectQuoteCode, QuaberixQuoteMultiStockEvent);
            this.OnQuaberixQuoteMultiStock(eventArgs);
        }
             

        /// <summary>
        /// Copies only ProdCode and MarketCode from the board's product into a fresh QuoteCode and
        /// raises it as StockClicked from this control.
        /// </summary>
        private void _QuoteBoard_QuoteBoardRowClicked(object sender, QuaberixQuoteEventArgs args)
        {
            //引发单击事件
            QuaberixQuoteEventArgs eventArgs = new QuaberixQuoteEventArgs(new QuoteCode { ProdCode = args.Product.ProdCode, MarketCode = args.Product.MarketCode }, StockClickedEvent);
            this.OnStockClicked(eventArgs);
        }

        /// <summary>
        /// The block name is stored on the shared quote list provider before the event is raised,
        /// so StockDoubleClicked handlers can already read it.
        /// </summary>
        private void _QuoteBoard_QuoteBoardDoubleClicked(object sender, QuaberixQuoteEventArgs args)
        {
            //记录当前的是已双击事件为准*************
            UserContext.CurrentQuoteListProvider.CurrentMarketBlockName = _blockCode;
            //引发双击事件
            QuaberixQuoteEventArgs eventArgs = new QuaberixQuoteEventArgs(new QuoteCode { ProdCode = args.Product.ProdCode, MarketCode = args.Product.MarketCode }, StockDoubleClickedEvent);
            this.OnStockDoubleClicked(eventArgs);
        }

        /// <summary>
        /// 选择某一个股票时引发时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void _QuoteBoard_QuoteBoardSelected(object sender, QuaberixQuoteEventArgs args)
        {
            //引发单击事件
            QuaberixQuoteEventArgs eventArgs = new QuaberixQuoteEventArgs(new QuoteCode { ProdCode = args.Product.ProdCode, MarketCode = args.Product.MarketCode }, StockClickedEvent);
            this.OnStockClicked(eventArgs);
        }

        private void _BindList(object sender, RoutedEventArgs e)
        {
            try
            {
                // Columns come from the configured layout for the INDEX market category.
                QUABERIX.Component.Quote.Common.Model.QuaberixQuoteBoardLayout layout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(MarketCategoryType.INDEX);
                _quoteboard.CreateDataGridColumns(layout);

                _quoteboard.MarketName = _blockCode;
                // The argument serves only the null or empty check in the refresh; the products it
                // loads are read from _productCodes again.
                _RefreshBindData_QuaberixGrid(_productCodes);
            }
            catch
            {
                // Any exception from the layout lookup, column creation or the refresh's
                // synchronous start is swallowed and logged with a fixed message.
                QuoteLogger.Logger.LogError("QuaberixQuoteHKIndexBoard", "_BindList Throw");
            }                
        }

        #endregion


        //通过网络连接恢复后，会调用这个方法
        private async void _RefreshBindData_QuaberixGrid(string blockCode)
        {
            // Without a board or a product list there is nothing to load, so the refresh ends
            // quietly.
            if (_quoteboard == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(blockCode))
            {
                return;
            }
            // Task.Run keeps the adapter calls off the UI thread, and the await resumes on the
            // dispatcher's context, so the board is only touched from the UI thread.
            var ret = await Task.Run(() => _GetBlockWithComponent());
            _quoteboard.LoadProducts(ret.ToList());
            // Setting the current sort column to ascending before sorting by INDEXSYSINDID matches
            // the ascending order requested in _GetBlockWithComponent.
            if (_quoteboard.SortedColumn != null)
            {
                _quoteboard.SortedColumn.SortDirection = ListSortDirection.Ascending;
            }
            _quoteboard.Sort("INDEXSYSINDID");
            // No row is selected after each reload.
            _quoteboard.SelectedIndex = -1;
        }



        /// <summary>
        /// Detaches the four board handlers, disposes the board, then removes the adapter handler;
        /// until that last step, the adapter's handler list keeps a reference to this control.
        /// </summary>
        public void Dispose()
        {
            if (_quoteboard != null)
            {
                _quoteboard.QuoteBoardSelected -= this._QuoteBoard_QuoteBoardSelected;//单击
                _quoteboard.QuoteBoardRowClicked -= _QuoteBoard_QuoteBoardRowClicked;//单击
                _quoteboard.QuaberixQuoteMultiStock -= _QuoteBoard_QuaberixQuoteMultiStock;
                _quoteboard.QuoteBoardDoubleClicked -= _QuoteBoard_QuoteBoardDoubleClicked;//双击
                _quoteboard.Dispose();
            }
            QuaberixContext.QuoteAdapter.OnConnected -= _OnConnected;
        }


        /// <summary>
        /// Reconnect path: runs the full bind again, so the columns are rebuilt and the products
        /// reloaded.
        /// </summary>
        private void _WhenReConnectToInitData()
        {
            _BindList(null, null);
        }


        #region 获取板块数据

        /// <summary>
        /// 获取板块下的成分股列表的数据
        /// </summary>
        private IList<QuoteSnapshot> _GetBlockWithComponent()
        {
            // Each comma-separated item becomes one QuoteCode with an empty first argument and the
            // whole item as the second.
            var qcs = _productCodes.Split(',');
            List<QuoteCode> products = new List<QuoteCode>();
            foreach (var qc in qcs)
            {
                products.Add(new QuoteCode(string.Empty, qc));
            }
            try
            {
                // The adapter resolves the requested codes; Cast throws if any returned item is
                // not a QuoteCode, and that lands in the catch below.
                List<QuoteCode> quoteCodes = new List<QuoteCode>(QuaberixContext.QuoteAdapter.GetProductList(products).Cast<QuoteCode>());

                IList<string> indexFields = new List<string>();
                // Enum.GetName turns each DBColumn member into its name string, such as
                // "INDEXSYSINDID", which is the form passed to the adapter.
                indexFields.Add(System.Enum.GetName(typeof(DBColumn), DBColumn.INDEXSYSINDID));
                indexFields.Add(System.Enum.GetName(typeof(DBColumn), DBColumn.INDEXSHOWNAME));

                // Sorted ascending by INDEXSYSINDID, the same field listed first among the
                // requested fields; the 0 and 999 bounds are passed as given.
                return QuaberixContext.QuoteAdapter.GetSortGroup(quoteCodes, null, System.Enum.GetName(typeof(DBColumn), DBColumn.INDEXSYSINDID), indexFields, 0, 999, QUABERIX.Common.Models.SortType.ASC);
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHKIndexBoard");
                // Any failure yields an empty list, so the board loads no rows instead of the
                // exception reaching the UI.
                return new List<QuoteSnapshot>();
            }
        }
        #endregion
    }
}
