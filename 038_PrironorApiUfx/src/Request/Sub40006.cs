using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    // T2事件
    public class Sub40006 : ISubscriber
    {
        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 操作方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 呼叫站点
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 客户所属机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 个人密码验证方式
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 发行人类型
        /// </summary>
        public int IssueType { get; set; }

        /// <summary>
        /// 操作员ID
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 业务单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// The topic name is a fixed string, and it must match the name the gateway publishes for
        /// this event.
        /// </summary>
        public string TopicName()
        {
            return "P15494804";
        }

        /// <summary>
        /// Only the operator and trading unit narrow the events received. The other properties of
        /// this class play no part in the subscription shown.
        /// </summary>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter("operator_no", OperatorNo);
            param.SetFilter("trade_unit", TradeUnit);
        }
    }
}
