/*
 * Holds the quote summary for one product in the whole bid/offer view and the price-level rows
 * beneath it. Name, code, price, change figures, bid/offer percentages, prices and amounts are
 * kept as display strings, with RiseDirection values for the overall, offer and bid states. The
 * rows form a three-level path: BidOfferItems holds BidOfferItemGroupViewModel entries, each of
 * which holds separate offer and bid lists of BidOfferItemViewModel rows.
 */
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
namespace QUABERIX.Component.Quote
{
    public class WholeBidOfferViewModel : ViewModelBase
    {
        /// <summary>
        /// A public field rather than a GetValue/SetValue property, so writes to it bypass the base
        /// class entirely.
        /// </summary>
        public string MarketCode;
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        public string ProCode
        {
            get { return GetValue(() => ProCode); }
            set { SetValue(() => ProCode, value); }
        }

        public string Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(() => Price, value); }
        }

        public string Change
        {
            get { return GetValue(() => Change); }
            set { SetValue(() => Change, value); }
        }

        public string ChangePct
        {
            get { return GetValue(() => ChangePct); }
            set { SetValue(() => ChangePct, value); }
        }

        public RiseDirection State
        {
            get { return GetValue(() => State); }
            set { SetValue(() => State, value); }
        }

        /// <summary>
        /// OfferPct and BidPct hold ready-formatted text; nothing in this class computes them from
        /// OfferAmount or BidAmount.
        /// </summary>
        public string OfferPct
        {
            get { return GetValue(() => OfferPct); }
            set { SetValue(() => OfferPct, value); }
        }

        public string BidPct
        {
            get { return GetValue(() => BidPct); }
            set { SetValue(() => BidPct, value); }
        }

        public string OfferPX
        {
            get { return GetValue(() => OfferPX); }
            set { SetValue(() => OfferPX, value); }
        }

        public string BidPX
        {
            get { return GetValue(() => BidPX); }
            set { SetValue(() => BidPX, value); }
        }

        public RiseDirection OfferState
        {
            get { return GetValue(() => OfferState); }
            set { SetValue(() => OfferState, value); }
        }

        public RiseDirection BidState
        {
            get { return GetValue(() => BidState); }
            set { SetValue(() => BidState, value); }
        }
        public string OfferAmount
        {
            get { return GetValue(() => OfferAmount); }
            set { SetValue(() => OfferAmount, value); }
        }

        public string BidAmount
        {
            get { return GetValue(() => BidAmount); }

            set { SetValue(() => BidAmount, value); }
        }

        /// <summary>
        /// Created empty in the constructor; the setter assigns the field directly, so replacing
        /// the collection does not go through SetValue.
        /// </summary>
        private ObservableCollection<BidOfferItemGroupViewModel> _bidOfferItems;

        public ObservableCollection<BidOfferItemGroupViewModel> BidOfferItems
        {
            get { return _bidOfferItems; }
            set { _bidOfferItems = value; }
        }

        public WholeBidOfferViewModel() : base()
        {
            this._bidOfferItems = new ObservableCollection<BidOfferItemGroupViewModel>();
        }

        
    }
}
