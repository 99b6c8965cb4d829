using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Prironor.DataModel.UserComb;
using Prironor.DataModel.Common;
using Prironor.Common.Utilities;
using Prironor.Common.Converters;

namespace Prironor.Plugin.CombHQ.View
{
    /// <summary>
    /// Builds a tooltip from market data: a contract-name line, one line per leg with contract,
    /// buy/sell and base size, then the spread formula.
    /// </summary>
    public class CombTooltipConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {


            if (value != null)
            {
                UserCombContractMarketData data = value as UserCombContractMarketData;
                if (data != null)
                {
                    var model = data.GetUserCombContract();

                    var result = ResourceUtility.LoadString("Common.Contract") + ":" + model.Name;
                    foreach (var item in model.GetUserCombLegList())
                    {
                        result += "\n" + item.Contract + "，" + EntrustConverter.GetBs(item.Direction) + "，" + item.BaseSize;
                    }

                    result += "\n" + model.SpreadFormula;

                    return result;
                }
            }
            // Anything that is not UserCombContractMarketData, null included, shows no tooltip.
            return null;
        }


        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
