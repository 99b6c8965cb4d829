/*
 * WPF value converter that subtracts 10 from a bound double, so 120 becomes 110. Any other input,
 * including null or a boxed int, yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    public class ChangePctWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && typeof(double) == value.GetType())
            {
                return (double)value - 10;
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
