/*
 * WPF value converter that formats numbers for display with a fixed count of decimal places. The
 * count comes from the binding's ConverterParameter and defaults to 3. ConvertBack parses edited
 * text back to a decimal and falls back to a fixed number when parsing fails. Because ProvideValue
 * returns the instance, it can be written inline as a markup extension in XAML.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.BackTesting {
    /// <summary>
    /// 数字转换为字符串
    /// </summary>
    public class NumberStringConverter : MarkupExtension, IValueConverter {
        /// <summary>
        /// 数字转换为字符串
        /// </summary>
        /// <param name="value">数字</param>
        /// <param name="targetType">字符串</param>
        /// <param name="parameter">转换时，输出的小数位数</param>
        /// <param name="culture"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // A null parameter or one that is not an integer gives 3 places. The "2" gives 2
            // places.
            int number = 0;
            if (parameter == null)
                number = 3;
            else if (!int.TryParse(parameter.ToString(), out number))
                number = 3;

            // The digit count builds a custom format. For example, 2 gives "0.00". A zero or
            // negative count leaves "0.".
            string s = "0.";
            for (int i = 0; i < number; i++) {
                s += "0";
            }

            if (value is decimal)
                return ((decimal)value).ToString(s);

            if (value is double) {
                double d = (double)value;
                // NaN and infinity are not formatted. With zero places they show "-", and
                // otherwise they show the pattern text itself, such as "0.000".
                if (double.IsNaN(d) || double.IsInfinity(d)) {
                    if (number == 0)
                        return "-";

                    return s;
                }
                return d.ToString(s);
            }

            // Any other type, such as an int, is shown through its own ToString with no rounding,
            // and null becomes an empty string.
            return (value == null ? null : value.ToString()) ?? "";
        }

        /// <summary>
        /// 字符串转换为数字
        /// </summary>
        /// <param name="value">字符串</param>
        /// <param name="targetType">数字</param>
        /// <param name="parameter">无</param>
        /// <param name="culture"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            decimal d = 0;
            // value must be non-null, because ToString is called on it before parsing.
            if (decimal.TryParse(value.ToString(), out d)) {
                return d;
            }

            // Unparseable text returns the boxed int 1000000, not a decimal.
            return 1000000;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
