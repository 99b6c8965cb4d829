/*
 * Describes a single bid or offer row: its index, price and amount as display strings, which side
 * it belongs to, its rise direction and a bid-order flag, each read and written through the base
 * class's GetValue and SetValue.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class BidOfferItemViewModel : ViewModelBase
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

        public string Amount
        {
            get { return GetValue(() => Amount); }
            set { SetValue(() => Amount, value); }
        }
        /// <summary>
        /// Unlike the other properties, this selector is written as this.ItemType; it names the
        /// same property.
        /// </summary>
        public BidOfferType ItemType
        {
            get { return GetValue(() => this.ItemType); }
            set { SetValue(() => this.ItemType, value); }
        }

        public RiseDirection State
        {
            get { return GetValue(() => State); }
            set { SetValue(() => State, value); }
        }

        public bool IsBidOrder
        {
            get { return GetValue(() => IsBidOrder); }
            set { SetValue(() => IsBidOrder, value); }
        }
    }
}
