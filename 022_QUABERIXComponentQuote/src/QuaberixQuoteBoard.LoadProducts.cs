/*
 * Shows a list of quote snapshots in the quote board's grid and handles the grid's events.
 * LoadProducts either keeps the products for later when the content is not yet initialized, or
 * wraps them in a fixed data provider, sets the scroll range and top row, then re-sorts, jumps to
 * a pending default product, or refreshes. Both ScrollTo overloads pick a top row that keeps the
 * target product in view, then set SelectedIndex relative to that row. The double-click and
 * multi-stock handlers give the whole product list to the user context's current list provider
 * before raising the board's own events.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QUABERIX.Tool.QFormulaTool;
using LiveCharts;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Interop;
using Timer = System.Timers.Timer;
using QUABERIX.Component.Quote.Common;
using Clipboard = System.Windows.Clipboard;
using DataObject = System.Windows.DataObject;
using System.Xml.Serialization;
using Microsoft.WindowsAPICodePack.Dialogs;
using log4net;
using Newtonsoft.Json;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情表格
    /// </summary>
    public partial class QuaberixQuoteBoard : ComponentBase,IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// startPosition is the index of the first visible row, written straight into
        /// ViewManager.Value.
        /// </summary>
        public async Task LoadProducts(List<QuoteSnapshot> products,int startPosition = 0)
        {
            if (!IsComponentContentInitialized)
            {
                // Clear followed by AddRange means that repeated calls before initialization keep
                // only the most recent products.
                CollectProductsForReplay = CollectProductsForReplay ?? new List<QuoteSnapshot>();
                CollectProductsForReplay.Clear();
                CollectProductsForReplay.AddRange(products);
                return;
            }

            // The provider is replaced on every load, and its record count becomes the scroll
            // range.
            DataProvider = new FixedQuoteBoardDataProvider(products);
            ViewManager.TotalCount = DataProvider.TotalRecordCount;
            ViewManager.Value = startPosition;

            // A sort column is matched by header, and one that no longer exists in Columns drops
            // the sort state, so the later Sort call never targets a removed column.
            if (SortedColumn != null&&Columns.FirstOrDefault(c=>c.Header.Equals(SortedColumn.Header))==null)
            {
                SortedColumn = null;
                QuoteGrid.Sorted = false;
            }

            // Sorting wins over the pending default product. That product is then cleared, so
            // later loads do not jump to it again.
            if (SortedColumn != null) await Sort(SortedColumn, false, true, false);
            else if(DefaultSelectProdcut!=null)
            {
                ScrollTo(DefaultSelectProdcut);
                DefaultSelectProdcut = null;
            }else await UpdateQuoteBoard();
        }

        private async Task ScrollTo(QuoteCode loadFromCode, List<QuoteSnapshot> products)
        {
            // Example: with 100 products and a viewport of 20, a product at index 95 gives a top
            // row of min(95, 80) = 80 and a SelectedIndex of 15. A product that is not found gives
            // index -1, a top row of 0 and a SelectedIndex of -1.
            var index = products.FindIndex(c => c.ProdCode== loadFromCode.ProdCode&& c.MarketCode== loadFromCode.MarketCode);
            var value=Math.Min(Math.Max(index, 0), Math.Max(0, products.Count - ViewManager.ViewportSize));
            await LoadProducts(products, value);
            SelectedIndex = index - value;
        }

        private async void QuaberixQuoteBoardOnDoubleClicked(object sender, MouseButtonEventArgs e)
        {
            // Nothing is done unless the selected item has a generated container that is a
            // FrameworkElement.
            if (QuoteGrid.SelectedItem == null) return;
            var container = QuoteGrid.ItemContainerGenerator.ContainerFromItem(QuoteGrid.SelectedItem);
            if (!(container is FrameworkElement)) return;
            if (QuoteGrid.SelectedItem is QuoteBoardDetailVM selectedItem)
            {
                // Empty placeholder rows are ignored.
                if (selectedItem.IsEmpty) return;
                // All records are fetched, from 0 up to the total count, so the context list
                // covers the whole board and not just the visible rows.
                var products = await DataProvider.GetData(0, DataProvider.TotalRecordCount);
                UserContext.CurrentQuoteListProvider.Register(products);
                UserContext.CurrentQuoteListProvider.SetCurrentIndex(new QuoteCode { ProdCode = selectedItem.ProdCode, MarketCode = selectedItem.MarketCode, Name = selectedItem.Name });
               var quoteBoardEventArgs = new QuaberixQuoteEventArgs(new QuoteCode { ProdCode = selectedItem.ProdCode, MarketCode = selectedItem.MarketCode, Name = selectedItem.Name },QuoteBoardDoubleClickedEvent);
                OnQuoteBoardDoubleClicked(quoteBoardEventArgs);
                // The behaviour record uses MoudleName alone, or MainMoudleName with
                // ChildMoudleName when HasMoudle is set. Its ProdCode value is written as
                // code+market.
                var behaviorInfo = BehaviorProperties.GetBehaviorInfo(this);
                if (behaviorInfo != null)
                {
                    if (!behaviorInfo.HasMoudle)
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.DoubleClick, new KeyValuePair<string, object>("MoudleName", behaviorInfo.MoudleName ?? ""), new KeyValuePair<string, object>("ProdCode", $"{selectedItem.ProdCode}+{selectedItem.MarketCode}"));
                    }
                    else
                    {
                       QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.DoubleClick, new KeyValuePair<string, object>("MainMoudleName", behaviorInfo.MoudleName ?? ""), new KeyValuePair<string, object>("ChildMoudleName", behaviorInfo.ChildMoudleName ?? ""), new KeyValuePair<string, object>("ProdCode", $"{selectedItem.ProdCode}+{selectedItem.MarketCode}"));

                    }
                }
            }
        }

        private async void QuaberixQuoteBoardOnOnQuaberixQuoteMultiStock(object sender, QuaberixQuoteMultiStockEventArgs e)
        {
            if (ShowMultiStock)
            {
                var currentProductProvider = UserContext.CurrentQuoteListProvider;
                var products = await DataProvider.GetData(0, DataProvider.TotalRecordCount);
                currentProductProvider.Register(products);
                currentProductProvider = null;
                // This relies on SelectedQuoteCode, which the selection handler set when the row
                // was chosen.
                UserContext.CurrentQuoteListProvider.SetCurrentIndex(SelectedQuoteCode);
                var multiStockEventArgs = new QuaberixQuoteMultiStockEventArgs(SelectedIndex, SelectedQuoteCode, QuaberixQuoteMultiStockEvent);
                OnQuaberixQuoteMultiStock(multiStockEventArgs);
            }
        }

        private void QuaberixQuoteBoardOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (QuoteGrid.SelectedItem is QuoteBoardDetailVM selectedItem)
            {
                if (selectedItem.IsEmpty) return;
                SelectedQuoteCode = new QuoteCode { ProdCode = selectedItem.ProdCode, MarketCode = selectedItem.MarketCode, Name = selectedItem.Name };
                // The stock-block flag is worked out again for every non-empty selection.
                ExistsStockBlock = ComponentFieldsConfigOper.Instance.ExistsBlock(SelectedQuoteCode);
                var quoteBoardEventArgs = new QuaberixQuoteEventArgs(SelectedQuoteCode, QuoteBoardSelectedEvent);
                OnQuoteBoardSelected(quoteBoardEventArgs);
                // The stock block window is refreshed only after an UpdateData tick has cleared
                // the suspension, and only while the board is visible.
                if (!_isSuspended)
                {
                    if (IsVisible)
                    {
                        StockBlockWindow.RefreshData(SelectedQuoteCode, Window.GetWindow(this));
                    }
                    
                }
            }
        }

        /// <summary>
        /// Timer Elapsed handler. It clears the suspension, refreshes the board, and skips the
        /// re-sort when the update token has been cancelled.
        /// </summary>
        private async void UpdateData(object sender, ElapsedEventArgs e)
        {
            _isSuspended = false;
            await UpdateQuoteBoard();
            if (updateCancellation.Token.IsCancellationRequested) return;
            Sort();
        }

        private async void ScrollTo(QuoteCode product)
        {
            var products = await DataProvider.GetData(0, DataProvider.TotalRecordCount);
            var index = products.FindIndex(c => c.ProdCode == product.ProdCode && c.MarketCode == product.MarketCode);
            // An unknown product leaves both the scroll position and the selection unchanged.
            if (index == -1) return;
            // Example: with 100 records, a viewport of 20 and the product at index 50, the top row
            // is min(50, 80) = 50, then capped at ViewManager.Maximum.
            ViewManager.Value = Math.Min(Math.Min(index, Math.Max(0, DataProvider.TotalRecordCount - ViewManager.ViewportSize)), ViewManager.Maximum);
            await UpdateQuoteBoard();
            if (updateCancellation.Token.IsCancellationRequested) return;
            // The selection is set relative to the new top row, and only when the refresh was not
            // cancelled.
            SelectedIndex = index - ViewManager.Value;
        }
    }
}
