/*
 * Chooses a foreground colour string for text of the form left-right, splitting at the first minus
 * sign and comparing the two parts as numbers.
 */
using Prironor.DataModel.UserComb;
using System;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.CombHQ.ViewModel
{
    [ValueConversion(typeof(string), typeof(string))]
    public class LastPxForeGroundColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return "#FFFFFF";
            var val = value.ToString();
            // The minus must not be the last character, so "5-" stays "#FFFFFF". For "3.5-4.2" the
            // parts are 3.5 and 4.2, giving "#F5332F"; a part that fails to parse counts as 0, so
            // "-4" compares 0 with 4 and also gives it.
            if (val.IndexOf("-") != -1 && val.IndexOf("-") + 1 < val.Length)
            {
                var leftText = val.Substring(0, val.IndexOf("-"));
                var rightText = val.Substring(val.IndexOf("-") + 1, val.Length - leftText.Length - 1);
                double leftValue = 0;
                double rightValue = 0;
                double.TryParse(leftText, out leftValue);
                double.TryParse(rightText, out rightValue);

                if (leftValue < rightValue)
                    return "#F5332F";
            }
            return "#FFFFFF";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
