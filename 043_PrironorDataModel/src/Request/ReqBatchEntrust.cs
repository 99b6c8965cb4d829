using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqBatchEntrust : IRequest
    {
        public int RequestID { get; set; }
    }
}
