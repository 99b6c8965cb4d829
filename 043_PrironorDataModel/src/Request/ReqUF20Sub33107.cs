/*
 * Subscribes to message type 33107 by reusing every ReqUF20Subscribe member and fixing only
 * IssueType.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 撤单成功回报。
    /// </summary>
    public class ReqUF20Sub33107 : ReqUF20Subscribe
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public ReqUF20Sub33107()
        {
            // Every new instance already carries 33107.
            this.IssueType = 33107;
        }
    }
}
