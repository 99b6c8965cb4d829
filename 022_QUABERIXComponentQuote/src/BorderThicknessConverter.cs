/*
 * Turns a Visibility into a border Thickness: Visible yields a single one-unit top edge, while
 * Hidden, Collapsed or any value that is not a Visibility yields zero on every side.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 边框粗细转换类
    /// </summary>
    public class BorderThicknessConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Thickness thickness = new Thickness(0);
            if (value.GetType() == typeof(Visibility) && (Visibility)value == Visibility.Visible)
            {
                thickness = new Thickness(0, 1, 0, 0);
            }
            return thickness;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Reverse conversion is not supported, so UnsetValue tells the binding engine that no
            // value was produced.
            return DependencyProperty.UnsetValue;
        }
    }
}
