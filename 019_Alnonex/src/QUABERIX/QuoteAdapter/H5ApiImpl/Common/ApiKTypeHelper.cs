using Alnonex.Framework.Communication;
using QUABERIX.Common.Models;

namespace QUABERIX.QuoteAdapter.H5ApiImpl.Common
{
    /// <summary>
    /// 手机被转换为PC类型的帮助类
    /// </summary>
    public static class ApiKTypeHelper
    {
        /// <summary>
        /// 手机类型转换为PC类型
        /// </summary>
        /// <param name="period"></param>
        /// <returns></returns>
        public static KType ToApiKType(KLinePeriod period)
        {
            // Begins as unknown so any unmapped period falls through to KTYPE_UNKNOWN.
            var kType = KType.KTYPE_UNKNOWN;
            switch (period)
            {
                case KLinePeriod.KLINE_1M:
                    kType = KType.KTYPE_MINUTE1;
                    break;
                case KLinePeriod.KLINE_5M:
                    kType = KType.KTYPE_MINUTE5;
                    break;
                case KLinePeriod.KLINE_15M:
                    kType = KType.KTYPE_MINUTE15;
                    break;
                case KLinePeriod.KLINE_30M:
                    kType = KType.KTYPE_MINUTE30;
                    break;
                case KLinePeriod.KLINE_60M:
                    kType = KType.KTYPE_MINUTE60;
                    break;
                case KLinePeriod.KLINE_1D:
                    kType = KType.KTYPE_DAY;
                    break;
                case KLinePeriod.KLINE_1W:
                    kType = KType.KTYPE_WEEK;
                    break;
                case KLinePeriod.KLINE_1MO:
                    kType = KType.KTYPE_MONTH;
                    break;
                // A quarter maps to KTYPE_MAX, not to a quarter type.
                case KLinePeriod.KLINE_1Q:
                    kType = KType.KTYPE_MAX;
                    break;
                // Yearly K-lines have no API type and give KTYPE_UNKNOWN, the same as an unlisted
                // period.
                case KLinePeriod.KLINE_1Y:
                    kType = KType.KTYPE_UNKNOWN;
                    break;
                default:
                    kType = KType.KTYPE_UNKNOWN;
                    break;
            }
            return kType;
        }
    }
}
