/*
 * Picks a background brush for a price cell by comparing the last price in the first value with a
 * line price in the second, following the parameter "UP" or "DOWN". White "#FFFFFF" is returned
 * for null input, when the third and fourth values are equal, when a fifth value is true, or when
 * no rule applies. The up and down brushes come from named resources.
 */
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Prironor.Plugin.HQ.ViewModel
{
    public class UnderlyingBgConvert : IMultiValueConverter
    {

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string strChangRate = "#FFFFFF";
            if (values == null || values.Equals(System.Windows.DependencyProperty.UnsetValue))
            {
                return new System.Windows.Media.BrushConverter().ConvertFromString(strChangRate);
            }

                //涨停跌停不改变颜色。
                //最新价等于上限价
            if (values.Length >= 4 && Equals(values[2], values[3]))
            {
                return new System.Windows.Media.BrushConverter().ConvertFromString(strChangRate);
            }
            //最新价 ，等于0.
            if (values.Length == 5)
            {
                // Only a boxed true matches; false, null or the string "True" fall through.
                if (true.Equals(values[4])) 
                {
                    return new System.Windows.Media.BrushConverter().ConvertFromString(strChangRate);
                }
            }


            if (values.Length >= 2)
            {
                double lastPrice = 0;
                // Prices that do not parse become 0 and are compared as 0.
                double.TryParse(System.Convert.ToString(values[0]), out lastPrice);
                double linePrice = 0;
                double.TryParse(System.Convert.ToString(values[1]), out linePrice);
              
                // With "UP", a last price below the line gets the down brush and any other price,
                // equal included, gets the up brush. For example, 9 against 10 gives down and 10
                // against 10 gives up. "DOWN" mirrors this: only a last price above the line gets
                // the down brush. Any other parameter falls through to white.
                if (parameter.Equals("UP"))
                {
                    if (lastPrice < linePrice)
                    {
                        return ResourceUtility.LoadResource<SolidColorBrush>("TextBackGroundPrice_Down"); ;
                    }
                    else
                    {
                        return ResourceUtility.LoadResource<SolidColorBrush>("TextBackGroundPrice_Up"); ;
                    }
                }
                else if (parameter.Equals("DOWN"))
                {
                    if (lastPrice > linePrice)
                    {
                        return ResourceUtility.LoadResource<SolidColorBrush>("TextBackGroundPrice_Down"); ;
                    }
                    else
                    {
                        return ResourceUtility.LoadResource<SolidColorBrush>("TextBackGroundPrice_Up"); ;
                    }
                }

            }

            return new System.Windows.Media.BrushConverter().ConvertFromString(strChangRate);
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[0]; 
        }

    }
}
