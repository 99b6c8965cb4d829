/*
 * Shows an order-book volume as text from a two-value binding that holds the volume and the
 * exchange type. For "SC" a zero volume shows blank. Any other binding shape yields an empty
 * string.
 */
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using System;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.HQ.ViewModel
{
    public class HandicapVolConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //交易所，由于4档后面的报价量为0，不显示。
            if (values.Length == 2)
            {
                if (values[1].ToString() == "SC")
                {
                    // The cast needs a boxed double; an int volume would throw here.
                    if ((double)values[0] == 0)
                    {
                        return string.Empty;
                    }
                }
                return values[0].ToString();
            }
            return string.Empty;
        }
         
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
