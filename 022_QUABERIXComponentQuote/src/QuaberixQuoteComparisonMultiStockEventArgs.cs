/*
 * Routed event arguments for a multi-stock comparison, carrying a start index, one selected
 * QuoteCode and a list of QuoteCodes. The parameterless constructor leaves all of them unset, with
 * no RoutedEvent assigned, while the other constructor fills all four.
 */
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;

using System.Collections.Generic;


using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteComparisonMultiStockEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// StartIndex and Products are set as given, with no check that the index falls within the
        /// list.
        /// </summary>
        public int StartIndex { get; set; }
        public QuoteCode Product { get; set; }
        public List<QuoteCode> Products { get; set; }

        public QuaberixQuoteComparisonMultiStockEventArgs()
        {
        }
        public QuaberixQuoteComparisonMultiStockEventArgs(int startIndex, QuoteCode code, List<QuoteCode> products, RoutedEvent routedEvent)
        {
            this.StartIndex = startIndex;
            this.Product = code;
            this.RoutedEvent = routedEvent;
            this.Products = products;
        }

    }
}
