using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteAHComparison : ComponentBase, HSUCF.WPF.Core.IHandle<ThemeChangedMessage>, IDisposable
    {
        private async void EndScrollDrag()
        {
            _isScrollDragging = false;
            await RefreshViewAsync();
            UpdateSelectedRow();
        }

        private async void ScrollBar_ValueChanged_MT(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            int val = (int) _scrollBar.Value;
            // At the maximum the view value is not moved.
            if (val == ViewManager.Maximum)
            {
                return;
            }

            double viewportSize = ViewManager.ViewportSize;

            ViewManager.Value = val;

            // Only a live left-button thumb drag marks dragging; EndScrollDrag then clears the
            // flag and refreshes the view.
            if (_scrollBar.IsMouseCaptureWithin && Mouse.LeftButton == MouseButtonState.Pressed)
            {
                _isScrollDragging = true;
                await RefreshDataAsync();
            }
        }

        private async Task SortByColumnAsync(DataGridColumn column)
        {
            var sortType = SortType.Desc;
            // The first sort is ascending. Clicking the sorted column again once its direction is
            // cleared removes sorting; otherwise the direction flips.
            if (SortedColumn == null)
            {
                sortType = SortType.Asc;
            }
            else if (SortedColumn == column && column.SortDirection == null)
            {
                SortedColumn = null;
                return;
            }
            else if (column.SortDirection == ListSortDirection.Descending)
            {
                sortType = SortType.Asc;
            }
            else
            {
                sortType = SortType.Desc;
            }


            string sortMember = column.SortMemberPath;
            if (!string.IsNullOrWhiteSpace(sortMember))
            {
                var fieldKeys = new List<string>();
                fieldKeys.Add(QuoteFieldKeys.ProdName);
                fieldKeys.Add(QuoteFieldKeys.Code);
                column.SortDirection =
                    sortType == SortType.Asc ? ListSortDirection.Ascending : ListSortDirection.Descending;
                SortedColumn = column;
                // Any sort still running is cancelled and its token source disposed before a new
                // one replaces it.
                CancellationTokenSource player = _sortCancellation;
                player?.Cancel();
                player?.Dispose();
                _sortCancellation = new CancellationTokenSource();

                var cancellationToken = _sortCancellation.Token;

                int totolCount = ViewManager.TotalCount;

                bool isASide = IsASideSortMember(sortMember);
                sortMember = GetSortField(sortMember);

                var keys = new List<QuoteCode>();

                // The whole list is fetched because sorting covers every row, not only the visible
                // window.
                var data = await DataProvider.GetData(0, DataProvider.TotalRecordCount);

                // The quote fields are read from the listing that owns the sort member: Item1 is
                // the A side, Item2 the H side.
                if (isASide)
                {
                    foreach (var row in data)
                    {
                        keys.Add(new QuoteCode(row.Item1.ProdCode, row.Item1.MarketCode));
                    }
                }
                else
                {
                    foreach (var row in data)
                    {
                        keys.Add(new QuoteCode(row.Item2.ProdCode, row.Item2.MarketCode));
                    }
                }

                if (keys.Count != 0)
                {
                    IList<QuoteSnapshot> snapshots = null;

                    try
                    {
                        snapshots = await Task.Run((() => QuoteSubscribeBiz.SelectQuoteRegionData(keys)));
                    }
                    catch (Exception exception)
                    {
                        QuoteLogger.Logger.LogException(exception);
                        snapshots = new List<QuoteSnapshot>();
                    }


                    // A newer sort may have started during the quote fetch; this result is dropped
                    // so an older sort never overwrites a newer one.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    // Codes that got no snapshot, including every code when the fetch failed, are
                    // appended with only their code, so SortDataAsync still gets every row.
                    if (keys.Count != snapshots.Count)
                    {
                        foreach (var i in keys.Except(snapshots).ToList())
                        {
                            snapshots.Add(new QuoteSnapshot()
                            {
                                ProdCode = i.ProdCode, MarketCode = i.MarketCode
                            });
                        }
                    }

                    await SortDataAsync(snapshots.Select(t => (QuoteCode) t).ToList(), isASide, cancellationToken);
                }
            }
        }

        private async void LocateSelectedStockDelay(QuoteCode quoteCode)
        {
            if (quoteCode == null)
            {
                return;
            }

            var data = await DataProvider.GetData(0, DataProvider.TotalRecordCount);

            // A row matches when the code equals either its A or H code, so a stock picked from
            // either listing is found.
            int sortIndex = data.FindIndex(t =>
            {
                return (string.Compare(t.Item1.ProdCode, quoteCode.ProdCode) == 0 ||
                        string.Compare(t.Item2.ProdCode, quoteCode.ProdCode) == 0);
            });


            if (sortIndex == -1)
            {
                QuoteLogger.Logger.LogInfo($"QuaberixQuoteAHComparison.LocateSelectedStockDelay 未找到当前排序下的左侧选中ProdCode");
                return;
            }


            // The top row is clamped so the view never scrolls past the last full page. For
            // example, with 100 rows, a viewport of 20 and a match at 95, Value becomes 80 and the
            // grid selects row 15.
            ViewManager.Value =
                Math.Min(Math.Min(sortIndex, Math.Max(0, DataProvider.TotalRecordCount - ViewManager.ViewportSize)),
                    ViewManager.Maximum);
            await RefreshViewAsync();

            // Resetting to -1 first makes the selection change fire even when the new index
            // matches the old one.
            _dataGrid.SelectedIndex = -1;
            _dataGrid.SelectedIndex = sortIndex - ViewManager.Value;
        }
        
        private async Task RaiseMultiStockEventAsync(bool isUpdateSelectedItem = true)
        {
            if (isUpdateSelectedItem)
            {
                UpdateSelectedItem(this._currentSelectedItem);
            }

            // Nothing is raised while no stock is chosen or the grid has no selection, so linked
            // views only ever get a real row.
            if (_selectedStock == null || _dataGrid.SelectedIndex < 0)
            {
                return;
            }

            var args = new QuaberixQuoteComparisonMultiStockEventArgs(_dataGrid.SelectedIndex, this._selectedStock,
                this._stockCodes, QuaberixQuoteMultiStockEvent);
            RaiseEvent(args);
        }

        private async Task RefreshDataAndQuoteAsync()
        {
            await RefreshDataAsync();
            await RefreshQuoteAsync();
        }

        private async Task UpdateProductDetailAsync()
        {
            var data = await DataProvider.GetData(ViewManager.Value, ViewManager.ViewportSize);

            // Rows beyond the data are blanked, so a short last page shows no stale stocks from an
            // earlier window.
            int itemCount = Math.Min(data.Count, ProductDetail.Count);
            for (int i = 0; i < itemCount; i++)
            {
                AHComparisonItem aHItem = ProductDetail[i];
                var item = data[i];
                // Index is the one-based position in the whole list, not within the viewport.
                aHItem.Index = $"{ViewManager.Value + i + 1}";


                aHItem.AMarketCode = item.Item1.MarketCode;
                aHItem.AProdCode = item.Item1.ProdCode;
                aHItem.ProdName = item.Item1.Name;
                aHItem.AIsIndividualStock =
                    UserContext.IndividualManager.ExistIndividualStock(item.Item1.ProdCode, item.Item1.MarketCode, "");
                aHItem.HMarketCode = item.Item2.MarketCode;
                aHItem.HProdCode = item.Item2.ProdCode;
                aHItem.HIsIndividualStock =
                    UserContext.IndividualManager.ExistIndividualStock(item.Item2.ProdCode, item.Item2.MarketCode, "");

                NotifyItemChanged(aHItem, null);
            }

            for (int i = itemCount; i < ProductDetail.Count; i++)
            {
                AHComparisonItem aHItem = ProductDetail[i];
                aHItem.Index = string.Empty;
                aHItem.AMarketCode = string.Empty;
                aHItem.AProdCode = string.Empty;
                aHItem.AIsIndividualStock = false;
                aHItem.ProdName = string.Empty;
                aHItem.HMarketCode = string.Empty;
                aHItem.HProdCode = string.Empty;
                aHItem.HIsIndividualStock = false;

                NotifyItemChanged(aHItem, string.Empty);
            }
        }
    }
}
