/*
 * Turns quote snapshots into points on an intraday trend chart. AddSnapShot is the entry point: it
 * updates the trade-status text, screens each snapshot by product, status and time, and rounds its
 * time up to a minute slot. It then derives that minute's volume and turnover from cumulative
 * totals and appends price, average, volume and related series to Chart. Two pieces of state span
 * calls. The first is the running base totals (totalVolume, totalBalance, minuteVolume,
 * minuteBalance, totalVolumeWithAfterMarket, drawnAfterMarketVolume). The second is the
 * after-market period, which UpdateChartTradePeriods takes off the chart and UpdateChartEndData
 * later puts back or drops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using QUABERIX.QuoteAdapter.QuoteCommon;
using ModulusFE;
using GridView = System.Windows.Controls.GridView;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using ListView = System.Windows.Controls.ListView;
using Orientation = System.Windows.Controls.Orientation;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Data;
using QUABERIX.Common.Keys;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTrendChart : ComponentBase, IHandle<ThemeChangedMessage>, IHandle<MenuChangeMessage>,
        IHandle<QFormulaMessage>, IDisposable, ITradeMarkerDisplayChart
    {
        /// <summary>
        /// 加工最后最小周期节点
        /// </summary>
        /// <param name="isShowBs"></param>
        private void UpdateChartTradePeriods(bool isShowBs)
        {
            // The stored period is cleared first, so it stays null unless the current last period
            // qualifies as the after-market period.
            afterMarketPeriod = null;
            if (GetChartPeriods() != null)
            {
                // Only the last period is checked. It counts as the after-market period when it
                // starts between 15:00 and 15:30 inclusive, for example a period starting at
                // 15:05.
                var t = GetChartPeriods().LastOrDefault();
                if (t.StartTime.TimeOfDay >= new TimeSpan(15, 00, 00) &&
                    t.StartTime.TimeOfDay <= new TimeSpan(15, 30, 00))
                {
                    // With isShowBs set, the period stays on the chart only when
                    // IsRefreshAfterMarketQuoteSnapshot is also on. Without isShowBs it is always
                    // removed.
                    if (isShowBs)
                    {
                        if (!IsRefreshAfterMarketQuoteSnapshot)
                        {
                            // When that period is not shown, remove it from the chart. It is kept
                            // in afterMarketPeriod so it can be appended again later.
                            GetChartPeriods().Remove(t);
                            isAfterMarketPeriodShown = false;
                        }
                        else
                        {
                            isAfterMarketPeriodShown = true;
                        }
                    }
                    else
                    {
                        GetChartPeriods().Remove(t);
                        isAfterMarketPeriodShown = false;
                    }
                    // Set in every branch so UpdateChartEndData can add the same period back or
                    // drop it.
                    afterMarketPeriod = t;
                }
            }
        }

        /// <summary>
        /// Adds the after-market period back to the chart, or reloads the chart without it. The
        /// numeric arguments become the new volume bases. AddSnapShot passes only the flag, so they
        /// are 0 there.
        /// </summary>
        private void UpdateChartEndData(bool requireDelete, decimal totalAmount = 0, decimal businessAmountAfterMarket = 0)
        {
            if (!IsRefreshAfterMarketQuoteSnapshot)
            {

                // With after-market refreshing off, neither branch runs, and the period removed
                // earlier stays off the chart.
                return;
            }
            if (requireDelete)
            {
                // It is appended once. isAfterMarketPeriodShown stops a second pass, and it needs
                // at least one stored snapshot point.
                if (!isAfterMarketPeriodShown && afterMarketPeriod != null && snapshotTrendPoints.Count > 0)
                {
                    Chart.TradePeriods.Add(afterMarketPeriod);

                    var suffixKey = CreatePercentSeriesName();


                    var indexTime = afterMarketPeriod.StartTime;
                    // The period's start label is added only to an empty label list. After that,
                    // labels go at each whole hour after the start that is still before the end,
                    // then at the end. For 15:00 to 15:30 this gives just 15:00 (if the list was
                    // empty) and 15:30.
                    if (!Chart.UserXAxisLabels.Any())
                        Chart.UserXAxisLabels.Add(afterMarketPeriod.StartTime);
                    for (var t = afterMarketPeriod.StartTime.AddHours(1); t < afterMarketPeriod.EndTime; t = t.AddHours(1))
                    {
                        Chart.UserXAxisLabels.Add(t);
                    }
                    Chart.UserXAxisLabels.Add(afterMarketPeriod.EndTime);
                    // Puts a null placeholder in each series every TimeGap seconds, end included,
                    // so the x axis covers the period before any data arrives. With TimeGap 60 and
                    // 15:00 to 15:30, that is 31 slots per series.
                    while (indexTime <= afterMarketPeriod.EndTime)
                    {
                        if (this.volumeSeries != null)
                            Chart.AppendVolumeValue(Chart.Symbol, indexTime, null);

                        if (this.positionSeries != null)
                            Chart.AppendValue(Chart.Symbol, indexTime, null);
                        if (isFutureData)
                            Chart.AppendExtraValue(SeriesKeys.OpenInterestSeriesName, indexTime, null);
                        Chart.AppendValue(suffixKey, indexTime, null);
                        Chart.AppendValue(SeriesKeys.LastPriceColSeriesName, indexTime, null);
                        Chart.AppendExtraValue(SeriesKeys.ChangeDecerySeriesName, indexTime, null);
                        Chart.AppendExtraValue(SeriesKeys.ChangeRatioSeriesName, indexTime, null);
                        indexTime = indexTime.AddSeconds(TimeGap);
                    }
                    // Resets the cumulative bases so the next after-market snapshot's minute
                    // volume is measured from these values, not from the regular session's totals.
                    totalVolumeWithAfterMarket = totalAmount;
                    minuteVolume = 0;
                    drawnAfterMarketVolume = businessAmountAfterMarket;
                    totalVolume = totalVolumeWithAfterMarket;
                    Chart.Update();
                    isAfterMarketPeriodShown = true;
                }
            }
            else
            {
                // The other direction: a shown after-market period is discarded by reloading the
                // chart. Both fields are cleared so the add branch cannot re-add it until
                // UpdateChartTradePeriods finds it again.
                if (isAfterMarketPeriodShown && afterMarketPeriod != null)
                {
                    ReloadChart();
                    isAfterMarketPeriodShown = false;
                    afterMarketPeriod = null;

                }
            }
        }

        /// <summary>
        /// Chooses the volume axis unit from the volume series' maximum. For example, a maximum of
        /// 2,500,000 falls in the middle band: values are divided by 10000 and labelled with the
        /// QUOTE04_AMOUNT_UNIT_WAN key.
        /// </summary>
        private void UpdateVolume()
        {
            if (volumeSeries == null) return;
            // The bands are below 100000 (no scaling), below 100000000, and everything at or above
            // that.
            if (volumeSeries.Max < 100000)
            {
                Chart.VolumePostfixLetter = "";
                Chart.VolumeDivisor = 1;
            }
            else if (volumeSeries.Max < 100000000)
            {
                Chart.VolumePostfixLetter = CSI18NKeys.QUOTE04_AMOUNT_UNIT_WAN;
                Chart.VolumeDivisor = 10000;
            }
            else
            {
                Chart.VolumePostfixLetter = CSI18NKeys.QUOTE04_AMOUNT_UNIT_HUNDRED_MILLION;
                Chart.VolumeDivisor = 100000000;
            }
        }

        /// <summary>
        /// Maps a trade status to a localization key. Halt and NoTrade share one key, and any
        /// unlisted status gives an empty string.
        /// </summary>
        private string GetTradeStatus(TradeStatus status)
        {
            string tradeStatusText = "";
            switch (status)
            {
                case TradeStatus.Trade:
                    tradeStatusText = CSI18NKeys.QUOTE04_TRADESTATUS_TRADING;
                    break;
                case TradeStatus.Break:
                    tradeStatusText = CSI18NKeys.QUOTE04_TRADESTATUS_REST;
                    break;
                case TradeStatus.CollectBid:
                    tradeStatusText = CSI18NKeys.QUOTE04_TRADESTATUS_AUC;
                    break;
                case TradeStatus.PosTrade:
                    tradeStatusText = CSI18NKeys.QUOTE01_CLOSEDQUOTE;
                    break;
                case TradeStatus.Suspend:
                    tradeStatusText = CSI18NKeys.QUOTE04_TRADESTATUS_SUSPEND;
                    break;
                case TradeStatus.Halt:
                    tradeStatusText = CSI18NKeys.QUOTE04_TRADESTATUS_HALT;
                    break;
                case TradeStatus.NoTrade:
                    tradeStatusText = CSI18NKeys.QUOTE04_TRADESTATUS_HALT;
                    break;
                case TradeStatus.EndTrade:
                    tradeStatusText = CSI18NKeys.QUOTE04_TRADESTATUS_END;
                    break;
                case TradeStatus.Start:
                    tradeStatusText = CSI18NKeys.QUOTE01_MARKETCLOSED;
                    break;
                case TradeStatus.Stop:
                    tradeStatusText = CSI18NKeys.QUOTE04_TRADESTATUS_DELISTING;
                    break;
                case TradeStatus.CCALL:
                    tradeStatusText = CSI18NKeys.QUOTE04_TRADESTATUS_AUCPRICE;
                    break;
                case TradeStatus.VOLA:
                    tradeStatusText = CSI18NKeys.QUOTE04_TRADESTATUS_FLUCTUATION;
                    break;
                default:
                    break;
            }

            return tradeStatusText;

        }
        /// <summary>
        /// Only the chart's own product updates the status label. Snapshots of superposed products
        /// are ignored here.
        /// </summary>
        private void UpdateCurrentTrade(QuoteSnapshot snapshot)
        {
            if (trendTradeStatus != null && snapshot.ProdCode == ProductCode)
            {
                // Market codes starting with these prefixes get a blank status. Because
                // "SH_HKconnect10RMB" also starts with "SH_HKconnect", the extra check sends those
                // codes to the mapped status instead.
                if (snapshot.MarketCode.StartsWith("OF") ||
                snapshot.MarketCode.StartsWith("TC") ||
                (snapshot.MarketCode.StartsWith("SH_HKconnect") && !snapshot.MarketCode.StartsWith("SH_HKconnect10RMB")) ||
                (snapshot.MarketCode.StartsWith("SZ_HKconnect") && !snapshot.MarketCode.StartsWith("SZ_HKconnect10RMB")) ||
                (snapshot.MarketCode.StartsWith("SZ_SZSE_MF") && !snapshot.MarketCode.StartsWith("SZ_SZSE_ETF")) ||
                (snapshot.MarketCode.StartsWith("SH_SSE_MF") && !snapshot.MarketCode.StartsWith("SH_SSE_ETF")))
                {
                    trendTradeStatus.TradeStatus = "";
                }
                else
                {
                    trendTradeStatus.TradeStatus = GetTradeStatus(snapshot.TradeStatus);
                }
            }
        }
        /// <summary>
        /// Returns true for Break and Trade snapshots, except that a Hong Kong Trade snapshot at or
        /// after HKFilterTime returns false. A true result makes AddSnapShot stop early.
        /// </summary>
        private bool FilterHk(QuoteSnapshot product)
        {
            if (MarketCodeConstant.IsHKData(product.Mic))
            {
                if (product.DataTime.TimeOfDay >= HKFilterTime &&
                    product.TradeStatus == TradeStatus.Trade)
                {
                    return false;
                }
            }
            return product.TradeStatus == TradeStatus.Break || product.TradeStatus == TradeStatus.Trade;
        }
        /// <summary>
        /// bussinessAmount, when nonzero, replaces totalVolume as the base that the minute's volume
        /// is measured from. lastAmount is added to that base when a new minute starts.
        /// </summary>
        public void AddSnapShot(QuoteSnapshot product, decimal bussinessAmount = 0, decimal lastAmount = 0)
        {
            try
            {
                if (Chart == null || product == null) return;
                // The status label is updated before the symbol, status and product checks, so
                // even a snapshot that is later dropped still changes the label.
                UpdateCurrentTrade(product);
                if (string.IsNullOrEmpty(Chart.Symbol) || product.TradeStatus == TradeStatus.NoTrade) return;
                // When a stock key is set, snapshots for any other code or market are dropped.
                // This also drops superposed products.
                if (StockCodeKey != null)
                {
                    if (product.ProdCode != StockCodeKey.ProdCode ||
                       product.MarketCode != StockCodeKey.MarketCode)
                    {
                        return;
                    }
                }
                #region 判断逻辑
                // Every Break or Trade snapshot that FilterHk accepts ends here. For the main
                // product, the first one sets isHKClosingAuction and, in one-day view, calls
                // OnHKExchangeRest. Repeats change nothing.
                if (FilterHk(product))
                {
                    if (product.ProdCode != ProductCode) return;
                    if (!isHKClosingAuction)
                    {
                        if (DisplayDays == 1)
                        {
                            OnHKExchangeRest();
                        }
                        isHKClosingAuction = true;
                    }
                    return;
                }
                else
                {
                    // The first main-product snapshot that FilterHk rejects after that flag was
                    // set reloads the chart and is not plotted itself.
                    if (isHKClosingAuction)
                    {
                        if (product.ProdCode != ProductCode) return;
                        isHKClosingAuction = false;
                        ReloadChart();
                        return;
                    }
                }
                #endregion

                #region 计算是否需要收盘拍卖流下面的数据
                // A CCALL status forces the after-market period back onto the chart. Other
                // statuses use requireEndDataDelete, which can also remove it.
                if (product.TradeStatus == TradeStatus.CCALL)
                {
                    UpdateChartEndData(true);
                }
                else
                {
                    UpdateChartEndData(requireEndDataDelete);
                }
                #endregion

                DateTime dateTime;
                if (product.TradeStatus == TradeStatus.CollectBid)
                {
                    // A CollectBid snapshot with a zero last price skips this block, stores its
                    // total below, and then returns there.
                    if (decimal.Zero != product.LastPrice)
                    {
                        dateTime = product.DataTime;
                        // Rounds up to the next minute slot: 09:24:37.5 becomes 09:25:00, and
                        // 09:24:00 becomes 09:25:00 too.
                        dateTime = dateTime.AddSeconds(-dateTime.Second).AddMilliseconds(-dateTime.Millisecond).AddMinutes(1);
                        if (Chart.DisplayCollectBid && Chart.BeforeCollectBidPeriod.Contains(dateTime))
                        {
                            Chart.AppendCollectBidValue(LastPriceColSeriesName, dateTime, Convert.ToDouble(product.LastPrice));
                            // Bid and offer depth are summed. With bids totalling 500 and offers
                            // 300, "BidAmount" gets 300 and "BidAmountSub" gets 200.
                            var bidAll = product.BidInfos.Select(b => b.Amount).Sum();
                            var offerAll = product.OfferInfos.Select(b => b.Amount).Sum();
                            if (ShowBidAmount)
                            {
                                Chart.AppendCollectBidValue("BidAmount", dateTime, Math.Min(bidAll, offerAll));
                                Chart.AppendCollectBidValue("BidAmountSub", dateTime, Math.Abs(bidAll - offerAll));
                            }
                        }
                        else
                        {
                            TraderCollectBid(product);
                        }
                        Chart.Update();
                        // The auction snapshot is drawn and the update stops, so no minute volume
                        // or trend point is recorded for it.
                        return;
                    }
                }

                if (Chart != null && !Chart.ShowInfoPanelAndCrossHairs)
                {
                    // Runs only when the crosshair sits at the origin or on the last valid record,
                    // so a user inspecting an earlier point is not disturbed.
                    if (Chart.CrossHairsPosition == new System.Windows.Point(0.0, 0.0) ||
                            Chart.GetReverseXInternal(Chart.CrossHairsPosition.X) + Chart.FirstVisibleRecord ==
                            Chart.LastValidValueIndex)
                    {
                        TraderCollectBid(product);
                    }
                }

                // A snapshot repeating the last stored cumulative total is skipped. For example,
                // with a stored 12000, a snapshot of 11500 regular plus 500 after-market adds
                // nothing.
                if (!this._hasCustomerPositionPanel && StockChartProperties.GetHasVolume(this) && decimal.Zero != product.TotalAmount)
                {
                    if (this.totalVolumeWithAfterMarket == product.TotalAmount + product.BusinessAmountAfterMarket)
                        return;
                }
                // During CCALL, nothing is redrawn unless the after-market amount has grown past
                // what is already plotted.
                if (product.TradeStatus == TradeStatus.CCALL && this.drawnAfterMarketVolume >= product.BusinessAmountAfterMarket)
                {
                    return;
                }
                // Stored before the status returns below, so the duplicate check above also
                // applies to statuses that are never drawn.
                totalVolumeWithAfterMarket = product.TotalAmount + product.BusinessAmountAfterMarket;

                // These statuses return here after the cumulative total is stored, so nothing
                // below is drawn for them. Hong Kong trading quotes go on to their placement
                // branch below.
                if (product.TradeStatus == TradeStatus.CollectBid ||
                    (product.TradeStatus == TradeStatus.Trade && !MarketCodeConstant.IsHKData(product.Mic)) ||
                    product.TradeStatus == TradeStatus.Break)
                {
                    return;
                }

                // Stop pins the point to the minute of the chart's last record. It subtracts a
                // minute, then rounds up, so 14:59:30 becomes 14:58:30, then 14:59:00. With no
                // records, the default timestamp ends the update.
                if (product.TradeStatus == TradeStatus.Stop)
                {
                    dateTime = Chart.GetTimestampByIndex(Chart.RecordCount - 1).GetValueOrDefault();
                    if (dateTime == DateTime.MinValue)
                    {
                        return;
                    }
                    dateTime = dateTime.AddMinutes(-1);
                    dateTime = dateTime.AddSeconds(-dateTime.Second).AddMilliseconds(-dateTime.Millisecond).AddMinutes(1);
                }
                else if (product.TradeStatus == TradeStatus.PosTrade && product.TradeMinutes == 0)
                {
                    if (GetChartPeriods() == null)
                    {
                        QuoteLogger.Logger.LogWarn("======chartPeriods为空！");
                        return;
                    }
                    dateTime = GetChartPeriods().Min(c => c.StartTime);
                }
                else if ((MarketCodeConstant.IsHKData(product.Mic)) &&
                         product.TradeStatus == TradeStatus.Trade &&
                         product.DataTime.TimeOfDay >= HKFilterTime)
                {
                    if (GetChartPeriods() == null)
                    {
                        QuoteLogger.Logger.LogWarn("======chartPeriods为空！");
                        return;
                    }
                    dateTime = GetChartPeriods().Min(c => c.StartTime);
                }
                else
                {
                    dateTime = product.DataTime;
                    dateTime = dateTime.AddSeconds(-dateTime.Second).AddMilliseconds(-dateTime.Millisecond).AddMinutes(1);
                }

                // Superposed products only append their last price to their own series and return
                // before the main product's volume bases or stored points are touched.
                if (product.ProdCode != ProductCode)
                {
                    if (!Chart.TradePeriods.Any(x => x.StartTime <= dateTime && x.EndTime >= dateTime))
                    {
                        return;
                    }
                    // The series is first looked up by a variety key made from the code, the name
                    // and the market code up to its first '.'. If that fails, it is looked up by
                    // the bare product code.
                    var series = Chart.GetSeriesByName(SuperposedVarieties.GetVarietyInfoKey(product.ProdCode, product.Name,
                        product.MarketCode.Split('.')[0]));
                    if (series == null)
                    {
                        series = Chart.GetSeriesByName(product.ProdCode);
                    }
                    if (series == null)
                    {
                        return;
                    }
                    Chart.AppendValue(series.Name, dateTime, product.LastPrice.ToDouble());
                    Chart.FirstVisibleRecord = 0;
                    Chart.Update();
                    return;
                }

                // A time slot outside every trade period, after-market period included, is not
                // plotted.
                if (!Chart.TradePeriods.Any(x => x.StartTime <= dateTime && x.EndTime >= dateTime))
                {
                    return;
                }
                // A later slot than the last stored one means the previous minute is finished. Its
                // amounts go into the bases and the minute accumulators restart. For example,
                // totalVolume 10000 plus minuteVolume 300 gives 10300.
                if (AllProductInfoRecentOne.DateTime < dateTime)
                {
                    if (decimal.Zero != bussinessAmount)
                    {
                        // A caller-supplied base takes precedence. Otherwise the running base
                        // totalVolume absorbs the finished minute's amount.
                        bussinessAmount += lastAmount;
                    }
                    else
                    {
                        // When the new snapshot's cumulative amount is 10450, the minute volume
                        // computed below becomes 150.
                        totalVolume += minuteVolume;
                    }

                    totalBalance += minuteBalance;
                    minuteBalance = decimal.Zero;
                    minuteVolume = decimal.Zero;
                }

                // 保存当前记录的上一个值
                var tempAvg = AllProductInfoRecentOne.AvgPrice;
                // The previous price and average are kept as fallbacks for when this snapshot
                // reports zero.
                var tempPrice = AllProductInfoRecentOne.Price;
                AllProductInfoRecentOne = product.ToTrend();
                // The stored time is the rounded slot, not the raw snapshot time. Later snapshots
                // in the same minute compare equal and do not restart the accumulators.
                AllProductInfoRecentOne.DateTime = dateTime;

                if (decimal.Zero != bussinessAmount)
                {
                    // Minute volume is the cumulative amount, after-market included, minus the
                    // chosen base. Minute turnover uses totalBalance the same way.
                    minuteVolume = product.TotalAmount + product.BusinessAmountAfterMarket - bussinessAmount;
                }
                else
                {
                    minuteVolume = product.TotalAmount + product.BusinessAmountAfterMarket - totalVolume;
                }

                minuteBalance = product.TotalBalance - totalBalance;

                // 添加记录
                if (snapshotTrendPoints.ToList().Exists(x => x.DateTime == dateTime))
                {
                    // A repeat snapshot for a minute overwrites the amount, price, average and
                    // turnover. The rise, fall and position values from the first snapshot of that
                    // minute are kept.
                    var trendinfo = snapshotTrendPoints.FirstOrDefault(x => x.DateTime == dateTime);
                    trendinfo.Amount = minuteVolume;
                    trendinfo.Price = product.LastPrice;
                    trendinfo.AvgPrice = product.WAvgPrice;
                    trendinfo.Balance = minuteBalance;
                }
                else
                {
                    snapshotTrendPoints.Add(new TrendInfo
                    {
                        Amount = minuteVolume,
                        DateTime = dateTime,
                        Price = product.LastPrice,
                        AvgPrice = product.WAvgPrice,
                        IndexFallTrend = product.IndexFallTrend,
                        IndexRiseTrend = product.IndexRiseTrend,
                        Position = product.Position,
                        Balance = minuteBalance
                    });
                }
                #region chart处理

                try
                {
                    if (product.TradeStatus == TradeStatus.CCALL)
                    {
                        // During CCALL, the volume bar shows only the after-market amount added
                        // since the last draw. For example, 800 after-market with 500 drawn
                        // appends 300 and records 800 as drawn.
                        var tStampDif = product.BusinessAmountAfterMarket - drawnAfterMarketVolume;
                        if (volumeSeries != null)
                        {

                            // Amount: 量数据
                            switch (VolRibbonValues)
                            {
                                case VolIndicator.Amount:
                                    Chart.AppendVolumeValue(Chart.Symbol, dateTime, tStampDif.ToDouble());
                                    break;
                                case VolIndicator.Balance:
                                    Chart.AppendVolumeValue(Chart.Symbol, dateTime, minuteBalance.ToDouble());
                                    break;
                                default: break;
                            }
                            // The drawn total advances only when a volume series exists, and it
                            // also advances in Balance mode.
                            drawnAfterMarketVolume = product.BusinessAmountAfterMarket;
                        }
                    }
                    else
                    {
                        if (volumeSeries != null)
                        {
                            // Only the Amount and Balance modes append a volume bar. Any other
                            // mode appends nothing here.
                            switch (VolRibbonValues)
                            {
                                case VolIndicator.Amount:
                                    Chart.AppendVolumeValue(Chart.Symbol, dateTime, minuteVolume.ToDouble());
                                    break;
                                case VolIndicator.Balance:
                                    Chart.AppendVolumeValue(Chart.Symbol, dateTime, minuteBalance.ToDouble());
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed volume append is logged and the price series below are still
                    // appended.
                    QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteTrendChart");
                }
                var suffixKey = CreatePercentSeriesName();

                // When skipSnapshotAverageLine is set, none of the series below are appended. Only
                // the volume bar and the stored point are updated.
                if (!this.skipSnapshotAverageLine)
                {
                    if (product.TradeStatus != TradeStatus.CCALL)
                    {
                        // A zero average falls back to the previous average, then to a nonzero
                        // pre-settlement price for futures and options, then to the previous
                        // close. Index products append no average in that case.
                        if (product.WAvgPrice == (decimal)0)
                        {
                            if (CategoryEnum != MarketCategoryEnum.Index)
                            {
                                if (decimal.Zero != tempAvg)
                                {
                                    Chart.AppendValue(suffixKey, dateTime, tempAvg.ToDouble());
                                }
                                else
                                {
                                    if ((CategoryEnum == MarketCategoryEnum.Futures || CategoryEnum == MarketCategoryEnum.Option) && product.PreSettlementPrice != decimal.Zero)
                                    {
                                        Chart.AppendValue(suffixKey, dateTime, product.PreSettlementPrice.ToDouble());
                                    }    
                                    else
                                    {
                                        Chart.AppendValue(suffixKey, dateTime, product.PreClose.ToDouble());
                                    }
                                }
                                HasWavgSeries = true;
                            }
                        }
                        else
                        {
                            Chart.AppendValue(suffixKey, dateTime, product.WAvgPrice.ToDouble());
                            HasWavgSeries = true;
                        }
                    }

                    if (isFutureData)
                    {
                        Chart.AppendExtraValue(SeriesKeys.OpenInterestSeriesName, dateTime, (double)product.Position);
                    }

                    if (VolRibbonValues != VolIndicator.Balance)
                    {
                        // The turnover line is appended only when the volume ribbon is not already
                        // showing turnover and no position panel is present.
                        if (!_hasPositionPanel && !_hasSecondPositionPanel && _hasCustomerPositionPanel == false)
                        {
                            Chart.AppendExtraValue(SeriesKeys.BalanceSeriesName, dateTime, minuteBalance.ToDouble());
                        }
                    }

                    Chart.AppendExtraValue(SeriesKeys.ChangeDecerySeriesName, dateTime, product.Change.ToDouble());
                    Chart.AppendExtraValue(SeriesKeys.ChangeRatioSeriesName, dateTime, product.ChangePct.ToDouble());
                    // A zero last price falls back in this order: the previous price, then a
                    // nonzero pre-settlement price for futures or option market codes, then the
                    // previous close. The check uses the market code here and the category above.
                    if (product.LastPrice == 0)
                    {
                        if (tempPrice != 0)
                        {
                            Chart.AppendValue(SeriesKeys.LastPriceColSeriesName, dateTime, tempPrice.ToDouble());
                        }
                        else if (MarketCodeConstant.IsFutureOrOptionData(product.MarketCode) && decimal.Zero != product.PreSettlementPrice)
                        {
                            Chart.AppendValue(SeriesKeys.LastPriceColSeriesName, dateTime, product.PreSettlementPrice.ToDouble());
                        }
                        else
                        {
                            Chart.AppendValue(SeriesKeys.LastPriceColSeriesName, dateTime, product.PreClose.ToDouble());
                        }
                    }
                    else
                    {
                        Chart.AppendValue(SeriesKeys.LastPriceColSeriesName, dateTime, product.LastPrice.ToDouble());
                    }
                    if (positionSeries != null)
                    {
                        Chart.AppendValue(Chart.Symbol, dateTime, (double)product.Position);
                    }
                    #region 涨跌颜色
                    if (this.ColSeries != null)
                    {
                        // For example, a previous close of 3000 with 12 rising and 5 falling gives
                        // a bar value of 3007.
                        if (this.HasRedGreenCol)
                        {
                            // The rise/fall bar value is a base of _preClosePrice plus rise count
                            // minus fall count. Once nonzero counts appear, later zero-count
                            // minutes are still drawn.
                            Chart.AppendValue(SeriesKeys.RedGreenColumnSeriesname, dateTime,
                                _preClosePrice.ToDouble() + product.IndexRiseTrend - product.IndexFallTrend);
                        }
                        else if (product.IndexRiseTrend > 0 || product.IndexFallTrend > 0)
                        {
                            Chart.AppendValue(SeriesKeys.RedGreenColumnSeriesname, dateTime,
                                _preClosePrice.ToDouble() + product.IndexRiseTrend - product.IndexFallTrend);
                            this.HasRedGreenCol = true;
                        }
                    }
                    #endregion
                }

                #endregion


                // Runs after the appends so the volume unit reflects the newest maximum. The view
                // is then scrolled back to the first record and redrawn.
                UpdateVolume();
                Chart.FirstVisibleRecord = 0;
                Chart.Update();
            }
            catch (Exception ex)
            {
                // Any other failure is logged. Counters and points changed before the failure keep
                // their new values.
                QuoteLogger.Logger.LogException(ex, "AddSnapShot");
            }
        }
    }
}
