using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqQryEnableAccount : IRequest
    {
        public int RequestID { get; set; }
    }
}
