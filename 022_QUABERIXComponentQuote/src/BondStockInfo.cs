/*
 * Holds the display values for one quoted instrument: its codes, name, chart type, last price,
 * change percentage with a colour brush for each of those two figures, and a flag. Every property
 * reads and writes through the base class's GetValue and SetValue, with no backing fields here.
 */
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    public class BondStockInfo    : ViewModelBase
    {
        public string ProdCode
        {
            // The lambda points back at this same property, so GetValue and SetValue get an
            // expression naming it; renaming the property updates the lambda with it, which a
            // string name would not.
            get { return GetValue<string>(() => ProdCode); }
            set { SetValue<string>(() => ProdCode, value); }
        }

        public string MarketCode
        {
            get { return GetValue<string>(() => MarketCode); }
            set { SetValue<string>(() => MarketCode, value); }
        }

        public string Name
        {
            get { return GetValue<string>(() => Name); }
            set { SetValue<string>(() => Name, value); }
        }

        public string ChartType
        {
            get { return GetValue<string>(() => ChartType); }
            set { SetValue<string>(() => ChartType, value); }
        }

        /// <summary>
        /// Price and change figures are stored as strings, so any numeric formatting happens before
        /// they are assigned.
        /// </summary>
        public string LastPrice
        {
            get { return GetValue<string>(() => LastPrice); }
            set { SetValue<string>(() => LastPrice, value); }
        }
        /// <summary>
        /// The colour for the last price is a separate WPF brush, so setting LastPrice does not
        /// change LastPriceBrush.
        /// </summary>
        public System.Windows.Media.SolidColorBrush LastPriceBrush
        {
            get { return GetValue<System.Windows.Media.SolidColorBrush>(() => LastPriceBrush); }
            set { SetValue<System.Windows.Media.SolidColorBrush>(() => LastPriceBrush, value); }
        }

        public string ChangePct
        {
            get { return GetValue<string>(() => ChangePct); }
            set { SetValue<string>(() => ChangePct, value); }
        }
        public System.Windows.Media.SolidColorBrush ChangePctBrush
        {
            get { return GetValue<System.Windows.Media.SolidColorBrush>(() => ChangePctBrush); }
            set { SetValue<System.Windows.Media.SolidColorBrush>(() => ChangePctBrush, value); }
        }

        public bool IsIndividualStock
        {
            get { return GetValue<bool>(() => IsIndividualStock); }
            set { SetValue<bool>(() => IsIndividualStock, value); }
        }
    }
}
