/*
 * Routed event data for one product's price position change; the bid/offer view model is optional
 * and only settable after construction.
 */
using QUABERIX.Common.Models;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class QuaberixPricePositionUpdatedArgs:RoutedEventArgs
    {
        public QuaberixQuoteBidOfferVM ViewModel { get; set; }

        public QuoteCode Product { get; set; }

        public QuaberixPricePositionUpdatedArgs(QuoteCode key)
            : base()
        {
            Product = key;
        }
    }
}
