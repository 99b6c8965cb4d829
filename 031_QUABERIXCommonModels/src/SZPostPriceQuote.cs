/*
 * Plain data holder for one quote record: settable properties with no validation or logic,
 * decimals for amounts and prices, strings for phase code and time stamp.
 */
namespace QUABERIX.Common.Models
{
    public class SZPostPriceQuote
    {
        public decimal PreClosePrice { get; set; }

        public decimal TradeNum { get; set; }

        public decimal BusinessAmount { get; set; }

        public decimal BusinessBalance { get; set; }

        public decimal ClosePrice { get; set; }

        public decimal BuyAmount { get; set; }

        public decimal SellAmount { get; set; }

        public string TradingPhaseCode { get; set; }

        /// <summary>
        /// Stored as raw text, so callers must parse it before comparing times.
        /// </summary>
        public string AbsoluteTimeStamp { get; set; }

        public int InitDate { get; set; }

    }
}
