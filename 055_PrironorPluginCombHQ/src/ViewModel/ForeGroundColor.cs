/*
 * Picks a foreground colour string: text containing a minus sign anywhere, such as "-0.5", gives
 * "#F5332F", while null and all other text give "#FFFFFF", which ConvertBack also always returns.
 */
using Prironor.DataModel.UserComb;
using System;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.CombHQ.ViewModel
{
    [ValueConversion(typeof(string), typeof(string))]
    public class ForeGroundColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return "#FFFFFF";
            if (value.ToString().IndexOf("-")!=-1)
                return "#F5332F";
            return "#FFFFFF";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "#FFFFFF";
        }
    }
}
