/*
 * Builds a tooltip for a DataGrid cell only when its row value cannot be read as a number, and
 * numeric cells get no tooltip. It locates the value through
 * CellBackgroundMultiValueConverter.GetColumnIndex, so that helper's column-order assumption
 * applies here as well.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media;
using QUABERIX.Core;
using QUABERIX.Common.Controls;
using System.Data;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 仅指无数值的才显示
    /// </summary>
    public class CellToolTipConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var cell = values[0] as DataGridCell;

            if (cell == null)
                return null;

            DataRowView rowView = cell.DataContext as DataRowView;

            if (rowView == null)
                return new SolidColorBrush(Colors.Transparent);

            double d;
            // A null item gives a null string, which TryParse rejects. Null items therefore also
            // get the tooltip instead of throwing.
            if (!double.TryParse(rowView.Row.ItemArray[CellBackgroundMultiValueConverter.GetColumnIndex(cell)]?.ToString(), out d))
            {
                return new ToolTip() { Content = "置信度太低" };
            }
            return null;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
