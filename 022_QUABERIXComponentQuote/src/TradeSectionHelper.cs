/*
 * Splits a market's trading sessions into the closing times of minute-chart bars and caches the
 * result. GetPeriod turns a chart type into seconds, and GetTradeTimeSpan walks the sessions in
 * the given order. It places their minute offsets on a fixed base date and emits each bar's
 * closing time of day, whether sessions cross a day, and where the day changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public static partial class TradeSectionHelper
    {
        #region Fields

        /// <summary>
        /// The key is built from each section's OpenTime and CloseTime text plus the period, and no
        /// entry is removed, so each distinct schedule and period is computed once.
        /// </summary>
        static readonly Dictionary<string, Tuple<List<TimeSpan>, bool, int>>
            _tradeTimeSpanCache = new Dictionary<string, Tuple<List<TimeSpan>, bool, int>>(); //缓存，缓存档每个品种每个周期的TimeSpan

        /// <summary>
        /// Hack: 日期格式化时正确处理带有时区的时间，如果使用DateTime.MinValue则会在转换时区时出现异常。
        /// </summary>
        static readonly DateTime NonTimeZoneDateTime = new DateTime(1000, 1, 1);

        #endregion Fields

        #region Public Methods

        ///<summary>
        ///分钟线周期转成int型
        ///</summary>
        ///<param name="chartType"></param>
        ///<returns></returns>
        public static int GetPeriod(StockChartType chartType)
        {
            int periodInSeconds = 0;    //当前k线周期
            // Minute types map to seconds; day, multi-day, tick and longer types fall through with
            // 0, and any other type throws.
            switch (chartType)
            {
                case StockChartType.Minute1:
                    periodInSeconds = 1 * 60; break;
                case StockChartType.Minute3:
                    periodInSeconds = 3 * 60; break;
                case StockChartType.Minute5:
                    periodInSeconds = 5 * 60; break;
                case StockChartType.Minute10:
                    periodInSeconds = 10 * 60; break;
                case StockChartType.Minute15:
                    periodInSeconds = 15 * 60; break;
                case StockChartType.Minute30:
                    periodInSeconds = 30 * 60; break;
                case StockChartType.Minute60:
                    periodInSeconds = 60 * 60; break;
                case StockChartType.Minute120:
                    periodInSeconds = 120 * 60; break;
                case StockChartType.Minute240:
                    periodInSeconds = 240 * 60; break;
                case StockChartType.SingleDay:
                case StockChartType.MultiDay:
                case StockChartType.Day:
                case StockChartType.Week:
                case StockChartType.Month:
                case StockChartType.Year:
                case StockChartType.Tick:
                case StockChartType.Day2:
                case StockChartType.Day3:
                case StockChartType.Day4:
                case StockChartType.Day5:
                case StockChartType.Day6:
                case StockChartType.Day7:
                case StockChartType.Day8:
                case StockChartType.Day9:
                case StockChartType.Day10:
                    break;
                default:
                    throw new NotSupportedException(string.Format("周期{0}不是分时图但仍然访问了GetTradeTimeSpan方法，此方法只能用于分钟或日线图", chartType));
            }
            return periodInSeconds;
        }

        /// <summary>
        /// 获取交易市场的时间段,以当周期为单位
        /// </summary>
        /// <param name="sections">交易市场时间段，如果为null或是后台未能返回有效的时间段，则会只返回一个TimeSpan.Zero</param>
        /// <param name="chartType">周期，仅支持分钟线周期，否则会抛出异常。</param>
        /// <returns>包含的第一个值为按小节交易时，当交易品种的交易时间。第二个值为如果是按天划分时是否有跨天交易时段（暂不支持跨周/月/年，所以必然为false），第三个参数表示跨天的第一个时间位置点</returns>
        /// <exception cref="NotSupportedException"><paramref name="chartType"/> 非分钟线周期</exception>
        /// <remarks>仅支持分钟内的周期。如需支持全部周期，可以传[xxxxx]表示。</remarks>
        public static Tuple<List<TimeSpan>, bool, int> GetTradeTimeSpan(IEnumerable<TradeSection> sections, StockChartType chartType)
        {
            // Types that GetPeriod maps to 0 reach the overload below and get its empty result.
            return GetTradeTimeSpan(sections, GetPeriod(chartType));
        }

        /// <summary>
        /// 获取交易市场的时间段,以当周期为单位
        /// </summary>
        /// <param name="sections">交易市场时间段，如果为null或是后台未能返回有效的时间段，则会只返回一个TimeSpan.Zero</param>
        /// <param name="periodInSecond">k线周期单位。</param>
        /// <returns>包含的第一个值为按小节交易时，当交易品种的交易时间。第二个值为如果是按天划分时是否有跨天交易时段（暂不支持跨周/月/年，所以必然为false），第三个参数表示跨天的第一个时间位置点</returns>
        /// <exception cref="NotSupportedException"><paramref name="periodInSecond" /> 为0</exception>
        /// <remarks>仅支持分钟内的周期。如需支持全部周期，可以传[xxxxx]表示。</remarks>
        public static Tuple<List<TimeSpan>, bool, int> GetTradeTimeSpan(IEnumerable<TradeSection> sections, int periodInSecond)
        {
            // This early result is a new tuple each time and is not cached; its gapIndex is -1,
            // unlike the -100 that an empty but non-null sequence ends with.
            if (sections == null || periodInSecond == 0)
                return new Tuple<List<TimeSpan>, bool, int>(new List<TimeSpan>(), false, -1);

            string cachedKey = string.Format("{0}-{1}", string.Join("", sections.SelectMany(d => new[] { d.OpenTime, d.CloseTime })), periodInSecond);
            // Callers share the cached tuple and its list, so changing the returned list changes
            // what later calls get.
            if (_tradeTimeSpanCache.ContainsKey(cachedKey))
                return _tradeTimeSpanCache[cachedKey];

            TimeSpan peroidTimeSpan = TimeSpan.FromSeconds(periodInSecond);
            List<TimeSpan> periodTimes = new List<TimeSpan>();
            TimeSpan restTime = default(TimeSpan);
            DateTime lastTime = DateTime.MinValue;
            bool multiDay = false;
            // -100 marks gapIndex as not yet set; the first bar that closes on its section's
            // closing date replaces it.
            int gapIndex = -100;
            DateTime closeDateTime = DateTime.MinValue;
            DateTime openDateTime = DateTime.MinValue;


            foreach (var part in sections)
            {
                openDateTime = ConvertMinuteTimeToTime(part.OpenMinutes);

                // A section that opens on a later date than the previous one closed marks a day
                // change, and gapIndex then points at the last bar before it.
                if (closeDateTime != DateTime.MinValue && closeDateTime.Date != openDateTime.Date)
                {
                    multiDay = true;
                    gapIndex = periodTimes.Count - 1;
                }
                closeDateTime = ConvertMinuteTimeToTime(part.CloseMinutes);
                // Subtracting restTime carries the unfilled minutes of the previous section, so
                // this section's first bar closes once a full period of trading time has passed
                // across the break.
                lastTime = openDateTime.Add(peroidTimeSpan).Add(-restTime);

                if (openDateTime.Date != closeDateTime.Date)
                {
                    multiDay = true;
                }

                while (lastTime <= closeDateTime)
                {
                    // Only the time of day is stored, so bars after midnight appear as small
                    // values such as 00:30 rather than past 24 hours.
                    periodTimes.Add(lastTime - lastTime.Date);
                    //处理close时间在该小节时间点上，且work days模式下
                    if (lastTime.Date == closeDateTime.Date && gapIndex == -100)
                    {
                        // IndexOf finds the first equal time of day, and the -1 makes gapIndex the
                        // bar before this one; when the first section opens and closes on the same
                        // date this sets it to -1 at once.
                        gapIndex = periodTimes.IndexOf(lastTime - lastTime.Date) - 1;
                    }
                    lastTime = lastTime.Add(peroidTimeSpan);
                }
                // The loop ends one period past the last bar added, so this steps back to that
                // bar.
                lastTime = lastTime.Add(-peroidTimeSpan);
                // restTime holds the gap to a close that is off the period grid; otherwise it is
                // cleared.
                if (lastTime < closeDateTime)
                {
                    restTime = closeDateTime - lastTime;
                }
                else
                {
                    restTime = default(TimeSpan);
                }
            }
            // Trace with 60-minute bars over sessions 540–690 and 780–900 minutes: the first gives
            // 10:00 and 11:00 with 30 minutes left, the second starts at 13:00 + 60 − 30 = 13:30
            // and gives 13:30 and 14:30 with 30 left, and this adds 15:00 as a short last bar.
            if (restTime.TotalSeconds > 0)
            {
                periodTimes.Add(lastTime - lastTime.Date + restTime);
            }

            var result = new Tuple<List<TimeSpan>, bool, int>(
                periodTimes,
                multiDay,
                gapIndex);
            _tradeTimeSpanCache[cachedKey] = result;

            return result;
        }

        #endregion Public Methods

        #region Private Methods


        /// <summary>
        /// Minutes count from midnight of the base date, so values of 1440 or more fall on the next
        /// day, which is what the date comparisons in GetTradeTimeSpan detect.
        /// </summary>
        static DateTime ConvertMinuteTimeToTime(int minutes)
        {
            return NonTimeZoneDateTime.AddMinutes(minutes);
        }

        #endregion Private Methods
    }
}
