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
            var cell = values[0] as DataGridCell;

            if (cell == null)
                return null;

            DataRowView rowView = cell.DataContext as DataRowView;

            if (rowView == null)
                return null;

            // Same DisplayIndex-to-ItemArray mapping as the background converter; a null item
            // throws.
            return rowView.Row.ItemArray[cell.Column.DisplayIndex].ToString();
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
