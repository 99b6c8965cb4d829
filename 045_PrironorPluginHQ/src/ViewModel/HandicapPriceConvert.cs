/*
 * Formats an order-book price with a format string taken from the first value. With four values
 * and "SC" in the fourth, a zero quantity in the third blanks the price. Otherwise the price is
 * formatted; for example, format "0.00" and 12.5 give "12.50".
 */
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using System;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.HQ.ViewModel
{
    public class HandicapPriceConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string strPrice= string.Empty;
            //前4档报价，数量为0时不显示
            if (values.Length == 4)
            {
                if (values[3].ToString() == "SC")
                {
                    if ((double)values[2] == 0)
                    {
                        return strPrice;
                    }
                }
            }

            string format = string.Format("{0}", values[0]);
            // values[1] must be a boxed double, or the cast throws.
            return ((double)values[1]).ToString(format);
        }
         
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
