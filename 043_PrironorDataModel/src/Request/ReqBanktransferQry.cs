using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqBanktransferQry : IRequest
    {
        public int RequestID { get; set; }

        public int ActionIn { get; set; }

        public string BankNo { get; set; }

        public int EntrustNo { get; set; }

        public string PositionStr { get; set; }

        public char QueryType { get; set; }

        public int RequestNum { get; set; }

        public char SortDirection { get; set; }
    }
}
