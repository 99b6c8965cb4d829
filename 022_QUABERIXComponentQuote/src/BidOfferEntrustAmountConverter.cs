/*
 * Converts a bound value for the bid/offer single-order display. Both paths of Convert return the
 * same empty string, and ConvertBack reports no value to the binding.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;

    /// <summary>
    /// 买卖报价单笔下单类型
    /// </summary>
    public class BidOfferEntrustAmountConverter : IValueConverter
    {
        #region 值转换
        /// <summary>
        /// The null check on value and parameter does not change the result, because either path
        /// hands back the empty string created first.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string visibility = string.Empty;
            if (value == null || parameter == null)
            {
                return visibility;
            }
            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
        #endregion
    }
}
