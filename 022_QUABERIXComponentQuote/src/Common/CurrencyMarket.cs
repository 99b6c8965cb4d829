/*
 * Represents a market by name and code, with identity defined by Code alone: equality, hashing,
 * ToString and both string conversions go through Code, which lets a bare code string stand in for
 * a market in set lookups.
 */
using System;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote.Common
{
    [Serializable]
    public class CurrencyMarket
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("code")]
        public string Code { get; set; }

        /// <summary>
        /// The created market carries only Code, which is all that equality and hashing read.
        /// </summary>
        public static implicit operator CurrencyMarket(string value)
        {
            return new CurrencyMarket { Code = value };
        }

        public static implicit operator string(CurrencyMarket value)
        {
            return value.Code;
        }

        public static bool operator ==(CurrencyMarket obj1, CurrencyMarket obj2)
        {
            if (ReferenceEquals(obj1, obj2)) return true;
            if (ReferenceEquals(obj1, null)) return false;
            if (ReferenceEquals(obj2, null)) return false;
            return obj1.Code == obj2.Code;
        }

        public bool Equals(CurrencyMarket other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Code == other.Code;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CurrencyMarket);
        }

        public static bool operator !=(CurrencyMarket value, CurrencyMarket that)
        {
            return !(value == that);
        }

        public override string ToString()
        {
            return Code;
        }

        /// <summary>
        /// Hashes Code just as Equals compares it, so markets with equal codes land in the same
        /// HashSet bucket; a null Code hashes to zero.
        /// </summary>
        public override int GetHashCode()
        {
            return Code?.GetHashCode() ?? 0;
        }
    }
}
