/*
 * Subscribes to message type 20101 by reusing every ReqUF20Subscribe member and fixing only
 * IssueType.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 委托消息（股票）。
    /// </summary>
    public class ReqUF20Sub20101 : ReqUF20Subscribe
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public ReqUF20Sub20101()
        {
            // Every new instance already carries 20101.
            this.IssueType = 20101;
        }
    }
}
