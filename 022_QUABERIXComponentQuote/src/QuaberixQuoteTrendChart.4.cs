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
            WwUPbXw8tS3 = null;
            if (GetChartPeriods() != null)
            {
                var t = GetChartPeriods().LastOrDefault();
                // Only a last period that starts between 15:00 and 15:30 inclusive is treated as
                // the after-hours period.
                if (t.StartTime.TimeOfDay >= new TimeSpan(15, 00, 00) &&
                    t.StartTime.TimeOfDay <= new TimeSpan(15, 30, 00))
                {
                    if (isShowBs)
                    {
                        if (!Og2PbiClMqt)
                        {
                            // When that period is not shown, remove it from the chart. It is kept
                            // in WwUPbXw8tS3 so it can be appended again later.
                            GetChartPeriods().Remove(t);
                            iEKPbJg8DoA = false;
                        }
                        else
                        {
                            iEKPbJg8DoA = true;
                        }
                    }
                    else
                    {
                        GetChartPeriods().Remove(t);
                        iEKPbJg8DoA = false;
                    }
                    WwUPbXw8tS3 = t;
                }
            }
        }

        private void UpdateChartEndData(bool requireDelete, decimal totalAmount = 0, decimal businessAmountAfterMarket = 0)
        {
            if (!Og2PbiClMqt)
            {

                return;
            }
            if (requireDelete)
            {
                // Append the after-hours period only once, and only when it is not yet shown and
                // some trend data exists.
                if (!iEKPbJg8DoA && WwUPbXw8tS3 != null && lXcPbYlnYT1.Count > 0)
                {
                    Chart.TradePeriods.Add(WwUPbXw8tS3);

                    var suffixKey = CreatePercentSeriesName();


                    var indexTime = WwUPbXw8tS3.StartTime;
                    // Axis labels cover the period start, each whole hour after it, and the end.
                    if (!Chart.UserXAxisLabels.Any())
                        Chart.UserXAxisLabels.Add(WwUPbXw8tS3.StartTime);
                    for (var t = WwUPbXw8tS3.StartTime.AddHours(1); t < WwUPbXw8tS3.EndTime; t = t.AddHours(1))
                    {
                        Chart.UserXAxisLabels.Add(t);
                    }
                    Chart.UserXAxisLabels.Add(WwUPbXw8tS3.EndTime);
                    // Pre-fill every step of the period with null points on all series, so the
                    // axis spans the whole period before any data arrives.
                    while (indexTime <= WwUPbXw8tS3.EndTime)
                    {
                        if (this.V7gPb17y3v0 != null)
                            Chart.AppendVolumeValue(Chart.Symbol, indexTime, null);

                        if (this.vDRPbPtVhJx != null)
                            Chart.AppendValue(Chart.Symbol, indexTime, null);
                        if (RvgPE7XwC9N)
                            Chart.AppendExtraValue(SeriesKeys.OpenInterestSeriesName, indexTime, null);
                        Chart.AppendValue(suffixKey, indexTime, null);
                        Chart.AppendValue(SeriesKeys.LastPriceColSeriesName, indexTime, null);
                        Chart.AppendExtraValue(SeriesKeys.ChangeDecerySeriesName, indexTime, null);
                        Chart.AppendExtraValue(SeriesKeys.ChangeRatioSeriesName, indexTime, null);
                        indexTime = indexTime.AddSeconds(zX8PbrmaEL1);
                    }
                    // Reset the volume bases for the new period so the first after-hours delta is
                    // measured from these totals.
                    cavPEad6eQf = totalAmount;
                    rmVPbDD7W0I = 0;
                    lcLPb5ewTCg = businessAmountAfterMarket;
                    EAUPbxNdvKR = cavPEad6eQf;
                    Chart.Update();
                    iEKPbJg8DoA = true;
                }
            }
            else
            {
                // Leaving after-hours mode rebuilds the chart without the extra period.
                if (iEKPbJg8DoA && WwUPbXw8tS3 != null)
                {
                    ReloadChart();
                    iEKPbJg8DoA = false;
                    WwUPbXw8tS3 = null;

                }
            }
        }

        private void UpdateVolume()
        {
            if (V7gPb17y3v0 == null) return;
            // Unit thresholds: a maximum below 100,000 is shown raw, below 100,000,000 it is
            // divided by 10,000, and otherwise by 100,000,000.
            if (V7gPb17y3v0.Max < 100000)
            {
                Chart.VolumePostfixLetter = "";
                Chart.VolumeDivisor = 1;
            }
            else if (V7gPb17y3v0.Max < 100000000)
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
                // NotTrade shares the halt text.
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
        private void UpdateCurrentTrade(QuoteSnapshot snapshot)
        {
            if (M94PbUsdQpF != null && snapshot.ProdCode == N23PbcgI6YF)
            {
                // These market code prefixes show no trade status. The 10RMB and ETF codes are
                // excluded from the blank rule.
                if (snapshot.MarketCode.StartsWith("OF") ||
                snapshot.MarketCode.StartsWith("TC") ||
                (snapshot.MarketCode.StartsWith("SH_HKconnect") && !snapshot.MarketCode.StartsWith("SH_HKconnect10RMB")) ||
                (snapshot.MarketCode.StartsWith("SZ_HKconnect") && !snapshot.MarketCode.StartsWith("SZ_HKconnect10RMB")) ||
                (snapshot.MarketCode.StartsWith("SZ_SZSE_MF") && !snapshot.MarketCode.StartsWith("SZ_SZSE_ETF")) ||
                (snapshot.MarketCode.StartsWith("SH_SSE_MF") && !snapshot.MarketCode.StartsWith("SH_SSE_ETF")))
                {
                    M94PbUsdQpF.TradeStatus = "";
                }
                else
                {
                    M94PbUsdQpF.TradeStatus = GetTradeStatus(snapshot.TradeStatus);
                }
            }
        }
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
        public void AddSnapShot(QuoteSnapshot product, decimal bussinessAmount = 0, decimal lastAmount = 0)
        {
            try
            {
                if (Chart == null || product == null) return;
                UpdateCurrentTrade(product);
                if (string.IsNullOrEmpty(Chart.Symbol) || product.TradeStatus == TradeStatus.NoTrade) return;
                if (StockCodeKey != null)
                {
                    if (product.ProdCode != StockCodeKey.ProdCode ||
                       product.MarketCode != StockCodeKey.MarketCode)
                    {
                        return;
                    }
                }
                #region 判断逻辑
                // FilterHk returns true for rest or trading statuses, and for Hong Kong trading at
                // or after HKFilterTime it returns false. While it returns true, only the first
                // snapshot of the main product switches the chart into the exchange-rest state;
                // the flag stops this from repeating.
                if (FilterHk(product))
                {
                    if (product.ProdCode != N23PbcgI6YF) return;
                    if (!zGcPbCmkOHC)
                    {
                        if (DisplayDays == 1)
                        {
                            OnHKExchangeRest();
                        }
                        zGcPbCmkOHC = true;
                    }
                    return;
                }
                else
                {
                    // The first non-filtered snapshot after a rest period rebuilds the whole
                    // chart, and that snapshot is not drawn.
                    if (zGcPbCmkOHC)
                    {
                        if (product.ProdCode != N23PbcgI6YF) return;
                        zGcPbCmkOHC = false;
                        ReloadChart();
                        return;
                    }
                }
                #endregion

                #region 计算是否需要收盘拍卖流下面的数据
                // A closing-auction price always requests the after-hours period. Other statuses
                // pass the stored setting instead.
                if (product.TradeStatus == TradeStatus.CCALL)
                {
                    UpdateChartEndData(true);
                }
                else
                {
                    UpdateChartEndData(P6lPbRNrF7F);
                }
                #endregion

                DateTime dateTime;
                if (product.TradeStatus == TradeStatus.CollectBid)
                {
                    if (decimal.Zero != product.LastPrice)
                    {
                        dateTime = product.DataTime;
                        // Minute bucketing: strip seconds and milliseconds, then add one minute,
                        // so a quote at 09:25:37.412 lands on the 09:26:00 point. An exact
                        // 09:25:00 still moves to 09:26:00.
                        dateTime = dateTime.AddSeconds(-dateTime.Second).AddMilliseconds(-dateTime.Millisecond).AddMinutes(1);
                        // Pre-open auction prices go to the collect-bid area only when it is shown
                        // and the bucketed minute falls within it.
                        if (Chart.DisplayCollectBid && Chart.BeforeCollectBidPeriod.Contains(dateTime))
                        {
                            Chart.AppendCollectBidValue(LastPriceColSeriesName, dateTime, Convert.ToDouble(product.LastPrice));
                            var bidAll = product.BidInfos.Select(b => b.Amount).Sum();
                            var offerAll = product.OfferInfos.Select(b => b.Amount).Sum();
                            if (ShowBidAmount)
                            {
                                // The bid amount bar is the smaller of the total bid and offer
                                // sizes. The sub bar is their absolute difference, which is the
                                // unmatched side.
                                Chart.AppendCollectBidValue("BidAmount", dateTime, Math.Min(bidAll, offerAll));
                                Chart.AppendCollectBidValue("BidAmountSub", dateTime, Math.Abs(bidAll - offerAll));
                            }
                        }
                        else
                        {
                            TraderCollectBid(product);
                        }
                        Chart.Update();
                        return;
                    }
                }

                if (Chart != null && !Chart.ShowInfoPanelAndCrossHairs)
                {
                    // Track the live trade only while the crosshair is unset or resting on the
                    // last valid record, so a user's inspected position is not moved.
                    if (Chart.CrossHairsPosition == new System.Windows.Point(0.0, 0.0) ||
                            Chart.GetReverseXInternal(Chart.CrossHairsPosition.X) + Chart.FirstVisibleRecord ==
                            Chart.LastValidValueIndex)
                    {
                        TraderCollectBid(product);
                    }
                }

                if (!this.fejPEBI3ec6 && StockChartProperties.GetHasVolume(this) && decimal.Zero != product.TotalAmount)
                {
                    // Skip a snapshot whose cumulative volume has not changed since the last one
                    // drawn.
                    if (this.cavPEad6eQf == product.TotalAmount + product.BusinessAmountAfterMarket)
                        return;
                }
                // During the closing auction, draw only when after-market volume has grown past
                // the last drawn value.
                if (product.TradeStatus == TradeStatus.CCALL && this.lcLPb5ewTCg >= product.BusinessAmountAfterMarket)
                {
                    return;
                }
                cavPEad6eQf = product.TotalAmount + product.BusinessAmountAfterMarket;

                // These statuses return here after the cumulative total is stored, so nothing
                // below is drawn for them.
                if (product.TradeStatus == TradeStatus.CollectBid ||
                    product.TradeStatus == TradeStatus.Trade ||
                    product.TradeStatus == TradeStatus.Break)
                {
                    return;
                }

                if (product.TradeStatus == TradeStatus.Stop)
                {
                    dateTime = Chart.GetTimestampByIndex(Chart.RecordCount - 1).GetValueOrDefault();
                    // GetValueOrDefault gives DateTime.MinValue when the chart has no record yet,
                    // so there is nowhere to place the quote.
                    if (dateTime == DateTime.MinValue)
                    {
                        return;
                    }
                    // Step back one minute before bucketing: the last timestamp is already on a
                    // whole minute, so minus one then plus one keeps the delisting quote on the
                    // chart's last record.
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
                    // A closing quote with zero trade minutes is placed at the first period start,
                    // so it shows as a single point at the opening.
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
                    // Same minute bucketing as the auction branch: 10:03:05 becomes 10:04:00, so
                    // every quote inside a minute updates the same record.
                    dateTime = dateTime.AddSeconds(-dateTime.Second).AddMilliseconds(-dateTime.Millisecond).AddMinutes(1);
                }

                // Snapshots for other products are overlay comparison series. Only their price is
                // drawn, and only inside a trade period.
                if (product.ProdCode != N23PbcgI6YF)
                {
                    if (!Chart.TradePeriods.Any(x => x.StartTime <= dateTime && x.EndTime >= dateTime))
                    {
                        return;
                    }
                    // The series is looked up first by variety key, built from the market code
                    // before its first dot, then by bare product code.
                    var series = Chart.GetSeriesByName(Y1fPEu51SBV.GetVarietyInfoKey(product.ProdCode, product.Name,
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

                // Quotes whose bucketed minute falls outside every trade period are dropped.
                if (!Chart.TradePeriods.Any(x => x.StartTime <= dateTime && x.EndTime >= dateTime))
                {
                    return;
                }
                // A later minute has started. Fold the previous minute's amount and balance into
                // the running bases before the new minute's deltas are computed below.
                if (kQVPbLWJHml.DateTime < dateTime)
                {
                    if (decimal.Zero != bussinessAmount)
                    {
                        // A caller-supplied base takes precedence. Otherwise the running base
                        // EAUPbxNdvKR absorbs the finished minute's amount.
                        bussinessAmount += lastAmount;
                    }
                    else
                    {
                        EAUPbxNdvKR += rmVPbDD7W0I;
                    }

                    kimPb4sMXey += gtgPbo2eemw;
                    gtgPbo2eemw = decimal.Zero;
                    rmVPbDD7W0I = decimal.Zero;
                }

                // 保存当前记录的上一个值
                var tempAvg = kQVPbLWJHml.AvgPrice;
                var tempPrice = kQVPbLWJHml.Price;
                kQVPbLWJHml = product.ToTrend();
                kQVPbLWJHml.DateTime = dateTime;

                if (decimal.Zero != bussinessAmount)
                {
                    // Amount for the current minute is cumulative total (regular plus
                    // after-market) minus the cumulative total at the end of the previous minute.
                    // For example, 1,250,000 minus 1,200,000 gives 50,000 for this bar.
                    rmVPbDD7W0I = product.TotalAmount + product.BusinessAmountAfterMarket - bussinessAmount;
                }
                else
                {
                    rmVPbDD7W0I = product.TotalAmount + product.BusinessAmountAfterMarket - EAUPbxNdvKR;
                }

                // Balance for the current minute works the same way: cumulative TotalBalance minus
                // the balance accumulated up to the previous minute.
                gtgPbo2eemw = product.TotalBalance - kimPb4sMXey;

                // 添加记录
                if (lXcPbYlnYT1.ToList().Exists(x => x.DateTime == dateTime))
                {
                    var trendinfo = lXcPbYlnYT1.FirstOrDefault(x => x.DateTime == dateTime);
                    trendinfo.Amount = rmVPbDD7W0I;
                    trendinfo.Price = product.LastPrice;
                    trendinfo.AvgPrice = product.WAvgPrice;
                    trendinfo.Balance = gtgPbo2eemw;
                }
                else
                {
                    lXcPbYlnYT1.Add(new TrendInfo
                    {
                        Amount = rmVPbDD7W0I,
                        DateTime = dateTime,
                        Price = product.LastPrice,
                        AvgPrice = product.WAvgPrice,
                        IndexFallTrend = product.IndexFallTrend,
                        IndexRiseTrend = product.IndexRiseTrend,
                        Position = product.Position,
                        Balance = gtgPbo2eemw
                    });
                }
                #region chart处理

                try
                {
                    if (product.TradeStatus == TradeStatus.CCALL)
                    {
                        // After-hours bars show only the increase in after-market volume since the
                        // last drawn auction snapshot.
                        var tStampDif = product.BusinessAmountAfterMarket - lcLPb5ewTCg;
                        if (V7gPb17y3v0 != null)
                        {

                            // Amount: 量数据
                            switch (fnQPbl8UDnk)
                            {
                                case VolIndicator.Amount:
                                    Chart.AppendVolumeValue(Chart.Symbol, dateTime, tStampDif.ToDouble());
                                    break;
                                case VolIndicator.Balance:
                                    Chart.AppendVolumeValue(Chart.Symbol, dateTime, gtgPbo2eemw.ToDouble());
                                    break;
                                default: break;
                            }
                            // Store the new after-market total so the next auction snapshot draws
                            // only its own increase.
                            lcLPb5ewTCg = product.BusinessAmountAfterMarket;
                        }
                    }
                    else
                    {
                        if (V7gPb17y3v0 != null)
                        {
                            switch (fnQPbl8UDnk)
                            {
                                case VolIndicator.Amount:
                                    Chart.AppendVolumeValue(Chart.Symbol, dateTime, rmVPbDD7W0I.ToDouble());
                                    break;
                                case VolIndicator.Balance:
                                    Chart.AppendVolumeValue(Chart.Symbol, dateTime, gtgPbo2eemw.ToDouble());
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteTrendChart");
                }
                var suffixKey = CreatePercentSeriesName();

                if (!this.z46PEAAAOhT)
                {
                    if (product.TradeStatus != TradeStatus.CCALL)
                    {
                        // With no weighted average yet, fall back in order to the previous
                        // average, then the pre-settlement price for futures and options, then the
                        // previous close. Indexes get no average line.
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

                    if (RvgPE7XwC9N)
                    {
                        Chart.AppendExtraValue(SeriesKeys.OpenInterestSeriesName, dateTime, (double)product.Position);
                    }

                    if (fnQPbl8UDnk != VolIndicator.Balance)
                    {
                        if (!TkIPEz2e3Db && !Ch6PbWXMlAc && fejPEBI3ec6 == false)
                        {
                            Chart.AppendExtraValue(SeriesKeys.BalanceSeriesName, dateTime, gtgPbo2eemw.ToDouble());
                        }
                    }

                    Chart.AppendExtraValue(SeriesKeys.ChangeDecerySeriesName, dateTime, product.Change.ToDouble());
                    Chart.AppendExtraValue(SeriesKeys.ChangeRatioSeriesName, dateTime, product.ChangePct.ToDouble());
                    // A zero last price uses the same fallback chain, so the price line does not
                    // drop to zero.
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
                    if (vDRPbPtVhJx != null)
                    {
                        Chart.AppendValue(Chart.Symbol, dateTime, (double)product.Position);
                    }
                    #region 涨跌颜色
                    if (this.ColSeries != null)
                    {
                        if (this.HasRedGreenCol)
                        {
                            // The rise/fall bar value is a base of FBOPEOenKHE plus rise count
                            // minus fall count. Once nonzero counts appear, later zero-count
                            // minutes are still drawn.
                            Chart.AppendValue(SeriesKeys.RedGreenColumnSeriesname, dateTime,
                                FBOPEOenKHE.ToDouble() + product.IndexRiseTrend - product.IndexFallTrend);
                        }
                        else if (product.IndexRiseTrend > 0 || product.IndexFallTrend > 0)
                        {
                            Chart.AppendValue(SeriesKeys.RedGreenColumnSeriesname, dateTime,
                                FBOPEOenKHE.ToDouble() + product.IndexRiseTrend - product.IndexFallTrend);
                            this.HasRedGreenCol = true;
                        }
                    }
                    #endregion
                }

                #endregion


                // Volume units depend on the series maximum, so they are re-evaluated after each
                // append.
                UpdateVolume();
                Chart.FirstVisibleRecord = 0;
                Chart.Update();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "AddSnapShot");
            }
        }
    }
}
