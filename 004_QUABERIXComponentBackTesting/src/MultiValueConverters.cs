/*
 * Holds stateless WPF binding converters for the back-testing views. Most derive from
 * MarkupExtension and return themselves from ProvideValue, so XAML can use them inline without
 * declaring a resource. The multi-value converters format a number with a bound place count,
 * combine inputs into one Visibility, or choose a list index from a value's runtime type. The
 * single-value converters match a value's type against a one-letter code (B, S, D or I), map a
 * boolean-like value to a row count, or measure rendered text against a control's width. Except
 * for StrategyConfigExceptionConverter, ConvertBack does not support writing back.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using QUABERIX.Common.Models;
using QUABERIX.Common.Controls;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// Expects values[0] to be the number and values[1] the decimal place count, and always returns
    /// a string.
    /// </summary>
    public class MultiNumberStringConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int decimalPlaces = 0;

            // Falls back to 3 places when the array is null, fewer than two values arrive, or the
            // second value is null or not an integer.
            if ((values == null) || (values.Length < 2) || (values[1] == null) || !int.TryParse(values[1].ToString(), out decimalPlaces))
            {
                decimalPlaces = 3;
            }

            // When the array is null, the value becomes null and the method returns an empty
            // string.
            object value = (values != null) ? values[0] : null;

            if (value is decimal)
            {
                // Standard N format with decimalPlaces as the precision, e.g. 2 places gives "N2",
                // so 1234.5 formats as "1,234.50".
                return ((decimal)value).ToString("N" + decimalPlaces);
            }
            else if (value is double)
            {
                // Formatting uses the current thread culture rather than the culture argument, so
                // group and decimal separators follow the thread.
                double doubleValue = (double)value;
                if (Double.IsNaN(doubleValue) || Double.IsInfinity(doubleValue))
                {
                    // For NaN or infinity this shows "--" whatever the place count.
                    return "--";
                }
                else
                {
                    // For example, 0.5 with 3 places gives "0.500".
                    return doubleValue.ToString("N" + decimalPlaces);
                }
            }
            else
            {
                // Other types, including int, ignore the place count and use their own ToString,
                // and null becomes an empty string.
                return (value != null) ? (value.ToString() ?? "") : "";
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returning null means the binding cannot push values back to its sources.
            return null;
        }

        /// <summary>
        /// Satisfy for MarkupExtension
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning this makes each XAML use of the extension its own converter instance.
            return this;
        }
    }

    /// <summary>
    /// Acts as a logical OR over all bound values. For example, {false, Visibility.Visible} gives
    /// Visible, while {Visibility.Hidden, false} gives Collapsed.
    /// </summary>
    public class MultiVisibiltyConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visibilityResult = Visibility.Collapsed;
            try
            {
                // A null or empty array yields Collapsed.
                if ((values == null) || (values.Count() <= 0)) return visibilityResult;

                // Convert.ToBoolean treats null as false and nonzero numbers as true. Strings must
                // read "True" or "False", or it throws.
                bool IsVisibiltyResult = false;
                foreach (object obj in values)
                {
                    // Once the result is true, short-circuiting skips the rest of the conversions.
                    // Otherwise a value that is neither boolean-convertible nor a Visibility
                    // throws, and the catch returns Collapsed. A Visibility counts as true only
                    // when it is Visible.
                    IsVisibiltyResult = IsVisibiltyResult || ((obj is Visibility) ? ((Visibility)obj == Visibility.Visible) : System.Convert.ToBoolean(obj));
                }

                if (IsVisibiltyResult) visibilityResult = Visibility.Visible;

                return visibilityResult;
            }
            catch (Exception)
            {
                // A throw can only happen while the result is still false, so Collapsed is the
                // correct outcome for the values read so far.
                return visibilityResult;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Satisfy for MarkupExtension
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

    }
    /// <summary>
    /// Shows the element only when exactly two values arrive, the first converts to true and the
    /// second to false. For example, {true, false} gives Visible, while {true, true} or three
    /// values give Collapsed.
    /// </summary>
    public class BackTestingButtonMultiVisibiltyConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visibilityResult = Visibility.Collapsed;
            try
            {
                if ((values == null) || (values.Count() != 2)) return visibilityResult;

                // A value that cannot convert to bool throws, and the catch returns Collapsed.
                bool VisibiltyResult = System.Convert.ToBoolean(values[0]) && !System.Convert.ToBoolean(values[1]);

                if (VisibiltyResult) visibilityResult = Visibility.Visible;

                return visibilityResult;
            }
            catch (Exception)
            {
                return visibilityResult;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Satisfy for MarkupExtension
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

    }
    public class StrategyConfigConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visibilityResult = Visibility.Collapsed;
            try
            {
                // The parameter is read only after a type check passes, so a null value never
                // touches it. A null parameter with a matching value throws, and the catch returns
                // Collapsed.
                if ((value is bool) && (parameter.ToString() == "B"))
                {
                    visibilityResult = Visibility.Visible;
                }
                else if ((value is string) && (parameter.ToString() == "S"))
                {
                    visibilityResult = Visibility.Visible;
                }
                else if ((value is decimal) && (parameter.ToString() == "D"))
                {
                    visibilityResult = Visibility.Visible;
                }
                else if ((value is int) && (parameter.ToString() == "I"))
                {
                    visibilityResult = Visibility.Visible;
                }
                return visibilityResult;
            }
            catch (Exception)
            {
                return visibilityResult;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // UnsetValue tells the binding engine that no value is produced, so the source is left
            // unchanged.
            return System.Windows.DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Satisfy for MarkupExtension
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

    }
    /// <summary>
    /// Returns the position, in the ArrayList bound as values[1], of a key string chosen by
    /// values[0]'s type. For example, with the list ["StrategyParamItem.BSS",
    /// "StrategyParamItem.ISS"] and values[0] = 5, the result is 1.
    /// </summary>
    public class StrategyConfigTypeConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Holds an index, not a Visibility, and defaults to 0. It stays 0 when values[0]
            // matches none of the four types or when anything throws.
            int visibilityResult = 0;
            try
            {
                // Anything other than an ArrayList gives null here, so a type match then throws on
                // IndexOf and the method returns 0.
                ArrayList list = values[1] as ArrayList;
                if (values[0] is string)
                {
                    // ArrayList.IndexOf compares with Equals, so string content decides the match,
                    // and a missing key gives -1.
                    visibilityResult = list.IndexOf((object)"StrategyParamItem.TSS");
                }
                else if (values[0] is decimal)
                {
                    visibilityResult = list.IndexOf((object)"StrategyParamItem.DSS");
                }
                else if (values[0] is int)
                {
                    visibilityResult = list.IndexOf((object)"StrategyParamItem.ISS");
                }
                else if (values[0] is bool)
                {
                    visibilityResult = list.IndexOf((object)"StrategyParamItem.BSS");
                }
                return visibilityResult;
            }
            catch (Exception)
            {
                return visibilityResult;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Satisfy for MarkupExtension
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

    }
    /// <summary>
    /// Passes the value through when its type matches the parameter code. Otherwise it substitutes
    /// that code's default: false, "", 0.0M or 0. For example, null with "D" gives 0.0M, and "abc"
    /// with "I" gives 0.
    /// </summary>
    public class StrategyConfigExceptionConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object nullValue = null;
            try
            {
                if ((value is bool) && (parameter.ToString() == "B"))
                {
                    nullValue = value;
                }
                else if ((value is string) && (parameter.ToString() == "S"))
                {
                    nullValue = value;
                }
                else if ((value is decimal) && (parameter.ToString() == "D"))
                {
                    nullValue = value;
                }
                else if ((value is int) && (parameter.ToString() == "I"))
                {
                    nullValue = value;
                }
                else if ((parameter.ToString() == "B"))
                {
                    nullValue = false;
                }
                else if ((parameter.ToString() == "S"))
                {
                    nullValue = "";
                }
                else if ((parameter.ToString() == "D"))
                {
                    nullValue = 0.0M;
                }
                else if ((parameter.ToString() == "I"))
                {
                    nullValue = 0;
                }
                return nullValue;
            }
            catch (Exception)
            {
                // A null parameter throws at the first ToString it reaches, and the result is then
                // null.
                return nullValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Edits flow back to the source unchanged, with no type coercion.
            return value;
        }

        /// <summary>
        /// Satisfy for MarkupExtension
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

    }
    /// <summary>
    /// Not a MarkupExtension, so it must be declared as a resource. Returns a count of 3 when the
    /// value's text parses as true, and 1 otherwise.
    /// </summary>
    public class StrategyProfitRowCountConveter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return 1;
            bool tagValue;
            // bool.TryParse ignores case and surrounding whitespace, so " TRUE " gives 3, while
            // "1" or "yes" fail to parse and give 1.
            if (bool.TryParse(value.ToString(), out tagValue))
            {
                return tagValue ? 3 : 1;
            }

            return 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns false whatever the incoming count.
            return false;
        }

    }
    /// <summary>
    /// Takes a TextBox and returns Visible when its text, measured on one line with the box's own
    /// font settings, is wider than the box's rendered width.
    /// </summary>
    public class TextBlockToolTipConverters : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Controls.TextBox tb = value as System.Windows.Controls.TextBox;
            Visibility visibilityOut = Visibility.Collapsed;
            if (tb == null)
            {
                return visibilityOut;
            }

            Typeface typeface = new Typeface(tb.FontFamily, tb.FontStyle, tb.FontWeight, tb.FontStretch);
            // Text shaping uses the invariant culture regardless of the culture argument.
            var ft = new FormattedText(tb.Text, System.Globalization.CultureInfo.InvariantCulture, tb.FlowDirection, typeface, tb.FontSize,
                                           tb.Foreground);
            // Both widths are rounded to whole units before comparing. For example, a text width
            // of 100.4 against a box of 100.0 rounds to 100 vs 100 and gives Collapsed, while
            // 100.6 rounds to 101 and gives Visible. A NaN width makes the comparison false.
            if (MathDouble(ft.WidthIncludingTrailingWhitespace) > MathDouble(tb.ActualWidth))
            {
                return Visibility.Visible;
            }

            return visibilityOut;
            
        }

        /// <summary>
        /// Math.Round with no mode rounds midpoints to even, so 100.5 becomes 100 and 101.5 becomes
        /// 102.
        /// </summary>
        private double MathDouble(double origValue)
        {
            if (double.IsNaN(origValue))
            {
                return double.NaN;
            }

            return Math.Round(origValue, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
    /// <summary>
    /// The TextBlock counterpart of the tooltip check. When the rounded text width exceeds the
    /// rounded ActualWidth, it returns the FormattedText MinWidth; otherwise it returns 0.0.
    /// </summary>
    public class TextBlockToolTipWidthConverters : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Controls.TextBlock tb = value as System.Windows.Controls.TextBlock;
            double doubleOut = 0.0D;
            if (tb == null)
            {
                return doubleOut;
            }

            Typeface typeface = new Typeface(tb.FontFamily, tb.FontStyle, tb.FontWeight, tb.FontStretch);
            var ft = new FormattedText(tb.Text, System.Globalization.CultureInfo.InvariantCulture, tb.FlowDirection, typeface, tb.FontSize,
                                           tb.Foreground);
            if (MathDouble(ft.WidthIncludingTrailingWhitespace) > MathDouble(tb.ActualWidth))
            {
                // MinWidth is the smallest paragraph width that FormattedText reports as able to
                // hold the text.
                doubleOut = ft.MinWidth;
                return doubleOut;
            }

            return doubleOut;
        }

        /// <summary>
        /// Uses the same NaN-preserving, midpoint-to-even rounding as the TextBox converter, so
        /// both decide overflow the same way.
        /// </summary>
        private double MathDouble(double origValue)
        {
            if (double.IsNaN(origValue))
            {
                return double.NaN;
            }

            return Math.Round(origValue, 0);
            
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
