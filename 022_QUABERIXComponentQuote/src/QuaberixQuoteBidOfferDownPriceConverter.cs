/*
 * Builds the downside price text for bid/offer quotes from a multi-binding of three values: two
 * numbers to add and a decimal-place count. Any failure produces an empty string rather than an
 * exception. ProvideValue returns the instance so the class can serve as a XAML markup extension.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;

    /// <summary>
    /// 买卖报价下行差价转换器
    /// </summary>
    public class QuaberixQuoteBidOfferDownPriceConverter : MarkupExtension, IMultiValueConverter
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
                // Fewer than three bound values gives an empty string, and values beyond the third
                // are ignored.
                if (values.Length < 3) return value;
                double result = 0;
                double result2 = 0;
                int result3 = 0;
                if (double.TryParse(values[0].ToString(), out result) &&
                    double.TryParse(values[1].ToString(), out result2) &&
                    int.TryParse(values[2].ToString(), out result3))
                {
                    // Adds the two prices and formats the sum with the "n" pattern, using the
                    // current thread culture rather than the culture argument. For example, 10.5,
                    // 0.25 and 2 give "10.75", and 12345, 0 and 0 give "12,345" under a culture
                    // that groups with commas.
                    value = (result2 + result).ToString("n" + result3);
                }
            }
            catch (Exception)
            {
                // A null bound value throws on ToString and lands here, returning the empty
                // string.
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
