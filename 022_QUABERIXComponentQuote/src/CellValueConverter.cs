using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;
using QUABERIX.Core;
using QUABERIX.Common.Controls;
using System.Data;

namespace QUABERIX.Component.Quote
{
    public class CellValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var cell = values[0] as DataGridCell;

            if (cell == null)
                return null;

            DataRowView rowView = cell.DataContext as DataRowView;

            if (rowView == null)
                return null;

            // Maps the column's position in the grid's Columns collection to ItemArray; a null item
            // throws.
            DataGrid grid = FindOwnerGrid(cell);
            int index = grid != null ? grid.Columns.IndexOf(cell.Column) : cell.Column.DisplayIndex;
            return rowView.Row.ItemArray[index].ToString();
        }

        private static DataGrid FindOwnerGrid(DependencyObject element)
        {
            while (element != null && !(element is DataGrid))
                element = VisualTreeHelper.GetParent(element);
            return element as DataGrid;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
