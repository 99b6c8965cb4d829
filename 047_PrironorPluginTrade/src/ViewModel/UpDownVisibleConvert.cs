/*
 * Multi-value converter that decides whether an up or down marker is shown for one depth row.
 * values[0] is the row index, values[1] the total depth count, and the parameter "Up" or "Down"
 * picks the marker.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class UpDownVisibleConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Count() < 2)
            {
                return Visibility.Hidden;
            }
            
            // Both values must be boxed ints or the casts throw. With a count of 3, index 0 shows
            // only Down, index 1 shows both, and index 2 shows only Up.
            int DepthCount = (int)values[1];
            
            //如果只有一个不显示
            if (DepthCount <= 1)
            {
                return Visibility.Hidden;
            }

            int depth = (int)values[0];
    
            if (parameter.ToString() == "Up")
            {
                return depth > 0 ? Visibility.Visible : Visibility.Hidden;
            }
            else if (parameter.ToString() == "Down")
            {
               return depth >= DepthCount - 1 ? Visibility.Hidden : Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        /// <summary>
        /// One-way only: this always throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
