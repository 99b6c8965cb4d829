using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqExchangeTimeQry : IRequest
    {
        public int RequestID { get; set; }
    }
}
