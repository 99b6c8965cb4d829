/*
 * Splits an h5apiCharp combined market-making quote into its order part and its level part. Each
 * getter asks the wrapped object for one part and wraps it in NeeqZsOrderQuoteProvider or
 * NeeqZsLevelQuoteProvider. This class is how callers reach those two adapters from one combined
 * quote.
 */
using Alnonex.Framework.Communication;

namespace NeeqZsOrderLevelAdapters
{
    /// <summary>
    /// 新三板做市推送委托信息 
    /// </summary>
    internal class NeeqZsOrderLevelProvider : INEEQZSOrderLevelQuote
    {
        private h5apiCharp.CH5INEEQZSOrderLevelQuote zSOrderLevel;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="quote"></param>
        internal NeeqZsOrderLevelProvider(h5apiCharp.CH5INEEQZSOrderLevelQuote quote)
        {
            this.zSOrderLevel = quote;
        }

        /// <summary>
        /// 获取做市代理商委托信息类对象
        /// </summary>
        /// <returns></returns>
        public INEEQZSOrderQuote GetNEEQZSOrderQuoteInfo()
        {
            // A new provider is built on every call. A missing part yields null rather than a
            // wrapper around nothing.
            h5apiCharp.CH5INEEQZSOrderQuote order = zSOrderLevel.GetNEEQZSOrderQuoteInfo();
            if (order != null)
            {
                return new NeeqZsOrderAdapters.NeeqZsOrderQuoteProvider(order);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取做市代理商报价信息类对象
        /// </summary>
        /// <returns></returns>
        public INEEQZSLevelQuote GetNEEQZSLevelQuoteInfo()
        {
            // The level part follows the same pattern, with a new NeeqZsLevelQuoteProvider per
            // call or null.
            h5apiCharp.CH5INEEQZSLevelQuote level = zSOrderLevel.GetNEEQZSLevelQuoteInfo();
            if (level != null)
            {
                return new NeeqZsLevelAdapters.NeeqZsLevelQuoteProvider(level);
            }
            else
            {
                return null;
            }
        }
    }
}
