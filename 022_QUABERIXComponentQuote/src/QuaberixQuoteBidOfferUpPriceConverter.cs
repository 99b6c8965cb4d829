/*
 * Formats the upside price text for bid/offer quotes from a multi-binding of three values. Only
 * the second value is used as the price and the third as the decimal-place count. Any failure
 * returns an empty string, and ProvideValue returns the instance for use as a XAML markup
 * extension.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;

    /// <summary>
    /// 买卖报价上行差价转换器
    /// </summary>
    public class QuaberixQuoteBidOfferUpPriceConverter : MarkupExtension, IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string value = string.Empty;
            try
            {
                if (values.Length < 3) return value;
                double result = 0;
                double result2 = 0;
                int result3 = 0;
                // values[0] is parsed but not used, yet it must still be numeric. "x", 3.1 and 2
                // give an empty string, while 1, 3.1 and 2 give "3.10".
                if (double.TryParse(values[0].ToString(), out result) &&
                    double.TryParse(values[1].ToString(), out result2) &&
                    int.TryParse(values[2].ToString(), out result3))
                {
                    // The "n" format uses the current thread culture, so group and decimal
                    // separators follow it rather than the culture argument.
                    value = result2.ToString("n" + result3);
                }
            }
            catch (Exception)
            {
                // Reached when a bound value is null and its ToString throws.
                return value;
            }
            return value;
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
