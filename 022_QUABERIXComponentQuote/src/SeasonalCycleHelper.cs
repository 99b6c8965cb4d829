/*
 * Builds seasonal-cycle price series for one instrument, for the spread (long minus short) of two
 * instruments, or for their ratio, and cuts them into consecutive yearly windows. GetDataList
 * takes the overall range from param and the current date, then dispatches on DataType. Single
 * series come from GetSingalVarietyData, which computes changes bar by bar and pads every window
 * through MakeupDataList. The two-instrument variants build both sides that way, align their dates
 * with MakeupData and combine them by index. Gaps are filled with flat bars copying the nearest
 * earlier close, and GetDataByYear does the final slicing.
 */
using HSUCF.Log;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Component.Quote.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Builds seasonal series and splits them into yearly slices. Every price fetch goes through
    /// QuaberixContext.QuoteAdapter.
    /// </summary>
    public static class SeasonalCycleHelper
    {
        static object lockObj = new object();

        /// <summary>
        /// 方法用于获取k线数据
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="period">周期</param>
        /// <returns></returns>
        public static List<KLineInfo> GetKlineData(string prodCode, string marketCode, KLinePeriod period, DateTime time)
        {
            List<KLineInfo> klinelist = new List<KLineInfo>();
            List<KLineInfo> tempklinelist = new List<KLineInfo>();
            int timeRef = 0;
            try
            {
                // Pages backwards in blocks of up to 1000 bars. Each block is prepended, so the
                // list stays oldest first. The next request passes the earliest bar held as its
                // date reference, packed as yyyymmdd (2021-03-05 becomes 20210305). Paging stops
                // when a block comes back empty or the earliest bar is at or before time, so the
                // list can reach earlier than time and callers filter it.
                do
                {
                    tempklinelist = QuaberixContext.QuoteAdapter.GetKLineByOffset(prodCode, marketCode, period, timeRef, -1, 1000).ToList();
                    if (tempklinelist == null || tempklinelist.Count == 0)
                    {
                        break;
                    }
                    klinelist.InsertRange(0, tempklinelist);
                    timeRef = klinelist[0].DateTime.Year * 10000 + klinelist[0].DateTime.Month * 100 + klinelist[0].DateTime.Day;
                } while (klinelist[0].DateTime > time);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown; the blocks loaded before the failure are
                // still returned, which may be an empty list.
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.SeasonalCycleHelper");
            }
            return klinelist;
        }

        private static KLineInfo GetKLineInfoByDate(string prodCode, string marketCode, KLinePeriod period, DateTime time)
        {
            // Packs the date as yyyymmdd, as GetKlineData does, and asks for a single bar at
            // offset -1 from it. Returns null when the adapter throws (logged) or returns nothing.
            // MakeupData and MakeupDataList read null as meaning no earlier bar can be fetched;
            // otherwise they use the bar's close as a price.
            int offsetDateRef = time.Year * 10000 + time.Month * 100 + time.Day;
            List<KLineInfo> resList = null;
            try
            {
                resList = QuaberixContext.QuoteAdapter.GetKLineByOffset(prodCode, marketCode, period, offsetDateRef, -1, 1).ToList();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.SeasonalCycleHelper");
            }
            if (resList == null) return null;
            return resList.FirstOrDefault();
        }

        /// <summary>
        /// 获取一个品种数据
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="period">K线周期</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="param">参数model</param>
        /// <returns></returns>
        public static List<SeasonalCycleModel> GetSingalVarietyData(string prodCode, string marketCode, KLinePeriod period, DateTime startTime, DateTime endTime, SeasonalCycleParamsModel param)
        {
            // Loads one instrument's bars for [startTime, endTime] and turns each into a
            // SeasonalCycleModel with a previous close and a percentage change. It then pads each
            // yearly window through MakeupDataList. The windows come from param, not from
            // startTime and endTime, so bars outside them are dropped from the result.
            List<SeasonalCycleModel> resultList = new List<SeasonalCycleModel>();

            List<KLineInfo> tempKlineList = GetKlineData(prodCode, marketCode, period, startTime).Where(r => r.DateTime >= startTime && r.DateTime <= endTime).ToList();

            // Position in tempKlineList, used to reach the previous bar.
            int i = 0;
            foreach (KLineInfo kLine in tempKlineList)
            {
                decimal premPrice = 0;
                decimal itemChangePrice = 0;
                // The first bar has no predecessor in the list, so its own PreClosePrice is used,
                // or its OpenPrice when PreClosePrice is zero. MakeupDataList may later replace
                // this value and ChangePct with the close of the bar fetched before it.
                if (i == 0)
                {
                    premPrice = decimal.Zero == kLine.PreClosePrice ? kLine.OpenPrice : kLine.PreClosePrice;
                    itemChangePrice = kLine.ClosePrice - premPrice;
                }
                else
                {
                    // Later bars chain to the previous bar's close and ignore their own
                    // PreClosePrice.
                    premPrice = tempKlineList[i - 1].ClosePrice;
                    itemChangePrice = kLine.ClosePrice - premPrice;
                }

                // ChangePct is a percentage while Amplitude is a plain fraction. For example,
                // previous close 100, close 103, high 105 and low 98 give ChangePct 3 and
                // Amplitude 0.07. A zero previous close yields 0 for both instead of dividing.
                // SettlePrice is not set here.
                resultList.Add(new SeasonalCycleModel
                {
                    DateTime = kLine.DateTime,
                    ClosePrice = kLine.ClosePrice,
                    HighPrice = kLine.HighPrice,
                    LowPrice = kLine.LowPrice,
                    OpenPrice = kLine.OpenPrice,
                    PreClosePrice = premPrice,
                    ChangePct = decimal.Zero == premPrice ? decimal.Zero : itemChangePrice * 100 / premPrice,
                    Amplitude = decimal.Zero == premPrice ? decimal.Zero : Math.Abs((kLine.HighPrice - kLine.LowPrice) / premPrice)
                });
                i++;
            }

            // One list per non-empty yearly window comes back, each with its filler bars appended
            // at the end, out of date order.
            List<List<SeasonalCycleModel>> makeupDataList = MakeupDataList(resultList, period, param, prodCode, marketCode);

            List<SeasonalCycleModel> theMakeDataList = new List<SeasonalCycleModel>();
            foreach (List<SeasonalCycleModel> item in makeupDataList)
            {
                theMakeDataList.AddRange(item);
            }
            // Flattening and sorting by date moves the fillers into place among the real bars.
            return theMakeDataList.OrderBy(r => r.DateTime).ToList();
        }

        /// <summary>
        /// Makes the long series and the short series cover the same set of
        /// dates, so that callers can pair them by index. Both lists are replaced through ref and
        /// must be non-empty on entry.
        /// </summary>
        private static void MakeupData(ref List<SeasonalCycleModel> longSeries, ref List<SeasonalCycleModel> shortSeries, SeasonalCycleParamsModel param, KLinePeriod period)
        {
            DateTime firstLongDate = longSeries.FirstOrDefault().DateTime;
            bool isFirstLongDay = false;
            // If no bar can be fetched before the long series' first date, the long side cannot be
            // filled before it, so the short series is trimmed to start there. The same check on
            // the short side below trims the long series.
            KLineInfo longFirstKLine = GetKLineInfoByDate(param.LongStock.ProdCode, param.LongStock.MarketCode, period, firstLongDate);
            if (longFirstKLine == null)
            {
                isFirstLongDay = true;
                shortSeries = shortSeries.Where(r => r.DateTime >= firstLongDate).ToList();
            }

            bool isFirstShortDay = false;
            // Read after the possible trim above, so it is the first date of the trimmed short
            // series. firstLongDate keeps the value read before any trim of the long series.
            DateTime firstShortDate = shortSeries.FirstOrDefault().DateTime;
            KLineInfo shortFirstKLine = GetKLineInfoByDate(param.ShortStock.ProdCode, param.ShortStock.MarketCode, period, firstShortDate);
            if (shortFirstKLine == null)
            {
                isFirstShortDay = true;
                longSeries = longSeries.Where(r => r.DateTime >= firstShortDate).ToList();
            }

            IEnumerable<DateTime> longDates = longSeries.Select(r => r.DateTime);
            IEnumerable<DateTime> shortDates = shortSeries.Select(r => r.DateTime);
            IEnumerable<DateTime> unionResult = longDates.Union(shortDates);
            // shortOnlyDates holds the dates that only the short series has, so these must be
            // filled into longSeries. longOnlyDates is the reverse.
            IEnumerable<DateTime> shortOnlyDates = unionResult.Except(longDates);
            IEnumerable<DateTime> longOnlyDates = unionResult.Except(shortDates);

            foreach (DateTime dayItem in shortOnlyDates)
            {
                SeasonalCycleModel addItem = null;

                // A missing date before the long series starts cannot be copied from the list. It
                // is fetched from the adapter as a flat bar: open, high, low and previous close
                // all equal that close, and change and amplitude are zero. When no bar comes back,
                // the date stays unfilled.
                if (dayItem < firstLongDate)
                {
                    if (!isFirstLongDay)
                    {
                        KLineInfo simpleKline = GetKLineInfoByDate(param.LongStock.ProdCode, param.LongStock.MarketCode, period, dayItem);
                        if (simpleKline != null)
                        {
                            longSeries.Add(new SeasonalCycleModel
                            {
                                ChangePct = 0,
                                ClosePrice = simpleKline.ClosePrice,
                                HighPrice = simpleKline.ClosePrice,
                                LowPrice = simpleKline.ClosePrice,
                                PreClosePrice = simpleKline.ClosePrice,
                                OpenPrice = simpleKline.ClosePrice,
                                DateTime = dayItem,
                                Amplitude = 0,
                                SettlePrice = simpleKline.SettlePrice
                            });
                        }
                    }
                    continue;
                }

                // Otherwise walks back one day at a time (month counts days here) until a long
                // entry with exactly that date is found, then copies its close as a flat bar dated
                // dayItem. For example, a short-only 2021-03-08 tries 03-07 and 03-06, then finds
                // 03-05. The walk ends without a filler once it passes the date of longSeries'
                // first element. Fillers appended earlier in this loop can also serve as the
                // source.
                int month = 1;
                while (addItem == null)
                {
                    DateTime lastTime = dayItem.AddDays(-month);
                    if (lastTime < longSeries.FirstOrDefault()?.DateTime)
                    {
                        break;
                    }
                    SeasonalCycleModel findResultItem = longSeries.FirstOrDefault(r => r.DateTime == lastTime);
                    if (findResultItem != null)
                    {
                        addItem = new SeasonalCycleModel
                        {
                            ChangePct = 0,
                            ClosePrice = findResultItem.ClosePrice,
                            HighPrice = findResultItem.ClosePrice,
                            LowPrice = findResultItem.ClosePrice,
                            PreClosePrice = findResultItem.ClosePrice,
                            OpenPrice = findResultItem.ClosePrice,
                            DateTime = dayItem,
                            Amplitude = 0,
                            SettlePrice = findResultItem.SettlePrice
                        };
                    }
                    month++;
                }//end while
                // When the walk finds nothing, the date stays missing on the long side, so the two
                // lists can still differ in length.
                if (addItem != null)
                {
                    longSeries.Add(addItem);
                }
            }
            // Mirror of the loop above: dates only the long series has are filled into
            // shortSeries, fetching from the short instrument before its first date.
            foreach (DateTime dayItem in longOnlyDates)
            {
                SeasonalCycleModel addItem = null;

                if (dayItem < firstShortDate)
                {
                    if (!isFirstShortDay)
                    {
                        KLineInfo simpleKline = GetKLineInfoByDate(param.ShortStock.ProdCode, param.ShortStock.MarketCode, period, dayItem);
                        if (simpleKline != null)
                        {
                            shortSeries.Add(new SeasonalCycleModel
                            {
                                ChangePct = 0,
                                ClosePrice = simpleKline.ClosePrice,
                                HighPrice = simpleKline.ClosePrice,
                                LowPrice = simpleKline.ClosePrice,
                                PreClosePrice = simpleKline.ClosePrice,
                                OpenPrice = simpleKline.ClosePrice,
                                DateTime = dayItem,
                                Amplitude = 0,
                                SettlePrice = simpleKline.SettlePrice
                            });
                        }
                    }
                    continue;
                }

                int month = 1;
                while (addItem == null)
                {
                    DateTime lastTime = dayItem.AddDays(-month);
                    if (lastTime < shortSeries.FirstOrDefault()?.DateTime)
                    {
                        break;
                    }
                    SeasonalCycleModel findResultItem = shortSeries.FirstOrDefault(r => r.DateTime == lastTime);
                    if (findResultItem != null)
                    {
                        addItem = new SeasonalCycleModel
                        {
                            ChangePct = 0,
                            ClosePrice = findResultItem.ClosePrice,
                            HighPrice = findResultItem.ClosePrice,
                            LowPrice = findResultItem.ClosePrice,
                            PreClosePrice = findResultItem.ClosePrice,
                            OpenPrice = findResultItem.ClosePrice,
                            DateTime = dayItem,
                            Amplitude = 0,
                            SettlePrice = findResultItem.SettlePrice
                        };
                    }
                    month++;
                }
                if (addItem != null)
                {
                    shortSeries.Add(addItem);
                }
            }
            // Fillers were appended at the end, so both lists are re-sorted by date. Callers pair
            // them by index afterwards.
            longSeries.Sort((x, y) => x.DateTime.CompareTo(y.DateTime));
            shortSeries.Sort((x, y) => x.DateTime.CompareTo(y.DateTime));

        }

        /// <summary>
        /// 获取价差model
        /// </summary>
        /// <param name="period"></param>
        /// <param name="time"></param>
        /// <param name="endTime"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static List<SeasonalCycleModel> GetSpreadData(KLinePeriod period, DateTime time, DateTime endTime, SeasonalCycleParamsModel param)
        {
            List<SeasonalCycleModel> result = new List<SeasonalCycleModel>();

            // Each side is already split into windows and padded by GetSingalVarietyData.
            // DistinctBy then keeps the first entry for each date.
            List<SeasonalCycleModel> longSeries = GetSingalVarietyData(param.LongStock.ProdCode, param.LongStock.MarketCode, period, time, endTime, param).DistinctBy(x => x.DateTime).ToList();
            List<SeasonalCycleModel> shortSeries = GetSingalVarietyData(param.ShortStock.ProdCode, param.ShortStock.MarketCode, period, time, endTime, param).DistinctBy(x => x.DateTime).ToList();

            if (longSeries == null || shortSeries == null || longSeries.Count == 0 || shortSeries.Count == 0)
            {
                return result;
            }

            var isReqUpData = false;
            // Alignment is skipped only when the period is monthly, both counts match and every
            // long month has a short bar in the same yyyy-MM. Any other period, or a count
            // mismatch, always goes through MakeupData.
            if (period == KLinePeriod.Month && longSeries.Count == shortSeries.Count)
            {
                foreach (var item in longSeries)
                {
                    ///有可能出现合约月份不一致的情况，故比较日期要到年月即可
                    bool isFind = shortSeries.Exists(r => r.DateTime.ToString("yyyy-MM").Equals(item.DateTime.ToString("yyyy-MM")));
                    if (!isFind)
                    {
                        isReqUpData = true;
                    }
                }
            }
            else
            {
                isReqUpData = true;
            }

            if (isReqUpData)
            {
                MakeupData(ref longSeries, ref shortSeries, param, period);
            }

            // Pairs bars by index and stamps each pair with the long bar's date. The loop stops at
            // the shorter list when alignment left the lengths unequal.
            int count = longSeries.Count();
            decimal premPrice = 0;
            decimal itemChangePrice = 0;
            for (int i = 0; i < count; i++)
            {
                if (i >= shortSeries.Count)
                {
                    break;
                }

                if (shortSeries[i] != null && longSeries[i] != null)
                {
                    SeasonalCycleModel item = new SeasonalCycleModel();

                    item.DateTime = longSeries[i].DateTime;
                    // Every price is long minus short, and the spread's previous close falls back
                    // to the spread of the opens when it is zero. Example: closes 5200 and 5000
                    // give 200, and previous closes 5150 and 4980 give 170. ChangePct is then 30 *
                    // 100 / 170, about 17.65.
                    item.ClosePrice = longSeries[i].ClosePrice - shortSeries[i].ClosePrice;
                    item.HighPrice = longSeries[i].HighPrice - shortSeries[i].HighPrice;
                    item.LowPrice = longSeries[i].LowPrice - shortSeries[i].LowPrice;
                    item.OpenPrice = longSeries[i].OpenPrice - shortSeries[i].OpenPrice;
                    item.PreClosePrice = longSeries[i].PreClosePrice - shortSeries[i].PreClosePrice;
                    premPrice = decimal.Zero == item.PreClosePrice ? item.OpenPrice : item.PreClosePrice;
                    itemChangePrice = item.ClosePrice - premPrice;
                    item.ChangePct = decimal.Zero == premPrice ? decimal.Zero : itemChangePrice * 100 / premPrice;
                    item.Amplitude = decimal.Zero == premPrice ? decimal.Zero : Math.Abs((item.HighPrice - item.LowPrice) / premPrice);

                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// 获取比值model
        /// </summary>
        /// <param name="period"></param>
        /// <param name="time"></param>
        /// <param name="endTime"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static List<SeasonalCycleModel> GetVaritetyRatioData(KLinePeriod period, DateTime time, DateTime endTime, SeasonalCycleParamsModel param)
        {
            // Same flow as GetSpreadData, including the alignment rule, but each price is long
            // divided by short.
            List<SeasonalCycleModel> result = new List<SeasonalCycleModel>();

            List<SeasonalCycleModel> longSeries = GetSingalVarietyData(param.LongStock.ProdCode, param.LongStock.MarketCode, period, time, endTime, param).DistinctBy(x => x.DateTime).ToList();
            List<SeasonalCycleModel> shortSeries = GetSingalVarietyData(param.ShortStock.ProdCode, param.ShortStock.MarketCode, period, time, endTime, param).DistinctBy(x => x.DateTime).ToList();

            if (longSeries == null || shortSeries == null || longSeries.Count == 0 || shortSeries.Count == 0)
            {
                return result;
            }

            var isReqUpData = false;
            if (period == KLinePeriod.Month && longSeries.Count == shortSeries.Count)
            {
                foreach (var item in longSeries)
                {
                    ///有可能出现合约月份不一致的情况，故比较日期要到年月即可
                    bool isFind = shortSeries.Exists(r => r.DateTime.ToString("yyyy-MM").Equals(item.DateTime.ToString("yyyy-MM")));
                    if (!isFind)
                    {
                        isReqUpData = true;
                    }
                }
            }
            else
            {
                isReqUpData = true;
            }
            if (isReqUpData)
            {
                MakeupData(ref longSeries, ref shortSeries, param, period);
            }

            int count = longSeries.Count();
            decimal premPrice = 0;
            decimal itemChangePrice = 0;
            for (int i = 0; i < count; i++)
            {
                if (i >= shortSeries.Count)
                {
                    break;
                }

                if (shortSeries[i] != null && longSeries[i] != null)
                {
                    SeasonalCycleModel item = new SeasonalCycleModel();

                    item.DateTime = longSeries[i].DateTime;
                    // Any short price of zero makes the matching ratio 0 instead of dividing.
                    item.ClosePrice = decimal.Zero == shortSeries[i].ClosePrice ? decimal.Zero : longSeries[i].ClosePrice / shortSeries[i].ClosePrice;
                    item.HighPrice = decimal.Zero == shortSeries[i].HighPrice ? decimal.Zero : longSeries[i].HighPrice / shortSeries[i].HighPrice;
                    item.LowPrice = decimal.Zero == shortSeries[i].LowPrice ? decimal.Zero : longSeries[i].LowPrice / shortSeries[i].LowPrice;
                    item.OpenPrice = decimal.Zero == shortSeries[i].OpenPrice ? decimal.Zero : longSeries[i].OpenPrice / shortSeries[i].OpenPrice;

                    // The denominator of the previous-close ratio is the short previous close, or
                    // the short open when that is zero, while the long previous close is used as
                    // is. Example: 5100 over 5000 gives 1.02. With a close ratio of 5200 / 5000 =
                    // 1.04, the change is 0.02 and ChangePct is about 1.96.
                    premPrice = decimal.Zero == shortSeries[i].PreClosePrice ? shortSeries[i].OpenPrice : shortSeries[i].PreClosePrice;
                    item.PreClosePrice = decimal.Zero == premPrice ? decimal.Zero : longSeries[i].PreClosePrice / premPrice;
                    itemChangePrice = item.ClosePrice - item.PreClosePrice;
                    item.ChangePct = decimal.Zero == item.PreClosePrice ? decimal.Zero : itemChangePrice * 100 / item.PreClosePrice;
                    item.Amplitude = decimal.Zero == item.PreClosePrice ? decimal.Zero : Math.Abs((item.HighPrice - item.LowPrice) / item.PreClosePrice);

                    result.Add(item);
                }
            }
            return result;
        }

        private static DateTime GetStartTime(int year, int lastYears, MonthType monthType)
        {
            // Returns the first day of the earliest yearly window; year is the window count and
            // lastYears the final year. For CalendarYear with year 3 and lastYears 2023, this is
            // 2021-01-01. A failed parse leaves DateTime.MinValue.
            DateTime time = DateTime.MinValue;
            if (monthType == MonthType.CalendarYear)
            {
                DateTime.TryParse((lastYears - year + 1).ToString() + "-01-01", out time);
            }
            else
            {
                // Rolling windows start on the first of next month. Run in May with year 3 and
                // lastYears 2023, this gives 2020-06-01. Run in December, the month wraps to
                // January and the start becomes 2021-01-01.
                int now = DateTime.Now.Month + 1;
                if (now > 12)
                {
                    DateTime.TryParse((lastYears + 1 - year).ToString() + "-01-01", out time);
                }
                else
                {
                    DateTime.TryParse((lastYears - year).ToString() + "-" + now.ToString() + "-01", out time);
                }
            }
            return time;
        }

        private static DateTime GetEndTime(int lastYears, MonthType monthType)
        {
            // Returns the last day of the final window, matching GetStartTime. For CalendarYear
            // this is 2023-12-31 when lastYears is 2023. Otherwise it is the day before the first
            // of next month in lastYears, so 2023-05-31 when run in May, or 2023-12-31 when run in
            // December.
            DateTime time = DateTime.MinValue;
            if (monthType == MonthType.CalendarYear)
            {
                DateTime.TryParse(lastYears.ToString() + "-12-31", out time);
            }
            else
            {
                if (DateTime.Now.Month + 1 > 12)
                {
                    //时间选择为nowMonth +1，当nowMonth为12时，则在checkTime后面年份上 + 1
                    DateTime.TryParse((lastYears + 1).ToString() + "-01-01", out time);
                    // Checking for MinValue keeps AddDays(-1) from throwing when the parse failed.
                    if (time != DateTime.MinValue)
                    {
                        time = time.AddDays(-1);
                    }
                }
                else
                {
                    DateTime.TryParse(lastYears.ToString() + "-" + (DateTime.Now.Month + 1).ToString() + "-01", out time);
                    if (time != DateTime.MinValue)
                    {
                        time = time.AddDays(-1);
                    }
                }
            }
            return time;
        }

        public static List<string> InitMonthList(MonthType monthType)
        {
            // Returns twelve zero-padded month labels. CalendarYear gives 01 to 12. Otherwise the
            // list starts at next month and wraps: run in May it gives 06 to 12, then 01 to 05.
            // Run in December, every month exceeds 12, so it gives 01 to 12.
            List<string> monthList = new List<string>();
            if (monthType == MonthType.CalendarYear)
            {
                for (int i = 1; i <= 12; i++)
                {
                    if (i < 10)
                    {
                        monthList.Add(string.Format("0{0}", i));
                    }
                    else
                    {
                        monthList.Add(string.Format("{0}", i));
                    }
                }
            }
            else
            {
                int now = DateTime.Now.Month + 1;
                int tmpMonth = 1;
                for (int i = 0; i < 12; i++)
                {
                    int month = now + i;
                    if (month > 12)
                    {
                        // Months past 12 are replaced by a counter restarting at 1, which gives
                        // the wrap into the next year.
                        month = tmpMonth++;
                    }
                    if (month < 10)
                    {
                        monthList.Add(string.Format("0{0}", month));
                    }
                    else
                    {
                        monthList.Add(string.Format("{0}", month));
                    }
                }
            }
            return monthList;
        }

        public static List<List<SeasonalCycleModel>> GetMakeUpDataListByYear(SeasonalCycleParamsModel param, KLinePeriod period)
        {
            // Loads the full series for the configured years and splits it into one list per
            // yearly window, empty windows included.
            List<SeasonalCycleModel> result = GetDataList(param, period);
            return GetDataByYear(param, result);
        }

        public static List<SeasonalCycleModel> GetDataList(SeasonalCycleParamsModel param, KLinePeriod period)
        {
            List<SeasonalCycleModel> result = new List<SeasonalCycleModel>();
            // Both ends come from param and the current date, not from arguments. A DataType other
            // than the three handled returns an empty list.
            DateTime startTime = GetStartTime(param.Years, param.LastYears, param.MonthType);
            DateTime endTime = GetEndTime(param.LastYears, param.MonthType);

            if (param.DataType == SeasonalCycleDataType.SingleVariety)
            {
                result = GetSingalVarietyData(param.LongStock.ProdCode, param.LongStock.MarketCode, period, startTime, endTime, param);
            }
            else if (param.DataType == SeasonalCycleDataType.VaritetySpread)
            {
                result = GetSpreadData(period, startTime, endTime, param);
            }
            else if (param.DataType == SeasonalCycleDataType.VaritetyRatio)
            {
                result = GetVaritetyRatioData(period, startTime, endTime, param);
            }
            return result;
        }
        /// <summary>
        /// 补数据
        /// </summary>
        /// <param name="result"></param>
        /// <param name="period"></param>
        /// <param name="param"></param>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static List<List<SeasonalCycleModel>> MakeupDataList(List<SeasonalCycleModel> result, KLinePeriod period,
            SeasonalCycleParamsModel param, string prodCode, string marketCode)
        {
            // Pads each yearly window so that it has a bar for every date key found anywhere in
            // result. Keys are MM-dd for daily bars and MM for other periods. Missing keys get
            // flat bars copied from the nearest earlier close. Empty windows are left out of the
            // returned list, and the lists returned are the window lists themselves, with fillers
            // at their ends.
            List<List<SeasonalCycleModel>> retList = new List<List<SeasonalCycleModel>>();
            if (result == null || result.Count == 0)
            {
                return retList;
            }
            DateTime firstDate = result.FirstOrDefault().DateTime;

            bool isFirstDay = false;
            // If a bar can be fetched before the first date, its close replaces result[0]'s
            // previous close and ChangePct is recomputed, which changes the caller's list.
            // Otherwise isFirstDay blocks any filler before firstDate.
            KLineInfo firstKline = GetKLineInfoByDate(prodCode, marketCode, period, firstDate);
            if (firstKline == null)
            {
                isFirstDay = true;
            }
            else
            {
                result[0].PreClosePrice = firstKline.ClosePrice;
                result[0].ChangePct = decimal.Zero == result[0].PreClosePrice ? decimal.Zero : ((result[0].ClosePrice - firstKline.ClosePrice) * 100 / result[0].PreClosePrice);
            }
            List<List<SeasonalCycleModel>> groupList = GetDataByYear(param, result);
            // The key set spans all years, so a key seen in any year is expected in every year.
            // For example, if 2020 has 03-06 but 2021 does not, 2021 gets a filler for 03-06.
            IEnumerable<string> timeRangeList = period == KLinePeriod.Day ? result.Select(r => r.DateTime.ToString("MM-dd")).Distinct() : result.Select(r => r.DateTime.ToString("MM")).Distinct();
            foreach (List<SeasonalCycleModel> item in groupList)
            {
                if (item.Count == 0)
                {
                    continue;
                }
                List<SeasonalCycleModel> newResult = item;
                // lastYear is the year used to turn keys back into dates. For Lately12Month, a
                // window spanning two calendar years uses its first year instead, e.g. 2022 for a
                // window from 2022-06 to 2023-05.
                int? lastYear = item.LastOrDefault()?.DateTime.Year;
                //若为12个月的特殊情况，需要正确确定年份（在第二年情况下）
                if (param.MonthType == MonthType.Lately12Month)
                {
                    int? maxYear = item.LastOrDefault()?.DateTime.Year;
                    int? minYear = item.FirstOrDefault()?.DateTime.Year;
                    if (maxYear != minYear)
                    {
                        lastYear = item.LastOrDefault()?.DateTime.Year - 1;
                    }
                }
                List<string> thisGrupDateList = period == KLinePeriod.Day ? item.Select(r => r.DateTime.ToString("MM-dd")).ToList() : item.Select(r => r.DateTime.ToString("MM")).ToList();

                // Keys present in other years but absent from this window; when none are missing,
                // the window is kept unchanged.
                List<string> lastYearList = timeRangeList.Except(thisGrupDateList).ToList();
                if (lastYearList == null || lastYearList.Count() == 0)
                {
                    retList.Add(item);
                }
                else
                {
                    for (int i = 0; i < lastYearList.Count(); i++)
                    {
                        bool isNextYear = false;
                        DateTime lastTime;
                        if (param.MonthType == MonthType.Lately12Month)
                        {
                            // nextMonth is the month rolling windows start on: June when run in
                            // May, January when run in December. Keys earlier than it belong to
                            // the window's second calendar year. With a window from 2022-06, key
                            // 03-08 becomes 2023-03-08 while 07-01 stays 2022-07-01. Daily keys
                            // are compared as zero-padded MM-dd strings.
                            int nextMonth = DateTime.Now.Month % 12 + 1;
                            string nextMonthV = nextMonth < 10 ? string.Format("0{0}", nextMonth) : nextMonth.ToString();
                            if (period == KLinePeriod.Day && lastYearList[i].CompareTo(nextMonthV + "-01") < 0)
                            {
                                isNextYear = true;
                            }
                            //月线的情况，需要增加2021-03、2021-05、2021-08、2021-10、2021-12这几个月份仍然需要使用2021、而不是去使用2022
                            if (KLinePeriod.Month == period)
                            {
                                // Monthly keys are plain month numbers, so they are compared
                                // numerically with nextMonth.
                                int currenMonth = int.Parse(lastYearList[i]);
                                if (currenMonth < nextMonth)
                                {
                                    isNextYear = true;
                                }
                            }
                        }
                        else
                        {
                            isNextYear = false;
                        }
                        if (isNextYear)
                        {
                            // A monthly key such as 03 forms text like 2023-03, which parses as
                            // the first of that month.
                            DateTime.TryParse(string.Format("{0}-{1}", lastYear + 1, lastYearList[i]), out lastTime);
                        }
                        else
                        {
                            DateTime.TryParse(string.Format("{0}-{1}", lastYear, lastYearList[i]), out lastTime);
                        }
                        // Keys that form no valid date in that year, such as 02-29 in a non-leap
                        // year, leave MinValue and are skipped, as are dates after today.
                        if (lastTime == DateTime.MinValue || lastTime > DateTime.Today)
                        {
                            continue;
                        }
                        SeasonalCycleModel addModel = null;
                        // Dates before the series start are fetched from the adapter as flat bars,
                        // unless isFirstDay showed that nothing earlier could be fetched. If the
                        // adapter returns nothing, the key stays missing.
                        if (lastTime < firstDate)//取数据早了,大于早于查询出来的第一条数据
                        {
                            if (!isFirstDay)
                            {
                                KLineInfo favourKLine = GetKLineInfoByDate(prodCode, marketCode, period, lastTime);
                                if (favourKLine != null)
                                {
                                    newResult.Add(new SeasonalCycleModel
                                    {
                                        ChangePct = 0,
                                        ClosePrice = favourKLine.ClosePrice,
                                        HighPrice = favourKLine.ClosePrice,
                                        LowPrice = favourKLine.ClosePrice,
                                        PreClosePrice = favourKLine.ClosePrice,
                                        OpenPrice = favourKLine.ClosePrice,
                                        DateTime = lastTime,
                                        Amplitude = 0,
                                        SettlePrice = favourKLine.SettlePrice
                                    });
                                }
                            }
                            continue;
                        }

                        // Otherwise walks back one day at a time through the whole of result, not
                        // just this window, until an entry with exactly that date is found. Its
                        // close is copied into a flat bar dated lastTime. The walk gives up once
                        // it passes result's first date. Fillers are added to window lists, not to
                        // result, so they never serve as sources.
                        int month = 1;
                        while (addModel == null)
                        {
                            DateTime itemTime = lastTime.AddDays(-month);
                            DateTime? firstStatTime = result.FirstOrDefault()?.DateTime;
                            if (itemTime < firstStatTime)
                            {
                                break;
                            }
                            SeasonalCycleModel findItem = result.FirstOrDefault(r => r.DateTime == itemTime);
                            if (findItem != null)
                            {
                                addModel = new SeasonalCycleModel
                                {
                                    ChangePct = 0,
                                    ClosePrice = findItem.ClosePrice,
                                    HighPrice = findItem.ClosePrice,
                                    LowPrice = findItem.ClosePrice,
                                    PreClosePrice = findItem.ClosePrice,
                                    OpenPrice = findItem.ClosePrice,
                                    DateTime = lastTime,
                                    Amplitude = 0,
                                    SettlePrice = findItem.SettlePrice
                                };
                            }
                            //循环结束或者模型找到后退出
                            month++;
                        }
                        if (addModel != null)
                        {
                            newResult.Add(addModel);
                        }
                    }
                    // The window list itself is added, now holding its fillers at the end, out of
                    // date order.
                    retList.Add(newResult);
                }
            }
            return retList;
        }
        public static List<List<SeasonalCycleModel>> GetDataByYear(SeasonalCycleParamsModel param, List<SeasonalCycleModel> list)
        {
            // Each window runs from its start up to, but not including, the next start, and the
            // last one runs for one year. With starts 2021-01-01, 2022-01-01 and 2023-01-01, the
            // last window ends before 2024-01-01. Items outside every window are dropped. Empty
            // windows still yield an empty list, so there is one list per window, in order.
            List<List<SeasonalCycleModel>> result = new List<List<SeasonalCycleModel>>();

            var dividedTimeList = GetDividedTimeList(param.MonthType, param.Years, param.LastYears);
            for (int i = 0; i < dividedTimeList.Count; i++)
            {
                List<SeasonalCycleModel> model = null;
                if (i + 1 < dividedTimeList.Count())
                {
                    model = list.Where(r => r.DateTime >= dividedTimeList[i] && r.DateTime < dividedTimeList[i + 1]).ToList();
                }
                else
                {
                    DateTime endTime = dividedTimeList[i].AddYears(1);
                    model = list.Where(r => r.DateTime >= dividedTimeList[i] && r.DateTime < endTime).ToList();
                }
                result.Add(model);
            }
            return result;
        }

        private static List<DateTime> GetDividedTimeList(MonthType monthType, int year, int lastYears)
        {
            // Produces window start dates one year apart, beginning at GetStartTime. A count of
            // zero or less gives an empty list.
            List<DateTime> result = new List<DateTime>();
            DateTime startTime = GetStartTime(year, lastYears, monthType);

            for (int i = 0; i < year; i++)
            {
                result.Add(startTime.AddYears(i));
            }
            return result;
        }
    }
}
