using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Linq;
using System.Windows.Data;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// Shows a holding's cost price rounded to one decimal place more than the tick size of its
    /// contract.
    /// </summary>
    public class CostPriceConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts source values to a value for the binding target.
        /// </summary>
        /// <param name="value">An array of values that has been produced by the source bindings.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double amount = 0;
            if (null != value && value.Length == 2)
            {
                // The first binding value is used only when it is a boxed double, so it is skipped
                // for example while a binding is still unset.
                if (value[0] is double) amount = (double)value[0];
                RspQryHold hold = value[1] as RspQryHold;
                if (null != hold)
                {
                    amount = hold.CostPrice;
                    double stepPrice = PublicDataService.GetInstance().GetStepPrice(hold.EntrustCode, hold.ExchangeType);
                    // The decimal places are counted from the tick's default string form: a tick
                    // of 0.01 splits into "0" and "01", so the cost is rounded to 3 places.
                    string[] sPrice = stepPrice.ToString().Split('.');
                    if (null == sPrice || 2 > sPrice.Length)
                    {
                        // A whole-number tick has no fractional part, so one decimal place is
                        // kept.
                        amount = Math.Round(hold.CostPrice, 1);
                    }
                    else
                    {
                        amount = Math.Round(hold.CostPrice, sPrice[1].Length+1);
                    }
                }
            }
            // Without a holding the first value is shown as is, and with any other count of values
            // it shows 0.
            return amount.ToString();
        }

        /// <summary>
        /// Converts a binding target value to the source binding values.
        /// </summary>
        /// <param name="value">The value that the binding target produces.</param>
        /// <param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// An array of values that have been converted from the target value back to the source values.
        /// </returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    // TradeHQCode: the same class is built from Prironor.DataModel (Hq/Rsponse/TradeHQCode.cs).
}
