/*
 * Holds one security's quote figures as strings, its RiseDirection state, and a list of
 * MultiPeriodItemViewModel entries. The quote values go through the base class's
 * GetValue/SetValue, while MarketCode and the item list do not. The constructor creates the empty
 * item list.
 */
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    public class MultiPeriodViewModel : ViewModelBase
    {
        public string Name { get { return GetValue(() => Name); } set { SetValue(() => Name, value); } }

        /// <summary>
        /// Public field rather than a property, so it does not pass through SetValue like ProCode.
        /// </summary>
        public string MarketCode;
        public string ProCode { get { return GetValue(() => ProCode); } set { SetValue(() => ProCode, value); } }
        /// <summary>
        /// This and the figures below are kept as strings, so any number formatting happens before
        /// assignment.
        /// </summary>
        public string Price { get { return GetValue(() => Price); } set { SetValue(() => Price, value); } }
        public string Change { get { return GetValue(() => Change); } set { SetValue(() => Change, value); } }
        public string ChangePct { get { return GetValue(() => ChangePct); } set { SetValue(() => ChangePct, value); } }
        public string TurnoverRatio { get { return GetValue(() => TurnoverRatio); } set { SetValue(() => TurnoverRatio, value); } }
        public string TotalAmount { get { return GetValue(() => TotalAmount); } set { SetValue(() => TotalAmount, value); } }
        public string VolRatio { get { return GetValue(() => VolRatio); } set { SetValue(() => VolRatio, value); } }

        public RiseDirection State { get { return GetValue(() => State); } set { SetValue(() => State, value); } }

        ObservableCollection<MultiPeriodItemViewModel> _MultiPeriodItems;
        /// <summary>
        /// The setter replaces the list directly without SetValue.
        /// </summary>
        public ObservableCollection<MultiPeriodItemViewModel> MultiPeriodItems { get { return _MultiPeriodItems; } set { _MultiPeriodItems = value; } }

        public MultiPeriodViewModel()
        {
            // Created here so MultiPeriodItems is non-null until a caller assigns another list.
            _MultiPeriodItems = new ObservableCollection<MultiPeriodItemViewModel>();
        }
    }
}
