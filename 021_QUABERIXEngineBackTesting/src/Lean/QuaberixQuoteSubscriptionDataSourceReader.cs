/*
 * Serves historical bars from the QuaberixContext quote adapter to Lean as a subscription data
 * reader. Read parses the source string and starts loading through CreateSubscription. It then
 * polls the KLineList queue, yielding items until isFinished is cleared and the queue is empty.
 * Second bars are fetched synchronously. Minute, hour and daily bars are fetched day by day or
 * page by page on a background task that clears isFinished when it ends, and tick resolution
 * yields nothing. addToQueue turns each bar into a CSV line, parses it with the configured data
 * type's Reader, and advances the caller's cursor to the bar's end time.
 */
using QuantConnect;
using QuantConnect.Configuration;
using QuantConnect.Data;
using QuantConnect.Data.Custom;
using QuantConnect.Data.Fundamental;
using QuantConnect.Data.Market;
using QuantConnect.Interfaces;
using QuantConnect.Lean.Engine.DataFeeds;
using QuantConnect.Lean.Engine.HistoricalData;
using QuantConnect.Logging;
using QuantConnect.Util;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using QuantConnect.Lean.Engine;

namespace QUABERIX.Engine.BackTesting.Lean
{
    public class QuaberixQuoteSubscriptionDataSourceReader : ISubscriptionDataSourceReader
    {
        /// <summary>
        /// Total wall-clock seconds spent in Read, summed over every reader instance.
        /// </summary>
        public static double Costtime = 0;
        bool _isLiveMode;
        BaseData _factory;
        DateTime _date;// current date of data being requested
        /// <summary>
        /// Filled by the loaders, possibly on a background task, and drained by Read;
        /// ConcurrentQueue lets both threads share it.
        /// </summary>
        ConcurrentQueue<BaseData> KLineList = new ConcurrentQueue<BaseData>();
        /// <summary>
        /// True means loading may still add data; Read keeps polling while it is true.
        /// </summary>
        bool isFinished = true;
        SubscriptionDataConfig _config;
        IDataCacheProvider _dataCacheProvider;
        Resolution _resolution;

        public event EventHandler<InvalidSourceEventArgs> InvalidSource;

        /// <summary>
        /// Initialize the Object
        /// </summary>
        /// <param name="dataCacheProvider"></param>
        /// <param name="config"></param>
        /// <param name="date"></param>
        /// <param name="isLiveMode"></param>
        public void Initialize(IDataCacheProvider dataCacheProvider, SubscriptionDataConfig config, DateTime date, bool isLiveMode)
        {
            _dataCacheProvider = dataCacheProvider;
            _config = config;
            _date = date;
            _isLiveMode = isLiveMode;
            // An instance of the configured data type whose Reader parses each CSV line built in
            // addToQueue.
            _factory = (BaseData)ObjectActivator.GetActivator(config.Type).Invoke(new object[] { config.Type });
        }

        /// <summary>
        /// Reads the specified <see cref="subscriptionDataSource"/>
        /// </summary>
        /// <param name="subscriptionDataSource">The source to be read</param>
        /// <returns>An <see cref="IEnumerable{BaseData}"/> that contains the data in the source</returns>
        public IEnumerable<BaseData> Read(SubscriptionDataSource subscriptionDataSource)
        {
            var startTime = DateTime.Now;
            // Source is comma-separated: symbol, market, resolution name, then start and end as
            // numbers converted by ToDateTime.
            var split = subscriptionDataSource.Source.Split(',');
            var symbol = split[0];
            var market = split[1];
            var resolution = (Resolution)Enum.Parse(typeof(Resolution), split[2]);
            _resolution = resolution;
            var start = long.Parse(split[3]).ToDateTime();
            var end = long.Parse(split[4]).ToDateTime();

            CreateSubscription(symbol, market, start, end, resolution);

            // Polls with a 1 ms sleep while the background loader works; the loop ends only after
            // the flag is cleared and every queued item has been yielded.
            while (isFinished || !KLineList.IsEmpty)
            {
                BaseData instance;
                if (KLineList.TryDequeue(out instance))
                {
                    yield return instance;
                }
                else
                {
                    System.Threading.Thread.Sleep(1);
                }
                instance = null;
            }
            Costtime += (DateTime.Now - startTime).TotalSeconds;
        }

        private void CreateSubscription(string symbol, string market, DateTime start, DateTime end, Resolution resolution)
        {
            IList<KLineInfo> resultList = null;
            try
            {
                switch (resolution)
                {
                    // Tick has no loader, so clearing the flag makes Read end at once with no
                    // data.
                    case Resolution.Tick:
                        isFinished = false;
                        break;
                    // Second bars are queued synchronously before Read starts polling, so the flag
                    // can be cleared up front.
                    case Resolution.Second:
                        isFinished = false;
                        resultList = Second10List(symbol, market, start, end);
                        if (resultList != null) addToQueue(resultList, ref start);
                        break;
                    // Minute, hour and daily leave the flag set; the helper's background task
                    // feeds the queue and clears the flag when done.
                    case Resolution.Minute:
                        resultList = MinuteList(symbol, market, start, end);
                        break;
                    case Resolution.Hour:
                        resultList = HoursList(symbol, market, start, end);
                        break;
                    case Resolution.Daily:
                        resultList = DailyList(symbol, market, start, end);
                        break;
                    default:
                        isFinished = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the console and clear the flag, so Read ends once the
                // queue is empty.
                Console.WriteLine(ex.ToString());
                isFinished = false;
            }
        }

        /// <summary>
        /// Parses the source as Read does and returns the fetched list, printing errors and
        /// returning null on failure. For minute, hour and daily the helpers still start their
        /// background tasks, which write into KLineList.
        /// </summary>
        private IList<KLineInfo> CreateSubscription(SubscriptionDataSource subscriptionDataSource)
        {

            IList<KLineInfo> resultList = null;
            try
            {
                var split = subscriptionDataSource.Source.Split(',');
                var symbol = split[0];
                var market = split[1];
                var resolution = (Resolution)Enum.Parse(typeof(Resolution), split[2]);
                _resolution = resolution;
                var start = long.Parse(split[3]).ToDateTime();
                var end = long.Parse(split[4]).ToDateTime();

                switch (resolution)
                {
                    case Resolution.Tick:
                        break;
                    case Resolution.Second:
                        resultList = Second10List(symbol, market, start, end);
                        break;
                    case Resolution.Minute:
                        resultList = MinuteList(symbol, market, start, end);
                        break;
                    case Resolution.Hour:
                        resultList = HoursList(symbol, market, start, end);
                        break;
                    case Resolution.Daily:
                        resultList = DailyList(symbol, market, start, end);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return resultList;
        }

        private IList<KLineInfo> Second10List(string source, string market, DateTime start, DateTime end)
        {
            // Source must be code.market; the market part of the symbol, not the market argument,
            // is passed to the adapter.
            var strs = source.Split('.');
            if (strs.Length != 2) return null;

            return QuaberixContext.QuoteAdapter.GetKLineByRange(strs[0], strs[1], start.ToLongDateTime() / 100, end.ToLongDateTime() / 100, KLinePeriod._10S);
        }

        private IList<KLineInfo> MinuteList(string source, string market, DateTime start, DateTime end)
        {
            var strs = source.Split('.');
            if (strs.Length != 2) { isFinished = false; return null; }
            // Loading begins seven days before start. With start on day D, nextStart is D-7; the
            // first pass moves it to midnight of D-6 and fetches one day of minute bars.
            // addToQueue then sets it to the last bar's end, and the next pass moves to the
            // following midnight. Each pass thus covers one day, including days with no bars.
            var nextStart = start.AddDays(-7);
            var task = new System.Threading.Tasks.Task(() =>
            {
                while (nextStart < end.AddDays(-1))
                {
                    nextStart = nextStart.Date.AddDays(1);
                    var list = QuaberixContext.QuoteAdapter.GetKLineByRange(strs[0], strs[1], nextStart.ToLongDateTime() / 100, nextStart.AddDays(1).ToLongDateTime() / 100, KLinePeriod._1Minute);
                    // Back-pressure: the task waits while more than 3000 items are queued, so
                    // loading can't run far ahead of Read.
                    while (KLineList.Count > 3000)
                        System.Threading.Thread.Sleep(10);

                    addToQueue(list, ref nextStart);
                }
                // Clearing the flag lets Read finish once the queue drains.
                isFinished = false;
            });
            task.Start();

            // This first-day list goes back to the caller; the queue itself is filled by the task.
            return QuaberixContext.QuoteAdapter.GetKLineByRange(strs[0], strs[1], start.ToLongDateTime() / 100, start.AddDays(1).ToLongDateTime() / 100, KLinePeriod._1Minute);
        }

        private IList<KLineInfo> DailyList(string source, string market, DateTime start, DateTime end)
        {
            var strs = source.Split('.');
            if (strs.Length != 2) { isFinished = false; return null; }
            // Daily loading starts 100 days early. Each page of up to 2000 bars moves nextStart to
            // the last bar's end, and an empty page advances one day, so the loop keeps moving
            // toward end minus one day.
            var nextStart = start.AddDays(-100);
            var task = new System.Threading.Tasks.Task(() =>
            {
                while (nextStart < end.AddDays(-1))
                {
                    var list = QuaberixContext.QuoteAdapter.GetKLineByOffset(strs[0], strs[1], KLinePeriod.Daily, nextStart.Date.ToIntDate(), 0, 2000, SearchDirection.Backward);
                    if (list.Count == 0)
                    {
                        nextStart = nextStart.AddDays(1);
                    }
                    else
                        addToQueue(list, ref nextStart);
                }
                isFinished = false;
            });
            task.Start();

            return QuaberixContext.QuoteAdapter.GetKLineByRange(strs[0], strs[1], nextStart.ToLongDateTime() / 100, end.ToLongDateTime() / 100, KLinePeriod.Daily);
        }

        private IList<KLineInfo> HoursList(string source, string market, DateTime start, DateTime end)
        {
            // Anything after the first space in the source is dropped before splitting into code
            // and market.
            source = source.Split(' ')[0];
            var strs = source.Split('.');
            if (strs.Length != 2) { isFinished = false; return null; }
            var nextStart = start.AddDays(-100);
            var task = new System.Threading.Tasks.Task(() =>
            {
                while (nextStart < end.AddDays(-1))
                {
                    // Pages of up to 1500 hourly bars are requested with forward rights
                    // adjustment; as with daily, an empty page advances one day.
                    var list = QuaberixContext.QuoteAdapter.GetKLineByOffset(strs[0], strs[1], KLinePeriod.Hour, (int)(nextStart.ToLongDateTime() / 1000000), 0, 1500, SearchDirection.Backward, RightRecoveryMode.ForwardRights);

                    if (list.Count == 0)
                    {
                        nextStart = nextStart.AddDays(1);
                    }
                    else
                        addToQueue(list, ref nextStart);
                }
                isFinished = false;
            });
            task.Start();

            return QuaberixContext.QuoteAdapter.GetKLineByRange(strs[0], strs[1], start.ToLongDateTime() / 100, start.AddDays(1).ToLongDateTime() / 100, KLinePeriod.Hour);
        }

        private IList<KLineInfo> TickList(string source, string market, DateTime start, DateTime end)
        {
            return null;
        }

        /// <summary>
        /// start is the caller's cursor; after each parsed bar it becomes the bar's EndTime
        /// converted from exchange to data time zone.
        /// </summary>
        private void addToQueue(IList<KLineInfo> list, ref DateTime start)
        {
            foreach (var entity in list)
            {
                var sb = new StringBuilder();
                // The time field depends on resolution. Daily bars use their own time as yyyyMMdd
                // HH:mm and hourly bars the time one hour earlier, so 10:00 becomes 09:00. Other
                // resolutions use milliseconds since midnight of _date, so 09:31 on _date gives
                // 34260000.
                switch (_resolution)
                {
                    case Resolution.Daily:
                        sb.Append(entity.DateTime.ToString("yyyyMMdd HH:mm,"));
                        break;
                    case Resolution.Hour:
                        sb.Append(entity.DateTime.AddHours(-1).ToString("yyyyMMdd HH:mm,"));
                        break;
                    default:
                        sb.Append((long)(entity.DateTime - _date.Date).TotalMilliseconds + ",");
                        break;
                }
                // Prices are multiplied by 10000, matching the scaled price layout of Lean's
                // equity bar files.
                sb.Append(entity.OpenPrice * 10000 + ",");
                sb.Append(entity.HighPrice * 10000 + ",");
                sb.Append(entity.LowPrice * 10000 + ",");
                sb.Append(entity.ClosePrice * 10000 + ",");
                sb.Append(entity.Amount);
                BaseData data = null;
                data = _factory.Reader(_config, sb.ToString(), _date, _isLiveMode);
                // Lines the Reader returns null for are skipped without moving the cursor.
                if (data != null)
                {
                    KLineList.Enqueue(data);
                    start = data.EndTime.ConvertTo(_config.ExchangeTimeZone, _config.DataTimeZone);
                }
            }
        }
    }
}
