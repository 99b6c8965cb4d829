using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspCFMMCTradingAccountKeyQry : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string CfmmcKey { get; set; }

        public int CfmmcKeyNo { get; set; }

        public string CompanyId { get; set; }
    }
}
