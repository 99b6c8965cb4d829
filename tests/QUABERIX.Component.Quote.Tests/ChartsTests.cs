using System;
using System.Collections.Generic;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using Xunit;

namespace QUABERIX.Component.Quote.Tests
{
    public class ChartsTests
    {
        [Fact]
        public void ConveterTimeZone_ShiftsMarketTimeToChinaTime()
        {
            // New York (UTC-5) 09:30 is 22:30 in China (UTC+8).
            var newYork = new DateTime(2024, 1, 10, 9, 30, 0);

            Assert.Equal(new DateTime(2024, 1, 10, 22, 30, 0), newYork.ConveterTimeZone(-300, 0));
        }

        [Fact]
        public void ConveterTimeZone_DaylightSavingTakesAnHourOff()
        {
            var newYork = new DateTime(2024, 7, 10, 9, 30, 0);

            Assert.Equal(new DateTime(2024, 7, 10, 21, 30, 0), newYork.ConveterTimeZone(-300, 1));
        }

        [Fact]
        public void MinAndMax_OfEqualTimesKeepTheirOwnArgument()
        {
            var local = new DateTime(2024, 1, 10, 9, 30, 0, DateTimeKind.Local);
            var utc = new DateTime(2024, 1, 10, 9, 30, 0, DateTimeKind.Utc);

            Assert.Equal(DateTimeKind.Local, TimeZoneHelper.Min(local, utc).Kind);
            Assert.Equal(DateTimeKind.Utc, TimeZoneHelper.Max(local, utc).Kind);
            Assert.Equal(local.AddMinutes(-1), TimeZoneHelper.Min(local, local.AddMinutes(-1)));
            Assert.Equal(local.AddMinutes(1), TimeZoneHelper.Max(local.AddMinutes(1), local));
        }

        [Fact]
        public void IsBetweenTradeisTime_FindsTheSessionOfTheTime()
        {
            // A night session past midnight (21:00-02:30) and the next morning (09:00-10:15).
            var sections = new List<TradeSection>
            {
                new TradeSection { OpenTime = 2100, CloseTime = 230, OpenMinutes = 1260, CloseMinutes = 1590 },
                new TradeSection { OpenTime = 900, CloseTime = 1015, OpenMinutes = 1980, CloseMinutes = 2055 },
            };

            Assert.True(TradeSectionHelper.IsBetweenTradeisTime(sections, new DateTime(2024, 1, 10, 1, 0, 0), StockChartType.Minute1));
            Assert.True(TradeSectionHelper.IsBetweenTradeisTime(sections, new DateTime(2024, 1, 10, 9, 30, 0), StockChartType.Minute1));
            Assert.False(TradeSectionHelper.IsBetweenTradeisTime(sections, new DateTime(2024, 1, 10, 12, 0, 0), StockChartType.Minute1));
        }

        [Fact]
        public void IsBetweenTradeisTime_HoursMinutesAreTheFirstMinutesAfterTheOpen()
        {
            var sections = new List<TradeSection> { new TradeSection { OpenTime = 930, CloseTime = 1130, OpenMinutes = 570, CloseMinutes = 690 } };

            // 0.06: the first 6 minutes after 09:30.
            Assert.True(TradeSectionHelper.IsBetweenTradeisTime(sections, new DateTime(2024, 1, 10, 9, 36, 0), StockChartType.Minute1, 0.06));
            Assert.False(TradeSectionHelper.IsBetweenTradeisTime(sections, new DateTime(2024, 1, 10, 9, 37, 0), StockChartType.Minute1, 0.06));
        }

        [Fact]
        public void KeepToValidNumbers_ValuesBelowOneKeepTheirDigitsAfterTheLeadingZeros()
        {
            Assert.Equal("0.500", QuoteUtil.KeepToValidNumbers(0.5m, 3, 4));
            Assert.Equal("0.0123", QuoteUtil.KeepToValidNumbers(0.0123m, 3, 6));
        }

        [Fact]
        public void ConvertToChineseUnitNumber_WithAPrecisionPicksTheUnitByTheWholeDigits()
        {
            Assert.Equal("10.00万", QuoteUtil.ConvertToChineseUnitNumber(100000L, 2));
            Assert.Equal("10.00亿", QuoteUtil.ConvertToChineseUnitNumber(1000000000L, 2));
        }
    }
}
