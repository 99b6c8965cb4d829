/*
 * Collects the criteria of an option filter: market codes, a CallPut string, an optional expiry
 * date, underlying quote codes and a list of RFVValue entries. The constructor creates empty
 * MarketCodes and RFVValues lists, so callers can add to them at once. The other members start
 * null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
    public class OptionFilterParam
    {
        private List<string> _marketCodes;
        private string _callPut;
        /// <summary>
        /// Nullable, so an absent expiry is distinct from 0; HasValue is false until a date is
        /// assigned.
        /// </summary>
        private int? _expireDate;
        /// <summary>
        /// Unlike the two lists above, this one is not created by the constructor and stays null
        /// until it is assigned.
        /// </summary>
        private IList<QuoteCode> _underlyingQuoteModels;
        private List<RFVValue> _rfvValues;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OptionFilterParam() {
            MarketCodes = new List<string>();
            RFVValues = new List<RFVValue>();
        }

        public List<string> MarketCodes {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _marketCodes; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _marketCodes = value; }
        }
        public string CallPut {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _callPut; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _callPut = value; }
        }
        public int? ExpireDate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _expireDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _expireDate = value; }
        }
        public IList<QuoteCode> UnderlyingQuoteModels {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _underlyingQuoteModels; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _underlyingQuoteModels = value; }
        }
        public List<RFVValue> RFVValues {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _rfvValues; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _rfvValues = value; }
        }
    }
}
