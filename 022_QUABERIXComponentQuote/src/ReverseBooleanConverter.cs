/*
 * Negates a boolean in both binding directions.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows.Data;

    public class ReverseBooleanConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a bool target is negated; any other target type gets false, whatever the value.
            if (targetType != typeof(bool))
            {
                return false;
            }

            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Negation is its own inverse, so the back direction reuses Convert.
            return Convert(value,targetType,parameter,culture);
        }
    }
}
