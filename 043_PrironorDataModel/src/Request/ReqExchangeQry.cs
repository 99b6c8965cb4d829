using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqExchangeQry : IRequest
    {
        public int RequestID { get; set; }
    }
}
