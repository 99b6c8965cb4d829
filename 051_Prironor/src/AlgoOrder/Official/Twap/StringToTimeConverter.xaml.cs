/*
 * Shows a DateTime as four-digit hour-minute text such as 0930 and parses such text back into a
 * DateTime. A value that is not a DateTime becomes an empty string, and text that does not parse
 * is rejected.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Prironor.AlgoOrder.Official.Twap
{
    public class StringToTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
            {
                DateTime? times = (value as DateTime?);
                if (times != null)
                {
                    // Each part is padded to two digits, so 9:05 gives "09" + "05" = "0905". The
                    // date part is dropped.
                    return times.Value.Hour.ToString("D2") + times.Value.Minute.ToString("D2");
                }
            }
            return "";
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime time;
            // A failed parse returns UnsetValue, so the binding rejects the text instead of storing it.
            if (!DateTime.TryParseExact(value.ToString(), "HHmm", CultureInfo.CurrentCulture, DateTimeStyles.None, out time))
                return DependencyProperty.UnsetValue;
            return time;
        }
    }
}
