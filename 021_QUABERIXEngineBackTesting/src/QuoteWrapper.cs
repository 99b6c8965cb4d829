/*
 * Serves back-test price bars from in-memory caches that are filled first from local CSV files,
 * then from the quote adapter, and written back to disk. GetPartAllBar is the entry point: day
 * requests go through LoadDayBars, and minute requests go through LoadMinuteBars, which first
 * makes sure the symbol's day bars exist because it fills missing minutes with that day's close.
 * The bar caches, the trading calendar, the trade-section cache and the first-trade-date cache are
 * static, so every instance shares them; the constructor loads the calendar once and must run
 * before any lookup. Live snapshots from the adapter update the current minute bar of any month
 * already cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace QUABERIX.Engine.BackTesting
{
    public class QuoteWrapper
    {
        /// <summary>
        /// 每日开高低收量
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Generic.SortedList<System.DateTime, Bar>> dayBars = new System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Generic.SortedList<System.DateTime, Bar>>();
        /// <summary>
        /// 按月开高低收量
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Generic.SortedList<System.DateTime, Bar>> minuteBars = new System.Collections.Concurrent.ConcurrentDictionary<string, System.Collections.Generic.SortedList<System.DateTime, Bar>>();
        /// <summary>
        /// 最后访问的交易代码
        /// </summary>
        private System.Collections.Generic.List<string> lastCodes = new System.Collections.Generic.List<string>();
        /// <summary>
        /// 最后访问的交易代码上限值
        /// </summary>
        private static uint lastCodesMaxCount = 100;
        /// <summary>
        /// 本地文件历史数据根目录
        /// </summary>
        private string cachePath = System.AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// 交易日与序号对应表
        /// </summary>
        static System.Collections.Generic.SortedList<System.DateTime, int> tradingDays =
             new System.Collections.Generic.SortedList<System.DateTime, int>();
        /// <summary>
        /// 交易时段缓存
        /// </summary>
        static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<QUABERIX.Common.Models.TradeSection>> tradeSectionCache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<QUABERIX.Common.Models.TradeSection>>();
        /// <summary>
        /// 标的首个交易日缓存
        /// </summary>
        static System.Collections.Generic.Dictionary<string, DateTime> firstTradeDates = new System.Collections.Generic.Dictionary<string, System.DateTime>();
        /// <summary>
        /// 补充行情
        /// </summary>
        private QUABERIX.Adapter.Quote.IQuoteAdapter quoteAdapter;

        /// <summary>
        /// 创建时间
        /// </summary>
        private System.DateTime createdTime = System.DateTime.Now;

        /// <summary>
        /// Serializes OnQuotePublished, so snapshots arriving on several threads update bars one at
        /// a time.
        /// </summary>
        private readonly object syncRoot = new object();

        /// <summary>
        /// 初始化行情处理
        /// </summary>
        /// <param name="quoteAdapter"></param>
        public QuoteWrapper(QUABERIX.Adapter.Quote.IQuoteAdapter quoteAdapter)
        {
            this.quoteAdapter = quoteAdapter;
            // From here on, every published snapshot feeds OnQuotePublished for the lifetime of
            // this instance.
            this.quoteAdapter.OnPublished += OnQuotePublished;
            //将历史数据安装在对应的目录中
            cachePath = System.AppDomain.CurrentDomain.BaseDirectory + "file_storage_folder";
            // The calendar is static, so only the first instance reads the file; later instances
            // reuse it.
            if (tradingDays.Count == 0)
            {
                string filename = System.AppDomain.CurrentDomain.BaseDirectory;
                filename = filename + "/config/Calendar/calendar.cn.json";
                // The file must be a JSON array of date strings; each entry becomes one trading
                // day.
                Newtonsoft.Json.Linq.JArray ja = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(new System.IO.StreamReader(filename).ReadToEnd());
                int index = 0;
                foreach (var jv in ja)
                {
                    // The stored value is the entry's position in the file, which matches the
                    // key's position in the sorted list only when the file lists dates in
                    // ascending order; GetTradingDayIndex and LoadDayBars mix both. A duplicate
                    // date makes Add throw.
                    tradingDays.Add(System.Convert.ToDateTime(jv.ToString()), index);
                    index++;
                }
            }
        }

        /// <summary>
        /// 获取指定时间对应的日线或当月分钟线数据
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="dt"></param>
        /// <param name="frequency"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<QUABERIX.Engine.BackTesting.Bar> GetPartAllBar(string symbol, long dt, string frequency)
        {
            DateTime getBarDataTime = utils.ConvertLongToDateTime(dt);
            switch (frequency)
            {
                case "day":
                    {
                        if (!dayBars.ContainsKey(symbol))
                        {
                            // The first request for a symbol creates its cache entry, which the
                            // lock below needs.
                            LoadDayBars(symbol, getBarDataTime);
                        }

                        lock (dayBars[symbol])
                        {
                            // A date that is absent reaches LoadDayBars, but that only downloads
                            // when the date lies after the last cached day, so a missing date
                            // inside the range (a holiday, say) returns the list unchanged.
                            if (!dayBars[symbol].ContainsKey(getBarDataTime))
                            {
                                LoadDayBars(symbol, getBarDataTime);
                            }
                            // Returns a copy of all cached day bars, not only those up to dt.
                            return dayBars[symbol].Values.ToList<Bar>();
                        }
                    }
                case "min":
                    {
                        // This must equal LoadMinuteBars' key, symbol plus Year*100+Month, so dt
                        // divided by 10^8 has to give yyyyMM, as with a yyyyMMddHHmmss value:
                        // 20240315093000 gives 202403.
                        var symbolHashCode = symbol + (dt / 100000000).ToString();
                        //pull next month min bave data run alone thread
                        if (getBarDataTime.AddMonths(1) <= System.DateTime.Now)
                        {
                            // Builds the next month's key the same way, from a yyyyMMdd value
                            // divided by 100.
                            string symbolHashCodeNextMonth = symbol + (utils.ConvertTimeToInt(getBarDataTime.AddMonths(1)) / 100).ToString();
                            if (!minuteBars.ContainsKey(symbolHashCodeNextMonth))
                            {
                                // Fire-and-forget prefetch of the next month; the caller does not
                                // wait, and the task runs only when that month has already fully
                                // begun.
                                System.Threading.Tasks.Task.Factory.StartNew(() => LoadMinuteBars(symbol, getBarDataTime.AddMonths(1)));
                            }
                        }
                        if (!minuteBars.ContainsKey(symbolHashCode))
                        {
                            LoadMinuteBars(symbol, getBarDataTime);
                        }
                        // LoadMinuteBars locks the same list again; Monitor locks are re-entrant,
                        // so holding it here does not block that call.
                        lock (minuteBars[symbolHashCode])
                        {
                            // An exact minute missing from the month (for example the current
                            // minute) triggers another download pass.
                            if (!minuteBars[symbolHashCode].ContainsKey(getBarDataTime))
                            {
                                LoadMinuteBars(symbol, getBarDataTime);
                            }
                            // Returns a copy of the whole month's bars.
                            return minuteBars[symbolHashCode].Values.ToList<Bar>();
                        }
                    }
                default:
                    {
                        throw new Exception("QM自主回测引擎只支持按天、按小时分钟频的次级数据");
                    }
            }
        }

        /// <summary>
        /// 获取标的交易时段
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<QUABERIX.Common.Models.TradeSection> GetTradeMinute(string symbol)
        {
            try
            {
                // The part after the first dot is the cache key, so all symbols with the same
                // suffix share the sections fetched for the first one. A symbol without a dot
                // throws here and the catch returns null.
                string capitalType = symbol.Split('.')[1];
                // Without braces this lock covers the whole if/else below; the inner lock on the
                // same object is re-entrant.
                lock (tradeSectionCache)
                if (!tradeSectionCache.ContainsKey(capitalType))
                {
                    // Any failure while reading the snapshot also ends in the catch and yields
                    // null.
                    System.Collections.Generic.IList<QUABERIX.Common.Models.TradeSection> lsTradeSections = quoteAdapter.GetSnapshot(symbol.Split('.')[0], capitalType).MarketInfo.TradeSections;
                    if (lsTradeSections != null)
                    {
                        lock (tradeSectionCache)
                        {
                            if (!tradeSectionCache.ContainsKey(capitalType))
                            {
                                tradeSectionCache.Add(capitalType, lsTradeSections.ToList<QUABERIX.Common.Models.TradeSection>());
                            }
                        }
                        return tradeSectionCache[capitalType];
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return tradeSectionCache[capitalType];
                }

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 取得日期在交易日表中的序号
        /// </summary>
        /// <returns></returns>
        private int GetTradingDayIndex(System.DateTime myDate)
        {
            // An exact calendar hit returns the stored index directly.
            if (tradingDays.ContainsKey(myDate.Date))
            {
                return tradingDays[myDate.Date];
            }
            else
            {
                // Binary search over positions: low ends at the last calendar day not after
                // myDate, or 0 if myDate is before the whole calendar. With five days and myDate
                // between the third and fourth: mid 2 fits so low=2, mid 3 is later so high=3, and
                // 2 is returned.
                int low = 0, high = tradingDays.Count;

                while (high - low > 1)
                {
                    int mid = (high + low) / 2;

                    if (tradingDays.Keys[mid] > myDate.Date)
                    {
                        high = mid;
                    }
                    else
                    {
                        low = mid;
                    }
                }

                // This is a position in the sorted keys, which is why callers can pass it to
                // tradingDays.Keys[...].
                return low;
            }
        }

        /// <summary>
        /// 缓存每天价格
        /// </summary>
        private void LoadDayBars(string symbol, DateTime myDate)
        {
            // Registers the symbol and warms the trade-section and first-date caches before any
            // download.
            TouchSymbol(symbol);
            string[] s = symbol.Split('.');
            bool bShowlog = true;
            // Work happens only when nothing is cached or myDate is after the last cached day.
            if (!dayBars.ContainsKey(symbol) || dayBars[symbol].Count == 0 || myDate > dayBars[symbol].Keys.Last())
            {
                /// 默认从交易日历首日开始下载
                DateTime lastDate = tradingDays.Keys[0];
                // Holds the last day already on disk or in memory; MaxValue means nothing was
                // cached, so the whole list is written at the end.
                DateTime minDate = DateTime.MaxValue;

                /// 无此缓存时先读取本地日线文件
                if (!dayBars.ContainsKey(symbol))
                {
                    // The empty list is added first so other threads that see the key do not call
                    // this again.
                    dayBars.TryAdd(symbol, new System.Collections.Generic.SortedList<System.DateTime, Bar>());
                    var lsBars = resource_date_day(symbol, myDate, "day");
                    if (lsBars != null)
                    {
                        lock (dayBars)
                        {
                            // Replaces the placeholder with the file's bars.
                            dayBars[symbol] = lsBars;
                        }
                        minDate = lsBars.Last().Key;
                    }
                }

                /// 已有数据时从最后一天开始补充
                if (dayBars[symbol].Count > 0)
                {
                    // Downloading resumes from the last cached day instead of the calendar's first
                    // day.
                    lastDate = dayBars[symbol].Last().Key;
                    minDate = lastDate;
                }

                var sortedList = dayBars[symbol];
                lock (sortedList)
                {
                    /// 新下载的日线
                    List<QUABERIX.Common.Models.KLineInfo> newValues = new List<QUABERIX.Common.Models.KLineInfo>();
                    while (bShowlog)
                    {
                        // Requests up to 2000 day bars forward from the day before lastDate, so
                        // the last cached day comes back again; the ContainsKey check below drops
                        // it.
                        var ilLKLineInfo = quoteAdapter.GetKLineByOffset(s[0], s[1], QUABERIX.Common.Models.KLinePeriod.Day, QUABERIX.Engine.BackTesting.utils.ConvertTimeToInt(lastDate.AddDays(-1)), 0, 2000, QUABERIX.Common.Models.SearchDirection.Forward, QUABERIX.Common.Models.RightRecoveryMode.Original);
                        if (ilLKLineInfo == null || ilLKLineInfo.Count == 0)
                        {
                            /// 下载数据没有数据，跳出循环
                            break;
                        }
                        else
                        {
                            // A batch ending on the same date as the previous one made no
                            // progress, so the loop stops instead of repeating.
                            if (newValues != null && newValues.Count > 0)
                            {
                                /// 如果下载到数据重复
                                if (ilLKLineInfo.Last().DateTime.Date == newValues.Last().DateTime.Date)
                                {
                                    /// 重复数据的下载，需要跳出
                                    break;
                                }
                            }
                            // Stops after this batch once it reaches the latest calendar trading
                            // day on or before today.
                            if (ilLKLineInfo.Last().DateTime.Date == tradingDays.Keys[GetTradingDayIndex(DateTime.Now.Date)])
                            {
                                bShowlog = false;
                            }

                            newValues.AddRange(ilLKLineInfo);
                            // The next request starts at the newest day received.
                            lastDate = newValues.Last().DateTime.Date;
                        }
                    }
                    if (newValues.Count > 0)
                    {
                        /// 在上层数据的切片后面加上本次下载的切片
                        var firstDay = newValues.First().DateTime.Date;
                        // The indexer throws if the first downloaded date is not in the calendar.
                        int firstPos = tradingDays[firstDay];
                        int todayPos = GetTradingDayIndex(DateTime.Now.Date);
                        /// 云端没有下载下来或本地还没有进入的数据
                        var lsNotDownloadData = tradingDays.Keys.Skip(firstPos).Take(todayPos - firstPos).ToList();
                        foreach (var kline in newValues)
                        {
                            lsNotDownloadData.Remove(kline.DateTime.Date);
                            if (!dayBars[symbol].ContainsKey(kline.DateTime.Date))
                            {
                                dayBars[symbol].Add(kline.DateTime.Date, new Bar(kline));
                            }
                        }

                        /// 判断从前面下载完成后序列列表数值是否少些一个时间的数据，如果少于得将那天补齐
                        firstPos = tradingDays.IndexOfKey(dayBars[symbol].Keys[0]);
                        // While the cache holds fewer days than the calendar span up to today,
                        // each missing day gets a flat bar at the previous trading day's close.
                        // With firstPos 10, todayPos 15 and 4 cached days, one day is filled.
                        while (todayPos - firstPos > dayBars[symbol].Count)
                        {
                            foreach (var symbolDatetime1 in lsNotDownloadData)
                            {
                                var index = tradingDays[symbolDatetime1];
                                if (index > 0)
                                {
                                    // The previous day's bar must already exist; the list is in
                                    // date order, so a run of missing days is filled one after
                                    // another, each from the bar just added.
                                    var time = tradingDays.Keys[index - 1];
                                    var v = dayBars[symbol][time].close;
                                    if (!dayBars[symbol].ContainsKey(symbolDatetime1))
                                    {
                                        dayBars[symbol].Add(symbolDatetime1, new Bar(symbolDatetime1, Convert.ToDecimal(v)));
                                    }
                                }
                            }

                            // Rebuilds the still-missing days before another pass.
                            if (todayPos - firstPos > dayBars[symbol].Count)
                            {
                                lsNotDownloadData = tradingDays.Keys.Skip(firstPos).Take(todayPos - firstPos).ToList();
                                foreach (var key in dayBars[symbol].Keys)
                                {
                                    lsNotDownloadData.Remove(key);
                                }
                            }
                        }
                    }

                    /// 收盘前移除当天未完成的日线
                    var lastTradeSection = GetTradeMinute(symbol).Last();
                    DateTime BarDateTime = DateTime.Now;
                    int nowTime = BarDateTime.Hour * 100 + BarDateTime.Minute;
                    if (nowTime < lastTradeSection.CloseTime && dayBars[symbol].ContainsKey(BarDateTime.Date))
                    {
                        dayBars[symbol].Remove(BarDateTime.Date);
                    }
                }

                if (minDate != DateTime.MaxValue)
                {
                    // minDate is the last day already cached before this download. Only bars after
                    // it are passed on, because the day file is opened for append.
                    int count = dayBars[symbol].IndexOfKey(minDate) + 1;
                    if (count < dayBars[symbol].Count)
                    {
                        write_date_file(symbol, DateTime.Now, "day", dayBars[symbol].Values.Skip(count).ToList<Bar>());
                        return;
                    }
                }
                else
                {
                    // Nothing was cached before, so every bar goes to the file.
                    write_date_file(symbol, DateTime.Now, "day", dayBars[symbol].Values.ToList<Bar>());
                }
            }
        }

        /// <summary>
        /// 缓存当月分钟价格
        /// </summary>
        private void LoadMinuteBars(string symbol, DateTime myDate)
        {
            // Day bars are needed below, where each missing trading day's minutes are filled from
            // its day close.
            if (!dayBars.ContainsKey(symbol))
            {
                LoadDayBars(symbol, myDate);
            }
            // Waits until the day cache entry exists; LoadDayBars adds the key before it
            // downloads.
            while (!dayBars.ContainsKey(symbol))
            {
                System.Threading.Thread.Sleep(5);
            }
            // The month key, such as symbol plus 202403; GetPartAllBar builds the same key from
            // dt.
            string key = symbol + (myDate.Year * 100 + myDate.Month);
            // TouchSymbol strips the six trailing digits of this key to get the symbol back, while
            // its recent-codes list keeps the monthly key.
            TouchSymbol(key);
            string[] s = symbol.Split('.');
            if (!minuteBars.ContainsKey(key))
            {
                // Placeholder first, then the month's file contents if a file exists.
                minuteBars.TryAdd(key, new System.Collections.Generic.SortedList<System.DateTime, Bar>());
                var lsBars = resource_date_day(symbol, myDate, "min");
                if (lsBars != null)
                {
                    lock (minuteBars)
                    {
                        minuteBars[key] = lsBars;
                    }
                }
            }

            lock (minuteBars[key])
            {
                var sortedList = minuteBars[key];
                bool bShowlog = true;
                // Downloading starts at the first of the month, or at the last cached minute.
                var lastDate = new DateTime(myDate.Year, myDate.Month, 1);
                if (sortedList.Count > 0)
                {
                    lastDate = sortedList.Last().Key;
                }
                while (bShowlog)
                {
                    // Only the date of lastDate is sent as yyyyMMdd, so each request restarts at
                    // the beginning of that day, forward, for up to 1440 bars (one day of
                    // minutes).
                    var ilLKLineInfo = quoteAdapter.GetKLineByOffset(s[0], s[1], QUABERIX.Common.Models.KLinePeriod.Minute1, lastDate.Year * 10000 + lastDate.Month * 100 + lastDate.Day, 0, 1440, QUABERIX.Common.Models.SearchDirection.Forward, QUABERIX.Common.Models.RightRecoveryMode.Original);
                    // An empty batch or one that ends before this month means nothing is left to
                    // add.
                    if (ilLKLineInfo.Count == 0 || ilLKLineInfo.Last().DateTime < new DateTime(myDate.Year, myDate.Month, 1))
                    {
                        break;
                    }
                    else
                    {
                        // The batch starts after the next month's first day at midnight, e.g.
                        // 1 April 00:00, so nothing more for this month can follow.
                        if (ilLKLineInfo.First().DateTime > new DateTime(myDate.Year, myDate.Month, 1).AddMonths(1))
                        {
                            break;
                        }
                        //判断是否当天下载的
                        if (utils.ConverDateTimeToLong(ilLKLineInfo.Last().DateTime) / 100 >= utils.ConverDateTimeToLong(DateTime.Now.AddMinutes(-1)) / 100)
                        {
                            bShowlog = false;
                        }
                        // Newest first, so the loop below adds bars until it meets a minute
                        // already cached and leaves the overlap alone.
                        ilLKLineInfo = Enumerable.Reverse(ilLKLineInfo.ToList()).ToList();
                        int countBefore = sortedList.Count;

                        foreach (var kline in ilLKLineInfo)
                        {
                            if (sortedList.ContainsKey(kline.DateTime))
                            {
                                break;
                            }
                            // A bar from another month is not added and ends the download after
                            // this batch.
                            if (kline.DateTime.Month != myDate.Month)
                            {
                                bShowlog = false;
                            }
                            else
                            {
                                if (!sortedList.ContainsKey(kline.DateTime))
                                {
                                    sortedList.Add(kline.DateTime, new Bar(kline));
                                }
                            }
                        }
                        // A pass that added nothing ends the loop, so repeated identical batches
                        // cannot spin.
                        if (sortedList.Count == countBefore)
                        {
                            break;
                        }
                        lastDate = sortedList.Last().Key;
                    }
                }
                // An empty month is neither filled nor written.
                if (sortedList.Count == 0)
                {
                    return;
                }
                DateTime BarDateTime = new DateTime(myDate.Year, myDate.Month, 1);
                var tradeSections = GetTradeMinute(symbol);
                // Visits each calendar day of the month before today.
                while (BarDateTime.Month == myDate.Month && BarDateTime.Date < DateTime.Now.Date)
                {
                    // OpenMinutes is a minute offset from midnight; with 570 the probe is 09:33,
                    // and a trading day without that minute counts as missing.
                    if (tradingDays.ContainsKey(BarDateTime) && !sortedList.ContainsKey(BarDateTime.AddMinutes(tradeSections[0].OpenMinutes + 3))) //每天
                    {
                        Bar lastBar;
                        lock (dayBars[symbol])
                        {
                            // Throws if the day cache lacks this trading day.
                            lastBar = dayBars[symbol][BarDateTime.Date];
                        }
                        foreach (var tradeSection in tradeSections)
                        {
                            // Fills every session minute after the open up to the close with a
                            // flat bar at the day's close, e.g. 09:31 through the close for
                            // OpenMinutes 570.
                            for (int i = tradeSection.OpenMinutes + 1; i <= tradeSection.CloseMinutes; i++)
                            {
                                var time = lastBar.time.AddMinutes(i);
                                if (!sortedList.ContainsKey(time))
                                {
                                    sortedList.Add(time, new Bar(time, Convert.ToDecimal(lastBar.close)));
                                }
                            }
                        }
                    }
                    BarDateTime = BarDateTime.AddDays(1);
                }
                // A bar stamped with the current minute is still forming and is dropped.
                if (utils.ConverDateTimeToLong(minuteBars[key].Last().Key) / 100 == utils.ConverDateTimeToLong(DateTime.Now) / 100)
                {
                    minuteBars[key].RemoveAt(minuteBars[key].Count - 1);
                }
            }
            // Only past months are saved; write_date_file leaves an existing month file alone, so
            // each month is written once.
            if (myDate.Year != DateTime.Now.Year || myDate.Month != DateTime.Now.Month)
            {
                write_date_file(symbol, myDate, "min", minuteBars[key].Values.ToList<Bar>());
            }
        }

        /// <summary>
        /// 写自主回测历史数据
        /// </summary>
        private void write_date_file(string symbol, DateTime myDate, string frequency, List<QUABERIX.Engine.BackTesting.Bar> data)
        {
            string dir = "";
            if (frequency == "day")
            {
                // Day bars live in one file per symbol, named after the calendar's first day, and
                // the file is appended to.
                dir = cachePath + "//" + symbol + "//";
                System.IO.Directory.CreateDirectory(dir);
                dir = dir + tradingDays.Keys[0].ToString("yyyy-MM-dd") + ".csv";
            }
            if (frequency == "min")
            {
                dir = cachePath + "//" + symbol + "//" + myDate.Year.ToString() + "//";
                System.IO.Directory.CreateDirectory(dir);
                dir = dir + myDate.ToString("yyyy-MM") + ".csv";
                // Month files are never rewritten or appended.
                if (System.IO.File.Exists(dir))
                {
                    return;
                }
            }
            // Serializes file access by this instance; resource_date_day takes the same lock.
            lock (this)
            {
                // Opened for append, so LoadDayBars passes only bars not yet in the file.
                System.IO.StreamWriter writer = new System.IO.StreamWriter(dir, true);
                foreach (var bar in data)
                {
                    // Bars from today are not saved, so a partial day or minute never reaches
                    // disk.
                    if (bar.time.Date != DateTime.Now.Date)
                    {
                        // Each line is a timestamp, a space and Bar.ToString(); resource_date_day
                        // hands whole lines to the Bar(string) constructor, so the two formats
                        // must match.
                        writer.WriteLine(bar.time.ToString("yyyy-MM-dd HH:mm:ss") + " " + bar.ToString());
                    }
                }
                writer.Close();
            }
        }

        /// <summary>
        /// 读取本地资料
        /// </summary>
        private System.Collections.Generic.SortedList<System.DateTime, QUABERIX.Engine.BackTesting.Bar> resource_date_day(string symbol, DateTime myDate, string frequency)
        {
            string dir = "";
            if (frequency == "day")
            {
                // Same paths as write_date_file, so a file written there is found here.
                dir = cachePath + "//" + symbol + "//" + tradingDays.Keys[0].ToString("yyyy-MM-dd") + ".csv";
            }
            if (frequency == "min")
            {
                dir = cachePath + "//" + symbol + "//" + myDate.Year.ToString() + "//" + myDate.ToString("yyyy-MM") + ".csv";
            }
            if (System.IO.File.Exists(dir))
            {
                lock (this)
                {
                    var dicDateTime = new System.Collections.Generic.SortedList<System.DateTime, Bar>();
                    var reader = new System.IO.StreamReader(dir);
                    while (reader.EndOfStream == false)
                    {
                        var bar = new Bar(reader.ReadLine());
                        // If the file holds the same time twice, the first line wins.
                        if (!dicDateTime.ContainsKey(bar.time))
                        {
                            dicDateTime.Add(bar.time, bar);
                        }
                    }
                    reader.Close();
                    return dicDateTime;
                }
            }
            else
            {
                // A missing file yields null, which callers treat as an empty cache.
                return null;
            }
        }

        /// <summary>
        /// 记录最后访问的代码（最近的在前），并缓存交易时段与首个交易日
        /// </summary>
        private void TouchSymbol(string symbol)
        {
            string s = symbol;
            // Monthly keys end in six digits (yyyyMM), which are cut off to get the symbol, e.g.
            // "ABC.XX202403" becomes "ABC.XX".
            if (symbol.Last() <= '9' && symbol.Last() >= '0')
            {
                s = s.Substring(0, symbol.Length - 6);
            }
            // Warms the trade-section cache for the symbol.
            GetTradeMinute(s);
            lock (firstTradeDates)
            if (!firstTradeDates.ContainsKey(s))
            {
                string[] ss = s.Split('.');
                // Requests the first 20 day bars forward from 1991-01-01; the first one returned
                // is taken as the symbol's first trade date.
                var firstBars = quoteAdapter.GetKLineByOffset(ss[0], ss[1], QUABERIX.Common.Models.KLinePeriod.Day, 19910101, 0, 20, QUABERIX.Common.Models.SearchDirection.Forward, QUABERIX.Common.Models.RightRecoveryMode.Original);
                if (firstBars != null && firstBars.Count > 0)
                {
                    lock (firstTradeDates)
                    {
                        if (!firstTradeDates.ContainsKey(s))
                        {
                            firstTradeDates.Add(s, firstBars[0].DateTime);
                        }
                    }
                }
            }

            // Keeps a most-recent-first list: a repeated code moves to the front, and the oldest
            // entries drop past the cap of 100.
            lock (lastCodes)
            {
                if (lastCodes.Contains(symbol))
                {
                    lastCodes.Remove(symbol);
                }
                lastCodes.Insert(0, symbol);
                while (lastCodes.Count > lastCodesMaxCount)
                {
                    lastCodes.RemoveAt(lastCodes.Count - 1);
                }
            }
        }

        #region send message
        /// <summary>
        /// 实时订阅行情时间时否在交易时段中，时段之外不允许刷新原数据，否则价格可能会跨期
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public bool isTradeTime(string symbol, DateTime dt)
        {
            return true;
        }

        /// <summary>
        /// 刷新行情信息
        /// </summary>
        /// <param name="symbol">合约code</param>
        /// <param name="dt">行情时间</param>
        /// <param name="frequency">行情频率：day、min</param>
        public void updateData(string symbol, DateTime dt, string frequency)
        {
        }

        /// <summary>
        /// 实时订阅行情信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snapshot">行情快照</param>
        private void OnQuotePublished(object sender, QUABERIX.Common.Models.QuoteSnapshot snapshot)
        {
            lock (syncRoot)
            {
                // Builds the code as product code plus the first segment of the market code, the
                // same shape as cache keys.
                var code = snapshot.ProdCode + "." + snapshot.MarketCode.Split('.')[0];
                var price = Convert.ToDouble(snapshot.LastPrice);
                var volume = snapshot.TotalAmount;
                // Seconds are dropped so every snapshot within a minute lands on the same minute
                // bar.
                var nowTime = new System.DateTime(snapshot.DataTime.Year, snapshot.DataTime.Month, snapshot.DataTime.Day, snapshot.DataTime.Hour, snapshot.DataTime.Minute, 0);
                if (dayBars.ContainsKey(code))
                {
                    lock (dayBars[code])
                    {
                        DateTime BarDateTime = snapshot.DataTime.Date;
                        Bar todayBar = new Bar();
                        if (dayBars[code].ContainsKey(BarDateTime))
                        {
                            todayBar = dayBars[code][BarDateTime];
                        }
                    }
                }
                // Only months already in the minute cache receive live updates.
                var minuteKey = code + (nowTime.Year * 100 + nowTime.Month);
                System.Collections.Generic.SortedList<System.DateTime, Bar> monthBars;
                if (minuteBars.TryGetValue(minuteKey, out monthBars))
                {
                    lock (monthBars)
                    {
                        Bar currentBar;
                        // The first snapshot of a new minute creates its bar.
                        if (!monthBars.TryGetValue(nowTime, out currentBar))
                        {
                            currentBar = new Bar();
                            monthBars.Add(nowTime, currentBar);
                        }
                        if (price > currentBar.high)
                        {
                            currentBar.high = Convert.ToDouble(price);
                        }
                        // A low of 0 is treated as unset, so the first price sets it.
                        if (price < currentBar.low || currentBar.low == 0)
                        {
                            currentBar.low = Convert.ToDouble(price);
                        }
                        // The first price of the minute becomes its open.
                        if (currentBar.open == 0)
                        {
                            currentBar.open = Convert.ToDouble(price);
                        }
                        currentBar.close = Convert.ToDouble(price);
                        // Each snapshot adds TotalAmount times 100 to the minute's volume.
                        currentBar.volume = currentBar.volume + Convert.ToDouble(volume * 100);
                    }
                }
            }
        }
        #endregion
    }

}
