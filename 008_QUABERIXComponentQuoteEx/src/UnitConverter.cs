/*
 * Formats a bound number divided by a value from the parameter, given as "divisor:suffix" or
 * "prefix:divisor". The first part is tried as the divisor, and the second is tried only if the
 * first isn't numeric. Values not above the divisor, or a parameter with no numeric part, show the
 * number unscaled, while a null or unparsable value or a parameter without a colon gives an empty
 * string.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace QUABERIX.Component.QuoteEx
{
    public class UnitConverter : IValueConverter
    {
        /// <summary>
        /// Decimal places kept after dividing.
        /// </summary>
        private int slice = 2;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            var pams = parameter.ToString().Split(':');
            if (pams.Length > 1)
            {
                double num;

                if (value != null && double.TryParse(value.ToString(), out num))
                {
                    double sliceNum;
                    if (double.TryParse(pams[0], out sliceNum))
                    {
                        if (num > sliceNum)
                        {
                            // With "1000:k" and value 1500, 1500 / 1000 = 1.5, giving "1.5k"; a
                            // value of exactly 1000 is not greater and falls to the default.
                            var curNum = Math.Round(num / sliceNum, this.slice, MidpointRounding.AwayFromZero);
                            result = string.Format("{0}{1}", curNum, pams[1]);
                        }
                    }
                    else
                    {
                        double sliceNum1;
                        if (double.TryParse(pams[1], out sliceNum1))
                        {
                            if (num > sliceNum1)
                            {
                                var curNum = Math.Round(num / sliceNum1, this.slice, MidpointRounding.AwayFromZero);
                                // With "$:1000" and value 2500, the result is "$2.5".
                                result = string.Format("{0}{1}", pams[0], curNum);
                            }
                        }
                    }
                    //默认
                    if (string.IsNullOrEmpty(result))
                    {
                        result = num.ToString();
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
