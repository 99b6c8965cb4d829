namespace QUABERIX.Common.Models
{
    public partial class TrendInfo
    {
        /// <summary>可转债/债券部分的价格 (bond quotes split by leg)</summary>
        public decimal DebtPrice { get; set; }

        /// <summary>正股部分的价格</summary>
        public decimal StockPrice { get; set; }

        /// <summary>债券部分的成交量</summary>
        public decimal DebtVol { get; set; }

        /// <summary>正股部分的成交量</summary>
        public decimal StockVol { get; set; }

        /// <summary>当日成交量 (of the trading day of the point)</summary>
        public decimal CurrDateVol { get; set; }
    }
}
