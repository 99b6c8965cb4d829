using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqDictaterInfo : IRequest
    {
        public int RequestID { get; set; }

        public string FundAccount { get; set; }
    }
}
