/*
 * Loads the intraday trend chart's first data and overlays extra varieties on it as comparison
 * series. InitData_App runs only until isFirstLoad is set. It fetches a cached snapshot for price
 * precision and then seeds the chart with a single zeroed point at the first trade period's start.
 * ResetChart switches the product and market codes and reloads the market category. AddVarieties
 * fetches a variety's trend data and name, adds and styles a superposition series, subscribes to
 * its quotes and appends one close value per trend point.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTrendChart : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>, IHandle<MenuChangeMessage>, IHandle<QFormulaMessage>,
        ITradeMarkerDisplayChart
    {
        private async Task InitData_App()
        {
            try
            {
                // Once isFirstLoad is true this returns at once, so the chart is seeded only once.
                // The flag is set before InitChart, so it stays set even when InitChart throws and
                // the catch clears the chart.
                if (isFirstLoad)
                    return;

                QuoteSnapshot snapshot = await Task.Run(() => this.GetSnapshot_SyncByCache());
                // A snapshot missing MarketInfo gets one more cached read; after that the
                // precision step is skipped.
                if (snapshot == null || snapshot.MarketInfo == null)
                {
                    snapshot = await Task.Run(() => this.GetSnapshot_SyncByCache());
                }

                if (snapshot != null && snapshot.MarketInfo != null)
                {
                    // When the limit-up coordinate property is set, the snapshot's precision is
                    // not applied and the current pricesion value is kept.
                    if (!StockChartProperties.GetLimitUpCoordinateProperty(this))
                    {
                        this.pricesion = snapshot.MarketInfo.PricePrecision;
                    }
                }
                IList<TrendInfo> trends = await Task.Run(() => this.GetTrendInfoAsync());

                if (trends != null && trends.Count > 0)
                {
                    // Only the newest trend point is kept, with its volume, balance, position and
                    // change fields set to zero, so the chart opens with one flat point at that
                    // price.
                    TrendInfo defaultTrend = trends.LastOrDefault();
                    defaultTrend.Amount = 0;
                    defaultTrend.TotalAmount = 0;
                    defaultTrend.TotalBalance = 0;
                    defaultTrend.Balance = 0;
                    defaultTrend.Position = 0;

                    defaultTrend.Change = 0;
                    defaultTrend.ChangePct = 0;

                    // GetTradePeriod is called twice here. The point is moved to the start of the
                    // first period, so the seeded point sits at the left edge of the session.
                    if (GetTradePeriod() != null)
                    {
                        TradePeriod tradePeriod = GetTradePeriod().FirstOrDefault();
                        if (tradePeriod != null)
                        {
                            var preDate = tradePeriod.StartTime;
                            defaultTrend.DateTime = tradePeriod.StartTime;
                            defaultTrend.Time = tradePeriod.StartTime.ToKLineTime();
                        }
                    }

                    isFirstLoad = true;
                    // The -1 and null arguments are passed as they stand; this path always hands
                    // InitChart a one-element list.
                    this.InitChart(this.prodCode, new List<TrendInfo>() { defaultTrend }, this.defaultTradePeriods, -1, null);
                }
                else
                {
                    // 传入昨收数据
                    TrendInfo defaultTrend = GetDefaultTrendInfo(snapshot);
                    defaultTrend.Amount = 0;
                    defaultTrend.TotalAmount = 0;
                    defaultTrend.TotalBalance = 0;
                    defaultTrend.Position = 0;

                    defaultTrend.Change = 0;
                    defaultTrend.ChangePct = 0;

                    if (GetTradePeriod() != null)
                    {
                        TradePeriod tradePeriod = GetTradePeriod().FirstOrDefault();
                        if (tradePeriod != null)
                        {
                            var preDate = tradePeriod.StartTime;
                            defaultTrend.DateTime = tradePeriod.StartTime;
                            defaultTrend.Time = tradePeriod.StartTime.ToKLineTime();
                        }
                    }

                    isFirstLoad = true;
                    this.InitChart(this.prodCode, new List<TrendInfo>() { defaultTrend }, this.defaultTradePeriods, -1, null);
                }
                snapshot = null;
            }
            catch (Exception ex)
            {
                // A failure anywhere above leaves an empty chart and is logged, not rethrown.
                this.ClearChart();
                QuoteLogger.Logger.LogException(ex, "QuoteTrendChartInitFail", HSUCF.Log.HSLogLevel.Error);
            }
        }

        private async void ResetChart(string prodCode, string marketCode)
        {
            this.prodCode = prodCode;
            this.marketCode = marketCode;
            // This is async void, so callers cannot await the category update. The code fields
            // change at once, but CategoryEnum changes later.
            this.CategoryEnum = await ComponentFieldsConfigOper.Instance.GetMarketCategoryEnum(this.prodCode, this.marketCode);
        }

        public async void AddVarieties(VarietyInfo varietyInfo)
        {
            // Without a panel there is no CurrentPanel to hold the series, so the call does
            // nothing.
            if (this.Chart.PanelsCount == 0)
            {
                return;
            }
            IList<TrendInfo> result = null;
            var query = Enumerable.Empty<TrendInfo>();
            // Each pass makes the same call, so only the first non-empty result is kept and the
            // loop then ends. Failed or empty passes are skipped.
            for (int day = DisplayDays; day > 0; day--)
            {
                result = await Task.Run(() =>
                {
                    return this.GetTrendInfoAsync(varietyInfo);
                });
                if (result != null && result.Count > 0)
                {
                    query = query.Concat(result);
                    break;
                }
            }
            // If every pass fails, result becomes an empty list rather than null. The append loop
            // below then adds nothing, and the precision falls back to 2.
            result = query.ToList();

            try
            {
                // The cache is tried first, and the adapter is queried only on a miss. The name
                // found here becomes part of the series key, so it must be set before AddSeries.
                QuoteSnapshot snapshot = ((IQuoteBase)QuaberixContext.QuoteAdapter).GetSnapshotByCache(varietyInfo.ProdCode, varietyInfo.MarketCode);
                if (snapshot == null)
                {
                    snapshot = await Task.Run(() => ((QuoteBase)QuaberixContext.QuoteAdapter).GetSnapshot(varietyInfo.ProdCode, varietyInfo.MarketCode));
                }
                if (snapshot != null)
                {
                    varietyInfo.Name = snapshot.Name;
                }
            }
            catch (Exception ex2)
            {
                // A failed name lookup is only logged, and the series is still added under
                // whatever name varietyInfo already had.
                QuoteLogger.Logger.LogException(ex2, "QuoteGzhTitleFail", HSUCF.Log.HSLogLevel.Error);
            }
            // The key uses only the market code's part before the first dot; for example, "AB.CD"
            // gives "AB". The same key is rebuilt when appending values, so both calls must match.
            Series compareSeries = this.Chart.AddSeries(this.m_configCache.GetVarietyInfoKey(varietyInfo.ProdCode, varietyInfo.Name, varietyInfo.MarketCode.Split('.')[0]), this.CurrentPanel.Index, true);
            compareSeries.Pricesion = (result?.FirstOrDefault()?.PricePricesion ?? 2);
            compareSeries.Title = "指数";
            compareSeries.VarietyInfo = varietyInfo;


            compareSeries.IsSuperposition = true;
            compareSeries.CandleUpOutlineColor = this.igUnique.Unique;
            compareSeries.CandleDownOutlineColor = this.igUnique.Current;
            compareSeries.UpColor = this.igUnique.Current;
            compareSeries.DownColor = this.igUnique.Current;

            compareSeries.StrokeColor = this.igUnique.Current;
            // This second CandleUpOutlineColor assignment wins, so every color set here ends up as
            // the Current color.
            compareSeries.CandleUpOutlineColor = this.igUnique.Current;
            compareSeries.Visible = varietyInfo.Visible;

            try
            {
                // A failed subscription is logged and does not stop the historical points from
                // being drawn.
                QuoteUtil.SubscribeQuote(this, varietyInfo.ProdCode, varietyInfo.MarketCode);
            }
            catch (Exception ex2)
            {
                QuoteAdapterLogger.Logger.LogException(ex2, "QuoteTrendChartSubscribeFail", HSUCF.Log.HSLogLevel.Error);
            }

            for (int i = 0; i < result.Count; i++)
            {
                TrendInfo trendInfo = result[i];
                // Each trend point is appended as a close value at its DateTime on the overlay
                // series.
                this.Chart.AppendSuperPositionValue(this.m_configCache.GetVarietyInfoKey(varietyInfo.ProdCode, varietyInfo.Name, varietyInfo.MarketCode.Split('.')[0]), SeriesTypeOHLC.CandlesticksClose, trendInfo.DateTime, trendInfo.Price.ToDouble());
            }
            this.Chart.Update(false);
        }
    }
}
