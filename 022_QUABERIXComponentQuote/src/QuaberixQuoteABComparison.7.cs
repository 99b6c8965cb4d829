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
				UpdateSelectedItem(selectedItem);
			}
			// Raised only when a row is selected and codes are present.
			if (firstStockCodes != null && dataGrid.SelectedIndex >= 0) {
				QuaberixQuoteComparisonMultiStockEventArgs quaberixQuoteMultiStockEventArgs = new QuaberixQuoteComparisonMultiStockEventArgs(dataGrid.SelectedIndex, firstStockCodes, secondStockCodes, QuaberixQuoteMultiStockEvent);
				RaiseEvent(quaberixQuoteMultiStockEventArgs);
			}
		}

		private async Task SortByColumnAsync(DataGridColumn column)
		{
			string sortMember = null;
			List<string> fieldKeys = null;
			SortType sortType;
			if (SortedColumn == null) {
				sortType = SortType.asc;
			} else {
				// A second click on the sorted column with no direction set clears the sort and
				// changes nothing else.
				if (SortedColumn == column && !column.SortDirection.HasValue) {
					SortedColumn = null;
					return;
				}
				// Descending flips back to ascending; ascending or no direction goes to
				// descending.
				if (column.SortDirection == ListSortDirection.Descending)
				{
					sortType = SortType.asc;
				}
				else
				{
					sortType = SortType.deses;
				}
			}
			sortMember = column.SortMemberPath;
			if (string.IsNullOrWhiteSpace(sortMember)) {
				return;
			}
			List<string> list = new List<string>();
			list.Add(FieldKeys.ProdCode);
			list.Add(FieldKeys.MarketCode);
			fieldKeys = list;
			int sortCount = ViewManager.TotalCount;
			column.SortDirection = ((sortType == SortType.asc) ? ListSortDirection.Ascending : ListSortDirection.Descending);
			SortedColumn = column;

			// Cancel any earlier sort so a slower, older result cannot overwrite this one; the
			// token is checked after the query returns.
			sortCancellationTokenSource?.Cancel();
			sortCancellationTokenSource?.Dispose();
			sortCancellationTokenSource = new CancellationTokenSource();
			CancellationToken token = sortCancellationTokenSource.Token;

			// Decide the side before the member path is turned into a field key, since that check
			// reads the column's own path.
			bool isFirstStock = IsFirstStockSortMember(sortMember);
			sortMember = GetSortFieldKey(sortMember);
			var keys = new List<QuoteCode>();
			// The sort covers every record, not only the visible rows, so the full data set is
			// fetched.
			List<Tuple<QuoteSnapshot, QuoteSnapshot>> data = await DataProvider.GetData(0, DataProvider.TotalRecordCount);
			if (isFirstStock)
			{
				foreach (Tuple<QuoteSnapshot, QuoteSnapshot> tuple in data)
				{
					keys.Add(new QuoteCode(tuple.Item1.ProdCode, tuple.Item1.MarketCode));
				}
			}
			else
			{
				foreach (Tuple<QuoteSnapshot, QuoteSnapshot> tuple2 in data)
				{
					keys.Add(new QuoteCode(tuple2.Item2.ProdCode, tuple2.Item2.MarketCode));
				}
			}
			if (keys.Count != 0)
			{
				IList<QuoteSnapshot> result = null;
				try
				{
					result = await Task.Run<IList<QuoteSnapshot>>(delegate
					{
						// Errors are logged and become an empty result, so a failed sort still
						// leaves every code appended in the original order.
						try
						{
							return QuoteQueryService.GetListSort(keys, fieldKeys, (sortType != SortType.asc) ? "dese" : "asc", DataProvider, sortCount);
						}
						catch (Exception ex)
						{
							QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteABComparison", HSLogLevel.Error);
							return new List<QuoteSnapshot>();
						}
					});
				}
				catch (Exception ex3)
				{
					QuoteLogger.Logger.LogException(ex3, "QUABERIX.Component.Quote.QuaberixQuoteABComparison", HSLogLevel.Error);
					result = new List<QuoteSnapshot>();
				}
				if (!token.IsCancellationRequested)
				{
					// Codes the sort query did not return are appended at the end, so no pair
					// drops out of the list.
					if (keys.Count != result.Count)
					{
						foreach (QuoteCode quoteCode in keys.Except<QuoteCode>(result).ToList())
						{
							result.Add(new QuoteSnapshot
							{
								ProdCode = quoteCode.ProdCode,
								MarketCode = quoteCode.MarketCode
							});
						}
					}
					await ApplySortOrderAsync((from n in result
											   select new QuoteCode(n.ProdCode, n.MarketCode)).ToList(), isFirstStock);
				}
			}
		}

		private async Task RefreshAllAsync(){
			await ReloadDataAsync();
			await LoadViewportItemsAsync();
		}

		private async Task LoadViewportItemsAsync(){
			List<Tuple<QuoteSnapshot, QuoteSnapshot>> result = await DataProvider.GetData(ViewManager.Value, ViewManager.ViewportSize);
			// Fill only as many rows as both the data and the row pool allow; the rest are cleared
			// below.
			int num = Math.Min(result.Count, ProductDetail.Count);
			for (int i = 0; i < num; i++) {
				ABComparisonItem aBComparisonItem = ProductDetail[i];
				Tuple<QuoteSnapshot, QuoteSnapshot> tuple = result[i];
				// The index is one-based and counts from the top row, so a viewport starting at 40
				// shows 41 on its first row.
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
			if (dataGrid != null) {
				// The row count is how many minimum-height rows fit; the leftover height is then
				// spread evenly over them.
				num = (int)(dataGridHost.ActualHeight / ItemMinHeight);
				if (num != 0) {
					ItemRowHeight = dataGridHost.ActualHeight / (double)num;
					if (ViewManager.ViewportSize != num) {
						ViewManager.ViewportSize = num;
						// Grow or shrink the reusable row items to match the new row count before
						// the refresh fills them.
						while (ProductDetail.Count > num) {
							ProductDetail.RemoveAt(ProductDetail.Count - 1);
						}
						while (ProductDetail.Count < num) {
							ProductDetail.Add(new ABComparisonItem());
						}
						if (num > 0) {
							await RefreshViewportAsync();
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
			// Only the first stock of each pair is matched.
			int index = data.FindIndex((Tuple<QuoteSnapshot, QuoteSnapshot> n) => (n.Item1 == quoteCode) ? true : false);
			if (index == -1)
			{
				QuoteLogger.Logger.LogInfo("cannot find quote code in total count!", null);
				return;
			}
			// Clamp the top row so the last page stays full and never exceeds the scrollbar
			// maximum. Example: 100 records, viewport 20, index 95 gives Value 80, so the row
			// lands at position 15.
			ViewManager.Value = Math.Min(Math.Min(index, Math.Max(0, DataProvider.TotalRecordCount - ViewManager.ViewportSize)), ViewManager.Maximum);
			await RefreshViewportAsync();
			// Reset to -1 first so selecting the same grid position again still raises a selection
			// change.
			dataGrid.SelectedIndex = -1;
			// The grid holds only the visible rows, so the selection is the data index minus the
			// top row.
			dataGrid.SelectedIndex = index - ViewManager.Value;
		}
	}
}
