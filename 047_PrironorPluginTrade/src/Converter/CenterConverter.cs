/*
 * Multi-value converter that computes the offset that centres a child control inside its container
 * from the two bound widths.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows;

namespace Prironor.Plugin.Trade.Converter
{
    /// <summary>
    /// 通过宽度计算位置
    /// </summary>
    public class CenterConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any unresolved binding source returns NaN before the casts, because a cast on an
            // UnsetValue would throw.
            var ret = values.FirstOrDefault(v => v == DependencyProperty.UnsetValue);
            if (null != ret)
            {
                return double.NaN;
            }
            var outceWidth = (double)values[0];
            var subCtlWidth = (double)values[1];
            // Example: a container of 300 and a child of 100 give 150 - 50 = 100.
            return (outceWidth / 2) - (subCtlWidth / 2);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
