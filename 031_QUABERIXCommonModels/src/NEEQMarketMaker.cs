/*
 * Holds a market-maker quote snapshot as plain mutable data. A quote carries three integer time
 * fields, a bid count, an offer count and two lists of entries. Each entry pairs a decimal price,
 * a long size and its own integer timestamp. No member computes anything: values only pass through
 * setters to backing fields and back. The counts and the lists are separate fields, so nothing
 * keeps BidCount equal to Bids.Count, and whoever fills the object must set both.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
    [Serializable]
    public class NEEQMarketMakerQuote
    {
        /// <summary>
        /// Integer time value for the whole quote; each entry in Bids and Offers also keeps its own
        /// separate timestamp.
        /// </summary>
        private int _timestamp;
        private int _times;
        private int _second;
        /// <summary>
        /// Stored apart from _bids, so assigning Bids does not update this count, and it stays 0
        /// until it is set.
        /// </summary>
        private int _bidCount;
        private int _offerCount;
        /// <summary>
        /// Left null by the constructor, so a reader must check for null unless the producer has
        /// assigned a list.
        /// </summary>
        private List<NEEQMarketMaker> _bids;
        private List<NEEQMarketMaker> _offers;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NEEQMarketMakerQuote() { }

        public int Timestamp {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _timestamp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _timestamp = value; }
        }
        public int Times {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _times; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _times = value; }
        }
        public int Second {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _second; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _second = value; }
        }
        public int BidCount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bidCount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _bidCount = value; }
        }
        public int OfferCount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _offerCount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _offerCount = value; }
        }
        public List<NEEQMarketMaker> Bids {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bids; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _bids = value; }
        }
        public List<NEEQMarketMaker> Offers {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _offers; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _offers = value; }
        }
    }

    public class NEEQMarketMaker
    {
        /// <summary>
        /// Decimal keeps the price exact in base ten, so a value such as 0.1 is not rounded the way
        /// a double would round it.
        /// </summary>
        private decimal _price;
        private long _size;
        private int _timestamp;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NEEQMarketMaker() { }

        public decimal Price {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _price; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _price = value; }
        }
        public long Size {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _size; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _size = value; }
        }
        public int Timestamp {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _timestamp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _timestamp = value; }
        }
    }
}
