/*
 * Formats a change rate for a WPF multi-binding as text with three decimals and a percent sign. It
 * returns "-" when a value is unset, when the third value is near zero, or when the second value
 * is zero. Only three-value bindings are formatted; any other count yields "-".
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
    public class ChangeRateFormatConvert : IMultiValueConverter
    {
   

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string strChangRate = "-";
            if (values.Length == 3)
            {
                //避免因为没有设置dxh，ImageCol等一些非价格列而不停的报错，这些报错非常占用CPU
                if (values.Contains(DependencyProperty.UnsetValue))
                {
                    NLogger.LogSysInfo("控件的PriceFormat属性没有绑定价格的正确类型." + values[0] + "," + values[1] , "");
                    return strChangRate;
                }

                double lastestVol = 0;
                // A third value below 0.00001, negatives included, yields "-". A value whose text
                // does not parse falls through to formatting.
                if (double.TryParse(values[2].ToString(), out lastestVol) && lastestVol<0.00001)
                {
                    return "-";;
                }

                double preSettle = (double)values[1];
                if (preSettle == 0 || Math.Abs(preSettle) < 0.0000000001)
                {
                    strChangRate = "-";
                }
                else
                {
                    // values[0] is printed as given, not computed from values[1]. For example,
                    // 1.23456 becomes "1.235%".
                    strChangRate = ((double)values[0]).ToString("0.000") + "%"; 
                }
            }

           
            return strChangRate;
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[0]; 
        }

    }
}
