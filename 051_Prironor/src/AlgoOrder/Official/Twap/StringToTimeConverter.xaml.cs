using System;
using System.Globalization;
using System.Windows.Data;

namespace Prironor.AlgoOrder.Official.Twap
{
    /// <summary>
    /// Shows a DateTime as a four-digit "HHmm" string for the time boxes and parses it back on
    /// edit.
    /// </summary>
    public class StringToTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
            {
                DateTime? times = (value as DateTime?);
                if (times != null)
                {
                    return times.Value.Hour.ToString("D2") + times.Value.Minute.ToString("D2");
                }
            }
            return "";
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime time;
            // A failed parse leaves time at DateTime.MinValue, and the binding stores that rather
            // than rejecting the text.
            DateTime.TryParseExact(value.ToString(), "HHmm", CultureInfo.CurrentCulture, DateTimeStyles.None, out time);
            return time;
        }
    }
}
