/*
 * Maps a direction string to a brush for one-way binding: buy or call text gets the red resource
 * colour, and anything else gets green.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 买卖转换为颜色
    /// </summary>
    public class DirectionColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Both colours are looked up again on every call; FindResource throws if either key is
            // missing from the application resources.
            var redColor = (System.Windows.Media.Color)System.Windows.Application.Current.FindResource("RedColor");
            var greenColor = (System.Windows.Media.Color)System.Windows.Application.Current.FindResource("GreenColor");

            // Null or empty input falls back to red, so an unset direction looks like a buy.
            if (value == null || value.ToString() == "") return new SolidColorBrush(redColor);  //红色
            if (value.ToString().Equals("买") || value.ToString().Equals("认购")) return new SolidColorBrush(redColor);  //红色
            return new SolidColorBrush(greenColor);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Converting back is not supported and throws.
            throw new NotImplementedException();
        }
    }
}
