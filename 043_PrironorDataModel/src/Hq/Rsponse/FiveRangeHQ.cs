/*
 * Holds one price level's price, total quantity and count, and tells bound listeners through
 * INotifyPropertyChanged whenever any of the three is set.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq.Rsponse
{
    public class FiveRangeHQ : INotifyPropertyChanged
    {
        private double _EntrustPx;
        private ulong _TotalEntrustAmount;
        private uint _EntrustCount;
        public double EntrustPx
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return _EntrustPx; }
            // Every set raises PropertyChanged, even when the new value equals the old one.
            set
            {
                _EntrustPx = value;
                // The string must match the property name exactly, or bindings listening for
                // EntrustPx stop updating after a rename.
                SetPropertyChanged("EntrustPx");
            }
        }



        public ulong TotalEntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return _TotalEntrustAmount; }
            set
            {
                _TotalEntrustAmount =value;
                SetPropertyChanged("TotalEntrustAmount");
            }
        }



        public uint EntrustCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _EntrustCount;
            }
            set
            {
                _EntrustCount = value;
                SetPropertyChanged("EntrustCount");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so this check turns the notification into a
            // no-op instead of a NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
