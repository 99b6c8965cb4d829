/*
 * Read-through wrapper over a native NEEQ ZS order quote that holds separate bid and offer order
 * lists. The counts come from BidOrderCount and OfferOrderCount. GetBidOrderInfo and
 * GetOfferOrderInfo fetch single orders from the native object, wrapping each in a new NEEQZSOrder
 * or returning null when the native side has none.
 */
using h5apiCharp;

namespace Alnonex.Framework.Communication
{
    internal class NEEQZSOrderQuote: INEEQZSOrderQuote
    {
        private CH5INEEQZSOrderQuote mgrNEEQZSOrderQuote = null;
        internal NEEQZSOrderQuote(CH5INEEQZSOrderQuote neeqZSOrderQuote)
        {
            this.mgrNEEQZSOrderQuote = neeqZSOrderQuote;
        }

        #region INEEQZSOrderQuote 成员

        public uint Timestamp
        {
            get { return this.mgrNEEQZSOrderQuote.GetTimestamp(); }
        }

        public int Times
        {
            get { return this.mgrNEEQZSOrderQuote.GetTimes(); }
        }

        public int Second
        {
            get { return this.mgrNEEQZSOrderQuote.GetSecond(); }
        }

        public int BidOrderCount
        {
            get { return this.mgrNEEQZSOrderQuote.GetBidOrderCount(); }
        }

        public int OfferOrderCount
        {
            get { return this.mgrNEEQZSOrderQuote.GetOfferOrderCount(); }
        }

        public NEEQZSOrder GetBidOrderInfo(int levelNo)
        {
            // levelNo goes to the native call as given, and this class does not compare it with
            // BidOrderCount. The offer side below likewise does not check against OfferOrderCount.
            CH5NEEQZSOrder order = this.mgrNEEQZSOrderQuote.GetBidOrderInfo(levelNo);
            if (order != null)
                return new NEEQZSOrder(order);
            else
                return null;
        }

        public NEEQZSOrder GetOfferOrderInfo(int levelNo)
        {
            CH5NEEQZSOrder order = this.mgrNEEQZSOrderQuote.GetOfferOrderInfo(levelNo);
            if (order != null)
                return new NEEQZSOrder(order);
            else
                return null;
        }

        #endregion
    }
}
