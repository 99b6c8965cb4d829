/*
 * Event data for a price update on one quote code, carrying the buy and sell bid/offer lists and
 * an optional snapshot.
 */
using QUABERIX.Common.Models;
using System.Collections.ObjectModel;

namespace QUABERIX.Component.Quote
{
    public class QuaberixPriceUpdatingArgs : System.EventArgs
    {
        public QuoteCode Product { get; set; }
        public QuoteSnapshot QuoteSnapshot { get; set; }
        public ObservableCollection<QuaberixQuoteBidOfferVM> BuyList { get; private set; }
        public ObservableCollection<QuaberixQuoteBidOfferVM> SellList { get; private set; }

        /// <summary>
        /// The lists are kept by reference, so handlers that change them change the caller's
        /// collections, and QuoteSnapshot starts null.
        /// </summary>
        public QuaberixPriceUpdatingArgs(QuoteCode key, ObservableCollection<QuaberixQuoteBidOfferVM> buyList, ObservableCollection<QuaberixQuoteBidOfferVM> sellList)
        {
            Product = key;
            BuyList = buyList;
            SellList = sellList;
        }
    }
}
