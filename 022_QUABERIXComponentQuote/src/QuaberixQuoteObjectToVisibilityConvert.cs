/*
 * Shows an element only while the bound value equals the converter parameter. When binding back,
 * it writes the parameter to the source once the element turns visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    [ValueConversion(typeof(object), typeof(Visibility))]
    public class QuaberixQuoteObjectToVisibilityConvert : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Equality is value.Equals(parameter), so boxed values must match in type as well as
            // in value.
            return value == null ? Visibility.Collapsed : value.Equals(parameter) ? Visibility.Visible : Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing leaves the source untouched for any other visibility.
            return value != null && value.Equals(Visibility.Visible) ? parameter : Binding.DoNothing;
        }
        #endregion
    }
}
