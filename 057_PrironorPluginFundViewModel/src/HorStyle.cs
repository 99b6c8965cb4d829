/*
 * Converter choosing horizontal alignment names: values whose text parses as a double are aligned
 * "Right", while null and non-numeric values get "Left"; converting back is not supported.
 */
using System;
using System.Windows.Data;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Fund.ViewModel
{
    public class HorStyle : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "Left";
            }
            double no = 0;
            if (double.TryParse(value.ToString(), out no))
            {

                return "Right";
            }

            return "Left";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
