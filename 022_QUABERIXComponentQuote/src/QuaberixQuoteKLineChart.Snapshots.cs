/*
 * Turns each incoming quote snapshot into chart updates for a K-line chart, either extending the
 * bar for the current period or opening a new one. AddSnapShot filters snapshots by instrument
 * category and trade status, maps the snapshot time onto a bar timestamp, and then either updates
 * an overlaid symbol's series or the main series. For the main series it also fills gaps with flat
 * bars, merges prices and volume into the current bar, and keeps the kLineInfos list and saved
 * history in step. CalcRightRecoveryPrice applies cached ex-rights factors to each price, and
 * GetTradingDayForward picks the session time a snapshot belongs to. The fields lastTotalAmount,
 * lastTotalBalance and barBalance carry state from one snapshot to the next, so snapshots must
 * arrive in time order.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Core;
using QUABERIX.Tool.QFormulaTool;
using ModulusFE;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteKLineChart : ComponentBase, IHandle<ThemeChangedMessage>, IHandle<QFormulaMessage>, IHandle<MenuChangeMessage>, IHandle<DeleteQFormulaMessage>, IHandle<ZoomLevelMessage>, ISupportPersist, IDisposable, ITradeMarkerDisplayChart
    {
        /// <summary>
        /// 增加快照数据
        /// </summary>
        /// <param name="detail">K线数据</param>
        public void AddSnapShot(QuoteSnapshot detail)
        {
            // Any exception in the body is logged by the outer catch, and the snapshot is dropped
            // without rethrowing.
            try
            {
                if (detail == null)
                    return;
                // The trade status is recorded before the chart check, so it stays current even
                // while no symbol is loaded.
                tradeStatus = detail.TradeStatus;
                if (Chart == null || string.IsNullOrEmpty(Chart.Symbol))
                    return;

                #region 剔除无效数据
                // Drops a repeated snapshot for ordinary volume-bearing instruments: if the
                // cumulative TotalAmount is unchanged and nonzero, no trade happened since the
                // last push. PCALL snapshots always pass.
                if (!this.IsSpotBidOrIndex && !this.isForeignExchange && !this.IsCJFX &&
                    !this.IsMMCFESBuyBack && !this.IsCCIFutures && !this.IsFutureData &&
                    StockChartProperties.GetHasVolume(this) &&
                    detail.TradeStatus != TradeStatus.PCALL && this.lastTotalAmount == detail.TotalAmount && detail.TotalAmount != 0)
                {
                    return;
                }
                // Updated only after the duplicate test, so the next snapshot is compared against
                // this one.
                this.lastTotalAmount = detail.TotalAmount;

                // For instruments other than these categories, bidding, closed and pre-trade
                // snapshots never reach the chart.
                if (!this.IsSpotBidOrIndex && !this.isForeignExchange && !this.IsCJFX && !this.IsMMCFESBuyBack)
                {
                    //剔除竞价，闭市，开市前休息(闭市时间在晚上)
                    if (detail.TradeStatus == TradeStatus.CollectBid || detail.TradeStatus == TradeStatus.EndTrade
                        || detail.TradeStatus == TradeStatus.PreTrade)
                    {
                        return;
                    }
                }
                if (this.IsSpotBidOrIndex)
                {
                    // Spot and index snapshots with this fixed close value or an unset time are
                    // rejected.
                    if (detail.ClosePrice == 2147479278m || detail.DataTime == DateTime.MinValue)
                    {
                        return;
                    }
                }
                #endregion
                #region 解析数据
                if (detail.ProdCode == currentProdCode)
                {
                    if (detail.MarketCode == currentMarketCode || detail.Mic == currentMarketCode)
                    {
                        if (Chart != null && (!Chart.ShowInfoPanelAndCrossHairs || !IsInfoPanelOutside))
                        {
                            // The title panel follows the live quote only when the crosshair is at
                            // the origin or points at the last valid record. While the user
                            // inspects an older bar, the panel is left alone.
                            if (!(this.Chart.CrossHairsPosition.Equals(new Point(0, 0))) && (this.Chart.GetReverseXInternal(this.Chart.CrossHairsPosition.X) + this.Chart.FirstVisibleRecord) != this.Chart.LastValidValueIndex)
                            {
                            }
                            else
                            {
                                UpdateTitlePanel(detail);
                            }
                        }
                    }
                }
                // Session times for this market and period. Item1 holds the bar time-of-day list,
                // and the gap fill below depends on it.
                var sessions = TradeSectionHelper.GetTradeTimeSpan(detail?.MarketInfo?.TradeSections, this.stockChartType);
                // Captured before anything is appended, so it still holds the last bar time
                // already on screen when gaps are measured.
                var lastuistimestamp = this.Chart.LastTimeStamp;

                KLineInfo kLineInfo = new KLineInfo();
                kLineInfo.DateTime = detail.DataTime;

                if (!this.isForeignExchange && !this.IsCJFX)
                {
                    // The merge rule decides which bar a tick belongs to. Backward uses
                    // CalculateRealTime, otherwise GetTradingDayForward is used. Foreign exchange
                    // and CJFX are keyed by calendar date only.
                    if (StockChartProperties.GetMinuteKlineMergeRule(this) == KlineMergeRule.Backward)
                    {
                        kLineInfo.DateTime = CalculateRealTime(sessions, detail.DataTime, this.stockChartType, detail.TradeStatus);
                    }
                    else
                    {
                        kLineInfo.DateTime = GetTradingDayForward(sessions, detail.DataTime, this.stockChartType, detail.TradeStatus);
                    }
                }
                else
                {
                    kLineInfo.DateTime = kLineInfo.DateTime.Date;
                }

                // The code below treats -1 as meaning no bar exists yet at this timestamp.
                var timeIndex = Chart.GetTimeStampIndex(kLineInfo.DateTime);

                //叠加品种
                if (detail.Name != this.Chart.Symbol)
                {
                    // An overlaid symbol is keyed by product code, name and the part of MarketCode
                    // before the first dot. Snapshots for symbols not in codeSeriesDict are
                    // ignored.
                    string mic = detail.MarketCode.Split('.')[0];
                    string strKey = currentVariety.GetVarietyInfoKey(detail.ProdCode, detail.Name, mic);

                    Series[] seriesKLines;
                    if (!this.codeSeriesDict.TryGetValue(detail, out seriesKLines))
                    {
                        return;
                    }
                    // Overlay bars are built the same way as main bars. PCALL and new intraday
                    // bars are flat at the close, and daily bars use the snapshot's own OHLC. An
                    // existing intraday bar keeps its open, and its high and low are widened to
                    // include the close.
                    double superClose = CalcRightRecoveryPrice(detail, detail.LastPrice).ToDouble();
                    try
                    {
                        if (detail.TradeStatus == TradeStatus.PCALL)
                        {
                            this.Chart.AppendSuperPositionOHLCValues(strKey, kLineInfo.DateTime, superClose, superClose, superClose, superClose);
                        }
                        else
                        {
                            double superOpen = 0;
                            double superHigh = 0;
                            double superLow = 0;
                            if (this.stockChartType == StockChartType.Day)
                            {
                                superOpen = CalcRightRecoveryPrice(detail, detail.OpenPrice).ToDouble();
                                superHigh = CalcRightRecoveryPrice(detail, detail.HighPrice).ToDouble();
                                superLow = CalcRightRecoveryPrice(detail, detail.LowPrice).ToDouble();
                            }
                            else if (timeIndex == -1)
                            {
                                superOpen = superClose;
                                superHigh = superClose;
                                superLow = superClose;
                            }
                            else
                            {
                                // Series 0, 1 and 2 of the overlay are used as open, high and low.
                                // A missing point falls back to the close.
                                superOpen = (seriesKLines[0][timeIndex]?.Value).GetValueOrDefault(superClose);
                                superHigh = Math.Max((seriesKLines[1][timeIndex]?.Value).GetValueOrDefault(superClose), superClose);
                                superLow = Math.Min((seriesKLines[2][timeIndex]?.Value).GetValueOrDefault(superClose), superClose);
                            }
                            this.Chart.AppendSuperPositionOHLCValues(strKey, kLineInfo.DateTime, superOpen, superHigh, superLow, superClose);
                        }
                    }
                    catch (System.Exception superException)
                    {
                        // A failure here is logged on its own, and the method still returns, so
                        // the main series is never touched by an overlay snapshot.
                        QuoteLogger.Logger.LogException(superException, SharedResources.DIx9UcKgg9yTWMCKmb(89412));
                    }
                    return;
                }
                //收盘价时间与推送时间不对应怎么办？要补数据
                var idx = sessions.Item1.IndexOf(lastuistimestamp - lastuistimestamp.Date);
                var inxdetail = sessions.Item1.IndexOf(kLineInfo.DateTime - kLineInfo.DateTime.Date);
                // Each missing session slot between the last drawn bar and this snapshot's slot
                // gets a flat bar at the latest close. For example, with slots 09:31, 09:32 and
                // 09:33, a last bar at 09:31 and a snapshot for 09:33, one flat bar is added at
                // 09:32.
                for (var i = idx + 1; i < inxdetail; i++)
                {
                    // Series 3 is read as the close series, and RecordCount - 1 is the most recent
                    // bar, including any flat bar just added.
                    var lastClose = this.totalSeries[3][this.Chart.RecordCount - 1].Value;
                    var val = lastClose.Value;
                    this.Chart.AppendOHLCValues(this.Chart.Symbol, lastuistimestamp.Date.Add(sessions.Item1[i]), val, val, val, val);
                }

                // When the mapped time falls on an earlier date than the last drawn bar, it is
                // moved onto the chart's latest date with its time of day kept, and its index is
                // looked up again.
                if (lastuistimestamp.Date > kLineInfo.DateTime.Date)
                {
                    kLineInfo.DateTime = lastuistimestamp.Date.Add(kLineInfo.DateTime - kLineInfo.DateTime.Date);
                    timeIndex = Chart.GetTimeStampIndex(kLineInfo.DateTime);
                }


                #endregion
                #region 最新数据
                double? open = 0;      //开盘价
                double? high = 0;      //最高价
                double? low = 0;       //最低价
                double? vol = 0;      //交易量
                double? preclose = 0;   //昨收
                // ClosePrice is preferred when it is positive, otherwise LastPrice is used. Both
                // are adjusted for ex-rights.
                double close = detail.ClosePrice > 0
                    ? CalcRightRecoveryPrice(detail, detail.ClosePrice).ToDouble()
                    : CalcRightRecoveryPrice(detail, detail.LastPrice).ToDouble();    //收盘价
                long totalBalance = (long)detail.TotalBalance;

                decimal turnoverRatio = detail.TurnoverRatio;
                double? chagre = 0;  //涨跌
                double? changePct = 0;  //涨跌幅
                if (this.isForeignExchange || this.IsCJFX || this.IsMMCFESBuyBack)
                {
                    // These categories take prices from the best-price entry whose business type
                    // is LastPrice. If the group exists but has no such entry, the values above
                    // stay in place. Volume is always 0 for them.
                    if (detail.BestPriceDataGroup != null)
                    {
                        var best = detail.BestPriceDataGroup.Where(x =>
                            x.BusinessType == (int)BusinessType.LastPrice)
                            .FirstOrDefault();

                        if (best != null)
                        {
                            close = best.LastPrice.ToDouble();
                            open = best.OpenPrice.ToDouble();
                            high = best.HighPrice.ToDouble();
                            low = best.LowPrice.ToDouble();
                            // A snapshot carrying this fixed value in close, open or low is
                            // dropped entirely.
                            if (close == 2147479278 || open == 2147479278 || low == 2147479278)
                                return;
                            preclose = best.BusinessFinalPrice.ToDouble();
                            chagre = best.PriceChange.ToDouble();
                            changePct = best.ChangePct.ToDouble(); ;
                            vol = 0;
                        }
                    }
                    else
                    {
                        close = detail.LastPrice.ToDouble();
                        open = detail.OpenPrice.ToDouble();
                        high = detail.HighPrice.ToDouble();
                        low = detail.LowPrice.ToDouble();
                        if (close == 2147479278 || open == 2147479278 || low == 2147479278)
                            return;
                        preclose = detail.BusinessFinalPrice.ToDouble(); ;
                        chagre = detail.Change.ToDouble();
                        changePct = detail.ChangePct.ToDouble();
                        vol = 0;
                    }
                }
                // A zero close means there is no usable price, so nothing is drawn.
                if (close == 0)
                    return;
                // Previous close: the prior bar's close for a later bar, the current close for a
                // new bar, and for the first bar the value of series 1, the same series read as
                // the bar high further down.
                if (timeIndex > 0)
                {
                    var prevClose = this.totalSeries[3][timeIndex - 1].Value;//PutClosePrice
                    preclose = prevClose.Value;
                }
                else if (-1 == timeIndex)
                {
                    preclose = close;
                }
                else
                {
                    var item5 = this.totalSeries[1][timeIndex].Value;//ResTable
                    preclose = item5.Value;
                }
                // A PCALL snapshot makes a flat bar with the current trade amount as its volume.
                if (detail.TradeStatus == TradeStatus.PCALL)
                {
                    open = close;
                    high = close;
                    low = close;
                    preclose = close;
                    vol = detail.CurrentAmount.ToDouble();
                }
                else
                {
                    if (stockChartType == StockChartType.Day)
                    {
                        // Daily bars for ordinary instruments use the snapshot's day OHLC
                        // directly. Futures and options with a nonzero pre-settlement price use it
                        // as the previous close, and volume is the cumulative TotalAmount.
                        if (!this.IsSpotBidOrIndex && !this.isForeignExchange &&
                            !this.IsCJFX && !this.IsMMCFESBuyBack && !this.IsCCIFutures)
                        {
                           
                            open = CalcRightRecoveryPrice(detail, detail.OpenPrice).ToDouble();
                            high = CalcRightRecoveryPrice(detail, detail.HighPrice).ToDouble();
                            low = CalcRightRecoveryPrice(detail, detail.LowPrice).ToDouble();
                            preclose = QUABERIX.Common.Models.MarketCodeConstant.IsFutureOrOptionData(detail.Mic) && detail.PreSettlementPrice != 0 ? CalcRightRecoveryPrice(detail, detail.PreSettlementPrice).ToDouble() : CalcRightRecoveryPrice(detail, detail.PreClose).ToDouble();
                            //如果是股票去掉结算价
                            vol = detail.TotalAmount.ToDouble();
                        }
                    }
                    else
                    {
                        // A new intraday bar starts flat at the close and resets the bar's running
                        // balance.
                        if (timeIndex == -1)
                        {
                            open = close;
                            high = close;
                            low = close;
                            preclose = close;
                            vol = detail.CurrentAmount.ToDouble();

                            this.barBalance = 0;
                        }
                        else
                        {
                            // An existing intraday bar keeps its open and widens its high and low
                            // to include the close. For example, a high of 10.2 and a close of
                            // 10.4 give a high of 10.4.
                            open = this.totalSeries[0][timeIndex].Value;//OpenTable
                            var resTable = this.totalSeries[1][timeIndex].Value;
                            high = Math.Max(resTable.Value, close);
                            var resTable1 = this.totalSeries[2][timeIndex].Value;
                            low = Math.Min(resTable1.Value, close);

                            // Volume accumulates onto the bar's existing volume. It comes from the
                            // named series if present, else from the matching kLineInfos entry,
                            // else it starts with this snapshot's amount.
                            var @for = this.Chart.GetSeriesByName(SharedResources.DIx9UcKgg9yTWMCKmb(44998));
                            if (@for != null)
                            {
                                var resTable1Value = @for[timeIndex].Value;
                                vol = (resTable1Value ?? 0.0d) +
                                      detail.CurrentAmount.ToDouble();
                            }
                            else if (this.kLineInfos.ToList().Exists(x => x.DateTime == kLineInfo.DateTime))
                            {
                                // Single throws if two entries share this time. The outer catch
                                // then logs the error and drops the snapshot.
                                vol = this.kLineInfos.Single(
                                        x =>
                                            x.DateTime == kLineInfo.DateTime)
                                        .Amount + detail.CurrentAmount.ToDouble();
                            }
                            else
                            {
                                vol = detail.CurrentAmount.ToDouble();
                            }
                        }
                        if (this.IsMMCFESBuyBack)
                        {
                            // For this category the bar balance sums each snapshot's TotalBalance,
                            // and the same total is used as the volume.
                            this.barBalance += totalBalance;
                            vol = this.barBalance;
                        }
                        else
                        {
                            // Balance grows by the change in the cumulative TotalBalance since the
                            // last snapshot. lastTotalBalance has to be updated after this step (below)
                            // so the next difference is correct.
                            this.barBalance += (long)(detail.TotalBalance - lastTotalBalance);
                        }
                        totalBalance = this.barBalance;
                    }
                }
                // Runs on every path, including PCALL and daily bars, so the next intraday
                // difference is taken from this snapshot.
                lastTotalBalance = detail.TotalBalance;

                // A zero open, high or low is replaced by the close, so no bar is drawn down to
                // zero.
                open = open == 0 ? close : open;
                high = high == 0 ? close : high;
                low = low == 0 ? close : low;

                this.Chart.AppendOHLCValues(this.Chart.Symbol, kLineInfo.DateTime, open, high, low, close);

                // Looked up again after appending, because a new bar now has an index where it was
                // -1 before.
                timeIndex = Chart.GetTimeStampIndex(kLineInfo.DateTime);

                KLineInfo newestKLineInfo = null;

                // kLineInfos mirrors the chart bars: an entry at the same time is updated in
                // place, otherwise a new one is added. Volume is truncated to long.
                if (this.kLineInfos.ToList().Exists(x => x.DateTime == kLineInfo.DateTime))
                {
                    newestKLineInfo = this.kLineInfos.FirstOrDefault(x => x.DateTime == kLineInfo.DateTime);
                    newestKLineInfo.Amount = (long)vol.Value;
                    newestKLineInfo.HighPrice = (decimal)high.Value;
                    newestKLineInfo.LowPrice = (decimal)low.Value;
                    newestKLineInfo.ClosePrice = (decimal)close;
                    newestKLineInfo.PreClosePrice = (decimal)preclose.Value;
                    newestKLineInfo.OpenPrice = (decimal)open.Value;
                    // For this category the balance field holds the accumulated volume, since both
                    // come from barBalance.
                    newestKLineInfo.Balance = this.IsMMCFESBuyBack ? (long)vol.Value : totalBalance;
                    newestKLineInfo.TurnoverRatio = turnoverRatio;
                }
                else
                {
                    newestKLineInfo = new KLineInfo()
                    {
                        Amount = (long)vol.Value,
                        DateTime = kLineInfo.DateTime,
                        HighPrice = (decimal)high.Value,
                        LowPrice = (decimal)low.Value,
                        OpenPrice = (decimal)open.Value,
                        ClosePrice = (decimal)close,
                        PreClosePrice = (decimal)preclose.Value,
                        Balance = this.IsMMCFESBuyBack ? (long)vol.Value : totalBalance,
                        TurnoverRatio = turnoverRatio
                    };
                    //每增加一条数据记录需要保存一次
                    this.kLineInfos.Add(newestKLineInfo);
                }


                // The changed or new entry is persisted after each snapshot.
                SaveHistoryData(newestKLineInfo);

                // Futures also record open interest as an extra value, and on the position series
                // when it exists.
                if (QUABERIX.Common.Models.MarketCodeConstant.IsFutureData(detail.Mic))
                {
                    this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(45790),
                       kLineInfo.DateTime, (double)detail.Position);
                    if (this.positionSeries != null)
                    {
                        this.Chart.AppendValue(this.Chart.Symbol, kLineInfo.DateTime, (double)detail.Position);
                    }

                }
                // On daily charts, change and change percent come from the snapshot or best-price
                // data. This category also stores change multiplied by 100 under a separate key.
                if (this.stockChartType == StockChartType.Day)
                {
                    if (this.isForeignExchange || this.IsCJFX)
                    {
                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), kLineInfo.DateTime, chagre);
                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), kLineInfo.DateTime, changePct);
                    }
                    else if (this.IsMMCFESBuyBack)
                    {
                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(45380), kLineInfo.DateTime, chagre * 100);
                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), kLineInfo.DateTime, changePct);
                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), kLineInfo.DateTime, chagre);
                    }
                    else
                    {
                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), kLineInfo.DateTime, (double)detail.ChangePct);
                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), kLineInfo.DateTime, (double)detail.Change);
                    }
                }
                else
                {
                    double common;
                    // Intraday change is measured against the previous bar's close. At the first
                    // bar, series 1 is used instead.
                    if (timeIndex > 0)
                    {
                        // Decrementing timeIndex points at the previous bar. timeIndex is not used
                        // after this block.
                        timeIndex--;
                        var prevClose = totalSeries[3][timeIndex].Value;//PutClosePrice
                        common = prevClose.Value;
                    }
                    else
                    {
                        var item2 = totalSeries[1][timeIndex].Value;//ResTable
                        common = item2.Value;
                    }
                    var change = close - common;
                    // For example, a close of 10.5 against a base of 10 gives a change of 0.5 and
                    // a percent of 5.
                    var changePercent = change * 100 / common;
                    if (this.IsMMCFESBuyBack)
                    {
                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(45380), kLineInfo.DateTime, change * 100);
                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), kLineInfo.DateTime, changePercent);
                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), kLineInfo.DateTime, change);
                    }
                    else
                    {
                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), kLineInfo.DateTime, changePercent);
                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), kLineInfo.DateTime, change);
                    }
                }
                //背景染色
                UpdatePriceSeriesColor();

                // Redraws once, after all series and extra values for this snapshot are in place.
                this.Chart.Update();

                #endregion
            }
            catch (System.Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, SharedResources.DIx9UcKgg9yTWMCKmb(89526));
            }
        }

        /// <summary>
        /// 计算复权价格
        /// </summary>
        /// <param name="detail"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        private decimal CalcRightRecoveryPrice(QuoteSnapshot detail, decimal price)
        {
            // Any failure, such as a failed ex-rights query or a conversion error, returns the raw
            // price.
            try
            {
                if (RightRecoveryMode != RightRecoveryMode.Forward && RightRecoveryMode != RightRecoveryMode.Backward)
                    return price;

                var exeRight = (ExeRightInfo)null;
                // Ex-rights data is fetched once per code and cached in codeExeRightDict. When
                // none is returned, nothing is cached, so the query runs again on the next call.
                if (!this.codeExeRightDict.ContainsKey(detail))
                {
                    // Only the last ex-rights record of the last returned result is used.
                    exeRight = QuaberixContext.QuoteAdapter.GetExeRights(new List<QuoteCode>() { detail })?.LastOrDefault()?.ExeRightInfoArray?.LastOrDefault();
                    if (exeRight == null)
                        return price;
                    this.codeExeRightDict.AddOrUpdate(detail, exeRight, (k, e) => exeRight);
                }
                if (!this.codeExeRightDict.TryGetValue(detail, out exeRight))
                    return price;

                //分红向前复权：最新的价格不变 = X*a+ b=>  X = (p- b)/a
                if (RightRecoveryMode == RightRecoveryMode.Forward)
                {
                    //重新计算当前时间对应的价格：发生权息后的价格 = 发生权息前的价格  × A  +  B

                    var price1 = price * System.Convert.ToDecimal(exeRight.ExerForwardA) + System.Convert.ToDecimal(exeRight.ExerForwardB) / 1000;
                    return price1;
                }
                //分红向后复权
                else if (RightRecoveryMode == RightRecoveryMode.Backward)
                {
                    // Backward results are rounded to the market's price precision, or to 2
                    // decimals when there is no market info.
                    var price1 = price * System.Convert.ToDecimal(exeRight.ExerBackwardA) + System.Convert.ToDecimal(exeRight.ExerBackwardB) / 1000;
                    int precision = 2;
                    if (detail?.MarketInfo != null && detail?.MarketInfo?.PricePrecision != null)
                    {
                        precision = detail.MarketInfo.PricePrecision;
                    }
                    return Decimal.Round(price1, precision);
                }
                else
                {
                    return price;
                }
            }
            catch
            {
                return price;
            }
        }

        /// <summary>
        /// Expects exactly eight characters laid out as four-digit year, two-digit month and
        /// two-digit day, and joins them with a separator before parsing. A wrong length or a parse
        /// failure returns DateTime.MinValue.
        /// </summary>
        private DateTime ConvertStringToDateTime(string timeString)
        {
            DateTime forwardTime = DateTime.MinValue;
            try
            {
                if (timeString.Length != 8) return forwardTime;
                var strYear = timeString.Substring(0, 4);
                var strMonth = timeString.Substring(4, 2);
                var strDay = timeString.Substring(6, 2);
                return DateTime.Parse(strYear + SharedResources.DIx9UcKgg9yTWMCKmb(25172) + strMonth + SharedResources.DIx9UcKgg9yTWMCKmb(25172) + strDay);
            }
            catch (System.Exception)
            {
                return forwardTime;
            }
        }

        /// <summary>
        /// Maps a snapshot time onto a session time of day. Item1 is the ordered list of session
        /// times, Item2 marks sessions that cross midnight, and Item3 is the index of the last slot
        /// before the day boundary.
        /// </summary>
        private DateTime GetTradingDayForward(Tuple<List<TimeSpan>, bool, int> sessions, DateTime now, StockChartType dataType, TradeStatus tradeStatus)
        {
            TimeSpan time = new TimeSpan(now.Hour, now.Minute, now.Second);
            switch (dataType)
            {
                case StockChartType.SingleDay:
                case StockChartType.MultiDay:
                // Day and longer periods, Tick and SingleDay/MultiDay map straight to the calendar
                // date, with no session lookup.
                case StockChartType.Day:
                case StockChartType.Week:
                case StockChartType.Month:
                case StockChartType.Year:
                case StockChartType.Tick:
                case StockChartType.Day2:
                case StockChartType.Day3:
                case StockChartType.Day4:
                case StockChartType.Day5:
                case StockChartType.Day6:
                case StockChartType.Day7:
                case StockChartType.Day8:
                case StockChartType.Day9:
                case StockChartType.Day10:
                    // M1_M5中1和5的值约成立，日周月年时均为当日
                    return now.Date;
                case StockChartType.Minute1:
                    // Subtracting (seconds - 60) rounds up to the next whole minute, and one
                    // minute less floors it. For example, 10:05:37 becomes 10:06:00 and then
                    // 10:05:00. Larger periods subtract their length from that rounded-up minute,
                    // so for Minute5 10:05:37 becomes 10:01:00.
                    time = time - TimeSpan.FromSeconds(time.Seconds - 60);
                    time = time - TimeSpan.FromMinutes(1);
                    break;
                case StockChartType.Minute3:
                    time = time - TimeSpan.FromSeconds(time.Seconds - 60);
                    time = time - TimeSpan.FromMinutes(3);
                    break;
                case StockChartType.Minute5:
                    time = time - TimeSpan.FromSeconds(time.Seconds - 60);
                    time = time - TimeSpan.FromMinutes(5);
                    break;
                case StockChartType.Minute10:
                    time = time - TimeSpan.FromSeconds(time.Seconds - 60);
                    time = time - TimeSpan.FromMinutes(10);
                    break;
                case StockChartType.Minute15:
                    time = time - TimeSpan.FromSeconds(time.Seconds - 60);
                    time = time - TimeSpan.FromMinutes(15);
                    break;
                case StockChartType.Minute30:
                    time = time - TimeSpan.FromSeconds(time.Seconds - 60);
                    time = time - TimeSpan.FromMinutes(30);
                    break;
                case StockChartType.Minute60:
                    time = time - TimeSpan.FromSeconds(time.Seconds - 60);
                    time = time - TimeSpan.FromMinutes(60);
                    break;
                case StockChartType.Minute120:
                    time = time - TimeSpan.FromSeconds(time.Seconds - 60);
                    time = time - TimeSpan.FromMinutes(120);
                    break;
                case StockChartType.Minute240:
                    time = time - TimeSpan.FromSeconds(time.Seconds - 60);
                    time = time - TimeSpan.FromMinutes(240);
                    break;
                default:
                    // Any period type not listed here throws.
                    throw new NotSupportedException(string.Format(SharedResources.DIx9UcKgg9yTWMCKmb(1440), dataType));
            }

            // Without session data the raw time is returned unchanged.
            if (sessions == null || sessions.Item1.Count == 0)
                return now;

            // An exact slot match needs no search.
            if (sessions.Item1.Contains(time))
                return now.Date.Add(time);

            //历史没有结束时间则返回当天
            var beginIndex = sessions.Item3;
            var timeSessions = sessions.Item1;
            var isMoreThan1Day = sessions.Item2;
            var index = -1;

            // Times after 18:00 are treated as belonging to the evening part of a
            // midnight-crossing session.
            if (tradeStatus == TradeStatus.EndTrade)
            {
                if (isMoreThan1Day)
                {
                    if (time > TimeSpan.FromHours(18))
                    {
                        //前日收盘
                        index = timeSessions.FindLastIndex(beginIndex, beginIndex + 1, t => t <= time);
                    }
                    else
                    {
                        //次日开盘
                        index = timeSessions.FindLastIndex(timeSessions.Count - 1, timeSessions.Count - beginIndex - 1, t => t <= time);
                    }
                }
                else
                {
                    // At the end of trading, the time snaps back to the last slot at or before it.
                    index = timeSessions.FindLastIndex(t => t <= time);
                }
            }
            else if (tradeStatus == TradeStatus.Trade || tradeStatus == TradeStatus.PCALL)
            {
                if (isMoreThan1Day)
                {
                    if (time > TimeSpan.FromHours(18))
                    {
                        //前日收盘
                        if (beginIndex == -1)
                        {
                            index = 0;
                        }
                        else
                        {
                            // While trading, an evening time moves to the slot after the last one
                            // at or before it. The result beginIndex + 1 is handled below as the
                            // next day.
                            index = timeSessions.FindLastIndex(beginIndex, beginIndex + 1, t => t <= time) + 1;
                        }
                    }
                    else
                    {
                        //次日开盘
                        index = timeSessions.FindIndex(beginIndex + 1, timeSessions.Count - beginIndex - 1, t => t >= time);
                    }
                }
                else
                {
                    index = timeSessions.FindIndex(t => t >= time);
                }
            }
            else if (tradeStatus == TradeStatus.Start || tradeStatus == TradeStatus.Suspend)
            {
                // Start and Suspend map to the final slot. Any other status leaves index at -1.
                index = timeSessions.Count - 1;
            }

            // When no slot is found, the unrounded input time is returned.
            if (index == -1)
                return now;

            // An evening time whose slot lies past the boundary index belongs to the next calendar
            // day. For example, a result of beginIndex + 1 at 21:05 yields tomorrow's date plus
            // that slot.
            if (isMoreThan1Day && index > beginIndex && time > TimeSpan.FromHours(18))
            {
                var aftertoday = now.Date;
                return aftertoday.Add(sessions.Item1[index]).AddDays(1);
            }

            return now.Date.Add(sessions.Item1[index]);
        }
    }
}
