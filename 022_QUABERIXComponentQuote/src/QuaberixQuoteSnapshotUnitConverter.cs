/*
 * Collapses an element when its two bound values have the same text, and shows it otherwise.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteSnapshotUnitConverter : MarkupExtension, IMultiValueConverter
    {
        #region IValueConverter Members
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                Visibility visible = Visibility.Visible;
                // The comparison is by ToString, so values of different types with equal text
                // count as equal, such as the int 5 and the string "5".
                if (values[0].ToString() == values[1].ToString())
                    visible = Visibility.Collapsed;

                return visible;
            }
            catch (Exception)
            {
                // A null element, a null array or fewer than two values throws and returns
                // UnsetValue instead of a visibility.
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
