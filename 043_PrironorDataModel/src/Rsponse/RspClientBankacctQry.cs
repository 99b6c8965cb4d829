using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspClientBankacctQry : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string BankAccount { get; set; }

        public string BankName { get; set; }

        public string BankNo { get; set; }

        public char BkaccountStatus { get; set; }

        public string FundAccount { get; set; }

        public string MoneyType { get; set; }

        public int OpenDate { get; set; }
    }
}
