/*
 * Converter that yields visibility names: "Visible" when the value's text parses as a double, and
 * "Collapsed" for null or anything non-numeric, which hides non-numeric cells; ConvertBack throws
 * NotImplementedException.
 */
using System;
using System.Windows.Data;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// 屏蔽一些不准确价格
    /// </summary>
    public class PaddStyle : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "Collapsed";
            }

            double no;

            if (double.TryParse(value.ToString(), out no))
            {
                return "Visible";
            }           

            return "Collapsed";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
