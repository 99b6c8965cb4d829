/*
 * Colours a DataGrid cell's background from the number stored in its row: the sign picks the up,
 * down or empty brush, and the magnitude picks the opacity. GetColumnIndex finds the cell's
 * position in the row's ItemArray, and the tooltip and value converters in this namespace use it
 * too.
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
    /// 背景图计算
    /// </summary>
    public class CellBackgroundMultiValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var cell = values[0] as DataGridCell;
            // A cell whose DataContext is not a DataRowView gets a transparent brush.
            DataRowView rowView = cell.DataContext as DataRowView;

            if (rowView == null)
                return new SolidColorBrush(Colors.Transparent);

            double d;
            // The column's position in the grid's Columns collection indexes the row's ItemArray, so
            // this holds only while that order matches the DataTable column order. A null item throws
            // on ToString.
            if (double.TryParse(rowView.Row.ItemArray[GetColumnIndex(cell)].ToString(), out d))
            {
                SolidColorBrush scb;
                var absd = Math.Abs(d);
                var opacity = 1d;
                // Opacity by magnitude: up to 0.3 gives 0.4, up to 0.6 gives 0.6, and up to 0.8
                // gives 0.8. Anything else, including exactly 0 and values above 1, stays at 1.
                // For example, -0.45 gives 0.6 on the down brush.
                if (absd > 0 && absd <= 0.3)
                    opacity = 0.4;
                else if (absd > 0.3 && absd <= 0.6)
                    opacity = 0.6;
                else if (absd > 0.6 && absd <= 0.8)
                    opacity = 0.8;
                else if (absd > 0.8 && absd <= 1)
                    opacity = 1;
                else
                    opacity = 1;

                if (d > 0)
                {
                    // The brush is cloned so that setting Opacity below changes only this copy and
                    // not the shared style brush.
                    scb = SystemCommomStyle.TextUpBrush.Clone();
                }
                else if (d < 0)
                {
                    scb = SystemCommomStyle.TextDownBrush.Clone();
                }
                else
                {
                    // Exactly zero uses the CELLEMPTY resource, or transparent when the lookup
                    // yields no SolidColorBrush.
                    scb = StockChartHelper.GetResource(StockChartHelper.CELLEMPTY) as SolidColorBrush ?? new SolidColorBrush(Colors.Transparent);
                }
                scb.Opacity = opacity;
                return scb;
            }
            // Text that does not parse as a number falls back to transparent.
            return new SolidColorBrush(Colors.Transparent);
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        internal static int GetColumnIndex(DataGridCell cell)
        {
            var grid = cell.FindVisualParent<DataGrid>();
            // Uses the cell's index in the ancestor grid's Columns collection. When no DataGrid
            // ancestor is found, it falls back to the column's DisplayIndex, which changes when
            // the user reorders columns.
            return grid != null ? grid.Columns.IndexOf(cell.Column) : cell.Column.DisplayIndex;
        }
    }
}
