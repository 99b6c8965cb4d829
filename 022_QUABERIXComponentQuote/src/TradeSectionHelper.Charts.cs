using System;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public static partial class TradeSectionHelper
    {
        /// <summary>Whether the time falls inside one of the trade sections (minutes of the day, overnight ones past 1440).</summary>
        public static bool IsBetweenTradeisTime(IEnumerable<TradeSection> sections, DateTime time, StockChartType chartType)
        {
            return FindSection(sections, time) != null;
        }

        /// <summary>
        /// Whether the time falls in the first minutes of a trade section: hoursMinutes is written as
        /// hours.minutes (0.06: the first 6 minutes after the open, 1.30: the first 90).
        /// </summary>
        public static bool IsBetweenTradeisTime(IEnumerable<TradeSection> sections, DateTime time, StockChartType chartType, double hoursMinutes)
        {
            var section = FindSection(sections, time);
            if (section == null)
            {
                return false;
            }
            int hours = (int)Math.Floor(hoursMinutes);
            int minutes = hours * 60 + (int)Math.Round((hoursMinutes - hours) * 100);
            return MinuteOfSection(section, time) - section.OpenMinutes <= minutes;
        }

        private static TradeSection FindSection(IEnumerable<TradeSection> sections, DateTime time)
        {
            return sections?.FirstOrDefault(s => MinuteOfSection(s, time) >= s.OpenMinutes && MinuteOfSection(s, time) <= s.CloseMinutes);
        }

        /// <summary>The minute of the time on the section's clock (an overnight section continues past 1440).</summary>
        private static int MinuteOfSection(TradeSection section, DateTime time)
        {
            int minute = time.Hour * 60 + time.Minute;
            return minute < section.OpenMinutes && section.CloseMinutes >= 1440 ? minute + 1440 : minute;
        }
    }
}
