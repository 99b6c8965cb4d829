using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspCheckCode : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int BuyAmount { get; set; }

        public double BuyHighPrice { get; set; }

        public double DownPrice { get; set; }

        public double EnableBalance { get; set; }

        public string EntrustCode { get; set; }

        public string ExchangeType { get; set; }

        public char HedgeType { get; set; }

        public int HighAmount { get; set; }

        public int HighBuyAmount { get; set; }

        public double HighBuyPrice { get; set; }

        public double LastPrice { get; set; }

        public int LowAmount { get; set; }

        public int LowSellAmount { get; set; }

        public double LowSellPrice { get; set; }

        public double OpenPrice { get; set; }

        public double PreSquarePrice { get; set; }

        public double PriceStep { get; set; }

        public int RealBuyAmount { get; set; }

        public int RealSaleAmount { get; set; }

        public int SaleAmount { get; set; }

        public double SaleLowPrice { get; set; }

        public double UpPrice { get; set; }
    }
}
