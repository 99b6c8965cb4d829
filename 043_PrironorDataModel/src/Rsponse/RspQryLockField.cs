using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspQryLockField : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string AccountID { get; set; }

        public string ErrorMsg { get; set; }

        public string ExchangeID { get; set; }

        public string LockOrderSysID { get; set; }

        public int LockTime { get; set; }

        public char LockType { get; set; }

        public double LockVolume { get; set; }

        public char OrderSource { get; set; }

        public char OrderStatus { get; set; }

        public int TradingDay { get; set; }

        public string UnderlyingInstrID { get; set; }
    }
}
