/*
 * Subscribes to message type 33300 by reusing every ReqUF20Subscribe member and fixing only
 * IssueType.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 委托消息（期权）。
    /// </summary>
    public class ReqUF20Sub33300 : ReqUF20Subscribe
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public ReqUF20Sub33300()
        {
            // Every new instance already carries 33300.
            this.IssueType = 33300;
        }
    }
}
