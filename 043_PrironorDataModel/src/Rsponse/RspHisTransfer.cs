using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspHisTransfer : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string BankErrorInfo { get; set; }

        public string BankName { get; set; }

        public string BankNo { get; set; }

        public char BktransStatus { get; set; }

        public int BranchNo { get; set; }

        public char BusinessType { get; set; }

        public int CurrDate { get; set; }

        public int EntrustNo { get; set; }

        public char EntrustStatus { get; set; }

        public int EntrustTime { get; set; }

        public int InitDate { get; set; }

        public string MoneyType { get; set; }

        public double OccurBalance { get; set; }

        public string PositionStr { get; set; }

        public char SourceFlag { get; set; }

        public string TransType { get; set; }

        public Prironor.DataModel.Common.UserBase User { get; set; }
    }
}
