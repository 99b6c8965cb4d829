using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqBankinfoQry : IRequest
    {
        public int RequestID { get; set; }
    }
}
