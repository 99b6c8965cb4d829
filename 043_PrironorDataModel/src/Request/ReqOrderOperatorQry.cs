using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqOrderOperatorQry : IRequest
    {
        public int RequestID { get; set; }
    }
}
