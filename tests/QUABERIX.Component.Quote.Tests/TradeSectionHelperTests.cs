using System;
using System.Collections.Generic;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote;
using Xunit;

namespace QUABERIX.Component.Quote.Tests
{
    public class TradeSectionHelperTests
    {
        private static TradeSection Section(int open, int close, int openMinutes, int closeMinutes)
        {
            return new TradeSection { OpenTime = open, CloseTime = close, OpenMinutes = openMinutes, CloseMinutes = closeMinutes };
        }

        [Fact]
        public void ThirtyMinuteBarsOfAStockDayEndAtEachPeriodAndClose()
        {
            var sections = new List<TradeSection> { Section(930, 1130, 570, 690), Section(1300, 1500, 780, 900) };

            var result = TradeSectionHelper.GetTradeTimeSpan(sections, StockChartType.Minute30);

            Assert.Equal(new[] { "10:00", "10:30", "11:00", "11:30", "13:30", "14:00", "14:30", "15:00" },
                result.Item1.ConvertAll(t => t.ToString(@"hh\:mm")));
            Assert.False(result.Item2);
        }

        [Fact]
        public void ASessionClosingOnTheGridLeavesNoRestForTheNextSession()
        {
            // 09:00-10:15 closes off the 30-minute grid, 10:30-11:15 closes on it, 13:00-14:00 too.
            var sections = new List<TradeSection> { Section(900, 1015, 540, 615), Section(1030, 1115, 630, 675), Section(1300, 1400, 780, 840) };

            var result = TradeSectionHelper.GetTradeTimeSpan(sections, 30 * 60);

            Assert.Equal(new[] { "09:30", "10:00", "10:45", "11:15", "13:30", "14:00" },
                result.Item1.ConvertAll(t => t.ToString(@"hh\:mm")));
        }

        [Fact]
        public void ANightSessionPastMidnightIsMultiDay()
        {
            var sections = new List<TradeSection> { Section(2100, 230, 1260, 1590), Section(900, 1015, 1980, 2055) };

            var result = TradeSectionHelper.GetTradeTimeSpan(sections, 60 * 60);

            Assert.True(result.Item2);
            Assert.Equal(TimeSpan.FromHours(22), result.Item1[0]);
        }

        [Fact]
        public void DayChartsHaveNoIntradaySlots()
        {
            var result = TradeSectionHelper.GetTradeTimeSpan(new[] { Section(930, 1130, 570, 690) }, StockChartType.Day);

            Assert.Empty(result.Item1);
            Assert.Equal(-1, result.Item3);
        }

        [Fact]
        public void AChartTypeWithoutPeriodIsRejected()
        {
            Assert.Throws<NotSupportedException>(() => TradeSectionHelper.GetPeriod((StockChartType)999));
        }
    }
}
