/*
 * Returns the cell's entry in its row as text, located through the shared GetColumnIndex helper. A
 * cell or row context of the wrong type yields null.
 */
using System;
using System.Windows.Data;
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
            // Only values[0] is read, and it must be the DataGridCell itself; any other binding
            // inputs are ignored.
            var cell = values[0] as DataGridCell;

            if (cell == null)
                return null;

            DataRowView rowView = cell.DataContext as DataRowView;

            if (rowView == null)
                return null;

            // Maps the column's position in the grid's Columns collection to ItemArray; a null item
            // throws.
            return rowView.Row.ItemArray[CellBackgroundMultiValueConverter.GetColumnIndex(cell)].ToString();
        }

        /// <summary>
        /// Nothing is converted back to the row.
        /// </summary>
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
