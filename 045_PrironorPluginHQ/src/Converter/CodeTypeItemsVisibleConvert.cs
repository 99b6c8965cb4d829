/*
 * Shows a bound element only when its source list holds at least two items, so a choice with a
 * single option stays hidden.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Collections;

namespace Prironor.Plugin.HQ.Converter
{
    public class CodeTypeItemsVisibleConvert : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            IList lst = value as IList;

            // Anything that is not an IList, including null, is collapsed too; one item gives
            // Collapsed, two give Visible.
            if (lst == null || lst.Count <= 1)
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
