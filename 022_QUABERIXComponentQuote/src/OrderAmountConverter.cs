/*
 * Maps a bound value to Visible or Hidden for the option order-quantity display, hiding the target
 * only when the value's text is exactly "true".
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;

    /// <summary>
    /// 下单数量转换器(期权)
    /// </summary>
    public class OrderAmountConverter : IValueConverter
    {
        #region 值转换
        /// <summary>
        /// 值转换
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility = Visibility.Visible;
            try
            {
                // This is an ordinal, case-sensitive comparison. A null value throws here, the
                // empty catch swallows it, and the result stays Visible.
                if (value.ToString() == "true")
                {
                    visibility = Visibility.Hidden;
                }
            }
            catch (Exception)
            {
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
