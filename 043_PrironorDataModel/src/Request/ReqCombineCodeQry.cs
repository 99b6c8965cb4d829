using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqCombineCodeQry : IRequest
    {
        public int RequestID { get; set; }

        public string ArbitCode { get; set; }

        public string ExchangeType { get; set; }

        public string PositionStr { get; set; }

        public string Reference { get; set; }

        public int RequestNum { get; set; }
    }
}
