using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 转托成功结果回报。
    /// </summary>
    public class ReqUF20Sub33115 : ReqUF20Subscribe
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public ReqUF20Sub33115()
        {
            // Fixes the message type this subscription asks for, always 33115 on construction.
            this.IssueType = 33115;
        }

        /// <summary>
        /// 获取区分请求的值。
        /// </summary>
        /// <returns>区分请求的值。</returns>
        public override string GetSelfKey()
        {
            // Keys this subscription by trade unit alone, so two requests with the same TradeUnit
            // give the same key.
            return this.TradeUnit;
        }
    }
}
