/*
 * Maps a value to a Visibility for WPF bindings. A boxed true gives Collapsed, while false, null
 * or any non-Boolean value gives Hidden. Converting back always returns Hidden.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    public class BoolRowsPanConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            if( value == null || value.GetType() != typeof( Boolean ) )
                return Visibility.Hidden;
            return (Boolean)value ? Visibility.Collapsed : Visibility.Hidden;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            return Visibility.Hidden;
        }
    }
}
