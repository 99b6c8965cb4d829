/*
 * Converts a KLinePeriod into the KType used by the API and never throws: each period with a
 * matching minute, day, week or month kind maps one to one. Year and any unrecognized value both
 * come out as KTYPE_UNKNOWN, so callers must check for that value instead of catching an error.
 * For example, Minute15 yields KTYPE_MINUTE15, while Year yields KTYPE_UNKNOWN.
 */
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
            // The starting value is overwritten by every branch, including the default.
            var kType = KType.KTYPE_UNKNOWN;
            switch (period)
            {
                case KLinePeriod.Minute1:
                    kType = KType.KTYPE_MINUTE1;
                    break;
                case KLinePeriod.Minute5:
                    kType = KType.KTYPE_MINUTE5;
                    break;
                case KLinePeriod.Minute15:
                    kType = KType.KTYPE_MINUTE15;
                    break;
                case KLinePeriod.Minute30:
                    kType = KType.KTYPE_MINUTE30;
                    break;
                case KLinePeriod.Minute60:
                    kType = KType.KTYPE_MINUTE60;
                    break;
                case KLinePeriod.Day:
                    kType = KType.KTYPE_DAY;
                    break;
                case KLinePeriod.Week:
                    kType = KType.KTYPE_WEEK;
                    break;
                case KLinePeriod.Month:
                    kType = KType.KTYPE_MONTH;
                    break;
                // Year has no KType counterpart, so it is treated the same as an unknown period.
                case KLinePeriod.Year:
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
