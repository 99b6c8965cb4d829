// Stands in for WPF's PresentationFramework under Mono test runs: the default view of a collection,
// which view models filter (one view per collection, as in WPF; it shows the items the filter keeps).
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace System.Windows.Data
{
    public class CollectionViewSource
    {
        private static readonly ConditionalWeakTable<object, CollectionView> views = new ConditionalWeakTable<object, CollectionView>();

        public static ICollectionView GetDefaultView(object source)
        {
            var items = source as IEnumerable;
            return items == null ? null : views.GetValue(source, s => new CollectionView(items));
        }
    }

    public class CollectionView : ICollectionView
    {
        private readonly IEnumerable source;
        private Predicate<object> filter;
        private int position = -1;

        public CollectionView(IEnumerable collection)
        {
            source = collection;
            var notify = collection as INotifyCollectionChanged;
            if (notify != null)
            {
                notify.CollectionChanged += (s, e) => Refresh();
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event EventHandler CurrentChanged;
        public event CurrentChangingEventHandler CurrentChanging;

        private List<object> Items => source.Cast<object>().Where(x => filter == null || filter(x)).ToList();

        public IEnumerable SourceCollection => source;
        public bool CanFilter => true;
        public bool CanGroup => false;
        public bool CanSort => false;
        public CultureInfo Culture { get; set; }
        public ObservableCollection<GroupDescription> GroupDescriptions => null;
        public ReadOnlyObservableCollection<object> Groups => null;
        public SortDescriptionCollection SortDescriptions => SortDescriptionCollection.Empty;
        public bool IsEmpty => Items.Count == 0;
        public object CurrentItem => position >= 0 && position < Items.Count ? Items[position] : null;
        public int CurrentPosition => position;
        public bool IsCurrentAfterLast => position >= Items.Count;
        public bool IsCurrentBeforeFirst => position < 0;

        public Predicate<object> Filter
        {
            get { return filter; }
            set { filter = value; Refresh(); }
        }

        public bool Contains(object item) => Items.Contains(item);
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
        public IDisposable DeferRefresh() => new Deferred(this);

        public void Refresh()
        {
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool MoveCurrentTo(object item) => MoveCurrentToPosition(Items.IndexOf(item));
        public bool MoveCurrentToFirst() => MoveCurrentToPosition(0);
        public bool MoveCurrentToLast() => MoveCurrentToPosition(Items.Count - 1);
        public bool MoveCurrentToNext() => MoveCurrentToPosition(position + 1);
        public bool MoveCurrentToPrevious() => MoveCurrentToPosition(position - 1);

        public bool MoveCurrentToPosition(int index)
        {
            int count = Items.Count;
            index = Math.Max(-1, Math.Min(index, count));
            var changing = new CurrentChangingEventArgs();
            CurrentChanging?.Invoke(this, changing);
            if (changing.Cancel)
            {
                return false;
            }
            position = index;
            CurrentChanged?.Invoke(this, EventArgs.Empty);
            return position >= 0 && position < count;
        }

        private class Deferred : IDisposable
        {
            private readonly CollectionView view;

            public Deferred(CollectionView view)
            {
                this.view = view;
            }

            public void Dispose()
            {
                view.Refresh();
            }
        }
    }
}
