// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): the host's data grid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace HSUCF.WPF.Controls
{
    public delegate void CustonFilterEventHandle(object sender, HsDataGridCustomFilterEventArgs e);

    public partial class HsDataGridCustomFilterEventArgs : EventArgs
    {
        public HsDataGridCustomFilterEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        /// <summary>Row property whose header filter changed.</summary>
        public string PropertyName { get; }

        /// <summary>Set by a handler that filters the rows itself.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>One value chosen in a column header filter.</summary>
    public partial class HsDataGridFilterValue
    {
        public HsDataGridFilterValue(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public partial class HsDataGrid : DataGrid
    {
        public static readonly RoutedEvent HsDataGridScrollChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(HsDataGridScrollChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HsDataGrid));

        public static readonly RoutedEvent ColumnsDisplayChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(ColumnsDisplayChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HsDataGrid));

        public HsDataGrid()
        {
            Columns.CollectionChanged += (s, e) => RaiseEvent(new RoutedEventArgs(ColumnsDisplayChangedEvent, this));
            ColumnReordered += (s, e) => RaiseEvent(new RoutedEventArgs(ColumnsDisplayChangedEvent, this));
            AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler((s, e) =>
            {
                if (e.OriginalSource is ScrollViewer) RaiseEvent(new RoutedEventArgs(HsDataGridScrollChangedEvent, this));
            }));
        }

        /// <summary>Header filters in force: row property name to the values a row may have.</summary>
        public Dictionary<string, List<HsDataGridFilterValue>> FilterConditions { get; } = new Dictionary<string, List<HsDataGridFilterValue>>();

        /// <summary>Raised when a header filter changes; a handler that sets Handled filters the rows itself.</summary>
        public event CustonFilterEventHandle CustomHeaderFilter;

        /// <summary>
        /// Sets the values allowed for a row property (none: the filter is removed). Unless a
        /// CustomHeaderFilter handler takes over, the rows view is filtered here.
        /// </summary>
        public void SetFilterCondition(string propertyName, IEnumerable<object> values)
        {
            List<HsDataGridFilterValue> list = values?.Select(v => new HsDataGridFilterValue(v)).ToList();
            if (list == null || list.Count == 0) FilterConditions.Remove(propertyName);
            else FilterConditions[propertyName] = list;
            var args = new HsDataGridCustomFilterEventArgs(propertyName);
            CustomHeaderFilter?.Invoke(this, args);
            if (args.Handled || Items == null) return;
            Items.Filter = FilterConditions.Count == 0 ? null : (Predicate<object>)(row => FilterConditions.All(f =>
            {
                var property = row.GetType().GetProperty(f.Key);
                return property == null || f.Value.Any(v => Equals(v.Value, property.GetValue(row, null)));
            }));
        }

        /// <summary>Raised when columns are added, removed or reordered.</summary>
        public event RoutedEventHandler ColumnsDisplayChanged
        {
            add { AddHandler(ColumnsDisplayChangedEvent, value); }
            remove { RemoveHandler(ColumnsDisplayChangedEvent, value); }
        }

        /// <summary>The ScrollViewer of the grid's template; null before the template is applied.</summary>
        public ScrollViewer GetScrollViewer()
        {
            return TreeHelper.FindChild<ScrollViewer>(this, null);
        }

        /// <summary>Raised when the grid's own rows scroll.</summary>
        public event RoutedEventHandler HsDataGridScrollChanged
        {
            add { AddHandler(HsDataGridScrollChangedEvent, value); }
            remove { RemoveHandler(HsDataGridScrollChangedEvent, value); }
        }
    }
}
