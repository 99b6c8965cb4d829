using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqQryCoveredShortField : IRequest
    {
        public int RequestID { get; set; }

        public string ExchangeID { get; set; }
    }
}
