/*
 * Carries a storage lookup result: an error number and, on success, a size plus a start and end
 * month. The four-argument constructor turns yyyyMM integers into dates, and any value that does
 * not parse becomes DateTime.MinValue instead of throwing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Globalization;
namespace QUABERIX.Engine.BackTesting.Fly
{
    public class StorageStockInfo
    {
        /// <summary>
        /// Used for error results; Size stays 0 and both dates stay at default(DateTime), which
        /// equals DateTime.MinValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StorageStockInfo(int errorNo)
        {
            ErrorNo = errorNo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StorageStockInfo(int errorNo, double size, int startDate, int endDate)
        {
            ErrorNo = errorNo;
            Size = size;

            // 解析DateTime
            if (!DateTime.TryParseExact(startDate.ToString(), "yyyyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out var res))
            {
                res = DateTime.MinValue;
            }

            StartDate = res;

            // The end date follows the same rule by itself, so a bad end value leaves the start
            // date as parsed.
            if (!DateTime.TryParseExact(endDate.ToString(), "yyyyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out res))
            {
                res = DateTime.MinValue;
            }
            EndDate = res;
        }

        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 量化容量
        /// </summary>
        public double Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 起始日期
        /// </summary>
        public DateTime StartDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
