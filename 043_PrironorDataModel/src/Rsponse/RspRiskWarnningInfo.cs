using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspRiskWarnningInfo : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string ExchangeType { get; set; }

        public string FutuCode { get; set; }

        public string FutuRiskContent { get; set; }

        public char FutuRiskFlag { get; set; }

        public string FutuRiskId { get; set; }

        public char FutuRiskType { get; set; }

        public string FutucodeType { get; set; }

        public string PositionStr { get; set; }

        public string TraderAccount { get; set; }
    }
}
