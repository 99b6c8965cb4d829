/*
 * Wraps an h5apiCharp NEEQ agreement-trade push object as INEEQXYOrderQuote. The timestamp,
 * counterparty type and order count are passed through unchanged on each read. GetXYOrderInfo
 * wraps the entry at a given index in a new NEEQXYOrder.
 */
using Alnonex.Framework.Communication;

namespace NeeqXyOrderAdapters
{
    /// <summary>
    /// 新三板协议成交推送
    /// </summary>
    internal class NeeqXyOrderProvider : INEEQXYOrderQuote
    {
        private h5apiCharp.CH5INEEQXYOrderQuote xYOrder;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="quote"></param>
        internal NeeqXyOrderProvider(h5apiCharp.CH5INEEQXYOrderQuote quote)
        {
            this.xYOrder = quote;
        }

        /// <summary>
        /// 行情日期 
        /// </summary>
        public uint Timestamp
        {
            get { return xYOrder.GetTimestamp(); }
        }

        /// <summary>
        /// 对手方类型
        /// </summary>
        public int AnsType
        {
            get { return xYOrder.GetAnsType(); }
        }

        /// <summary>
        /// 买/卖委托报价笔数
        /// </summary>
        public int OrderCount
        {
            get { return xYOrder.GetOrderCount(); }
        }

        /// <summary>
        /// 获取协议成交明细
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public NEEQXYOrder GetXYOrderInfo(int index)
        {
            // A null entry yields null instead of a NEEQXYOrder. The index is not checked against
            // OrderCount in this class, and each call builds a fresh wrapper.
            h5apiCharp.CH5NEEQXYOrder order = xYOrder.GetXYOrderInfo(index);
            if (order != null)
            {
                return new NEEQXYOrder(order);
            }
            else
            {
                return null;
            }
        }
    }
}
