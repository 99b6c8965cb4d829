using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqExecOrderInsert : IRequest
    {
        public int RequestID { get; set; }

        public int ApplyAmount { get; set; }

        public char ApplyFlag { get; set; }

        public char ApplyReserveFlag { get; set; }

        public char ApplyReserveFoptFlag { get; set; }

        public char AutoDropFlag { get; set; }

        public string Code { get; set; }

        public string EntrustOccasion { get; set; }

        public string ExchangeType { get; set; }

        public char ExecReportType { get; set; }

        public string ExerciseReference { get; set; }

        public string FuturesAccount { get; set; }

        public char FuturesDirection { get; set; }

        public char HedgeType { get; set; }
    }
}
