using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqQryExerciseAssignField : IRequest
    {
        public int RequestID { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }

        public char PositionType { get; set; }
    }
}
