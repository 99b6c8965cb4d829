using QUABERIX.Common.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    public class RowHeaderMultiValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Expects the DataGridRow first and the key list second; with fewer values or other types
        /// the header is null.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Length < 2)
                return null;

            DataGridRow row = values[0] as DataGridRow;
            ObservableCollection<string> keys = values[1] as ObservableCollection<string>;

            if (row == null || keys == null)
                return null;

            // Row index maps directly to key position, so the key list must stay in the same order
            // as the grid rows.
            var rowIndex = row.GetIndex();

            // A row past the end of the list gets no header instead of throwing; a negative index
            // from an unattached row gets no header either.
            if (rowIndex < 0 || rowIndex >= keys.Count)
                return null;
            return keys[rowIndex];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
