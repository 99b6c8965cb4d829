/*
 * Loads intraday trend data for the current instrument and switches the chart to a new one. A
 * switch first cancels any earlier load through the shared CancellationTokenSource. It then
 * unsubscribes the old quote codes, updates the product and market state and flags, calls
 * ReloadChart with the new token, and subscribes to the new code. A load reads a snapshot (cache
 * first, then a background fetch), the trade sections and one batch of trend records per displayed
 * day, which it joins and draws. Both methods are async void, so callers cannot await them; checks
 * on the token after each await keep a stale load from touching the chart.
 */
#region 引入命名空间

using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
#endregion 引入命名空间

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTrendChart : ComponentBase, IHandle<ThemeChangedMessage>, IHandle<MenuChangeMessage>, IHandle<QFormulaMessage>, IDisposable, ITradeMarkerDisplayChart
    {
        /// <summary>
        /// Exceptions inside the try clear the chart. When token is null, nothing stops the load
        /// early. The return for an empty code happens before the try, so crosshairs are not
        /// relocated in that case; every later return still runs the finally block.
        /// </summary>
        public async void InitTrendDataAsync(bool isRelocateCrossHairs = false, CancellationToken? token = null)
        {
            if (string.IsNullOrEmpty(ProductCode) || string.IsNullOrEmpty(MarketCode))
            {
                ClearChart();
                return;
            }

            try
            {
                //报价表,切换经济点时进行视图更新需要使用新的交易时间,获取分时数据需要使用新的交易时间
                QuoteSnapshot snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(ProductCode, MarketCode);
                // A cached snapshot with no market info or an unset data time (MinValue) counts as
                // unusable and is fetched again on a pool thread.
                if (snapshot == null || snapshot.MarketInfo == null || snapshot.DataTime == DateTime.MinValue)
                {
                    snapshot = await Task.Run(GetSnapshotByCache);
                    if (token != null && token.Value.IsCancellationRequested)
                        return;
                }

                if (snapshot == null)
                {
                    ClearChart();
                    TitlePanelUpdated?.Invoke(null, null, null);
                    return;
                }

                // Trade sections from GetTradeSections are used first; if empty, the market info
                // of the cached lookup supplies them. If both are empty this is only logged and
                // loading goes on.
                List<TradeSection> tradeSection = await Task.Run(GetTradeSections);

                if (token != null && token.Value.IsCancellationRequested)
                    return;

                if (tradeSection == null || tradeSection.Count == 0)
                    tradeSection = (await Task.Run(GetTradeSectionsByCache))?.MarketInfo?.TradeSections?.ToList();

                if (tradeSection == null || tradeSection.Count == 0)
                {
                    QuoteLogger.Logger.LogInfo(ProductCode + " " + MarketCode + "没有交易时间数据，请检查配置.数据请求的交易时间是为空");
                }
                SetYesterdayClosePrice = snapshot == null ? 0m : snapshot.ChangeBasePrice;
                _strProdName = snapshot?.Name ?? ProductCode;
                PriceLimitLow = snapshot != null ? (double)snapshot.DownPrice : 0;
                PriceLimitHigh = snapshot != null ? (double)snapshot.UpPrice : 0;

                ResetRange();

                // Begin and end default to today's date and stay so unless the one-day batch
                // returns records.
                DateTime dateTimeBegin = DateTime.Now.Date;
                DateTime dateTimeEnd = DateTime.Now.Date;
                IList<TrendInfo> trendInfos = null;
                IEnumerable<TrendInfo> listAll = Enumerable.Empty<TrendInfo>();

                //只为多日历史时呈现用的
                int days = DisplayDays;
                // Days are requested from DisplayDays down to 1, e.g. DisplayDays = 3 asks for 3,
                // 2, then 1 and joins the batches in that order. Only the days == 1 batch sets the
                // time range and the closing and volume totals. In multi-day mode an empty batch
                // is replaced by one dummy record built from the snapshot.
                while (days > 0)
                {
                    if (_chartType == StockChartType.MultiDay)
                    {
                        trendInfos = await Task.Run(() => GetTrendInfoLocal(days));
                        if (trendInfos == null || trendInfos.Count == 0)
                        {
                            trendInfos = new List<TrendInfo>();
                            trendInfos.Add(CreateDummyTrendInfo(snapshot));
                        }
                    }
                    else
                    {
                        trendInfos = await Task.Run(() => GetTrendInfo(days));
                    }

                    if (token != null && token.Value.IsCancellationRequested)
                        return;

                    if (trendInfos != null && trendInfos.Count > 0)
                    {
                        listAll = listAll.Concat(trendInfos);
                        if (days == 1)
                        {
                            dateTimeBegin = trendInfos.First().DateTime;
                            dateTimeEnd = trendInfos.Last().DateTime;

                            //获取收市价、持仓量
                            CloseValue = trendInfos.Sum(o => o.DebtPrice) + trendInfos.Sum(o => o.StockPrice);
                            DebtAmount = trendInfos.Sum(o => o.DebtVol) + trendInfos.Sum(o => o.StockVol);
                            CurrDateVol = trendInfos.Sum(o => o.CurrDateVol);
                            CurrDateAmount = Math.Round(CloseValue, MidpointRounding.AwayFromZero);
                        }
                    }

                    days--;
                }
                trendInfos = listAll.ToList();

                //防止绘图时视图崩溃
                if (trendInfos == null || trendInfos.Count == 0)
                {
                    ClearChart();
                    TitlePanelUpdated?.Invoke(null, null, null);
                    return;
                }

                IList<OcallTickInfo> orderTicks = null;

                // Order ticks are fetched only for a one-day view on SHFE or DCE, and only when
                // both the collect-bid display and its menu are enabled.
                if (DisplayDays == 1 && (snapshot.Mic == "SHFE" || snapshot.Mic == "DCE") && StockChartProperties.GetDisplayCollectBid(this) && StockChartProperties.GetShowCollectBidMenu(this))
                {
                    orderTicks = await Task.Run(GetOrderTickInfo);
                    if (token != null && token.Value.IsCancellationRequested)
                        return;

                }

                // For index codes that are not trading, or when isAfterTradeTimeData is false,
                // with exactly three trade sections, records at or after 15:00 are dropped (15:30
                // when holiday data is shown). A 15:10 record is removed under the first cut and
                // kept under the second. The end time moves to the last kept record, or to
                // default(DateTime) if none remain.
                if (IsIndex(snapshot.MarketCode))
                {
                    if (snapshot.TradeStatus != TradeStatus.Trade || !isAfterTradeTimeData)
                    {
                        double hours = 15;
                        if (showExChangeHolidayData)
                        {
                            hours = 15.5;
                        }
                        if (tradeSection != null && tradeSection.Count == 3)
                        {
                            trendInfos = trendInfos.Where(s => s.DateTime.TimeOfDay.TotalHours < hours).ToList();
                            dateTimeEnd = trendInfos?.LastOrDefault()?.DateTime ?? default(DateTime);
                        }
                    }
                }

                // Trade periods must exist before break times and the Y range are prepared. Break
                // times are prepared as trading whenever holiday data is shown, otherwise as the
                // snapshot's trade status says.
                CalcTradePeriods(dateTimeBegin, dateTimeEnd, tradeSection);
                if (showExChangeHolidayData)
                {
                    PrepareTradeBreakTime(true);
                }
                else
                {
                    PrepareTradeBreakTime(snapshot.TradeStatus == TradeStatus.Trade);
                }

                //行情服务下发的昨日收盘价为是错误值，则取第一个分时数据的昨日收盘价
                decimal yesClosePrice = trendInfos?.FirstOrDefault()?.PreClosePrice ?? 0;
                // The first record's PreClosePrice is used only when the snapshot gave zero, and
                // it may itself be zero.
                if (SetYesterdayClosePrice == 0m && SetYesterdayClosePrice != yesClosePrice)
                    SetYesterdayClosePrice = yesClosePrice;

                PrepareTrendRangeY();

                //超高技术指标板块的基础进行了独立的数据填充，并未重用分时图，此句避免对两个部分造成冲突
                if (IsDrawSeriesByDrawLineAndPolygon(snapshot) && this.DisplayDays == 1)
                {
                    if (!_bHasInitSeriesByDrawLineAndPolygon)
                    {
                        DrawSeriesByDrawLine();
                        _bHasInitSeriesByDrawLineAndPolygon = true;
                    }
                }
                else
                {
                    InitChart(ProductCode, trendInfos, _chartType, -1, orderTicks);
                }

                VipDiagnosticDataRefresh();

            }
            catch (Exception ex)
            {
                // The chart is cleared but the exception is not logged here.
                ClearChart();
            }
            finally
            {
                if (isRelocateCrossHairs)
                    RelocateCrossHairs();
            }
        }

        /// <summary>
        /// Unless isReConnect is set, a request whose code, market, name and chart type all match
        /// the current ones does nothing.
        /// </summary>
        public async void ReloadCurrentInstrumentAsync(string prodCode, string marketCode, bool isReConnect, string prodName, StockChartType chartType)
        {
            // 此时的编码结合分类不存在，无需处理
            if (string.IsNullOrEmpty(prodCode) || string.IsNullOrEmpty(marketCode))
            {
                ClearChart();
                return;
            }

            //重连的情况不判断分类变化情况，直接重新查询，只有断线后，服务器切了固件，分类才会可能变化
            if ((!isReConnect) && (ProductCode == prodCode) && (_strProdName == prodName)
              && (MarketCode == marketCode) && (_chartType == chartType))
                return;

            try
            {
                //默认不传入Token，关闭历史数据订阅行情时，停止(变化)其行情订阅
                cts?.Cancel();
                cts?.Dispose();
                cts = new CancellationTokenSource();
                CancellationToken token = cts.Token;

                //每一次在这里创建数据修复定时器，确保只第一次触发创建
                if (_dataFixTimer == null && StockChartProperties.GetEnableDataFixTimer(this))
                {
                    _dataFixTimer = new System.Threading.Timer(DataFillTimerFixTimerCallback);
                    _dataFixTimer.Change(30 * 1000, Timeout.Infinite);
                }

                QuoteSnapshot quoteSnapshot = null;

                // Snapshot failures are swallowed, so the switch goes on with a null snapshot, and
                // later steps fall back to prodCode, marketCode and defaults.
                try
                {
                    quoteSnapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketCode);
                    if (quoteSnapshot == null || quoteSnapshot.DataTime == DateTime.MinValue)
                    {
                        quoteSnapshot = await Task.Run(() => GetSnapshot(prodCode, marketCode));
                        if (token.IsCancellationRequested)
                            return;
                    }
                }
                catch
                {

                }

                // Resetting these flags lets the new instrument load its history and draw-line
                // series again.
                IsHistoryTrendLoaded = false;
                _bHasInitSeriesByDrawLineAndPolygon = false;

                // ProductCode and MarketCode still hold the old instrument here. Unsubscribing the
                // old code and its variety codes, and building the previous key, must come before
                // the assignments below.
                await QuoteUtil.UnSubscribeQuote(this, ProductCode, MarketCode);

                if (token.IsCancellationRequested)
                    return;

                List<QuoteCode> varietyCodes = _varietyObject?.GetVarietyInfo(new QuoteCode
                {
                    ProdCode = ProductCode,
                    MarketCode = MarketCode
                }).Select(o => new QuoteCode
                {
                    ProdCode = o.ProdCode,
                    MarketCode = o.MarketCode
                }).ToList();
                if (varietyCodes != null)
                {
                    await QuoteUtil.UnSubscribeQuote(this, varietyCodes);
                    if (token.IsCancellationRequested)
                        return;
                }

                // The key has the form "<old code>_<old market>_<chart type>", e.g. ending in
                // "_MultiDay".
                _previousQuoteKey = string.Format("{0}_{1}_{2}", ProductCode, MarketCode, _chartType.ToString());

                ProductCode = prodCode;
                _displayProdCode = quoteSnapshot?.DisplayProdCode ?? ProductCode;

                // A market code from the snapshot takes precedence over the one passed in.
                if (quoteSnapshot != null && !string.IsNullOrEmpty(quoteSnapshot.MarketCode))
                    MarketCode = quoteSnapshot.MarketCode;
                else
                    MarketCode = marketCode;

                OnQuotePropertyChanged();
                SetRadioBtnVerifyEnable();
                IsBondFutures = MarketCodeConstant.IsCITICBondFutures(MarketCode);
                _isCCIfutures = MarketCodeConstant.IsCCIFutures(MarketCode);
                _isMMCOneKeyRate = MarketCode != null && MarketCodeConstant.IsMMCFESRate(MarketCode);
                _isNormalBond = MarketCodeConstant.IsNormalBond(MarketCode);
                _isInternationalFutureData = MarketCodeConstant.IsInternationalFutureData(MarketCode);
                MarketCategoryEnum categoryEnum = await ComponentFieldsConfigOper.Instance.GetMarketCategoryEnum(ProductCode, MarketCode);
                CategoryEnum = categoryEnum;

                // 此处更改图表类型
                _chartType = chartType;
                _strProdName = quoteSnapshot?.Name ?? ProductCode;
                // Shares per lot are 100 with no snapshot, 1 for Hong Kong data (by Mic), and
                // SharesPerHand otherwise.
                m_nContractShares = quoteSnapshot == null ? 100 : MarketCodeConstant.IsHKData(quoteSnapshot.Mic) ? 1 : quoteSnapshot.SharesPerHand;//计算数据的交易单位，使持仓量除交易单位，港股统一设置为1

                _multipleDays = 0;

                // The red/green menu is shown only for a multi-day index chart.
                StockChartProperties.SetShowRedGreenMenu(this, _chartType == StockChartType.MultiDay && CategoryEnum == MarketCategoryEnum.Index);

                //必须是行情切换才需要加载目录
                ReloadChart(false, token);

                QuoteUtil.SubscribeQuote(this, ProductCode, MarketCode);

                // This uses the snapshot read at the start of the switch, which may be null.
                UpdateHoldVolByQuoteSnapshot(quoteSnapshot); //持仓量修改
            }
            catch (Exception ex)
            {
                // Errors are logged only; the chart is left as it is.
                QuoteLogger.Logger.LogException(ex, "ReloadCurrentInstrumentAsync", HSLogLevel.Error);
            }       
        }
    }
}
