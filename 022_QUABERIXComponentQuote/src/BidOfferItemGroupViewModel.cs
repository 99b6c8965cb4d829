/*
 * Groups bid/offer rows into two separate lists, one for the offer side and one for the bid side.
 */
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    public class BidOfferItemGroupViewModel : ViewModelBase
    {
        /// <summary>
        /// Both backing lists are assigned straight through their setters without SetValue; the
        /// constructor fills them so a new group starts with two empty, non-null lists.
        /// </summary>
        private ObservableCollection<BidOfferItemViewModel> _OfferItemsSource;

        public ObservableCollection<BidOfferItemViewModel> OfferItemsSource
        {
            get { return _OfferItemsSource; }
            set { _OfferItemsSource = value; }
        }
        private ObservableCollection<BidOfferItemViewModel> _BidItemsSource;

        public ObservableCollection<BidOfferItemViewModel> BidItemsSource
        {
            get { return _BidItemsSource; }
            set { _BidItemsSource = value; }
        }
        public BidOfferItemGroupViewModel() : base()
        {
            this._OfferItemsSource = new ObservableCollection<BidOfferItemViewModel>();
            this._BidItemsSource = new ObservableCollection<BidOfferItemViewModel>();
        }
    }
}
