/*
 * Pass-through WPF value converter: Convert returns the bound value unchanged, and ConvertBack
 * returns an empty string whatever the input.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// Convert value to SolidColor
    /// </summary>
    public class DataGridStyleConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
