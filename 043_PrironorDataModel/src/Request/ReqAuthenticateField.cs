using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqAuthenticateField : IRequest
    {
        public int RequestID { get; set; }

        public string ApplicationInfo { get; set; }
    }
}
