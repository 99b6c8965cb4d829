using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 停权信息查询
    /// </summary>
    public class Sub12: ISubscriber
    {
        /// <summary>
        /// 营业部代码
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 委托站点
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 资金密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 用户权限令牌
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 业务功能代码
        /// </summary>
        public int IssueType { get; set; }

        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        public Sub12()
        {
            // Unlike the list topics, the function code here is a settable property, so a caller
            // can overwrite 12 after construction.
            IssueType = 12;
        }

        /// <summary>
        /// 初始化订阅过滤条件
        /// </summary>
        /// <param name="param"></param>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            // BranchNo is sent as decimal text; an unset branch sends "0" rather than leaving the
            // filter out.
            param.SetFilter("BRANCH_NO", BranchNo.ToString());
            // Both filters are always set, even when FundAccount is null, so the branch and
            // account are matched together.
            param.SetFilter("FUND_ACCOUNT", FundAccount);
        }

        /// <summary>
        /// 话题名称
        /// </summary>
        /// <returns></returns>
        public string TopicName()
        {
            // Push topic name the bus uses to route this subscription; it must match the server's
            // topic exactly.
            return "SuspFundTopic";
        }
    }
}
