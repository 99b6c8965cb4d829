/*
 * Two WPF value converters that map a signed number to a text brush: positive becomes a red tone,
 * negative becomes green, and zero, null or "--" stay white. HeadDataColorConverter uses fixed hex
 * colors and strips a percent sign first, so it accepts values like "1.5%".
 * PriceForegroundConverter takes its red and green from application resources and parses the whole
 * text as is. Both convert in one direction only.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using CommonDataInterfaceCenter;
using System.Windows;

namespace OptionTradeAndHold
{
    /// <summary>
    /// 表头的字体颜色
    /// </summary>
    public class HeadDataColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Starts as white and is overwritten only for non-zero values, so a parsed zero keeps
            // white.
            Color withe = Colors.White;
            //默认返回颜色白色
            if (value == null || "--".Equals(value.ToString()))
            {
                return new SolidColorBrush(withe);
            }
            double val;
            // The Substring drops just the last character. For example, "-0.8%" parses as -0.8 and
            // colors green.
            if (value.ToString().Contains("%"))
            {
                val = HSWinnerUtils.StringToDouble(value.ToString().Substring(0, value.ToString().Length - 1));
            }
            else
            {
                val = HSWinnerUtils.StringToDouble(value.ToString());
            }
          
            if (val > 0)
            {
                withe = (Color)ColorConverter.ConvertFromString("#F7472B");
            }
            else if (val < 0)
            {
                withe = (Color)ColorConverter.ConvertFromString("#32B582");
            }
            return new SolidColorBrush(withe);
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 期权选择列表涨跌字体的颜色
    /// </summary>
    public class PriceForegroundConverter : IValueConverter
    {

        /// <summary>
        /// Both colors are looked up once, when the converter instance is created, so
        /// Application.Current must exist by then. FindResource throws if a key is missing, and the
        /// cast requires each resource to be a Color.
        /// </summary>
        Color redColor = (Color)Application.Current.FindResource("RedColor");
        Color greenColor = (Color)Application.Current.FindResource("GreenColor");

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Color withe = Colors.White;
            //默认返回颜色白色
            if (value == null || "--".Equals(value.ToString()))
            {
                return new SolidColorBrush(withe);
            }
            // Unlike the header converter above, there is no percent handling, so the whole text
            // goes to the parser.
            double val = HSWinnerUtils.StringToDouble(value.ToString());
            if (val > 0)
            {
                withe = redColor;
            }
            else if (val < 0)
            {
                withe = greenColor;
            }
            return new SolidColorBrush(withe);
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
