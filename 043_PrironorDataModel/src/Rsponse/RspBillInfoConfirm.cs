using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspBillInfoConfirm : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char BillFlag { get; set; }

        public string BillMessage { get; set; }

        public string FundAccount { get; set; }

        public string MoneyType { get; set; }

        public string OpStation { get; set; }
    }
}
