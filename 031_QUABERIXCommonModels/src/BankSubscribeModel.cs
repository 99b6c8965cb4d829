/*
 * Defines a quote subscription key made of theme type, market code and an optional product code,
 * plus a received-data model that adds an untyped snapshot to that key. Equals and GetHashCode
 * make the key usable in dictionaries and sets: a null or empty ProdCode counts as no product, so
 * a market-level key only matches another market-level key. The received model inherits this
 * equality, so its snapshot never affects comparison.
 */
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Two instances with the same theme, market and product compare equal even when their
    /// ObjSnapshot values differ, because equality comes from BankQuoteCode.
    /// </summary>
    public class BankHQRecvModel : BankQuoteCode
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BankHQRecvModel()
        {
        }

        private object _objSnapshot;
        public object ObjSnapshot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _objSnapshot; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _objSnapshot = value; }
        }
    }

    public class BankQuoteCode
    {
        private BankSubscribeThemeType _themeType;
        public BankSubscribeThemeType ThemeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _themeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _themeType = value; }
        }
        private string _marketCode;
        public string MarketCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _marketCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _marketCode = value; }
        }
        private string _prodCode;
        public string ProdCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _prodCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _prodCode = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BankQuoteCode()
        {
        }

        /// <summary>
        /// Leaves ProdCode null, which Equals and GetHashCode treat the same as an empty product
        /// code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BankQuoteCode(BankSubscribeThemeType themeType, string marketCode)
        {
            ThemeType = themeType;
            MarketCode = marketCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BankQuoteCode(BankSubscribeThemeType themeType, string prodCode, string marketCode)
        {
            ThemeType = themeType;
            ProdCode = prodCode;
            MarketCode = marketCode;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // The is test is false for null, so null and unrelated types return false; subclasses
            // such as BankHQRecvModel pass.
            if (!(obj is BankQuoteCode) || obj == null)
            {
                return false;
            }

            var bankQuoteCode = (obj as BankQuoteCode);
            // Market-level key. For example, (theme, null, "M") equals (theme, "", "M") but not
            // (theme, "P1", "M").
            if (string.IsNullOrEmpty(this.ProdCode))
            {
                if (!string.IsNullOrEmpty(bankQuoteCode.ProdCode))
                {
                    return false;
                }

                return (bankQuoteCode.MarketCode == this.MarketCode) && (bankQuoteCode.ThemeType == this.ThemeType);

            }
            else
            {
                // String == compares ordinally and is case-sensitive, so "p1" and "P1" are
                // different products.
                return (bankQuoteCode.ProdCode == this.ProdCode) && (bankQuoteCode.MarketCode == this.MarketCode) && (bankQuoteCode.ThemeType == this.ThemeType);
            }

        }

        /// <summary>
        /// A null or empty ProdCode hashes to 0, so equal keys differing only in null versus empty
        /// ProdCode land in the same hash bucket.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // XOR of the three parts agrees with Equals. A null MarketCode contributes 0 and
            // ObjSnapshot is never included.
            return (string.IsNullOrEmpty(this.ProdCode) ? 0 : this.ProdCode.GetHashCode()) ^ (this.MarketCode?.GetHashCode() ?? 0) ^ this.ThemeType.GetHashCode();
        }
    }

}
