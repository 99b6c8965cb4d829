/*
 * Answers quote queries (ticks, intraday and five-day trends, K-lines, market and server
 * information, option implied-volatility trends) by overriding VirtualQuoteBase and handing each
 * request to a private worker method. Every public query follows one shape: given a callback, it
 * starts a task that runs the worker and passes the result to the callback, and returns null at
 * once; without a callback it runs the worker on the caller's thread and returns its list.
 * QueryTrendDay5Records is the worker defined here: it picks a session, sends one synchronous
 * request and scales each returned record into a TrendInfo, using the product's snapshot for hand
 * size, price scale and precision. The fields hold the sessions, queues, threads and state flags
 * the class keeps between calls.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Amib.Threading;
using Alnonex.H5.SDK;
using HSUCF.Log;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using QUABERIX.QuoteAdapter.QuoteCommon;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    /// <summary>
    /// H5Sdk行情适配器
    /// </summary>
    public partial class SdkQuoteAdapter : VirtualQuoteBase
    {
        #region 变量

        /// <summary>
        /// ConcurrentDictionary, so entries can be added and read from several threads without
        /// taking syncRoot.
        /// </summary>
        private ConcurrentDictionary<string, ISession> sessionsByMarket = new ConcurrentDictionary<string, ISession>();

        private List<string> marketCodes;
        private ISession backupSession;
        private ISession level2Session;

        private List<InitMarketCodeRequestMessage> initMarketCodeRequests = new List<InitMarketCodeRequestMessage>();
        /// <summary>
        /// Private object used only as a lock target; being readonly, the instance locked on cannot
        /// change.
        /// </summary>
        private readonly object syncRoot = new object();
        #region private property

        private string defaultAppKey;

        private string defaultAppSecret;
        private IH5SdkAdapter h5Adapter;
        private AdapterConfig adapterConfig;
        private QUABERIX.Adapter.Quote.Adapter quoteAdapter;
        private IAnomalySignal anomalySignal;
        private IMonitoringSignal monitoringSignal;
        private bool isConnected;

        /// <summary>
        /// Starts at ParseToProductMode.AllData until something assigns another mode.
        /// </summary>
        private ParseToProductMode parseMode = ParseToProductMode.AllData;

        private bool cloneSnapshot;
        private bool isInitialized;
        private bool isInitializing;
        #endregion

        private Dictionary<string, List<string>> marketProducts;
        private Dictionary<string, ISession> sessionsByCode;

        /// <summary>
        /// These four BlockingCollection queues are created without a capacity, so Add never
        /// blocks; a consumer calling Take blocks until an item arrives.
        /// </summary>
        private readonly BlockingCollection<QuoteSnapshot> quoteSnapshotQueue = new BlockingCollection<QuoteSnapshot>();
        private readonly BlockingCollection<QuotePrePostSnapshot> prePostSnapshotQueue = new BlockingCollection<QuotePrePostSnapshot>();
        private readonly BlockingCollection<HkvcmSnap> hkvcmSnapQueue = new BlockingCollection<HkvcmSnap>();
        private readonly BlockingCollection<HkcasSnap> hkcasSnapQueue = new BlockingCollection<HkcasSnap>();
        /// <summary>
        /// The four thread fields are readonly, so they can be assigned only in a constructor and
        /// never replaced later.
        /// </summary>
        private readonly Thread mainThread;
        private readonly Thread snapshotThread;
        private readonly Thread recordThread;
        private readonly Thread monitorThread;
        private string currentMic;
        
        private List<ServerInfo> connectedServers;
        private bool isLoggedIn;
        private bool isHeartbeatEnabled;
        private bool isReconnecting;
        private bool isSubscribed;
        private SmartThreadPool requestThreadPool;

        /// <summary>
        /// Queue&lt;T&gt; has no internal locking of its own; queueLock is a separate object kept
        /// beside it.
        /// </summary>
        private Queue<IRecord> recordQueue;
        private bool isPushEnabled;

        private SmartThreadPool parseThreadPool;
        private object queueLock = new object();

        private bool isDataReady;

        #endregion

        #region 接口函数实现

        /// <summary>
        /// NoInlining keeps each query in its own stack frame. On the callback path an exception
        /// from GetTicks stays inside the discarded task and the callback is not invoked, so the
        /// caller hears nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<TickInfo> GetTick(string prodCode, string typeCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Forward, int count = 0, Action<string, string, IList<TickInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                                              {
                                                  var data = GetTicks(prodCode, typeCode, date, startIndex, direction, count, BusinessType.None);
                                                  callback(prodCode, typeCode, data);
                                              });
            }
            else
            {
                // Synchronous path: exceptions from GetTicks reach the caller directly.
                return GetTicks(prodCode, typeCode, date, startIndex, direction, count, BusinessType.None);
            }
            // Reached only after a task has been started; the real data arrives through the
            // callback.
            return null;
        }

        /// <summary>
        /// Overload with an explicit BusinessType and no callback, so it always blocks; the other
        /// GetTick passes BusinessType.None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<TickInfo> GetTick(string prodCode, string typeCode, BusinessType businessType, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Forward, int count = 0)
        {
            return GetTicks(prodCode, typeCode, date, startIndex, direction, count, businessType);
        }

        /// <summary>
        /// endMin defaults to -1 and is forwarded unchanged to GetTickHistory together with
        /// startMin and count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<TickInfo> GetTickByMin(string prodCode, string typeCode, int date = 0, int startMin = 0, int endMin = -1, int count = 0, Action<string, string, IList<TickInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    var data = GetTickHistory(prodCode, typeCode, date, startMin, endMin, count);
                    callback(prodCode, typeCode, data);
                });
            }
            else
            {
                return GetTickHistory(prodCode, typeCode, date, startMin, endMin, count);
            }
            return null;
        }

        /// <summary>
        /// Unlike the other callback queries, this one catches failures inside the task and still
        /// calls the callback, with an empty list, so the callback runs whether or not the fetch
        /// succeeds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<TickInfo> GetTickByRange(string prodCode, string marketCode, BusinessType businessType, long startDate = 0, long endDate = 0, Action<string, string, IList<TickInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        IList<TickInfo> data = GetTicksByRange(prodCode, marketCode, startDate, endDate, businessType);
                        callback(prodCode, marketCode, data);
                    }
                    catch (Exception exception)
                    {
                        callback(prodCode, marketCode, new List<TickInfo>());
                    }
                });
            }
            else
            {
                // The synchronous call has no such catch; exceptions from GetTicksByRange
                // propagate to the caller.
                return GetTicksByRange(prodCode, marketCode, startDate, endDate, businessType);
            }
            return null;
        }

        /// <summary>
        /// Trend query that passes -1 as the last GetTrends argument; date, dateOffset and minTime
        /// go through as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<TrendInfo> GetTrend(string prodCode,
                                                  string typeCode,
                                                  int date = 0,
                                                  int dateOffset = 0,
                                                  int minTime = 0,
                                                  Action<string, string, IList<TrendInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                                              {
                                                  var data = GetTrends(prodCode, typeCode, date, dateOffset, minTime, -1);
                                                  callback(prodCode, typeCode, data);
                                              });
            }
            else
            {
                return GetTrends(prodCode, typeCode, date, dateOffset, minTime, -1);
            }
            return null;
        }

        /// <summary>
        /// Same parameters and the same -1 as GetTrend, but served by FetchTrendInfos instead of
        /// GetTrends.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<TrendInfo> GetTrendRealTime(string prodCode, string typeCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                                        {
                                            var data = FetchTrendInfos(prodCode, typeCode, date, dateOffset, minTime, -1);
                                            callback(prodCode, typeCode, data);
                                        });
            }
            else
            {
                return FetchTrendInfos(prodCode, typeCode, date, dateOffset, minTime, -1);
            }
            return null;
        }

        /// <summary>
        /// Five-day trend; both paths go through QueryTrendDay5Records below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<TrendInfo> GetTrendDay5(string prodCode, string typeCode, Action<string, string, IList<TrendInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    var data = QueryTrendDay5Records(prodCode, typeCode);
                    callback(prodCode, typeCode, data);
                });
            }
            else
            {
                return QueryTrendDay5Records(prodCode, typeCode);
            }
            return null;
        }

        /// <summary>
        /// GetTrendDay5 passes the product code as c and the type code as m. Returns an empty list
        /// when the reply has no group 20043, otherwise one TrendInfo per record in reply order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<TrendInfo> QueryTrendDay5Records(string c, string m)
        {
            List<TrendInfo> ict = new List<TrendInfo>();
            // The session is chosen from m and a resource-table key, so requests for different
            // type codes may go to different sessions.
            ISession ises = FindSession(m, ResourceStrings.ResourceTable.GetString(3246));

            // Items 48 and 167 carry c and m into the request.
            IHsCommMessage im = ises.CreateMessage(3, 6007, 0);
            im.GetItem(48).SetString(c, 0);
            im.GetItem(167).SetString(m, 0);

            IHsCommMessage ichsc = null;
            try
            {
                // Blocks up to 10000 ms for the reply.
                ichsc = ises.SyncCall(im, 10000);
            }
            catch (H5SessionException e)
            {
                // A session error is logged, the request is disposed, and the error is rethrown as
                // QuoteAdapterException carrying the same error number and text with the original
                // as inner exception.
                var msg = ResourceStrings.ResourceTable.GetString(3274);
                var errorMessage = String.Format(ResourceStrings.ResourceTable.GetString(3372), e.ErrorNo, e.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(errorMessage, msg);
                im.Dispose();
                throw new QuoteAdapterException(e.ErrorNo, e.ErrorInfo,e);
            }
            IGroup ig = ichsc.GetGroup(20043);
            if (ig != null)
            {
                // Uses the cached snapshot first and only falls back to GetSnapshot when the cache
                // has none for this market and code.
                var quote = CachedData.GetQuoteSnapshot(m, c);
                if (quote == null)
                {
                    quote = GetSnapshot(c, m);
                }
                IRecordParseHelper.UpdateMarketInfo(quote);
                // Fallbacks used when there is no snapshot or its MarketInfo is null: 100 shares
                // per hand, price scale 1000, precision 2.
                var tempSharesPerHand = 100; var tempPriceScale = 1000; var tempPricePrecision = 2;
                if (quote != null && quote.MarketInfo != null)
                {
                    // A zero SharesPerHand keeps the 100 fallback; futures, options and Hong Kong
                    // data use 1, so their volumes stay unscaled.
                    if (quote.SharesPerHand != 0)
                    {
                        tempSharesPerHand = MarketCodeConstant.IsFutureOrOptionData(quote.Mic) || MarketCodeConstant.IsHKData(quote.Mic)
                                                ? 1
                                                : quote.SharesPerHand;
                    }
                    // A zero scale keeps 1000, so the price divisions below never divide by a zero
                    // scale. Precision is copied from MarketInfo with no such check.
                    if (quote.MarketInfo.PriceScale != 0)
                    {
                        tempPriceScale = quote.MarketInfo.PriceScale;
                    }
                    tempPricePrecision = quote.MarketInfo.PricePrecision;
                }
                // Running total from the previous record, used to turn cumulative volume into
                // per-record volume.
                decimal lastTotalAmount = 0;
                for (int i = 0; i < ig.RecordCount; i++)
                {
                    IRecord ir = ig.GetRecord(i);
                    TrendInfo ti = new TrendInfo();
                    ti.Date = (int)ir.GetItem(20041).GetInt32();
                    ti.Time = (int)ir.GetItem(10014).GetInt32();
                    DateTime dateTimeTime;
                    // Time is left-padded to four digits before it is appended to the date, so 930
                    // becomes "0930"; if the combined text does not match the resource format,
                    // DateTime keeps its default value.
                    if (DateTime.TryParseExact(string.Concat(ti.Date.ToString(), ti.Time.ToString().PadLeft(4, '0')),
                                               new[] { ResourceStrings.ResourceTable.GetString(3428) }
                                               , CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTimeTime))
                    {
                        ti.DateTime = dateTimeTime;
                    }
                    // Raw integer price divided by the scale (12345 with scale 1000 gives 12.345),
                    // then formatted with a resource format string suffixed by the precision and
                    // parsed back to decimal.
                    ti.Price = Convert.ToDecimal((Convert.ToDecimal(ir.GetItem(44).GetInt32()) / tempPriceScale).ToString(ResourceStrings.ResourceTable.GetString(3456) + tempPricePrecision));
                    // The average price is divided by the same scale but not formatted with the
                    // precision.
                    ti.AvgPrice = Convert.ToDecimal((Convert.ToDecimal(ir.GetItem(50).GetInt64()) / tempPriceScale).ToString());
                    // Item 8504 is read as Int64 and narrowed to int.
                    ti.TotalBalance = (int)ir.GetItem(8504).GetInt64();
                    // Cumulative volume in hands: raw 150000 with 100 shares per hand gives 1500.
                    ti.TotalAmount = Convert.ToDecimal(ir.GetItem(387).GetInt64()) / tempSharesPerHand;
                    ti.Position = Convert.ToInt64(ir.GetItem(95).GetInt64());
                    // Per-record volume is the difference of cumulative totals; totals 1500 then
                    // 2300 give 1500 then 800, since the first record is compared with 0.
                    ti.Amount = ti.TotalAmount - lastTotalAmount;
                    lastTotalAmount = ti.TotalAmount;
                    // For CCI futures, position and per-record volume are zeroed after
                    // computation, so the running total still advances.
                    if (quote != null && MarketCodeConstant.IsCCIFutures(quote.Mic))
                    {
                        ti.Position = 0;
                        ti.Amount = 0;
                    }
                    ti.PricePricesion = tempPricePrecision;

                    // Takes the snapshot's own SharesPerHand, not the adjusted divisor above, and
                    // 100 when there is no snapshot.
                    ti.SharesPerHand = quote?.SharesPerHand ?? 100;
                    if (quote != null)
                    {
                        ti.ProdCode = quote.ProdCode;
                        ti.MarketCode = quote.MarketCode;
                        // Change fields are filled only with a snapshot and from the second record
                        // on; PreClosePrice here is the previous record's price, not a prior
                        // session close.
                        if (ict.Count > 0)
                        {
                            ti.PreClosePrice = ict[ict.Count - 1].Price;
                            ti.Change = ti.Price - ict[ict.Count - 1].Price;
                            // ChangePct is a fraction, not a percentage: 10.00 then 10.20 gives
                            // Change 0.20 and ChangePct 0.02.
                            ti.ChangePct = ti.Change / ict[ict.Count - 1].Price;
                        }
                    }

                    ict.Add(ti);
                }
                // Request and reply are disposed only after the loop has finished reading all
                // records.
                im.Dispose();
                ichsc.Dispose();
                im = null;
                ichsc = null;
            }
            return ict;
        }

        /// <summary>
        /// Offset K-line query using BusinessType.None, RelateType.Normal and FillKlineType.UnNeed;
        /// defaults are a daily period, time -1, 200 bars, forward direction and original prices.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<KLineInfo> GetKLineByOffset(string prodCode, string typeCode, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200, SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.Original, Action<string, string, IList<KLineInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    var data = GetKLines(prodCode, typeCode, BusinessType.None, RelateType.Normal, period, mode, date, time, direction, count, FillKlineType.UnNeed);
                    callback(prodCode, typeCode, data);
                });
            }
            else
            {
                return GetKLines(prodCode, typeCode, BusinessType.None, RelateType.Normal, period, mode, date, time, direction, count, FillKlineType.UnNeed);
            }
            return null;
        }

        /// <summary>
        /// Same as the plain offset query except that the caller's BusinessType is forwarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<KLineInfo> GetKLineByOffsetWithType(string prodCode, string typeCode, BusinessType businessType, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200, SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.Original, Action<string, string, IList<KLineInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    var data = GetKLines(prodCode, typeCode, businessType, RelateType.Normal, period, mode, date, time, direction, count, FillKlineType.UnNeed);
                    callback(prodCode, typeCode, data);
                });
            }
            else
            {
                return GetKLines(prodCode, typeCode, businessType, RelateType.Normal, period, mode, date, time, direction, count, FillKlineType.UnNeed);
            }
            return null;
        }

        /// <summary>
        /// Lets the caller choose the fill type; note the default period here is one minute, not a
        /// day as in the other offset overloads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<KLineInfo> GetKLineByOffset(string prodCode, string typeCode,FillKlineType fillKlineType, KLinePeriod period = KLinePeriod.Minute1, int date = 0, int time = -1, int count = 200, SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.Original, Action<string, string, IList<KLineInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    var data = GetKLines(prodCode, typeCode, BusinessType.None, RelateType.Normal, period, mode, date, time,
                                                direction, count, fillKlineType);
                    callback(prodCode, typeCode, data);
                });
            }
            else
            {
                return GetKLines(prodCode, typeCode, BusinessType.None, RelateType.Normal, period,
                                        mode, date, time, direction, count, fillKlineType);
            }
            return null;
        }

        /// <summary>
        /// Forwards the caller's RelateType; business type and fill type stay at None and UnNeed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<KLineInfo> GetKLineByOffset(string prodCode, string typeCode, RelateType relateType, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200, SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.Original, Action<string, string, IList<KLineInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    var data = GetKLines(prodCode, typeCode, BusinessType.None, relateType, period,
                                                mode, date, time, direction, count, FillKlineType.UnNeed);
                    callback(prodCode, typeCode, data);
                });
            }
            else
            {
                return GetKLines(prodCode, typeCode, BusinessType.None, relateType, period,
                                        mode, date, time, direction, count, FillKlineType.UnNeed);
            }
            return null;
        }

        /// <summary>
        /// Range K-line query; its default recovery mode is Forward, where the offset queries
        /// default to Original. The last GetKLinesByDateRange argument is passed as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<KLineInfo> GetKLineByRange(string prodCode, string typeCode, long startDateTime, long endDateTime, KLinePeriod period = KLinePeriod.Day, RightRecoveryMode mode = RightRecoveryMode.Forward, Action<string, string, IList<KLineInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    var data = GetKLinesByDateRange(prodCode, typeCode, period, mode, startDateTime, endDateTime, RelateType.Normal, FillKlineType.UnNeed, null);
                    callback(prodCode, typeCode, data);
                });
            }
            else
            {
                return GetKLinesByDateRange(prodCode, typeCode, period, mode, startDateTime, endDateTime, RelateType.Normal, FillKlineType.UnNeed, null);
            }
            return null;
        }

        /// <summary>
        /// Same as the previous range query but with the caller's RelateType.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<KLineInfo> GetKLineByRange(string prodCode, string typeCode, long startDateTime, long endDateTime,RelateType relateType, KLinePeriod period = KLinePeriod.Day, RightRecoveryMode mode = RightRecoveryMode.Forward, Action<string, string, IList<KLineInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    var data = GetKLinesByDateRange(prodCode, typeCode, period, mode, startDateTime, endDateTime, relateType, FillKlineType.UnNeed, null);
                    callback(prodCode, typeCode, data);
                });
            }
            else
            {
                return GetKLinesByDateRange(prodCode, typeCode, period, mode, startDateTime, endDateTime, relateType, FillKlineType.UnNeed, null);
            }
            return null;
        }

        /// <summary>
        /// The marketCode argument takes the position that typeCode holds in the other range
        /// overloads, and the caller's fill type is forwarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDateTime, long endDateTime, FillKlineType fillKlineType, KLinePeriod period = KLinePeriod.Day, RightRecoveryMode mode = RightRecoveryMode.Forward, Action<string, string, IList<KLineInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    var data = GetKLinesByDateRange(prodCode, marketCode, period, mode, startDateTime, endDateTime, RelateType.Normal, fillKlineType, null);
                    callback(prodCode, marketCode, data);
                });
            }
            else
            {
                return GetKLinesByDateRange(prodCode, marketCode, period, mode, startDateTime, endDateTime, RelateType.Normal, fillKlineType, null);
            }
            return null;
        }

        /// <summary>
        /// Wraps the single mic in a one-item list and returns the first result, or null when
        /// FindMarketInfos returns none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override MarketInfo GetServerInfo(string mic, Action<MarketInfo> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    var data = FindMarketInfos(new List<string> {mic}).FirstOrDefault();
                    callback(data);
                });
            }
            else
            {
                return FindMarketInfos(new List<string> { mic }).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// List form; the returned list comes straight from FindMarketInfos for all requested mics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<MarketInfo> GetServerInfo(List<string> mic, Action<IList<MarketInfo>> callback=null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    var data = FindMarketInfos(mic);
                    callback(data);
                });
            }
            else
            {
                return FindMarketInfos(mic);
            }
            return null;
        }

        /// <summary>
        /// Server-level information from QueryServerInfo, with no market argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ServerInfo GetServerInfo(Action<ServerInfo> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    var data = QueryServerInfo();
                    callback(data);
                });
            }
            else
            {
                return QueryServerInfo();
            }
            return null;
        }

        /// <summary>
        /// The endData parameter is forwarded to FetchOptionIVTrends as the end date, after
        /// startDate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<OptionIVTrendInfo> GetOptionIVTrend(string prodCode, string typeCode, int startDate = 0, int endData = 0, Action<string, string, IList<OptionIVTrendInfo>> callback = null)
        {
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                                              {
                                                  var data = FetchOptionIVTrends(prodCode, typeCode, startDate, endData);
                                                  callback(prodCode, typeCode, data);
                                              });
            }
            else
            {
                return FetchOptionIVTrends(prodCode, typeCode, startDate, endData);
            }
            return null;

        }
        #endregion
    }
}
