using System;
using System.Windows;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 用于解决DataGird只有一行时上边框不显示的问题
    /// </summary>
    public class ShowBorderConverter : IValueConverter
    {
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Default is no border, which covers every non-Visibility input as well as Hidden and
            // Collapsed.
            Thickness thick = new Thickness(0);
            // A null value throws here because GetType is called on it, so the binding source must
            // always supply a value.
            if (value.GetType() == typeof(Visibility) && (Visibility)value == Visibility.Visible)
            {
                // Only the top edge gets a 1-pixel line, for example Thickness(0,1,0,0), which
                // draws the border missing when the grid holds a single row.
                thick = new Thickness(0, 1, 0, 0);
            }
            return thick;
        }
        /// <summary>
        /// 转换回值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The border is display-only, so two-way bindings get UnsetValue and the source is
            // left unchanged.
            return DependencyProperty.UnsetValue;
        }
    }
}
