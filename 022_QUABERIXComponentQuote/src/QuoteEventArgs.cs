using System.Windows;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// A quote control's routed event about one product (clicked, double-clicked, selected).
    /// </summary>
    public partial class QuaberixQuoteEventArgs : RoutedEventArgs
    {
        public QuaberixQuoteEventArgs(QuoteCode product, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            Product = product;
        }

        public QuoteCode Product { get; }
    }

    /// <summary>
    /// Asks the host to show several products from a list: the list position and the chosen product.
    /// </summary>
    public class QuaberixQuoteMultiStockEventArgs : RoutedEventArgs
    {
        public QuaberixQuoteMultiStockEventArgs(int startIndex, QuoteCode selectQuoteCode, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            StartIndex = startIndex;
            SelectQuoteCode = selectQuoteCode;
        }

        public int StartIndex { get; }

        public QuoteCode SelectQuoteCode { get; }
    }

    /// <summary>
    /// The back button of a detail view was clicked; carries the product the view showed, if any.
    /// The raising control sets the routed event.
    /// </summary>
    public class BackSpaceEventArgs : RoutedEventArgs
    {
        public BackSpaceEventArgs(QuoteCode quoteCode)
        {
            QuoteCode = quoteCode;
        }

        public QuoteCode QuoteCode { get; }
    }

    /// <summary>
    /// A market or block was picked in a board's block menu.
    /// </summary>
    public class MenuItemSelectedEventArgs : RoutedEventArgs
    {
        public MenuItemSelectedEventArgs(MarketMenuItemKey menuKey)
        {
            MenuKey = menuKey;
        }

        public MenuItemSelectedEventArgs(MarketMenuItemKey menuKey, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            MenuKey = menuKey;
        }

        public MarketMenuItemKey MenuKey { get; }
    }

    /// <summary>
    /// An index of the market index bar was double-clicked.
    /// </summary>
    public class QuaberixQuoteMarketIndexDoubleClickArgs : RoutedEventArgs
    {
        public QuaberixQuoteMarketIndexDoubleClickArgs(QuoteSnapshot viewModel, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            ViewModel = viewModel;
        }

        public QuoteSnapshot ViewModel { get; }
    }

    /// <summary>
    /// Asks the host to export the business details of a quote control.
    /// </summary>
    public class QuaberixQuoteBusinessDetailExportEventArgs : RoutedEventArgs
    {
    }
}
