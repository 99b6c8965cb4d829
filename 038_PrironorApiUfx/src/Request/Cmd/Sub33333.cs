/*
 * Describes a subscription to the EnvModifyNotice topic under issue type 33333, and holds
 * operator, branch, account and credential values for the subscriber. InitFilter narrows the
 * subscription by putting OperatorNo into the user_id filter, so OperatorNo must be set before the
 * filter is built. Password holds the stored text, and Pwd returns that text passed through
 * Tool.Decrypt on each read.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request.Cmd
{
    /// <summary>
    /// 定制服务公共参数
    /// </summary>
    public class Sub33333 : Prironor.Api.Ufx.T2Conn.ISubscriber
    {
        private int _OpBranchNo;
        /// <summary>
        /// 操作分支号
        /// </summary>
        public int OpBranchNo { get => _OpBranchNo; set => _OpBranchNo = value; }

        private char _OpEntrustWay;
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get => _OpEntrustWay; set => _OpEntrustWay = value; }

        private string _OpStation;
        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get => _OpStation; set => _OpStation = value; }

        private int _BranchNo;
        /// <summary>
        /// 分支号
        /// </summary>
        public int BranchNo { get => _BranchNo; set => _BranchNo = value; }

        private string _FundAccount;
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get => _FundAccount; set => _FundAccount = value; }

        /// <summary>
        /// Kept exactly as it was set. Pwd decrypts a copy on each read and never writes back to
        /// this field.
        /// </summary>
        private string _Password;
        /// <summary>
        /// 用户密码
        /// </summary>
        public string Password { get => _Password; set => _Password = value; }

        private string _UserToken;
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { get => _UserToken; set => _UserToken = value; }

        /// <summary>
        /// 主题号
        /// </summary>
        public int IssueType { get => 33333; }

        /// <summary>
        /// This is the value InitFilter places under the user_id filter key, so it decides which
        /// user the subscription is filtered on.
        /// </summary>
        private string _OperatorNo;
        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo { get => _OperatorNo; set => _OperatorNo = value; }

        private string _TraderAccount;
        /// <summary>
        /// 交易员账户
        /// </summary>
        public string TraderAccount { get => _TraderAccount; set => _TraderAccount = value; }
        /// <summary>
        /// 主题名称
        /// </summary>
        public string TopicName() => "EnvModifyNotice";

        /// <summary>
        /// 订阅过滤初始化
        /// </summary>
        public void InitFilter(Prironor.Api.Ufx.Comm.IMC2SubscribeParameter param)
        {
            // Only one filter key is set. OperatorNo is passed as it is, because this method
            // performs no null or empty check of its own.
            param.SetFilter("user_id", OperatorNo);
        }

        /// <summary>
        /// 訂閲接受字段解密
        /// </summary>
        public string Pwd { get => Prironor.Api.Ufx.Extend.Tool.Decrypt(Password); }
    }
}
