/*
 * Subscribes to message type 33110 by reusing every ReqUF20Subscribe member and fixing only
 * IssueType.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 撤单申请被确认。
    /// </summary>
    public class ReqUF20Sub33110 : ReqUF20Subscribe
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public ReqUF20Sub33110()
        {
            // Every new instance already carries 33110.
            this.IssueType = 33110;
        }
    }
}
