/*
 * Event data carrying a selected decimal price and the PriceSource it came from.
 */
using System;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class PriceSelectedEventArgs : EventArgs
    {
        public PriceSelectedEventArgs() { }
        /// <summary>
        /// When no source is passed, it defaults to PriceSource.LineMoving.
        /// </summary>
        public PriceSelectedEventArgs(decimal value, PriceSource source = PriceSource.LineMoving)
        { Price = value; Source = source; }

        private decimal _price;
        public decimal Price { get => _price; set => _price = value; }
        private PriceSource _priceSource;
        public PriceSource Source { get => _priceSource; set => _priceSource = value; }
    }

}
