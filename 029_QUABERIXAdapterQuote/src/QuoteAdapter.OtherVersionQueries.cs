/*
 * Routes quote requests to per-market IQuoteBase backends, which ConfigManager resolves by market
 * code. Most methods group the requested QuoteCodes by MarketCode. GetQuoteBaseList then splits
 * each comma-separated market code and resolves a backend for each piece. Each backend receives
 * its group, often after ChangeProdCode or ChangeOverviewProdCode has put the code's Mic into the
 * product code, and the per-backend results are flattened into one list. Market aliases come from
 * XML files in a relative Market directory. PageDownMarketList rebuilds the shared
 * QuoteAdapterSubModule.MarketCache under a static lock and reads SpecialMarketCache, which
 * GetSpecialMarketAsync fills. Many queries are deferred LINQ, so a backend is only called once
 * the query is enumerated, usually through ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;
using System.Threading.Tasks;
using HSUCF.Log;
using System.IO;
using System.Xml.Linq;
using QUABERIX.QuoteAdapter.QuoteCommon;
using Newtonsoft.Json;

namespace QUABERIX.Adapter.Quote
{
    /// <summary>
    /// 行情服务组件Service层
    /// </summary>
    public partial class QuoteAdapter : IQuoteAdapter, IQuoteBase
    {
        /// <summary>
        /// Static, so it serializes every PageDownMarketList refresh in the process, across all
        /// adapter instances, because they all share the static QuoteAdapterSubModule.MarketCache.
        /// </summary>
        private static readonly object pageDownMarketCacheLock = new object();

        #region IQuoteAdapter成员

        /// <summary>
        /// 分页获取市场列表(支持筛选)，此方法异步
        /// </summary>
        /// <param name="start">开始位置索引(从0开始)</param>
        /// <param name="end">结束位置索引(包括)，如果小于0，则返回start位置到结尾的所有市场信息列表</param>
        /// <param name="callback">返回市场列表的回调函数</param>
        /// <param name="filter">筛选条件</param>
        /// <param name="returnFieldNames">返回的属性字段名列表，为空则返回所有属性信息</param>
        public void PageDownMarketList(int start, int end, Action<IList<MarketInfo>> callback, FilterCondition filter,
                                       IList<string> returnFieldNames = null)
        {
            // Deferred query: each enumeration of groups reruns GetMarketCodeList, which rereads
            // the Market directory, and resolves the backends again. It is enumerated once by
            // Parallel.ForEach and again when the result list is built. Codes are grouped by the
            // resolved backend, so aliases that map to an equal IQuoteBase share one group and one
            // GetMarketInfoList call.
            var groups = from t in GetMarketCodeList()
                         let q = ConfigManager.GetQuoteBase("Quote", t)
                         group new Tuple<string, IQuoteBase>(t, q) by q
                         into g
                         select g;

            // The task is not returned, so the caller cannot wait for it or see its exceptions.
            // The result reaches the caller only through callback.
            Task.Factory.StartNew(() =>
            {
                // Holding the lock across clear, fill and read keeps a second call from emptying
                // the cache while this one is still joining results against it.
                lock (pageDownMarketCacheLock)
                {
                // Clearing first means every call fetches fresh market lists from the backends.
                // Nothing cached by an earlier call is reused.
                QuoteAdapterSubModule.MarketCache.Clear();

                // Each parallel body looks up, loads and stores its own key, keyed by the service
                // type name. Lookups and stores are locked, and a later store for the same key
                // replaces the earlier one.
                Parallel.ForEach(groups, o =>
                {
                    MarketInfo[] markets = null;
                    bool found;
                    lock (QuoteAdapterSubModule.MarketCache)
                        found = QuoteAdapterSubModule.MarketCache.TryGetValue(o.Key.GetType().ToString(), out markets);
                    if (!found)
                    {
                        markets = o.Key.GetMarketInfoList().ToArray();

                        lock (QuoteAdapterSubModule.MarketCache)
                            QuoteAdapterSubModule.MarketCache[o.Key.GetType().ToString()] = markets;
                    }
                });

                // With a null callback the cache is still rebuilt, but no result is produced.
                if (null != callback)
                {
                    // Joins each backend group with the markets cached under that backend's type
                    // name. Only markets whose Code matches one of the group's aliases, ignoring
                    // case, are kept. For example, if a backend returns markets A, B and C but
                    // only A and B are online aliases, C is dropped.
                    var markets = from t in groups
                                  from m in QuoteAdapterSubModule.MarketCache[t.Key.GetType().ToString()]
                                  where t.Select(o => o.Item1).Contains(m.Code, StringComparer.InvariantCultureIgnoreCase)
                                  select m;

                    if (null != filter)
                    {
                        // Only Host and Market entries are read, and each filter value is taken
                        // from Item2 as a string.
                        var hostList = from t in filter.Filters
                                       where t.Key == FilterConditionType.Host
                                       select t.Value.Item2.ToString();

                        var marketList = from t in filter.Filters
                                         where t.Key == FilterConditionType.Market
                                         select t.Value.Item2.ToString();

                        // Only the first Host value is applied, and it matches as a
                        // case-insensitive substring: a host filter "ab" keeps a market whose Host
                        // is "xABy". If there is no Host entry, host filtering is skipped.
                        if (hostList.Any())
                            markets = from t in markets
                                      where t.Host.IndexOf(hostList.First(), StringComparison.InvariantCultureIgnoreCase) != -1
                                      select t;

                        // The Market filter works the same way against Code, again using only its
                        // first value. Both filters can apply, and together they narrow the list.
                        if (marketList.Any())
                            markets = from t in markets
                                      where t.Code.IndexOf(marketList.First(), StringComparison.InvariantCultureIgnoreCase) != -1
                                      select t;
                    }

                    // Materializing here runs the join and both filters once. The special-market
                    // lookup and paging below work on this fixed list.
                    var result = markets.ToList();

                    // Field trimming happens before paging, so every matched market is trimmed,
                    // not only the page returned.
                    if (returnFieldNames != null && returnFieldNames.Count > 0)
                    {
                        foreach (var market in result)
                        {
                            market.Filter(returnFieldNames);
                        }
                    }

                    //若市场信息中包含特停信息，则需从特停缓存中获得当前市场特停信息
                    int index = result.FindIndex(t => t.Code == "specialmarket");
                    // The match on "specialmarket" is exact and case-sensitive. When found, its
                    // ProductInfos is replaced by the list GetSpecialMarketAsync collected under
                    // the same key. If that method has not stored anything yet, the entry keeps
                    // what its backend returned.
                    if (index != -1)
                    {
                        List<MarketInfo> specialMarketInfoList;
                        if (QuoteAdapterSubModule.SpecialMarketCache.TryGetValue(result[index].Code, out specialMarketInfoList))
                        {
                            result[index].ProductInfos = specialMarketInfoList;
                        }
                    }
                    // The end index is inclusive: start 2 and end 4 give Take(3), which is items
                    // 2, 3 and 4. Any end below start, such as -1, returns everything from start
                    // onward. A start past the end yields an empty list.
                    if (end >= start)
                        callback(result.Skip(start).Take(end - start + 1).ToList());
                    else
                        callback(result.Skip(start).ToList());
                }
                }
            });
        }

        /// <summary>
        /// 获得快照信息，此方法同步
        /// </summary>
        /// <param name="prodCodeList">产品代码列表（查询大单交易明细时不能为空）</param>
        /// <param name="callback">回调处理委托</param>
        /// <param name="returnFieldNames">快照信息需返回的字段信息列表，为空则返回所有字段</param>
        /// <returns>快照信息列表</returns>
        public IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> prodCodeList, Action<IList<QuoteSnapshot>> callback,
                                                IList<string> returnFieldNames = null)
        {
            // A null list fails fast here. The later ToList on it would throw anyway, but only
            // once the query runs.
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // Each MarketCode group is passed to GetQuoteBaseList. For a key such as "M1,M2", each
            // piece's backend is called with the same whole group, after ChangeProdCode has
            // rewritten its product codes in place. The per-backend results in Item3 are
            // concatenated.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                       into tg
                       from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                 o => o.GetSnapshot(ChangeProdCode(tg.ToList()),
                                                                                    returnFieldNames, callback))
                       from t in q.Item3
                       select t;

            // The query above is deferred, so the backends are called only when ToList enumerates
            // it. With a null callback it is never enumerated: no backend GetSnapshot runs and an
            // empty list is returned.
            if (null != callback)
                return ToList(list);

            return new List<QuoteSnapshot>();
        }

        /// <summary>
        /// 获得快照信息，此方法异步
        /// </summary>
        /// <param name="prodCodeList">产品代码列表（查询大单交易明细时不能为空）</param>
        /// <param name="callback">回调处理委托</param>
        /// <param name="returnFieldNames">快照信息需返回的字段信息列表，为空则返回所有字段</param>
        public void GetSnapshotAsync(IList<QuoteCode> prodCodeList, Action<IList<QuoteSnapshot>> callback, IList<string> returnFieldNames = null)
        {
            // Both arguments are checked on the calling thread, before any work is queued.
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            if (null == callback)
                throw new ArgumentNullException("callback");

            // Built here but not enumerated, so all backend GetSnapshotAsync calls run later, on
            // the task's thread.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                       into tg
                       from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                 o => o.GetSnapshotAsync(ChangeProdCode(tg.ToList()),
                                                                                    returnFieldNames, callback))
                       from t in q.Item3
                       select t;

            // Enumerating inside the task calls every backend with the callback. The combined
            // results are then passed to the same callback once more, in a separate call.
            Task.Factory.StartNew(() =>
            {
                callback(ToList(list));
            });
        }

        /// <summary>
        /// 获得全市场最新特停品种，此方法同步
        /// </summary>
        /// <param name="returnFieldNames"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetSpecialMarket(IList<string> returnFieldNames = null)
        {
            // Resolves a backend for every special-market alias and concatenates their snapshots.
            // Unlike the async overload, there is no grouping here, so a backend serving two
            // aliases is queried twice.
            return ToList(from t in GetSpecialMarketCodeList()
                          let q = ConfigManager.GetQuoteBase("Quote", t)
                          from s in q.GetSpecialMarketSnapshot(returnFieldNames)
                          select s);
        }

        /// <summary>
        /// 异步获得全特停品种的全特停信息，用于在订阅行情时增加特停信息
        /// </summary>
        /// <param name="returnFieldNames"></param>
        public void GetSpecialMarketAsync(IList<string> returnFieldNames = null)
        {
            // Grouping by the resolved backend means each backend is queried once, even when it
            // serves several aliases.
            var groups = from t in GetSpecialMarketCodeList()
                         let q = ConfigManager.GetQuoteBase("Quote", t)
                         group new Tuple<string, IQuoteBase>(t, q) by q
                         into g
                         select g;

            Task.Factory.StartNew(() =>
            {
                // The backends are walked one after another inside a single task. The groups query
                // is deferred, so the Market directory is read on that thread.
                foreach (var g in groups)
                {
                    var specialMarketInfo = ToList(g.Key.GetSpecialMarketSnapshot(returnFieldNames));
                    if (specialMarketInfo != null && specialMarketInfo.Count > 0)
                    {
                        foreach (var s in specialMarketInfo)
                        {
                            List<MarketInfo> specialMarketInfoList;
                            // Merges into SpecialMarketCache keyed by the snapshot's Market.
                            // Entries from earlier calls are kept, and new ones are appended,
                            // never replaced.
                            if (QuoteAdapterSubModule.SpecialMarketCache.TryGetValue(s.Market, out specialMarketInfoList))
                            {
                                // An entry is skipped when one with the same ProdCode and Mic is
                                // already stored for that market. Repeated calls therefore do not
                                // duplicate entries.
                                if (!specialMarketInfoList.Exists(t => t.ProdCode == s.ProdCode && t.Mic == s.Mic))
                                {
                                    specialMarketInfoList.Add(s);
                                }
                            }
                            else
                            {
                                // The first entry for a market creates its list. Later entries for
                                // that market take the append branch above.
                                QuoteAdapterSubModule.SpecialMarketCache.TryAdd(s.Market, new List<MarketInfo> { s });
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 获得特停信息，此方法同步
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <param name="returnFieldNames"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetSpecialMarket(IList<QuoteCode> prodCodeList, IList<string> returnFieldNames = null)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // Same fan-out as GetSnapshot but without a callback. The query is always enumerated,
            // so every resolved backend is called.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode into tg
                       from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                       o => o.GetSpecialMarketSnapshot(ChangeProdCode(tg.ToList()), returnFieldNames))
                       from t in q.Item3
                       select t;

            return ToList(list);
        }

        /// <summary>
        /// 获取暂停行情列表信息
        /// </summary>
        /// <param name="marketCode">市场代码</param>
        /// <param name="callback">回调处理委托</param>
        public void GetCloseMarketList(string marketCode, Action<IList<MarketInfo>> callback)
        {
            // Only the callback is checked. marketCode goes to GetMarketInfo unchanged, on the
            // task's thread.
            if (null == callback)
                throw new ArgumentNullException("callback");

            Task.Factory.StartNew(() =>
            {
                callback(GetMarketInfo(marketCode).ToList());
            });
        }

        /// <summary>
        /// 获得快照信息，此方法同步，返回值为指定市场、品种的快照
        /// </summary>
        /// <param name="prodCodeList">产品代码列表</param>
        /// <param name="typeGrp">类型组</param>
        /// <param name="sortFieldName">排序的字段名</param>
        /// <param name="returnFieldNames">快照信息需要返回的字段列表，为空则返回所有字段</param>
        /// <param name="startIndex">查询结果返回的起始索引</param>
        /// <param name="count">查询结果返回的条数</param>
        /// <param name="sortType">排序方式</param>
        /// <param name="callback">回调处理</param>
        /// <param name="mode">返回品种（不传入时返回该市场下所有品种）</param>
        /// <returns>快照信息列表</returns>
        public IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodCodeList, IList<string> typeGrp, string sortFieldName, IList<string> returnFieldNames, int startIndex, int count, SortType sortType, Action<IList<QuoteSnapshot>> callback, ParseToProductMode mode = ParseToProductMode.All)
        {
            // Fans out by MarketCode like GetSnapshot, and each backend gets the same sorting and
            // paging arguments. Paging is therefore applied per backend, and the concatenated
            // result can hold up to count items from each backend. A null prodCodeList throws
            // ArgumentNullException from ToList.
            return ToList(from t in ToList(prodCodeList)
                          group t by t.MarketCode
                              into tg
                              from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                        o => o.GetSortGroup(ChangeProdCode(tg.ToList()),
                                                                                            typeGrp, sortFieldName, returnFieldNames, startIndex,
                                                                                            count, sortType, callback, mode))
                              from t in q.Item3
                              select t);
        }

        /// <summary>
        /// 获得快照信息，此方法同步，返回值为指定市场的快照
        /// </summary>
        /// <param name="marketGrp">市场代码列表</param>
        /// <param name="specialMarker">特殊标记</param>
        /// <param name="sortFieldName">排序的字段名</param>
        /// <param name="returnFieldNames">快照信息需要返回的字段列表，为空则返回所有字段</param>
        /// <param name="startIndex">查询结果返回的起始索引</param>
        /// <param name="count">查询结果返回的条数</param>
        /// <param name="sortType">排序方式</param>
        /// <param name="callback">回调处理</param>
        /// <returns>快照信息列表</returns>
        public IList<QuoteSnapshot> GetSortGroup(IList<string> marketGrp, SpecialMarker specialMarker, string sortFieldName, IList<string> returnFieldNames, int startIndex, int count, SortType sortType, Action<IList<QuoteSnapshot>> callback)
        {
            // Grouping a string by itself removes duplicates. Each distinct code's backend is
            // called once, with a list that repeats the code as often as it was given:
            // ["A","A","B"] sends ["A","A"] to A's backend and ["B"] to B's.
            return ToList(from t in marketGrp
                          group t by t
                              into tg
                              from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key)
                              from s in q.Item2.GetSortGroup(tg.ToList(),
                                          specialMarker, sortFieldName, returnFieldNames, startIndex,
                                          count, sortType, callback)
                              select s);
        }

        /// <summary>
        /// 排序快照获取
        /// </summary>
        /// <param name="typeGrp"></param>
        /// <param name="prodCodeList"></param>
        /// <param name="sortFieldName"></param>
        /// <param name="returnFieldNames"></param>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <param name="sortType"></param>
        /// <param name="callback"></param>
        /// <param name="mode"></param>
        /// <param name="inout"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetSortGroup(IList<string> typeGrp, IList<QuoteCode> prodCodeList,
            string sortFieldName, IList<string> returnFieldNames,
            string inout, int startIndex, int count, SortType sortType, Action<IList<QuoteSnapshot>> callback,
            ParseToProductMode mode = ParseToProductMode.All)
        {
            // Same as the first GetSortGroup overload, with inout passed through to each backend.
            return ToList(from t in ToList(prodCodeList)
                          group t by t.MarketCode
                              into tg
                              from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                        o => o.GetSortGroup(ChangeProdCode(tg.ToList()),
                                                                                            typeGrp, sortFieldName, returnFieldNames, inout, startIndex,
                                                                                            count, sortType, callback, mode))
                              from t in q.Item3
                              select t);
        }

        /// <summary>
        /// 排序快照获取
        /// </summary>
        /// <param name="marketGrp"></param>
        /// <param name="specialMarker"></param>
        /// <param name="sortFieldName"></param>
        /// <param name="returnFieldNames"></param>
        /// <param name="inout"></param>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <param name="sortType"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetSortGroup(IList<string> marketGrp, SpecialMarker specialMarker, string sortFieldName, IList<string> returnFieldNames, string inout, int startIndex, int count, SortType sortType, Action<IList<QuoteSnapshot>> callback)
        {
            // Same as the market-list overload above, with inout passed through. Here too,
            // backends receive the plain market codes, with no product-code rewriting.
            return ToList(from t in marketGrp
                          group t by t
                              into tg
                              from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key)
                              from s in q.Item2.GetSortGroup(tg.ToList(),
                                          specialMarker, sortFieldName, returnFieldNames, inout, startIndex,
                                          count, sortType, callback)
                              select s);
        }

        /// <summary>
        /// 获得标的指定品种
        /// </summary>
        /// <param name="underlyingMarketCode">标的所在的市场</param>
        /// <param name="underlyingProdCode">标的所在的产品</param>
        /// <param name="callback">获取数据的回调处理委托</param>
        /// <param name="returnFieldNames">返回字段名的集合</param>
        public IEnumerable<QuoteSnapshot> GetUnderlyingList(string underlyingMarketCode, string underlyingProdCode,
                                                            Action<IList<QuoteSnapshot>> callback, IList<string> returnFieldNames = null)
        {

            // GetQuoteBaseList runs while the query is being built, so each backend's
            // GetUnderlyingList is called at once. Only the flattening of their results is
            // deferred to the caller's enumeration.
            return from t in GetQuoteBaseList<QuoteSnapshot>(underlyingMarketCode,
                                                                 o => o.GetUnderlyingList(underlyingProdCode, returnFieldNames, callback))
                   from snapshot in t.Item3
                   select snapshot;
        }

        /// <summary>
        /// 根据品种代码获取品种的基础信息
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="returnFieldNames">不为空，则过滤字段通过字段返回；为空则全部返回</param>
        public IEnumerable<ProductInfo> GetProductInfo(string prodCode,
                                                          Action<IList<ProductInfo>> callback, IList<string> returnFieldNames = null)
        {

            // Asks every configured backend, not just one market's, and concatenates the matches.
            // Each backend call happens only when the caller enumerates the result.
            return from t in ConfigManager.GetQuoteList()
                   from p in t.GetProductInfo(prodCode, returnFieldNames, callback)
                   select p;
        }

        /// <summary>
        /// 获得快照信息，此方法同步
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <param name="callback"></param>
        /// <param name="filterList"></param>
        /// <param name="returnFieldNames"></param>
        /// <returns></returns>

        public IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> prodCodeList, Action<IList<QuoteSnapshot>> callback, IList<string> filterList, IList<string> returnFieldNames)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // Same fan-out as the first GetSnapshot, with filterList forwarded to each backend
            // ahead of returnFieldNames.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                       into tg
                       from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                 o => o.GetSnapshot(ChangeProdCode(tg.ToList()), filterList,
                                                                                    returnFieldNames, callback))
                       from t in q.Item3
                       select t;

            // As in the first overload, a null callback leaves the query unenumerated, so no
            // backend call is made.
            if (null != callback)
                return ToList(list);

            return new List<QuoteSnapshot>();
        }

        /// <summary>
        ///  获取盘前竞价行情
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <param name="returnFieldNames"></param>
        /// <param name="callback"></param>
        /// <param name="sessionNo"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetPreOpenQuote(IList<QuoteCode> prodCodeList, Action<IList<QuoteSnapshot>> callback, IList<string> returnFieldNames, string sessionNo)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // sessionNo is forwarded unchanged to each backend's GetPreOpenQuote.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                       into tg
                       from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                 o => o.GetPreOpenQuote(ChangeProdCode(tg.ToList()),
                                                                                    returnFieldNames, sessionNo, callback))
                       from t in q.Item3
                       select t;

            // A null callback leaves the query unenumerated, so no backend call is made.
            if (null != callback)
                return ToList(list);

            return new List<QuoteSnapshot>();
        }

        /// <summary>
        /// 获取盘前竞价买卖队列
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <param name="returnFieldNames"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetPreOpenQueue(IList<QuoteCode> prodCodeList, Action<IList<QuoteSnapshot>> callback, IList<string> returnFieldNames)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // Each backend gets its group with the Mic-rewritten product codes.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                       into tg
                       from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                 o => o.GetPreOpenQueue(ChangeProdCode(tg.ToList()),
                                                                                    returnFieldNames, callback))
                       from t in q.Item3
                       select t;

            // A null callback leaves the query unenumerated and returns an empty list.
            if (null != callback)
                return ToList(list);

            return new List<QuoteSnapshot>();
        }

        /// <summary>
        /// 获取大小单买入比率
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <param name="returnFieldNames"></param>
        /// <param name="callback"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetBigSmallOrderBuyRatio(IList<QuoteCode> prodCodeList, Action<IList<QuoteSnapshot>> callback,
            IList<string> returnFieldNames, IList<string> filter = null)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // Each backend receives only the codes and returnFieldNames.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                           into tg
                           from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                     o => o.GetBigSmallOrderBuyRatio(ChangeProdCode(tg.ToList()),
                                                                                        returnFieldNames, callback))
                           from t in q.Item3
                           select t;

            if (null != callback)
                return ToList(list);

            return new List<QuoteSnapshot>();
        }

        /// <summary>
        /// 创建自选快照
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <param name="callback"></param>
        /// <param name="returnFieldNames"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetSnapshotForFavorite(IList<QuoteCode> prodCodeList, Action<IList<QuoteSnapshot>> callback,
            IList<string> returnFieldNames)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // Same fan-out as GetSnapshot, calling each backend's GetSnapshotForFavorite.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                           into tg
                           from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                     o => o.GetSnapshotForFavorite(ChangeProdCode(tg.ToList()),
                                                                                        returnFieldNames, callback))
                           from t in q.Item3
                           select t;

            // Backends are called only when a callback is given.
            if (null != callback)
                return ToList(list);

            return new List<QuoteSnapshot>();
        }

        /// <summary>
        /// 获得快照信息，此方法同步
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <param name="marketProdCountDic"></param>
        /// <param name="callback"></param>
        /// <param name="returnFieldNames"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetOverviewSnapshot(IList<QuoteCode> prodCodeList, Dictionary<string, int> marketProdCountDic, Action<IList<QuoteSnapshot>> callback,
            IList<string> returnFieldNames)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // ChangeOverviewProdCode builds new code objects carrying a ProdCount from
            // marketProdCountDic. Codes without a Mic or without a dot are left out of what the
            // backend receives.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode into tg
                       from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                 o => o.GetOverviewSnapshot(ChangeOverviewProdCode(tg.ToList(), marketProdCountDic), returnFieldNames, callback))
                       from t in q.Item3
                       select t;

            // Backends are called only when a callback is given.
            if (null != callback)
                return ToList(list);

            return new List<QuoteSnapshot>();
        }


        /// <summary>
        /// 获取相应市场的盘口信息（warrant专用）
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<WarrantFiveQueue> GetFiveOrderList(IList<QuoteCode> prodCodeList, Action<IList<WarrantFiveQueue>> callback)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // Same grouping pattern, typed for WarrantFiveQueue results.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                       into tg
                       from q in GetQuoteBaseList<WarrantFiveQueue>(tg.Key,
                                                                 o => o.GetFiveOrderList(ChangeProdCode(tg.ToList()), callback))
                       from t in q.Item3
                       select t;

            // Backends are called only when a callback is given.
            if (null != callback)
                return ToList(list);

            return new List<WarrantFiveQueue>();
        }

        /// <summary>
        /// 获取一档两挡行情信息
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <param name="callback"></param>
        /// <param name="returnFieldNames"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetSnapshotHKSetotc(IList<QuoteCode> prodCodeList, Action<IList<QuoteSnapshot>> callback,
            IList<string> returnFieldNames)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // Same fan-out, calling each backend's GetSnapshotHKSetotc with Mic-rewritten codes.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                           into tg
                           from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                     o => o.GetSnapshotHKSetotc(ChangeProdCode(tg.ToList()), returnFieldNames, callback))
                           from t in q.Item3
                           select t;

            // Backends are called only when a callback is given.
            if (null != callback)
                return ToList(list);

            return new List<QuoteSnapshot>();
        }

        /// <summary>
        /// 获取日期行情信息
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetSnapshotByTDateCode(IList<QuoteCode> prodCodeList, Action<IList<QuoteSnapshot>> callback)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // Each backend receives only the rewritten codes and the callback.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                           into tg
                           from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                 o => o.GetSnapshotByTDateCode(ChangeProdCode(tg.ToList()), callback))
                           from t in q.Item3
                           select t;

            // Backends are called only when a callback is given.
            if (null != callback)
                return ToList(list);

            return new List<QuoteSnapshot>();
        }

        /// <summary>
        /// 获得快照各字段快照值数量
        /// </summary>
        /// <param name="marketGrp">市场代码列表</param>
        /// <param name="returnFieldNames">快照信息需要返回的字段列表，为空则返回所有字段</param>
        /// <param name="filter">快照返回数据过滤（暂不使用）</param>
        /// <returns>快照信息各字段有数据的数量</returns>
        public IList<FieldDataExistCount> GetQuoteFieldDataCount(IList<string> marketGrp, IList<string> returnFieldNames, IList<string> filter = null)
        {
            return ToList(from t in ToList(marketGrp)
                          from q in GetQuoteBaseList<FieldDataExistCount>(t)
                              from snapshot in q.Item3
                              select snapshot);
        }

        /// <summary>
        /// 获得快照信息，此方法异步
        /// </summary>
        /// <param name="prodCodeList">产品代码列表（查询大单交易明细时不能为空）</param>
        /// <param name="callback">回调处理委托</param>
        /// <param name="returnFieldNames">快照信息需返回的字段信息列表，为空则返回所有字段</param>
        public void GetFieldDataCountSnapshotAsync(IList<QuoteCode> prodCodeList, Action<IList<QuoteSnapshot>> callback, IList<string> returnFieldNames = null)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            if (null == callback)
                throw new ArgumentNullException("callback");

            // Deferred like GetSnapshotAsync: the backend calls run on the task's thread.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                       into tg
                       from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                 o => o.GetFieldDataCountSnapshotAsync(ChangeProdCode(tg.ToList()),
                                                                                    returnFieldNames, callback))
                       from t in q.Item3
                       select t;

            Task.Factory.StartNew(() =>
            {
                // The callback is handed to each backend during enumeration, then called again
                // with the combined list.
                callback(ToList(list));
            });
        }
        #region 订阅行情

        /// <summary>
        /// 订阅行情通知接口
        /// </summary>
        /// <param name="prodCodeList">产品代码列表</param>
        /// <param name="targetObj">回调对象</param>
        /// <param name="subType">行情类型</param>
        public void Subscribe(IList<QuoteCode> prodCodeList, object targetObj, SubscribeType subType)
        {
            // ApplyBatchOperation groups the codes by MarketCode and calls Subscribe once per
            // comma piece of each market code. The codes are passed as given, not Mic-rewritten.
            ApplyBatchOperation(prodCodeList, (t, q) =>
                                                         {
                                                             q.Subscribe(t, targetObj, subType);

                                                             // The lambda must return a sequence for
                                                             // ApplyBatchOperation. An empty one means only the
                                                             // subscription side effect counts, and the collected
                                                             // result is empty.
                                                             return Enumerable.Empty<bool>();
                                                         });
        }



        public void CancelSubscribe(IList<QuoteCode> prodCodeList, object targetObj)
        {
            // Mirrors Subscribe: each backend is told to drop targetObj for its group of codes.
            ApplyBatchOperation(prodCodeList, (t, q) =>
                                              {
                                                  q.CancelSubscribe(t, targetObj);

                                                  return Enumerable.Empty<bool>();
                                              });
        }
        #endregion

        #region 获得行情

        /// <summary>
        /// 通过行情快照返回例如产品基础信息，此方法异步
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <param name="returnFieldNames"></param>
        public void GetProductList(IList<QuoteCode> prodCodeList, IList<string> returnFieldNames = null)
        {

            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            if (null == returnFieldNames)
                throw new ArgumentNullException("returnFieldNames");

            // ApplyBatchOperation materializes its result, so each backend's GetProductList runs
            // now. The returned snapshots are discarded, and codes are passed as given.
            ApplyBatchOperation<QuoteSnapshot>(prodCodeList, (t, q) => q.GetProductList(t));
        }


        /// <summary>
        /// 升降组快照信息
        /// </summary>
        /// <param name="prodCodeList">产品代码列表</param>
        /// <param name="marketProdCountDic">产品数</param>
        /// <param name="arg1">领先指标</param>
        /// <param name="returnFieldNames"></param>
        /// <param name="callback">回调处理委托</param>
        public void GetUpDownSnapshotForOverview(IList<QuoteCode> prodCodeList,
            Dictionary<string, int> marketProdCountDic, string arg1, IList<string> returnFieldNames, Action<IList<QuoteSnapshot>> callback)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // ChangeOverviewProdCode attaches counts from marketProdCountDic. arg1 is forwarded
            // unchanged.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                           into tg
                           from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                     o => o.GetUpDownSnapshotForOverview(ChangeOverviewProdCode(tg.ToList(), marketProdCountDic), arg1,
                                                                         returnFieldNames, callback))
                           from t in q.Item3
                           select t;

            // Enumerating forces every backend call. The collected list is discarded, so results
            // reach the caller only through whatever the backends do with callback.
            ToList(list);
        }

        /// <summary>
        /// 订阅行情(指数概念组合结构)
        /// </summary>
        /// <param name="prodCodeList">产品代码列表</param>
        /// <param name="targetObj">回调对象</param>
        /// <param name="subType">行情类型</param>
        public void SubscribeEx(IList<QuoteCode> prodCodeList, object targetObj, SubscribeType subType)
        {
            // Same batch pattern as Subscribe, calling each backend's SubscribeEx with the codes
            // as given.
            ApplyBatchOperation(prodCodeList, (t, q) =>
            {
                q.SubscribeEx(t, targetObj, subType);

                return Enumerable.Empty<bool>();
            });
        }

        /// <summary>
        /// 订阅盘前盘后行情
        /// </summary>
        /// <param name="prodCodeList">产品代码列表</param>
        /// <param name="targetObj">回调对象</param>
        /// <param name="subType">行情类型</param>
        public void SubscribePrePostHQ(IList<QuoteCode> prodCodeList, object targetObj, SubscribeType subType)
        {
            // Same batch pattern, calling SubscribePrePostHQ.
            ApplyBatchOperation(prodCodeList, (t, q) =>
            {
                q.SubscribePrePostHQ(t, targetObj, subType);

                return Enumerable.Empty<bool>();
            });
        }

        /// <summary>
        /// 订阅市调机制行情
        /// </summary>
        /// <param name="prodCodeList">产品代码列表</param>
        /// <param name="targetObj">回调对象</param>
        /// <param name="subType">行情类型</param>
        public void SubscribeHKVCM(IList<QuoteCode> prodCodeList, object targetObj, SubscribeType subType)
        {
            // Same batch pattern, calling SubscribeHKVCM.
            ApplyBatchOperation(prodCodeList, (t, q) =>
            {
                q.SubscribeHKVCM(t, targetObj, subType);

                return Enumerable.Empty<bool>();
            });
        }

        /// <summary>
        /// 订阅收市竞价行情
        /// </summary>
        /// <param name="prodCodeList">产品代码列表</param>
        /// <param name="targetObj">回调对象</param>
        /// <param name="subType">行情类型</param>
        public void SubscribeHKCAS(IList<QuoteCode> prodCodeList, object targetObj, SubscribeType subType)
        {
            // Same batch pattern, calling SubscribeHKCAS.
            ApplyBatchOperation(prodCodeList, (t, q) =>
            {
                q.SubscribeHKCAS(t, targetObj, subType);

                return Enumerable.Empty<bool>();
            });
        }

        /// <summary>
        /// 每日历史波幅序列
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        /// <param name="arg3"></param>
        /// <param name="returnFieldNames"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetDailyHisVolSeq(IList<QuoteCode> prodCodeList, string arg1, string arg2, string arg3, IList<string> returnFieldNames, Action<IList<QuoteSnapshot>> callback)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // Called without a count dictionary, so the overview codes carry no ProdCount. Codes
            // without a Mic or a dot are still dropped.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                           into tg
                           from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                                                                     o => o.GetDailyHisVolSeq(ChangeOverviewProdCode(tg.ToList()), arg1, arg2, arg3,
                                                                         returnFieldNames, callback))
                           from t in q.Item3
                           select t;

            // Backends are called only when a callback is given.
            if (null != callback)
                return ToList(list);

            return new List<QuoteSnapshot>();
        }
       
        #endregion

        #region 获得衍生品
        public IEnumerable<ExeRightGroup> GetExeRightsByDate(IList<QuoteCode> prodCodeList, int start, int end)
        {
            // Codes are grouped by MarketCode and sent unchanged. ApplyBatchOperation has already
            // materialized the returned sequence.
            return ApplyBatchOperation<ExeRightGroup>(prodCodeList, (t, q) => q.GetExeRightsByDate(t, start, end));
        }

        public IEnumerable<ExeRightGroup> GetExeRightsByDay(IList<QuoteCode> prodCodeList, int start, int counts)
        {
            // Same as GetExeRightsByDate, with a start and a count instead of a range.
            return ApplyBatchOperation<ExeRightGroup>(prodCodeList, (t, q) => q.GetExeRightsByDay(t, start, counts));
        }

        /// <summary>
        /// 获得标的
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <returns></returns>
        public IEnumerable<UnderlyingCodeGroup> GetUnderlyingCode(IList<QuoteCode> prodCodeList)
        {
            // Each backend receives its market's codes as given, and all groups come back as one
            // list.
            return ApplyBatchOperation<UnderlyingCodeGroup>(prodCodeList, (t, q) => q.GetUnderlyingCode(t));
        }

        /// <summary>
        /// 获得行权信息
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <returns></returns>
        public IEnumerable<ExeRightGroup> GetExeRights(IList<QuoteCode> prodCodeList)
        {
            // Same batch pattern, typed for ExeRightGroup.
            return ApplyBatchOperation<ExeRightGroup>(prodCodeList, (t, q) => q.GetExeRights(t));
        }

        /// <summary>
        /// 获得标的属性
        /// </summary>
        /// <param name="prodCodeList"></param>
        /// <returns></returns>
        public IEnumerable<CodeProperty> GetCodeProperty(IList<QuoteCode> prodCodeList)
        {
            // Same batch pattern, typed for CodeProperty.
            return ApplyBatchOperation<CodeProperty>(prodCodeList, (t, q) => q.GetCodeProperty(t));
        }
        #endregion

        #endregion

        /// <summary>
        /// 获得市场代码列表
        /// </summary>
        /// <returns>市场代码列表</returns>
        private List<string> GetMarketCodeList()
        {
            // Collects the alias of each XML file whose root has ExchangeType exactly "Quote", a
            // non-blank alias and OnlineState exactly "1". Any file missing one of these is
            // skipped. The order follows Directory.GetFiles.
            var marketCodeList = new List<string>();

            // A relative path, so it resolves against the process's current directory. If that
            // directory has no Market folder, the result is an empty list.
            const string filePath = "Market";
            if (Directory.Exists(filePath))
            {
                foreach (var file in Directory.GetFiles(filePath))
                {
                    // Every file in the folder is parsed as XML, whatever its extension. A file
                    // that is not well-formed makes XDocument.Load throw, which aborts the whole
                    // listing.
                    XDocument doc = XDocument.Load(file);
                    if (null == doc.Root) continue;

                    XAttribute x = doc.Root.Attributes("ExchangeType").SingleOrDefault();
                    if (null == x) continue;

                    // The comparison is ordinal and case-sensitive, so "quote" does not match.
                    if (!"Quote".Equals(x.Value)) continue;

                    XAttribute alias = doc.Root.Attributes("alias").SingleOrDefault();
                    if (null == alias) continue;

                    if (string.IsNullOrWhiteSpace(alias.Value)) continue;

                    XAttribute onlinestate = doc.Root.Attributes("OnlineState").SingleOrDefault();
                    if (null == onlinestate) continue;

                    if (string.IsNullOrWhiteSpace(onlinestate.Value)) continue;

                    // Only the exact value "1" counts as online. A value such as " 1" or "true"
                    // leaves the market out.
                    if (onlinestate.Value.Equals("1")) marketCodeList.Add(alias.Value);
                }
            }
            return marketCodeList;
        }

        /// <summary>
        /// 获得特停市场代码列表
        /// </summary>
        /// <returns>市场代码列表</returns>
        private List<string> GetSpecialMarketCodeList()
        {
            // Unlike GetMarketCodeList, this accepts any file with a non-blank alias, with no
            // ExchangeType or OnlineState check. Offline and non-Quote markets are therefore
            // included.
            var marketCodeList = new List<string>();

            const string filePath = "Market";
            if (Directory.Exists(filePath))
            {
                foreach (var file in Directory.GetFiles(filePath))
                {
                    XDocument doc = XDocument.Load(file);
                    if (null == doc.Root) continue;

                    XAttribute alias = doc.Root.Attributes("alias").SingleOrDefault();
                    if (null == alias) continue;

                    if (string.IsNullOrWhiteSpace(alias.Value)) continue;

                    marketCodeList.Add(alias.Value);
                }
            }
            return marketCodeList;
        }

        /// <summary>
        /// Materializes a sequence, which also runs any deferred query behind it. A null collection
        /// makes Enumerable.ToList throw ArgumentNullException.
        /// </summary>
        private IList<T> ToList<T>(IEnumerable<T> collection)
        {
            return collection.ToList();
        }

        private void LoadMarketInfo(List<string> marketCodeList)
        {
            Parallel.ForEach(marketCodeList, f =>
            {
                IQuoteBase quoteBase = ConfigManager.GetQuoteBase("Quote", f);
                Parallel.ForEach(quoteBase.GetMarketInfoList(), o =>
                {
                });
            });
        }

        /// <summary>
        /// Splits marketCode on commas and returns, for each piece, the piece, its resolved backend
        /// and the result of func on that backend. "M1,M2" yields two tuples, and a code without a
        /// comma yields one. With a null func, Item3 is empty and callers use only the backend in
        /// Item2.
        /// </summary>
        private Tuple<string, IQuoteBase, IEnumerable<TModel>>[] GetQuoteBaseList<TModel>(string marketCode, Func<IQuoteBase, IEnumerable<TModel>> func = null)
        {
            // ToArray runs func for every piece right away. Callers that place this call inside a
            // deferred query therefore delay their backend calls until that query is enumerated.
            return (from t in marketCode.Split(',')
                    let q = ConfigManager.GetQuoteBase("Quote", t)
                    let model = (func != null) ? func(q) : Enumerable.Empty<TModel>()
                    select new Tuple<string, IQuoteBase, IEnumerable<TModel>>(t, q, model)).ToArray();
        }

        /// <summary>
        /// Groups the codes by MarketCode and calls func once per comma piece of each group's key,
        /// with that piece's backend and the group's codes. All results are collected immediately
        /// into a list. Codes are not Mic-rewritten here.
        /// </summary>
        private IEnumerable<TResult> ApplyBatchOperation<TResult>(IList<QuoteCode> prodCodeList,
                                                                  Func<List<QuoteCode>, IQuoteBase, IEnumerable<TResult>>
                                                                      func)
        {
            return (from tq in ToList(prodCodeList).GroupBy(t => t.MarketCode, t => t)
                   from q in GetQuoteBaseList<TResult>(tq.Key)
                   from result in func(tq.ToList(), q.Item2)
                   select result).ToList();
        }

        /// <summary>
        /// Rewrites product codes in place and returns the same list, so the caller's QuoteCode
        /// objects are changed too. Codes with an empty Mic or with no dot are left alone. Running
        /// it twice gives the same result, which matters because it runs once per comma piece of a
        /// market code.
        /// </summary>
        private IList<QuoteCode> ChangeProdCode(IList<QuoteCode> prodCodeList)
        {
            foreach (QuoteCode quoteCode in prodCodeList)
            {
                if (string.IsNullOrEmpty(quoteCode.Mic))
                    continue;
                if (quoteCode.ProdCode.Contains("."))
                {
                    string[] strSplit = quoteCode.ProdCode.Split('.');
                    if (strSplit.Length >= 2)
                    {
                        // Only the second dot-separated segment is replaced: ProdCode "A.B.C" with
                        // Mic "M" becomes "A.M.C".
                        strSplit[1] = quoteCode.Mic;
                        quoteCode.ProdCode = string.Join(".", strSplit);
                    }
                }
            }
            return prodCodeList;
        }

        /// <summary>
        /// Builds new OverviewQuoteCode objects instead of changing the inputs. The ProdCode is
        /// rewritten as in ChangeProdCode, and MarketCode, Mic, typecode and Seq are copied. Codes
        /// with an empty Mic or no dot are dropped from the result.
        /// </summary>
        private IList<OverviewQuoteCode> ChangeOverviewProdCode(IList<QuoteCode> prodCodeList, Dictionary<string, int> prodCountDic = null)
        {
            IList<OverviewQuoteCode> result = new List<OverviewQuoteCode>();
            foreach (QuoteCode quoteCode in prodCodeList)
            {
                if (string.IsNullOrEmpty(quoteCode.Mic))
                    continue;
                if (quoteCode.ProdCode.Contains("."))
                {
                    string[] strSplit = quoteCode.ProdCode.Split('.');
                    if (strSplit.Length >= 2)
                    {
                        strSplit[1] = quoteCode.Mic;
                        OverviewQuoteCode overview = new OverviewQuoteCode();
                        overview.ProdCode = string.Join(".", strSplit);
                        overview.MarketCode = quoteCode.MarketCode;
                        overview.Mic = quoteCode.Mic;
                        overview.typecode = quoteCode.typecode;
                        overview.Seq = quoteCode.Seq;

                        // Without a dictionary, every converted code is kept with its ProdCount
                        // left unset.
                        if (prodCountDic == null)
                        {
                            result.Add(overview);
                            continue;
                        }
                        int prodCnt = 0;
                        // The count is looked up under the original QuoteCode's ToString(), not
                        // under the rewritten ProdCode. A code with no entry is still added,
                        // keeping the default count.
                        if (prodCountDic.TryGetValue(quoteCode.ToString(), out prodCnt))
                        {
                            overview.ProdCount = prodCnt;
                        }
                        result.Add(overview);
                    }
                }
            }
            return result;
        }

        #region IQuoteBase成员

        /// <summary>
        /// 分页获取市场列表(支持筛选)
        /// </summary>
        /// <param name="start">开始位置索引(从0开始)</param>
        /// <param name="end">结束位置索引(包括)</param>
        /// <param name="filter">筛选条件</param>
        /// <param name="returnFieldNames">返回的字段列表</param>
        /// <returns>市场信息列表</returns>
        public IList<MarketInfo> PageDownMarketList(int start, int end, FilterCondition filter, IList<string> returnFieldNames = null)
        {
            // A null filter returns an empty list without calling any backend.
            List<MarketInfo> marketList = new List<MarketInfo>();
            if (null != filter)
            {
                var hostList = from t in filter.Filters
                               where t.Key == FilterConditionType.Host
                               select t.Value.Item2.ToString();

                // The filter must carry a Host entry with a non-empty first value. Otherwise
                // ParamErrorException is thrown.
                if (hostList.Count() <= 0)
                {
                    throw new HSUCF.Exceptions.ParamErrorException();
                }
                else if (string.IsNullOrEmpty(hostList.First()))
                {
                    throw new HSUCF.Exceptions.ParamErrorException();
                }
                else
                {
                    // The first Host value selects a single backend, which receives the original
                    // paging arguments and filter. If no backend is resolved, the list stays
                    // empty.
                    IQuoteBase quoteBase = ConfigManager.GetQuoteBase("Quote", hostList.First());
                    if (null != quoteBase)
                        marketList = quoteBase.PageDownMarketList(start, end, filter, returnFieldNames).ToList();
                }

            }

            return marketList;
        }

        /// <summary>
        /// 获得快照信息
        /// </summary>
        /// <param name="prodCodeList">产品代码列表（查询大单交易明细时不能为空）</param>
        /// <param name="returnFieldNames">返回所需字段</param>
        /// <returns>快照信息列表</returns>
        public IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> prodCodeList, IList<string> returnFieldNames = null)
        {
            // Builds two maps keyed by each distinct MarketCode. One holds the raw ProdCodes,
            // which are not Mic-rewritten. The other holds the comma pieces of that market code.
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            Dictionary<string, List<string>> dictMarketCodeProdCode = new Dictionary<string, List<string>>();
            IList<string> marketCodeFilter = null;
            Dictionary<string, List<string>> dictMarketCodeFilter = new Dictionary<string, List<string>>();
            List<QuoteSnapshot> quoteSnapshortAllList = new List<QuoteSnapshot>();

            var list = ToList(prodCodeList);

            foreach (QuoteCode quoteCode in list)
            {
                // Product codes are appended in input order, and duplicates are kept.
                if (dictMarketCodeProdCode.ContainsKey(quoteCode.MarketCode))
                {
                    List<string> prodList = dictMarketCodeProdCode[quoteCode.MarketCode];
                    prodList.Add(quoteCode.ProdCode);
                }
                else
                {
                    List<string> prodList = new List<string>();
                    prodList.Add(quoteCode.ProdCode);
                    dictMarketCodeProdCode.Add(quoteCode.MarketCode, prodList);

                    // 第一次遇到的市场才查询filter的配置情况
                    marketCodeFilter = new List<string>();
                    // For a key such as "M1,M2", this yields ["M1","M2"]. The resolved backends
                    // are not used here, only the piece names in Item1.
                    var arr = (from tq in quoteCode.MarketCode.Split(',') from tb in GetQuoteBaseList<QuoteSnapshot>(tq) select tb).ToArray();
                    foreach (var item in arr)
                    {
                        marketCodeFilter.Add(item.Item1);
                    }
                    dictMarketCodeFilter.Add(quoteCode.MarketCode, marketCodeFilter.ToList());
                }
            }

            // Each whole MarketCode key, commas included, is resolved to a backend, and keys are
            // grouped by that backend.
            var groups = from t in dictMarketCodeProdCode
                         let q = ConfigManager.GetQuoteBase("Quote", t.Key)
                         group new Tuple<string, IQuoteBase, List<string>>(t.Key, q, t.Value) by q
                         into g
                         select g;

            foreach (var g in groups)
            {
                // For each backend, only the first key in its group supplies the product codes and
                // the market-piece list. Keys that share a backend with an earlier key add no
                // codes of their own.
                IList<QuoteSnapshot> quoteSnapshotList = ToList(g.Key.GetSnapshot(g.First().Item3,
                    dictMarketCodeFilter[g.First().Item1], returnFieldNames));
                quoteSnapshortAllList.AddRange(quoteSnapshotList);
            }

            return quoteSnapshortAllList.ToList();
        }

        /// <summary>
        /// 获取暂停行情列表信息
        /// </summary>
        /// <param name="marketCode">市场代码</param>
        /// <returns>市场信息列表</returns>
        public IList<MarketInfo> GetCloseMarketList(string marketCode)
        {
            // Synchronous counterpart of the callback overload. marketCode is passed to
            // GetMarketInfo as given.
            return GetMarketInfo(marketCode).ToList();
        }

        /// <summary>
        /// 获得快照信息，返回值为指定市场、品种的快照
        /// </summary>
        /// <param name="typeGrp">类型组</param>
        /// <param name="prodCodeList">产品代码列表</param>
        /// <param name="sortFieldName">排序的字段名</param>
        /// <param name="returnFieldNames">快照信息需要返回的字段列表，为空则返回所有字段</param>
        /// <param name="startIndex">查询结果返回的起始索引</param>
        /// <param name="count">查询结果返回的条数</param>
        /// <param name="sortType">排序方式</param>
        /// <param name="mode">返回品种（不传入时返回该市场下所有品种）</param>
        /// <returns>快照信息列表</returns>
        public IList<QuoteSnapshot> GetSortGroup(IList<string> typeGrp, IList<QuoteCode> prodCodeList, string sortFieldName, IList<string> returnFieldNames, int startIndex, int count, SortType sortType, ParseToProductMode mode = ParseToProductMode.All)
        {
            // Same as the callback overload, with null passed as the callback to each backend.
            return ToList(from t in ToList(prodCodeList)
                          group t by t.MarketCode into tg
                          from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key,
                          o => o.GetSortGroup(ChangeProdCode(tg.ToList()), typeGrp, sortFieldName, returnFieldNames, startIndex, count, sortType, null, mode))
                          from t in q.Item3
                          select t);
        }

        /// <summary>
        /// 获得大单交易明细
        /// </summary>
        /// <param name="prodCodeList">产品代码列表</param>
        /// <param name="start">大单交易明细起始时间</param>
        /// <param name="end">大单交易明细结束时间</param>
        /// <returns>大单交易明细列表</returns>
        public IList<QuoteSnapshot> GetBigSmallOrderDealList(IList<QuoteCode> prodCodeList, DateTime start, DateTime end)
        {
            if (null == prodCodeList)
                throw new ArgumentNullException("prodCodeList");

            // Codes are Mic-rewritten, and each backend receives the same time window.
            var list = from t in ToList(prodCodeList)
                       group t by t.MarketCode
                           into tg
                           from q in GetQuoteBaseList<QuoteSnapshot>(tg.Key, o => o.GetBigSmallOrderDealList(ChangeProdCode(tg.ToList()), start, end))
                           from t in q.Item3
                           select t;

            // Always enumerated, so every resolved backend is called.
            return ToList(list);
        }

        /// <summary>
        /// 通过行情快照返回例如产品基础信息
        /// </summary>
        /// <param name="filterList">过滤条件列表</param>
        /// <returns>品种信息列表</returns>
        public IList<ProductInfo> GetProductInfo(IList<string> filterList)
        {
            // Every configured backend is asked with the same filterList, and the results are
            // concatenated.
            return ToList(from t in ConfigManager.GetQuoteList()
                          from p in t.GetProductInfo(filterList)
                          select p);
        }

        /// <summary>
        /// 根据品种代码获取品种的基础信息
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="returnFieldNames">不为空，则过滤字段通过字段返回；为空则全部返回</param>
        /// <returns>品种信息列表</returns>
        public IList<ProductInfo> GetProductInfo(string prodCode, IList<string> returnFieldNames = null)
        {
            // Asks every configured backend for prodCode, and the results are concatenated.
            return ToList(from t in ConfigManager.GetQuoteList()
                          from p in t.GetProductInfo(prodCode, returnFieldNames)
                          select p);
        }

        #region 获得行情

        /// <summary>
        /// 交易所地图全量信息
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        /// <param name="arg3"></param>
        /// <param name="returnFieldNames"></param>
        /// <returns></returns>
        public IList<QuoteSnapshot> GetTradeMarketSnapshot(string arg1, string arg2, string arg3, IList<string> returnFieldNames)
        {
            // A null arg1 returns an empty list before any backend is resolved.
            List<QuoteSnapshot> snapshotList = new List<QuoteSnapshot>();

            if (arg1 == null)
                return snapshotList;

            // Resolves a backend for each comma piece of arg1. Item1 keeps the piece, for matching
            // below.
            var arr = (from tq in arg1.Split(',') from tb in GetQuoteBaseList<QuoteSnapshot>(tq) select tb).ToArray();

            // Each code is matched against every resolved tuple, so a code listed twice is queried
            // more than once: "A,A" gives two tuples and two outer passes, so A's backend is
            // called four times.
            foreach (string arg1Code in arg1.Split(','))
            {
                foreach (var item in arr)
                {
                    if (item.Item1.Equals(arg1Code))
                        snapshotList.AddRange(item.Item2.GetTradeMarketSnapshot(arg1Code, arg2, arg3, returnFieldNames));
                }
            }

            return snapshotList.ToList();
        }
        #endregion

        #endregion
    }
}
