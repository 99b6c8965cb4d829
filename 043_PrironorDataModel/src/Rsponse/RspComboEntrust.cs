using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspComboEntrust : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int BatchNo { get; set; }

        public int EntrustNo { get; set; }

        public string EntrustReference { get; set; }

        public int EntrustTime { get; set; }

        public string TradeUnit { get; set; }
    }
}
