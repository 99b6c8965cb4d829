/*
 * Attaches a list of TranscationInfo entries to the product and market codes held by QuoteCode.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public class TranscationSnap : QuoteCode
    {
        /// <summary>
        /// Chains with null codes, so the list still gets created.
        /// </summary>
        public TranscationSnap() : this(null, null)
        {
            
        }

        public TranscationSnap(string prodCode, string marketCode) : base(prodCode, marketCode)
        {
            Transcations = new List<TranscationInfo>();
        }
        public List<TranscationInfo> Transcations { get; set; }
    }
}
