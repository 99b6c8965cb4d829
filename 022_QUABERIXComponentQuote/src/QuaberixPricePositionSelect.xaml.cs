/*
 * Popup that offers bid price levels for the given quote snapshot and reports the one the user
 * picks. Each time it opens, OnOpened rebuilds the sources collection from how many BidInfos the
 * snapshot has; the list box shows that collection, and choosing an entry closes the popup and
 * raises QuaberixPricePositionSelectEvent with a QuaberixPricePositionSelectArgs wrapping the
 * chosen QuaberixPricePositionSelectVM. The snapshot is fixed at construction and reread on every
 * opening.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using HSUCF.Log;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixPricePositionSelect : Popup
    {

        public QuaberixPricePositionSelectEventHandler QuaberixPricePositionSelectEvent;

        QuoteSnapshot snap = null;

        private ObservableCollection<QuaberixPricePositionSelectVM> sources = new ObservableCollection<QuaberixPricePositionSelectVM>();

        public QuaberixPricePositionSelect(QuoteSnapshot snapshot)
        {
            InitializeComponent();
            snap = snapshot;
            this.listBox.ItemsSource = sources;
        }


        private void listBoxQuaberixQuote_MakeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var _listBox = sender as HsListBox;
            var _Selected = _listBox.SelectedItem as QuaberixPricePositionSelectVM;
            // SelectedItem becomes null when sources.Clear in OnOpened removes the selected entry,
            // which also fires this handler; returning here keeps that from closing the popup or
            // raising the event.
            if (_Selected == null)
            {
                return;
            }
            // The popup closes before subscribers are called, and the list box, not the popup, is
            // passed as the sender.
            IsOpen = false;
            if (QuaberixPricePositionSelectEvent != null)
            {
                QuaberixPricePositionSelectEvent(_listBox, new QuaberixPricePositionSelectArgs(_Selected));
            }
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);

            // With no snapshot or no bid list the method returns before clearing, so entries from
            // an earlier opening stay in the list.
            if (snap == null || snap.BidInfos == null)
            {
                return;
            }

            sources.Clear();

            // Each level is offered only when enough bids exist: 7 bids yields Bid1 and Bid5, 12
            // yields all three, and 0 leaves the list empty.
            if (snap.BidInfos.Count >= 1)
            {
                sources.Add(new QuaberixPricePositionSelectVM()
                {
                    StockPricePostion = QuaberixQuoteBidOfferType.One,
                    Index = "Bid1",
                    Name = "买一",
                });
            }

            if (snap.BidInfos.Count >= 5)
            {
                sources.Add(new QuaberixPricePositionSelectVM()
                {
                    StockPricePostion = QuaberixQuoteBidOfferType.Five,
                    Index = "Bid5",
                    Name = "买五",
                });
            }

            if (snap.BidInfos.Count >= 10)
            {
                sources.Add(new QuaberixPricePositionSelectVM()
                {
                    StockPricePostion = QuaberixQuoteBidOfferType.Ten,
                    Index = "Bid10",
                    Name = "买十",
                });
            }
        }
    }


    public class QuaberixPricePositionSelectVM : ViewModelBase
    {

        public QuaberixQuoteBidOfferType StockPricePostion
        {
            get { return GetValue(() => StockPricePostion); }
            set { SetValue(() => StockPricePostion, value); }
        }

        public string Index
        {
            get { return GetValue(() => Index); }
            set { SetValue(() => Index, value); }
        }

        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }
    }


    public class QuaberixPricePositionSelectArgs : EventArgs
    {
        public QuaberixPricePositionSelectVM QuaberixPricePositionSelectVM { get; set; }
        public QuaberixPricePositionSelectArgs(QuaberixPricePositionSelectVM vm)
        {
            this.QuaberixPricePositionSelectVM = vm;
        }
    }
}
