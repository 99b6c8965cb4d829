using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqQryCombVolumeField : IRequest
    {
        public int RequestID { get; set; }

        public char CombDirection { get; set; }

        public string CombPositionID { get; set; }

        public string CombStrategyID { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }
    }
}
