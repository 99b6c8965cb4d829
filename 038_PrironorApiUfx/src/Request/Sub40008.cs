/*
 * Describes a subscription to topic tpc_20208 that narrows messages by operator number and trade
 * unit, the same topic Sub33110 filters by branch and fund account instead.
 */
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    public class Sub40008 : ISubscriber
    {
        public int OpBranchNo { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; }

        public int BranchNo { get; set; }

        public string Password { get; set; }

        public string UserToken { get; set; }

        public int IssueType { get; set; }

        public string OperatorNo { get; set; }

        public string TradeUnit { get; set; }

        public string TopicName()
        {
            return "tpc_20208";
        }
        public void InitFilter(Comm.IMC2SubscribeParameter param)
        {
            // Two filter keys are set here, whereas Sub40009 and Sub40010 set only OperatorNo.
            param.SetFilter(MyKey.OperatorNo, OperatorNo);
            param.SetFilter(MyKey.TradeUnit, TradeUnit);
        }
    }
}
