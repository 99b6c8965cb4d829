/*
 * Holds one price level of a bid/offer detail view: its index, price text, rise direction and
 * side, plus an Items list with one BidOfferDetailItemModel per order giving its volume and
 * big-order flag. Scalar properties are read and written through the base class's GetValue and
 * SetValue, while the list sits in a plain field.
 */
using System;
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class BidOfferDetailModel : ViewModelBase
    {
        /// <summary>
        /// 序号
        /// </summary>
        public string Index
        {
            get { return GetValue(() => Index); }
            set { SetValue(() => Index, value); }
        }

        public string Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(() => Price, value); }
        }

        public RiseDirection DetailState
        {
            get { return GetValue(() => DetailState); }
            set { SetValue(() => DetailState, value); }
        }

        public BidOfferType DetailType
        {
            get { return GetValue(() => DetailType); }
            set { SetValue(() => DetailType, value); }
        }

        /// <summary>
        /// Created empty by the constructor, so Items is non-null unless a caller assigns null; the
        /// setter writes the field directly without going through SetValue.
        /// </summary>
        private ObservableCollection<BidOfferDetailItemModel> _items;

        public ObservableCollection<BidOfferDetailItemModel> Items
        {
            get { return _items; }
            set { _items = value; }
        }


        public BidOfferDetailModel():base()
        {
            this._items=new ObservableCollection<BidOfferDetailItemModel>();
        }
    }

    public class BidOfferDetailItemModel : ViewModelBase
    {
        public uint Volume
        {
            get { return GetValue(() => Volume); }
            set { SetValue(() => Volume, value); }
        }

        public bool IsBigOrder
        {
            get { return GetValue(() => IsBigOrder); }
            set { SetValue(() => IsBigOrder, value); }
        }
    }
}
