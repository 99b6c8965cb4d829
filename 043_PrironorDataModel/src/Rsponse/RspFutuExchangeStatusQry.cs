using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspFutuExchangeStatusQry : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char EntradeFlag { get; set; }

        public char ExchStatus { get; set; }

        public string FutuCodeType { get; set; }

        public string FutuExchType { get; set; }

        public string PositionStr { get; set; }
    }
}
