/*
 * Shows a zero-based int index as a one-based number and turns it back again; the bound value must
 * be an int, so index 0 displays as 1 and 1 converts back to 0.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows.Data;

    public class IndexToNumberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)value + 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)value - 1;
        }
    }
}
