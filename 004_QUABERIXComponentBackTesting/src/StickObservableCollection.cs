/*
 * An ObservableCollection that forwards one item-level change as its own event. When items are
 * added it subscribes to their PropertyChanged, and when items are removed it unsubscribes. A
 * change whose property name is "Sticked" is re-raised as StickedPropertyChanged, with the item as
 * sender.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace QUABERIX.Component.BackTesting
{
    public class StickObservableCollection<T> : ObservableCollection<T> where T : IStickable, INotifyPropertyChanged, IComparable<T>
    {
        public event EventHandler StickedPropertyChanged;

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The base notification runs first, so collection listeners see the add or remove
            // before item handlers change.
            base.OnCollectionChanged(e);
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (T item in e.NewItems)
                {
                    item.PropertyChanged += new PropertyChangedEventHandler(backtestRecord_PropertyChanged);
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (T item in e.OldItems)
                {
                    // A new delegate still detaches the earlier one, because delegate equality
                    // compares the target instance and the method.
                    item.PropertyChanged -= new PropertyChangedEventHandler(backtestRecord_PropertyChanged);
                }
            }
        }

        private void backtestRecord_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is matched exactly and is case-sensitive. Changes to any other property are
            // ignored.
            if (e.PropertyName == "Sticked")
            {
                if (StickedPropertyChanged != null) StickedPropertyChanged(sender, EventArgs.Empty);
            }
        }

    }
}
