/*
 * Holds the summary figures of the bid/offer entrust view as bindable properties with no logic of
 * their own. Each accessor goes through ViewModelBase's GetValue/SetValue, passing a lambda that
 * names the property itself. The storage therefore lives in the base class, keyed by that
 * property, and this class declares no fields. State, BidState and OfferState carry RiseDirection
 * values; every other property is a string. No property is computed from another, and setting one
 * leaves the rest unchanged.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Keys;
using HSUCF.Log;
using QUABERIX.Engine.QFormula;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class BidOfferEntrustViewModel : ViewModelBase
    {
        public RiseDirection State
        {
            // The lambda must name this same property; pointing it at another one would read or
            // write that other property's value.
            get { return GetValue(() => State); }
            set { SetValue(() => State, value); }
        }

        public RiseDirection BidState
        {
            get { return GetValue(() => BidState); }
            set { SetValue(() => BidState, value); }
        }

        public RiseDirection OfferState
        {
            get { return GetValue(() => OfferState); }
            set { SetValue(() => OfferState, value); }
        }

        /// <summary>
        /// Rate, Diff and the average, amount and balance figures are strings, so any number
        /// formatting is done by the code that assigns them.
        /// </summary>
        public string Rate
        {
            get { return GetValue(() => Rate); }
            set { SetValue(() => Rate, value); }
        }

        public string Diff
        {
            get { return GetValue(() => Diff); }
            set { SetValue(() => Diff, value); }
        }

        public string AvgOfferPrice
        {
            get { return GetValue(() => AvgOfferPrice); }
            set { SetValue(() => AvgOfferPrice, value); }
        }

        public string AvgBidPrice
        {
            get { return GetValue(() => AvgBidPrice); }
            set { SetValue(() => AvgBidPrice, value); }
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

        public string EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }
        }

        public string EntrustAvg
        {
            get { return GetValue(() => EntrustAvg); }
            set { SetValue(() => EntrustAvg, value); }
        }

        public string OfferBalance
        {
            get { return GetValue(() => OfferBalance); }
            set { SetValue(() => OfferBalance, value); }
        }

        public string BidBalance
        {
            get { return GetValue(() => BidBalance); }
            set { SetValue(() => BidBalance, value); }
        }
    }
}
