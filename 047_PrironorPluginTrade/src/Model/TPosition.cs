/*
 * Bindable position row for one contract that holds its long, net and short volumes. Each property
 * setter stores the value and raises a change notification through ObservableObject, so bound
 * views refresh.
 */
using HSUCF.WPF.Core;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.TradeCmd;
using System.Linq.Expressions;

namespace Prironor.Plugin.Trade.Model
{
    public class TPosition : ObservableObject
    {
        /// <summary>
        /// Contract this row describes; the constructor assigns it through the property, so the
        /// first assignment also raises a notification.
        /// </summary>
        private RspQryHQSnapshot contract;
        private int longVolume;
        /// <summary>
        /// Net volume is stored on its own; nothing here derives it from the long and short volumes
        /// or checks it against them.
        /// </summary>
        private int netVolume;
        private int shortVolume;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TPosition(RspQryHQSnapshot contract)
        {
            this.Contract = contract;
        }

        public RspQryHQSnapshot Contract
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.contract;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.contract = value;
                // The notification is raised even when the new value equals the old one; the
                // lambda expression names the property for the change event.
                this.RaisePropertyChanged<RspQryHQSnapshot>(() => this.Contract);
            }
        }

        public int LongVolume
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.longVolume;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.longVolume = value;
                this.RaisePropertyChanged<int>(() => this.LongVolume);
            }
        }

        public int NetVolume
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.netVolume;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // As with every setter here, any int is accepted without range checks, including
                // negative values.
                this.netVolume = value;
                this.RaisePropertyChanged<int>(() => this.NetVolume);
            }
        }

        public int ShortVolume
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.shortVolume;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.shortVolume = value;
                this.RaisePropertyChanged<int>(() => this.ShortVolume);
            }
        }
    }
}
