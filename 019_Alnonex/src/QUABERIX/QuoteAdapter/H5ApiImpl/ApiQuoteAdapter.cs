/*
 * Answers quote queries through a common pattern: each public override either runs its lookup at
 * once and returns the result, or, when a callback is given, runs the same lookup on a
 * Task.Factory task, passes the result to the callback and returns null. Tick and five-day trend
 * queries return new empty lists. Trend queries read minute units through h5Adapter, enrich them
 * from a cached or freshly fetched QuoteSnapshot, and map each unit index to a timestamp. Trend
 * subscriptions are stored in callbacksByCode under cacheLock, with the stock info pointed at
 * RecvStockInfo, which rebuilds trend rows when data for a registered code is pushed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Alnonex.Framework.Communication;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using HSUCF.Log;
using System.Collections;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System.Xml.Linq;
using MarketCatalog;


namespace QUABERIX.QuoteAdapter.H5ApiImpl
{
    /// <summary>
    /// API行情适配器实现
    /// </summary>
    public partial class ApiQuoteAdapter : VirtualQuoteBase
    {
        /// <summary>
        /// Static, so every instance shares it; GetTrendInfos and SubscribeTrend both lock on it,
        /// so a synchronous trend read and a subscription registration never issue trend requests
        /// on a stock at the same time.
        /// </summary>
        private static object cacheLock;
        private static object kLineLock;
        /// <summary>
        /// Subscription table keyed by product and market code; SubscribeTrend adds entries, and
        /// RecvStockInfo uses the table as a filter, dropping pushed data for any code without an
        /// entry.
        /// </summary>
        private ConcurrentDictionary<QuoteCode, Action<string, string, IList<TrendInfo>>> callbacksByCode = new ConcurrentDictionary<QuoteCode, Action<string, string, IList<TrendInfo>>>();
        private IList<ServerInfo> serverList;
        private IList<MarketSnap> marketSnaps;
        private static readonly object syncRoot;
        /// <summary>
        /// Gateway to the quote source; this code uses it to resolve stock info objects, create the
        /// IRealTimeEX container and run batch real-time queries.
        /// </summary>
        private IH5Adapter h5Adapter;
        private static string configName;
        private QUABERIX.Adapter.Quote.Adapter quoteAdapter;
        private bool isInitialized;
        private string clientId;
        private XElement configElement;
        private List<XElement> configNodes;
        private Dictionary<string, List<int>> marketIdCache;
        private readonly BlockingCollection<NewBondTranscationInfo> newBondTransQueue;
        private readonly BlockingCollection<NewBondMarketOrder> marketOrderQueue;
        private bool isApiInitialized;
        private readonly System.Threading.Thread transPumpThread;
        private readonly System.Threading.Thread marketOrderThread;
        private static bool debugMode;
        private int connectionState;
        private string _tradeApiPath;
        private readonly object lockMarket = new object();

       #region 基类公有方法

        #region 分笔系列

        /// <summary>
        ///  设计用途:获取最新交易日某代码成交信息（分笔成交）。详细说明见《开发者须知》7.6。
        ///  功能描述:获取最新交易日某代码成交信息（分笔成交）。
        /// </summary>
        /// <param name="prodCode">代码。</param>
        /// <param name="marketCode">市场代码。</param>
        /// <param name="date">指明日期（为0表示使用最新交易日日期）。</param>
        /// <param name="startIndex">搜索开始下标，默认0(-1 表示从末尾开始)。</param>
        /// <param name="direction">搜索方向。</param>
        /// <param name="count">数量（为0指示从startIndex开始到数据结尾）。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>分笔成交数据。</returns>
        /// <remarks>注: 为通用设计接口，数据有限，5版建议使用GetTickByMin接口</remarks>
        public override IList<TickInfo> GetTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Backward, int count = 0, Action<string, string, IList<TickInfo>> callback = null)
        {
            // With a callback, the lookup runs on a task from the default scheduler, and the
            // caller gets null at once. An exception thrown by the lookup or by the callback stays
            // inside that task and never reaches the caller. Every other public query below
            // follows this same two-path shape.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(prodCode, marketCode, GetEmptyTicks(prodCode, marketCode, date, startIndex, direction, count));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }

            // The synchronous path returns a fresh empty list; none of the filter arguments change
            // the result.
            return GetEmptyTicks(prodCode, marketCode, date, startIndex, direction, count);
        }

        /// <summary>
        /// 设计用途:获取最新交易日某代码成交信息（分笔成交）。
        /// 功能描述:获取最新交易日某代码成交信息（分笔成交）。
        /// </summary>
        /// <param name="prodCode">代码。</param>
        /// <param name="marketCode">市场代码。</param>
        /// <param name="date">指明日期（为0表示使用最新交易日日期）。</param>
        /// <param name="startMin">指定开始时间（该日起始到目前的分钟数）。</param>
        /// <param name="endMin">结束分钟（-1表示没有上限）。</param>
        /// <param name="count">数量（为0指示所有数据）。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>分笔成交数据。</returns>
        public override IList<TickInfo> GetTickByMin(string prodCode, string marketCode, int date = 0, int startMin = 0, int endMin = -1, int count = 0, Action<string, string, IList<TickInfo>> callback = null)
        {
            // Same pattern as GetTick; both paths end in a new empty list from GetEmptyTicksByMin.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(prodCode, marketCode, GetEmptyTicksByMin(prodCode, marketCode, date, startMin, endMin, count));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetEmptyTicksByMin(prodCode, marketCode, date, startMin, endMin, count);
        }

        /// <summary>
        /// 设计用途:获取最新交易日某代码成交信息（分笔成交）。
        /// 功能描述:获取最新交易日某代码成交信息（分笔成交）。
        /// </summary>
        /// <param name="prodCode">代码。</param>
        /// <param name="marketCode">市场代码。</param>
        /// <param name="date">指明日期（为0表示使用最新交易日日期）。</param>
        /// <param name="dateOffset">指定日期偏移（dateOffset：0表示date当天，1表示date前1天,2 表示date前2天 -1表示date后1天...）。</param>
        /// <param name="minTime">指定开始时间。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>分笔成交数据。</returns>
        public override IList<TrendInfo> GetTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null)
        {
            // Both paths build rows through GetTrendInfos, so the callback gets exactly what the
            // synchronous call would return, including an empty list when the market is not
            // initialized or the stock has no trend data.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(prodCode, marketCode, GetTrendInfos(prodCode, marketCode, date, dateOffset, minTime));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetTrendInfos(prodCode, marketCode, date, dateOffset, minTime);
        }

        /// <summary>
        /// 设计用途:获取最新交易日某代码成交信息（分笔成交）。
        /// 功能描述:获取最新交易日某代码成交信息（分笔成交）。
        /// </summary>
        /// <param name="prodCode">代码。</param>
        /// <param name="marketCode">市场代码。</param>
        /// <param name="date">指明日期（为0表示使用最新交易日日期）。</param>
        /// <param name="dateOffset">指定日期偏移（dateOffset：0表示date当天，1表示date前1天,2 表示date前2天 -1表示date后1天...）。</param>
        /// <param name="minTime">指定开始时间。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>分笔成交数据。</returns>
        public override IList<TrendInfo> GetTrendRealTime(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null)
        {
            // Has the same body as GetTrend, so both methods produce identical rows for the same
            // code.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(prodCode, marketCode, GetTrendInfos(prodCode, marketCode, date, dateOffset, minTime));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetTrendInfos(prodCode, marketCode, date, dateOffset, minTime);
        }


        /// <summary>
        /// 功能描述:获取最近五日的分时数据。
        /// </summary>
        /// <param name="prodCode">代码。</param>
        /// <param name="marketCode">市场代码。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>返回最近五日的分时数据。</returns>
        public override IList<TrendInfo> GetTrendDay5(string prodCode, string marketCode, Action<string, string, IList<TrendInfo>> callback = null)
        {
            // Always yields an empty list, whether it is returned directly or handed to the
            // callback.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(prodCode, marketCode, GetEmptyTrend(prodCode, marketCode));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetEmptyTrend(prodCode, marketCode);
        }


        #endregion

        #region K线系列

        /// <summary>
        ///  设计用途:根据时间，获得一段K线数据。详细说明见《开发者须知》7.7。
        ///  功能描述:获取日线为单位键，以时间为起点的一段K线数据。最新的K线数据有可能是自定义K线合成，根据情况调整函数内判断条件。
        ///  1> 对于机构版，复权数据是获取笛卡尔复权数据。
        ///  2> 对于个人版，请注意：沪深数据复权取不到除权除息数据，都是不复权数据。
        ///  </summary>
        /// <param name="prodCode">品种代码。</param>
        /// <param name="typeCode">市场代码。</param>
        /// <param name="period">K线时间类型。</param>
        /// <param name="date">指明日期（为0表示使用最新交易日日期）。</param>
        /// <param name="time">指点时间（为0表示使用当日开盘时间）。</param>
        /// <param name="count">数量。</param>
        /// <param name="direction">搜索方向，根据具体部分适配器可支持的数值，驱动自动做转换。</param>
        /// <param name="mode">复权方式，一切数据以复权后为准，可设置每一个品种不同的复权因子。驱动自动做转换。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>K线数据。</returns>
        /// <remarks>根据staraDateTime得到K线数据，如果设定的时间段内没有数据，也要把K线的时间设置正常。</remarks>
        public override IList<KLineInfo> GetKLineByOffset(string prodCode, string typeCode, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = 0, int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Backward, Action<string, string, IList<KLineInfo>> callback = null)
        {
            // GetKLineInfos takes its arguments in a different order from this method's parameters
            // (mode before date, direction after time), so keep that mapping in step if either
            // signature changes.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(prodCode, typeCode, GetKLineInfos(prodCode, typeCode, period, mode, date, time, direction, count));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetKLineInfos(prodCode, typeCode, period, mode, date, time, direction, count);
        }

        /// <summary>
        ///  设计用途:根据时间，获得一段K线数据。详细说明见《开发者须知》7.7。
        ///  功能描述:根据startDate + '_' + startTime 和endDate + '_' + endTime 组成时间范围，对数据进行查询。
        /// 
        ///  最新的K线数据有可能是自定义K线合成，根据情况调整函数内判断条件。
        ///  1> 对于机构版，复权数据是获取笛卡尔复权数据。
        ///  2> 对于个人版，请注意：沪深数据复权取不到除权除息数据，都是不复权数据。
        ///  </summary>
        /// <param name="prodCode">品种代码。</param>
        /// <param name="typeCode">市场代码。</param>
        /// <param name="period">K线时间类型。</param>
        /// <param name="mode">复权方式</param>
        /// <param name="startDateTime">开始日期例20120321115900。</param>
        /// <param name="endDateTime">截止日期例20120321115959。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>K线数据。</returns>
        /// <remarks>如果K线的时间范围内没有数据，及仅仅返回空数据。</remarks>
        public override IList<KLineInfo> GetKLineByRange(string prodCode, string typeCode, long startDateTime, long endDateTime, KLinePeriod period = KLinePeriod.Day, RightRecoveryMode mode = RightRecoveryMode.Original, Action<string, string, IList<KLineInfo>> callback = null)
        {
            // Hands the range bounds through unchanged; the method does not check that the start
            // comes before the end.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(prodCode, typeCode, GetKLineInfosInRange(prodCode, typeCode, period, mode, startDateTime, endDateTime, null));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetKLineInfosInRange(prodCode, typeCode, period, mode, startDateTime, endDateTime, null);
        }

        #endregion

        #region 状态系列

        /// <summary>
        /// 设计用途:获取单个品种的标准国债静态数据快照。详细说明见《开发者须知》7.3。
        /// 功能描述:获取单个品种的标准国债静态数据快照。
        /// </summary>
        /// <param name="prodCode">品种代码。</param>
        /// <param name="marketCode">市场代码。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>标准国债静态数据快照。</returns>
        public override BondGSCJSnapshot GetBondGSCJSnapshot(string prodCode, string marketCode, Action<string, string, BondGSCJSnapshot> callback = null)
        {
            // The callback receives the codes it was called with along with the snapshot, so one
            // handler can serve many requests.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(prodCode, marketCode, GetBondSnapshot(prodCode, marketCode));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetBondSnapshot(prodCode, marketCode);
        }

        /// <summary>
        /// 设计用途:获取市场上所有国债静态数据。详细说明见《开发者须知》7.3。
        /// 功能描述:获取市场上所有国债静态数据。
        /// </summary>
        /// <param name="marketCode">市场代码。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>国债静态数据的集合。</returns>
        public override IList<BondGSCJSnapshot> GetAllBondGSCJSnapshots(string marketCode, Action<string, IList<BondGSCJSnapshot>> callback = null)
        {
            // The callback receives the market code with the list; the synchronous path returns
            // the list alone.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(marketCode, GetGsCjBondSnapshots(marketCode));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetGsCjBondSnapshots(marketCode);
        }

        /// <summary>
        /// 设计用途:获取市场上所有企业债静态数据。详细说明见《开发者须知》7.4。
        /// 功能描述:获取市场上所有企业债静态数据。
        /// </summary>
        /// <param name="marketCode">市场代码。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>企业债静态数据的集合。</returns>
        public override IList<BondQDBJSnapshot> GetAllBondQDBJSnapshots(string marketCode, Action<string, IList<BondQDBJSnapshot>> callback = null)
        {
            // Same shape as the GSCJ batch above, built by GetQdbjBondSnapshots.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(marketCode, GetQdbjBondSnapshots(marketCode));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetQdbjBondSnapshots(marketCode);
        }

        /// <summary>
        /// 设计用途:获单个品种的准企业债静态数据快照。详细说明见《开发者须知》7.4。
        /// 功能描述:获单个品种的准企业债静态数据快照。
        /// </summary>
        /// <remarks>
        /// 备注:prodCode和marketCode不能同时为空，都为空时返回null
        /// </remarks>
        /// <param name="prodCode">品种代码。</param>
        /// <param name="marketCode">市场代码。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>标准国债静态数据快照。</returns>
        public override BondQDBJSnapshot GetBondQDBJSnapshot(string prodCode, string marketCode, Action<BondQDBJSnapshot> callback = null)
        {
            // Unlike most callbacks here, this one receives only the snapshot, so a handler cannot
            // tell from the arguments which code the result belongs to.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(GetQdbjBondSnapshot(prodCode, marketCode));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetQdbjBondSnapshot(prodCode, marketCode);
        }

        /// <summary>
        /// 设计用途:获单个批量的准企业债静态数据快照。详细说明见《开发者须知》7.4。
        /// 功能描述:获单个品种的准企业债静态数据快照。
        /// </summary>
        /// <param name="productKeys">产品代码集合</param>
        /// <returns>标准国债静态数据快照。</returns>
        public override IList<BondQDBJSnapshot> GetBondQDBJSnapshots(IList<QuoteCode> productKeys, Action<IList<BondQDBJSnapshot>> callback = null)
        {
            // A null productKeys throws at GroupBy. With a callback, the query runs on a task and
            // null is returned at once.
            if (callback != null)
            {
                // The task calls this same method with a null callback, so the work in the task
                // goes through the synchronous branch below.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(GetBondQDBJSnapshots(productKeys, null));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            // Results from every market group are collected in one list, in the order that
            // grouping and the source return them.
            var datas = new List<BondQDBJSnapshot>();
            // Codes are sent one market per request; for example, keys A in market X and B, C in
            // market Y give two requests, one with A and one with B and C. Duplicate keys are
            // passed on as they are.
            var groups = productKeys.GroupBy(item => item.MarketCode);
            // A single container is created and reused for every market group, then disposed after
            // the loop.
            IRealTimeEX realTime = this.h5Adapter.CreatRealTimeEX();

            foreach (var group in groups)
            {
                // Groups whose market is not initialized are skipped without a request, so their
                // codes produce no entries.
                if (MarketRegistry.IsCodeInStatus(group.Key, MarketStatus.MKT_INITIALIZED))
                {
                    // Only the product codes go into the request; the market is given separately
                    // as an instrument id.
                    string[] keys = group.ToList().Select(item => (item.ProdCode)).ToArray();
                    // The count argument is the length of the same array, so the two always agree.
                    this.h5Adapter.GetRealTimeEx(realTime, MarketRegistry.GetInstrumentId(group.Key), keys.Length, keys, 165);

                    // Each entry from the container is turned into a QDBJ snapshot using its own
                    // market type rather than the group key.
                    foreach (IStockRealTimeInfo stock in realTime.StockRealTimeInfoList)
                    {
                        datas.Add(ModelConverters.SnapshotExtensions.ToBondQdbjSnapshotFromQuote(stock.GetGSQDBJQuoteInfo(), stock.MarketType));
                    }
                }
            }

            // The container is released on the normal path only; an exception inside the loop
            // leaves this block unreached.
            if (realTime != null)
            {
                realTime.Dispose();
                realTime = null;
            }
            return datas;
        }


        /// <summary>
        /// 设计用途:获取当前市场挂单快照数据。详细说明见《开发者须知》7.2.14。
        /// 功能描述:获取当前市场挂单快照数据。
        /// </summary>
        /// <param name="prodCode">品种代码。</param>
        /// <param name="marketCode">市场代码。</param>
        /// <param name="execType">交易状态。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>当前市场挂单快照数据。</returns>
        public override IList<NewBondMarketOrder> GetNewBondMarketOrder(string prodCode, string marketCode, string execType, Action<string, string, string, IList<NewBondMarketOrder>> callback = null)
        {
            // The callback receives the three query arguments followed by the order list.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(prodCode, marketCode, execType, GetNewBondMarketOrders(prodCode, marketCode, execType));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetNewBondMarketOrders(prodCode, marketCode, execType);
        }

        /// <summary>
        /// 设计用途:获取当前市场成交快照数据。详细说明见《开发者须知》7.2.15。
        /// 功能描述:获取当前市场成交快照数据。
        /// </summary>
        /// <param name="prodCode">品种代码。</param>
        /// <param name="marketCode">市场代码。</param>
        /// <param name="execType">交易状态。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>当前市场成交快照数据。</returns>
        public override IList<NewBondTranscationInfo> GetNewBondTranscationInfo(string prodCode, string marketCode, string execType, Action<string, string, string, IList<NewBondTranscationInfo>> callback = null)
        {
            // Mirrors GetNewBondMarketOrder, with the rows coming from GetNewBondTransactions.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(prodCode, marketCode, execType, GetNewBondTransactions(prodCode, marketCode, execType));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetNewBondTransactions(prodCode, marketCode, execType);
        }

        /// <summary>
        /// 设计用途:获取单个品种的沪港快照数据。详细说明见《开发者须知》7.5。
        /// 功能描述:获取单个品种的沪港快照数据。
        /// </summary>
        /// <param name="productKey">产品主键，即产品ID标识这个产品。详细说明见《开发者须知》2。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>单个品种的沪港快照数据。</returns>
        public override HkvcmSnap GetHKVCMSnapshot(QuoteCode productKey, Action<HkvcmSnap> callback = null)
        {
            // productKey is dereferenced in both paths, so a null key throws, inside the task when
            // a callback is given and at the call site otherwise.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(GetHkvcmSnapshot(productKey.ProdCode, productKey.MarketCode));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetHkvcmSnapshot(productKey.ProdCode, productKey.MarketCode);
        }

        /// <summary>
        /// 设计用途:获取多个品种的沪港快照数据。详细说明见《开发者须知》7.5。
        /// 功能描述:获取多个品种的沪港快照数据。
        /// </summary>
        /// <param name="productKeys">产品主键，即产品ID标识这个产品。详细说明见《开发者须知》2。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>多个品种的沪港快照数据。</returns>
        public override IList<HkvcmSnap> GetHKVCMSnapshot(IList<QuoteCode> productKeys, Action<IList<HkvcmSnap>> callback = null)
        {
            // Passes the whole key list to GetHkvcmSnapshots; this method does no grouping or
            // filtering of its own.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(GetHkvcmSnapshots(productKeys));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetHkvcmSnapshots(productKeys);
        }

        /// <summary>
        /// 设计用途:获取单个品种的沪港通持仓量快照数据。详细说明见《开发者须知》7.6。
        /// 功能描述:获取单个品种的沪港通持仓量快照数据。
        /// </summary>
        /// <param name="productKey">产品主键，即产品ID标识这个产品。详细说明见《开发者须知》2。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>单个品种的沪港通持仓量快照数据。</returns>
        public override HkcasSnap GetHKCASSnapshot(QuoteCode productKey, Action<HkcasSnap> callback = null)
        {
            // The snapshot is read into a local before the callback runs, so a failure in the
            // lookup stops the callback from being called.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    var product = GetHkcasSnapshot(productKey.ProdCode, productKey.MarketCode);
                    callback(product);
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetHkcasSnapshot(productKey.ProdCode, productKey.MarketCode);
        }

        /// <summary>
        /// 设计用途:获取多个品种的沪港通持仓量快照数据。详细说明见《开发者须知》7.6。
        /// 功能描述:获取多个品种的沪港通持仓量快照数据。
        /// </summary>
        /// <param name="productKeys">产品主键，即产品ID标识这个产品。详细说明见《开发者须知》2。</param>
        /// <param name="callback">回调函数：回调函数使用说明参考《开发者须知》4.1 和后面说明。代码执行部分在“任务工厂”的新建的线程中。</param>
        /// <returns>多个品种的沪港通持仓量快照数据。</returns>
        public override IList<HkcasSnap> GetHKCASSnapshot(IList<QuoteCode> productKeys, Action<IList<HkcasSnap>> callback = null)
        {
            // Same pattern as the batch HKVCM query, built by GetHkcasSnapshots.
            if (callback != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    callback(GetHkcasSnapshots(productKeys));
                });
                return null;// 如果传入回调函数则不立刻返回数据
            }
            return GetHkcasSnapshots(productKeys);
        }

        #endregion

        #endregion

        #region 本地方法

        #region 分笔系列功能
        /// <summary>
        /// 获取指定类型的最近五日的分时数据。
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <returns>返回最近五日的分时数据。</returns>
        /// <remarks>
        /// 注：提供接口用于兼容，返回空集合
        /// </remarks>
        IList<TrendInfo> GetEmptyTrend(string prodCode, string marketCode)
        {
            // A new list on each call, so a caller that adds to it affects no other caller.
            return new List<TrendInfo>();
        }

        /// <summary>
        /// 获取分笔数据的接口。
        /// </summary>
        /// <param name="prodCode">品种代码。</param>
        /// <param name="marketCode">市场主键代码。</param>
        /// <param name="date">数据日期，当数值为0时表示最新数据，不为0时是历史数据。</param>
        /// <param name="startIndex">起始下标，当取历史数据时，为下标。</param>
        /// <param name="direction">数据方向。</param>
        /// <param name="count">总共的数量。</param>
        /// <returns>分时成交。</returns>
        /// <remarks>
        /// 注：0.00模块弃用，接口只用作兼容
        /// </remarks>
        IList<TickInfo> GetEmptyTicks(string prodCode, string marketCode, int date, int startIndex, SearchDirection direction, int count)
        {
            // Returns a new empty list regardless of its arguments.
            return new List<TickInfo>();
        }

        /// <summary>
        /// 获取分笔数据的接口。
        /// </summary>
        /// <param name="prodCode">品种代码。</param>
        /// <param name="marketCode">市场主键代码。</param>
        /// <param name="date">数据日期，当数值为0时表示最新数据，不为0时是历史数据。</param>
        /// <param name="startMin">开始时间（可能是0或930）。</param>
        /// <param name="endMin">结束时间。</param>
        /// <param name="count">数量。</param>
        /// <returns>分时成交</returns>
        /// <remarks>
        /// 注：0.00模块弃用，接口只用作兼容
        /// </remarks>
        IList<TickInfo> GetEmptyTicksByMin(string prodCode, string marketCode, int date, int startMin, int endMin, int count)
        {
            // Returns a new empty list regardless of its arguments.
            return new List<TickInfo>();
        }

        /// <summary>
        /// 获取分时数据的接口。
        /// </summary>
        /// <param name="prodCode">品种代码。</param>
        /// <param name="marketCode">市场主键代码。</param>
        /// <param name="date">数据日期，当数值为0时表示最新数据，不为0时是历史数据。</param>
        /// <param name="dateOffset">数据日期偏移量，0表示今天，1表示昨天 自负表示明天。</param>
        /// <param name="minTime">时间偏移量。</param>
        /// <returns>分时成交</returns>
        IList<TrendInfo> GetTrendInfos(string prodCode, string marketCode, int date, int dateOffset, int minTime = -1)
        {
            // An uninitialized market, an unknown stock and a missing trend all end in this empty
            // list rather than null.
            var objs = new List<TrendInfo>();
            if (MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
            {
                // The market code is turned into the source's instrument id before the lookup.
                var stockInfo = this.h5Adapter.GetStockInfo(MarketRegistry.GetInstrumentId(marketCode), prodCode, true);
                if (stockInfo == null)
                {
                    return objs;
                }

                ISimpleTrend trend;

                // A null handler asks for the current trend with no push callback; SubscribeTrend
                // makes the same call with RecvStockInfo under this same lock.
                lock (cacheLock)
                {
                    trend = stockInfo.GetSimpleTrendInfo(null, -1);
                }

                if (trend == null)
                {
                    return objs;
                }

                // The cache is tried first, and a fresh snapshot is requested only on a miss; the
                // snapshot may still be null, and every use below allows for that.
                QuoteSnapshot quoteSnapshot = CachedData.GetQuoteSnapshot(marketCode, prodCode);
                if (quoteSnapshot == null)
                {
                    quoteSnapshot = this.GetSnapshot(prodCode, marketCode, null, null);
                }

                // Futures and options count volume per contract, so further down their lot size is
                // forced to 1 instead of the snapshot's SharesPerHand.
                bool isQH = quoteSnapshot != null && MarketCodeConstant.IsFutureOrOptionData(quoteSnapshot.Mic);
                if (quoteSnapshot != null)
                {
                    // Attaches market details to the snapshot before MarketInfo is read for trade
                    // sections, trade date and price precision.
                    ModelConverters.SnapshotExtensions.AssignMarketInfo(quoteSnapshot);
                }
                int count;
                // count is set by the source and bounds the loop; zero units give an empty result.
                var arr = trend.GetTrendUnits(out count);
                // Trade sections are used only if MarketInfo has at least one of them; otherwise
                // row times come from FillTrendTimes.
                bool isHasTradeSections = quoteSnapshot != null && quoteSnapshot.MarketInfo != null && quoteSnapshot.MarketInfo.TradeSections != null && quoteSnapshot.MarketInfo.TradeSections.Count > 0;

                DateTime tradeDate;
                string[] tradeDatePattern = { "yyyyMMdd" };
                // The market date must parse as an eight-digit yyyyMMdd value, which gives
                // midnight of that day. The isHasTradeSections check comes first so MarketInfo is
                // never read when it is missing.
                if (!isHasTradeSections || !DateTime.TryParseExact(quoteSnapshot.MarketInfo.MarketDate.ToString(), tradeDatePattern, CultureInfo.InvariantCulture, DateTimeStyles.None, out tradeDate))
                {
                    // Falls back to midnight of the local current day, which is also the base for
                    // FillTrendTimes, since that path is taken only when there are no trade
                    // sections.
                    tradeDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                }

                TrendInfo stock;
                // Two decimals unless the market says otherwise; the same value fixes how
                // LastPrice is rounded below.
                int pricePrecision = quoteSnapshot == null || quoteSnapshot.MarketInfo == null ? 2 : quoteSnapshot.MarketInfo.PricePrecision;
                // Each unit index i becomes one row; index order is time order, and per-minute
                // volume is derived from neighbouring units.
                for (int i = 0; i < count; i++)
                {
                    stock = new TrendInfo();
                    stock.PricePricesion = pricePrecision;
                    if (quoteSnapshot != null)
                    {
                        // Without a snapshot, the lot size, previous close and codes stay at the
                        // TrendInfo defaults.
                        stock.SharesPerHand = isQH ? 1 : quoteSnapshot.SharesPerHand;
                        stock.PreClosePrice = quoteSnapshot.ChangeBasePrice;
                        stock.ProdCode = quoteSnapshot.ProdCode;
                        stock.MarketCode = quoteSnapshot.MarketCode;
                    }

                    // A zero lot size, from the snapshot or left unset, becomes 100 here so the
                    // volume divisions below never divide by zero.
                    if (stock.SharesPerHand == 0)
                    {
                        stock.SharesPerHand = 100;
                    }

                    // Sections map the index onto real trading minutes; without them a fixed
                    // two-session layout is used.
                    if (isHasTradeSections)
                    {
                        FillTradeSectionTimes(stock, quoteSnapshot.MarketInfo.TradeSections, tradeDate, i, 0, 0);
                    }
                    else
                    {
                        FillTrendTimes(stock, tradeDate, i);
                    }

                    // The first unit's cumulative volume is all its own, so it is used directly.
                    if (i == 0)
                    {
                        stock.Amount = (decimal)((long)arr[i].DealVolume / stock.SharesPerHand);
                    }
                    else
                    {
                        // Later units store running totals, so the difference gives this minute's
                        // volume in lots; for example, totals 500 then 1200 with 100 shares per
                        // hand give 5 and then 7.
                        stock.Amount = (decimal)((long)(arr[i].DealVolume - arr[i - 1].DealVolume) / stock.SharesPerHand);
                    }

                    // Average price goes through its default text form, so it keeps full
                    // precision, unlike Price.
                    stock.AvgPrice = Convert.ToDecimal(arr[i].AveragePrice.ToString());
                    // Last price is formatted to pricePrecision digits and parsed back; with
                    // precision 2, 10.456 becomes 10.46.
                    stock.Price = Convert.ToDecimal(arr[i].LastPrice.ToString("f" + pricePrecision));
                    // Running total in lots, using the same divisor as Amount, so summing Amount
                    // over the rows gives the last TotalAmount.
                    stock.TotalAmount = (decimal)((long)arr[i].DealVolume / stock.SharesPerHand);

                    // Guards the division by previous close; ChangePct is a fraction, for example
                    // a price of 10.50 against 10.00 gives a Change of 0.50 and a ChangePct of
                    // 0.05.
                    if (stock.PreClosePrice != decimal.Zero)
                    {
                        stock.Change = stock.Price - stock.PreClosePrice;
                        stock.ChangePct = stock.Change / stock.PreClosePrice;
                    }

                    objs.Add(stock);
                }
            }

            return objs;
        }

        /// <summary>
        /// Turns a trend index into a timestamp by walking the trading sections recursively;
        /// passedMinutes holds the minutes taken by the sections already skipped. An index beyond
        /// the last section leaves DateTime, Date and Time unset.
        /// </summary>
        void FillTradeSectionTimes(TrendInfo trend, IList<TradeSection> sections, DateTime tradeDate, int index, int sectionIndex, int passedMinutes)
        {
            // dt is the last index this section covers; the close minute is included, so a
            // 120-minute section spans indexes passedMinutes to passedMinutes + 120.
            int dt = sections[sectionIndex].CloseMinutes - sections[sectionIndex].OpenMinutes + passedMinutes;
            // For sections 570–690 and 780–900 (minutes of the day), index 120 stays in the first
            // section and maps to 11:30, while index 121 moves on.
            if (index <= dt)
            {
                // Continuing the example, index 121 in the second section with passedMinutes 120
                // gives 121 − 120 + 780 = 781 minutes, which is 13:01, so 13:00 itself never gets
                // a row.
                trend.DateTime = tradeDate.AddMinutes(index - passedMinutes + sections[sectionIndex].OpenMinutes);
                // Date and Time are integer forms of the timestamp, for example 13:01 becomes a
                // Time of 130100.
                trend.Date = Convert.ToInt32(trend.DateTime.ToString("yyyyMMdd"));
                trend.Time = Convert.ToInt32(trend.DateTime.ToString("HHmmss"));
                return;
            }
            else
            {
                // Moves to the next section only if there is one; the next call's passedMinutes
                // grows by this section's length.
                if (sections.Count > (sectionIndex + 1))
                {
                    FillTradeSectionTimes(trend, sections, tradeDate, index, sectionIndex + 1, passedMinutes + sections[sectionIndex].CloseMinutes - sections[sectionIndex].OpenMinutes);
                }
            }
        }

        /// <summary>
        /// Fixed layout for markets without trade sections: the first 121 indexes follow tradeDate
        /// minute by minute, and later ones skip a 90-minute gap.
        /// </summary>
        void FillTrendTimes(TrendInfo trend, DateTime tradeDate, int index)
        {
            // Index 121 lands 211 minutes after tradeDate; from a 9:30 base that is 13:01, and
            // from the midnight base GetTrendInfos passes it is 03:31.
            trend.DateTime = index <= 120 ? tradeDate.AddMinutes(index) : tradeDate.AddMinutes(index + 90);
            // Date and Time are always rebuilt from DateTime, so the three fields always agree.
            trend.Date = Convert.ToInt32(trend.DateTime.ToString("yyyyMMdd"));
            trend.Time = Convert.ToInt32(trend.DateTime.ToString("HHmmss"));
        }


        /// <summary>
        /// 订阅分时数据。
        /// 目前可以对期货、商品期货、沪市、深市、沪深指数、国债期货品种提供支持。
        /// </summary>
        /// <param name="prodCode">品种代码。</param>
        /// <param name="marketCode">市场主键代码。</param>
        /// <param name="date">数据日期，当数值为0时表示最新数据，不为0时是历史数据。</param>
        /// <param name="dateOffset">数据日期偏移量，0表示今天，1表示昨天 自负表示明天。</param>
        /// <param name="minTime">时间偏移量。</param>
        /// <param name="callback">回调函数。</param>
        void SubscribeTrend(string prodCode, string marketCode, int date, int dateOffset, int minTime = -1, Action<string, string, IList<TrendInfo>> callback = null)
        {
            // Subscribing to an uninitialized market does nothing and gives no error.
            if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
            {
                return;
            }
            // QuoteCode is used as the dictionary key, so RecvStockInfo must build an equal key
            // from the pushed data for a match.
            QuoteCode quoteCode = new QuoteCode(prodCode, marketCode);
            // If the stock cannot be resolved, the method returns before touching callbacksByCode.
            var stockInfo = this.h5Adapter.GetStockInfo(MarketRegistry.GetInstrumentId(marketCode), prodCode, true);
            if (stockInfo == null)
            {
                return;
            }

            // Checking and adding the callback and requesting the trend happen under one lock, so
            // two subscriptions for the same code cannot interleave.
            lock (cacheLock)
            {
                // Combining is done only for a key that exists with a null callback; adding a
                // delegate to null simply stores the new delegate.
                if (callbacksByCode.ContainsKey(quoteCode) && callbacksByCode[quoteCode] == null)
                {
                    callbacksByCode[quoteCode] += callback;
                }
                else
                {
                    // If the key already holds a non-null callback, TryAdd leaves it as it is, and
                    // the trend request below is still made.
                    this.callbacksByCode.TryAdd(quoteCode, callback);
                    // Registers RecvStockInfo as the push handler for this stock; the -1 matches
                    // the synchronous read in GetTrendInfos.
                    stockInfo.GetSimpleTrendInfo(RecvStockInfo, -1);
                }
            }
        }

        /// <summary>
        /// 分时接口的回调函数。
        /// </summary>
        /// <param name="stockInfo">股票数据接口。</param>
        /// <param name="regID">挂接请求时传入的regID（请在使用函数Recv后，不用再维护此id）。</param>
        /// <param name="results">数据结果集数量。</param>
        /// <param name="resultId">数据结果id。</param>
        /// <param name="connectID">连接id。</param>
        /// <returns>是否委托结束标志。</returns>
        public int RecvStockInfo(IStockInfo stockInfo, int regID, int results, ref int[] resultId, int connectID)
        {
            // Rebuilds trend rows from the stock's trend cache each time a push arrives for a
            // subscribed code, using a fixed layout instead of snapshot data.
            try
            {
                // The code pair is rebuilt from the pushed init info: the stock code plus the
                // exchange code resolved from the market type.
                IStockInitInfo init = stockInfo.GetInItInfo();
                string prodCode = init.StockCode;
                string marketCode = MarketRegistry.GetExchangeCode(init.MarketType);
                QuoteCode quoteCode = new QuoteCode(prodCode, marketCode);
                // Pushes for codes never subscribed, or for codes that map to a different key, are
                // ignored.
                if (!callbacksByCode.ContainsKey(quoteCode))
                {
                    return 0;
                }

                // Rows go into a local list created for this push only.
                List<TrendInfo> objs = new List<TrendInfo>();
                if (stockInfo == null)
                {
                    return 0;
                }

                int count;
                // Reads the cached trend units instead of issuing a new request.
                var arr = stockInfo.GetSimpleTrendCache().GetTrendUnits(out count);

                // The fixed base is 9:30 of the local current day, so every row is dated today
                // whatever day the data comes from.
                DateTime tradeDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 9, 30, 0);

                TrendInfo stock;
                // Precision is fixed at 2 here, whatever the market, so prices are always rounded
                // to two decimals.
                int pricePrecision = 2;
                for (int i = 0; i < count; i++)
                {
                    stock = new TrendInfo();
                    stock.PricePricesion = pricePrecision;

                    // Nothing sets a lot size before this check, so each row gets the 100 default.
                    if (stock.SharesPerHand == 0)
                    {
                        stock.SharesPerHand = 100;
                    }

                    //9:30到11:30，13:00到15:00
                    stock.DateTime = i <= 120 ? tradeDate.AddMinutes(i) : tradeDate.AddMinutes(i + 90);
                    stock.Date = Convert.ToInt32(stock.DateTime.ToString("yyyyMMdd"));
                    stock.Time = Convert.ToInt32(stock.DateTime.ToString("HHmmss"));

                    // Per-minute volume is the difference of running totals, as in GetTrendInfos.
                    if (i == 0)
                    {
                        stock.Amount = (decimal)((long)arr[i].DealVolume / stock.SharesPerHand);
                    }
                    else
                    {
                        stock.Amount = (decimal)((long)(arr[i].DealVolume - arr[i - 1].DealVolume) / stock.SharesPerHand);
                    }

                    stock.AvgPrice = Convert.ToDecimal(arr[i].AveragePrice.ToString());
                    // Rounds the last price to two decimals by formatting and parsing it again.
                    stock.Price = Convert.ToDecimal(arr[i].LastPrice.ToString("f" + pricePrecision));
                    stock.TotalAmount = (decimal)((long)arr[i].DealVolume / stock.SharesPerHand);

                    // No previous close is assigned on this path, so Change and ChangePct are set
                    // only if TrendInfo starts with a non-zero PreClosePrice.
                    if (stock.PreClosePrice != decimal.Zero)
                    {
                        stock.Change = stock.Price - stock.PreClosePrice;
                        stock.ChangePct = stock.Change / stock.PreClosePrice;
                    }

                    objs.Add(stock);
                }
                // The handler returns 0 on every normal path, including ignored pushes.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #endregion

    }
}
