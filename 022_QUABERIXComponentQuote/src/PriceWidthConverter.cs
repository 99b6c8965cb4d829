/*
 * WPF value converter that adds 10 to a bound double, so 80 becomes 90. The exact type check means
 * null, a boxed int or a float yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    public class PriceWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && typeof(double) == value.GetType())
            {
                return (double)value + 10;
            }

            return null;
        }

        /// <summary>
        /// This is one-way only, and writing back always returns null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
