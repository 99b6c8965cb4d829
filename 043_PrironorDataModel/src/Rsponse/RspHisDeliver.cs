using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspHisDeliver : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public double Brokerage { get; set; }

        public int BusinessAmount { get; set; }

        public double BusinessBalance { get; set; }

        public int BusinessFlag { get; set; }

        public string BusinessId { get; set; }

        public string BusinessName { get; set; }

        public int BusinessNo { get; set; }

        public double BusinessPrice { get; set; }

        public int BusinessTime { get; set; }

        public char BusinessType { get; set; }

        public double ClearBalance { get; set; }

        public double ClearFare0 { get; set; }

        public string ClientName { get; set; }

        public char CoveredFlag { get; set; }

        public int DateBack { get; set; }

        public char EntrustBs { get; set; }

        public int EntrustDate { get; set; }

        public int EntrustNo { get; set; }

        public char EntrustWay { get; set; }

        public double ExchangeFare { get; set; }

        public double ExchangeFare0 { get; set; }

        public double ExchangeFare1 { get; set; }

        public double ExchangeFare2 { get; set; }

        public double ExchangeFare3 { get; set; }

        public double ExchangeFare4 { get; set; }

        public double ExchangeFare5 { get; set; }

        public double ExchangeFare6 { get; set; }

        public double ExchangeFarex { get; set; }

        public double ExchangeRate { get; set; }

        public string ExchangeType { get; set; }

        public double Fare0 { get; set; }

        public double Fare1 { get; set; }

        public double Fare2 { get; set; }

        public double Fare3 { get; set; }

        public double Farex { get; set; }

        public string FundAccount { get; set; }

        public int InitDate { get; set; }

        public string MoneyType { get; set; }

        public int OccurAmount { get; set; }

        public double OccurBalance { get; set; }

        public char OpenClose { get; set; }

        public string OrderId { get; set; }

        public string PositionStr { get; set; }

        public char PositionType { get; set; }

        public int PostAmount { get; set; }

        public double PostBalance { get; set; }

        public string Remark { get; set; }

        public int ReportNo { get; set; }

        public int ReportTime { get; set; }

        public string SeatNo { get; set; }

        public double StandardFare0 { get; set; }

        public string StockAccount { get; set; }

        public string StockCode { get; set; }

        public string StockName { get; set; }

        public char UncomeFlag { get; set; }

        public string UnderlyingCode { get; set; }
    }
}
