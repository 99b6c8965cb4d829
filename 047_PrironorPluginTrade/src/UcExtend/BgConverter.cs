/*
 * Picks a brush for a quote cell by comparing a bound new price with a bound quote. The parameter
 * "first" selects the green pair and any other value the red pair, and inputs it cannot compare
 * give a transparent brush. Conversion runs one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class BgConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // All four brushes are created anew on each call.
            var colorGreenBack = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.
               FromRgb(0x1E, 0x7f, 0x4D));
            var colorGreenFore = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.
                FromRgb(0x44, 0xcd, 0x87));
            var colorRedBack = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.
             FromRgb(0xA3, 0x1b, 0x2e));
            var colorRedFore = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.
                FromRgb(0xFF, 0x55, 0x6C));

            // A null parameter would throw at ToString below, so it is rejected here together with
            // null values.
            if (values == null || parameter == null)
            {
                return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
            }

            if (values != null && values.Length == 2)
            {
                // A bound value that is not a double, for example while a binding is still
                // UnsetValue, gives a transparent brush.
                if (!(values[0] is double))
                    return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
                // The cast to decimal below throws OverflowException if newPrice is NaN, infinite
                // or outside decimal's range.
                double newPrice = (double)values[0];
                IQuote quoteValueBind = values[1] as IQuote;
                // Only the exact string "first" picks green: newPrice 1.25 against a quote Price
                // of 1.20 gives 1.20 < 1.25 and the green background brush, while a Price of 1.25
                // or higher gives the green foreground brush.
                if (parameter.ToString() == "first")
                {
                    if (quoteValueBind == null)
                        return colorGreenBack;
                    else if (quoteValueBind.Price < (decimal)newPrice)
                        return colorGreenBack;
                    else
                        return colorGreenFore;
                }
                else
                {
                    // Red mirrors the green case: a missing quote or a Price above newPrice gives
                    // the red background brush, and an equal or lower Price gives the red
                    // foreground brush.
                    if (quoteValueBind == null)
                        return colorRedBack;
                    else if (quoteValueBind.Price > (decimal)newPrice)
                        return colorRedBack;
                    else
                        return colorRedFore;
                }
            }
            else
            {
                return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.
                    Transparent);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // A brush cannot be mapped back to a price.
            throw new NotSupportedException();
        }
    }
}
