/*
 * Switches the K-line chart to another instrument, loads bars for a fixed date range, and adds
 * overlay series for extra instruments. ChangeProduct unsubscribes the previous product and its
 * overlay instruments. It then recomputes the market-type flags, resolves the product and market
 * codes, and reads a snapshot from the cache or, failing that, from a background call. After
 * subscribing, it stores the new state in shared fields and hands off to ReloadChart and
 * UpdateTitlePanel. LoadChart sets the same current-code fields and passes ranged bars to
 * InitChart, while LoadMaSeries draws one overlay instrument on the main panel and records its
 * series in codeSeriesDict. All three are async void, so callers cannot await them or see their
 * completion.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using LiveCharts.Wpf;
using Microsoft.WindowsAPICodePack.Dialogs;
using ModulusFE;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Effects;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteKLineChart
    {
        #region 初始化Chart相关数据

        /// <summary>
        /// The current* fields are read before they are overwritten further down, so the previous
        /// product can be unsubscribed and its chart key built; isReConnect forces a full reload
        /// even when nothing has changed.
        /// </summary>
        private async void ChangeProduct(string prodCode, string marketCode, bool isReConnect, string prodName, StockChartType chartType)
        {
            // An empty product or market code clears the chart and returns at once, without
            // unsubscribing the product that is currently shown.
            if (string.IsNullOrEmpty(prodCode) || string.IsNullOrEmpty(marketCode))
            {
                ClearChart(true);
                return;
            }
            try
            {
                // currentProdName holds the snapshot name, or the code when there is no snapshot,
                // so a caller passing a different name for the same product still triggers a
                // reload.
                if (!isReConnect && currentProdCode == prodCode && currentProdName == prodName &&
                    currentMarketCode == marketCode && stockChartType == chartType)
                    return;

                // The timer is created at most once per control and only when the attached
                // property enables it; with a period of Timeout.Infinite it calls StartTimer once,
                // 30 seconds later, and nothing here re-arms it.
                if (klineShowEndUpdateTimer == null && StockChartProperties.GetEnableDataFixTimer(this))
                {
                    klineShowEndUpdateTimer = new Timer(StartTimer);
                    klineShowEndUpdateTimer.Change(30000, Timeout.Infinite);
                }
                // At this point currentProdCode and currentMarketCode still name the previous
                // product, which is the pair subscribed at the end of the last switch.
                await QuoteUtil.UnSubscribeQuote(this, currentProdCode, currentMarketCode);

                // Overlay instruments tied to the previous product are unsubscribed as well, and
                // their series map is cleared only when currentVariety exists to report them.
                var unSubInfs = currentVariety?.GetVarietyInfo(new QuoteCode { ProdCode = currentProdCode, MarketCode = currentMarketCode }).Select(item => new QuoteCode(item.ProdCode, item.MarketCode)).ToList();
                if (unSubInfs != null)
                {
                    QuoteUtil.UnSubscribeQuote(this, unSubInfs);
                    codeSeriesDict.Clear();
                }

                // These flags are computed from the requested marketCode, before
                // GetFXCFESMarketCode may replace it, so they describe the requested market and
                // not the resolved one.
                isForeignExchange = marketCode != null && MarketCodeConstant.IsFXCFES(marketCode);

                IsExchangeIndex = MarketCodeConstant.IsExchangeIndex(marketCode);
                IsCITICBondFutures = MarketCodeConstant.IsCITICBondFutures(marketCode);
                IsCCCCIFutures = MarketCodeConstant.IsCCCCIFutures(marketCode);
                IsNEEQConvertibleBond = MarketCodeConstant.IsNEEQConvertibleBond(marketCode);
                var mcEnum = await ComponentFieldsConfigOper.Instance.GetMarketCategoryEnum(marketCode: marketCode, prodCode: prodCode);
                this.marketCategory = mcEnum;
                MarketCategoryType = await ComponentFieldsConfigOper.Instance.GetMarketCategory(marketCode: marketCode, prodCode: prodCode);
                IsFutureData = marketCode != null && MarketCodeConstant.IsFutureData(marketCode);
                IsCJFX = marketCode != null && MarketCodeConstant.IsCJFX(marketCode);
                IsBondFwdContract = MarketCodeConstant.IsBondFwdContract(marketCode);
                IsMMCFESBuyBack = marketCode != null && MarketCodeConstant.IsMMCFESBuyBack(marketCode);
                IsBondFwdSpecial = marketCode != null && MarketCodeConstant.IsBondFwdForSpecial(marketCode);
                IsCCIFutures = marketCode != null && MarketCodeConstant.IsCCIFutures(marketCode);
                isForeignExchangeSpot = marketCode != null && MarketCodeConstant.IsRMBSpotForeignExchange(marketCode);
                IsSpotBidOrIndex =
                    marketCode != null && (MarketCodeConstant.IsExchangeIndex(marketCode) ||
                                           MarketCodeConstant.IsFXCurrencyPairSpotBid(marketCode) ||
                                           MarketCodeConstant.IsFwdForeignExchange(marketCode));
                // Bond forward contracts are mapped to their main code before both the chart key
                // and the market-code resolution.
                if (IsBondFwdContract)
                {
                    prodCode = GetMainProdCode(prodCode);
                }

                // The key is built from the codes in effect before this switch, since
                // currentProdCode and currentMarketCode are overwritten on the following lines.
                lastChartKey = string.Format("{0}|{1}|{2}", currentProdCode, currentMarketCode, stockChartType.ToString());

                // These fields are set here so the resolution below sees the requested codes; they
                // are assigned again after resolution, which may change both prodCode and marketCode.
                currentProdCode = prodCode;
                currentMarketCode = marketCode;

                // Both branches resolve the market code on the thread pool; only foreign-exchange
                // codes that are neither spot-bid pairs nor exchange indices first have prodCode
                // rewritten, to the FXCPR code, the Forward/Swap business code, or the main code,
                // in that order of precedence.
                var newMarketCode = string.Empty;
                if (isForeignExchange && !MarketCodeConstant.IsFXCurrencyPairSpotBid(marketCode) &&
                    !MarketCodeConstant.IsExchangeIndex(marketCode))
                {
                    if (isForeignExchangeSpot && ShowFXCPR)
                    {
                        prodCode = GetFXCPRProdCode(prodCode);
                    }
                    else if (KlineBusinessType == BusinessType.Forward || KlineBusinessType == BusinessType.Swap)
                    {
                        prodCode = GetBusinessProdCode(prodCode);
                    }
                    else
                    {
                        prodCode = GetMainProdCode(prodCode);
                    }
                    newMarketCode = await Task.Run(() => GetFXCFESMarketCode(prodCode, marketCode));
                }
                else
                {
                    newMarketCode = await Task.Run(() => GetFXCFESMarketCode(prodCode, marketCode));
                }

                // An empty resolution result keeps the requested market code.
                if (!string.IsNullOrEmpty(newMarketCode))
                {
                    marketCode = newMarketCode;
                }

                QuoteSnapshot quoteSnapshot = null;
                // Snapshot failures are swallowed; with a null snapshot the name and display code
                // fall back to the product code and the price and total fields fall back to zero.
                try
                {
                    quoteSnapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketCode);
                    if (quoteSnapshot == null)
                        quoteSnapshot = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode));
                }
                catch
                {
                }

                // The resolved pair is subscribed and stored, so the next switch unsubscribes
                // exactly this pair.
                QuoteUtil.SubscribeQuote(this, prodCode, marketCode);
                currentProdCode = prodCode;
                currentProdName = quoteSnapshot?.Name ?? currentProdCode;
                displayProdCode = quoteSnapshot?.DisplayProdCode ?? currentProdCode;
                currentMarketCode = marketCode;
                // Cleared so that no quote from the previous product remains before the reload.
                latestQuoteData = null;
                stockChartType = chartType;
                changeBasePrice = quoteSnapshot?.ChangeBasePrice ?? 0;
                lastTotalAmount = quoteSnapshot?.TotalAmount ?? 0M;
                lastTotalBalance = quoteSnapshot?.TotalBalance ?? 0M;
                //交易时段
                tradeSections = quoteSnapshot?.MarketInfo?.TradeSections;
                //交易状态
                tradeStatus = quoteSnapshot?.TradeStatus ?? default;

                // Spot markets never show the turnover ratio; other markets show it only when the
                // indicator is configured for the resolved codes.
                if (MarketCategoryType == MarketCategoryType.Spot)
                {
                    ShowTurnoverRatioInfo = false;
                }
                else
                {
                    ShowTurnoverRatioInfo =
                        ComponentFieldsConfigOper.Instance.ExistsIndicator(VolIndicator.TurnoverRatio, currentMarketCode,
                            currentProdCode);
                }

                // Unlike the flags above, this uses the resolved market code: true only for FXCFES
                // or CJFX markets that are not exchange indices.
                ShowFinalPriceInfo =
                    currentMarketCode != null && (MarketCodeConstant.IsFXCFES(currentMarketCode) ||
                                                  MarketCodeConstant.IsCJFX(currentMarketCode)) &&
                    !MarketCodeConstant.IsExchangeIndex(currentMarketCode);

                // The reload runs only after every field above is set, and the title panel then
                // receives the same snapshot.
                ReloadChart(false);

                UpdateTitlePanel(quoteSnapshot);
                quoteSnapshot = null;
            }
            catch (Exception e)
            {
                // Fields assigned before a failure keep their new values, so the control can be
                // left partly switched.
                QuoteLogger.Logger.LogException(e, "Failed to change product", default(HSLogLevel));
            }
        }

        /// <summary>
        /// Loads bars for a fixed date range using the period in stockChartType; a period that
        /// does not parse as a KLinePeriod leaves the chart unchanged.
        /// </summary>
        private async void LoadChart(QuoteCode value, DateTime startDate, DateTime endDate)
        {
            if (value == null)
                return;

            QuoteSnapshot quoteSnapshot = null;
            try
            {
                // Only the cache is consulted here; there is no fallback to GetSnapshot as in
                // ChangeProduct.
                quoteSnapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(value.ProdCode, value.MarketCode);
            }
            catch
            {

            }

            // These fields are overwritten without unsubscribing the previous product or
            // subscribing the new one.
            currentProdCode = value.ProdCode;
            currentProdName = quoteSnapshot?.Name ?? currentProdCode;
            displayProdCode = quoteSnapshot?.DisplayProdCode ?? currentProdCode;
            currentMarketCode = value.MarketCode;
            changeBasePrice = quoteSnapshot?.ChangeBasePrice ?? 0M;
            IsFutureData = currentMarketCode != null && MarketCodeConstant.IsFutureData(currentMarketCode);
            IsMMCFESBuyBack = currentMarketCode != null && MarketCodeConstant.IsMMCFESBuyBack(currentMarketCode);
            MarketCategoryType = await ComponentFieldsConfigOper.Instance.GetMarketCategory(marketCode: currentMarketCode, prodCode: currentProdCode);
            if (Enum.TryParse<KLinePeriod>(stockChartType.ToString(), out KLinePeriod period))
            {
                var kLineInfos = await Task.Run(() =>
                {
                    // The range runs from startDate's value times 1000000 to endDate's value times
                    // 1000000 plus 235959, so bars carrying any six-digit suffix up to 235959 on
                    // endDate are included.
                    var result = QuaberixContext.QuoteAdapter.GetKLineByRange(currentProdCode, currentMarketCode, startDate.ToDate() * 1000000L,
                        endDate.ToDate() * 1000000L + 235959, period);
                    return result;
                });

                // Symbol is set only after InitChart, and only when the period parsed.
                InitChart(currentProdName, currentProdCode, currentMarketCode, kLineInfos, stockChartType, false);
                Symbol = value.ProdCode;
            }
        }

        private async void LoadMaSeries(ModulusFE.VarietyInfo varietyInfo)
        {
            try
            {
                if (Enum.TryParse<KLinePeriod>(stockChartType.ToString(), out var period))
                {
                    // The count is used as a number of days back: 30 loads from 30 days ago
                    // through today, and zero or a negative value loads one day.
                    var kLinePeriod = StockChartProperties.GetKLineDataCount(this);
                    var kLines = await Task.Run(() =>
                    {
                        return QuaberixContext.QuoteAdapter.GetKLineByRange(varietyInfo.ProdCode, varietyInfo.MarketCode,
                            DateTime.Now.AddDays(kLinePeriod <= 0 ? -1 : -kLinePeriod).ToDate() * 1000000L, DateTime.Now.ToDate() * 1000000L + 235959, period);
                    });
                    // When no bars come back, no series is added and the instrument is not
                    // subscribed.
                    if (kLines != null && kLines.Count > 0)
                    {
                        // The dictionary and series keys keep only the text before the first dot
                        // of the market code; a null or empty code becomes an empty string.
                        var varietyInfoMarketCode = string.IsNullOrEmpty(varietyInfo.MarketCode)
                            ? string.Empty
                            : varietyInfo.MarketCode.Split('.')[0];
                        var snapshot =
                            QuaberixContext.QuoteAdapter.GetSnapshotByCache(varietyInfo.ProdCode,
                                varietyInfo.MarketCode);
                        // The name is copied from the snapshot before the key is built, so the key
                        // includes the snapshot name when one exists.
                        if (snapshot == null)
                            snapshot = await Task.Run(() =>
                            {
                                return QuaberixContext.QuoteAdapter.GetSnapshot(varietyInfo.ProdCode,
                                    varietyInfo.MarketCode);
                            });
                        if (snapshot != null)
                        {
                            varietyInfo.Name = snapshot.Name;
                        }

                        string varietyInfoKey =
                            currentVariety.GetVarietyInfoKey(varietyInfo.ProdCode, varietyInfo.Name,
                                varietyInfoMarketCode);
                        var series = Chart.AddOHLCSeries(varietyInfoKey, mainPanel.Index, true);
                        // Only element 3 of the returned series group carries the instrument info
                        // and its visibility.
                        series[3].VarietyInfo = varietyInfo;
                        series[3].Visible = varietyInfo.Visible;
                        // TryAdd keeps the first entry for a duplicate code; ChangeProduct clears
                        // this map when it unsubscribes the overlays.
                        codeSeriesDict.TryAdd(new QuoteCode(varietyInfo.ProdCode, varietyInfoMarketCode), series);
                        // One colour is taken per overlay and applied to every series in the
                        // group, so up and down candles look the same.
                        var thisColor = colorFactory.VarietyUnique;
                        foreach (var item in series)
                        {
                            item.IsSuperposition = true;

                            // Precision comes from the first bar and falls back to 2 when it has
                            // none.
                            item.Pricesion = kLines.FirstOrDefault()?.PricePricesion ?? 2;
                            item.CandleUpOutlineColor = thisColor;
                            item.CandleDownOutlineColor = thisColor;
                            item.UpColor = thisColor;
                            item.DownColor = thisColor;
                            item.StrokeColor = thisColor;
                            item.CandleUpOutlineColor = thisColor;
                            // These market types always use the default series type for overlays,
                            // whatever currentSeriesType is.
                            item.SeriesType = (IsExchangeIndex || IsCITICBondFutures || IsNEEQConvertibleBond || IsCCCCIFutures) ? default(SeriesTypeEnum) : currentSeriesType;
                        }

                        // Bars are appended in the order returned, all under the same overlay key.
                        for (var index = 0; index < kLines.Count; index++)
                        {
                            var item = kLines[index];
                            Chart.AppendSuperPositionOHLCValues(varietyInfoKey, item.DateTime, item.OpenPrice.ToDouble(),
                                item.HighPrice.ToDouble(), item.LowPrice.ToDouble(), item.ClosePrice.ToDouble());
                        }

                        Chart.Update(false);
                        // Subscription uses the full market code, whereas the dictionary key uses
                        // the shortened one.
                        QuoteUtil.SubscribeQuote(this, varietyInfo.ProdCode, varietyInfo.MarketCode);
                    }
                }

            }
            catch (Exception ex)
            {
                // A failure here is only logged; a series already added to the chart before the
                // failure stays in place.
                QuoteLogger.Logger.LogException(ex, "Failed to load overlay series", default(HSLogLevel));
            }
        }
        #endregion
    }
}
