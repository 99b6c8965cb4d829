/*
 * Subscribes to message type 33106 by reusing every ReqUF20Subscribe member and fixing only
 * IssueType.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 撤单请求成功。
    /// </summary>
    public class ReqUF20Sub33106 : ReqUF20Subscribe
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public ReqUF20Sub33106()
        {
            // Every new instance already carries 33106.
            this.IssueType = 33106;
        }
    }
}
