/*
 * Holds an index, a display name and an arbitrary context object for one item, keeping each in the
 * base class's GetValue and SetValue storage instead of in backing fields.
 */
using System;
using System.Linq;
using HSUCF.WPF.Core;
using System.Windows;
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.Quote
{
    public class ItemModel : ViewModelBase
    {
        /// <summary>
        /// The constructor assigns through the property setters, so the starting values land in the
        /// same storage the getters read; it does not check name or context for null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemModel(int index, string name, object context)
        {
            this.Index = index;
            this.DisplayName = name;
            this.DataContext = context;
        }

        public int Index
        {
            // NoInlining keeps the JIT from inlining this accessor into its callers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return base.GetValue(() => this.Index); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { base.SetValue(() => this.Index, value); }
        }

        public string DisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return base.GetValue(() => this.DisplayName); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { base.SetValue(() => this.DisplayName, value); }
        }

        /// <summary>
        /// Typed as object, so any value can be stored, and callers must cast it back.
        /// </summary>
        public object DataContext
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return base.GetValue(() => this.DataContext); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { base.SetValue(() => this.DataContext, value); }
        }
    }
}
