/*
 * Turns a zero-based int index into a Chinese numeral for display, and exposes one shared Instance
 * for use from markup. Indices 0 to 9 map to the ten array entries; anything else comes back as
 * its string, or null.
 */
using System;
using System.Windows.Data;
using System.Globalization;
namespace QUABERIX.Component.QuoteEx
{
    public class IndexToChiOrderConverter : IValueConverter
    {
        /// <summary>
        /// Entry 0 is the numeral for one, so index 2 shows the third entry.
        /// </summary>
        static string[] col = { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
        private static IndexToChiOrderConverter instance = new IndexToChiOrderConverter();

        public static IndexToChiOrderConverter Instance
        {
            get
            {
                return IndexToChiOrderConverter.instance;
            }
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only an exact boxed int is mapped; a null value yields null, and other types fall
            // through to ToString.
            if (value is int)
            {
                var index = (int)value;
                if (index >= 0 && index < 10)
                {
                    return col[index];
                }
            }
            return value == null ? null : value.ToString();
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns a boxed -1 when the value is not one of the ten strings, including a plain
            // digit string.
            return Array.IndexOf(col, value);
        }
    }
}
