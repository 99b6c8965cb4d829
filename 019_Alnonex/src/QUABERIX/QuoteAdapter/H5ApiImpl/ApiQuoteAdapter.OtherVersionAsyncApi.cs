/*
 * Subscribes quote products with the market adapter and answers quote, category and market-status
 * queries for callers that expect a callback or an event. Subscriptions are grouped by market
 * code. Each market group is checked against MarketRegistry, mapped to a market index and sent to
 * h5Adapter, and pushed data comes back through OnRecvStockInfo. The Asyn_ methods either run a
 * synchronous getter on a thread-pool task and hand its result to a callback, or call the getter
 * on the caller's thread and raise the matching event. Category lists are read from
 * CategoryAndCodeList and market status from ServerCfgList; when those are not loaded, the queries
 * give empty results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alnonex.Framework.Communication;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5ApiImpl.Common;
using QUABERIX.Adapter.Quote;
using QUABERIX.QuoteAdapter.H5ApiImpl.Parse;
using HSUCF.Log;
using QUABERIX.QuoteAdapter.H5ApiImpl.ServerCfg;
using QuoteCommon;
using QUABERIX.Common.Models.Quote.Model;
using QUABERIX.Common.Models.Quote.FastSearch;
using MarketCatalog;

namespace QUABERIX.QuoteAdapter.H5ApiImpl
{
    /// <summary>
    /// api行情的适配器
    /// </summary>
    public partial class ApiQuoteAdapter : VirtualQuoteBase
    {
        #region 公共函数

        /// <summary>
        /// Returns at once because the work runs on a thread-pool task. An exception thrown inside
        /// that task, such as the one from a null productKeys, does not reach the caller. Each
        /// distinct MarketCode yields one SubStockEx call carrying every product code of that
        /// market.
        /// </summary>
        public override void SubscribeMany(object targetObj, SubscribeType subType, IList<QuoteCode> productKeys)
        {
            Task.Factory.StartNew(() =>
            {
                foreach (var group in productKeys.GroupBy(p => p.MarketCode))
                {
                    string marketCode = group.Key;
                    // A market not yet in MKT_INITIALIZED status is logged and left unsubscribed.
                    // This method does not retry it later.
                    if (!MarketRegistry.IsCodeInStatus(marketCode, Alnonex.Framework.Communication.MarketStatus.MKT_INITIALIZED))
                    {
                        QuoteAdapterLogger.Logger.LogInfo(LngId.A008 + marketCode + LngId.A009);
                        // Only this market is skipped; the groups after it are still subscribed.
                        continue;
                    }
                    // The same market index is passed as both market arguments of SubStockEx.
                    int micIndex = MarketRegistry.GetMarketIndex(marketCode);
                    // A fresh array is built for each group because it is passed by ref, so
                    // anything SubStockEx writes back stays with this market's request.
                    int[] returnFidList = new int[] { 18, 160 };
                    string[] productCodeArray = group.Select(p => p.ProdCode).ToArray();
                    // The subscribe type is translated with ApiSubTypeHelper.ToSubAction. Later
                    // updates for these codes arrive through OnRecvStockInfo.
                    h5Adapter.SubStockEx((SubAttribute)0, ApiSubTypeHelper.ToSubAction(subType), micIndex, micIndex, productCodeArray, 2, ref returnFidList, new RecvStockInfo(this.OnRecvStockInfo), true);
                }
            });
        }

        //开始同步港股通板块详情（已过期，监测用，服务端未落地，正式环境取不到数据）
        public override HkvcmSnap GetHKConnectLimitSnap(string prodCode, string marketCode)
        {
            // Returns null, not an empty object. The list variant and the volume getters below do
            // the same, so callers need a null check.
            return null;
        }

        //开始同步港股通板块详情列表（已过期，监测用，服务端未落地，正式环境取不到数据）
        public override IList<HkvcmSnap> GetHKConnectLimitSnapList(IList<QuoteCode> productKeys)
        {
            return null;
        }

        //开始同步港股通成交详情（已过期，监测用，服务端未落地，正式环境取不到数据）
        public override HkcasSnap GetHKConnectVolumeSnap(string prodCode, string marketCode)
        {
            return null;
        }

        //开始同步港股通成交详情列表（已过期，监测用，服务端未落地，正式环境取不到数据）
        public override IList<HkcasSnap> GetHKConnectVolumeSnapList(IList<QuoteCode> productKeys)
        {
            return null;
        }

        //开始同步大宗报价
        public override IList<ReferDataDto> GetUpAndDownStopReferData(IList<QuoteProxy.BasicCode> productKeys)
        {
            return null;
        }
        #endregion

        #region 异步接口（预留）

        /// <summary>
        /// Builds one result entry per product, in input order, each carrying the error code from
        /// its own PublishSpotSnapshot call. A single SubscribeResultInfo is raised after the whole
        /// list is processed, so an empty list still raises one event with no groups.
        /// </summary>
        protected override void Asyn_SubscribeMany(object targetObj, SubscribeType subType, IList<QuoteCode> productKeys)
        {
            Task.Factory.StartNew(() =>
            {
                var subResult = new SubscribeResultInfo()
                {
                    ProdGroups = new List<SubscribeResultInfo.ProdInfo>(),
                    SubscribeType = subType,
                    TargetObj = targetObj
                };
                foreach (var quoteCode in productKeys)
                {
                    var result = PublishSpotSnapshot(quoteCode.ProdCode, quoteCode.MarketCode, subType);
                    subResult.ProdGroups.Add(new SubscribeResultInfo.ProdInfo
                    {
                        ProdCode = quoteCode.ProdCode,
                        MarketCode = quoteCode.MarketCode,
                        ErrorNo = result,
                    });
                }
                RaiseOnReceiveSubscribeResult(this, subResult);
            });
        }


        /// <summary>
        /// Unlike the overload above, products are grouped by market, and the grouped SubscribeMany
        /// call returns one code that is copied into every product of that group. One event is
        /// raised per market, so an empty list raises none. Example: codes A and B in market X plus
        /// C in market Y give two events, the first listing A and B with X's shared result.
        /// </summary>
        protected override void Asyn_SubscribeMany(object targetObj, SubscribeType subType,
            IList<QuoteCode> productKeys, string prodInfos)
        {
            Task.Factory.StartNew(() =>
            {
                foreach (var group in productKeys.GroupBy(p => p.MarketCode))
                {
                    var result = SubscribeMany(group.Select(p => p.ProdCode).ToList(), group.Key, subType);
                    RaiseOnReceiveSubscribeResult(this,
                        new SubscribeResultInfo()
                        {
                            ProdGroups = group.Select(c => new SubscribeResultInfo.ProdInfo()
                            {
                                ProdCode = c.ProdCode,
                                MarketCode = c.MarketCode,
                                ErrorNo = result,
                            }).ToList(),
                            SubscribeType = subType,
                            TargetObj = targetObj
                        });
                }
            });
        }


        /// <summary>
        /// Runs on the caller's thread, so the event is raised before this method returns, unlike
        /// the task-based methods below.
        /// </summary>
        public override void Asyn_GetCategoryGroupList(int parentCategory)
        {
            RaiseOnReceiveCategoryGroupList(GetCategoryGroupList(parentCategory));
        }

        /// <summary>
        /// The event carries a list of zero or one status. It is empty when no configured server
        /// lists the market.
        /// </summary>
        public override void Asyn_GetMarketStatus(string marketCode, DateTime date)
        {
            var list = new List<MarketStatus>();
            MarketStatus item = GetMarketStatus(marketCode, date);
            if (item != null)
            {
                list.Add(item);
            }
            RaiseOnReceiveMarketStatus(list, date);
        }

        public override void Asyn_GetHotCategoryGroupSortedList(int parentCategory, bool isAscending)
        {
            RaiseOnReceiveHotCategoryGroupSortedList(GetHotCategoryGroupSortedList(parentCategory, isAscending));
        }


        /// <summary>
        /// The callback runs on a thread-pool thread. A null callback or an exception in GetTick is
        /// thrown inside the task and never seen by the caller, and the same holds for every
        /// task-based method below.
        /// </summary>
        public override void Asyn_GetTick(string prodCode, string marketCode, Action<string, string, IList<TickInfo>> callback)
        {
            Task.Factory.StartNew(() => { callback(prodCode, marketCode, GetTick(prodCode, marketCode)); });
        }


        /// <summary>
        /// The tick list comes from GetEmptyTicks, with the date and paging arguments passed
        /// through unchanged.
        /// </summary>
        public override void Asyn_GetTickByDate(string prodCode, string marketCode, int date, int startIndex, SearchDirection direction,
            int count, Action<string, string, IList<TickInfo>> callback)
        {
            Task.Factory.StartNew(() =>
            {
                callback(prodCode, marketCode,
                    GetEmptyTicks(prodCode, marketCode, date, startIndex, direction, count));
            });
        }


        public override void Asyn_GetTickByMinute(string prodCode, string marketCode, int date, int startMin,
            int endMin, int count, Action<string, string, IList<TickInfo>> callback)
        {
            Task.Factory.StartNew(() =>
            {
                callback(prodCode, marketCode,
                    GetEmptyTicksByMin(prodCode, marketCode, date, startMin, endMin, count));
            });
        }

        /// <summary>
        /// date, dateOffset and minTime go to GetTrend unchanged.
        /// </summary>
        public override void Asyn_GetTrend(string prodCode, string marketCode, int date, int dateOffset, int minTime,Action<string, string, IList<TrendInfo>> callback)
        {
            Task.Factory.StartNew(() =>
            {
                callback(prodCode, marketCode,
                    GetTrend(prodCode, marketCode, date, dateOffset, minTime));
            });
        }


        public override void Asyn_GetTrendCurrent(string prodCode, string marketCode, Action<string, string, IList<TrendInfo>> callback)
        {
            Task.Factory.StartNew(() => { callback(prodCode, marketCode, GetEmptyTrend(prodCode, marketCode)); });
        }


        /// <summary>
        /// The callback's second argument is typeCode, exactly as received.
        /// </summary>
        public override void Asyn_GetKLine(string prodCode, string typeCode, KLinePeriod period,
            RightRecoveryMode mode,
            int date, int time, SearchDirection direction, int count,
            Action<string, string, IList<KLineInfo>> callback)
        {
            Task.Factory.StartNew(() =>
            {
                callback(prodCode, typeCode,
                    GetKLineInfos(prodCode, typeCode, period, mode, date, time, direction, count));
            });
        }


        /// <summary>
        /// This overload forwards returnFieldNames to ResolveSnapshot. The QuoteCode overload below
        /// calls GetQuoteSnapshot with no field list.
        /// </summary>
        public override void Asyn_GetQuoteSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames,
            Action<QuoteSnapshot> callback)
        {
            Task.Factory.StartNew(() => { callback(ResolveSnapshot(prodCode, marketCode, returnFieldNames)); });
        }


        public override void Asyn_GetQuoteSnapshot(QuoteCode productKey,
            Action<QuoteSnapshot> callback)
        {
            // A null productKey throws inside the task when its ProdCode is read, and the callback
            // is then never invoked.
            Task.Factory.StartNew(() => { callback(GetQuoteSnapshot(productKey.ProdCode, productKey.MarketCode)); });
        }


        public override void Asyn_GetQuoteSnapshotList(IList<QuoteCode> productKeysList, IList<string> returnFieldNames,
            Action<IList<QuoteSnapshot>> callback)
        {
            Task.Factory.StartNew(() => { callback(GetQuoteSnapshotList(productKeysList, returnFieldNames)); });
        }


        public override void Asyn_GetBankHQList(BankQuoteCode quoteCode, Action<BankHQRecvModel> callback)
        {
            // The BankQuoteCode fields are passed as market code, theme type and product code, in
            // that order.
            Task.Factory.StartNew(() => { callback(QueryBankHQ(quoteCode.MarketCode, quoteCode.ThemeType, quoteCode.ProdCode)); });
        }

        #endregion

        #region 异步接口的实现函数（预留）

        /// <summary>
        /// 获取分类数组
        /// </summary>
        /// <param name="parentCategory"></param>
        /// <returns></returns>
        private List<int> GetCategoryGroupList(int parentCategory)
        {
            // A null index list means categories are not loaded. An empty list is returned rather
            // than null, so callers receive a list in every case.
            if (CategoryAndCodeList.CategoryIndexs == null)
            {
                return new List<int>();
            }

            switch (parentCategory)
            {
                // Parent 0 lists every category index. Any other value returns the member
                // categories of the first entry whose CategoryIndex matches, or an empty list when
                // none matches. Example: with indexes 1 and 2 loaded, parent 0 gives [1, 2].
                case 0:
                    return CategoryAndCodeList.CategoryIndexs.Select(p => p.CategoryIndex).ToList();
                default:
                    var categoryItem =
                        CategoryAndCodeList.CategoryIndexs.FirstOrDefault(p => p.CategoryIndex == parentCategory);
                    if (categoryItem == null)
                    {
                        return new List<int>();
                    }
                    // ToList builds a new list, so callers changing the result do not alter
                    // MemberCategory.
                    return categoryItem.MemberCategory.ToList();
            }
        }

        /// <summary>
        /// 获取市场状态
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        private MarketStatus GetMarketStatus(string marketCode, DateTime date)
        {
            // The first configured server whose exchange dictionary contains the market is used.
            // Later servers listing the same market are ignored.
            var serverInfo = ServerCfgList.QuoteServerList.FirstOrDefault(x => x.ExchangesDic.ContainsKey(marketCode));
            if (serverInfo == null)
            {
                return null;
            }
            // The date is formatted with the shared trend date format and then parsed as an
            // integer. That format must therefore yield digits only, or Convert.ToInt32 throws
            // FormatException.
            string marketDate = date.ToString(QuoteCommon.QuoteConst.trendFmt_Date);
            // NowMask is set to MKT_INITIALIZED and SaveOneTimeQuote to false without asking the
            // server; the IP, port and server type are copied from the configuration entry. Time
            // packs hours through milliseconds into one number. For example, 09:30:15.250 formats
            // as 093015250 and parses to 93015250, losing the leading zero.
            var marketStatus = new MarketStatus()
            {
                MarketCode = marketCode,
                ServerType = (ServerTypeEnum)serverInfo.ServerType,
                ServerIP = serverInfo.IP,
                ServerPort = serverInfo.Port,
                CurrentDate = Convert.ToInt32(marketDate),
                Time = Convert.ToInt32(date.ToString("HHmmssfff")),
                SaveOneTimeQuote = false,
                NowMask = MarketStatusEnum.MKT_INITIALIZED
            };
            return marketStatus;
        }

        /// <summary>
        /// 获取热门分类列表
        /// </summary>
        /// <param name="parentCategory"></param>
        /// <param name="isAscending"></param>
        /// <returns></returns>
        private List<int> GetHotCategoryGroupSortedList(int parentCategory, bool isAscending)
        {
            // This null check guards both branches, including the top-level one, which reads
            // HotCategoryIndexDic instead of CategoryIndexs.
            if (CategoryAndCodeList.CategoryIndexs == null)
            {
                return new List<int>();
            }
            var result = new List<int>();
            switch (parentCategory)
            {
                // Keys are category indexes, and the keys are returned ordered by their values.
                // Example: {5: 3, 7: 1, 9: 2} gives [7, 9, 5] ascending and [5, 9, 7] descending.
                // LINQ orderby is stable, so equal values keep the dictionary's enumeration order.
                case 0:
                    var dic0 = CategoryAndCodeList.HotCategoryIndexDic;
                    if (dic0 == null)
                    {
                        // Only the top-level case logs. A missing per-category dictionary below
                        // returns an empty list silently.
                        QuoteAdapterLogger.Logger.LogInfo("服务端未配置热分类列表");
                        return new List<int>();
                    }
                    IEnumerable<KeyValuePair<int, int>> v0;
                    if (isAscending)
                    {
                        v0 = from pair in dic0 orderby pair.Value ascending select pair;
                    }
                    else
                    {
                        v0 = from pair in dic0 orderby pair.Value descending select pair;
                    }
                    foreach (KeyValuePair<int, int> keyValuePair in v0)
                    {
                        result.Add(keyValuePair.Key);
                    }
                    break;
                default:

                    // An unknown parent category, or one without hot members, gives an empty list,
                    // not null.
                    var categoryItem =
                        CategoryAndCodeList.CategoryIndexs.FirstOrDefault(p => p.CategoryIndex == parentCategory);
                    if (categoryItem == null)
                    {
                        return new List<int>();
                    }
                    var dic = categoryItem.HotMemberCategoryIndexDic;
                    if (dic == null)
                    {
                        //无热门分类
                        return new List<int>();
                    }
                    IEnumerable<KeyValuePair<int, int>> v1;
                    if (isAscending)
                    {
                        v1 = from pair in dic orderby pair.Value ascending select pair;
                    }
                    else
                    {
                        v1 = from pair in dic orderby pair.Value descending select pair;
                    }
                    foreach (KeyValuePair<int, int> keyValuePair in v1)
                    {
                        result.Add(keyValuePair.Key);
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// 异步获取分时
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <param name="date"></param>
        /// <param name="dateOffset"></param>
        /// <param name="minTime"></param>
        private IList<TrendInfo> Asyn_GetTrend(string prodCode, string marketCode, int date,
            int dateOffset, int minTime)
        {
            // Runs synchronously and returns GetTrend's result on the current thread.
            return GetTrend(prodCode, marketCode, date, dateOffset, minTime);
        }


        /// <summary>
        /// 获取singleCheck
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="filedList"></param>
        /// <returns></returns>
        private Dictionary<int, bool> GetSingleCheck(byte[] packet, int[] filedList)
        {
            // Packet layout as read here: byte 0 is not examined, bytes 1-2 hold the byte length
            // of the field-id block, and each field id then takes two bytes starting at offset 3.
            // A one-byte packet carries no ids, so every requested field maps to false.
            var result = new Dictionary<int, bool>();
            if (packet.Length == 1)
            {
                foreach (var fid in filedList)
                {
                    result.Add(fid, false);
                }
                return result;
            }
            // Example: a length of 4 gives two ids, decoded from bytes 3-4 and 5-6. An odd length
            // drops its last byte through integer division.
            ushort totalFidSize = SerializeHelper.DecodeInt16(packet.Skip(1).Take(2).ToList());
            var hasChecked = new List<int>();
            // ReSharper disable once ForCanBeConvertedToForeach
            for (int kv = 0; kv < (totalFidSize / 2); kv++)
            {
                hasChecked.Add(SerializeHelper.DecodeInt16(packet.Skip(3 + kv * 2).Take(2).ToList()));
            }
            // Each requested id maps to whether the packet listed it. A repeated id in filedList
            // makes Dictionary.Add throw ArgumentException. hasChecked.Contains scans the list, so
            // the cost grows with both list sizes.
            foreach (var fid in filedList)
            {
                result.Add(fid, hasChecked.Contains(fid));
            }
            return result;
        }
        #endregion


    }
}
