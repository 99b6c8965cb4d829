/*
 * Groups market codes under one category type and checks whether a code is in the group.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace QUABERIX.Component.Quote.Common.Model
{
    public class MarketCategory
    {
        private List<string> marketCodes;
        private MarketCategoryType category;
        public MarketCategory()
        {
            MarketCodes = new List<string>();
        }
        /// <summary>
        /// Each code is serialized as a repeated MarketCode item.
        /// </summary>
        [XmlArrayItem("MarketCode")]
        public List<string> MarketCodes
        {
            get
            {
                return marketCodes;
            }
            set
            {
                marketCodes = value;
            }
        }
        public MarketCategoryType Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
            }
        }
        public bool Contains(string marketCode)
        {
            // Returns false when MarketCodes has been set to null. Otherwise List.Contains
            // compares the strings with default equality, which is ordinal and case-sensitive.
            return MarketCodes?.Contains(marketCode) ?? false;
        }
    }
}
