/*
 * Holds a market category string taken from XML element text, with an optional "desc" attribute,
 * and keeps a list of its comma-separated parts so that Contains can test another category against
 * them. Every change to Type rebuilds that list. Strings convert to and from this type implicitly.
 * Equality and hashing look only at Type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote.Common.Model
{
    public partial class MarketCategoryType
    {
        public static MarketCategoryType Default = new MarketCategoryType()
        {
            Type = MarketCategoryTypeConfigurationEntity.Instance.Default
        };
        /// <summary>
        /// Mirrors the comma-separated parts of Type. Only the Type setter changes it.
        /// </summary>
        private readonly List<string> _marketCategories = new List<string>();

        [XmlAttribute("desc")]
        public string Description { get; set; }



        private string _type;
        [XmlText]
        public string Type
        {
            get { return _type; }
            set
            {
                // An unchanged value returns early, so the list is not rebuilt for nothing.
                if (_type == value) return;

                _type = value;
                _marketCategories.Clear();
                if (!string.IsNullOrEmpty(_type))
                {
                    // Empty entries are dropped but spaces are not trimmed: "SH,SZ,,HK" gives SH,
                    // SZ and HK, while "SH, SZ" gives SH and " SZ".
                    _marketCategories.AddRange(_type.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
                }
            }
        }

        public bool Contains(MarketCategoryType categoryType)
        {
            // The other category's whole Type is matched as one entry, so "SH,SZ" contains "SH"
            // but does not contain "SH,SZ". A null argument throws NullReferenceException.
            return _marketCategories.Contains(categoryType.Type);
        }
        public static implicit operator MarketCategoryType(string value)
        {
            return new MarketCategoryType { Type = value };
        }
        public static implicit operator string(MarketCategoryType value)
        {
            // A null MarketCategoryType reference throws here instead of giving a null string.
            return value.Type;
        }
        public static bool operator ==(MarketCategoryType obj1, MarketCategoryType obj2)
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

            return obj1.Type == obj2.Type;
        }
        public bool Equals(MarketCategoryType other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return this.Type == other.Type;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MarketCategoryType);
        }
        public static bool operator !=(MarketCategoryType value, MarketCategoryType that)
        {
            return !(value == that);
        }
        public override string ToString()
        {
            return this.Type;
        }
        public override int GetHashCode()
        {
            // A null Type hashes to 0, which matches Equals treating two null Types as equal.
            return this.Type?.GetHashCode() ?? 0;
        }
    }
}
