using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.DataModel.Tests
{
    public class BusinessTradeKeyTests
    {
        private static RspQryBusiness Trade(int time, string id, int entrustNo)
        {
            return new RspQryBusiness(null, new PushTradeRtn { BusinessTime = time, BusinessId = id, EntrustNo = entrustNo });
        }

        [Fact]
        public void NightSessionTradesComeBeforeDayTradesThenTimeIdAndEntrustNo()
        {
            var trades = new[] { Trade(93000, "B", 1), Trade(210000, "A", 1), Trade(93000, "A", 2), Trade(93000, "A", 1), Trade(91500, "Z", 9) };

            var sorted = trades.OrderBy(t => t.Key).Select(t => t.BusinessTime + t.BusinessId + t.EntrustNo).ToArray();

            Assert.Equal(new[] { "210000A1", "91500Z9", "93000A1", "93000A2", "93000B1" }, sorted);
        }

        [Fact]
        public void OrderKeysFollowAccountNumberAndDate()
        {
            var byKey = new Dictionary<BusinessOrderKey, string>();
            byKey[new BusinessOrderKey("8001", 93000, 12, 20240105)] = "sent";
            byKey[new BusinessOrderKey("8001", 93005, 12, 20240105)] = "filled";
            var sorted = new SortedSet<BusinessOrderKey> { new BusinessOrderKey("8001", 93000, 12, 20240105), new BusinessOrderKey("8002", 93000, 12, 20240105) };

            Assert.Equal("filled", Assert.Single(byKey).Value);
            Assert.Equal(new[] { "8001", "8002" }, sorted.Select(k => k.FundAccount));
        }

        [Fact]
        public void ABasisTimeBeforeTenOClockKeepsItsTime()
        {
            DateTime time = new BasisInfo(93015250).time;

            Assert.Equal(new TimeSpan(0, 9, 30, 15, 250), time.TimeOfDay);
        }
    }
}
