/*
 * Computes a rectangle width for a multi-binding as the first value times half the second. Both
 * values are parsed from their text.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuotePriceVolumeRectWidthConverter : MarkupExtension, IMultiValueConverter
    {
        #region IValueConverter Members
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values != null && values.Length == 2)
                {
                    // double.Parse uses the current culture, not the culture argument passed in.
                    double positivePVWidth = double.Parse(values[0].ToString());
                    double positivePVNegativeDivisor = double.Parse(values[1].ToString()) / 2;

                    // Example: 10 and 6 give 10 * (6 / 2) = 30.
                    return positivePVWidth * positivePVNegativeDivisor;
                }
                // Any value count other than exactly two returns null.
                return null;
            }
            catch (Exception)
            {
                // Text that is not a number, or a null element, ends up here and returns
                // UnsetValue, so the binding falls back.
                return DependencyProperty.UnsetValue;
            }
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
        #endregion

        #region MarkupExtension Members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        #endregion
    }
}
