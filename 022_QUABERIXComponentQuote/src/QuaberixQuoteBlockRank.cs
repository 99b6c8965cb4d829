/*
 * Shows a quote board for one market block and lets the user switch between five named blocks,
 * each mapped to a market-code key. When content is initialized it finds an inner
 * QuaberixQuoteBoard, builds its columns once that board is ready, and loads the block's products
 * on a background task. Click, selection, double-click and multi-stock events from the board are
 * re-raised as this control's own bubbling routed events. ChangeBlockCommand swaps the block name
 * and codes, clears any sort other than by stock name, and reloads. The fields blockCodes and
 * currentMarketName are shared by the command, the loader and the double-click handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QUABERIX.Common.Keys;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteBlockRank : ComponentBase, IDisposable
    {
        #region Internal Vairable

        /// <summary>
        /// Comma-separated market codes that the loader splits into QuoteCode entries. It starts as
        /// ShangZhengMarket and is replaced by the BlockCodes property or by the block command.
        /// </summary>
        private string blockCodes;
        private QuaberixQuoteBoard dataGrid;
        /// <summary>
        /// Display name of the current block. It is shown on the board, stored in the shared list
        /// provider on double-click, and copied into the behavior info.
        /// </summary>
        private string currentMarketName;

        /// <summary>
        /// 获取当前市场名(*板)	
        /// </summary>
        public string CurrentMarketName
        {
            get { return currentMarketName; }
        }

        #endregion

        #region Dependency Property 依赖属性
        /// <summary>
        /// Defaults to true. When true, the background load sleeps 500 ms before it requests
        /// products.
        /// </summary>
        public static readonly DependencyProperty IsDelayProperty =
            DependencyProperty.Register("IsDelay", typeof (bool), typeof (QuaberixQuoteBlockRank),
                                        new PropertyMetadata(true));

        public bool IsDelay
        {
            get { return (bool) GetValue(IsDelayProperty); }
            set { SetValue(IsDelayProperty, value); }
        }

        public static readonly DependencyProperty BlockCodesProperty =
            DependencyProperty.Register("BlockCodes", typeof (string), typeof (QuaberixQuoteBlockRank),
                                        new PropertyMetadata(string.Empty, BlockCodesChanged));

        /// <summary>
        /// Only copies the new value into blockCodes; it does not reload a board that is already
        /// loaded, and it leaves currentMarketName unchanged. A null value becomes null, which
        /// makes the next SendProdsRequest return early.
        /// </summary>
        private static void BlockCodesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var blockRank = d as QuaberixQuoteBlockRank;
            if (blockRank == null)
            {
                return;
            }
            blockRank.blockCodes = e.NewValue as string;
        }

        public string BlockCodes
        {
            get { return (string)GetValue(BlockCodesProperty); }
            set { SetValue(BlockCodesProperty, value); }
        }

        public static readonly DependencyProperty ShowTabProperty =
            DependencyProperty.Register("ShowTab", typeof(Visibility), typeof(QuaberixQuoteBlockRank),
                                        new PropertyMetadata(Visibility.Visible));

        public Visibility ShowTab
        {
            get { return (Visibility)GetValue(ShowTabProperty); }
            set { SetValue(ShowTabProperty, value); }
        }

        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(QuaberixQuoteBlockRank),
                                        new PropertyMetadata(0));

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }


        #endregion

        #region Public Event 事件

        #region 股票双击行为

        /// <summary>
        /// Bubbles, so ancestors can handle a double-click without a reference to this control.
        /// </summary>
        public static readonly RoutedEvent StockDoubleClickedEvent =
            EventManager.RegisterRoutedEvent("StockDoubleClicked",
                                              RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteBlockRank));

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
        /// The caller must create the args with StockDoubleClickedEvent, since RaiseEvent routes by
        /// the event stored in the args.
        /// </summary>
        protected virtual void OnStockDoubleClicked(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region 股票单击行为

        /// <summary>
        /// 股票列表单击事件
        /// </summary>
        public static readonly RoutedEvent StockClickedEvent =
             EventManager.RegisterRoutedEvent("StockClicked",
                                              RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteBlockRank));

        [Description("股票列表单击事件")]
        public event QuaberixQuoteEventHandler StockClicked
        {
            add { AddHandler(StockClickedEvent, value); }
            remove { RemoveHandler(StockClickedEvent, value); }
        }

        protected virtual void OnStockClicked(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }

        #endregion

        #region 报价多股同列事件

        /// <summary>
        /// 多股同列事件
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteMultiStockEvent =
            EventManager.RegisterRoutedEvent("QuaberixQuoteMultiStockEvent",
                                              RoutingStrategy.Bubble, typeof(QuaberixQuoteMultiStockEventHandler), typeof(QuaberixQuoteBlockRank));

        /// <summary>
        /// 报价盘多股同列事件
        /// </summary>
        [Description("报价盘多股同列事件")]
        public event QuaberixQuoteMultiStockEventHandler QuaberixQuoteMultiStock
        {
            add { AddHandler(QuaberixQuoteMultiStockEvent, value); }
            remove { RemoveHandler(QuaberixQuoteMultiStockEvent, value); }
        }

        protected virtual void OnQuaberixQuoteMultiStock(QuaberixQuoteMultiStockEventArgs args)
        {
            RaiseEvent((QuaberixQuoteMultiStockEventArgs)args);
        }

        #endregion

        /// <summary>
        /// Points the default style key at this type so that its own themed template is applied.
        /// </summary>
        static QuaberixQuoteBlockRank()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteBlockRank), new FrameworkPropertyMetadata(typeof(QuaberixQuoteBlockRank)));
        }

        #endregion

        #region Constructors 构造方法

        /// <summary>
        /// Starts on the ShangZheng composite block. In design mode it returns before creating the
        /// command, so ChangeBlockCommand stays unset in the designer.
        /// </summary>
        public QuaberixQuoteBlockRank()
        {
            blockCodes = QuoteKeys.ShangZhengMarket;
            currentMarketName = BlockName.ShangZhengZonghe;

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            this.ChangeBlockCommand = new RelayCommand<string>(OnChangedMarketBlock);
        }

        #endregion

        #region 方法

        /// <summary>
        /// Maps a block display name to its market-code key. An unknown name returns an empty
        /// string, and OnChangedMarketBlock replaces that with ShangZhengMarket.
        /// </summary>
        private static string GetBlockCodes(string name)
        {
            switch (name)
            {
                case BlockName.ShangZhengZonghe: return QuoteKeys.ShangZhengMarket;
                case BlockName.KeChuangBan: return QuoteKeys.ShangHaiKeChuangMarketCode;
                case BlockName.ShangZhengA: return QuoteKeys.ShangZhengMarketA;
                case BlockName.ShangZhengB: return QuoteKeys.ShangZhengMarketB;
                case BlockName.ShangZhengQuZhai: return QuoteKeys.ShangZhengMarketQuZhai;
            }
            return string.Empty;

        }

        /// <summary>
        /// Reverse of GetBlockCodes. A blockCodes value that is not one of the five keys, such as a
        /// custom comma list set through BlockCodes, yields an empty market name.
        /// </summary>
        private static string GetMarketName(string key)
        {
            switch (key)
            {
                case QuoteKeys.ShangZhengMarket: return BlockName.ShangZhengZonghe;
                case QuoteKeys.ShangHaiKeChuangMarketCode: return BlockName.KeChuangBan;
                case QuoteKeys.ShangZhengMarketA: return BlockName.ShangZhengA;
                case QuoteKeys.ShangZhengMarketB: return BlockName.ShangZhengB;
                case QuoteKeys.ShangZhengMarketQuZhai: return BlockName.ShangZhengQuZhai;
            }
            return string.Empty;
        }

        /// <summary>
        /// Wiring depends on finding a child named "QuaberixQuoteBoard". If it is absent, nothing
        /// is loaded and no board events are forwarded.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            this.dataGrid = this.FindFirstVisualChild<QuaberixQuoteBoard>("QuaberixQuoteBoard");
            if (this.dataGrid == null)
            {
                return;
            }
            // If the board has already finished initializing, the setup handler is called
            // directly. Otherwise it is attached to the board's ComponentInitialized event.
            if (this.dataGrid.IsComponentContentInitialized)
            {
                this.Dg_ComponentContentInitialized(null, null);
            }
            else
            {
                this.dataGrid.ComponentInitialized += Dg_ComponentContentInitialized;
            }
            //子项目对象进行事件监听
            this.dataGrid.QuaberixQuoteMultiStock += dataGrid_QuaberixQuoteMultiStock;
            // Selection and row click both map to StockClicked. Double-click maps to
            // StockDoubleClicked.
            this.dataGrid.QuoteBoardSelected += QuoteBoard_QuoteBoardSelected;
            this.dataGrid.QuoteBoardRowClicked += QuaberixQuoteBoard_QuoteBoardRowClicked;
            this.dataGrid.QuoteBoardDoubleClicked += QuaberixQuoteBoard_QuoteBoardDoubleClicked;
        }

        /// <summary>
        /// Copies StartIndex and SelectQuoteCode into new args tagged with this control's event, so
        /// the event bubbles from this element rather than from the inner board.
        /// </summary>
        void dataGrid_QuaberixQuoteMultiStock(object sender, QuaberixQuoteMultiStockEventArgs args)
        {
            //通知父项目进行具体处理
            var innerArgs = new QuaberixQuoteMultiStockEventArgs(args.StartIndex, args.SelectQuoteCode, QuaberixQuoteMultiStockEvent);
            OnQuaberixQuoteMultiStock(innerArgs);
        }

        void QuaberixQuoteBoard_QuoteBoardRowClicked(object sender, QuaberixQuoteEventArgs args)
        {
            // Passes on only the product and market codes, in a new QuoteCode.
            var innerArgs = new QuaberixQuoteEventArgs(new QuoteCode { ProdCode = args.Product.ProdCode, MarketCode = args.Product.MarketCode }, StockClickedEvent);
            OnStockClicked(innerArgs);


        }

        void QuaberixQuoteBoard_QuoteBoardDoubleClicked(object sender, QuaberixQuoteEventArgs args)
        {
            // Stores the block name in the shared provider before raising the event, so handlers
            // can read which block the stock came from.
            UserContext.CurrentQuoteListProvider.CurrentMarketBlockName = currentMarketName;
            var innerArgs = new QuaberixQuoteEventArgs(new QuoteCode { ProdCode = args.Product.ProdCode, MarketCode = args.Product.MarketCode }, StockDoubleClickedEvent);
            OnStockDoubleClicked(innerArgs);

        }

        void QuoteBoard_QuoteBoardSelected(object sender, QuaberixQuoteEventArgs args)
        {
            var innerArgs = new QuaberixQuoteEventArgs(new QuoteCode { ProdCode = args.Product.ProdCode, MarketCode = args.Product.MarketCode }, StockClickedEvent);
            OnStockClicked(innerArgs);
        }

        /// <summary>
        /// 报价盘初始化完成触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dg_ComponentContentInitialized(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the HSCPJ board layout for every block. Any exception from building the
                // columns, setting the name or starting the load is logged and swallowed here.
                var fields = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(MarketCategoryType.HSCPJ);
                this.dataGrid.CreateDataGridColumns(fields);

                this.dataGrid.MarketName = GetMarketName(this.blockCodes);

                SendProdsRequest(blockCodes);
            }
            catch
            {
                QuoteLogger.Logger.LogError("QuaberixQuoteBlockRank", "创建报价盘列表初始化数据错误!");
            }
        }

        /// <summary>
        /// The blockCode argument is used only for the guard. The task splits the blockCodes field
        /// as it stands when the task runs.
        /// </summary>
        private async void SendProdsRequest(string blockCode)
        {

            if (this.dataGrid == null || string.IsNullOrEmpty(blockCode))
            {
                return;
            }
            // Read on the UI thread before Task.Run, because a dependency property must be
            // accessed from its dispatcher thread.
            var isDelay = IsDelay;

            try
            {
                var data = await Task<IList<QuoteSnapshot>>.Run(() =>
                {
                    if (isDelay)
                    {
                        Thread.Sleep(500);
                    }
                    // For example, a value of "A,B" gives two QuoteCode entries, each with an
                    // empty product code and market codes A and B.
                    var marketCodes = this.blockCodes.Split(',');
                    var list = new List<QuoteCode>();
                    foreach (var marketCode in marketCodes)
                    {
                        list.Add(new QuoteCode(string.Empty, marketCode));
                    }
                    // Records on the board which market codes the current product list was loaded
                    // for.
                    this.dataGrid.MarketCodes = list;
                    return QuaberixContext.QuoteAdapter.GetProductList(list);
                });
                // After the await, execution resumes on the UI thread, which the board update
                // needs. If a sorted column exists, its direction is reset to ascending.
                this.dataGrid.LoadProducts(data.ToList());
                if (this.dataGrid.SortedColumn != null)
                {
                    this.dataGrid.SortedColumn.SortDirection = ListSortDirection.Ascending;
                }
            }
            catch (Exception ex)
            {
                // Load errors are only logged. The finishing steps below run whether or not the
                // load succeeded.
                QuoteLogger.Logger.LogException(ex, Constants.LogErrorInfo);
            }

            // Forces single selection, orders rows by StockName, and clears the selection so that
            // no row starts highlighted.
            this.dataGrid.SelectionMode = DataGridSelectionMode.Single;
            this.dataGrid.Sort("StockName");
            this.dataGrid.SelectedIndex = -1;
        }

        /// <summary>
        /// Detaches the four forwarding handlers before disposing the board, so the disposed board
        /// holds no references back to this control.
        /// </summary>
        public void Dispose()
        {
            if (this.dataGrid != null)
            {
                this.dataGrid.QuaberixQuoteMultiStock -= dataGrid_QuaberixQuoteMultiStock;
                this.dataGrid.QuoteBoardSelected -= QuoteBoard_QuoteBoardSelected;
                this.dataGrid.QuoteBoardRowClicked -= QuaberixQuoteBoard_QuoteBoardRowClicked;
                this.dataGrid.QuoteBoardDoubleClicked -= QuaberixQuoteBoard_QuoteBoardDoubleClicked;
                this.dataGrid.Dispose();
            }
        }

        /// <summary>
        /// 命令触发
        /// </summary>
        /// <param name="market"></param>
        private void OnChangedMarketBlock(string market)
        {
            // The market parameter is a block display name. An unknown name such as "X" falls back
            // to ShangZhengMarket codes, but currentMarketName keeps "X" and the board shows it.
            this.currentMarketName = market;
            this.blockCodes = GetBlockCodes(market);
            if (string.IsNullOrEmpty(this.blockCodes))
            {
                this.blockCodes = QuoteKeys.ShangZhengMarket;
            }

            // Assumes content initialization found the board, because dataGrid is null before
            // that. A sort on any column other than StockName is cleared so that the reload's
            // Sort("StockName") decides the order.
            if (this.dataGrid.SortedColumn != null && this.dataGrid.SortedColumn.SortMemberPath != "StockName")
            {
                this.dataGrid.SortedColumn.SortDirection = null;
                this.dataGrid.SortedColumn = null;
            }

            this.dataGrid.MarketName = currentMarketName;
            SendProdsRequest(this.blockCodes);
            // Keeps the behavior info's module name in step with the block that is now shown.
            var behavior = BehaviorProperties.GetBehaviorInfo(this);
            if (behavior != null)
            {
                behavior.MoudleName = currentMarketName;
            }
        }

        #endregion

        #region Bound Property 绑定属性

        /// <summary>
        /// Created in the constructor outside design mode, and takes a block display name as its
        /// parameter.
        /// </summary>
        public ICommand ChangeBlockCommand
        {
            get { return GetValue(() => ChangeBlockCommand); }
            set { SetValue(() => ChangeBlockCommand, value); }

        }

        #endregion
    }
}
