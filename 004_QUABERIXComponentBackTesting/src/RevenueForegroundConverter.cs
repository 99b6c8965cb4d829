using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// 月度收益文本颜色转换器
    /// </summary>
    public class RevenueForegroundConverter : IValueConverter
    {
        /// <summary>
        /// 参看文档
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cell text is a percentage string such as "5.23%". The sign is removed before
            // parsing, so 5.23 is read as the number.
            Double aion = 0;
            if (value != null && Double.TryParse(value.ToString().Replace("%", ""), out aion))
            {
                // Any nonzero month gets white text to stand out on the coloured background.
                // Empty, unparseable and zero cells fall back to the theme TextBrush, which may be
                // null if the resource is missing.
                if (aion != 0)
                {
                    return Brushes.White;
                }
            }

            return Application.Current.TryFindResource("TextBrush") as SolidColorBrush;
        }

        /// <summary>
        /// 参看文档
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
