/*
 * Pairs a block menu with a quote board that lists fund products, and re-raises board clicks as
 * this control's own routed events. After the template content initializes, it finds both named
 * children and builds the board's columns, either at once or when the board reports it is ready.
 * It then wires the event handlers and fills the menu. Choosing a menu item stores that item's
 * name and code string, loads products on a worker thread sorted descending by Percent, and hands
 * them to the board. Row selection, row click and double click each raise a new bubbling event
 * that carries only the product and market codes.
 */
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteOpenendFundBoard : ComponentBase, IDisposable
    {
        private QuaberixQuoteBoard m_quoteBoard;
        private QuaberixQuoteBlockList m_quoteBlock;

        /// <summary>
        /// Comma-separated code list that GetProducts splits into product codes; it keeps this
        /// initial value until a menu item replaces it, and an empty value makes LoadBlockProducts
        /// do nothing.
        /// </summary>
        private string m_blockMarketCode = "1221";

        /// <summary>
        /// 当前选中菜单的名称
        /// </summary>
        private string m_blockName = "基金";

        /// <summary>
        /// The event name comes from a localization lookup. Bubbling routing lets any ancestor
        /// element handle a double click without a direct reference to this control.
        /// </summary>
        public static readonly RoutedEvent StockDoubleClickedEvent = EventManager.RegisterRoutedEvent(Localization.GetString(QuoteStringResources.StockDoubleClickedEvent),
         RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteOpenendFundBoard));

        /// <doc>股票列表双击事件</doc>
        /// <desc>股票列表双击事件</desc>
        [Description("股票列表双击事件")]
        public event QuaberixQuoteEventHandler StockDoubleClicked
        {
            add { AddHandler(StockDoubleClickedEvent, value); }
            remove { RemoveHandler(StockDoubleClickedEvent, value); }
        }
        protected virtual void OnStockDoubleClicked(QuaberixQuoteEventArgs args)
        {
            RaiseEvent(args);
        }

        public static readonly RoutedEvent StockClickedEvent = EventManager.RegisterRoutedEvent(Localization.GetString(QuoteStringResources.StockClickedEvent),
        RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteOpenendFundBoard));

        /// <doc>股票列表单击事件</doc>
        /// <desc>股票列表单击事件</desc>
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

        static QuaberixQuoteOpenendFundBoard()
        {
            //This OverrideMetadata call tells the system that this element wants to provide
            //a style that is different than its base class.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteOpenendFundBoard), new FrameworkPropertyMetadata(typeof(QuaberixQuoteOpenendFundBoard)));
        }

        public QuaberixQuoteOpenendFundBoard()
        {
            DesignerProperties.GetIsInDesignMode(this);
        }

        /// <summary>
        /// 当组件初始化后需要做的事
        /// </summary>
        /// <param name="e"></param>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            // Both lookups go by element name in the visual tree and give null when the template
            // has no matching child.
            m_quoteBoard = this.FindFirstVisualChild<QuaberixQuoteBoard>("FundBoard");
            m_quoteBlock = this.FindFirstVisualChild<QuaberixQuoteBlockList>("FundBlock");

            if (m_quoteBoard == null)
                return;

            // If the board has already initialized, its event will not fire again, so the columns
            // are built directly with null arguments; otherwise the build waits for the event.
            if (m_quoteBoard.IsComponentContentInitialized)
                board_ComponentContentInitialized_1(null, null);
            else
                m_quoteBoard.ComponentInitialized += board_ComponentContentInitialized_1;

            m_quoteBlock.MenuItemSelected += m_quoteBlock_MenuItemSelected;
            m_quoteBoard.QuoteBoardSelected += m_quoteBoard_QuoteBoardSelected;
            m_quoteBoard.QuoteBoardRowClicked += m_quoteBoard_QuoteBoardRowClicked;
            m_quoteBoard.QuoteBoardDoubleClicked += m_quoteBoard_QuoteBoardDoubleClicked;

            // Runs last, after every handler above is attached.
            m_quoteBlock.InitAllItemsSource("4");
        }

        private void m_quoteBoard_QuoteBoardRowClicked(object sender, QuaberixQuoteEventArgs args)
        {
            if (args == null || args.Product == null)
                return;

            // Copies only ProdCode and MarketCode into a fresh QuoteCode and tags it with
            // StockClickedEvent, so RaiseEvent routes it as this control's event rather than the
            // board's.
            var wargs = new QuaberixQuoteEventArgs(new QuoteCode()
            {
                ProdCode = args.Product.ProdCode,
                MarketCode = args.Product.MarketCode
            }, StockClickedEvent);

            OnStockClicked(wargs);
        }

        private void board_ComponentContentInitialized_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the generic index layout. Any failure here is logged and swallowed, which
                // leaves the board without the new columns instead of breaking initialization.
                var layout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(MarketCategoryType.MarketGenericIndex);
                m_quoteBoard.CreateDataGridColumns(layout);
            }
            catch
            {
                QuoteLogger.Logger.LogError("QuoteLogger", "OnComponentContentInitialized error.");
            }
        }

        /// <summary>
        /// Called fire-and-forget from the menu handler; it returns early when there is no board or
        /// no code string.
        /// </summary>
        private async void LoadBlockProducts()
        {
            if (m_quoteBoard == null)
                return;

            if (string.IsNullOrEmpty(m_blockMarketCode))
                return;

            // GetProducts runs on the thread pool; the await resumes on the captured UI context,
            // so the board is updated on the thread that owns it.
            var products = await Task.Run(GetProducts);
            m_quoteBoard.LoadProducts(products.ToList());
            m_quoteBoard.SelectionMode = DataGridSelectionMode.Single;
        }

        private void m_quoteBlock_MenuItemSelected(object sender, MenuItemSelectedEventArgs e)
        {
            // The name is stored here so that a later double click can publish it.
            m_blockName = e.MenuKey.MenuItemName;
            m_blockMarketCode = e.MenuKey.MenuItemMarketCode;
            m_quoteBoard.MarketName = m_blockName;

            LoadBlockProducts();
        }

        private void m_quoteBoard_QuoteBoardDoubleClicked(object sender, QuaberixQuoteEventArgs args)
        {

            // Publishes the current block name on the shared list provider before the event is
            // raised, so handlers of the double click can read it.
            UserContext.CurrentQuoteListProvider.CurrentMarketBlockName = m_blockName;

            var wargs = new QuaberixQuoteEventArgs(new QuoteCode()
            {
                ProdCode = args.Product.ProdCode,
                MarketCode = args.Product.MarketCode
            }, StockDoubleClickedEvent);

            OnStockDoubleClicked(wargs);
        }

        private void m_quoteBoard_QuoteBoardSelected(object sender, QuaberixQuoteEventArgs args)
        {
            if (args == null || args.Product == null) return;
            var wargs = new QuaberixQuoteEventArgs(new QuoteCode()
            {
                ProdCode = args.Product.ProdCode,
                MarketCode = args.Product.MarketCode
            }, StockClickedEvent);

            OnStockClicked(wargs);
        }

        /// <summary>
        /// Handlers are detached only when the board was found during initialization; the board is
        /// then disposed.
        /// </summary>
        public void Dispose()
        {
            if (m_quoteBoard != null)
            {
                m_quoteBoard.QuoteBoardDoubleClicked -= m_quoteBoard_QuoteBoardDoubleClicked;
                m_quoteBlock.MenuItemSelected -= m_quoteBlock_MenuItemSelected;
                m_quoteBoard.QuoteBoardDoubleClicked -= m_quoteBoard_QuoteBoardDoubleClicked;
                m_quoteBoard.QuoteBoardSelected -= m_quoteBoard_QuoteBoardSelected;
                m_quoteBoard.Dispose();
            }
        }

        private IList<QuoteSnapshot> GetProducts()
        {
            // For example, "A,B" gives two QuoteCodes with an empty market code and the product
            // codes "A" and "B".
            var prodCodes = m_blockMarketCode.Split(new char[] { ',' });
            var quoteCodes = new List<QuoteCode>();
            foreach (var prodCode in prodCodes)
            {
                quoteCodes.Add(new QuoteCode(string.Empty, prodCode));
            }

            // 加载quotecode的详细信息
            try
            {
                // The adapter resolves the bare codes to full records; the cast to QuoteCode sits
                // inside the try, so a result of another type ends in the catch.
                var result = QuaberixContext.QuoteAdapter.GetProductList(quoteCodes);
                //排序,按涨幅排序
                var quoteCodeList = new List<QuoteCode>(result.Cast<QuoteCode>());
                IList<string> marketIndex = new List<string>();
                marketIndex.Add("1");
                marketIndex.Add("2");
                // Sorts descending on the Percent field, reading prices from HSL.
                return QuaberixContext.QuoteAdapter.GetSortGroup(quoteCodeList, null, "Percent", marketIndex, 0, 999, SortType.DESC, null, ParseToProductMode.ParseWithPriceFromHSL);
            }
            catch (Exception e)
            {
                // Any failure is logged and an empty list is returned, so the board is loaded with
                // no rows and no exception escapes the async void caller.
                QuoteLogger.Logger.LogException(e, "QUABERIX.Component.Quote.QuaberixQuoteOpenendFundBoard");
                return new List<QuoteSnapshot>();
            }
        }
    }
}
