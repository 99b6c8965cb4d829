/*
 * Picks a label brush from the sign of a number: positive values are red, negative values are
 * green, and zero is white.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using OptionsCommonLibs;

namespace OptionsTradingInfo
{
    public class LabelForegroundConverter : IValueConverter
    {
        /// <summary>
        /// Both colours are read once, when the converter is constructed, so Application.Current
        /// and both resource keys must already exist at that point.
        /// </summary>
        System.Windows.Media.Color redColor = (System.Windows.Media.Color)System.Windows.Application.Current.FindResource("RedColor");
        System.Windows.Media.Color greenColor = (System.Windows.Media.Color)System.Windows.Application.Current.FindResource("GreenColor");

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var result = System.Windows.Media.Colors.White;
            // The value must be a boxed double, because a boxed int or a string makes this
            // unboxing cast throw. NaN fails both comparisons and stays white.
            double intValue = (double)value;
            if (intValue > 0)
            {
                result = redColor;
            }
            else if (intValue < 0)
            {
                result = greenColor;
            }

            return new SolidColorBrush(result);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
