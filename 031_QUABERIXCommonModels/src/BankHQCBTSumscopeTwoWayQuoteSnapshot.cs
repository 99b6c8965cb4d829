/*
 * Holds one two-way quote snapshot as plain settable properties with no logic of its own. It has
 * top-level bid and offer size, yield, net price and comments, then six numbered levels, each with
 * a B group and an S group of price, amount, broker type and yield. Nothing validates or links
 * these values, so callers set and read each one on its own.
 */
using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// The runtime serializers honour this attribute only when every field type can also be
    /// serialized; here every property is a string or a double.
    /// </summary>
    [Serializable]
    public class BankHQCBTSumscopeTwoWayQuoteSnapshot : QuoteCode
    {
        public string Symbol { get; set; }

        /// <summary>
        /// The quote time is kept as text, so no format or time zone is enforced, and comparing two
        /// values compares strings, not instants.
        /// </summary>
        public string QuoteTime { get; set; }

        /// <summary>
        /// Unset numeric properties stay at 0, so a missing size, yield or price cannot be told
        /// apart from a real zero.
        /// </summary>
        public double BidSize { get; set; }
        public double OfferSize { get; set; }
        public double BidYield { get; set; }
        public double OfferYield { get; set; }
        public double BidNetPrice { get; set; }
        public double OfferNetPrice { get; set; }
        public string BidComment { get; set; }
        public string OfferComment { get; set; }
        public string BrokerType { get; set; }
        /// <summary>
        /// Each level n from 1 to 6 repeats the same four fields for B and S, so adding a level
        /// takes eight new properties following this naming pattern.
        /// </summary>
        public double B1Price { get; set; }
        public double S1Price { get; set; }
        public double B1Amount { get; set; }
        public double S1Amount { get; set; }
        public string B1BrokType { get; set; }
        public string S1BrokType { get; set; }
        public double B1Yield { get; set; }
        public double S1Yield { get; set; }
        public double B2Price { get; set; }
        public double S2Price { get; set; }
        public double B2Amount { get; set; }
        public double S2Amount { get; set; }
        public string B2BrokType { get; set; }
        public string S2BrokType { get; set; }
        public double B2Yield { get; set; }
        public double S2Yield { get; set; }
        public double B3Price { get; set; }
        public double S3Price { get; set; }
        public double B3Amount { get; set; }
        public double S3Amount { get; set; }
        public string B3BrokType { get; set; }
        public string S3BrokType { get; set; }
        public double B3Yield { get; set; }
        public double S3Yield { get; set; }
        public double B4Price { get; set; }
        public double S4Price { get; set; }
        public double B4Amount { get; set; }
        public double S4Amount { get; set; }
        public string B4BrokType { get; set; }
        public string S4BrokType { get; set; }
        public double B4Yield { get; set; }
        public double S4Yield { get; set; }
        public double B5Price { get; set; }
        public double S5Price { get; set; }
        public double B5Amount { get; set; }
        public double S5Amount { get; set; }
        public string B5BrokType { get; set; }
        public string S5BrokType { get; set; }
        public double B5Yield { get; set; }
        public double S5Yield { get; set; }
        public double B6Price { get; set; }
        public double S6Price { get; set; }
        public double B6Amount { get; set; }
        public double S6Amount { get; set; }
        public string B6BrokType { get; set; }
        public string S6BrokType { get; set; }
        public double B6Yield { get; set; }
        public double S6Yield { get; set; }
    }
}
