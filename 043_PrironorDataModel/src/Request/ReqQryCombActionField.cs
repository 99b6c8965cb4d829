using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqQryCombActionField : IRequest
    {
        public int RequestID { get; set; }

        public string CombOrderSysID { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }
    }
}
