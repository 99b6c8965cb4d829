/*
 * Holds one quote row: an index, bid and offer amounts and prices, and a time, all as strings,
 * with a colour brush paired to each amount and price. Every property reads and writes through the
 * base class's GetValue and SetValue, keyed by a lambda that names the property.
 */
using System.Windows.Media;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    public class BondMatchEntrustVM : ViewModelBase
    {
        public string Index { get => GetValue(() => Index); set => SetValue(() => Index, value); }
        public string BidAmount { get => GetValue(() => BidAmount); set => SetValue(() => BidAmount, value); }
        /// <summary>
        /// The brush is set apart from its value, so text and colour change independently.
        /// </summary>
        public SolidColorBrush BidAmountBrush { get => GetValue(() => BidAmountBrush); set => SetValue(() => BidAmountBrush, value); }
        public string BidPrice { get => GetValue(() => BidPrice); set => SetValue(() => BidPrice, value); }
        public SolidColorBrush BidPriceBrush { get => GetValue(() => BidPriceBrush); set => SetValue(() => BidPriceBrush, value); }
        public string OfferAmount { get => GetValue(() => OfferAmount); set => SetValue(() => OfferAmount, value); }
        public SolidColorBrush OfferAmountBrush { get => GetValue(() => OfferAmountBrush); set => SetValue(() => OfferAmountBrush, value); }
        public string OfferPrice { get => GetValue(() => OfferPrice); set => SetValue(() => OfferPrice, value); }
        public SolidColorBrush OfferPriceBrush { get => GetValue(() => OfferPriceBrush); set => SetValue(() => OfferPriceBrush, value); }
        /// <summary>
        /// Kept as text, so any formatting happens before assignment.
        /// </summary>
        public string DateTime { get => GetValue(() => DateTime); set => SetValue(() => DateTime, value); }
    }
}
