using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqExchangeStatusQry : IRequest
    {
        public int RequestID { get; set; }

        public string ExchangeType { get; set; }

        public string FutuCodeType { get; set; }

        public string PositionStr { get; set; }
    }
}
