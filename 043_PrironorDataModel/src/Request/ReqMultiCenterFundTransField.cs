using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqMultiCenterFundTransField : IRequest
    {
        public int RequestID { get; set; }

        public char CurrencyID { get; set; }

        public double OccurBalance { get; set; }

        public char TransDirection { get; set; }
    }
}
