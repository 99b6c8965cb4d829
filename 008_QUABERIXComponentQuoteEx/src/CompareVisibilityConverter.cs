/*
 * Shows or collapses an element by comparing a bound number with a threshold given in the
 * parameter as "threshold:operator", where the operator is >, = or <. A null or unparsable value
 * or threshold, a parameter without a colon, or any other operator leaves the element Collapsed,
 * and conversion is one-way.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace QUABERIX.Component.QuoteEx
{
    public class CompareVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;
            // The parameter must be non-null; for "0:>" pams becomes ["0", ">"], so a bound 5
            // gives Visible and a bound 0 gives Collapsed.
            var pams = parameter.ToString().Split(':');
            if (pams.Length > 1)
            {
                double num;
                double num1;
                // These TryParse overloads use the current thread culture, not the culture
                // argument.
                if (value != null && double.TryParse(pams[0], out num1) && double.TryParse(value.ToString(), out num))
                {
                    string opation = pams[1];
                    switch (opation)
                    {
                        case ">":
                            if (num > num1)
                            {
                                result = Visibility.Visible;
                            }
                            break;
                        case "=":
                            if (num == num1)
                            {
                                result = Visibility.Visible;
                            }
                            break;
                        case "<":
                            if (num < num1)
                            {
                                result = Visibility.Visible;
                            }
                            break;
                    }
                }
            }
            return result;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
