/*
 * Subscribes to message type 33102 by reusing every ReqUF20Subscribe member and fixing only
 * IssueType.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 委托消息被确认（股票）。
    /// </summary>
    public class ReqUF20Sub33102 : ReqUF20Subscribe
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public ReqUF20Sub33102()
        {
            // Every new instance already carries 33102.
            this.IssueType = 33102;
        }
    }
}
