/*
 * A bindable set of quote fields in two groups, Pre and Post, plus a shared time and a trade
 * status. Last price, change and change percent are held as ready-formatted strings, and each has
 * its own brush for its colour. Every property reads and writes through the base class's GetValue
 * and SetValue, keyed by a lambda that names the property itself. For that reason the class
 * declares no backing fields, and the constructor has nothing to initialise.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public class PrePostSnapshotVM1 : ViewModelBase
    {
        /// <summary>
        /// Stored as text so the view shows it unchanged, which means any formatting has to be done
        /// before it is assigned.
        /// </summary>
        public string PreLastPrice
        {
            get { return GetValue<string>(() => PreLastPrice); }
            set { SetValue<string>(() => PreLastPrice, value); }
        }

        /// <summary>
        /// Each value string has a matching brush, so the colour for a direction is chosen by
        /// whoever sets the value and not by the view.
        /// </summary>
        public SolidColorBrush PreLastPriceBrush
        {
            get { return GetValue<SolidColorBrush>(() => PreLastPriceBrush); }
            set { SetValue<SolidColorBrush>(() => PreLastPriceBrush, value); }
        }

        public string PreChange
        {
            get { return GetValue<string>(() => PreChange); }
            set { SetValue<string>(() => PreChange, value); }
        }

        public SolidColorBrush PreChangeBrush
        {
            get { return GetValue<SolidColorBrush>(() => PreChangeBrush); }
            set { SetValue<SolidColorBrush>(() => PreChangeBrush, value); }
        }

        public string PreChangePct
        {
            get { return GetValue<string>(() => PreChangePct); }
            set { SetValue<string>(() => PreChangePct, value); }
        }

        public SolidColorBrush PreChangePctBrush
        {
            get { return GetValue<SolidColorBrush>(() => PreChangePctBrush); }
            set { SetValue<SolidColorBrush>(() => PreChangePctBrush, value); }
        }

        /// <summary>
        /// The Post group mirrors the Pre group field for field, so the two can be bound side by
        /// side with the same layout.
        /// </summary>
        public string PostLastPrice
        {
            get { return GetValue<string>(() => PostLastPrice); }
            set { SetValue<string>(() => PostLastPrice, value); }
        }

        public SolidColorBrush PostLastPriceBrush
        {
            get { return GetValue<SolidColorBrush>(() => PostLastPriceBrush); }
            set { SetValue<SolidColorBrush>(() => PostLastPriceBrush, value); }
        }

        public string PostChange
        {
            get { return GetValue<string>(() => PostChange); }
            set { SetValue<string>(() => PostChange, value); }
        }

        public SolidColorBrush PostChangeBrush
        {
            get { return GetValue<SolidColorBrush>(() => PostChangeBrush); }
            set { SetValue<SolidColorBrush>(() => PostChangeBrush, value); }
        }

        public string PostChangePct
        {
            get { return GetValue<string>(() => PostChangePct); }
            set { SetValue<string>(() => PostChangePct, value); }
        }

        public SolidColorBrush PostChangePctBrush
        {
            get { return GetValue<SolidColorBrush>(() => PostChangePctBrush); }
            set { SetValue<SolidColorBrush>(() => PostChangePctBrush, value); }
        }

        /// <summary>
        /// Time text is set separately from TimeVisibility, which lets the view hide the time
        /// without clearing it.
        /// </summary>
        public string Time
        {
            get { return GetValue<string>(() => Time); }
            set { SetValue<string>(() => Time, value); }
        }

        public System.Windows.Visibility TimeVisibility
        {
            get { return GetValue<System.Windows.Visibility>(() => TimeVisibility); }
            set { SetValue<System.Windows.Visibility>(() => TimeVisibility, value); }
        }

        /// <summary>
        /// Kept as an enum value, so any display text or styling for the status comes from whatever
        /// binds to it.
        /// </summary>
        public PrePostTradeStatus TradeStatus
        {
            get { return GetValue<PrePostTradeStatus>(() => TradeStatus); }
            set { SetValue<PrePostTradeStatus>(() => TradeStatus, value); }
        }

        /// <summary>
        /// Empty because every property's storage lives in the base class.
        /// </summary>
        public PrePostSnapshotVM1()
        {
            
        }
    }
}
