using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqBillInfoConfirm : IRequest
    {
        public int RequestID { get; set; }

        public char BillFlag { get; set; }

        public string FundAccount { get; set; }

        public int InitDate { get; set; }
    }
}
