/*
 * Loads pairs of related quotes into a paged grid, lets the user page through them with the mouse
 * wheel and exports them through a dialog. InitializeDataAsync fetches products for two market
 * codes on a worker thread and replaces the shared cancellation source. It then hands the sorted
 * codes to LoadRelationsAsync, which asks the adapter for underlying codes and builds one tuple
 * per matched group. ApplyRelationsAsync swaps in a new data provider and resets ViewManager,
 * after which the grid selection is cycled and the search list is refilled from that provider.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Component.Quote.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using XMYiKQpPfLrj4uQO1p;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteAHComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region Event Handler
        private async Task ExportAsync(bool isallexport)
        {
            // The dialog's callback forwards its value v, together with isallexport, to
            // ExportRowsAsync. The dialog's owner is the window that contains the grid.
            var dialog = new ExportColumn(DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(104480), async v => await ExportRowsAsync(v, isallexport))
            {
                Owner = Window.GetWindow(evnoRioGrid)
            };
            await dialog.ShowDialog();
        }

        #endregion

        #region 基础功能

        /// <summary>
        /// Returns the adapter's cached snapshot when there is one; otherwise it fetches the
        /// snapshot on a worker thread. A failed fetch is logged and the method returns null, so
        /// callers must handle a null result.
        /// </summary>
        private async Task<QuoteSnapshot> GetSnapshotAsync(string prodCode, string marketCode)
        {
            var snapshot = ((IQuoteBase)QuaberixContext.QuoteAdapter).GetSnapshotByCache(prodCode, marketCode);
            if (snapshot != null)
            {
                return snapshot;
            }

            try
            {
                snapshot = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(131484));
            }

            return snapshot;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private async Task InitializeDataAsync()
        {
            // Products are requested for these two market codes with three field keys. If the call
            // throws or returns nothing, the method logs and returns, leaving the grid and
            // provider untouched.
            var hqCodes = new List<string>()
            {
                DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(9622),
                DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(9718),
            };
            var fieldKeys = new List<string>();
            fieldKeys.Add(DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(384));
            fieldKeys.Add(DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(404));
            fieldKeys.Add(DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(1986));
            List<QuoteSnapshot> products = null;
            try
            {
                products = await Task.Run(()=> FindProductsByMarkets(hqCodes, fieldKeys));
            }
            catch (Exception exp)
            {
                QuoteLogger.Logger.LogException(exp, DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(131596));
            }
            if (products == null || products.Count <= 0)
            {
                QuoteLogger.Logger.LogInfo(DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(131706));
                return;
            }

            // The handler is detached while the provider is replaced, so intermediate selection
            // changes do not fire it. It is reattached just before the selection is set below.
            evnoRioGrid.SelectionChanged -= DataGrid_SelectionChanged;

            NeedGetAPricePrecision = true;
            NeedGetHPricePrecision = true;

            // Cancels and disposes any earlier load's source before creating a new one, so an
            // earlier LoadRelationsAsync that has not yet reached its token check returns early.
            // The null-conditional covers the first run.
            cancellationTokenSource?.Cancel();
            cancellationTokenSource?.Dispose();
            cancellationTokenSource = new CancellationTokenSource();
            var token = cancellationTokenSource.Token;

            // Codes are sorted by ProdCode in descending order; for example, 001 and 002 become
            // 002, 001.
            var productcodes = products.Select(v => new QuoteCode() { ProdCode = v.ProdCode, MarketCode = v.MarketCode}).OrderByDescending(v =>v.ProdCode).ToList();

            // Passing true puts each group's own code in Item1 and its matched underlying code in
            // Item2.
            await LoadRelationsAsync(productcodes, true, token);

            await AdjustViewportSizeAsync();

            evnoRioGrid.SelectionChanged += DataGrid_SelectionChanged;
            // Going through -1 before 0 makes the change to index 0 raise SelectionChanged, even
            // when row 0 was already selected.
            evnoRioGrid.SelectedIndex = -1;
            evnoRioGrid.SelectedIndex = 0;

            // Reads every row of the current provider, from index 0 through TotalRecordCount.
            var rows = await DataProvider.GetData(0, DataProvider.TotalRecordCount);
            SearchItemSource.Clear();
            // The search list is filled in two passes: the A codes first, then the H codes.
            rows.ForEach(v => SearchItemSource.Add(new TSearchData { ID = v.Item1.ProdCode, MarketCode = v.Item1.MarketCode, Name = v.Item1.Name }));
            rows.ForEach(v => SearchItemSource.Add(new TSearchData { ID = v.Item2.ProdCode, MarketCode = v.Item2.MarketCode, Name = v.Item2.Name }));
        }

        private async Task LoadRelationsAsync(List<QuoteCode> products, bool isAtoH, CancellationToken cancellationToken)
        {
            // Only codes whose MarketCode equals this value are sent to the adapter.
            var ahProducts = products.Distinct().Where(v=>v.MarketCode == DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(23128)).ToList();

            // Returns without querying if a newer InitializeDataAsync has already cancelled this
            // load.
            if (cancellationToken.IsCancellationRequested) return;

            // 获取关系
            IList<UnderlyingCodeGroup> underlyingDatas = null;
            try
            {
                underlyingDatas = await Task.Run<IList<UnderlyingCodeGroup>>(() => QuaberixContext.QuoteAdapter.GetUnderlyingCode(ahProducts));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(131844));
            }

            // A failed or null adapter result leaves the provider and the grid as they were.
            if (underlyingDatas != null)
            {
                List<Tuple<QuoteSnapshot, QuoteSnapshot>> relations = new List<Tuple<QuoteSnapshot, QuoteSnapshot>>();
                if (isAtoH)
                {
                    foreach (var data in underlyingDatas)
                    {
                        // Only the first underlying entry with this type code is used for each
                        // group, and groups without such an entry are dropped.
                        var info = data.UnderlyingCodeArray.FirstOrDefault(v => v.HqTypeCode == DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(111372));
                        if (info != null)
                        {
                            QuoteSnapshot snapshot1 = new QuoteSnapshot()
                            {
                                ProdCode = data.ProdCode,
                                MarketCode = data.HqTypeCode
                            };
                            QuoteSnapshot snapshot2 = new QuoteSnapshot()
                            {
                                ProdCode = info.Underlying,
                                MarketCode = info.HqTypeCode
                            };
                            var tempItem = new Tuple<QuoteSnapshot, QuoteSnapshot>(snapshot1, snapshot2);
                            relations.Add(tempItem);
                        }
                    }
                }
                else
                {
                    foreach (var data in underlyingDatas)
                    {
                        // In this direction the matched underlying entry goes in Item1 and the
                        // group's own code goes in Item2.
                        var info = data.UnderlyingCodeArray.FirstOrDefault(v => v.HqTypeCode == DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(23128));
                        if (info != null)
                        {
                            QuoteSnapshot snapshot1 = new QuoteSnapshot()
                            {
                                ProdCode = info.Underlying,
                                MarketCode = info.HqTypeCode
                            };
                            QuoteSnapshot snapshot2 = new QuoteSnapshot()
                            {
                                ProdCode = data.ProdCode,
                                MarketCode = data.HqTypeCode
                            };
                            var tempItem = new Tuple<QuoteSnapshot, QuoteSnapshot>(snapshot1, snapshot2);
                            relations.Add(tempItem);
                        }
                    }
                }
                var task = ApplyRelationsAsync(relations);
                await task;

                if (evnoRioGrid != null)
                {
                    // 刷新数据
                    evnoRioGrid.SelectedIndex = -1;
                    // Uses the same -1 then 0 cycle as in InitializeDataAsync, so the first row is
                    // reselected against the new provider.
                    evnoRioGrid.SelectedIndex = 0;
                }
            }
        }
        #endregion

        private async Task ApplyRelationsAsync(List<Tuple<QuoteSnapshot, QuoteSnapshot>> products)
        {
            // Before the component content is initialised, nothing happens and the relations built
            // by the caller are discarded.
            if (IsComponentContentInitialized)
            {
                DataProvider = new ListQuoteComparisonDataProvider(products);
                // Paging restarts at row 0, with the count taken from the new provider.
                ViewManager.TotalCount = DataProvider.TotalRecordCount;
                ViewManager.Value = 0;

                await UpdateProductDetailAsync();
            }
        }

        /// <summary>
        /// 鼠标滚轮翻页
        /// </summary>
        /// <param name="e"></param>
        private async void PageByMouseWheel(MouseWheelEventArgs e)
        {
            // A negative Delta pages down; any other value, including zero, pages up.
            var key = e.Delta < 0 ? Key.PageDown : Key.PageUp;
            switch (key)
            {
                case Key.PageUp:

                    // Paging up from the top wraps to Maximum. Otherwise Value steps back one
                    // viewport, clamped at 0; for example, Value 5 with ViewportSize 20 gives 0.
                    if (ViewManager.Value <= 0)
                    {
                        ViewManager.Value = ViewManager.Maximum;
                    }
                    else
                    {
                        ViewManager.Value = Math.Max(0, ViewManager.Value - ViewManager.ViewportSize);
                    }

                    // The event is marked handled before the await, because once the async void
                    // method yields, the routed event has already finished travelling.
                    e.Handled = true;
                    await UpdateProductDetailAsync();
                    RedrawGridItems();
                    break;
                case Key.PageDown:
                    // Wraps to the top when the next page would start past the last row. With
                    // TotalCount 50 and ViewportSize 20, Value 20 moves to 40, but at Value 40 the
                    // sum 60 exceeds 49, so Value wraps to 0.
                    if (ViewManager.Value + ViewManager.ViewportSize > (ViewManager.TotalCount - 1))
                    {
                        ViewManager.Value = 0;
                    }
                    else
                    {
                        // The step forward is also clamped at Maximum.
                        ViewManager.Value = Math.Min(ViewManager.Maximum, ViewManager.Value + ViewManager.ViewportSize);
                    }

                    e.Handled = true;
                    await UpdateProductDetailAsync();
                    RedrawGridItems();
                    break;
            }
        }
    }
}
