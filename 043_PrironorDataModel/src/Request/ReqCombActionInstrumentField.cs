using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqCombActionInstrumentField : IRequest
    {
        public int RequestID { get; set; }

        public string AccountID { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }
    }
}
