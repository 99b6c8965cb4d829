/*
 * Adapts an h5apiCharp time-share record that carries price change to IRealTimeByClose. Its shape
 * matches RealTimeByAverageProvider. The time is passed through, and the simple quote and
 * bid/offer parts are wrapped in SimpleQuoteAdapter and BidOfferAdapter on each call, or returned
 * as null when absent.
 */
using Alnonex.Framework.Communication;

namespace RealTimeByCloseAdapters
{
    /// <summary>
    /// 分时带涨跌
    /// </summary>
    internal class RealTimeByCloseProvider : IRealTimeByClose
    {
        private h5apiCharp.CH5IRealTimeByClose realTime;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="data"></param>
        internal RealTimeByCloseProvider(h5apiCharp.CH5IRealTimeByClose data)
        {
            this.realTime = data;
        }

        /// <summary>
        /// 分时时间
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
            // Each call builds a new SimpleQuoteAdapter, and a null result from the wrapped object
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
            // Bid/offer data follows the same rule: a new BidOfferAdapter per call, or null.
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
