/*
 * Switches the quote board to a market menu item and fills its grid with that item's products.
 * SetMarketMenuItem clears the board on an empty item, or fetches snapshots by the item's menu
 * type, picks a market category and board layout, then loads the products. A cancellation token
 * source shared across calls lets a newer selection discard results from an older one still
 * awaiting. InitRowQuoteMultiStock hands every record of the data provider to the user context's
 * quote list provider and raises the multi-stock event. SortAndSelectFirst sorts on a named column
 * and then selects the first row.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Controls;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;
using Microsoft.Win32;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteBoard : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        public async Task SetMarketMenuItem(MarketMenuItemKey value)
        {
            // Selecting the same item again does nothing, so no reload happens.
            if (MarketMenuItem == value) return;
            SelectedIndex = -1;
            // Taken before any await: true when DefaultSelectProdcut is set. At the end, the first
            // row is auto-selected only when this is false.
            var isDefaultSelectProdcutNull = DefaultSelectProdcut != null;
            // && binds tighter than ||, so a ComponentData item with an empty market code is not
            // cleared here; its products come from block ids instead. Products are loaded from an
            // empty list without awaiting.
            if (value == null || string.IsNullOrEmpty(value.MenuItemMarketCode) && value.Type != MenuType.ComponentData)
            {
                _cts?.Cancel();
                MarketMenuItem = null;
                MarketNameOnlyMouse = null;
                MarketCodes = new List<QuoteCode>();
                LoadProducts(new List<QuoteSnapshot>());
                return;
            }
            // Returns before storing the item, so MarketMenuItem keeps its old value until the
            // content is initialized.
            if (!IsComponentContentInitialized) return;

            // Cancels any earlier call still awaiting and gives this call its own token. The token
            // is checked only once, after every fetch, so a newer call stops this one from
            // applying layout and products.
            _cts?.Cancel();
            _cts?.Dispose();
            _cts = new CancellationTokenSource();
            var token = _cts.Token;

            MarketMenuItem = value;
            MarketName = value.MenuItemName;
            MarketNameOnlyMouse = null;
            List<QuoteSnapshot> quoteSnapshots = null;
            MarketCategory = MarketCategoryType.Default;
            // Row replacement and the configured selection mode are reset here; only the
            // Individual case turns them back on.
            CanReplaceRow = false;
            QuoteGrid.SelectionMode = SelectionMode;
            string customCategory = CustomCategory;
            switch (value.Type)
            {
                case MenuType.Individual:
                    try
                    {
                        // Runs on a worker thread with an empty first argument. A failure yields
                        // an empty list and is not logged, unlike the other cases.
                        quoteSnapshots = await Task.Run(() => GetProductListByMarketCode(string.Empty, value.MenuItemMarketCode));
                    }
                    catch
                    {
                        quoteSnapshots = new List<QuoteSnapshot>();
                    }
                    MarketCategory = (MarketCategoryType)"Individual";
                    if(string.IsNullOrEmpty(customCategory))
                    {
                        // With no custom category, the market code itself is used to look up the
                        // layout.
                        customCategory = value.MenuItemMarketCode;
                    }
                    MarketCodes = new List<QuoteCode>();
                    CanReplaceRow = true;
                    QuoteGrid.SelectionMode = DataGridSelectionMode.Extended;
                    break;
                case MenuType.Block:
                    // Each comma-separated market code is paired with the one block code. For
                    // example, "A,B" with block code X gives (X, A) and (X, B).
                    string[] marketCodes = value.MenuItemMarketCode.Split(',');
                    var blockKeyList = new List<QuoteCode>();
                    foreach (string code in marketCodes)
                    {
                        blockKeyList.Add(new QuoteCode(value.MenuItemBlockCode, code));
                    }

                    try
                    {
                        // Assigned before the awaits, so MarketCodes keeps the block keys even
                        // when the fetch throws.
                        MarketCodes = blockKeyList;
                        MarketCategory =
                            await ComponentFieldsConfigOper.Instance.GetMarketCategory(string.Empty, value.MenuItemMarketCode);
                        quoteSnapshots = await Task.Run(() => GetProductListByMarketCode(blockKeyList));
                    }
                    catch (Exception ex)
                    {
                        quoteSnapshots = new List<QuoteSnapshot>();
                        QuoteLogger.Logger.LogException(ex, LocalResources.ErrorGetProductList, default(HSUCF.Log.HSLogLevel));
                    }
                    break;
                case MenuType.Underlying:
                    // A market code of only whitespace gets past the first check and returns here,
                    // after MarketMenuItem and MarketName are already updated but before any
                    // products load.
                    if (string.IsNullOrWhiteSpace(value.MenuItemMarketCode)) return;
                    var underlyingMarketCodes = value.MenuItemMarketCode.Split(',').ToList();
                    try
                    {
                        MarketCodes = new List<QuoteCode>();

                        MarketCategory =
                            await ComponentFieldsConfigOper.Instance.GetMarketCategory(string.Empty, value.MenuItemMarketCode);
                        quoteSnapshots = await Task.Run(() => GetProductListFromUnderlyingMarket(underlyingMarketCodes));
                    }
                    catch (Exception ex)
                    {
                        quoteSnapshots = new List<QuoteSnapshot>();
                        QuoteLogger.Logger.LogException(ex, LocalResources.ErrorGetProductList, default(HSUCF.Log.HSLogLevel));
                    }
                    break;
                case MenuType.ComponentData:
                    if (string.IsNullOrWhiteSpace(value.MenuItemBlockId)) return;
                    try
                    {
                        // When the item has child nodes, snapshots are built straight from them
                        // with no fetch. Each node's block code becomes the ProdCode.
                        if (value.MenuItemNode?.Count > 0)
                        {
                            quoteSnapshots = value.MenuItemNode.Select(item => new QuoteSnapshot() { MarketCode = item.MenuItemMarketCode, ProdCode = item.MenuItemBlockCode }).ToList();
                        }
                        else
                        {
                            IEnumerable<QuoteSnapshot> temp = Enumerable.Empty<QuoteSnapshot>();
                            foreach (var blockId in value.MenuItemBlockId.Split(','))
                            {
                                // Block ids are fetched one after another, and each waits for the
                                // previous one.
                                temp = temp.Concat(await Task.Run(() => GetProductListByBlockId(blockId)));
                            }
                            // Distinct removes snapshots that more than one block id returned.
                            quoteSnapshots = temp.Distinct().ToList();
                        }

                        if (quoteSnapshots?.Count > 0)
                        {
                            var firstItem = quoteSnapshots.First();
                            // The category comes from the first snapshot only.
                            MarketCategory = await ComponentFieldsConfigOper.Instance.GetMarketCategory(firstItem.ProdCode, firstItem.MarketCode);
                        }
                    }
                    catch(Exception ex)
                    {
                        quoteSnapshots = new List<QuoteSnapshot>();
                        QuoteLogger.Logger.LogException(ex, LocalResources.ErrorGetProductList, default(HSUCF.Log.HSLogLevel));
                    }
                    break;
            }
            if (token.IsCancellationRequested) return;

            // Load QuoteBoard Layout
            if (!String.IsNullOrEmpty(customCategory))
            {
                // A custom category takes precedence over the category found above.
                QuoteBoardLayout = (MarketCategoryType)customCategory;
            }
            else
            {
                QuoteBoardLayout = MarketCategory;
            }
            // The layout lookup runs when there are products, or when there is no layout key at
            // all.
            if (QuoteBoardLayout == null || quoteSnapshots.Count > 0)
            {
                // Get custom QuoteBoardLayout
                var quoteBoardLayout = ComponentFieldsConfigOper.Instance.GetCustomQuoteBoardLayout(QuoteBoardLayout);
                // Lookup order: the custom layout for QuoteBoardLayout, then the configured layout
                // for it, then the configured layout for MarketCategory.
                if (quoteBoardLayout == null)
                {
                    // Get QuoteBoardLayout Config
                    quoteBoardLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(QuoteBoardLayout);
                    if (quoteBoardLayout == null)
                    {
                        // Get Default QuoteBoardLayout Config
                        quoteBoardLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout(MarketCategory);
                    }
                }

                //Load QuoteBoard Layout to Table
                if ((QuoteBoardXSDFile as QuaberixQuoteBoardLayout) != quoteBoardLayout)
                {
                    // The table schema is reloaded only when the resolved layout differs from the
                    // current one, which avoids rebuilding columns for the same layout.
                    QuoteBoardXSDFile = quoteBoardLayout; // Save Value
                    IsLoadXmlSchemaToQuoteTable = QuaberixQuoteBoardHelper.LoadQuoteBoardLayout(this, QuoteBoardXSDFile);
                }
            }

            // Awaited so that the first-row selection below runs against the loaded rows.
            await LoadProducts(quoteSnapshots);
            if (IsDefaultSelectFirstRow)
            {
                if (!isDefaultSelectProdcutNull)
                {
                    SelectFirstRow();
                }
            }
        }

        private async Task InitRowQuoteMultiStock()
        {
            //Create Row Provider
            UserContext.CurrentQuoteListProvider.Register(await DataProvider.GetData(0,DataProvider.TotalRecordCount));
            UserContext.CurrentQuoteListProvider.SetCurrentIndex(CurrentRecordIndex);
            // The event carries both the grid's selected index and the record index just set on
            // the provider.
            QuaberixQuoteMultiStockEventArgs e = new QuaberixQuoteMultiStockEventArgs(SelectedIndex, CurrentRecordIndex, QuaberixQuoteBoard.QuaberixQuoteMultiStockEvent);
            OnQuaberixQuoteMultiStock(e);
        }

        #region private function
        public async void SortAndSelectFirst(string fieldName)
        {
            // Matches on SortMemberPath. If QuoteGrid is null or no column matches, no sort
            // happens.
            DataGridColumn column = QuoteGrid?.Columns.FirstOrDefault(o => o.SortMemberPath == fieldName);
            if (column != null)
            {
                await DataGridColumn_Click(column, true, true, false);
            }
            // Runs even when no column was found, so the first row is selected either way.
            SelectFirstRow();
        }
        #endregion
    }
}
