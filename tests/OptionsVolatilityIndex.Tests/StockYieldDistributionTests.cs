using System;
using System.Linq;
using CommonDataInterfaceCenter;
using OptionsCommonLibs;
using OxyPlot.Series;
using QUABERIX.Common.Models;
using T2Interface;
using Xunit;

namespace OptionsVolatilityIndex.Tests
{
    public class StockYieldDistributionTests
    {
        private const string Code = "510050";

        /// <summary>
        /// The view model after the page has loaded, with the underlying's daily closes in the
        /// trade interface's history, from 2024-06-03 on.
        /// </summary>
        private static StockYieldDistributionViewModel Load(params decimal[] closes)
        {
            var t2 = (TradeInterImpl)TradeUtility.getInstance();
            t2.MarketSecData[Code] = new CommonSecMarketInfo { stock_code = Code, exchange_type = "1" };
            var start = new DateTime(2024, 6, 3);
            t2.etfDailyHistoryDataDic[Code] = closes.Select((c, i) => new KLineInfo { DateTime = start.AddDays(i), ClosePrice = c }).ToList();
            var vm = new StockYieldDistributionViewModel();
            vm.LoadedCommand.Execute(null);
            return vm;
        }

        [Fact]
        public void AWeekOfClosesGivesTheReturnsMomentsAndTheirHistogram()
        {
            var vm = Load(2.500m, 2.550m, 2.520m, 2.600m, 2.580m, 2.650m, 2.600m, 2.700m);
            vm.DateType = 0;

            vm.TimeInitDataGridTAll(new OptionModel { StockCode = Code });

            // Log returns 0.0198 -0.0118 0.0313 -0.0077 0.0268 -0.0190 0.0377.
            Assert.Equal("2024/06/04~2024/06/10", vm.DateAroundStr);
            Assert.Equal(0.011, vm.NumU);
            Assert.Equal(0.0232, vm.NumQ);
            Assert.Equal(-0.18, vm.Skewness);
            Assert.Equal(1.12, vm.Kurtosis);
            // 50 bins over +-0.0377, each return in one of them; the largest in the top bin.
            Assert.Equal(50, vm.indexDateDic.Count);
            Assert.Equal(7, vm.indexDateDic.Values.Sum(b => b.Num));
            DataModel top = vm.indexDateDic.Values.OrderBy(b => b.Index).Last();
            Assert.Equal(1, top.Num);
            Assert.Equal(0.1429, top.Rate);
            Assert.Contains(vm.PayOffChartAll.Series, s => s is LinearBarSeries);
            Assert.Contains(vm.PayOffChartAll.Series, s => s is FunctionSeries);
        }

        [Fact]
        public void AReturnBeyondThreeDeviationsIsLeftOutOfTheMomentsAndTheBins()
        {
            // Fourteen returns of +-0.0010, then a jump of 0.0499.
            decimal[] closes = Enumerable.Range(0, 15).Select(i => i % 2 == 0 ? 2.5m : 2.5025m).Concat(new[] { 2.628m }).ToArray();
            var vm = Load(closes);
            vm.DateType = 1;

            vm.TimeInitDataGridTAll(new OptionModel { StockCode = Code });

            Assert.Equal(0, vm.NumU);
            Assert.Equal(0.001, vm.NumQ);
            Assert.Equal(14, vm.indexDateDic.Values.Sum(b => b.Num));
            // The rates still count all fifteen returns.
            Assert.Equal(0.4667, vm.indexDateDic.Values.Max(b => b.Rate));
        }
    }
}
