/*
 * Converter mapping a bound number to a color string: null yields a fixed default color, values
 * that parse to zero or above get one color, and negatives get another.
 */
using System;
using System.Windows.Data;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// 颜色转换
    /// </summary>
    public class Foregrounds : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "#FFC3C3C3";
            }

            string str = value.ToString();
            try
            {
                // StrToDouble returns 0 for unparseable text, so non-numeric strings get the
                // non-negative color rather than reaching the catch.
                double val = TrunValue.StrToDouble(str);

                if (val >= 0)
                {
                    return "#FFFD1B53";
                }
                else
                {
                    return "#FF008042";
                }

            }
            catch
            {
                return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "#FFC3C3C3";
        }

    }
}
