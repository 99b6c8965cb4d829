/*
 * Wraps a native real-time record that pairs a timestamp with a simple quote and a bid/offer
 * block, and turns each sub-record into its managed wrapper on request. Nothing is cached: each
 * getter calls the native object and builds a new wrapper, or returns null when the native side
 * returns null.
 */
using h5apiCharp;
namespace Alnonex.Framework.Communication
{
    internal class RealTimeByAverage : IRealTimeByAverage
    {

        private CH5IRealTimeByAverage mgrRealTimeByAverage = null;
        internal RealTimeByAverage(CH5IRealTimeByAverage realTimeByAverage)
        {
            this.mgrRealTimeByAverage = realTimeByAverage;
        }
        #region IRealTimeByAverage 成员

        public uint RealTime
        {
            get
            {
                return this.mgrRealTimeByAverage.GetRealTime();
            }
        }

        public ISimpleQuote GetSimpleQuoteInfo()
        {
            CH5ISimpleQuote simpleQuote = this.mgrRealTimeByAverage.GetSimpleQuoteInfo();
            if (simpleQuote != null)
                return new SimpleQuote(simpleQuote);
            else
                return null;
        }

        public IBidOffer GetBidOffer()
        {
            CH5IBidOffer bidOffer = this.mgrRealTimeByAverage.GetBidOffer();
            if (bidOffer != null)
                return new BidOffer(bidOffer);
            else
                return null;
        }

        #endregion
    }
}
