using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspQryCoveredShortField : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string AccountID { get; set; }

        public double CoveredEstimateShortVolume { get; set; }

        public double CoveredLockVolume { get; set; }

        public double CoveredShortVolume { get; set; }

        public string ExchangeID { get; set; }

        public string MsgContent { get; set; }

        public string UnderlyingInstrID { get; set; }
    }
}
