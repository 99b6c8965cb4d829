using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqBillInfoQry : IRequest
    {
        public int RequestID { get; set; }

        public int BeginDate { get; set; }

        public int EndDate { get; set; }

        public string FundAccount { get; set; }

        public int InitDate { get; set; }

        public string LanguageType { get; set; }

        public string MoneyType { get; set; }

        public string PositionStr { get; set; }

        public char TotalType { get; set; }
    }
}
