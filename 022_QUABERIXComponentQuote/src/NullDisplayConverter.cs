/*
 * Multi-value converter that shows the first bound value's text unless that text is made only of
 * '0' and '.' characters, in which case it shows the second bound value instead. ProvideValue
 * returns the instance itself, so the class can be used directly as a markup extension in XAML.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// 为零显示为“-”
    /// </summary>
    public class NullDisplayConverter : MarkupExtension, IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // An unset first binding yields an empty string before any ToString call is made.
                if (values[0] == DependencyProperty.UnsetValue) return string.Empty;
                var str = values[0].ToString();
                // True when any character is neither '.' nor '0'. "0.00" gives false and returns
                // values[1], "12.50" gives true and returns the text, and "-0.0" counts as
                // non-zero because of the '-'.
                var isNull = str.ToList().Exists(p => p != '.' && p != '0');
                if (!isNull) return values[1];
                return str;
            }
            catch (Exception)
            {
                // A null first value, or fewer than two values, throws inside the try and ends
                // here.
                return DependencyProperty.UnsetValue;
            }
        }

        /// <summary>
        /// 值反转换
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion

        #region MarkupExtension 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion
    }
}
