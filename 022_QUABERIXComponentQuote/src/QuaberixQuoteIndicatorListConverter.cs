/*
 * Decides whether an indicator column shows by summing bound widths and checking whether the sum
 * exceeds a root width. values[0] is the root, and values[1] and values[2] are added
 * unconditionally. Each later pair of a Visibility and a double adds its double only when the
 * Visibility is Visible.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;

    /// <summary>
    /// 报价展示标识列的转换器
    /// </summary>
    public class QuaberixQuoteIndicatorListConverter : IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values.Length > 2)
            {
                // If any of the first three is not boxed as a double, including an int or null,
                // the column is hidden.
                if (!(values[0] is double) || !(values[1] is double) || !(values[2] is double))
                {
                    return Visibility.Hidden;
                }
                double root = (double)values[0];
                double total = (double)values[1] + (double)values[2];
                // Pairs are read from index 3 on as (values[3], values[4]), (values[5], values[6])
                // and so on. A trailing unpaired value is skipped; with six values, values[5] is
                // never read.
                for (int index = 4; index < values.Length; index += 2)
                {
                    if (!(values[index - 1] is Visibility) || !(values[index] is double))
                    {
                        return Visibility.Hidden;
                    }
                    if ((Visibility)values[index - 1] == Visibility.Visible)
                    {
                        total += (double)values[index];
                    }
                }
                // The comparison is strict. A root of 100 with 40, 30 and a Visible 40 totals 110
                // and gives Visible, while a total of exactly 100 stays Hidden.
                if (total > root)
                {
                    return Visibility.Visible;
                }
            }
            return Visibility.Hidden;
        }

        /// <summary>
        /// 值反转换
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
