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
            OptionVolatilitySmile3DMaxViewModel vm = HistoryOf(new[] { code }, 0, new DateTime(2024, 6, 3));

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
            OptionVolatilitySmile3DMaxViewModel vm = HistoryOf(new[] { code }, 0, new DateTime(2024, 6, 4));
            Assert.Single(vm.Data);

            // the time slider on the minute with no quotation, then on the next one
            vm.currentMinute = "09/32/00";
            vm.OnCallIndexChanged();
            Assert.Empty(vm.Data);
            vm.currentMinute = "09/33/00";
            vm.OnCallIndexChanged();
            Assert.Single(vm.Data);
        }

        [Fact]
        public void AnUnderlyingWithNoTradingDatesDoesNotStopTheNextOneFromLoading()
        {
            RedisTool.Instance.Del("trading_date_159901");
            StoreDay("159902", "2024-07-01", "3.3", "0.31", "0.32");
            OptionVolatilitySmile3DMaxViewModel vm = HistoryOf(new[] { "159901", "159902" }, 1, new DateTime(2024, 7, 1));

            Assert.Equal(new[] { "2024-07-01" }, vm.stockDates["159902"]);
            Option3DModel row = Assert.Single(vm.Data);
            Assert.Equal(new[] { 0.32 }, row.OptionCodes.Select(c => c.CallTHIV));
        }

        [Fact]
        public void ChoosingAnotherUnderlyingInHistoryModeDrawsThatUnderlyingsMinutes()
        {
            StoreDay("159903", "2024-07-02", "3.3", "0.11", "0.12");
            StoreDay("159904", "2024-07-02", "4.4", "0.41", "0.42");
            OptionVolatilitySmile3DMaxViewModel vm = HistoryOf(new[] { "159903", "159904" }, 0, new DateTime(2024, 7, 2));
            Assert.Equal(new[] { 3.3 }, Assert.Single(vm.Data).OptionCodes.Select(c => c.ExercisePrice));

            vm.OptionModelSelectionChanged.Execute(1);

            Option3DModel row = Assert.Single(vm.Data);
            Assert.Equal(new[] { 4.4 }, row.OptionCodes.Select(c => c.ExercisePrice));
            Assert.Equal(new[] { 0.42 }, row.OptionCodes.Select(c => c.CallTHIV));
        }

        [Fact]
        public void GoingBackAndForthBetweenTwoDaysKeepsEachDaysSurface()
        {
            StoreDay("159905", "2024-07-03", "3.3", "0.21", "0.22");
            StoreDay("159905", "2024-07-04", "3.4", "0.23", "0.24", "{\"2024-07-03\":[\"09:31:00\"],\"2024-07-04\":[\"09:31:00\"]}");
            OptionVolatilitySmile3DMaxViewModel vm = HistoryOf(new[] { "159905" }, 0, new DateTime(2024, 7, 3));

            // the date picker: the 4th, the 3rd, the 4th and the 3rd again
            foreach (int day in new[] { 4, 3, 4, 3 })
            {
                vm.currentDate = new DateTime(2024, 7, day);
                vm.UpdateHistoryDateCollection();
            }

            Option3DModel row = Assert.Single(vm.Data);
            Assert.Equal(new[] { 3.3 }, row.OptionCodes.Select(c => c.ExercisePrice));
            Assert.Equal(new[] { 0.22 }, row.OptionCodes.Select(c => c.CallTHIV));
        }

        /// <summary>
        /// One minute, 09:31, of the day with one strike quoted on both sides; the trading dates
        /// of the code are that day alone unless dates are given.
        /// </summary>
        private static void StoreDay(string code, string day, string strike, string callSigma, string putSigma, string dates = null)
        {
            RedisTool.Instance.Set("trading_date_" + code, dates ?? "{\"" + day + "\":[\"09:31:00\"]}");
            RedisTool.Instance.Set("option_history_quotation_" + code + "_" + day + ":09/31/00",
                "{\"2024-07-24\":[" +
                "{\"strike_price\":\"" + strike + "\",\"option_type\":\"C\",\"sigma\":\"" + callSigma + "\",\"stock_price\":\"" + strike + "\"}," +
                "{\"strike_price\":\"" + strike + "\",\"option_type\":\"P\",\"sigma\":\"" + putSigma + "\",\"stock_price\":\"" + strike + "\"}]}");
        }

        /// <summary>
        /// The history surface on day of the underlyings codes, with the one at position selected
        /// chosen, loaded as the screen loads it.
        /// </summary>
        private static OptionVolatilitySmile3DMaxViewModel HistoryOf(string[] codes, int selected, DateTime day)
        {
            var underlyings = new ObservableCollection<OptionModel>(codes.Select(c => new OptionModel { OptionSimpleName = c, StockCode = c }));
            var vm = new OptionVolatilitySmile3DMaxViewModel(new Dictionary<string, object>
            {
                { "TimeModels", new ObservableCollection<TimeModel>() },
                { "OptionModels", underlyings },
                { "optionDateDictionary", new Dictionary<string, List<string>>() },
                { "allOptionDictionary", new Dictionary<string, List<SmileModel>>() },
                { "allStrikePriceDic", new Dictionary<string, List<double>>() },
                { "allOptionCodeDictionary", codes.ToDictionary(c => c, c => new List<string>()) }
            });
            vm.SelectedOptionModel = underlyings[selected];
            vm.IsHistoryFlag = 1;
            vm.currentDate = day;

            vm.initHistoryData();
            return vm;
        }
    }
}
