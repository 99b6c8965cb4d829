/*
 * Translates exchange identifiers between MIC codes and UT market codes using two fixed lookup
 * tables that mirror each other, so an entry added to one needs its reverse in the other. Codes
 * found in neither table pass through unchanged rather than failing. GetMarketType first trims a
 * MIC through FormatMicString, and GenerateUTQuoteCode builds on GetMarketType to produce a
 * product-plus-market quote code.
 */
using System.Collections.Generic;
using System.Linq;
namespace QUABERIX.QuoteAdapter.UTApiImpl.Common
{
    /// <summary>
    /// 市场映射
    /// </summary>
    public static class MarketTypeHelper
    {
        /// <summary>
        /// RIO代码（Mic）与UT的市场代码映射
        /// </summary>
        private static Dictionary<string, string> micMarketTypeDic = new Dictionary<string, string>
                                                                         {
                                                                             {"XSHG","SSE"},
                                                                             {"XSHE","SZE"},
                                                                             {"CCFX","CFE"},
                                                                             {"XSGE","SFE"},
                                                                             {"XDCE","DCE"},
                                                                             {"XZCE","ZCE"}
                                                                         };
        /// <summary>
        /// UT的市场代码与RIO代码（Mic）映射
        /// </summary>
        private static Dictionary<string, string> marketTypeMicDic = new Dictionary<string, string>
                                                                         {
                                                                             {"SSE","XSHG"},
                                                                             {"SZE","XSHE"},
                                                                             {"CFE","CCFX"},
                                                                             {"SFE","XSGE"},
                                                                             {"DCE","XDCE"},
                                                                             {"ZCE","XZCE"}
                                                                         };
        /// <summary>
        /// 通过市场代码获取市场类型
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static string GetMarketType(string marketCode)
        {
            // Drops any suffix after the first dot, so "XSHE.A" is looked up as "XSHE"; a null
            // code throws here.
            var code = FormatMicString(marketCode);
            // The lookup uses the default case-sensitive comparer, so "xshg" is not matched.
            if (micMarketTypeDic.ContainsKey(code))
            {
                return micMarketTypeDic[code];
            }
            // Unmapped codes come back in trimmed form, not as the original input.
            return code;
        }

        /// <summary>
        /// 根据UT的市场代码获取Mic
        /// </summary>
        /// <param name="utMarketTypeCode"></param>
        /// <returns></returns>
        public static string GetMicFromUTMarketType(string utMarketTypeCode)
        {
            // Unlike GetMarketType, the input is not trimmed at a dot, so "SSE.X" is returned
            // unchanged; a null key throws ArgumentNullException.
            if (marketTypeMicDic.ContainsKey(utMarketTypeCode))
            {
                return marketTypeMicDic[utMarketTypeCode];
            }
            return utMarketTypeCode;
        }
        /// <summary>
        /// 根据Mic与产品代码合成UT产品代码
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static string GenerateUTQuoteCode(string productCode, string marketCode)
        {
            // For example, productCode "600000" with marketCode "XSHG" yields "600000.SSE"; an
            // unmapped market keeps its trimmed MIC after the dot.
            return string.Format("{0}.{1}", productCode, GetMarketType(marketCode));
        }
        /// <summary>
        /// 格式化Mic
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public static string FormatMicString(string mic)
        {
            // Only the text before the first dot is kept, so a leading dot gives an empty string
            // and a string without dots is returned as is.
            return mic.Contains('.') ? mic.Split('.')[0] : mic;
        }
    }
}
