using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqOptFundQry : IRequest
    {
        public int RequestID { get; set; }

        public string MoneyType { get; set; }
    }
}
