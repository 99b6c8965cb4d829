/*
 * Serializable price-level record holding position number, price, amounts, an entrust count and a
 * list of per-entrust amounts.
 */
using System;
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    [Serializable]
    public class BidOfferInfo
    {
        public BidOfferInfo()
        {
            // Starts the list empty rather than null.
            EntrustAmount = new List<uint>();
        }

        public int No { get; set; }

        public decimal Price { get; set; }

        public long Amount { get; set; }

        public long AmountShares { get; set; }

        public uint EntrustCount { get; set; }

        public List<uint> EntrustAmount { get; set; }
    }
}
