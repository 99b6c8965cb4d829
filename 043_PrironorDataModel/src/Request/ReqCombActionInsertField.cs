using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqCombActionInsertField : IRequest
    {
        public int RequestID { get; set; }

        public char CombDirection { get; set; }

        public string CombPositionID { get; set; }

        public string CombStrategyID { get; set; }

        public char Direction { get; set; }

        public string ExchangeID { get; set; }

        public char HedgeType { get; set; }

        public string InstrumentID { get; set; }

        public double OrderVolume { get; set; }

        public char SecondHedgeType { get; set; }
    }
}
