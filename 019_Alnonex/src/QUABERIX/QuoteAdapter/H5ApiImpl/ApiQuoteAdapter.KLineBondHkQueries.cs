/*
 * Reads K-line history, bond quote lists and Hong Kong real-time snapshots from the h5Adapter
 * connection and converts them into the adapter's own models. Each query that takes a market code
 * first checks that the code is in MKT_INITIALIZED status, then turns it into an instrument id
 * with MarketRegistry.GetInstrumentId before calling h5Adapter. Both K-line methods follow the
 * same path. KlineDateRangeHelper works out a request window and priceUnit, the bars are fetched
 * under kLineLock, and price precision comes from a cached or freshly fetched snapshot. Each bar's
 * time is then unpacked into Date, Time and DateTime, and bars outside the window are dropped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using MarketCatalog;
using h5apiCharp;
using Alnonex.Framework.Communication;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5ApiImpl.Common;
using ModelConverters;

namespace QUABERIX.QuoteAdapter.H5ApiImpl
{
    public partial class ApiQuoteAdapter : VirtualQuoteBase
    {
        #region public属性

        /// <summary> 当前已连接服务器的列表（行情不维护此属性，数据来源为真实连接服务器的集合） </summary>
        public IList<ServerInfo> ConnectedServers
        {
            // Returns the serverList field itself, so callers see the same list instance the
            // adapter holds, not a copy.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return serverList; }
        }

        /// <summary>
        /// 异动信号（暂时没有）
        /// </summary>
        public IAnomalySignal AnomalySignal
        {
            // The getter returns null every time, so callers must handle a missing anomaly signal.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null; }
        }

        #endregion

        #region public方法

        #region 查询请求
        #region K线历史
        /// <summary>
        /// 取证券K线历史数据
        /// </summary>
        /// <param name="prodCode">证券代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="period">K线周期类型</param>
        /// <param name="rightRecoveryMode">复权类型</param>
        /// <param name="startDate">开始的日期，当startDate=0时，开始日期就取系统的当天日期</param>
        /// <param name="startTime">开始的时间,当startTime=0时，开始时间就取系统当前时间 4位时分</param>
        /// <param name="bars">请求的K线条数</param>
        /// <param name="searchDirection">向前取或向后取数据</param>
        /// <returns>K线历史数据</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<KLineInfo> GetKLineInfos(string prodCode, string marketCode, KLinePeriod period,
                                               RightRecoveryMode rightRecoveryMode,
                                               int startDate, int startTime,
                                               SearchDirection searchDirection, int bars)
        {
            // An empty list, not null, is returned on every early exit of this method:
            // uninitialized market, no adapter, unknown stock or no K-line data.
            var result = new List<KLineInfo>();
            if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
            {
                return result;
            }
            if (h5Adapter != null)
            {
                // The market code is mapped to the numeric instrument id that
                // h5Adapter.GetStockInfo expects as its destination.
                int dest = MarketRegistry.GetInstrumentId(marketCode);
                IStockInfo stockInfo = h5Adapter.GetStockInfo(dest, prodCode, true);
                if (stockInfo == null)
                {
                    return result;
                }
                // The caller's KLinePeriod is mapped to the API's KType through ApiKTypeHelper,
                // unlike GetKLineInfosInRange, which maps it by hand.
                var kType = ApiKTypeHelper.ToApiKType(period);
                if (startDate == 0)
                {
                    startDate = Int32.Parse(DateTime.Now.ToString("yyyyMMdd"));
                }
                // Both 0 and -1 mean "now" for the start time, so either sentinel is replaced by
                // the current local time as HHmm.
                if (startTime == 0 || startTime == -1)
                {
                    startTime = Int32.Parse(DateTime.Now.ToString("HHmm"));
                }
                // Date and time are joined into one yyyyMMddHHmm number, with the time zero-padded
                // to four digits. For example, startDate 20240105 and startTime 930 give
                // "20240105" + "0930" = 202401050930.
                long time = Int64.Parse(startDate.ToString() + startTime.ToString().PadLeft(4, '0'));
                var key = MarketRegistry.NormalizeCode(marketCode);
                var priceLadderList = new List<int>();
                // Price ladder entries cached per normalized market code are passed to the offset
                // calculation. An empty list is used when the market has no cache entry.
                if (marketIdCache.ContainsKey(key))
                {
                    priceLadderList = marketIdCache[key];
                }
                int priceUnit = 0;
                DateTime startDateTradeDay;
                // CaculateOffSet fills priceUnit, which GetKInfo uses next. Its out value
                // startDateTradeDay is the upper bound used to drop later bars in the loop below.
                KlineDateRangeHelper.CaculateOffSet(kType, time, bars, priceLadderList, ref priceUnit,
                                                        out startDateTradeDay);

                IKInfo k;
                // GetKInfo runs under kLineLock, so K-line fetches from different threads on this
                // adapter run one at a time. bars is passed by ref and may come back changed.
                lock (kLineLock)
                {
                    k = stockInfo.GetKInfo(kType, 0, priceUnit, ref bars, null, -1);
                }

                if (k == null)
                {
                    return result;
                }
                // Precision defaults to 2 and is replaced only when a snapshot with MarketInfo is
                // found. The cached snapshot is tried first, and GetSnapshot is the fallback.
                int pricePricesion = 2;
                var snap = CachedData.GetQuoteSnapshot(marketCode, prodCode);
                if (snap == null)
                {
                    snap = GetSnapshot(prodCode, marketCode, null, null);
                }
                if (snap != null && snap.MarketInfo != null)
                {
                    pricePricesion = snap.MarketInfo.PricePrecision;
                }

                // GetKLines takes bars by ref as well, and the loop walks every returned bar in
                // order.
                var kLines = k.GetKLines(ref bars);
                for (int i = 0; i < kLines.Count; i++)
                {
                    var kLine = kLines[i];
                    var qKline = new KLineInfo();
                    qKline.OpenPrice = kLine.OpenPrice;
                    qKline.HighPrice = kLine.HighPrice;
                    qKline.LowPrice = kLine.LowPrice;
                    // Week and longer periods carry a plain yyyyMMdd value in Time, so it becomes
                    // Date directly and Time stays 0.
                    if (kType >= KType.KTYPE_WEEK) //周线，月线，季线，年线格式为YYYYMMDD
                    {
                        qKline.Date = Convert.ToInt32(kLine.Time);
                    }
                    else
                    {
                        var temp = kLine.Time.ToString();
                        // Intraday bars need a 10-character packed time. Any other length leaves
                        // Date at 0 and Time unset, so the date parse below fails and DateTime is
                        // not assigned.
                        if (temp.Length != 10)
                            qKline.Date = 0;
                        else
                        {
                            // The first two digits plus 1990 give the year, and the next four are
                            // MMdd. For example, "3401151030" gives Date 20240115 and Time 1030.
                            qKline.Date = Convert.ToInt32((Convert.ToInt32(temp.Substring(0, 2)) + 1990).ToString() +
                                                          temp.Substring(2, 4));
                            qKline.Time = Convert.ToInt32(temp.Substring(6));
                        }
                    }

                    string[] formats;
                    string inputCode;
                    // A zero Time means a date-only bar, parsed as yyyyMMdd. Otherwise the time is
                    // padded to four digits and parsed with the date as yyyyMMddHHmm. For example,
                    // Date 20240115 and Time 930 give "202401150930".
                    if (qKline.Time == 0)
                    {
                        formats = new[] { "yyyyMMdd" };
                        inputCode = qKline.Date.ToString();
                    }
                    else
                    {
                        formats = new[] { "yyyyMMddHHmm" };
                        inputCode = qKline.Date.ToString() + qKline.Time.ToString().PadLeft(4, '0');
                    }
                    DateTime dateTime;
                    if (DateTime.TryParseExact(inputCode, formats, CultureInfo.InvariantCulture, DateTimeStyles.None,
                                               out dateTime))
                    {
                        qKline.DateTime = dateTime;
                    }

                    // Bars later than the trade-day bound from CaculateOffSet are skipped before
                    // any price fields are copied.
                    if (qKline.DateTime > startDateTradeDay)
                    {
                        continue;
                    }

                    // PreClosePrice comes from the previous raw bar, even if that bar was skipped
                    // by the date filter. The first bar keeps the default value.
                    if (i > 0)
                    {
                        qKline.PreClosePrice = kLines[i - 1].ClosePrice;
                    }
                    qKline.ClosePrice = kLine.ClosePrice;
                    // Amount comes from TotalVolume and Balance from AvgPrice. Both are cast to
                    // long, so any fractional part is dropped.
                    qKline.Amount = (long)kLine.TotalVolume;
                    qKline.Balance = (long)kLine.AvgPrice;
                    qKline.PricePricesion = pricePricesion;

                    result.Add(qKline);
                }
            }
            return result;
        }

        /// <summary>
        /// 按时间区间取证券K线历史数据
        /// </summary>
        /// <param name="prodCode">证券代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="period">K线周期类型</param>
        /// <param name="rightRecoveryMode">复权类型</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="callback">回调</param>
        /// <returns>K线历史数据</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<KLineInfo> GetKLineInfosInRange(string prodCode, string marketCode, KLinePeriod period,
                                                      RightRecoveryMode rightRecoveryMode,
                                                      long startTime, long endTime,
                                                      Action<IList<KLineInfo>> callback = null)
        {
            // As in GetKLineInfos, early exits return an empty list. The exception is an
            // unsupported period, which returns null.
            var result = new List<KLineInfo>();
            if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
            {
                return result;
            }
            if (h5Adapter != null)
            {
                var matcher = new MarketCodeMatcher();
                int dest = MarketRegistry.GetInstrumentId(marketCode);
                IStockInfo stockInfo = h5Adapter.GetStockInfo(dest, prodCode, true);
                if (stockInfo == null)
                {
                    return result;
                }
                KType kType;
                // Periods below 6 map to KType with the same number, and periods 6 to 9 are
                // shifted by one. For example, period 7 becomes KType 8. Any period of 10 or more
                // returns null.
                if ((int)period < 6)
                {
                    kType = (KType)period;
                }
                else if ((int)period < 10)
                {
                    kType = (KType)((int)period + 1);
                }
                else
                {
                    return null;
                }
                // 500 is the starting bar count. ValidateDateRange may change it by ref before it
                // is passed to GetKInfo.
                int bars = 500;
                int priceUnit = 0;
                DateTime startDateTime;
                DateTime endDateTime;
                var key = MarketRegistry.NormalizeCode(marketCode);
                var priceLadderList = new List<int>();
                if (marketIdCache.ContainsKey(key))
                {
                    priceLadderList = marketIdCache[key];
                }
                // The matcher holds the cached snapshot so that Find can pick the matching
                // MarketInfo out of the market list for this key.
                matcher.cacheSnap = GetSnapshotByCache(prodCode, marketCode);
                var marketInfo = (GetMarketList(key) as List<MarketInfo>).Find(matcher.MatchesMarketCode);
                // Trade sections are passed as null when no MarketInfo matches, and
                // ValidateDateRange receives them together with the ladder list.
                IList<TradeSection> tradeSections = marketInfo == null ? null : marketInfo.TradeSections;
                // ValidateDateRange fills priceUnit and bars for the fetch and returns the start
                // and end DateTime that the loop below filters on.
                KlineDateRangeHelper.ValidateDateRange(kType, startTime, endTime, marketCode, priceLadderList,
                                                              tradeSections, ref priceUnit, ref bars,
                                                              out startDateTime, out endDateTime);

                IKInfo k;
                lock (kLineLock)
                {
                    k = stockInfo.GetKInfo(kType, 0, priceUnit, ref bars, null, -1);
                }

                if (k == null)
                {
                    return result;
                }
                int pricePricesion = 2;
                var snap = CachedData.GetQuoteSnapshot(marketCode, prodCode);
                if (snap == null)
                {
                    snap = GetSnapshot(prodCode, marketCode, null, null);
                }
                if (snap != null && snap.MarketInfo != null)
                {
                    pricePricesion = snap.MarketInfo.PricePrecision;
                }

                var kLines = k.GetKLines(ref bars);
                for (int i = 0; i < kLines.Count; i++)
                {
                    var kLine = kLines[i];
                    var qKline = new KLineInfo();
                    qKline.OpenPrice = kLine.OpenPrice;
                    qKline.HighPrice = kLine.HighPrice;
                    qKline.LowPrice = kLine.LowPrice;
                    if (kType >= KType.KTYPE_WEEK) //周线，月线，季线，年线格式为YYYYMMDD
                    {
                        qKline.Date = Convert.ToInt32(kLine.Time);
                    }
                    else
                    {
                        // The packed intraday time is unpacked the same way as in GetKLineInfos,
                        // and any other length leaves Date at 0.
                        var temp = kLine.Time.ToString();
                        if (temp.Length != 10)
                            qKline.Date = 0;
                        else
                        {
                            qKline.Date = Convert.ToInt32((Convert.ToInt32(temp.Substring(0, 2)) + 1990).ToString() +
                                                          temp.Substring(2, 4));
                            qKline.Time = Convert.ToInt32(temp.Substring(6));
                        }
                    }

                    string[] formats;
                    string inputCode;
                    if (qKline.Time == 0)
                    {
                        formats = new[] { "yyyyMMdd" };
                        inputCode = qKline.Date.ToString();
                    }
                    else
                    {
                        formats = new[] { "yyyyMMddHHmm" };
                        inputCode = qKline.Date.ToString() + qKline.Time.ToString().PadLeft(4, '0');
                    }
                    DateTime dateTime;
                    if (DateTime.TryParseExact(inputCode, formats, CultureInfo.InvariantCulture, DateTimeStyles.None,
                                               out dateTime))
                    {
                        qKline.DateTime = dateTime;
                    }

                    // This is a same-day range: both ends fall on the same date at exactly
                    // midnight.
                    bool sameDayRange = startDateTime.Date == endDateTime.Date &&
                                        startDateTime.TimeOfDay == new TimeSpan(0) &&
                                        endDateTime.TimeOfDay == new TimeSpan(0);
                    // This is a range that ends at midnight of today's local date.
                    bool endsToday = endDateTime.Date == DateTime.Now.Date && endDateTime.TimeOfDay == new TimeSpan(0);
                    if (sameDayRange || endsToday)
                    {
                        // In both of those cases the end is widened to the last second of its day.
                        // For example, an end of 2024-01-05 00:00 keeps bars up to 2024-01-05
                        // 23:59:59.
                        var endOfDay = endDateTime.AddHours(23).AddMinutes(59).AddSeconds(59);
                        if (qKline.DateTime < startDateTime || endOfDay < qKline.DateTime)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // Otherwise, an end at midnight allows bars up to midnight of the next
                        // day, inclusive. An end with a time of day is an exact inclusive bound.
                        // Anything before start is dropped in both cases.
                        if (qKline.DateTime < startDateTime ||
                            (endDateTime.TimeOfDay == new TimeSpan(0) && endDateTime.AddDays(1) < qKline.DateTime)
                            || (endDateTime.TimeOfDay > new TimeSpan(0) && endDateTime < qKline.DateTime))
                        {
                            continue;
                        }
                    }

                    // PreClosePrice again comes from the previous raw bar, whether or not that bar
                    // passed the range filter.
                    if (i > 0)
                    {
                        qKline.PreClosePrice = kLines[i - 1].ClosePrice;
                    }
                    qKline.ClosePrice = kLine.ClosePrice;
                    qKline.Amount = (long)kLine.TotalVolume;
                    qKline.Balance = (long)kLine.AvgPrice;
                    qKline.PricePricesion = pricePricesion;

                    result.Add(qKline);
                }
            }
            return result;
        }
        #endregion

        #region 债券现券买卖报价信息
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BondGSCJSnapshot GetBondSnapshot(string prodCode, string marketCode)
        {
            // Returns null when the market is not initialized, when h5Adapter is null, or when the
            // adapter has no quote for the product.
            if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
            {
                return null;
            }
            if (h5Adapter != null)
            {
                int dest = MarketRegistry.GetInstrumentId(marketCode);
                var quote = h5Adapter.GetUhqIGSCJHQ(dest, prodCode);
                if (quote != null)
                {
                    // The raw quote is converted into the model, tagged with the caller's market
                    // code.
                    return SnapshotExtensions.ToBondGscjSnapshot(quote, marketCode);
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<BondGSCJSnapshot> GetGsCjBondSnapshots(string marketCode)
        {
            // Returns null for an uninitialized market, a null adapter or a missing list. An empty
            // list comes back only when the source list has zero entries.
            if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
            {
                return null;
            }
            var resultList = new List<BondGSCJSnapshot>();
            if (h5Adapter != null)
            {
                int dest = MarketRegistry.GetInstrumentId(marketCode);
                var quotelist = h5Adapter.GetUhqIGsCjHqList(dest);
                if (quotelist != null)
                {
                    // Elements are read by index from 0 up to the reported count, and each is
                    // converted in order.
                    int gscjCount = quotelist.GetGsCjHqListCount();
                    for (int i = 0; i < gscjCount; i++)
                    {
                        var snapshot = SnapshotExtensions.ToBondGscjSnapshot(quotelist.GetGsCjHqList(i), marketCode);
                        resultList.Add(snapshot);
                    }
                    return resultList;
                }
            }
            return null;
        }
        #endregion

        #region 债券全价报价信息
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<BondQDBJSnapshot> GetQdbjBondSnapshots(string marketCode)
        {
            // This follows the same null rules as GetGsCjBondSnapshots, but reads the QDBJ list
            // instead of the GSCJ list.
            if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
            {
                return null;
            }
            var resultList = new List<BondQDBJSnapshot>();
            if (h5Adapter != null)
            {
                int dest = MarketRegistry.GetInstrumentId(marketCode);
                var quotelist = h5Adapter.GetUhqIGsQdbjHqList(dest);
                if (quotelist != null)
                {
                    // Each indexed QDBJ element is converted and appended, so the result keeps the
                    // source order.
                    int gscjCount = quotelist.GetGsQdbjHqListCount();
                    for (int i = 0; i < gscjCount; i++)
                    {
                        var snapshot = SnapshotExtensions.ToBondQdbjSnapshot(quotelist.GetGsQdbjHqList(i), marketCode);
                        resultList.Add(snapshot);
                    }
                    return resultList;
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BondQDBJSnapshot GetQdbjBondSnapshot(string prodCode, string marketCode)
        {
            // There is no h5Adapter null check here, unlike the list methods. The snapshot is
            // built from the stock info, and null is returned when the stock is unknown.
            if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
            {
                return null;
            }
            int dest = MarketRegistry.GetInstrumentId(marketCode);
            IStockInfo stockInfo = h5Adapter.GetStockInfo(dest, prodCode, true);
            if (stockInfo != null)
            {
                return SnapshotExtensions.BuildBondQdbjSnapshot(stockInfo, -1);
            }

            return null;
        }
        #endregion

        #region 债券新券中标数据
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<NewBondMarketOrder> GetNewBondMarketOrders(string date, string marketCode, string prodCode)
        {
            // The date string and product code are passed through unchanged. The result is null
            // unless the adapter returns a list.
            if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
            {
                return null;
            }
            var resultList = new List<NewBondMarketOrder>();
            if (h5Adapter != null)
            {
                int dest = MarketRegistry.GetInstrumentId(marketCode);
                var quotelist = h5Adapter.GetNewBondHqList(date, dest, prodCode);
                if (quotelist != null)
                {
                    // Every element is converted before Dispose is called on the source list.
                    int listCount = quotelist.GetNewBondHqCount();
                    for (int i = 0; i < listCount; i++)
                    {
                        var snapshot = SnapshotExtensions.ToNewBondMarketOrder(quotelist.GetNewBondHqByIndex(i), marketCode);
                        resultList.Add(snapshot);
                    }
                    // The source list is released only on this path, after conversion and just
                    // before the results are returned.
                    quotelist.Dispose();
                    return resultList;
                }
            }
            return null;
        }
        #endregion

        #region 债券新券成交数据
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<NewBondTranscationInfo> GetNewBondTransactions(string date, string marketCode, string prodCode)
        {
            // This mirrors GetNewBondMarketOrders for transaction records, which are read through
            // GetCount and GetElemByIndex.
            if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
            {
                return null;
            }
            var resultList = new List<NewBondTranscationInfo>();
            if (h5Adapter != null)
            {
                int dest = MarketRegistry.GetInstrumentId(marketCode);
                var quotelist = h5Adapter.GetNewBondTransHqList(date, dest, prodCode);
                if (quotelist != null)
                {
                    // Each transaction element is converted in index order, and the source list is
                    // then disposed before returning.
                    int listCount = quotelist.GetCount();
                    for (int i = 0; i < listCount; i++)
                    {
                        var snapshot = SnapshotExtensions.ToNewBondTranscationInfo(quotelist.GetElemByIndex(i), marketCode);
                        resultList.Add(snapshot);
                    }
                    quotelist.Dispose();
                    return resultList;
                }
            }
            return null;
        }
        #endregion

        #region 港股实时特有的数据
        [MethodImpl(MethodImplOptions.NoInlining)]
        private HkvcmSnap GetHkvcmSnapshot(string prodCode, string marketCode)
        {
            // The stock info goes straight to BuildHkvcmSnapshot without a null check here, so
            // null stock handling is left to that builder.
            if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
            {
                return null;
            }
            int dest = MarketRegistry.GetInstrumentId(marketCode);
            IStockInfo stockInfo = h5Adapter.GetStockInfo(dest, prodCode, true);
            return SnapshotExtensions.BuildHkvcmSnapshot(stockInfo, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<HkvcmSnap> GetHkvcmSnapshots(IList<QuoteCode> prodCodeList)
        {
            var result = new List<HkvcmSnap>();
            // Codes are grouped by market so that each market needs only one GetRealTimeEx
            // request.
            var marketGroup = prodCodeList.GroupBy(pcode => pcode.MarketCode);
            // A single IRealTimeEX object is created once and refilled for each market group, then
            // disposed after all groups are processed.
            IRealTimeEX real = h5Adapter.CreatRealTimeEX();
            foreach (var m in marketGroup)
            {
                // Groups whose market is not initialized are skipped without an error, so the
                // result can hold fewer snapshots than requested codes.
                if (MarketRegistry.IsCodeInStatus(m.Key, MarketStatus.MKT_INITIALIZED))
                {
                    var codeArray = m.ToList().Select(p => p.ProdCode).ToArray();
                    // The request covers every code in the group. After the call,
                    // StockRealTimeInfoList is read to collect that group's results.
                    h5Adapter.GetRealTimeEx(real, MarketRegistry.GetInstrumentId(m.Key), codeArray.Length, codeArray, 3);
                    foreach (var eachStock in real.StockRealTimeInfoList)
                    {
                        result.Add(SnapshotExtensions.BuildHkvcmRealTimeSnapshot(eachStock));
                    }
                }
            }
            if (real != null)
            {
                real.Dispose();
                real = null;
            }
            return result;
        }
        #endregion

        #region 港股实时
        [MethodImpl(MethodImplOptions.NoInlining)]
        private HkcasSnap GetHkcasSnapshot(string prodCode, string marketCode)
        {
            // This follows the same path as GetHkvcmSnapshot, but builds a CAS snapshot through
            // BuildHkcasSnapshot.
            if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
            {
                return null;
            }
            int dest = MarketRegistry.GetInstrumentId(marketCode);
            IStockInfo stockInfo = h5Adapter.GetStockInfo(dest, prodCode, true);
            return SnapshotExtensions.BuildHkcasSnapshot(stockInfo, -1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<HkcasSnap> GetHkcasSnapshots(IList<QuoteCode> prodCodeList)
        {
            var result = new List<HkcasSnap>();
            // As in GetHkvcmSnapshots, codes are batched per market, and one shared real-time
            // object serves every group.
            var marketGroup = prodCodeList.GroupBy(pcode => pcode.MarketCode);
            IRealTimeEX real = h5Adapter.CreatRealTimeEX();
            foreach (var m in marketGroup)
            {
                // Markets that are not initialized are skipped without an error. Results are
                // appended in group order, then in the order of each response list.
                if (MarketRegistry.IsCodeInStatus(m.Key, MarketStatus.MKT_INITIALIZED))
                {
                    var codeArray = m.ToList().Select(p => p.ProdCode).ToArray();
                    h5Adapter.GetRealTimeEx(real, MarketRegistry.GetInstrumentId(m.Key), codeArray.Length, codeArray, 3);
                    foreach (var eachStock in real.StockRealTimeInfoList)
                    {
                        result.Add(SnapshotExtensions.BuildHkcasRealTimeSnapshot(eachStock));
                    }
                }
            }
            // The shared real-time object is disposed once, after all groups, whether or not any
            // group was requested.
            if (real != null)
            {
                real.Dispose();
                real = null;
            }
            return result;
        }
        #endregion
        #endregion

        #endregion
    }
}
