/*
 * Converts text into trade values: an English or Chinese buy/sell word into a direction character,
 * and a string into a double that falls back to 0.
 */
using System;
using System.Runtime.CompilerServices;

namespace Prironor.Business.AlgorithmicTrade.Algo
{
    public class Func
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static char StrToEntrustBs(string value)
        {
            // Any other text keeps the default '1', the same value as buy. value must not be null,
            // because ToLower is called on it.
            char bs = '1';
            if (value.ToLower() == "buy" || value == "买入")
            {
                bs = '1';
            }
            if (value.ToLower() == "sell" || value == "卖出")
            {
                bs = '2';
            }
            return bs;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double StrToDouble(string value)
        {
            double result = 0;
            if (string.IsNullOrEmpty(value))
            {
                return result;
            }
            // TryParse leaves result at 0 when parsing fails.
            double.TryParse(value, out result);
            return result;
        }
    }
}
