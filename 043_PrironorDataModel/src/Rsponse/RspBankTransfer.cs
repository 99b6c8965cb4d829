using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspBankTransfer : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public double Balance { get; set; }

        public int BankNo { get; set; }

        public string ClientId { get; set; }

        public char DrawerDirection { get; set; }

        public int EntrustNo { get; set; }

        public string FundAccount { get; set; }

        public double FundBalance { get; set; }

        public string MoneyType { get; set; }

        public double OccurBalance { get; set; }

        public string OpStation { get; set; }

        public string OrderId { get; set; }
    }
}
