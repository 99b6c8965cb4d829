/*
 * WPF value converter that turns a displayed value into a text brush. Positive numbers become red
 * and everything else becomes green. When the text contains a slash, only the part before the
 * first slash is judged, so a pair such as "3/5" is colored by its first number. Conversion runs
 * one way only.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using CommonDataInterfaceCenter;

namespace OptionTradeAndHold
{
    /// <summary>
    /// 数据字体颜色转换器
    /// </summary>
    public class DataColorConverter : IValueConverter
    {
        /// <summary>
        /// Both colors are parsed on every call and a new brush is returned each time. Null or
        /// empty input takes the green default before any number parsing is attempted.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //红色
            Color red = (Color)ColorConverter.ConvertFromString("#D05241");
            //绿色
            Color green = (Color)ColorConverter.ConvertFromString("#32B582");
            //默认返回颜色绿色
            if (value == null || value.ToString() == "")
            {
                return new SolidColorBrush(green);
            }

            if (value.ToString().Contains("/"))
            {
                // Only the first segment counts. For example, "-2/7" splits into "-2", which is
                // not above zero, so it falls through to green even though the second number is
                // positive.
                if (HSWinnerUtils.StringToDouble(value.ToString().Split('/')[0]) > 0)
                {
                    try
                    {
                        return new SolidColorBrush(red);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            else
            {
                // Zero is not greater than zero, so "0" stays green, the same as negative values.
                if (HSWinnerUtils.StringToDouble(value.ToString()) > 0)
                {
                    try
                    {
                        return new SolidColorBrush(red);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }

            return new SolidColorBrush(green);
        }


        /// <summary>
        /// Only view-ward binding is supported; pushing a value back from the view throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
