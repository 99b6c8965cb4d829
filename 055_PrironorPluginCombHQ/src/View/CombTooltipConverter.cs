using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Prironor.DataModel.UserComb;
using Prironor.DataModel.Common;
using Prironor.Common.Utilities;
using Prironor.Common.Converters;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Business.Core.Services;

namespace Prironor.Plugin.CombHQ.View
{
    /// <summary>
    /// Builds a tooltip from market data: for a combination a contract-name, code and formula line,
    /// then one line per leg with contract, direction, quantity and, when the leg has a quote, its
    /// single-order limit; for any other quote its code and single-order limit.
    /// </summary>
    public class CombTooltipConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {


            RspQryHQSnapshot hq = value as RspQryHQSnapshot;
            if (hq != null)
            {
                // A display copy of a quote is matched to the registered quote by its code.
                UserCombContractMarketData data = hq as UserCombContractMarketData ?? PublicDataService.GetInstance().GetLastHQ(hq.Code, hq.ExchangeType) as UserCombContractMarketData;
                if (data != null)
                {
                    var model = data.GetUserCombContract();

                    var result = ResourceUtility.LoadString("Common.Contract") + ":" + model.CombName;
                    result += "\n" + ResourceUtility.LoadString("Comp_Code") + ":" + model.CombCode;
                    result += "\n" + ResourceUtility.LoadString("Formula") + ":" + model.SpreadFormula;
                    foreach (var item in model.GetUserCombLegList())
                    {
                        result += "\n" + item.Contract + "," + EntrustConverter.GeDirection(item.Direction) + "," + ResourceUtility.LoadString("EntrustQty") + ":" + item.BaseSize;
                        // Without a last quote for the leg there is no HqTypeCode to query, so the
                        // leg line omits the single-order limit.
                        var legHQ = PublicDataService.GetInstance().GetLastHQ(item.Contract, item.ExchangeType);
                        if (legHQ != null)
                        {
                            PublicDataService.GetInstance().IsWithdrawLimit(item.ExchangeType, legHQ.HqTypeCode, item.Contract, out string errorMsg, out int withDrawLimit, null);
                            result += "," + ResourceUtility.LoadString("SingleCanEntrustQty") + ":" + withDrawLimit;
                        }
                    }

                    return result;
                }

                // Any other quote shows its code and single-order limit.
                PublicDataService.GetInstance().IsWithdrawLimit(hq.ExchangeType, hq.HqTypeCode, hq.Code, out string limitMsg, out int drawLimit, null);
                return ResourceUtility.LoadString("Comp_Code") + ":" + hq.Code + "\n" + ResourceUtility.LoadString("SingleCanEntrustQty") + ":" + drawLimit;
            }
            // Anything that is not a quote, null included, shows no tooltip.
            return null;
        }


        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
