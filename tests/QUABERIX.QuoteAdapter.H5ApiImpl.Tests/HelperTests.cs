using System;
using System.Collections.Generic;
using Alnonex.Framework.Communication;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5ApiImpl.Common;
using Xunit;

namespace QUABERIX.QuoteAdapter.H5ApiImpl.Tests
{
    public class HelperTests
    {
        [Fact]
        public void TradingDaysAreCountedWithoutWeekendsOrWithoutTheListedDays()
        {
            // Monday 2024-01-01 to Sunday 2024-01-14: two weeks, ten weekdays.
            Assert.Equal(10, WorkingDateHelper.GetDateSpan(new DateTime(2024, 1, 1), new DateTime(2024, 1, 14), new List<int>()));
            // With a list of non-trading days only those are taken off: 3 days, 1 listed.
            Assert.Equal(2, WorkingDateHelper.GetDateSpan(new DateTime(2024, 1, 1), new DateTime(2024, 1, 3), new List<int> { 20240101, 20240201 }));
        }

        [Fact]
        public void TradingDaysOfARangeStartingMidweekLeaveOutOnlyItsWeekendDays()
        {
            // Friday 2024-01-05 alone is one trading day; Wednesday 2024-01-03 to Friday is three;
            // Wednesday to Monday 2024-01-08 is four.
            Assert.Equal(1, WorkingDateHelper.GetDateSpan(new DateTime(2024, 1, 5), new DateTime(2024, 1, 5), new List<int>()));
            Assert.Equal(3, WorkingDateHelper.GetDateSpan(new DateTime(2024, 1, 3), new DateTime(2024, 1, 5), new List<int>()));
            Assert.Equal(4, WorkingDateHelper.GetDateSpan(new DateTime(2024, 1, 3), new DateTime(2024, 1, 8), new List<int>()));
        }

        [Fact]
        public void TradingTimeBetweenTwoMomentsSkipsTheLunchBreak()
        {
            var sections = new List<TradeSection>
            {
                new TradeSection { OpenTime = 930, CloseTime = 1130 },
                new TradeSection { OpenTime = 1300, CloseTime = 1500 }
            };
            Assert.Equal(TimeSpan.FromMinutes(150), WorkingDateHelper.GetTimeSpan(new TimeSpan(10, 0, 0), new TimeSpan(14, 0, 0), sections));
        }

        [Fact]
        public void KLinePeriodsMapToApiTypes()
        {
            Assert.Equal(KType.KTYPE_MINUTE5, ApiKTypeHelper.ToApiKType(KLinePeriod.Minute5));
            Assert.Equal(KType.KTYPE_WEEK, ApiKTypeHelper.ToApiKType(KLinePeriod.Week));
            Assert.Equal(KType.KTYPE_UNKNOWN, ApiKTypeHelper.ToApiKType(KLinePeriod.Year));
        }

        [Fact]
        public void ADayRangeGivesItsBarCountAndHowManyBarsFollowIt()
        {
            // A listed non-trading day outside the range makes every calendar day count.
            var days = new List<int> { 19000101 };
            long begin = long.Parse(DateTime.Today.AddDays(-9).ToString("yyyyMMdd"));
            long end = long.Parse(DateTime.Today.AddDays(-5).ToString("yyyyMMdd"));
            int offset = 0, count = 0;
            DateTime from, to;

            KlineDateRangeHelper.ValidateDateRange(KType.KTYPE_DAY, begin, end, "XSHG", days, null, ref offset, ref count, out from, out to);
            Assert.Equal(5, count);
            Assert.Equal(5, offset);

            KlineDateRangeHelper.ValidateDateRange(KType.KTYPE_WEEK, begin, end, "XSHG", days, null, ref offset, ref count, out from, out to);
            Assert.Equal(1, count);
            Assert.Equal(1, offset);
        }

        [Fact]
        public void ARangeEndingAfterNowIsRefused()
        {
            int offset = 0, count = 0;
            DateTime from, to;
            long begin = long.Parse(DateTime.Today.ToString("yyyyMMdd"));
            long end = long.Parse(DateTime.Today.AddDays(2).ToString("yyyyMMdd"));
            Assert.Throws<Exception>(() => KlineDateRangeHelper.ValidateDateRange(KType.KTYPE_DAY, begin, end, "XSHG", new List<int>(), null, ref offset, ref count, out from, out to));
        }
    }
}
