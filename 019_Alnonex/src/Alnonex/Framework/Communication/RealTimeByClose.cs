/*
 * Same shape as RealTimeByAverage but over CH5IRealTimeByClose. RealTime reads through to native
 * code, and the quote and bid/offer getters each build a new SimpleQuote or BidOffer per call,
 * returning null when the native object has none.
 */
using h5apiCharp;
namespace Alnonex.Framework.Communication
{
    internal class RealTimeByClose : IRealTimeByClose
    {
        private CH5IRealTimeByClose mgrRealTimeByClose = null;
        internal RealTimeByClose(CH5IRealTimeByClose realTimeByClose)
        {
            this.mgrRealTimeByClose = realTimeByClose;
        }
        #region IRealTimeByClose 成员

        public uint RealTime
        {
            get 
            {
                return this.mgrRealTimeByClose.GetRealTime();
            }
        }

        public ISimpleQuote GetSimpleQuoteInfo()
        {
            CH5ISimpleQuote simpleQuote = this.mgrRealTimeByClose.GetSimpleQuoteInfo();
            if (simpleQuote != null)
                return new SimpleQuote(simpleQuote);
            else
                return null;
        }

        public IBidOffer GetBidOffer()
        {
            CH5IBidOffer bidOffer = this.mgrRealTimeByClose.GetBidOffer();
            if (bidOffer != null)
                return new BidOffer(bidOffer);
            else
                return null;
        }

        #endregion
    }
}
