using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ModulusFE;
using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Quote.Model;
using QUABERIX.Component.Quote;
using Xunit;

namespace QUABERIX.Component.Quote.Tests
{
    public class AnalysisTests
    {
        private const string Market = "XSHG.ESA.M";

        /// <summary>
        /// Keeps what the code posts to the caller's context. The spreads manager loads its currency table
        /// (async void) from the host's settings through QuaberixContext, a type that does not load without
        /// WPF; that failure is posted here, and the manager keeps an empty table (every rate is 1).
        /// </summary>
        private sealed class PostedFailures : SynchronizationContext
        {
            public override void Post(SendOrPostCallback callback, object state)
            {
                try { callback(state); } catch (Exception) { }
            }
        }

        private static SeasonalCycleModel Day(string day, decimal close = 1)
        {
            return Day(DateTime.Parse(day), close);
        }

        private static SeasonalCycleModel Day(DateTime day, decimal close = 1)
        {
            return new SeasonalCycleModel { DateTime = day, OpenPrice = close, HighPrice = close, LowPrice = close, ClosePrice = close, PreClosePrice = close, ChangePct = 1 };
        }

        private static TrendInfo Tick(string time, decimal price)
        {
            return new TrendInfo { DateTime = DateTime.Parse("2024-01-09 " + time), Price = price };
        }

        private static SpreadsCalculateManager Manager(DateTimeShowType timeShowType, CalculateMode mode = CalculateMode.Reduce)
        {
            var model = new SpreadsCalculateModel { TimeShowType = timeShowType, CalculateMode = mode, IsCalculateExchangeRate = false, PricePrecision = 2 };
            model.LongStock.Ratio = 2;
            model.LongStock.OffsetValue = 1;
            SynchronizationContext caller = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new PostedFailures());
            try
            {
                var manager = new SpreadsCalculateManager(model);
                manager.InitStockAsync(new QuoteSnapshot { ProdCode = "600010", MarketCode = "XSHG.ESA.M" }, new QuoteSnapshot { ProdCode = "000020", MarketCode = "XSHE.ESA.M" });
                return manager;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(caller);
            }
        }

        [Fact]
        public void PearsonCorrelationOfTwoShortSeries()
        {
            double r = CorrelationAnalyzeHelper.ComputeCorrelationValue(new double[] { 1, 2, 3, 4, 5 }, new double[] { 2, 4, 5, 4, 5 });

            Assert.Equal(0.7746, r, 4);
            Assert.Equal(-1, CorrelationAnalyzeHelper.ComputeCorrelationValue(new double[] { 1, 2, 3 }, new double[] { 6, 4, 2 }), 10);
        }

        [Fact]
        public void ASeriesWithNoVarianceHasNoCorrelation()
        {
            Assert.True(double.IsNaN(CorrelationAnalyzeHelper.ComputeCorrelationValue(new double[] { 1, 2, 3 }, new double[] { 4, 4, 4 })));
        }

        [Fact]
        public void SeriesOfDifferentLengthsAreRefused()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => CorrelationAnalyzeHelper.ComputeCorrelationValue(new double[] { 1, 2 }, new double[] { 1 }));
        }

        [Fact]
        public void TrendQuotesOfTwoMarketsJoinOnTheUnionOfTheirTimes()
        {
            var manager = Manager(DateTimeShowType.Union);

            manager.InitTrendData(new List<TrendInfo> { Tick("09:30", 10), Tick("09:31", 11) }, new List<TrendInfo> { Tick("09:30", 5), Tick("09:32", 6) });

            // 2 × long + 1 − short, a missing side carrying its last price.
            Assert.Equal(new[] { "09:30", "09:31", "09:32" }, manager.SpreadsValues.Select(v => v.DateTime.ToString("HH:mm")));
            Assert.Equal(new[] { 16m, 18m, 17m }, manager.SpreadsValues.Select(v => v.SpreadValue));
        }

        [Fact]
        public void IntersectionKeepsOnlyTheTimesBothSidesQuote()
        {
            var manager = Manager(DateTimeShowType.InterSection);

            manager.InitTrendData(new List<TrendInfo> { Tick("09:30", 10), Tick("09:31", 11) }, new List<TrendInfo> { Tick("09:30", 5), Tick("09:32", 6) });

            SpreadsValue only = Assert.Single(manager.SpreadsValues);
            Assert.Equal(16m, only.SpreadValue);
        }

        [Fact]
        public void SectionStatisticsRankTheLastSpread()
        {
            var manager = Manager(DateTimeShowType.Union);
            var values = new[] { 9m, 7m, 5m, 3m }.Select((v, i) => new SpreadsValue { DateTime = new DateTime(2024, 1, 9, 9, 30 + i, 0), SpreadValue = v }).ToList();

            SpreadsDataInfo info = manager.CalculateSectionSpreadsData(values);

            Assert.Equal(6m, info.MeanValue);
            Assert.Equal(6m, info.MidValue);
            Assert.Equal(-3m, info.FromMeanValue);
            Assert.Equal(Math.Sqrt(20.0 / 3), info.StandardDeviation, 10);
            Assert.Equal(9m, info.MaxValue);
            Assert.Equal(3m, info.MinValue);
            Assert.Equal(25m, info.Percentile);
        }

        [Fact]
        public void ARatioOverAZeroShortPriceIsZero()
        {
            var manager = Manager(DateTimeShowType.Union, CalculateMode.Division);

            Assert.Equal(0m, manager.CalculateSpreadValue(10m, 0m));
            Assert.Equal(10.5m, manager.CalculateSpreadValue(10m, 2m));
        }

        [Fact]
        public void OverlappingSessionsMergeForTheUnionAndNarrowForTheIntersection()
        {
            var day = new DateTime(2024, 1, 9);
            var longSessions = new TradePeriods { new TradePeriod(day.AddHours(9), day.AddHours(11.5)) };
            var shortSessions = new TradePeriods { new TradePeriod(day.AddHours(9.5), day.AddHours(15)) };
            var union = Manager(DateTimeShowType.Union);
            var intersection = Manager(DateTimeShowType.InterSection);

            union.CalcSpreadsTradePeriods(longSessions, shortSessions);
            intersection.CalcSpreadsTradePeriods(longSessions, shortSessions);

            TradePeriod merged = Assert.Single(union.TradePeriods);
            Assert.Equal(day.AddHours(9), merged.StartTime);
            Assert.Equal(day.AddHours(15), merged.EndTime);
            TradePeriod common = Assert.Single(intersection.TradePeriods);
            Assert.Equal(day.AddHours(9.5), common.StartTime);
            Assert.Equal(day.AddHours(11.5), common.EndTime);
        }

        [Fact]
        public void EachYearIsFilledToTheDaysOfTheOtherYears()
        {
            var param = new SeasonalCycleParamsModel { Years = 2, LastYears = 2023, MonthType = MonthType.CalendarYear };
            var bars = new List<SeasonalCycleModel>
            {
                Day("2022-01-04", 102), Day("2022-06-01", 105), Day("2023-01-03", 110), Day("2023-06-01", 99)
            };

            List<List<SeasonalCycleModel>> years = SeasonalCycleHelper.MakeupDataList(bars, KLinePeriod.Day, param, "SC1", Market);

            // No bar before 2022-01-04 is known, so 01-03 stays out of 2022; 2023-01-04 repeats the close before it.
            Assert.Equal(new[] { "2022-01-04", "2022-06-01" }, years[0].Select(d => d.DateTime.ToString("yyyy-MM-dd")));
            Assert.Equal(new[] { "2023-01-03", "2023-06-01", "2023-01-04" }, years[1].Select(d => d.DateTime.ToString("yyyy-MM-dd")));
            SeasonalCycleModel filled = years[1][2];
            Assert.Equal(110m, filled.ClosePrice);
            Assert.Equal(110m, filled.PreClosePrice);
            Assert.Equal(0m, filled.ChangePct);
        }

        [Fact]
        public void YearsAreCutAtTheNextMonthForTheLast12Months()
        {
            var param = new SeasonalCycleParamsModel { Years = 2, LastYears = DateTime.Today.Year, MonthType = MonthType.Lately12Month };
            DateTime firstStart = new DateTime(DateTime.Today.Year - 2, DateTime.Today.Month, 1).AddMonths(1);
            var bars = new List<SeasonalCycleModel> { Day(firstStart.AddDays(-1)), Day(firstStart), Day(firstStart.AddYears(1).AddDays(-1)), Day(firstStart.AddYears(1)) };

            List<List<SeasonalCycleModel>> years = SeasonalCycleHelper.GetDataByYear(param, bars);

            Assert.Equal(new[] { firstStart, firstStart.AddYears(1).AddDays(-1) }, years[0].Select(d => d.DateTime));
            Assert.Equal(new[] { firstStart.AddYears(1) }, years[1].Select(d => d.DateTime));
        }
    }
}
