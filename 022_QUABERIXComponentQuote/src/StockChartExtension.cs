/*
 * Extension helpers that turn prices, dates and quote snapshots into the forms the chart code
 * uses: doubles, integers packing a date as yyyyMMdd or a time as HHmmss or HHmm, and a TrendInfo
 * point copied from a QuoteSnapshot.
 */
using System;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public static class StockChartExtension
    {
        /// <summary>
        /// 转换为<see cref="double">浮点型</see>
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ToDouble(this decimal value)
        {
            return Convert.ToDouble(value);
        }

        /// <summary>
        /// 转换为YYYYMMdd格式的日期时间
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int ToDate(this DateTime value)
        {
            return value.Year * 10000 + value.Month * 100 + value.Day;
        }

        /// <summary>
        /// 转换为HHmmss格式的时间
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int ToTime(this DateTime value)
        {
            // For 9:30:15 this gives 90000 + 3000 + 15 = 93015; as an int the hour keeps no
            // leading zero.
            return value.Hour * 10000 + value.Minute * 100 + value.Second;
        }

        /// <summary>
        /// 转换为HHmm格式的时间
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int ToKLineTime(this DateTime value)
        {
            // Seconds are dropped, so 14:05:59 becomes 1405 and every time inside one minute maps
            // to the same value.
            return value.Hour * 100 + value.Minute;
        }

        /// <summary>
        /// 转换为<c><see cref="TrendInfo"/></c>
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static TrendInfo ToTrend(this QuoteSnapshot value)
        {
            // TotalAmount passes through a long cast, which drops any fractional part before it
            // becomes the decimal Amount.
            return new TrendInfo
            {
                Amount = (decimal)(long)value.TotalAmount,
                TotalBalance = value.TotalBalance,
                DateTime = value.DataTime,
                Price = value.LastPrice,
                AvgPrice = value.WAvgPrice
            };
        }

    }
}
