/*
 * Routed event data that carries the quote code a ranking event is about.
 */
using System.Windows;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteRankingEventArgs : RoutedEventArgs
    {
        public QuoteCode Product { get; set; }

        /// <summary>
        /// RoutedEvent is left unset, so the caller must assign it before raising.
        /// </summary>
        public QuaberixQuoteRankingEventArgs(QuoteCode key)
        {
            Product = key;
        }

        public QuaberixQuoteRankingEventArgs(QuoteCode key, RoutedEvent routedEvent)
        {
            Product = key;
            this.RoutedEvent = routedEvent;
        }
    }
}
