/*
 * Carries one market's identity, calendar and time-zone settings, price formatting values, trading
 * sessions and current status as plain settable properties with no logic or validation. Any value,
 * including null strings or lists, is accepted as given.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUABERIX.Common.Models
{
	[Serializable]
    public class MarketInfo
    {
        public string Mic { get; set; }

        public string ExchangeName { get; set; }

        public string ExchangeEnName { get; set; }

        public int MarketDate { get; set; }

        public int InitDate { get; set; }

        public int TimeZone { get; set; }

        public int MarketDelayMins { get; set; }

        public string TimeZoneCode { get; set; }

        public int DSTFlag { get; set; }

        public QuoteLevel QuoteLevel { get; set; }

        public string Name { get; set; }

        public string MarketCode { get; set; }

        public string BlockCode { get; set; }

        public int PriceScale { get; set; }

        public int PricePrecision { get; set; }

        /// <summary>
        /// This has no initializer, so the list stays null until a caller assigns one and must be
        /// checked before iterating.
        /// </summary>
        public IList<TradeSection> TradeSections { get; set; }

        public SessionStatus Status { get; set; }

        public bool IsInUse { get; set; }

        public int Time { get; set; }

        public int BusinessTime { get; set; }

        public int InitFlag { get; set; }
    }
}
