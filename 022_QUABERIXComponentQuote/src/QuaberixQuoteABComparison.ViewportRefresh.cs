/*
 * Keeps a fixed pool of reused grid rows in ProductDetail filled with the pairs of quote snapshots
 * that fall in the current scroll window. ViewManager.Value gives the window's start and
 * ViewManager.ViewportSize its length, which is recomputed from the rows presenter's height.
 * LoadViewportItemsAsync copies each pair's codes into the rows and blanks any left over.
 * ScrollToQuoteCode moves the window so a code is visible and selects its row, and
 * RaiseMultiStockEventAsync reports the selected row together with mergeList in a routed event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using HSUCF.Log;
using HSUCF.WPF.Core;

using QUABERIX;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;


namespace QUABERIX.Component.Quote
{
	public partial class QuaberixQuoteABComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
	{
		private async Task RaiseMultiStockEventAsync(bool isUpdateSelectedItem)
		{
			if (isUpdateSelectedItem) {
				UpdateSelectedItem(dg.SelectedItem as ABComparisonItem);
			}
			// The event is raised only when a code is current and a row is selected, since
			// SelectedIndex is -1 when nothing is selected.
			if (currentCode != null && dg.SelectedIndex >= 0) {
				QuaberixQuoteComparisonMultiStockEventArgs quaberixQuoteMultiStockEventArgs = new QuaberixQuoteComparisonMultiStockEventArgs(dg.SelectedIndex, currentCode, mergeList, QuaberixQuoteMultiStockEvent);
				RaiseEvent(quaberixQuoteMultiStockEventArgs);
			}
		}

		private async Task RefreshAllAsync(){
			// Initialize is awaited first so the viewport is refilled only after it has finished.
			await Initialize();
			await LoadViewportItemsAsync();
		}

		private async Task LoadViewportItemsAsync(){
			List<Tuple<QuoteSnapshot, QuoteSnapshot>> result = await DataProvider.GetData(ViewManager.Value, ViewManager.ViewportSize);
			// If fewer pairs come back than there are rows, for example 5 pairs for 8 rows, rows 0
			// to 4 are filled and rows 5 to 7 are cleared by the second loop.
			int num = Math.Min(result.Count, ProductDetail.Count);
			for (int i = 0; i < num; i++) {
				ABComparisonItem aBComparisonItem = ProductDetail[i];
				Tuple<QuoteSnapshot, QuoteSnapshot> tuple = result[i];
				// The shown number is the 1-based absolute position, so with Value 20 the first
				// row reads "21 ".
				aBComparisonItem.Index = string.Format("{0} ", ViewManager.Value + i + 1);
				aBComparisonItem.AMarketCode = tuple.Item1.MarketCode;
				aBComparisonItem.AProdCode = tuple.Item1.ProdCode;
				aBComparisonItem.ProdName = tuple.Item1.Name;
				aBComparisonItem.AIsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(tuple.Item1.ProdCode, tuple.Item1.MarketCode, "");
				aBComparisonItem.BMarketCode = tuple.Item2.MarketCode;
				aBComparisonItem.BProdCode = tuple.Item2.ProdCode;
				aBComparisonItem.BIsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(tuple.Item2.ProdCode, tuple.Item2.MarketCode, "");
				UpdateItemQuote(aBComparisonItem, null);
			}
			for (int j = num; j < ProductDetail.Count; j++) {
				ABComparisonItem aBComparisonItem2 = ProductDetail[j];
				aBComparisonItem2.Index = string.Empty;
				aBComparisonItem2.AMarketCode = string.Empty;
				aBComparisonItem2.AProdCode = string.Empty;
				aBComparisonItem2.AIsIndividualStock = false;
				aBComparisonItem2.ProdName = string.Empty;
				aBComparisonItem2.BMarketCode = string.Empty;
				aBComparisonItem2.BProdCode = string.Empty;
				aBComparisonItem2.BIsIndividualStock = false;
				UpdateItemQuote(aBComparisonItem2, string.Empty);
			}
		}

		private async Task UpdateViewportSizeAsync(){
			int num = 0;
			if (dg != null) {
				// The row count is truncated, so a 310-high presenter with a minimum of 30 gives
				// 10 rows, each stretched to 31 to fill the space exactly.
				num = (int)(rowsPresenter.ActualHeight / ItemMinHeight);
				if (num != 0) {
					ItemRowHeight = rowsPresenter.ActualHeight / (double)num;
					// Rows are added or removed and the data reloaded only when the count changes.
					if (ViewManager.ViewportSize != num) {
						ViewManager.ViewportSize = num;
						while (ProductDetail.Count > num) {
							ProductDetail.RemoveAt(ProductDetail.Count - 1);
						}
						while (ProductDetail.Count < num) {
							ProductDetail.Add(new ABComparisonItem());
						}
						if (num > 0) {
							await LoadViewportItemsAsync();
						}
					}
				}
			}
		}

		private async void ScrollToQuoteCode(QuoteCode quoteCode)
		{
			if (quoteCode == null)
			{
				return;
			}
			List<Tuple<QuoteSnapshot, QuoteSnapshot>> data = await DataProvider.GetData(0, DataProvider.TotalRecordCount);
			// Only the first snapshot of each pair is compared.
			int index = data.FindIndex((Tuple<QuoteSnapshot, QuoteSnapshot> n) => (n.Item1 == quoteCode) ? true : false);
			if (index == -1)
			{
				QuoteLogger.Logger.LogInfo("cannot find quote code in total count!", null);
				return;
			}
			// With 100 records, 10 rows and index 95, Value becomes min(95, 90) = 90, capped by
			// Maximum, and row 5 is selected.
			ViewManager.Value = Math.Min(Math.Min(index, Math.Max(0, DataProvider.TotalRecordCount - ViewManager.ViewportSize)), ViewManager.Maximum);
			await LoadViewportItemsAsync();
			// Clearing the selection first makes the next assignment a real change even when the
			// row index is the same.
			dg.SelectedIndex = -1;
			dg.SelectedIndex = index - ViewManager.Value;
		}
	}
}
