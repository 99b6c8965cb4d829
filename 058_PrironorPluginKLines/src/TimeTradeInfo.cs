/*
 * Holds one tick of trade data: timestamp, last price, last amount, a hold difference, and sell
 * and buy prices. DataTimestamp, LastPx, LastAmount and HoldDiff raise PropertyChanged with their
 * own name after storing the value. SalePx and BuyPx only store the value, so a bound view does
 * not learn of their changes from this object.
 */
using Prironor.DataModel.Hq;
using System.Runtime.CompilerServices;

namespace Prironor.Plugin.KLines
{
    public class TimeTradeInfo : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// DataTimestamp is kept as an unsigned 32-bit number, and this class applies no conversion
        /// to it.
        /// </summary>
        private uint _DataTimestamp;
        public uint DataTimestamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]  
            get { return _DataTimestamp; }
            [MethodImpl(MethodImplOptions.NoInlining)]  
            set
            {
                // The field is stored before the event fires, so a handler that reads the property
                // sees the new value.
                this._DataTimestamp = value;
                OnPropertyChanged("DataTimestamp");
            }
        }

        private double _LastPx;
        public double LastPx
        {
            [MethodImpl(MethodImplOptions.NoInlining)]  
            get { return _LastPx; }
            [MethodImpl(MethodImplOptions.NoInlining)]  
            set
            {
                this._LastPx = value;
                OnPropertyChanged("LastPx");
            }
        }

        private double _LastAmount;
        public double LastAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]  
            get { return _LastAmount; }
            [MethodImpl(MethodImplOptions.NoInlining)]  
            set
            {
                this._LastAmount = value;
                OnPropertyChanged("LastAmount");
            }
        }

        private double _HoldDiff;
        public double HoldDiff
        {
            [MethodImpl(MethodImplOptions.NoInlining)]  
            get { return _HoldDiff; }
            [MethodImpl(MethodImplOptions.NoInlining)]  
            set
            {
                this._HoldDiff = value;
                OnPropertyChanged("HoldDiff");
            }
        }

        /// <summary>
        /// Setting SalePx or BuyPx raises no notification. Code that needs their new values must
        /// read them directly or react to a change in another property.
        /// </summary>
        private double _SalePx;
        public double SalePx
        {
            [MethodImpl(MethodImplOptions.NoInlining)]  
            get { return _SalePx; }
            [MethodImpl(MethodImplOptions.NoInlining)]  
            set
            {
                this._SalePx = value;
            }
        }

        private double _BuyPx;
        public double BuyPx
        {
            [MethodImpl(MethodImplOptions.NoInlining)]  
            get { return _BuyPx; }
            [MethodImpl(MethodImplOptions.NoInlining)]  
            set
            {
                this._BuyPx = value;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]  
        private void OnPropertyChanged(string p)
        {
            // The event is raised only when a handler is attached. With none attached, invoking
            // the null event would throw.
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(p));
            }
        }
    }
}
