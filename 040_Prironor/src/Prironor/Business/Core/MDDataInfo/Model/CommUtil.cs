using System;
using Prironor.Common.Extend;

namespace Prironor.Business.Core.MDDataInfo.Model
{
    /// <summary>
    /// Markets whose K-lines are kept by their own trading calendar.
    /// </summary>
    public static class CommUtil
    {
        /// <summary>
        /// 港交所 / 日本
        /// </summary>
        public const string EXCHANGE_HK = "HK";
        public const string EXCHANGE_JP = "JP";

        /// <summary>
        /// The date as yyyyMMdd.
        /// </summary>
        public static int DateToInt(this DateTime date)
        {
            return Util.DateToInt(date);
        }
    }
}
