/*
 * Adds the converter parameter to one bound value, both taken as integers; it acts as its own
 * markup extension for inline use in XAML.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace QUABERIX.Component.Quote.Controls
{
    public class PixelAutoIConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                int first = System.Convert.ToInt32(value);
                // A string parameter such as "4" is parsed, so a value of 20 gives 24.
                int second = System.Convert.ToInt32(parameter);
                return first + second;
            }
            catch (Exception)
            {
               // Any value or parameter that cannot become an int yields 0.
               return 0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        { 
            return DependencyProperty.UnsetValue;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
