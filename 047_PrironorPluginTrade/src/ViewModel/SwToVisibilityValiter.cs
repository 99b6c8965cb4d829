/*
 * Converts a bool to the string "Collapsed" for false and "Visible" for true. A null or non-bool
 * value throws on the cast.
 */
using System;
using System.Windows.Data;


namespace Prironor.Plugin.Trade.ViewModel
{
    class SwToVisibilityValiter : IValueConverter
    {
        public object Convert(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)o == false)
            {
                return "Collapsed";
            }
            return "Visible";
        }

        public object ConvertBack(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
