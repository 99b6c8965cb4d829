/*
 * Adapts an h5apiCharp market-making level push to INEEQZSLevelQuote. The four scalar properties
 * read straight from the wrapped object each time. The bid and offer lookups each fetch one level
 * by index and wrap it in a new NEEQZSLevel. The two sides are read through separate calls on the
 * wrapped object, but both are described by the single Levels property.
 */
using Alnonex.Framework.Communication;

namespace NeeqZsLevelAdapters
{
    /// <summary>
    /// 新三板做市推送档位信息 
    /// </summary>
    internal class NeeqZsLevelQuoteProvider : INEEQZSLevelQuote
    {
        private h5apiCharp.CH5INEEQZSLevelQuote zSLevel;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="quote"></param>
        internal NeeqZsLevelQuoteProvider(h5apiCharp.CH5INEEQZSLevelQuote quote)
        {
            this.zSLevel = quote;
        }

        /// <summary>
        /// 行情时间 
        /// </summary>
        public uint Timestamp
        {
            get { return zSLevel.GetTimestamp(); }
        }

        /// <summary>
        /// 笔数 
        /// </summary>
        public int Times
        {
            get { return zSLevel.GetTimes(); }
        }

        /// <summary>
        /// 秒数
        /// </summary>
        public int Second
        {
            get { return zSLevel.GetSecond(); }
        }

        /// <summary>
        /// 买卖档数
        /// </summary>
        public int Levels
        {
            get { return zSLevel.GetLevels(); }
        }

        /// <summary>
        /// 获取买档位详细报价信息 
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public NEEQZSLevel GetBidLevelInfo(int index)
        {
            // Bid side. The index is passed on unchecked, and a null level from the wrapped object
            // comes back as null.
            h5apiCharp.CH5NEEQZSLevel level = zSLevel.GetBidLevelInfo(index);
            if (level != null)
            {
                return new NEEQZSLevel(level);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取卖档位详细报价信息 
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public NEEQZSLevel GetOfferLevelInfo(int index)
        {
            // Offer side, with the same unchecked index and null handling as GetBidLevelInfo.
            h5apiCharp.CH5NEEQZSLevel level = zSLevel.GetOfferLevelInfo(index);
            if (level != null)
            {
                return new NEEQZSLevel(level);
            }
            else
            {
                return null;
            }
        }
    }
}
