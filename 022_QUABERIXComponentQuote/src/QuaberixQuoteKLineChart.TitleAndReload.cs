/*
 * Adds ex-right markers to the K-line chart, fills the title panel with price, change and change
 * percent, and reloads the chart's K-line data. Remote fetches run through Task.Run, and each
 * method continues in its calling context before it touches the chart or raises TitlePanelUpdated.
 * ReloadChart keeps one CancellationTokenSource in requestCancellation and replaces it on each
 * call, so a load that finishes late never reaches InitChart. UpdateTitlePanel does not use that
 * token; it checks the current product and market codes again after its own await.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Keys;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Component.Quote.Properties;
using QUABERIX.QuoteAdapter.QuoteCommon;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using ModulusFE;
using ModulusFE.LineStudies;
using Application = System.Windows.Application;
using QUABERIX.Adapter.Information;
using System.Drawing.Imaging;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models.Quote;
using System.Windows.Media.Effects;
using QUABERIX.Component.Quote.Common;
using System.Collections;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteKLineChart : ComponentBase, IHandle<ThemeChangedMessage>, IHandle<QFormulaMessage>, IHandle<MenuChangeMessage>, IHandle<DeleteQFormulaMessage>, IHandle<ZoomLevelMessage>, ISupportPersist, IDisposable, ITradeMarkerDisplayChart
    {
        /// <summary>
        /// Fetches ex-right records for one product and market, then puts a payout text marker on
        /// the bar nearest each record dated on or after date; failures are logged and end the
        /// method.
        /// </summary>
        private async void ShowExeRightMarkers(string prodCode, string marketCode, DateTime date)
        {
            var quoteList = new List<QuoteCode>
            {
                new QuoteCode(prodCode, marketCode)
            };

            // Reset before the fetch so bar indexes marked by an earlier call don't block markers
            // on this chart.
            this.selectedIndexes = new List<int>();
            try
            {
                var exeRightGroups = await Task.Run(() => QuaberixContext.QuoteAdapter.GetExeRights(quoteList));
                if (exeRightGroups == null || exeRightGroups.Count == 0) return;

                // Only the first group is used, because the request holds a single QuoteCode; the
                // array is kept in the exeRightInfos field.
                exeRightInfos = exeRightGroups.FirstOrDefault()?.ExeRightInfoArray;
                if(exeRightInfos == null || exeRightInfos.Count == 0)  return ;

                foreach (var exeRightInfo in this.exeRightInfos)
                {
                    // date is formatted with the shared format string and parsed as an int so it
                    // can be compared with the integer Date; a format that doesn't parse throws
                    // and reaches the catch below.
                    if (exeRightInfo.Date >= int.Parse(date.ToString(HTXaUWJ1MlLXw93WhWes.l5Y271liaaY)))
                    {
                        // Several ex-right dates can resolve to the same nearest bar, so
                        // selectedIndexes keeps it to one marker per bar.
                        int index = this.Chart.GetTimeStampIndexNear(this.ConvertStringToDateTime(exeRightInfo.Date.ToString()));
                        if (!this.selectedIndexes.Contains(index))
                        {
                            this.selectedIndexes.Add(index);
                            var hline = this.Chart.AddPayoutText(HTXaUWJ1MlLXw93WhWes.lRYeG0VevnH, Guid.NewGuid().ToString(), new SolidColorBrush(Color.FromArgb(255, 255, 51, 85)), 12, 0, this.ConvertStringToDateTime(exeRightInfo.Date.ToString()));
                            hline.IsContextMenuDisabled = true;
                            hline.MouseEnter += this.ShowPayoutInfo;
                            hline.MouseLeave += this.HidePayoutInfo;
                            hline.Offset = new Point(-4, 0);
                            // Both endpoints sit on the same bar index at y 0, which anchors the
                            // text to that bar; Offset shifts it 4 units left.
                            hline.SetXYValues(index, 0, index, 0);
                        }
                    }
                }
            }
            catch(Exception eX)
            {
                QuoteLogger.Logger.LogException(eX, HTXaUWJ1MlLXw93WhWes.BKixU, HSLogLevel.Error);
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached, clears the panel for a null snapshot, and
        /// ignores a snapshot for another product; the market counts as matching if either
        /// MarketCode or Mic equals the current market code.
        /// </summary>
        private async void UpdateTitlePanel(QuoteSnapshot quoteSnapshot)
        {
            if (this.TitlePanelUpdated == null)
            {
                return;
            }
            if (quoteSnapshot == null)
            {
                this.ResetTitlePanel();
                return;
            }
            if (quoteSnapshot.ProdCode != this.currentProdCode || (quoteSnapshot.MarketCode != this.currentMarketCode && quoteSnapshot.Mic != this.currentMarketCode))
            {
                return;
            }

            // Decimal places: FX CFES uses TickSize, bond CFES uses 4, and other markets use
            // MarketInfo.PricePrecision, falling back to 2 when MarketInfo is null.
            int precision = 2;
            if (MarketCodeConstant.IsFXCFES(quoteSnapshot.MarketCode))
            {
                precision = quoteSnapshot.TickSize;
            }
            else if (MarketCodeConstant.IsBONDCFES(quoteSnapshot.MarketCode))
            {
                precision = 4;
            }
            else
            {
                precision = quoteSnapshot.MarketInfo == null ? 2 : quoteSnapshot.MarketInfo.PricePrecision;
            }

            string changePercent = null;
            string lastPrice = null;
            string priceChange = null;
            // Starts at the NoData sentinel; if it is still NoData at the end, only the last price
            // is sent.
            decimal priceChangeRol = QuoteUtil.NoData;
            if (this.KlineBusinessType == BusinessType.Hkex)
            {
                // An Hkex snapshot with a zero last price is filled from the last of up to 500
                // K-lines of the current period.
                if (quoteSnapshot.LastPrice == 0)
                {
                    var period = default(KLinePeriod);
                    if (!Enum.TryParse<KLinePeriod>(this.stockChartType.ToString(), out period))
                    {
                        return;
                    }

                    // Starts as an empty list so that a failed fetch leaves no figures instead of
                    // a null list.
                    IList<KLineInfo> kLineInfos = new List<KLineInfo>();
                    try
                    {
                        kLineInfos = await Task.Run(() => this.GetKLines(prodCode: this.currentProdCode, marketCode: this.currentMarketCode, period: period, count: 500));
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, HTXaUWJ1MlLXw93WhWes.RcMOUiuq8p, HSLogLevel.Error);
                    }

                    // The shown product can change while the fetch is awaited, so the snapshot is
                    // matched again before any result is used.
                    if (quoteSnapshot.ProdCode != this.currentProdCode || (quoteSnapshot.MarketCode != this.currentMarketCode && quoteSnapshot.Mic != this.currentMarketCode))
                    {
                        return;
                    }

                    if (kLineInfos != null && kLineInfos.Count > 0)
                    {
                        priceChangeRol = kLineInfos.Last().ClosePrice - kLineInfos.Last().PreClosePrice;
                        // Example: close 10.5 and previous close 10 give a change of 0.5 and a
                        // percent of 5; a zero previous close leaves the percent null.
                        changePercent = kLineInfos.Last().PreClosePrice == 0 ? null : ((priceChangeRol / kLineInfos.Last().PreClosePrice) * 100).ToString(PE4Jt1US0w5.GSKKEpkQCgNr);
                        lastPrice = kLineInfos.Last().ClosePrice == QuoteUtil.NoData ? null : QuoteUtil.PriceToStr(kLineInfos.Last().ClosePrice, kLineInfos.Last().PricePricesion);
                        priceChange = QuoteUtil.PriceToStr(priceChangeRol, kLineInfos.Last().PricePricesion);
                    }
                }
                else
                {
                    changePercent = quoteSnapshot.ChangePct.ToString(PE4Jt1US0w5.GSKKEpkQCgNr);
                    lastPrice = quoteSnapshot.LastPrice == QuoteUtil.NoData ? null : QuoteUtil.PriceToStr(quoteSnapshot.LastPrice, precision);
                    priceChangeRol = quoteSnapshot.Change;


                    priceChange = QuoteUtil.PriceToStr(quoteSnapshot.Change, precision);
                }
            }
            else
            {
                var bestPrice = quoteSnapshot.BestPriceDataGroup;
                if (bestPrice != null)
                {
                    // Only the entry whose BusinessType equals BusinessType.LastPrice supplies the
                    // figures.
                    var item = bestPrice.FirstOrDefault(it => it.BusinessType == (int)BusinessType.LastPrice);
                    if (item != null)
                    {
                        if (item.LastPrice != decimal.Zero)
                        {
                            // Caps the decimals so integer and fraction digits fit in 8. For a
                            // price of 1234.5, Log10 is 3.09, which truncates to 3, so the cap is
                            // 8 − 3 − 1 = 4. For 0.05, Log10 is −1.30, which truncates to −1, so
                            // the cap is 8.
                            precision = Math.Min(precision, 8 - (int)Math.Log10(Math.Abs(item.LastPrice.ToDouble())) - 1);
                        }
                        lastPrice = item.LastPrice == QuoteUtil.NoData ? null : QuoteUtil.PriceToStr(item.LastPrice, precision);
                        priceChangeRol = item.LastPrice == QuoteUtil.NoData ? QuoteUtil.NoData : item.PriceChange;
                        if (priceChangeRol != QuoteUtil.NoData)
                        {
                            changePercent = item.ChangePct.ToString(PE4Jt1US0w5.GSKKEpkQCgNr);
                            if (this.IsMMCFESBuyBack)
                            {
                                // For buyback the change is multiplied by 100 and given the shared
                                // suffix; later branches send no change percent for this case.
                                priceChange = (item.PriceChange * 100).ToString(PE4Jt1US0w5.GSKKEpkQCgNr) + HTXaUWJ1MlLXw93WhWes.DTOwq;
                            }
                            else
                            {
                                priceChange = QuoteUtil.PriceToStr(item.PriceChange, precision);
                            }
                        }
                    }
                }

                // If the entry is missing or holds no data, the panel is cleared instead of
                // showing empty values.
                if (lastPrice == null && changePercent == null && priceChangeRol == QuoteUtil.NoData)
                {
                    this.ResetTitlePanel();
                    return;
                }
            }

            // The sign picks the text. A positive change gets the GN40E prefix on its values. Zero
            // or a negative change falls to the last branch and gets no prefix.
            if (priceChangeRol == QuoteUtil.NoData)
            {
                this.TitlePanelUpdated?.Invoke(lastPrice, null, null);
            }
            else if (priceChangeRol > decimal.Zero)
            {
                if (this.IsMMCFESBuyBack)
                {
                    this.TitlePanelUpdated?.Invoke(lastPrice, null, HTXaUWJ1MlLXw93WhWes.GN40E + priceChange);
                }
                else
                {
                    this.TitlePanelUpdated?.Invoke(lastPrice, HTXaUWJ1MlLXw93WhWes.GN40E + changePercent + HTXaUWJ1MlLXw93WhWes.S1TMq, HTXaUWJ1MlLXw93WhWes.GN40E + priceChange);
                }
            }
            else
            {
                if (this.IsMMCFESBuyBack)
                {
                    this.TitlePanelUpdated?.Invoke(lastPrice, null, priceChange);
                }
                else
                {
                    this.TitlePanelUpdated?.Invoke(lastPrice, changePercent + HTXaUWJ1MlLXw93WhWes.S1TMq, priceChange);
                }

            }
        }

        /// <summary>
        /// Skips when no product, market or chart is set, and in history mode.
        /// </summary>
        public async void ReloadChart(bool isRecovery)
        {
            if (string.IsNullOrEmpty(this.currentProdCode) || string.IsNullOrEmpty(this.currentMarketCode) || this.Chart == null)
            {
                return;
            }
            if (this.isHistoryMode)
            {
                return;
            }

            // The count is read before the awaited fetch and captured by both fetch lambdas.
            var klineDataCount = StockChartProperties.GetKLineDataCount(this);
            // Cancels the previous load and swaps in a new source; the earlier call then finds its
            // own token cancelled after its await and returns without redrawing.
            this.requestCancellation?.Cancel();
            this.requestCancellation?.Dispose();
            this.requestCancellation = new CancellationTokenSource();
            CancellationToken token = this.requestCancellation.Token;
            this.LoadVolIndicatorHistoryData();
            // The chart type's name must match a KLinePeriod member, or nothing is loaded.
            if (!Enum.TryParse<KLinePeriod>(this.stockChartType.ToString(), out var period))
            {
                return;
            }

            IList<KLineInfo> kLineInfos;
            try
            {
                var klineBusinessType = this.KlineBusinessType;
                // Hkex fetches pass no businessType; other types pass the current
                // KlineBusinessType.
                if (klineBusinessType == BusinessType.Hkex)
                {
                    kLineInfos = await Task.Run(() => this.GetKLines(prodCode: this.currentProdCode, marketCode: this.currentMarketCode, period: period, count: klineDataCount));
                }
                else
                {
                    kLineInfos = await Task.Run(() => this.GetKLines(prodCode: this.currentProdCode, marketCode: this.currentMarketCode, period: period, count: klineDataCount, businessType: klineBusinessType));
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteKLineChart", HSLogLevel.Error);
                // A failed fetch still leads to InitChart, using an empty list.
                kLineInfos = new List<KLineInfo>();
            }

            if (token.IsCancellationRequested)
            {
                return;
            }

            // These steps run only for the latest request: store the chart type, load the user
            // configuration, build the chart, then set the selector to the current volume
            // indicator.
            StockChartProperties.SetKlineChartType(this, this.stockChartType);
            this.LoadUserConfiguration();
            this.InitChart(this.qCodeText, this.currentProdCode, this.currentMarketCode, kLineInfos, this.stockChartType, isRecovery);
            this.volIndicatorSelector.VolIndicator = this.volIndicator;
        }
    }
}
