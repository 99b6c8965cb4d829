/*
 * Multi-value converter that decides whether the previous and next paging arrows are shown.
 * values[0] is the current index, values[1] is the total count, and the parameter picks the "up"
 * or "down" arrow. Every case that does not match returns Hidden, which keeps the arrow's layout
 * space.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Prironor.CustomControls.Dialog
{
    public class UpDownVisibleConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Count() < 2)
            {
                return Visibility.Hidden;
            }

            // Unboxing throws InvalidCastException unless the bound values are boxed ints.
            int tot = (int)values[1];

            // A total of 0 or 1 leaves nothing to page through, so both arrows hide.
            if (tot <= 1)
            {
                return Visibility.Hidden;
            }

            int index = (int)values[0];

            if (parameter.ToString() == "up")
            {
                if (index <= 0)
                {
                    return Visibility.Hidden;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            else if (parameter.ToString() == "down")
            {
                // The down arrow hides on the last item; with tot 3, index 2 hides it and index 1
                // shows it.
                if (index >= tot - 1)
                {
                    return Visibility.Hidden;
                }
                else
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
