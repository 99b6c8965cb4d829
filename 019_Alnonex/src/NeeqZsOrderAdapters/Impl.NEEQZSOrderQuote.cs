/*
 * Adapts an h5apiCharp market-making order push to INEEQZSOrderQuote. The timestamp, trade count,
 * seconds and per-side order counts are read live from the wrapped object. Orders are fetched one
 * index at a time per side and wrapped in a new NEEQZSOrder. Unlike the level quote, each side has
 * its own count. NeeqZsOrderLevelProvider creates instances of this class from the order part of a
 * combined quote.
 */
using Alnonex.Framework.Communication;

namespace NeeqZsOrderAdapters
{
    /// <summary>
    /// 新三板做市推送委托信息 
    /// </summary>
    internal class NeeqZsOrderQuoteProvider : INEEQZSOrderQuote
    {
        private h5apiCharp.CH5INEEQZSOrderQuote orderQuote;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="orderQuote"></param>
        internal NeeqZsOrderQuoteProvider(h5apiCharp.CH5INEEQZSOrderQuote orderQuote)
        {
            this.orderQuote = orderQuote;
        }

        /// <summary>
        /// 行情时间 
        /// </summary>
        public uint Timestamp
        {
            get { return orderQuote.GetTimestamp(); }
        }

        /// <summary>
        /// 笔数
        /// </summary>
        public int Times
        {
            get { return orderQuote.GetTimes(); }
        }

        /// <summary>
        /// 秒数
        /// </summary>
        public int Second
        {
            get { return orderQuote.GetSecond(); }
        }

        /// <summary>
        /// 买档代理商 
        /// </summary>
        public int BidOrderCount
        {
            // Count for the bid side only. Indexes given to GetBidOrderInfo are not checked
            // against it in this class.
            get { return orderQuote.GetBidOrderCount(); }
        }

        /// <summary>
        /// 卖档代理商 
        /// </summary>
        public int OfferOrderCount
        {
            get { return orderQuote.GetOfferOrderCount(); }
        }

        /// <summary>
        /// 获取买档代理商委托信息 
        /// </summary>
        /// <param name="index">档位</param>
        /// <returns></returns>
        public NEEQZSOrder GetBidOrderInfo(int index)
        {
            // A null order from the wrapped object comes back as null, and each non-null result is
            // a new NEEQZSOrder.
            h5apiCharp.CH5NEEQZSOrder order = orderQuote.GetBidOrderInfo(index);
            if (order != null)
            {
                return new NEEQZSOrder(order);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取卖档代理商委托信息 
        /// </summary>
        /// <param name="index">档位</param>
        /// <returns></returns>
        public NEEQZSOrder GetOfferOrderInfo(int index)
        {
            // Offer side, mirroring GetBidOrderInfo, with OfferOrderCount as its count.
            h5apiCharp.CH5NEEQZSOrder order = orderQuote.GetOfferOrderInfo(index);
            if (order != null)
            {
                return new NEEQZSOrder(order);
            }
            else
            {
                return null;
            }
        }
    }
}
