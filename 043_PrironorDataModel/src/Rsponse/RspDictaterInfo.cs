using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspDictaterInfo : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string AuthCode { get; set; }

        public string DictaterName { get; set; }

        public string FundAccount { get; set; }

        public string FundAccountName { get; set; }

        public string IdNo { get; set; }

        public string Telephone { get; set; }
    }
}
