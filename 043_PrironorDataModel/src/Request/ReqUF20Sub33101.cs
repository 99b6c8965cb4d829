/*
 * Subscribes to message type 33101 by reusing every ReqUF20Subscribe member and fixing only
 * IssueType.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 逐笔成交回报消息（股票）。
    /// </summary>
    public class ReqUF20Sub33101 : ReqUF20Subscribe
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public ReqUF20Sub33101()
        {
            // Every new instance already carries 33101.
            this.IssueType = 33101;
        }
    }
}
