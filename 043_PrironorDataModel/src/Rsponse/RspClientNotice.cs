using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspClientNotice : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string AccountID { get; set; }

        public string Content { get; set; }

        public int Date { get; set; }

        public string FundAccount { get; set; }

        public string Head { get; set; }

        public double InventoryBalance { get; set; }

        public char NoticeReason { get; set; }

        public string OpStation { get; set; }

        public string RiskLabel { get; set; }

        public string RiskLabelDesc { get; set; }

        public int Time { get; set; }

        public string Title { get; set; }

        public char Type { get; set; }
    }
}
