/*
 * Computes the Pearson correlation coefficient of two equal-length series, and fetches
 * forward-adjusted K-line bars backwards from an end date until a start date is covered.
 * GetKLineInfos asks the quote adapter for a date range again and again. Each time it adds only
 * the bars older than those it already holds, then moves the range's end to the earliest bar held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HSUCF.Log;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    public class CorrelationAnalyzeHelper
    {
        /// <summary>
        /// Uses the single-pass formula (nΣxy−ΣxΣy)/(√(nΣx²−(Σx)²)·√(nΣy²−(Σy)²)). Example:
        /// x={1,2,3} and y={2,4,6} give 12/(√6·√24)=12/12=1.
        /// </summary>
        public static double ComputeCorrelationValue(IList<double> xValues, IList<double> yValues)
        {
            // 需要确保 x 个数量和 y 个数量相等
            if (xValues.Count() != yValues.Count())
            {
                throw new ArgumentOutOfRangeException("传入计算皮尔斯相关系数的数量不同");
            }

            int n = xValues.Count();
            double sumX = 0, sumY = 0, sumXY = 0, sumXPow = 0, sumYPow = 0;
            for (int i = 0; i < n; i++)
            {
                double x = xValues[i];
                double y = yValues[i];
                
                sumX += x;
                sumY += y;
                sumXY += x * y;
                sumXPow += x * x;
                sumYPow += y * y;
            }

            double sumXY_new = n * sumXY - sumX * sumY;
            double denominator = Math.Sqrt(n * sumXPow - sumX * sumX) * Math.Sqrt(n * sumYPow - sumY * sumY);

            // This is zero when either series is constant or both are empty, and NaN is returned
            // instead of dividing.
            if (denominator == 0)
                return double.NaN;
            return sumXY_new / denominator;
        }
        
        public static List<KLineInfo> GetKLineInfos(string prodCode, string marketCode, KLinePeriod period, DateTime startDate, DateTime endDate)
        {
            IEnumerable<KLineInfo> kLineInfos = Enumerable.Empty<KLineInfo>();
            int endDt = endDate.ToDate();
            int startDt = startDate.ToDate();
            // Breaks leave without testing the loop condition. So the condition runs only once at
            // least one bar is held, and it repeats while the earliest held bar is later than
            // startDate.
            do
            {
                try
                {
                    var kLineDatas = QuaberixContext.QuoteAdapter.GetKLineByRange(
                                       prodCode,
                                       marketCode,
                                       (long)startDt,
                                       (long)endDt,  
                                       period,
                                       RightRecoveryMode.Forward  // 前复权
                                   );
                    if (kLineDatas == null || kLineDatas.Count == 0)
                        break;
                    //防止获取kline只有singlecode的时候得到的第一条数据日期与原有日期重复导致死循环
                    if (kLineDatas.Count == 1 && kLineInfos.Count() > 0 && kLineDatas[0].Date == kLineInfos.FirstOrDefault().Date)
                        break;
                    // 请求止于已持有最早K线的当日，需剔除与已持有数据重叠的K线
                    var newDatas = kLineInfos.Any()
                        ? kLineDatas.Where(k => k.DateTime < kLineInfos.First().DateTime).ToList()
                        : kLineDatas.ToList();
                    // Every returned bar is at or after the earliest held one, so nothing older is
                    // left to fetch.
                    if (newDatas.Count == 0)
                        break;
                    // Older bars go in front so that First() stays the earliest bar, which the
                    // filter, the next end date and the loop condition all read. With a cap of
                    // 2001, a page of 2000 or more bars continues; a page of 1500 gives 501 > 1
                    // and stops.
                    kLineInfos = newDatas.Concat(kLineInfos);
                    //返回数量不足单次上限说明已取完
                    if ((AnalyzeHelper.MaxKlineCountFromSDK - kLineDatas.Count) > 1)
                        break;
                    // Next request ends on the day of the earliest bar held, so earlier bars of that
                    // day are fetched too; overlapping bars are dropped above.
                    endDt = kLineInfos.FirstOrDefault().DateTime.ToDate();
                }
                catch (Exception e)
                {
                    // Any adapter failure ends the paging, and the bars gathered so far are still
                    // returned.
                    QuoteLogger.Logger.LogException(e, "计算统计相关关系数获取kline异常" ,HSLogLevel.Error);
                    break;
                }
            } while (kLineInfos.FirstOrDefault().DateTime > startDate);
            return kLineInfos.ToList();
        }

        
    }
}
