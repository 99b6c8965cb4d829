// Stands in for the UT quote API's .NET wrapper (utapiCsharp): the full quote record it pushes.
namespace utapiCsharp
{
    /// <summary>
    /// One full quote of a product: code "product.market", prices, volumes and ten levels each side.
    /// </summary>
    public class FullQuote
    {
        /// <summary>
        /// Product and UT market joined by a dot, e.g. "600000.SSE".
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// Time of the quote as HHmmss.
        /// </summary>
        public int TimeStamp { get; set; }
        public int MarketDate { get; set; }
        /// <summary>
        /// 0 suspended, 1 trading.
        /// </summary>
        public int MarketStatus { get; set; }
        public double PrevPrice { get; set; }
        public double OpenPrice { get; set; }
        public double HighPrice { get; set; }
        public double LowPrice { get; set; }
        public double LastPrice { get; set; }
        public double UpPrice { get; set; }
        public double DownPrice { get; set; }
        public double UpDown { get; set; }
        public double AvgPrice { get; set; }
        public long TotalVolume { get; set; }
        public double TotalAmount { get; set; }
        public double BidPrice1 { get; set; }
        public long BidVolume1 { get; set; }
        public double BidPrice2 { get; set; }
        public long BidVolume2 { get; set; }
        public double BidPrice3 { get; set; }
        public long BidVolume3 { get; set; }
        public double BidPrice4 { get; set; }
        public long BidVolume4 { get; set; }
        public double BidPrice5 { get; set; }
        public long BidVolume5 { get; set; }
        public double BidPrice6 { get; set; }
        public long BidVolume6 { get; set; }
        public double BidPrice7 { get; set; }
        public long BidVolume7 { get; set; }
        public double BidPrice8 { get; set; }
        public long BidVolume8 { get; set; }
        public double BidPrice9 { get; set; }
        public long BidVolume9 { get; set; }
        public double BidPrice10 { get; set; }
        public long BidVolume10 { get; set; }
        public double OfferPrice1 { get; set; }
        public long OfferVolume1 { get; set; }
        public double OfferPrice2 { get; set; }
        public long OfferVolume2 { get; set; }
        public double OfferPrice3 { get; set; }
        public long OfferVolume3 { get; set; }
        public double OfferPrice4 { get; set; }
        public long OfferVolume4 { get; set; }
        public double OfferPrice5 { get; set; }
        public long OfferVolume5 { get; set; }
        public double OfferPrice6 { get; set; }
        public long OfferVolume6 { get; set; }
        public double OfferPrice7 { get; set; }
        public long OfferVolume7 { get; set; }
        public double OfferPrice8 { get; set; }
        public long OfferVolume8 { get; set; }
        public double OfferPrice9 { get; set; }
        public long OfferVolume9 { get; set; }
        public double OfferPrice10 { get; set; }
        public long OfferVolume10 { get; set; }
    }
}
