/*
 * Adapts an h5apiCharp time-share record that carries bid and ask data to IRealTimeByAverage.
 * RealTime passes the time through unchanged. The other two members fetch the simple quote and the
 * bid/offer data from the wrapped object. They wrap these in SimpleQuoteAdapter and
 * BidOfferAdapter, the same adapters RealTimeByCloseProvider uses.
 */
using Alnonex.Framework.Communication;

namespace RealTimeByAverageAdapters
{
    /// <summary>
    /// 分时带叫买叫卖
    /// </summary>
    internal class RealTimeByAverageProvider : IRealTimeByAverage
    {
        private h5apiCharp.CH5IRealTimeByAverage realTime;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="data"></param>
        internal RealTimeByAverageProvider(h5apiCharp.CH5IRealTimeByAverage data)
        {
            this.realTime = data;
        }

        /// <summary>
        /// 行情时间
        /// </summary>
        public uint RealTime
        {
            get { return realTime.GetRealTime(); }
        }

        /// <summary>
        /// 获取简要报价信息
        /// </summary>
        /// <returns></returns>
        public ISimpleQuote GetSimpleQuoteInfo()
        {
            // A new SimpleQuoteAdapter is made on each call, and null from the wrapped object
            // stays null.
            h5apiCharp.CH5ISimpleQuote infor = realTime.GetSimpleQuoteInfo();
            if (infor != null)
            {
                return new QuoteAdapters.SimpleQuoteAdapter(infor);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取买卖档信息
        /// </summary>
        /// <returns></returns>
        public IBidOffer GetBidOffer()
        {
            // Bid/offer data is wrapped the same way, and the result is null when the wrapped
            // object returns none.
            h5apiCharp.CH5IBidOffer info = realTime.GetBidOffer();
            if (info != null)
            {
                return new BidOffers.BidOfferAdapter(info);
            }
            else
            {
                return null;
            }
        }
    }
}
