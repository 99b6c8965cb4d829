/*
 * Extension methods that read a snapshot's ProductType, OptionsType and ExchangeType codes to pick
 * a subscription group, an option side, or whether swap is supported.
 */
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Hq.Rsponse
{
    public static class HQExtend
    {
        /// <summary>
        /// 获取行情订阅时需要的size值
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetHQGroup(this RspQryHQSnapshot code)
        {
            //只有权证允许返回的是XXX.28，Quote后会自动加上.put或.call
            if (code.ProductType == '3')
            {
                return "XXX.28";
            }

            return code.ExchangeType;
        }

        /// <summary>
        /// Product types '2' and '7' use different side codes: '1' and '2' for the first, 'C' and
        /// 'P' for the second. Any other product type or side code gives None.
        /// </summary>
        public static OptionType GetOptionType(this RspQryHQSnapshot code)
        {
            if (code.ProductType == '2')
            {
                if (code.OptionsType == '1')
                {
                    return OptionType.Call;
                }
                else if (code.OptionsType == '2')
                {
                    return OptionType.Put;
                }
            }
            else if (code.ProductType == '7')
            {
                if (code.OptionsType == 'C')
                {
                    return OptionType.Call;
                }
                else if (code.OptionsType == 'P')
                {
                    return OptionType.Put;
                }
            }

            return OptionType.None;
        }

        /// <summary>
        /// Returns true only when the exchange string is exactly HKEX or SGX (case-sensitive) and
        /// ProductType is '3', the same type that GetHQGroup maps to XXX.28.
        /// </summary>
        public static bool IsSupportSwap(this RspQryHQSnapshot code)
        {
            if ("HKEX".Equals(code.ExchangeType) || "SGX".Equals(code.ExchangeType))
            {
                if (code.ProductType == '3')
                    return true;
            }

            return false;
        }

    }
}
