/*
 * Pairs a block list of markets with a quote board grid, loads underlying quote snapshots for the
 * chosen market and re-raises the board's click, selection, double-click and multi-stock events as
 * this control's own bubbling routed events. Both child controls are found by name once the
 * template content is initialized, and only then are handlers attached and the block list filled.
 * Choosing a menu item stores its key and name, then LoadProduct rebuilds columns when the market
 * category changes, fetches snapshots on a worker thread and fills the board. A shared
 * CancellationTokenSource stops an earlier load once a newer one starts. Dispose detaches the
 * handlers and disposes both children.
 */
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using HSUCF.Log;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteUnderlyingBoard : ComponentBase, IDisposable
    {
        /// <summary>
        /// Set in OnComponentContentInitialized and null before that, so SelectedItem, UpdateUI and
        /// LoadProduct all assume initialization has already run.
        /// </summary>
        private QuaberixQuoteBoard mQuoteBoard = null;
        private QuaberixQuoteBlockList mQuoteBlockList = null;

        /// <summary>
        /// Layout applied by UpdateUI; LoadProduct builds its columns from a local layout and does
        /// not update this field.
        /// </summary>
        private QuaberixQuoteBoardLayout defaultMarketBoardLayout;

        /// <summary>
        /// Category whose columns are currently built; LoadProduct compares against it so columns
        /// are rebuilt only when the category changes. It starts at the enum's default value.
        /// </summary>
        private MarketCategoryType defaultMarketCategoryType;
        /// <summary>
        /// Key of the last chosen menu item; LoadProduct and the restore-default handler both
        /// return at once while it is null.
        /// </summary>
        private MarketMenuItemKey defaultMarketMenuItemKey = null;

        /// <summary>
        /// Replaced on every LoadProduct call after the previous one is cancelled, so a load that
        /// finishes late stops before touching the board.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// Handed to the quote board and, on double-click, to the quote list provider so receivers
        /// know which block a product came from.
        /// </summary>
        private string currentMarketName = QuoteConstData.PublicBlockNames.MyOption;
        public string CurrentMarketName => currentMarketName;

        public QuoteBoardDetailVM SelectedItem
        {
            get
            {
                if (mQuoteBoard.SelectedItem == null)
                {
                    return null;
                }

                return mQuoteBoard.SelectedItem;
            }
        }

        #region " StockDoubleClickedEvent "
        /// <summary>
        ///     双击股票
        /// </summary>
        public static readonly RoutedEvent StockDoubleClickedEvent = EventManager.RegisterRoutedEvent(nameof(StockDoubleClicked), RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteUnderlyingBoard));

        /// <summary>
        ///     股票双击时发生。
        /// </summary>
        [Description("股票列表双击事件")]
        public event QuaberixQuoteEventHandler StockDoubleClicked
        {
            add => AddHandler(StockDoubleClickedEvent, value);
            remove => RemoveHandler(StockDoubleClickedEvent, value);
        }

        /// <summary>
        ///     触发 <see cref="StockDoubleClicked" /> 路由事件。
        /// </summary>
        /// <param name="args"> <see cref="QuaberixQuoteEventArgs" /> </param>
        protected virtual void OnStockDoubleClicked(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region " StockClickedEvent "
        /// <summary>
        ///     单击股票
        /// </summary>
        public static readonly RoutedEvent StockClickedEvent = EventManager.RegisterRoutedEvent(nameof(StockClicked), RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteUnderlyingBoard));

        /// <summary>
        ///     股票单击时发生。
        /// </summary>
        [Description("股票列表单击事件")]
        public event QuaberixQuoteEventHandler StockClicked
        {
            add => AddHandler(StockClickedEvent, value);
            remove => RemoveHandler(StockClickedEvent, value);
        }

        /// <summary>
        ///     触发 <see cref="StockClicked" /> 路由事件。
        /// </summary>
        /// <param name="args"> <see cref="QuaberixQuoteEventArgs" /> </param>
        protected virtual void OnStockClicked(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }
        #endregion

        #region " QuaberixQuoteMultiStockEvent "
        /// <summary>
        ///     显示多股同列
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteMultiStockEvent = EventManager.RegisterRoutedEvent(nameof(QuaberixQuoteMultiStock), RoutingStrategy.Bubble, typeof(QuaberixQuoteMultiStockEventHandler), typeof(QuaberixQuoteUnderlyingBoard));

        /// <summary>
        ///     报价盘多股同列时发生。
        /// </summary>
        [Description("报价盘多股同列事件")]
        public event QuaberixQuoteMultiStockEventHandler QuaberixQuoteMultiStock
        {
            add => AddHandler(QuaberixQuoteMultiStockEvent, value);
            remove => RemoveHandler(QuaberixQuoteMultiStockEvent, value);
        }

        /// <summary>
        ///     触发 <see cref="QuaberixQuoteMultiStock" /> 路由事件。
        /// </summary>
        /// <param name="args"> <see cref="QuaberixQuoteMultiStockEventArgs" /> </param>
        protected virtual void OnQuaberixQuoteMultiStock(QuaberixQuoteMultiStockEventArgs args)
        {
            RaiseEvent(args);
        }
        #endregion

        /// <summary>
        /// Points the default style key at this type so its theme template is used; that template
        /// must contain children named "quoteBoard" and "QuoteBlockList".
        /// </summary>
        static QuaberixQuoteUnderlyingBoard()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteUnderlyingBoard), new FrameworkPropertyMetadata(typeof(QuaberixQuoteUnderlyingBoard)));
        }


        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            // If either named child is missing, the method returns before attaching handlers and
            // the control stays inert.
            mQuoteBoard = Core.VisualTreeOper.FindFirstVisualChild<QuaberixQuoteBoard>(this, "quoteBoard");
            mQuoteBlockList = Core.VisualTreeOper.FindFirstVisualChild<QuaberixQuoteBlockList>(this, "QuoteBlockList");

            if (mQuoteBoard == null || mQuoteBlockList == null)
                return;

            mQuoteBoard.ComponentInitialized += OnMQuoteBoardInitialized;
            mQuoteBlockList.MenuItemSelected += OnMQuoteBlockListMenuItemSelected;
            mQuoteBoard.QuoteBoardSelected += OnMQuoteBoardSelected;
            mQuoteBoard.QuoteBoardRowClicked += OnMQuoteBoardRowClicked;
            mQuoteBoard.QuoteBoardDoubleClicked += OnMQuoteBoardDoubleClicked;
            mQuoteBoard.QuaberixQuoteMultiStock += OnMQuoteBoardMultiStock;
            mQuoteBoard.RestoreDefaultClicked += OnRestoreDefaultClicked;


            // Fills the list with the UnderlyingPro block; choosing an item there reaches
            // OnMQuoteBlockListMenuItemSelected, which drives loading.
            mQuoteBlockList.InitAllItemsSource(QuoteConstData.PublicBlockNames.UnderlyingPro);

            PreviewKeyDown += OnQuaberixQuoteUnderlyingBoardPreviewKeyDown;
        }

        /// <summary>
        /// Ctrl+M opens the multi-stock view starting from the selected row, or from the first row
        /// when nothing is selected.
        /// </summary>
        private async void OnQuaberixQuoteUnderlyingBoardPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.M)
            {
                if (mQuoteBoard != null)
                {
                    int idx = 0;
                    QuoteCode model=null;
                    // With a selection, its index and code become the start; otherwise idx stays 0
                    // and the first record is fetched.
                    if (mQuoteBoard.SelectedItem != null)
                    {
                        idx = mQuoteBoard.SelectedIndex;
                        model = new QuoteCode(mQuoteBoard.SelectedItem.ProdCode, mQuoteBoard.SelectedItem.MarketCode);
                    }
                    else
                    {
                        // Asks for one record from index 0; an empty board gives no model and the
                        // key press is ignored.
                        var projectNames = await mQuoteBoard.DataProvider.GetData(0, 1);
                        if (projectNames.Count > 0 && projectNames[0] != null)
                        {
                            model = new QuoteCode(projectNames[0].ProdCode, projectNames[0].MarketCode);
                        }
                    }

                    if (model != null)
                    {
                        var provider = UserContext.CurrentQuoteListProvider;
                        // Registers every row, not just the visible ones, so the provider holds
                        // the whole list; with 40 rows and row 5 selected the event carries index
                        // 5 and row 5's code.
                        var data = await mQuoteBoard.DataProvider.GetData(0, mQuoteBoard.DataProvider.TotalRecordCount);
                        provider.Register(data);

                        QuaberixQuoteMultiStockEventArgs args = new QuaberixQuoteMultiStockEventArgs(idx, model, QuaberixQuoteMultiStockEvent);
                        OnQuaberixQuoteMultiStock(args);

                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the current market's products; before any menu selection there is nothing to
        /// restore.
        /// </summary>
        private void OnRestoreDefaultClicked(object sender, RoutedEventArgs e)
        {
            if (defaultMarketMenuItemKey == null)
                return;

            LoadProduct();
        }

        private void OnMQuoteBoardInitialized(object sender, RoutedEventArgs e)
        {
            try
            {
                // Queued at Background priority so column creation runs after higher-priority
                // dispatcher work. The operation is not awaited, so the catch covers only queuing,
                // not errors inside UpdateUI.
                var dispatched = Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(UpdateUI));
            }
            catch
            {
                QuoteLogger.Logger.LogError("StockBoard", "GetMenuItems error");
            }
        }

        private void UpdateUI()
        {
            // Builds columns from the HK option layout whatever market is selected; LoadProduct
            // replaces them when its category check triggers.
            var underlyingCode = MarketCodeConst.HKOption;
            defaultMarketBoardLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(underlyingCode);
            mQuoteBoard.CreateDataGridColumns(defaultMarketBoardLayout);
        }

        private void OnMQuoteBoardRowClicked(object sender, QuaberixQuoteEventArgs e)
        {
            if (e == null || e.Product == null)
            {
                return;
            }

            // Copies only the product and market codes into a new QuoteCode so the outer event
            // carries this control's routed event.
            QuaberixQuoteEventArgs newEvent = new QuaberixQuoteEventArgs(new QuoteCode { ProdCode = e.Product.ProdCode, MarketCode = e.Product.MarketCode }, StockClickedEvent);
            OnStockClicked(newEvent);
        }

        private void OnMQuoteBoardSelected(object sender, QuaberixQuoteEventArgs e)
        {
            if (e == null || e.Product == null)
            {
                return;
            }

            // A selection change is raised as StockClicked too, so listeners get one event type
            // for both clicks and selection changes.
            QuaberixQuoteEventArgs newEvent = new QuaberixQuoteEventArgs(new QuoteCode { ProdCode = e.Product.ProdCode, MarketCode = e.Product.MarketCode }, StockClickedEvent);
            OnStockClicked(newEvent);
        }

        private void OnMQuoteBoardDoubleClicked(object sender, QuaberixQuoteEventArgs e)
        {
            if (e == null || e.Product == null)
            {
                return;
            }

            // Stored before raising so handlers reading the provider see the block the
            // double-click came from.
            UserContext.CurrentQuoteListProvider.CurrentMarketBlockName = currentMarketName;

            QuaberixQuoteEventArgs newEvent = new QuaberixQuoteEventArgs(new QuoteCode { ProdCode = e.Product.ProdCode, MarketCode = e.Product.MarketCode }, StockDoubleClickedEvent);
            OnStockDoubleClicked(newEvent);
        }

        private void OnMQuoteBoardMultiStock(object sender, QuaberixQuoteMultiStockEventArgs e)
        {
            // New args are built because routed event args are tied to their RoutedEvent; index
            // and code are passed through unchanged.
            QuaberixQuoteMultiStockEventArgs newEvent = new QuaberixQuoteMultiStockEventArgs(e.StartIndex, e.SelectQuoteCode, QuaberixQuoteMultiStockEvent);
            OnQuaberixQuoteMultiStock(newEvent);
        }

        private void OnMQuoteBlockListMenuItemSelected(object sender, MenuItemSelectedEventArgs e)
        {
            // Name and key are stored before LoadProduct, which reads defaultMarketMenuItemKey.
            currentMarketName = e.MenuKey.MenuItemName;
            defaultMarketMenuItemKey = e.MenuKey;
            mQuoteBoard.MarketName = currentMarketName;
            LoadProduct();

            // 更新Behaviour
            var behavior = Core.BehaviorProperties.GetBehaviorInfo(this);
            if (behavior != null)
            {
                behavior.MoudleName = currentMarketName;
            }
        }

        /// <summary>
        /// Rebuilds columns if the market category changed, then loads snapshots for every
        /// comma-separated market code in the chosen key and selects the first row. The
        /// cancellation token is checked after each await that can be overtaken by a newer call.
        /// </summary>
        public async void LoadProduct()
        {
            if (defaultMarketMenuItemKey == null)
                return;

            // The category is looked up from the menu item's market code with an empty first
            // argument.
            MarketCategoryType curmarketType = await ComponentFieldsConfigOper.Instance.GetMarketCategory(string.Empty, defaultMarketMenuItemKey.MenuItemMarketCode);
            if (defaultMarketCategoryType != curmarketType)
            {
                defaultMarketCategoryType = curmarketType;
                await Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    QuaberixQuoteBoardLayout boardLayout;
                    // Contains tests the whole comma-joined code string, so a key containing any
                    // of the three option markets gets the HK option layout and every other key
                    // gets the HK stock layout.
                    if (defaultMarketMenuItemKey.MenuItemMarketCode.Contains(MarketCodeConst.HKOption) || defaultMarketMenuItemKey.MenuItemMarketCode.Contains(MarketCodeConst.USOption) || defaultMarketMenuItemKey.MenuItemMarketCode.Contains(MarketCodeConst.EUOption))
                        boardLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(MarketCodeConst.HKOption);
                    else
                        boardLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(MarketCodeConst.HKStock);

                    // The sort is reset first because the previously sorted column disappears when
                    // the columns are rebuilt.
                    mQuoteBoard.ResetSortedColumn();
                    mQuoteBoard.CreateDataGridColumns(boardLayout);
                }));
            }

            // Cancels the previous load before a new source is created, so only the latest call
            // passes its token checks.
            _cts?.Cancel();  // 中断之前的并行加载
            _cts?.Dispose();
            _cts = new CancellationTokenSource();
            var token = _cts.Token;

            // A key such as "HKOption,USOption" becomes two codes passed together to the adapter.
            var underlyingMarketCodes = defaultMarketMenuItemKey.MenuItemMarketCode.Split(',').ToList<string>();
            if (underlyingMarketCodes.Count == 0)
            {
                return;
            }

            List<QuoteSnapshot> data = new List<QuoteSnapshot>();
            try
            {
                // Task.Run keeps the adapter call off the UI thread; the query passes each
                // snapshot through unchanged.
                data = await Task.Run(() => (
                        from model in QuaberixContext.QuoteAdapter.GetUnderlyingList(underlyingMarketCodes)
                        select model
                    ).ToList());
            }
            catch (Exception ex)
            {
                // On failure the list is empty, so the board is still cleared and the sort reset
                // instead of keeping old rows.
                data = new List<QuoteSnapshot>();
                QuoteLogger.Logger.LogException(ex, "QuoteUnderlyingBoard.LoadProduct 计算期权报价错误", HSLogLevel.Fatal);
            }

            // If another LoadProduct started during the fetch, this call stops so its older data
            // cannot overwrite the newer list.
            if (token.IsCancellationRequested)
                return;

            // 避免应用启动或右上角切换市场时出现异常，如资金账号无权限前端查不到报价，而组件还是会执行ColumnHeader排序
            // 权限问题导致的查询不到报价，会出现异常(Count = 0)，导致窗口挂死不响应，因此排序器重置放到这里，依次类推前端直接删除某只期权也会出现Count=0的问题
            // 需要先重置排序器再重新加载产品列表，否则排序器无法识别本次列表重组
            if (data.Count == 0 && mQuoteBoard.SortedColumn != null)
            {
                mQuoteBoard.SortedColumn.SortDirection = null;
                mQuoteBoard.SortedColumn = null;
            }

            await mQuoteBoard.LoadProducts(data);
            if (token.IsCancellationRequested)
                return;

            // Setting -1 and then 0 forces a real selection change even when row 0 was already
            // selected, so selection handlers run for the first row of the new list.
            mQuoteBoard.SelectionMode = DataGridSelectionMode.Single;
            mQuoteBoard.SelectedIndex = -1;
            mQuoteBoard.SelectedIndex = 0;

        }

        #region IDisposable Support

        /// <summary>
        /// Detaches the handlers attached during initialization and disposes both children; nulls
        /// are skipped when initialization never found them.
        /// </summary>
        public void Dispose()
        {
            if (mQuoteBlockList != null)
            {
                mQuoteBlockList.MenuItemSelected -= OnMQuoteBlockListMenuItemSelected;
                mQuoteBlockList.Dispose();
            }

            if (mQuoteBoard != null)
            {
                mQuoteBoard.RestoreDefaultClicked -= OnRestoreDefaultClicked;
                mQuoteBoard.ComponentInitialized -= OnMQuoteBoardInitialized;
                mQuoteBoard.QuoteBoardSelected -= OnMQuoteBoardSelected;
                mQuoteBoard.QuoteBoardRowClicked -= OnMQuoteBoardRowClicked;
                mQuoteBoard.QuoteBoardDoubleClicked -= OnMQuoteBoardDoubleClicked;
                mQuoteBoard.QuaberixQuoteMultiStock -= OnMQuoteBoardMultiStock;
                mQuoteBoard.Dispose();
            }

            PreviewKeyDown -= OnQuaberixQuoteUnderlyingBoardPreviewKeyDown;
        }
        #endregion
    }
}
