/*
 * Re-sorts the quote board when a column is sorted or a timer fires, or restores the default
 * unsorted list when the already-sorted column comes back with no direction. The sorted list is
 * computed on the thread pool by one of several routes: a block-scoped sort, a sort of every
 * record the current provider holds (by quote or fund data), a server-side paged sort, or a
 * whole-block or market sort. A shared cancellation source means that when a newer sort starts, an
 * older sort whose awaited call finishes later drops its result. Results go to ShowSortedProducts,
 * which swaps in a fixed data provider, or holds the list as pending until the component content
 * is initialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Config;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Component.Quote.Common;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteBoard : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// isReverseSortDirection inverts the chosen direction, isTimerSort stops the view from
        /// jumping to the top afterwards, and isTotalRecordCountChanged is passed only to the
        /// server-side sort.
        /// </summary>
        private async Task UpdateQuoteBoardWithSorting(DataGridColumn column, bool isReverseSortDirection, bool isTimerSort, bool isTotalRecordCountChanged)
        {
            SortType sortType = SortType.DESC;
            QuoteGrid.SortedColumn = column;
            // When no column was sorted before, the first sort is ascending unless it is reversed.
            if (SortedColumn == null)
            {
                sortType = isReverseSortDirection ? SortType.DESC : SortType.ASC;
            }
            else
            {
                // When the same column returns with a null SortDirection, the default order is
                // restored instead of sorting. This happens only for Root, CustomBlock, Block or
                // ComponentData menus, or when SupportRestoreDefault is set.
                if (SortedColumn == column && !column.SortDirection.HasValue
                    && (MarketMenuItemKey != null
                        && (MarketMenuItemKey.Type == MenuType.Root
                            || MarketMenuItemKey.Type == MenuType.CustomBlock
                            || MarketMenuItemKey.Type == MenuType.Block
                            || MarketMenuItemKey.Type == MenuType.ComponentData)
                        || SupportRestoreDefault))
                {
                    SortedColumn = null;
                    List<QuoteSnapshot> products = null;
                    try
                    {
                        // A null key can only get here through SupportRestoreDefault, so restoring
                        // is left to the RestoreDefaultClicked handlers.
                        if (MarketMenuItemKey == null)
                        {
                            OnRestoreDefaultClicked(new RoutedEventArgs(RestoreDefaultClickedEvent));
                            sortTimer?.Stop();
                            return;
                        }
                        if (MarketMenuItemKey.Type == MenuType.Root)
                        {
                            // For Root, the products carry only product and market codes parsed
                            // from the menu's market code string.
                            products = ParseMarketCodes(MarketMenuItemKey.MenuItemMarketCode)
                                .Select(code => new QuoteSnapshot { ProdCode = code.ProdCode, MarketCode = code.MarketCode })
                                .ToList();
                        }
                        else if (MarketMenuItemKey.Type == MenuType.Block)
                        {
                            // Builds one key per comma-separated market code, all sharing the
                            // block code. For example, "A,B" with block code X yields (X,A) and
                            // (X,B).
                            string[] list = MarketMenuItemKey.MenuItemMarketCode.Split(',');
                            var blockKeyList = new List<QuoteCode>();
                            foreach (string item in list)
                            {
                                blockKeyList.Add(new QuoteCode(MarketMenuItemKey.MenuItemBlockCode, item, string.Empty));
                            }
                            products = await Task.Run(() => GetBlockProducts(blockKeyList));
                        }
                        else if (MarketMenuItemKey.Type == MenuType.ComponentData)
                        {
                            // Each comma-separated block id is fetched in turn, and the results
                            // are concatenated in id order.
                            string[] blockIds = MarketMenuItemKey.MenuItemBlockId.Split(',');
                            var snapshotList = new List<QuoteSnapshot>();
                            foreach (string blockId in blockIds)
                            {
                                snapshotList.AddRange(await Task.Run(() => GetComponentDataProducts(blockId)));
                            }
                            products = snapshotList;
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure loads an empty list. For CustomBlock no branch matches, so
                        // products stays null when it is passed on.
                        products = new List<QuoteSnapshot>();
                    }
                    await LoadProducts(products);
                    sortTimer?.Stop();
                    return;
                }

                // Follows the column's current direction: Descending keeps DESC, and anything
                // else, including a null direction, gives ASC. isReverseSortDirection inverts
                // either result.
                if (column.SortDirection == ListSortDirection.Descending)
                {
                    sortType = isReverseSortDirection ? SortType.ASC : SortType.DESC;
                }
                else
                {
                    sortType = isReverseSortDirection ? SortType.DESC : SortType.ASC;
                }
            }

            // With no sort member the method returns before the column's direction is changed or
            // any earlier sort is cancelled.
            string sortMember = column.SortMemberPath;
            if (string.IsNullOrWhiteSpace(sortMember))
                return;
            // These fields are requested alongside the sort member by the quote, block and market
            // sorts, and by the server sort.
            var fieldKeys = new List<string>();
            fieldKeys.Add(QuoteFieldKeys.IncPresentPrice);
            fieldKeys.Add(QuoteFieldKeys.Status);
            fieldKeys.Add(QuoteFieldKeys.UsEtfOrderDvolu);
            int sortCount = ViewManager.TotalCount;
            column.SortDirection = (sortType == SortType.ASC) ? ListSortDirection.Ascending : ListSortDirection.Descending;
            SortedColumn = column;
            // A block-scoped sort applies only when a menu key exists and exactly one market code
            // with a product code is selected.
            bool isSortInBlock = MarketMenuItemKey != null && MarketCodes.Count == 1 && !string.IsNullOrEmpty(MarketCodes[0].ProdCode);
            // The old token is cancelled before it is replaced, so checks after each await reject
            // the results of superseded sorts.
            sortCancellationSource?.Cancel();
            sortCancellationSource?.Dispose();
            sortCancellationSource = new CancellationTokenSource();
            CancellationToken token = sortCancellationSource.Token;

            if (isSortInBlock)
            {
                try
                {
                    string[] list = MarketMenuItemKey.MenuItemMarketCode.Split(',');
                    var blockKeyList = new List<QuoteCode>();
                    foreach (string item in list)
                    {
                        blockKeyList.Add(new QuoteCode(MarketMenuItemKey.MenuItemBlockCode, item, string.Empty));
                    }
                    IList<QuoteSnapshot> sortedList = await Task.Run(() => SortBlockProducts(blockKeyList, sortType, sortMember, fieldKeys, sortCount));
                    if (token.IsCancellationRequested)
                        return;
                    ShowSortedProducts(sortedList.ToList(), isTimerSort);
                }
                catch
                {
                }
                return;
            }

            // With no market codes and no block sorting, the sort runs over every record the
            // current provider holds, read from index 0 up to TotalRecordCount.
            if (MarketCodes.Count == 0 && (MarketMenuItemKey == null || !MarketMenuItemKey.CanBlockSort))
            {
                var keys = new List<QuoteCode>();
                List<QuoteSnapshot> allProducts = await DataProvider.GetData(0, DataProvider.TotalRecordCount);
                foreach (QuoteSnapshot item in allProducts)
                {
                    keys.Add(new QuoteCode(item.ProdCode, item.MarketCode, string.Empty));
                }
                if (keys.Count == 0)
                {
                    await ShowSortedProducts(new List<QuoteSnapshot>(), isTimerSort);
                }
                else
                {
                    // The field config decides the data source for the sort member. A field that
                    // is missing from the config, or has no source, falls back to quote data.
                    DataSourceEnum source = ComponentFieldsConfigOper.Instance.QuoteBoardFields.FirstOrDefault(field => field.ID == sortMember)?.Source ?? DataSourceEnum.Quote;
                    IList<QuoteSnapshot> resultList = null;
                    try
                    {
                        if (source == DataSourceEnum.GilData)
                        {
                            IList<IFundBasicData> fundList = await Task.Run(() => SortFundBasicData(keys, sortType, sortMember, sortCount));
                            // Fund results are mapped back to snapshots that carry only codes and
                            // name.
                            resultList = fundList.Select(fi => new QuoteSnapshot { ProdCode = fi.ProdCode, MarketCode = fi.MarketCode, Name = fi.Name }).ToList();
                        }
                        else
                        {
                            resultList = await Task.Run(() => SortQuoteProducts(keys, sortType, sortMember, fieldKeys, sortCount));
                        }
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "Failed to select resultList for " + nameof(UpdateQuoteBoardWithSorting) + nameof(isSortInBlock), HSLogLevel.Error);
                        return;
                    }
                    if (token.IsCancellationRequested)
                        return;
                    // Loaded items that the sort did not return are appended at the end, matched
                    // by QuoteSnapshot's default equality. For example, with 10 loaded and 8
                    // returned, 2 are appended in their loaded order.
                    if (allProducts.Count != resultList.Count)
                    {
                        foreach (QuoteSnapshot item in allProducts.Except(resultList).ToList())
                        {
                            resultList.Add(new QuoteSnapshot() { ProdCode = item.ProdCode, MarketCode = item.MarketCode, Name = item.Name });
                        }
                    }
                    await ShowSortedProducts(resultList.ToList(), isTimerSort);
                }
            }
            else if (EnableSortByPage)
            {
                // Paged sorting is handed to the server with a copy of the field list.
                await SortOnServer(sortType, sortMember, isTotalRecordCountChanged, isTimerSort, fieldKeys.ToList());
            }
            else
            {
                IList<QuoteSnapshot> resultList = null;
                try
                {
                    // When the menu allows block sorting, the whole block is sorted by its block
                    // and market code strings. Otherwise all selected markets are sorted together.
                    if (MarketMenuItemKey?.CanBlockSort ?? false)
                    {
                        string blockCode = MarketMenuItemKey.MenuItemBlockCode;
                        string marketCode = MarketMenuItemKey.MenuItemMarketCode;
                        resultList = await Task.Run(() => SortBlockProducts(blockCode, marketCode, sortType, sortMember, fieldKeys, sortCount));
                    }
                    else
                    {
                        List<string> hqCodes = MarketCodes.Select(code => code.MarketCode).ToList();
                        resultList = await Task.Run(() => SortMarketProducts(hqCodes, sortType, sortMember, fieldKeys, sortCount));
                    }
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "Failed to select resultList for " + nameof(UpdateQuoteBoardWithSorting) + nameof(isSortInBlock), HSLogLevel.Error);
                    return;
                }
                if (token.IsCancellationRequested)
                    return;
                await ShowSortedProducts(resultList.ToList(), isTimerSort);
            }

            // Only the provider-list, server and block/market routes reach this point. The
            // block-scoped route, a missing sort member and caught failures return before it.
            if (AutoServerSorting)
            {
                RestartAutoServerSorting();
            }
        }

        /// <summary>
        /// Shows a sorted list, or stores it until the content exists. A null list is ignored.
        /// </summary>
        private async Task ShowSortedProducts(List<QuoteSnapshot> products, bool isTimerSort)
        {
            if (products == null)
                return;
            // Before initialization the list is copied into pendingProducts, and each call
            // replaces whatever was pending.
            if (!IsComponentContentInitialized)
            {
                if (pendingProducts == null)
                {
                    pendingProducts = new List<QuoteSnapshot>();
                }
                pendingProducts.Clear();
                pendingProducts.AddRange(products);
                return;
            }
            // The provider becomes a fixed list, and the view's total count is reset to that
            // list's size.
            DataProvider = new FixedQuoteBoardDataProvider(products);
            ViewManager.TotalCount = DataProvider.TotalRecordCount;
            // A pending default selection takes priority: the board scrolls to it once, the
            // selection is cleared, and scroll-to-top is skipped.
            if (DefaultSelectProdcut != null)
            {
                ScrollTo(DefaultSelectProdcut);
                DefaultSelectProdcut = null;
                return;
            }
            // User-initiated sorts jump to the top and select the first row when enabled. Timer
            // sorts keep the current position.
            if (!isTimerSort && IsScrollToTopAfterSort)
            {
                ViewManager.Value = 0;
                await UpdateQuoteBoard();
                // The first row is not selected if the refresh was cancelled or nothing is
                // selected (SelectedIndex is -1).
                if (updateCancellation.Token.IsCancellationRequested)
                    return;
                if (SelectedIndex == -1)
                    return;
                SelectFirstRow();
                return;
            }
            await UpdateQuoteBoard();
        }
    }
}
