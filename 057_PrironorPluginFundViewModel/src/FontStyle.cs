/*
 * WPF converter that returns the font weight name "Bold" when the value's text parses as a double,
 * and an empty string otherwise, including for null; ConvertBack always returns "Bold".
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// 字体设置
    /// </summary>
    public class FontStyle : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            double val = 0;
            // Parsing uses the current thread culture, not the culture argument.
            if (double.TryParse(value.ToString(), out val))
                return "Bold";
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "Bold";
        }
    }
}
