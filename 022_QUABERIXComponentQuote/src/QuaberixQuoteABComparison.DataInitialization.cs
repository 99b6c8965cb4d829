/*
 * Builds the data behind a paired-product comparison view. Initialize looks up products for two
 * market codes and hands their codes to InitializeData. InitializeData resolves each code's
 * underlying codes, pairs each product with one matching underlying, and passes the pairs to
 * InitData, which replaces DataProvider and reloads the visible rows. Initialize then reattaches
 * the selection handler, selects the first row and rebuilds SearchItemSource from both sides of
 * every pair. GetSnapshotAsync (a cache-first snapshot lookup) and performExportQuote (an export
 * column dialog) stand apart from that flow.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.Formula.Functions;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 对比整体布局
    /// </summary>
    public partial class QuaberixQuoteABComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region 方法
        /// <summary>
        /// Opens an ExportColumn dialog owned by the window holding ProductSelector; the columns
        /// picked there go to Exportquotedata together with isallexport.
        /// </summary>
        public async Task performExportQuote(bool isallexport)
        {
            ExportColumn column = new ExportColumn(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(102834), selectColumn => Exportquotedata(selectColumn, isallexport))
            {
                Owner = Window.GetWindow(ProductSelector)
            };
            await column.ShowDialog();
        }

        /// <summary>
        /// 获取商品快照，缓存中没有时再查询
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        private static async Task<QuoteSnapshot> GetSnapshotAsync(string prodCode, string marketCode)
        {
            // The cache is read first; the adapter query below runs on a thread pool thread only
            // on a cache miss.
            QuoteSnapshot snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketCode);
            if (snapshot != null)
                return snapshot;

            // A failed query is logged and swallowed, so the caller gets null when both the cache
            // and the query yield nothing.
            try
            {
                snapshot = await Task.Run(() =>
                {
                    return QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode);
                });
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(130876));
            }

            return snapshot;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        private async Task Initialize()
        {
            List<string> hqCodes = new List<string> { XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(9622), XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(9718) };

            // Three field keys are requested for each product.
            List<string> fieldKeys = new List<string>();
            fieldKeys.Add(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(384));
            fieldKeys.Add(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(404));
            fieldKeys.Add(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(1986));

            try
            {
                // The product lookup runs off the UI thread.
                List<QuoteSnapshot> products = await Task.Run(() =>
                {
                    return FindQuoteIndexProductsAsync(fieldKeys, hqCodes);
                });

                // Returning here skips UpdateRows and the search list rebuild below; the selection
                // handler is still attached because it is only detached further down.
                if (products.Count <= 0)
                {
                    QuoteLogger.Logger.LogInfo(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(130988));
                    return;
                }

                // Detached so that the -1/0 selection resets inside InitializeData do not run
                // ProductSelector_SelectionChanged while the data is rebuilt.
                ProductSelector.SelectionChanged -= ProductSelector_SelectionChanged;

                // Only codes are kept, ordered by ProdCode descending as strings, e.g. "600000"
                // before "000001".
                List<QuoteCode> abProducts = products.Select(x => new QuoteCode { ProdCode = x.ProdCode, MarketCode = x.MarketCode }).OrderByDescending(x => x.ProdCode).ToList();

                // true pairs each product as the first item with its underlying as the second.
                await InitializeData(abProducts, true);

                await UpdateRows();
            }
            catch (Exception ex)
            {
                // Any exception from the lookup, InitializeData or UpdateRows is logged, and the
                // code below still runs.
                QuoteLogger.Logger.LogException(ex, XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(131126));
            }

            #region 设置默认选择项
            ProductSelector.SelectionChanged += ProductSelector_SelectionChanged;
            // Going through -1 makes the change to 0 raise SelectionChanged even when index 0 was
            // already selected, now with the handler attached.
            ProductSelector.SelectedIndex = -1;
            this.ProductSelector.SelectedIndex = 0;
            #endregion

            // Reads every record the provider holds, from 0 to TotalRecordCount.
            List<Tuple<QuoteSnapshot, QuoteSnapshot>> products2 = await this.DataProvider.GetData(0, this.DataProvider.TotalRecordCount);

            // First sides of all pairs are added, then second sides, so n pairs give 2n search
            // entries.
            this.SearchItemSource.Clear();
            //追加属性搜索
            products2.ForEach(t => this.SearchItemSource.Add(new TSearchData { ID = t.Item1.ProdCode, MarketCode = t.Item1.MarketCode, Name = t.Item1.Name }));
            products2.ForEach(t => this.SearchItemSource.Add(new TSearchData { ID = t.Item2.ProdCode, MarketCode = t.Item2.MarketCode, Name = t.Item2.Name }));
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="products"></param>
        /// <returns></returns>
        private async Task InitializeData(List<QuoteCode> products, bool isAtoH)
        {
            // Duplicates (by QuoteCode equality) and null entries are removed before the
            // underlying lookup.
            List<QuoteCode> abProducts = products.Distinct().Where(a => a != null).ToList();

            IList<UnderlyingCodeGroup> codeGroup = null;

            try
            {
                // On failure codeGroup stays null, nothing below runs and the current DataProvider
                // is kept.
                codeGroup = await Task.Run(() =>
                {
                    return QuaberixContext.QuoteAdapter.GetUnderlyingCode(abProducts);
                });
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(131236));
            }

            #region 当前商品
            if (codeGroup != null)
            {
                List<Tuple<QuoteSnapshot, QuoteSnapshot>> products1 = new List<Tuple<QuoteSnapshot, QuoteSnapshot>>();
                // The flag selects both the code prefix used to pick the underlying and the tuple
                // order: true puts the queried product first, false puts the underlying first;
                // products without a matching underlying are dropped.
                if (isAtoH)
                {
                    foreach (var current in codeGroup)
                    {
                        // Only the first underlying whose code starts with the prefix is used.
                        UnderlyingCodeInfo info = current.UnderlyingCodeArray.FirstOrDefault(a => a.Underlying.StartsWith(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(130378)));
                        if (info != null)
                        {
                            // These snapshots carry codes only; MarketCode comes from HqTypeCode.
                            products1.Add(new Tuple<QuoteSnapshot, QuoteSnapshot>(new QuoteSnapshot { ProdCode = current.ProdCode, MarketCode = current.HqTypeCode },
                                                                                  new QuoteSnapshot { ProdCode = info.Underlying, MarketCode = info.HqTypeCode }));
                        }
                    }
                }
                else
                {
                    foreach (var current in codeGroup)
                    {
                        UnderlyingCodeInfo info = current.UnderlyingCodeArray.FirstOrDefault(a => a.Underlying.StartsWith(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(130462)));
                        if (info != null)
                        {
                            products1.Add(new Tuple<QuoteSnapshot, QuoteSnapshot>(new QuoteSnapshot { ProdCode = info.Underlying, MarketCode = info.HqTypeCode },
                                                                                 new QuoteSnapshot { ProdCode = current.ProdCode, MarketCode = current.HqTypeCode }));
                        }
                    }
                }

                await InitData(products1);

                #region 设置默认选择项
                // The -1 then 0 step forces a selection change onto the new first row.
                if (this.ProductSelector != null)
                {
                    this.ProductSelector.SelectedIndex = -1;
                    this.ProductSelector.SelectedIndex = 0;
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="products"></param>
        /// <returns></returns>
        private async Task InitData(List<Tuple<QuoteSnapshot, QuoteSnapshot>> products)
        {
            // Nothing happens until the component content is initialized, leaving DataProvider and
            // the view counts as they were.
            if (!this.IsComponentContentInitialized)
                return;

            // The provider is replaced as a whole, not merged with earlier pairs.
            this.DataProvider = new ListQuoteComparisonDataProvider(products);

            // The scroll range becomes the pair count and the position goes back to the top before
            // the visible rows are loaded.
            ViewManager.TotalCount = this.DataProvider.TotalRecordCount;
            ViewManager.Value = 0;

            await this.LoadViewportItemsAsync();
        }

        #endregion
    }
}
