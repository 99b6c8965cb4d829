using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqExchangeRateQry : IRequest
    {
        public int RequestID { get; set; }
    }
}
