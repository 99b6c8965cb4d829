using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspAuthenticateField : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string AccountID { get; set; }

        public string AppID { get; set; }

        public char AppType { get; set; }

        public string AuthCode { get; set; }
    }
}
