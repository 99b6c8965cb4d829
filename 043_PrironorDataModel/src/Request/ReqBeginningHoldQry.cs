using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqBeginningHoldQry : IRequest
    {
        public int RequestID { get; set; }
    }
}
