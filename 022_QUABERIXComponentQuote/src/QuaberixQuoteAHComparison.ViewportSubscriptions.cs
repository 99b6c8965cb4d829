/*
 * Keeps the number of AH rows matched to the grid's visible height, and the quote subscriptions
 * matched to the rows being shown. AdjustViewportSizeAsync works out how many rows fit from the
 * grid height, stretches the row height to fill the space, and resizes ProductDetail. It then
 * reloads through RefreshDataAndQuoteAsync when the count changes.
 * AdjustProductDetailQuoteSubscribeAsync builds A-side and H-side QuoteCode lists from the current
 * rows and unsubscribes codes that are no longer listed. It then replaces subscribedCodes (A side)
 * and visibleCodes (H side), resubscribes, and fetches snapshots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Keys;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Common.Controls;
using QUABERIX.Core;
using Microsoft.Win32;
using System.Windows;
using System.ComponentModel;
using System.Collections.Concurrent;
using QUABERIX.QuoteAdapter.QuoteCommon;

namespace QUABERIX.Component.Quote
{
    [TemplatePart(Name = "PART_evnoRioGrid", Type = typeof(EvnoRioGrid))]
    public partial class QuaberixQuoteAHComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// 调整视图
        /// </summary>
        private async Task AdjustViewportSizeAsync()
        {
            if (evnoRioGrid == null)
                return;
            
            // The division result is truncated. For example, an ActualHeight of 310 and an
            // ItemMinHeight of 30 give 10 rows, and ItemRowHeight then becomes 31.
            int viewportSize = (int)(evnoRioGrid.ActualHeight / ItemMinHeight);
            // A grid shorter than one minimum row, including one not yet laid out with
            // ActualHeight 0, leaves everything unchanged.
            if (viewportSize == 0)
                return;
            ItemRowHeight = evnoRioGrid.ActualHeight / viewportSize;

            // ItemRowHeight is always updated, but rows are resized and data reloaded only when
            // the row count actually changes.
            if (ViewManager.ViewportSize != viewportSize)
            {
                ViewManager.ViewportSize = viewportSize;

                // Rows are trimmed from the end, so the items at the top of the list keep their
                // positions.
                while (ProductDetail.Count > viewportSize)
                {
                    ProductDetail.RemoveAt(ProductDetail.Count - 1);
                }

                while (ProductDetail.Count < viewportSize)
                {
                    ProductDetail.Add(new AHComparisonItem());
                }
                if (viewportSize >= 0)
                {
                    await RefreshDataAndQuoteAsync();
                }

            }
        }

        private async Task AdjustProductDetailQuoteSubscribeAsync()
        {
            var aCodeQuote = new List<QuoteCode>();
            var hCodeQuote = new List<QuoteCode>();
            foreach (var aHComparison in ProductDetail)
            {
                QuoteCode aProduct = new QuoteCode()
                {
                    ProdCode = aHComparison.AProdCode,
                    MarketCode = aHComparison.AMarketCode
                };
                QuoteCode hProduct = new QuoteCode()
                {
                    ProdCode = aHComparison.HProdCode,
                    MarketCode = aHComparison.HMarketCode
                };
                aCodeQuote.Add(aProduct);
                hCodeQuote.Add(hProduct);
            }
            //EXT3-7207    问题1中不应该退订图表中全部品种，应该筛选出要退订的品种
            var aCodeQuote1 = this.subscribedCodes.Intersect(aCodeQuote).ToList();
            // These intersections keep the codes that are still present. Intersect and Except
            // compare by QuoteCode's Equals and GetHashCode.
            var hCodeQuote1 = this.visibleCodes.Intersect(hCodeQuote).ToList();
            // For example, if the old list is {X, Y} and the rows now hold {Y, Z}, the
            // intersection is {Y} and Except yields {X}, so only X is unsubscribed.
            var aUnCodeQuote = this.subscribedCodes.Except(aCodeQuote1).ToList();
            var hUnCodeQuote = this.visibleCodes.Except(hCodeQuote1).ToList();

           // The stored lists are replaced before unsubscribing and resubscribing, so the later
           // steps work from the new row set.
           subscribedCodes = aCodeQuote;
           visibleCodes = hCodeQuote;

            await QuoteUtil.UnSubscribeQuoteAsync(this, aUnCodeQuote);
            await QuoteUtil.UnSubscribeQuoteAsync(this, hUnCodeQuote);

            #region 重订 

            // SubscribeVisibleCodes runs on a thread-pool thread, and it is awaited before any
            // snapshot is requested.
            await Task.Run(SubscribeVisibleCodes);

            // Only the A-side codes are walked here. If a snapshot is returned but no row matches
            // its code and market type, the method returns and skips the remaining codes.
            foreach (QuoteCode quoteCode in subscribedCodes)
            {
                QuoteSnapshot snapshot = await GetSnapshotAsync(quoteCode.ProdCode, quoteCode.MarketCode);

                if (snapshot != null)
                {
                    if (GetItemByCodes(quoteCode.ProdCode,
                        quoteCode.MarketCode,
                        QuoteUtil.GetMarketType(snapshot)) == null)
                        return;
                }
            }

            #endregion
        }
    }
}
