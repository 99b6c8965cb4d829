/*
 * Describes a subscription to topic tpc_20209 that filters by operator number alone; TradeUnit,
 * IssueType and the login properties are held but neither method reads them.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    public class Sub40009 : ISubscriber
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

        public void InitFilter(IMC2SubscribeParameter param)
        {
            // Only OperatorNo becomes a filter, unlike Sub40008, which also sets TradeUnit.
            param.SetFilter(MyKey.OperatorNo, OperatorNo);
        }

        public string TopicName()
        {
            return "tpc_20209";
        }
    }
}
