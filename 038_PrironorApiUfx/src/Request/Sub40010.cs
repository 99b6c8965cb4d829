/*
 * Describes a subscription to topic tpc_20210, built like Sub40009: the same properties and a
 * single operator number filter, differing only in the topic name.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    public class Sub40010 : ISubscriber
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
            // TradeUnit is kept as a property but never set as a filter key.
            param.SetFilter(MyKey.OperatorNo, OperatorNo);
        }

        public string TopicName()
        {
            return "tpc_20210";
        }
    }
}
