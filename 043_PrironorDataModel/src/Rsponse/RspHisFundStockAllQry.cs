using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspHisFundStockAllQry : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string BankNo { get; set; }

        public double BusinessBalance { get; set; }

        public int BusinessFlag { get; set; }

        public string BusinessId { get; set; }

        public string BusinessName { get; set; }

        public int BusinessNo { get; set; }

        public double BusinessPrice { get; set; }

        public int BusinessTime { get; set; }

        public int DateBack { get; set; }

        public char EntrustBs { get; set; }

        public int EntrustNo { get; set; }

        public string ExchangeType { get; set; }

        public double Fare0 { get; set; }

        public double Fare1 { get; set; }

        public double Fare2 { get; set; }

        public double Fare3 { get; set; }

        public double Farex { get; set; }

        public string MoneyType { get; set; }

        public int OccurAmount { get; set; }

        public double OccurBalance { get; set; }

        public string PositionStr { get; set; }

        public double PostBalance { get; set; }

        public string Remark { get; set; }

        public int ReportTime { get; set; }

        public int SerialNo { get; set; }

        public double StandardFare0 { get; set; }

        public string StockAccount { get; set; }

        public string StockCode { get; set; }

        public string StockName { get; set; }
    }
}
