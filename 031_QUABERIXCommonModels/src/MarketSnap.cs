/*
 * Holds one market's snapshot: its identifiers and name, market and init dates as integers,
 * time-zone and daylight-saving fields, trading-time groups and the quotes of its products.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using QUABERIX.Common.Models.Quote.Model;

namespace QUABERIX.Common.Models
{
    public class MarketSnap
    {
        public string FinanceMic { get; set; }
        public string MicAbbr { get; set; }
        public string FinanceName { get; set; }
        public int MarketDate { get; set; }
        public int InitDate { get; set; }
        public int TimeZone { get; set; }
        public string TimeZoneCode { get; set; }
        public int DSTFlag { get; set; }
        public List<TradeTimeGrpItem> TradeTimeGrp { get; set; }
        /// <summary>
        /// ConcurrentBag keeps no order and lets several threads add quotes at once; like the list
        /// above, it stays null until assigned.
        /// </summary>
        public ConcurrentBag<QuoteSnapshot> ProductGrp { get; set; }
    }
}
