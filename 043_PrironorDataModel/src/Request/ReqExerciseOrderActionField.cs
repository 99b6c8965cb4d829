using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqExerciseOrderActionField : IRequest
    {
        public int RequestID { get; set; }

        public int ApplyAmount { get; set; }

        public char ApplyFlag { get; set; }

        public string BrokerOrderID { get; set; }

        public string Code { get; set; }

        public string EntrustOccasion { get; set; }

        public string ExchangeType { get; set; }

        public char ExecReportType { get; set; }

        public int ExerciseNo { get; set; }

        public string ExerciseOrderSysID { get; set; }

        public string ExerciseReference { get; set; }

        public string FuturesAccount { get; set; }

        public int SessionNo { get; set; }
    }
}
