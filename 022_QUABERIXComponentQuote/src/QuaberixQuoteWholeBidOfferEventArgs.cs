/*
 * Routed event arguments that carry which product was acted on in the whole bid/offer view,
 * together with the row's side, index and price.
 */
using System.Windows;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteWholeBidOfferEventArgs : RoutedEventArgs
    {
        private BidOfferType _type;

        public BidOfferType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _index;

        public string Index
        {
            get { return _index; }
            set { _index = value; }
        }

        private string _price;

        public string Price
        {
            get { return _price; }
            set { _price = value; }
        }

        private QuoteCode _product;

        public QuoteCode Product
        {
            get { return _product; }
            set { _product = value; }
        }

        /// <summary>
        /// Only Product and the inherited RoutedEvent are set here; Type, Index and Price keep
        /// their defaults until the raiser assigns them.
        /// </summary>
        public QuaberixQuoteWholeBidOfferEventArgs(QuoteCode key, RoutedEvent routedEvent)
        {
            Product = key;
            RoutedEvent = routedEvent;
        }
    }
}
