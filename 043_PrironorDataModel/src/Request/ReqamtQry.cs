using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqamtQry : IRequest
    {
        public int RequestID { get; set; }

        public string BankNo { get; set; }

        public string BankPassword { get; set; }

        public string FundAccount { get; set; }

        public string FundPassword { get; set; }

        public string MoneyType { get; set; }

        public char OptFlag { get; set; }
    }
}
