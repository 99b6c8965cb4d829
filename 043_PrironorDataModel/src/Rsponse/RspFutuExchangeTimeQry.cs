using System;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspFutuExchangeTimeQry : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int CurrTime { get; set; }

        public int DiffTime { get; set; }

        public DateTime ExchangeTime { get; set; }

        public string FutuExchType { get; set; }

        public DateTime ServerTime { get; set; }
    }
}
