/*
 * Maps a zero-based index to one of ten fixed ordinal labels for display, and maps a label back to
 * its index. The shared Instance lets bindings reuse one converter.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows.Data;

    public class IndexToChiOrderConverter : IValueConverter
    {
        private static readonly string[] sequence = { "第一", "第二", "第三", "第四", "第五", "第六", "第七", "第八", "第九", "第十" };

        private static readonly IndexToChiOrderConverter instance = new IndexToChiOrderConverter();

        public static IndexToChiOrderConverter Instance
        {
            get { return instance; }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            if (value is int)
            {
                int index = (int)value;
                // Index 0 picks the first entry and index 9 the last.
                if (index >= 0 && index < 10)
                {
                    return sequence[index];
                }
            }

            // An index outside 0 to 9 or a non-int value shows as plain text; a null value yields null.
            return value == null ? null : value.ToString();

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not in the sequence gives -1, the Array.IndexOf result for a missing
            // item.
            return Array.IndexOf(sequence, value);
        }
    }
}
