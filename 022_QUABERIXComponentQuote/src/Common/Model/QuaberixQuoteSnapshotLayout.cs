/*
 * Pairs a market category with its snapshot fields, written to XML as Field elements under Fields.
 * Fields stays null until it is set.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote.Common.Model
{
    public class QuaberixQuoteSnapshotLayout
    {
        public MarketCategoryType Category { get; set; }

        [XmlArray("Fields"), XmlArrayItem("Field")]
        public List<QuaberixQuoteSnapshotLayoutField> Fields { get; set; }

    }
}
