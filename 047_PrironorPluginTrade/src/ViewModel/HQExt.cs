/*
 * Extension methods turn a quote snapshot into trading-side choices: a hedge model type picked
 * from its product, exchange and option type codes, and whether swap controls are shown.
 */
using System.Windows;
using System.Runtime.CompilerServices;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 行情快照扩展
    /// </summary>
    public static class HQExt
    {
        /// <summary>
        /// 行情对应交易用对冲套利类型
        /// </summary>
        /// <param name="hq"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HedgeModelType HQHedgeModelType(this RspQryHQSnapshot hq)
        {
            // This check runs first, so product type '6' maps to Option whatever the exchange.
            if (hq.ProductType == '6')
                return HedgeModelType.Option;
            if (hq.ProductType == '1'
                || hq.ProductType == '2'
                || hq.ProductType == '3')
            {
                // For product types '1' to '3', only the EXCHANGE_SHORT exchange gives ETF; any
                // other exchange gives Instrument.
                if (hq.ExchangeType == MtGlobalDef.EXCHANGE_SHORT)
                    return HedgeModelType.ETF;
                return HedgeModelType.Instrument;
            }
            // Product type '7' needs option type 'C' for CallWarrant; any other option type falls
            // through to Option.
            if (hq.ProductType == '7'
                && hq.OptionsType == 'C')
                return HedgeModelType.CallWarrant;
            // Every product type not matched above defaults to Option.
            return HedgeModelType.Option;
        }

        /// <summary>
        /// 是否显示换入换出
        /// </summary>
        /// <param name="hq"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Visibility HQShiftVisibility(this RspQryHQSnapshot hq)
        {
            // Collapsed removes the controls from layout, so they take no space when swap is not
            // supported.
            if (hq.IsSupportSwap())
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }
    }

}
