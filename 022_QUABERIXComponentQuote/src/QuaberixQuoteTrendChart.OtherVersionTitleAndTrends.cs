/*
 * Part of a trend chart control that supplies header text and data to the chart. It loads the
 * server clock offset and the market's time zone, DST and delay settings. It turns matching quote
 * snapshots into price and change strings for TitlePanelUpdated subscribers. It also hands chart
 * setup to an overload on the UI thread, fetches multi-day trend data, filters trend points by
 * time of day and adds superposed varieties. The server info object is kept in a field, so the
 * clock offset is worked out once per instance while the market values are reloaded on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using HSUCF.Log;
using ModulusFE;
using HSUCF.WPF.Core;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using LiveCharts;
using LiveCharts.Wpf;
using QUABERIX.Common.Keys;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 趋势图
    /// </summary>
    public partial class QuaberixQuoteTrendChart : ComponentBase,
        IHandle<ThemeChangedMessage>,
        IHandle<MenuChangeMessage>,
        IHandle<QFormulaMessage>,
        IDisposable,
        ITradeMarkerDisplayChart
    {
        /// <summary>
        /// [pre]query后台
        /// </summary>
        /// <returns></returns>
        private async void LoadServerAndMarketInfo()
        {
            // The time zone and DST values are reset to zero first, so a null or empty market
            // lookup leaves zeros instead of values from an earlier call.
            this.xeaPb2oHlOK = 0.0;
            this.XAhPbMeTh4V = 0.0;
            try
            {
                // The server info is fetched only while this field is null; a null fetch result
                // leaves it null, so the fetch is tried again on the next call.
                if (this.JZpPbu0VmYY == null)
                {
                    // 获取服务器时间
                    this.JZpPbu0VmYY = await Task.Run(() => this.zgCr2cH0w5());
                    // 转换null处理
                    if (this.JZpPbu0VmYY != null)
                    {
                        // 数据处理
                        var timeText = this.JZpPbu0VmYY.SrvTime.ToString().PadLeft(6, '0');
                        // SrvTime is treated as an HHmmss number and padded to six digits so
                        // morning times keep their leading zero; for example 93015 becomes
                        // "093015" and parses as 09:30:15.
                        if (DateTime.TryParse(timeText.Substring(0, 2) + ":" + timeText.Substring(2, 2) + ":" + timeText.Substring(4, 2),
                            out var serverDateTime))
                        {
                            // The offset is local time minus server time in seconds; local
                            // 09:30:20 against server 09:30:15 gives 5. A time-only parse takes
                            // today's date, so both times share the same date.
                            this.Is3PbgtQlDB = (DateTime.Now - serverDateTime).TotalSeconds;
                        }
                        else
                        {
                            this.Is3PbgtQlDB = 0;
                        }
                    }
                    else
                    {
                        this.Is3PbgtQlDB = 0;
                    }
                }

                // 获取市场信息
                var mic = this.MarketCode?.Split('.')[0];
                // The market identifier is the part of MarketCode before the first '.'. The cached
                // market info is tried first, and the service is queried on a worker thread only
                // when the cache returns null.
                var marketInfos = QuaberixContext.QuoteAdapter.CachedData.GetMarketInfo(mic);
                if (marketInfos == null)
                {
                    marketInfos = await Task.Run(() =>
                    {
                        // The service wrapper is disposed as soon as the query returns.
                        using (var service = this.BW7PbCsNnGZ())
                        {
                            return service.Value.P1cPbQvx0mZ(mic);
                        }
                    });
                }

                // Only the first market info entry is used; IsDelayQuote becomes true only when
                // its delay minutes are above zero.
                if (marketInfos != null && marketInfos.FirstOrDefault() != null)
                {
                    this.xeaPb2oHlOK = marketInfos.FirstOrDefault().TimeZone;
                    this.XAhPbMeTh4V = marketInfos.FirstOrDefault().DSTFlag;
                    this.Rf4PbyeSR1P = marketInfos.FirstOrDefault().MarketDelayMins;
                    this.IsDelayQuote = this.Rf4PbyeSR1P > 0;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, and because the method is async void no
                // caller sees the failure; fields set before the throw keep their new values.
                QuoteLogger.Logger.LogException(ex, XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(128176));
            }
        }

        /// <summary>
        /// 行情快照的信息回调
        /// </summary>
        /// <param name="quoteSnapshot"></param>
        /// <returns></returns>
        private async void OnQuoteSnapshotReceived(QuoteSnapshot quoteSnapshot)
        {
            // With no subscribers there is nothing to format, so the snapshot is ignored.
            if (TitlePanelUpdated == null || quoteSnapshot == null)
            {
                return;
            }

            // The snapshot must carry this chart's product, and either its MarketCode or its Mic
            // must equal the chart's MarketCode.
            if (quoteSnapshot.ProdCode != ProductCode ||
                (quoteSnapshot.MarketCode != MarketCode && quoteSnapshot.Mic != MarketCode))
            {
                return;
            }

            var pricePrecision = 2;
            // For these markets the precision comes from TickSize; for others it comes from
            // MarketInfo.PricePrecision, with 2 as the default.
            bool isFxc = MarketCodeConstant.IsFXCFES(quoteSnapshot.MarketCode);
            if (isFxc)
            {
                pricePrecision = quoteSnapshot.TickSize;
            }
            else
            {
                pricePrecision = (quoteSnapshot.MarketInfo != null
                    ? quoteSnapshot.MarketInfo.PricePrecision
                    : 2);
            }

            // 涨跌幅
            decimal change = 0;
            string changePct = null;
            string strLastPrice = null;
            string strChange = null;
            // When hMFPPzTnLiN returns true for a snapshot outside these markets, the change shows
            // as zero and the percentage as "--". The last price is then replaced by a previous
            // price formatted with the precision held in IbgPbw9Yhh3.
            bool flag = !isFxc && this.hMFPPzTnLiN(quoteSnapshot);
            if (flag)
            {
                change = 0;
                changePct = "--";

                // 期货、商品期权显示结算价
                if (MarketCodeConstant.IsFutureOrOptionData(quoteSnapshot.Mic) &&
                    quoteSnapshot.PreSettlementPrice != 0)
                {
                    // The previous settlement price is used only for futures or option data and
                    // only when it is nonzero; otherwise the previous close is shown.
                    strLastPrice = QuoteUtil.PriceToStr(quoteSnapshot.PreSettlementPrice, IbgPbw9Yhh3);
                }
                else
                {
                    strLastPrice = QuoteUtil.PriceToStr(quoteSnapshot.PreClose, IbgPbw9Yhh3);
                }
            }
            else
            {
                changePct = quoteSnapshot.ChangePct.ToString(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(6006));
                strLastPrice = QuoteUtil.PriceToStr(quoteSnapshot.LastPrice, pricePrecision);
                change = quoteSnapshot.Change;
            }

            // In the branch above, change stays 0, so the change amount prints as zero at the
            // snapshot's precision.
            strChange = QuoteUtil.PriceToStr(change, pricePrecision);
            // 显示涨跌幅是否带颜色标记
            string changePctStr = (change > 0 ? QuaberixColor.MkZlaHqUKA.HeUPbjbuOd4G4.MobilestListItemTitleColor + "+" + changePct +
                                                QuaberixColor.MkZlaHqUKA.HeUPbjbuOd4G4.SuffixColor
                                            : changePct + QuaberixColor.MkZlaHqUKA.HeUPbjbuOd4G4.SuffixColor);
            // 涨跌额
            string changeStr = (change > 0 ? QuaberixColor.MkZlaHqUKA.HeUPbjbuOd4G4.MobilestListItemTitleColor + "+" + strChange
                                           : strChange);

            // Only a positive change gets the title color prefix and a "+" sign. The percentage
            // string always ends with the suffix color, but the amount string never does; a change
            // of 1.5 yields the colored "+1.50" when precision is 2.
            TitlePanelUpdated?.Invoke(strLastPrice, changePctStr, changeStr);
        }

        /// <summary>
        /// 初始化图表
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="products"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public void InitChart(string prodCode, IList<TrendInfo> products, StockChartType type)
        {
            Task.Run(() =>
            {
                // This runs on a thread-pool thread after a 20 ms pause.
                Thread.Sleep(20);
                var preClose = products?.FirstOrDefault()?.PreClosePrice ?? 0;
                // The previous close is stored only while the field is still 0, so the first
                // nonzero value from the first trend point is kept and later values are ignored.
                if (this._preClosePrice == 0 && this._preClosePrice != preClose)
                {
                    this._preClosePrice = preClose;
                }

                // The overload touches UI objects, so it is queued on the Dispatcher, with -1 and
                // null for its extra arguments.
                this.Dispatcher.BeginInvoke(new Action(() => { this.InitChart(prodCode, products, type, -1d, null); }));
            });
        }

        public async Task<IList<TrendInfo>> GetVarietyTrendAsync(ModulusFE.VarietyInfo varietyInfo, int days)
        {
            // Both cases request trends with an offset of -days + 1, so days = 1 gives 0 and days
            // = 5 gives -4.
            switch (Px1RRQAOZD)
            {
                case "iuVAD.xif.1":
                    return await Task.Run(() =>
                    {
                        try
                        {
                            return QuaberixContext.QuoteAdapter.GetTrend(
                                varietyInfo.ProdCode, varietyInfo.MarketCode,
                                a2uPETRNKuB, -days + 1);
                        }
                        catch (Exception ex)
                        {
                            // A failed trend request is logged and returns null instead of
                            // throwing.
                            QuoteLogger.Logger.LogException(ex, XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(128068));
                            return null;
                        }
                    });
                default:
                    var quoteSnapshot = await Task.Run(() =>
                    {
                        return QuaberixContext.QuoteAdapter.GetSnapshot(
                            varietyInfo.ProdCode, varietyInfo.MarketCode);
                    });
                    return await Task.Run(() =>
                    {
                        try
                        {
                            return QuaberixContext.QuoteAdapter.GetTrend(
                                varietyInfo.ProdCode, varietyInfo.MarketCode,
                                a2uPETRNKuB, -days + 1);
                        }
                        catch (Exception ex)
                        {
                            QuoteLogger.Logger.LogException(ex, XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(128068));
                            return null;
                        }
                    });
            }
        }

        /// <summary>
        /// 获取各交易日开始后指定小时内的趋势行情
        /// </summary>
        /// <param name="dtStart">截止时间</param>
        /// <param name="hours">间</param>
        /// <returns></returns>
        public IEnumerable<TrendInfo> GetTrendsWithinHours(DateTime dtStart, double hours)
        {
            // This keeps the points whose time of day is at or before the given hours after
            // the start time of dtStart on their own date. For example, a start of 09:30 with 2.5
            // keeps points up to 12:00 inclusive on every day.
            return
                (this.VV0Pb9I1pKp
                    .Where(a => a.DateTime <= a.DateTime.Date.Add(dtStart.TimeOfDay).AddHours(hours)));
        }

        /// <summary>
        /// 叠加品种
        /// </summary>
        /// <param name="code"></param>
        /// <param name="v"></param>
        private void AddSuperpositionVariety(QuoteCode code, ModulusFE.VarietyInfo v)
        {
            // Varieties already present in _nVParjNAg by Equals are skipped, so the same variety
            // is not superposed twice.
            if (!this._nVParjNAg.Exists(a => a.Equals(v)))
            {
                this.SuperposedVarieties.SuperpositionVariety(code, v, false);
            }
        }
    }
}
