/*
 * Holds two shared arrays, one of order command kinds and one of entrust property keys, grouped
 * under the name of orders whose price may not be modified. Both are mutable public static fields,
 * so any caller can change their contents.
 */
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.Common
{
    public partial class ConstDef
    {
        public static OrderCommandExt[] NotAllowModifyPriceOrder =
            new OrderCommandExt[]
            {
                OrderCommandExt.MarketStopLoss,
                OrderCommandExt.MarketStopProfit,
                OrderCommandExt.LimitStopLoss,
                OrderCommandExt.LimitStopProfit
            };

        public static string[] NotAllowModifyPriceOrderProp =
            new string[]
            {
                EntrustProp.StopLossOrder,
                EntrustProp.StopProfitOrder,
                EntrustProp.LimitLossOrder,
                EntrustProp.LimitProfit,
                EntrustProp.StopLoss,
            };
    }
}
