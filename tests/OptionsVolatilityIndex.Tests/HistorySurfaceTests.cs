using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using OptionsCommonLibs;
using RedisDBAccess.RedisCRUD;
using Xunit;

namespace OptionsVolatilityIndex.Tests
{
    /// <summary>
    /// Needs the Redis server of the setting RedisConnectionString (App.config: 127.0.0.1:6379).
    /// </summary>
    public class HistorySurfaceTests
    {
        [Fact]
        public void TheHistoryOfAMinuteInRedisBecomesTheSurfaceOfThatMinute()
        {
            const string code = "510300";
            RedisTool.Instance.Set("trading_date_" + code, "{\"2024-06-03\":[\"09:31:00\",\"09:32:00\"]}");
            RedisTool.Instance.Set("option_history_quotation_" + code + "_2024-06-03:09/31/00",
                "{\"2024-06-26\":[" +
                "{\"strike_price\":\"2.4\",\"option_type\":\"C\",\"sigma\":\"0.21\",\"stock_price\":\"2.52\"}," +
                "{\"strike_price\":\"2.4\",\"option_type\":\"P\",\"sigma\":\"0.25\",\"stock_price\":\"2.52\"}," +
                "{\"strike_price\":\"2.5\",\"option_type\":\"C\",\"sigma\":\"0.19\",\"stock_price\":\"2.52\"}," +
                "{\"strike_price\":\"2.5\",\"option_type\":\"P\",\"sigma\":\"0.22\",\"stock_price\":\"2.52\"}," +
                "{\"strike_price\":\"2.6\",\"option_type\":\"C\",\"sigma\":\"0.18\",\"stock_price\":\"2.52\"}," +
                "{\"strike_price\":\"2.6\",\"option_type\":\"P\",\"sigma\":\"0.24\",\"stock_price\":\"2.52\"}]}");
            OptionVolatilitySmile3DMaxViewModel vm = HistoryOf(code, new DateTime(2024, 6, 3));

            Assert.Equal(new[] { "2024-06-03" }, vm.stockDates[code]);
            Assert.Equal("09/31/00", vm.currentMinute);
            Assert.Equal("2.52", vm.historyETFPrice);
            Option3DModel row = Assert.Single(vm.Data);
            Assert.Equal(20240626, row.OptionExpiration.ExpireDate);
            // Strike 2.5 is at the money: above it the calls' volatility, else the puts'.
            Assert.Equal(new[] { 2.4, 2.5, 2.6 }, row.OptionCodes.Select(c => c.ExercisePrice));
            Assert.Equal(new[] { 0.25, 0.22, 0.18 }, row.OptionCodes.Select(c => c.CallTHIV));
        }

        [Fact]
        public void AListedMinuteWithNoStoredQuotationDrawsNoSurfaceAndTheDaysOtherMinutesDraw()
        {
            const string code = "510500";
            const string surface = "{\"2024-06-26\":[" +
                "{\"strike_price\":\"5.5\",\"option_type\":\"C\",\"sigma\":\"0.2\",\"stock_price\":\"5.6\"}," +
                "{\"strike_price\":\"5.5\",\"option_type\":\"P\",\"sigma\":\"0.3\",\"stock_price\":\"5.6\"}]}";
            RedisTool.Instance.Set("trading_date_" + code, "{\"2024-06-04\":[\"09:31:00\",\"09:32:00\",\"09:33:00\"]}");
            RedisTool.Instance.Set("option_history_quotation_" + code + "_2024-06-04:09/31/00", surface);
            RedisTool.Instance.Del("option_history_quotation_" + code + "_2024-06-04:09/32/00");
            RedisTool.Instance.Set("option_history_quotation_" + code + "_2024-06-04:09/33/00", surface);
            OptionVolatilitySmile3DMaxViewModel vm = HistoryOf(code, new DateTime(2024, 6, 4));
            Assert.Single(vm.Data);

            // the time slider on the minute with no quotation, then on the next one
            vm.currentMinute = "09/32/00";
            vm.OnCallIndexChanged();
            Assert.Empty(vm.Data);
            vm.currentMinute = "09/33/00";
            vm.OnCallIndexChanged();
            Assert.Single(vm.Data);
        }

        /// <summary>
        /// The history surface of the underlying code on day, loaded as the screen loads it.
        /// </summary>
        private static OptionVolatilitySmile3DMaxViewModel HistoryOf(string code, DateTime day)
        {
            var underlying = new OptionModel { OptionSimpleName = code, StockCode = code };
            var vm = new OptionVolatilitySmile3DMaxViewModel(new Dictionary<string, object>
            {
                { "TimeModels", new ObservableCollection<TimeModel>() },
                { "OptionModels", new ObservableCollection<OptionModel> { underlying } },
                { "optionDateDictionary", new Dictionary<string, List<string>>() },
                { "allOptionDictionary", new Dictionary<string, List<SmileModel>>() },
                { "allStrikePriceDic", new Dictionary<string, List<double>>() },
                { "allOptionCodeDictionary", new Dictionary<string, List<string>>() }
            });
            vm.SelectedOptionModel = underlying;
            vm.IsHistoryFlag = 1;
            vm.currentDate = day;

            vm.initHistoryData();
            return vm;
        }
    }
}
