using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspFutuAccountFares : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int AmountPerHand { get; set; }

        public double ClosingRatio { get; set; }

        public double ClosingRatioU { get; set; }

        public double DeliveryRatio { get; set; }

        public double DeliveryRatioU { get; set; }

        public double DropFare { get; set; }

        public double DropRatio { get; set; }

        public double DropTodayFare { get; set; }

        public double DropTodayRatio { get; set; }

        public char EntrustBs { get; set; }

        public string ExchangeId { get; set; }

        public string ExchangeType { get; set; }

        public string FundAccount { get; set; }

        public string FutuCode { get; set; }

        public string FutuName { get; set; }

        public char FutuProductType { get; set; }

        public string FutucodeType { get; set; }

        public char FutufareType { get; set; }

        public char HedgeType { get; set; }

        public double MarginRatio { get; set; }

        public double MarginRatioU { get; set; }

        public string MoneyType { get; set; }

        public double OpenDropFare { get; set; }

        public double OpenDropRatio { get; set; }

        public double OpenFare { get; set; }

        public double OpenRatio { get; set; }

        public double OpenRatioU { get; set; }

        public string PositionStr { get; set; }

        public char StopFlag { get; set; }

        public char TradeType { get; set; }

        public double TradingRatio { get; set; }

        public double TradingRatioU { get; set; }
    }
}
