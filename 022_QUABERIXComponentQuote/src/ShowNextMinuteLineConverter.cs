/*
 * A WPF value converter that turns a Visibility into a border Thickness, drawing a one-unit top
 * line when the value is visible; it works one way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    public class ShowNextMinuteLineConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Thickness thickness=new Thickness(0);
            // Visible yields Thickness(0,1,0,0), a top edge only, while Hidden, Collapsed or any
            // other type keep the zero thickness.
            if (value.GetType()==typeof(Visibility)&&(Visibility)value==Visibility.Visible)
            {
                thickness =new Thickness(0,1,0,0);
            }
            return thickness;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
