using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqLoginLogInsert : IRequest
    {
        public int RequestID { get; set; }

        public char ClientType { get; set; }

        public string Remark { get; set; }

        public string TerminalVersion { get; set; }
    }
}
