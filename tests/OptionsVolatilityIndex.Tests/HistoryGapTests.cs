using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using OptionsCommonLibs;
using RedisDBAccess.RedisCRUD;
using Xunit;

namespace OptionsVolatilityIndex.Tests
{
    /// <summary>
    /// Needs the Redis server of the setting RedisConnectionString (App.config: 127.0.0.1:6379).
    /// </summary>
    public class HistoryGapTests
    {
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
            vm.currentDate = new DateTime(2024, 6, 4);
            vm.initHistoryData();
            Assert.Single(vm.Data);

            // the time slider on the minute with no quotation, then on the next one
            vm.currentMinute = "09/32/00";
            vm.OnCallIndexChanged();
            Assert.Empty(vm.Data);
            vm.currentMinute = "09/33/00";
            vm.OnCallIndexChanged();
            Assert.Single(vm.Data);
        }
    }
}
