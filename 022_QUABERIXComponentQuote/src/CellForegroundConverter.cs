/*
 * Chooses the text brush for a cell value: numeric values are drawn in white, and null or
 * non-numeric values use the normal text brush.
 */
using QUABERIX.Core;
using QUABERIX.Common.Controls;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 关联界面数据前景色计算
    /// </summary>
    public class CellForegroundConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return SystemCommomStyle.TextNormalBrush;

            double d;
            // The value is parsed from its string form using the current thread culture, so a
            // value such as "0.5" counts as numeric.
            if (double.TryParse(value.ToString(), out d))
                return Brushes.White;
            return SystemCommomStyle.TextNormalBrush;
        }
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
