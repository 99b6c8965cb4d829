/*
 * Hides an element when its two bound values have the same text, and shows it otherwise.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 整体买卖盘位置展示
    /// </summary>
    public class QuaberixQuoteWholeBidOfferDetailConverter : MarkupExtension, IMultiValueConverter
    {
        #region IValueConverter Members
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                Visibility visible = Visibility.Visible;
                // Hidden keeps the element's layout space, unlike the Collapsed that
                // QuaberixQuoteSnapshotUnitConverter uses for the same test, so neighbouring
                // elements do not shift.
                if (values[0].ToString() == values[1].ToString())
                    visible = Visibility.Hidden;

                return visible;
            }
            catch (Exception)
            {
                // A null element, a null array or fewer than two values ends here with UnsetValue.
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
