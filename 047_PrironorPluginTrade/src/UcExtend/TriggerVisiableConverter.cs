/*
 * Turns trigger-price type codes into UI values. One converter decides whether an element tied to
 * a code is shown. The other maps codes to price labels and back. Both cast the bound value to
 * string, so a non-string source throws, while null falls through to the defaults.
 */
using System;
using System.Windows.Data;
using System.Windows;
using Prironor.Log;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class TriggerVisiableConverter : IValueConverter
    {
        /// <summary>
        /// Shows an element only when the bound code equals the converter parameter and is one of
        /// "2", "5", "6" or "8". For example, value "5" with parameter "5" gives Visible, but value
        /// "0" with parameter "0" gives Collapsed. The test is string.Equals on the parameter
        /// object, so a boxed number 5 never matches.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            string var_value = (string)value;
            switch (var_value)
            {
                case "2":
                    if ("2".Equals(parameter))
                    {
                        return Visibility.Visible;
                    }

                    break;
                case "5":
                    if ("5".Equals(parameter))
                    {
                        return Visibility.Visible;
                    }

                    break;
                case "6":
                    if ("6".Equals(parameter))
                    {
                        return Visibility.Visible;
                    }

                    break;
                case "8":
                    if ("8".Equals(parameter))
                    {
                        return Visibility.Visible;
                    }

                    break;

            }

            return Visibility.Collapsed;
        }
        /// <summary>
        /// One-way only; a two-way binding throws here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class TriggerTypeConvertre : IValueConverter
    {
        /// <summary>
        /// Unknown codes and null map to "Last", the same label as "0".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string var_value = (string)value;

            switch (var_value)
            {
                case "0":
                    return "Last";

                case "2":
                    return "Bid";

                case "5":
                    return "Ask";

                case "6":
                    return "AskBid";

                case "8":
                    return "Mid";

                default:
                    return "Last";
            }
        }

        /// <summary>
        /// Reverses Convert; any unlisted label gives "0", so code "7" comes back as "0".
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string var_value = (string)value;
            switch (var_value)
            {
                case "Last":
                    return "0";

                case "Bid":
                    return "2";

                case "Ask":
                    return "5";

                case "AskBid":
                    return "6";

                case "Mid":
                    return "8";

                default:
                    return "0";
            }
        }
    }
}
