/*
 * Saved state of a stock chart, which nests the saved settings of its kline chart.
 */
namespace QUABERIX.Component.Quote.Common.Persist
{
    public class QuoteStockChartPersist : IPersist
    {
        /// <summary>
        /// The field is typed as IPersist, so any persist object can be stored here. It is null
        /// until assigned.
        /// </summary>
        private IPersist quoteKlineChartPersist;
        public IPersist QuoteKlineChartPersist
        {
            get
            {
                return quoteKlineChartPersist;
            }
            set
            {
                quoteKlineChartPersist = value;
            }
        }
    }
}
