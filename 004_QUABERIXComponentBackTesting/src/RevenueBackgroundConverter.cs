/*
 * Turns a month's percentage text into a cell background brush. Zero, empty or unparsable text
 * gives a transparent brush. Gains use a copy of the "UpBrush" resource and losses a copy of
 * "DownBrush", each falling back to SystemCommomStyle. Opacity steps down from 1 to 0.9, 0.8 and
 * 0.7 as the size of the gain or loss passes 5%, 10% and 15%.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;
using QUABERIX.Core;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// 月度收益文本背景色转换器
    /// </summary>
    public class RevenueBackgroundConverter : IValueConverter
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
            SolidColorBrush aUpBrush = Application.Current.TryFindResource("UpBrush") as SolidColorBrush ?? SystemCommomStyle.TextUpBrush;
            SolidColorBrush aDownBrush = Application.Current.TryFindResource("DownBrush") as SolidColorBrush ?? SystemCommomStyle.TextDownBrush;
            SolidColorBrush aBkBrush = Brushes.Transparent;

            double ION = 0;
            if (value != null)
            {
                // Strips the percent sign and divides by 100: "12.34%" becomes 0.1234, which falls
                // in the third band, opacity 0.8. If parsing fails, ION is left at 0.
                Double.TryParse(value.ToString().Replace("%", ""), out ION);
                ION = ION / 100;
            }

            if (ION == 0)
            {
                return aBkBrush;
            }
            else if (ION > 0)
            {
                // Cloning gives each cell its own brush, so setting Opacity does not change the
                // brush held in resources.
                var aBrush = aUpBrush.Clone();
                if (ION <= 0.05)
                {
                    aBrush.Opacity = 1;
                }
                else if (ION <= 0.1)
                {
                    aBrush.Opacity = 0.9;
                }
                else if (ION <= 0.15)
                {
                    aBrush.Opacity = 0.8;
                }
                else
                {
                    aBrush.Opacity = 0.7;
                }

                return aBrush;
            }
            else if (ION < 0)
            {
                var aBrush = aDownBrush.Clone();

                // The bands mirror the positive side: -0.07 gives opacity 0.9, and -0.2 gives 0.7.
                if (ION >= (-0.05))
                {
                    aBrush.Opacity = 1;
                }
                else if (ION >= (-0.1))
                {
                    aBrush.Opacity = 0.9;
                }
                else if (ION >= (-0.15))
                {
                    aBrush.Opacity = 0.8;
                }
                else
                {
                    aBrush.Opacity = 0.7;
                }

                return aBrush;
            }

            return aBkBrush;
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
