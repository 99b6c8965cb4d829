/*
 * Adapts a native CH5IStockRealTimeInfo to IStockRealTimeInfo. The quote and bid/offer wrappers
 * are built on first request and then reused, while market type and code are read from the native
 * object on every access.
 */
namespace Alnonex.Framework.Communication
{
    using h5apiCharp;

    internal class StockRealTimeInfo : IStockRealTimeInfo
    {
        private h5apiCharp.CH5IStockRealTimeInfo mgrStockRealTimeInfo = null;
        private Alnonex.Framework.Communication.IBidOffer _bidoffer = null;
        private Alnonex.Framework.Communication.ISimpleQuote _simpleQuote = null;

        internal StockRealTimeInfo(h5apiCharp.CH5IStockRealTimeInfo stockRealTimeInfo)
        {
            this.mgrStockRealTimeInfo = stockRealTimeInfo;
        }

        public ISimpleQuote GetSimpleQuoteInfo()
        {
            // The wrapper is kept only when the native call returns an object, so a null result is
            // retried on the next call. Once a wrapper is kept, the native getter is not called
            // again and the same wrapper is returned.
            if (this._simpleQuote == null)
            {
                CH5ISimpleQuote simpleQuote = this.mgrStockRealTimeInfo.GetSimpleQuoteInfo();
                if (simpleQuote != null)
                {
                    this._simpleQuote = new Alnonex.Framework.Communication.SimpleQuote(simpleQuote);
                }
            }
            return this._simpleQuote;
        }

        public IBidOffer GetBidOffer()
        {
            // Same lazy caching as GetSimpleQuoteInfo, applied to the bid/offer wrapper.
            if (this._bidoffer == null)
            {
                CH5IBidOffer bidoffer = this.mgrStockRealTimeInfo.GetBidOffer();
                if (bidoffer != null)
                {
                    this._bidoffer = new Alnonex.Framework.Communication.BidOffer(bidoffer);
                }
            }
            return this._bidoffer;
        }

        public int MarketType
        {
            get
            {
                return this.mgrStockRealTimeInfo.GetMarketType();
            }
        }

        public string StockCode
        {
            get
            {
                return this.mgrStockRealTimeInfo.GetCode();
            }
        }
    }
}
