using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspExerciseOrderActionField : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char AbandonFlag { get; set; }

        public string AccountID { get; set; }

        public int BranchNo { get; set; }

        public string BrokerOrderID { get; set; }

        public string ConfirmId { get; set; }

        public char DropReason { get; set; }

        public string ExchangeID { get; set; }

        public char ExecReportType { get; set; }

        public int ExerciseNo { get; set; }

        public string ExerciseOrderSysID { get; set; }

        public string ExerciseRef { get; set; }

        public string ExerciseReference { get; set; }

        public string FundAccount { get; set; }

        public string InvestorId { get; set; }

        public char IsNotDealFinish { get; set; }

        public string LaboratoryId { get; set; }

        public string OpStation { get; set; }

        public char OrderStatus { get; set; }

        public int SessionID { get; set; }

        public int SessionNo { get; set; }
    }
}
