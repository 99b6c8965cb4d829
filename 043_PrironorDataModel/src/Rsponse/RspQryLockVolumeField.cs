using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspQryLockVolumeField : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string AccountID { get; set; }

        public double AvailablePositionVolume { get; set; }

        public string ExchangeID { get; set; }

        public char LockType { get; set; }

        public string UnderlyingInstrID { get; set; }
    }
}
