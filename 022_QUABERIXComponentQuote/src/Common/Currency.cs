/*
 * Holds one currency read from XML configuration and the markets quoted in it; membership tests
 * compare market codes only.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote.Common
{
    [Serializable]
    public class Currency
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("abbr")]
        public string Abbr { get; set; }

        [XmlArray("Markets")]
        public HashSet<CurrencyMarket> Markets { get; set; } = new HashSet<CurrencyMarket>();

        /// <summary>
        /// The string converts to a CurrencyMarket, so the set matches on Code alone.
        /// </summary>
        public bool Contains(string market)
        {
            return Markets.Contains(market);
        }

    }
}
