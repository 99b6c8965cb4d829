/*
 * Subscribes to message type 33100 by reusing every ReqUF20Subscribe member and fixing only
 * IssueType.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 回报消息（股票）。
    /// </summary>
    public class ReqUF20Sub33100 : ReqUF20Subscribe
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public ReqUF20Sub33100()
        {
            // Every new instance already carries 33100.
            this.IssueType = 33100;
        }
    }
}
