using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqOperatorLimitQry : IRequest
    {
        public int RequestID { get; set; }

        public string TraderId { get; set; }
    }
}
