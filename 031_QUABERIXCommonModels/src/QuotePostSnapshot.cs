/*
 * Groups one SHPostPriceQuote and three SZPostPriceQuote values for a quote code; all four start
 * null.
 */
namespace QUABERIX.Common.Models
{
    public class QuotePostSnapshot : QuoteCode
    {
        public SHPostPriceQuote SHPostPriceQuote { get; set; }

        public SZPostPriceQuote SZPostClosePriceLargeQuote { get; set; }

        public SZPostPriceQuote SZPostWAvgPriceQuote { get; set; }

        public SZPostPriceQuote SZPostClosePriceQuote { get; set; }
    }
}
