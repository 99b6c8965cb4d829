/*
 * Holds one row of order-book data: an entrusted price, a count kept as text, and a total amount
 * as a 64-bit integer. Each property setter stores the value first and then raises PropertyChanged
 * with its own name, so a bound view refreshes field by field and a handler reads the new value.
 */
using System.Runtime.CompilerServices;

namespace Prironor.Plugin.KLines
{
    public class FiveQuota : System.ComponentModel.INotifyPropertyChanged
    {
        private double _EntrustPx;
        public double EntrustPx
        {
            [MethodImpl(MethodImplOptions.NoInlining)]  
            get { return _EntrustPx; }
            [MethodImpl(MethodImplOptions.NoInlining)]  
            set
            {
                this._EntrustPx = value;
                OnPropertyChanged("EntrustPx");
            }
        }

        /// <summary>
        /// EntrustCount is a string, so whoever sets it does any number formatting. A null value is
        /// stored and announced like any other value.
        /// </summary>
        private string _EntrustCount;
        public string EntrustCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]  
            get { return _EntrustCount; }
            [MethodImpl(MethodImplOptions.NoInlining)]  
            set
            {
                this._EntrustCount = value;
                OnPropertyChanged("EntrustCount");
            }
        }

        private long _TotalEntrustAmount;
        public long TotalEntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]  
            get { return _TotalEntrustAmount; }
            [MethodImpl(MethodImplOptions.NoInlining)]  
            set
            {
                this._TotalEntrustAmount = value;
                OnPropertyChanged("TotalEntrustAmount");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]  
        private void OnPropertyChanged(string p)
        {
            // The event is raised only when at least one handler is attached.
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(p));
            }
        }
    }
}
