using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqBankTransfer : IRequest
    {
        public int RequestID { get; set; }

        public string AddrInfo { get; set; }

        public string BankNo { get; set; }

        public string BankPassword { get; set; }

        public char BusinessType { get; set; }

        public string ExchangeType { get; set; }

        public string FundAccount { get; set; }

        public string FundPassword { get; set; }

        public string MobileTerminal { get; set; }

        public string MoneyType { get; set; }

        public double OccurBalance { get; set; }

        public char TransferDirection { get; set; }

        public string remark { get; set; }
    }
}
