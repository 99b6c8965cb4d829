/*
 * WPF value converter that colors a trade-direction value. The text "1" gives red, a missing or
 * empty value also gives red, and any other text gives green.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace OptionTradeAndHold
{
    /// <summary>
    /// 方向字体颜色转换器
    /// </summary>
    public class DirectionColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //红色
            Color red = (Color)ColorConverter.ConvertFromString("#D05241");
            //绿色
            Color green = (Color)ColorConverter.ConvertFromString("#32B582");
            //默认返回颜色红色
            if (value == null || value.ToString() == "")
            {
                return new SolidColorBrush(red);
            }

            // Compares the value's ToString text, so an int 1 and the string "1" both match. Text
            // such as "01" or " 1" does not match and turns green.
            if (value.ToString().Equals("1"))
            {
                return new SolidColorBrush(red);
            }

            return new SolidColorBrush(green);
        }


        /// <summary>
        /// One-way only; writing a value back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
