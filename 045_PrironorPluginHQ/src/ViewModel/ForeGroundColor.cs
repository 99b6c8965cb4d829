/*
 * Two foreground converters that turn bound market values into resource key strings rather than
 * brushes. ForeGroundColor marks any value containing a minus sign, and LastPxForeGroundColor
 * reads a "first|second" pair and highlights it when the first number is lower. Each ConvertBack
 * returns a fixed string.
 */
using System;
using System.Windows.Data;
using Prironor.Common.Session;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// 红黑蓝控制
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class ForeGroundColor:IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "Light_MarketGridHeaderSlot";
            }
            else
            {
                // A '-' anywhere in the text counts, so "-0.5" gets the red key while "0.5" gets
                // the header key.
                if (value.ToString().IndexOf('-') != -1)
                    return "Light_MarketRedForeground";
                else
                    return "Light_MarketGridHeaderSlot";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "Light_DataText_Prev";
        }
        #endregion
    }

    /// <summary>
    /// 最新价颜色
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class LastPxForeGroundColor : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "Light_DataText_Prev";
            }
            else
            {
                string data = value.ToString();
                // There must be a bar with at least one character after it; "12|" and "12" skip
                // parsing and get the default key.
                if (data.IndexOf('|') != -1 && data.IndexOf('|') + 1 < data.Length)
                {

                    string d1 = data.Substring(0, data.IndexOf('|'));
                    // d2 is everything after the first bar; with a second bar, as in "3|4|5", d2
                    // is "4|5", fails to parse and stays 0.
                    string d2 = data.Substring(data.IndexOf('|') + 1, data.Length - d1.Length - 1);
                    double t1 = 0;
                    double t2 = 0;
                    double.TryParse(d1, out t1);
                    double.TryParse(d2, out t2);
                    // Failed parses leave 0, so "10.5|11" returns the bold red key, while
                    // "11|10.5" or equal values return the default key.
                    if (t1 < t2)
                    {
                        return "Light_LightRedBoldForeground";
                    }
                }

                return "Light_DataText_Prev";
            }
          
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
        #endregion
    }
}
