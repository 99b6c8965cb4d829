/*
 * WPF value converter that picks a display color string for a bound value; the binding's converter
 * parameter selects the rule. "Price" compares the parsed value with the shared static PreClosePx,
 * "Amount" checks only the sign character of the text, and any other parameter returns the value
 * unchanged. ConvertBack is not supported.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace Prironor.Plugin.KLines
{
    public class KColorConvert : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Static, so every converter instance compares against the same reference price; it is 0
        /// until set, so any positive price shows red.
        /// </summary>
        public static double PreClosePx = 0;
        //k线图颜色
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return value;
            string red = "#E74F45";
            string green = "#00E200";
            string white = "White";
            // A converter parameter must be supplied, since ToString is called on it.
            switch (parameter.ToString())
            {
                case "Price":
                    {
                        // Double.Parse throws FormatException on non-numeric text. Example with
                        // PreClosePx 10.5: "10.2" gives green, "10.8" gives red, "10.5" gives
                        // white.
                        if (Double.Parse(value.ToString()) < PreClosePx)
                        {
                            return green;
                        }
                        else if (Double.Parse(value.ToString()) > PreClosePx)
                        {
                            return red;
                        }
                        else
                        {
                            return white;
                        }
                    }
                case "Amount":
                    {


                        // Needed because First() on an empty string would throw.
                        if (value.ToString() == "")
                        {
                            return white;
                        }
                        // Only the first character is tested: "-3" gives green, while "0" and "5"
                        // both give red.
                        if (value.ToString().First() == '-')
                        {
                            return green;
                        }
                        else
                        {
                            return red;
                        }
                    }
                default:
                    return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
