/*
 * Adds two bound values as integers for a multi-binding and returns the sum as a double; it acts
 * as its own markup extension for inline use in XAML.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace QUABERIX.Component.Quote.Controls
{
    public class PixelAutoConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                int first = System.Convert.ToInt32(values[0]);
                int second = System.Convert.ToInt32(values[1]);
                // Adding 0.0 widens the int sum to a double, e.g. 10 and 5 give 15.0.
                return first + second + 0.0;
            }
            catch (Exception)
            {
                // A missing second value or one that cannot become an int ends here, returning an
                // int 0.
                return 0;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
           return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
