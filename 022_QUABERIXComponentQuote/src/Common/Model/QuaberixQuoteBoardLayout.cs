/*
 * Describes the quote board column layout for one market category: the number of leading columns
 * kept frozen and the ordered fields, written to XML as Field elements under Fields. Equality
 * compares only Category through MarketCategoryType's operator, so two layouts with different
 * fields still count as equal. The XmlIgnore flags are computed from Fields and are never
 * serialized; they tell whether any field needs data beyond the base quote.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


namespace QUABERIX.Component.Quote.Common.Model
{
    public class QuaberixQuoteBoardLayout
    {
        public static bool operator ==(QuaberixQuoteBoardLayout obj1, QuaberixQuoteBoardLayout obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            if (ReferenceEquals(obj1, null))
            {
                return false;
            }
            if (ReferenceEquals(obj2, null))
            {
                return false;
            }

            // This uses MarketCategoryType's == on Type strings, so two layouts whose categories
            // are both null also count as equal.
            return obj1.Category == obj2.Category;
        }
        public static bool operator !=(QuaberixQuoteBoardLayout value, QuaberixQuoteBoardLayout that)
        {
            return !(value == that);
        }
        public bool Equals(QuaberixQuoteBoardLayout other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return this.Category == other.Category;
        }

        public MarketCategoryType Category { get; set; }

        public int FrozenColumnCount { get; set; }

        [XmlArray("Fields"), XmlArrayItem("Field")]
        public List<QuaberixQuoteBoardLayoutField> Fields { get; set; }

        public QuaberixQuoteBoardLayout()
        {
            // By default three columns stay frozen and the field list starts empty, not null.
            FrozenColumnCount = 3;
            Fields = new List<QuaberixQuoteBoardLayoutField>();
        }

        [XmlIgnore]
        public bool ExistsStockExtendData => Fields?.Exists(a => a.Category == DataCategoryEnum.Stock && a.Source == DataSourceEnum.GilData) ?? false;

        [XmlIgnore]
        public bool ExistsFundExtendData => Fields?.Exists(a => a.Category == DataCategoryEnum.Fund && a.Source == DataSourceEnum.GilData) ?? false;

        [XmlIgnore]
        public bool ExistsBondExtendData => Fields?.Exists(a => a.Category == DataCategoryEnum.BankBond && a.Source == DataSourceEnum.GilData) ?? false;

        /// <summary>
        /// Unlike the three flags above, this checks only Source, whatever the field's Category.
        /// </summary>
        [XmlIgnore]
        public bool ExistPrePostData => Fields?.Exists(a => a.Source == DataSourceEnum.PrePost) ?? false;

    }
}
