using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspWithdraw : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string ConfirmId { get; set; }

        public int DirectNo { get; set; }

        public string EntrustCode { get; set; }

        public int EntrustNo { get; set; }

        public int EntrustNoOld { get; set; }

        public string EntrustReference { get; set; }

        public char EntrustStatus { get; set; }

        public char EntrustStatusOld { get; set; }

        public int EntrustTime { get; set; }

        public string ExchangeType { get; set; }

        public int InitDate { get; set; }

        public string MoneyType { get; set; }

        public int OldEntrustNo { get; set; }

        public string OrderId { get; set; }

        public string OrigOrderId { get; set; }

        public int ReportNoOld { get; set; }

        public string SeatNo { get; set; }

        public int SessionNo { get; set; }

        public string StockCode { get; set; }

        public int WithdrawAmount { get; set; }
    }
}
