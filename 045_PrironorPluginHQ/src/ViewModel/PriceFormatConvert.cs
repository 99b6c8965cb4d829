/*
 * Formats a price for a multi-binding whose first value is a format string and whose second is the
 * price, returning "-" when it cannot. Two-value bindings parse the price from text. Three-value
 * bindings also take a volume and show "-" when it is below 0.00001.
 */
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.HQ.ViewModel
{
    public class PriceFormatConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string strPrice = "-";
            if (values.Length == 2)
            {
                if(values.Contains(DependencyProperty.UnsetValue) || values[1] == null)
                {
                    return strPrice;
                }
                string format = string.Format("{0}", values[0]);
                double price = 0;
                // A failed parse leaves price at 0, so "abc" with format "0.00" shows "0.00".
                double.TryParse(values[1].ToString(),out price);
                strPrice = price.ToString(format);

            }
            else if (values.Length == 3)
            {
                //避免因为没有设置dxh，ImageCol等一些非价格列而不停的报错，这些报错非常占用CPU
                if (values.Contains(DependencyProperty.UnsetValue))
                {
                    // This branch logs at error level and includes all three values.
                    NLogger.LogSysError("控件的PriceFormat属性没有绑定价格的正确类型." + values[0] + "," + values[1] + "," + values[2], "");
                    return strPrice;
                }

                double lastestVol = 0;
                if (double.TryParse(values[2].ToString(), out lastestVol) && lastestVol < 0.00001)
                {
                    return "-"; ;
                }

                string format = string.Format("{0}", values[0]);
                // Here the price is cast, not parsed, so it must be a boxed double.
                strPrice = ((double)values[1]).ToString(format);
            }
            return strPrice;
        }
         
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[0]; 
        }

    }
}
