/*
 * Routed event data for stepping a product's price up or down, holding the price as text.
 */
using QUABERIX.Common.Models;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteBidOfferUpDownPriceEventArgs:RoutedEventArgs
    {
        public UpDownPriceMode PriceMode { get; set; }

        public QuoteCode Product { get; set; }

        public string Price { get; set; }

        public QuaberixQuoteBidOfferUpDownPriceEventArgs()
            : base()
        {
        }

        /// <summary>
        /// This overload sets the routed event at once; with the parameterless one, RoutedEvent
        /// must be set before raising.
        /// </summary>
        public QuaberixQuoteBidOfferUpDownPriceEventArgs(QuoteCode key, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            Product = key;
        }
    }
}
