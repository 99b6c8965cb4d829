/*
 * Plain record of one post-price quote: volumes, amounts and price as decimal, phase code and
 * timestamp as strings.
 */
namespace QUABERIX.Common.Models
{
    public class SHPostPriceQuote
    {
        public decimal BusinessAmount { get; set; }

        public decimal BusinessBalance { get; set; }

        public decimal ClosePrice { get; set; }

        public decimal BuyVolume { get; set; }

        public decimal SellVolume { get; set; }

        public string TradingPhaseCode { get; set; }

        /// <summary>
        /// Stored as text; nothing here parses it.
        /// </summary>
        public string AbsoluteTimeStamp { get; set; }

        public int InitDate { get; set; }
    }
}
