/*
 * Wraps a key of any type and a display name as a bindable pair. Each setter stores the value and
 * then raises a change notification through the base class's expression-based
 * RaisePropertyChanged.
 */
using HSUCF.WPF.Core;
using System;
using System.Runtime.CompilerServices;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 公共Key/Name类型
    /// </summary>
    public class CommonInfo<T> : ObservableObject
    {
        private T _key;

        public T Key
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._key;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._key = value;
                // The setter has no equality check, so assigning the same value still notifies
                // every binding.
                RaisePropertyChanged(() => Key);
            }
        }

        private String name;

        public String Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.name;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.name = value;
                RaisePropertyChanged(() => Name);
            }
        }
    }
}
