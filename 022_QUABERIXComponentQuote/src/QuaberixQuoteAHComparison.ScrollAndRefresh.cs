/*
 * Keeps a fixed set of grid row items in step with a scrolled window over a data source of paired
 * A/H records. Scrollbar changes move the view offset and, while the thumb is dragged, refill the
 * rows; ending a drag clears the scrolling flag, refills the rows and redraws them. Locating a
 * stock searches all records, scrolls so its pair is visible and selects its row relative to the
 * window. ViewManager.Value is the shared offset: each refill reads records from it, and row
 * numbers and the selected row index are derived from it.
 */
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
            isScrolling = false;
            await UpdateProductDetailAsync();
            RedrawGridItems();
        }

        private async void ScrollBar_ValueChanged_MT(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The cast truncates a fractional thumb position, so 12.7 becomes offset 12.
            int val = (int) verticalScrollBar.Value;
            // Beyond the maximum the view value is not moved.
            if (val > ViewManager.Maximum)
            {
                return;
            }

            double viewportSize = ViewManager.ViewportSize;

            ViewManager.Value = val;

            // Only a mouse drag of the thumb refills the rows here; other value changes just move
            // the offset.
            if (verticalScrollBar.IsMouseCaptureWithin && Mouse.LeftButton == MouseButtonState.Pressed)
            {
                isScrolling = true;
                await UpdateProductDetailAsync();
            }
        }

        private async void LocateSelectedStockDelay(QuoteCode quoteCode)
        {
            if (quoteCode == null)
            {
                return;
            }

            // The whole data set is read so that the found index is the absolute position in the
            // current sort order.
            var data = await DataProvider.GetData(0, DataProvider.TotalRecordCount);

            // A pair matches when either its A code or its H code equals the requested code.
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


            // The offset is clamped so the window stays full: with 100 records, a viewport of 20
            // and a match at 95, the offset is min(95, 80) = 80, then capped at Maximum, and row
            // 15 is selected.
            ViewManager.Value =
                Math.Min(Math.Min(sortIndex, Math.Max(0, DataProvider.TotalRecordCount - ViewManager.ViewportSize)),
                    ViewManager.Maximum);
            await UpdateProductDetailAsync();

            // Resetting to -1 first makes the next assignment register as a selection change even
            // when the row index is the same as before.
            evnoRioGrid.SelectedIndex = -1;
            evnoRioGrid.SelectedIndex = sortIndex - ViewManager.Value;
        }
        
        private async Task RaiseMultiStockEventAsync(bool isUpdateSelectedItem = true)
        {
            if (isUpdateSelectedItem)
            {
                UpdateSelectedItem(evnoRioGrid.SelectedItem as AHComparisonItem);
            }

            // No event is raised when there is no selected code or no selected row.
            if (selectedCode == null || evnoRioGrid.SelectedIndex < 0)
            {
                return;
            }

            var args = new QuaberixQuoteComparisonMultiStockEventArgs(evnoRioGrid.SelectedIndex, this.selectedCode,
                this.selectedCodes, QuaberixQuoteMultiStockEvent);
            RaiseEvent(args);
        }

        private async Task RefreshDataAndQuoteAsync()
        {
            // Rows are refilled first, and the quote subscription is adjusted after them.
            await UpdateProductDetailAsync();
            await AdjustProductDetailQuoteSubscribeAsync();
        }

        private async Task UpdateProductDetailAsync()
        {
            var data = await DataProvider.GetData(ViewManager.Value, ViewManager.ViewportSize);

            // Only rows backed by a record are filled; near the end of the data, fewer records
            // than rows may come back.
            int itemCount = Math.Min(data.Count, ProductDetail.Count);
            for (int i = 0; i < itemCount; i++)
            {
                AHComparisonItem aHItem = ProductDetail[i];
                var item = data[i];
                // Row numbers are 1-based and absolute: at offset 40, the first row shows "41".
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

            // Rows past the last returned record are blanked so that no stale values remain
            // visible.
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
