using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspFutuCombMaxOrderVolumeGet : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string ArbitCode { get; set; }

        public int CurrentAmount { get; set; }

        public int EnableAmount { get; set; }

        public int MaxEntrustAmount { get; set; }
    }
}
