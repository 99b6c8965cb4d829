/*
 * Shows an element when the bound boolean is false and collapses it when the boolean is true.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    public class ReverseBooleanToVisibilityConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value collapses the element, the same as true does.
            if (value == null || value.GetType() != typeof(bool)) {
                return Visibility.Collapsed;
            }
            bool reverseBoolean = (bool)value;
            return reverseBoolean ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The back direction returns Collapsed for every value, so it gives no boolean for the
            // source.
            return Visibility.Collapsed;
        }
    }
}
