/*
 * Event data that pairs one quote code with a bid/offer view model and a snapshot.
 */
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class QuaberixPricePositionUpdatingArgs : System.EventArgs
    {
        public QuaberixQuoteBidOfferVM ViewModel { get; set; }
        public QuoteCode Product { get; set; }
        public QuoteSnapshot QuoteSnapshot { get; set; }

        /// <summary>
        /// ViewModel and QuoteSnapshot stay null until they are assigned.
        /// </summary>
        public QuaberixPricePositionUpdatingArgs(QuoteCode key)
        {
            Product = key;
        }
    }
}
