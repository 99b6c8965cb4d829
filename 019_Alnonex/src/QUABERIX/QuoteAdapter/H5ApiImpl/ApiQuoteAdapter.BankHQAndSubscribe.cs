/*
 * Serves bank-market quote snapshots and subscriptions for the adapter, and supplies the remaining
 * quote-interface overrides. QueryBankHQ asks the native interface for one theme's snapshot,
 * either for a whole market or for one product code. It converts each returned row into a typed
 * model and wraps the list in a BankHQRecvModel. The subscribe overrides copy their arguments into
 * a small task object and start one of its methods on the thread pool, so they return before any
 * subscription is made. The two private SubscribeH5Quote helpers pass a native subscription to
 * h5Adapter with PublishBankQuote as the receive callback. Several other overrides answer with
 * null, zero or empty lists without contacting a server, and GetTradeSectionsByCache reads only
 * from CachedData.
 */
using h5apiCharp;
using Alnonex.Framework.Communication;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Quote.Model;
using QUABERIX.QuoteAdapter.H5ApiImpl.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace QUABERIX.QuoteAdapter.H5ApiImpl
{
    public partial class ApiQuoteAdapter : VirtualQuoteBase
    {
        /// <summary>
        /// Returns null in three cases: the native snapshot object cannot be created, the fetch
        /// call reports a non-zero result, or themeType matches none of the handled cases.
        /// Otherwise ObjSnapshot holds a list whose element type depends on the theme, so readers
        /// must check ThemeType before casting it. A zero item count gives an empty list, not null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BankHQRecvModel QueryBankHQ(string marketCode, BankSubscribeThemeType themeType, string prodCode)
        {
            // A new native result holder is created for each query; the fetch call below receives
            // it, and every case then reads its rows from it.
            CUhqIYhjRealTimeEX pYX = CH5Interface.UhqCreatYhjRealTimeEX();
            if (pYX == null)
            {
                return null;
            }

            // The market code is mapped to the numeric id the native calls take; the same hqType
            // is reused for the Sumscope lookup in the two-way quote case.
            int hqType = MarketCatalog.MarketRegistry.GetInstrumentId(marketCode);

            int getSnapshotResult;
            // A null or empty prodCode fetches the theme for the whole market; any other value
            // requests only the rows for that code.
            if (string.IsNullOrEmpty(prodCode))
                getSnapshotResult = CH5Interface.UhqGetYhjRealTimeEx(pYX, hqType, (int)themeType);
            else
                getSnapshotResult = CH5Interface.UhqGetYhjRealTimeExByCode(pYX, hqType, (int)themeType, prodCode);

            // Any non-zero result counts as failure, and the rows in pYX are not read.
            if (getSnapshotResult != 0)
                return null;

            switch (themeType)
            {
                // Each case follows the same pattern: read that theme's row count from pYX,
                // convert each indexed row with the matching converter, tagging it with
                // marketCode, and return the list. The loop bound must come from the same theme's
                // count as the getter it indexes.
                case BankSubscribeThemeType.RESULT_CBT_MarketMaking:
                    {
                        List<BankHQCBTMarketMaking> list_Data = new List<BankHQCBTMarketMaking>();
                        int itemCount = pYX.GetHQCBTMarketMakingCount();
                        for (int i = 0; i < itemCount; ++i)
                        {
                            list_Data.Add(ModelConverters.SnapshotExtensions.ToBankMarketMaking(pYX.GetHQCBTMarketMaking(i), marketCode));
                        }

                        return new BankHQRecvModel()
                        {
                            MarketCode = marketCode,
                            ObjSnapshot = list_Data,
                            ThemeType = themeType
                        };
                    }
                case BankSubscribeThemeType.RESULT_CBT_MarketOrder:
                    {
                        List<BankHQCBTMarketOrder> list_Data = new List<BankHQCBTMarketOrder>();
                        int itemCount = pYX.GetHQCBTMarketOrderCount();
                        for (int i = 0; i < itemCount; ++i)
                        {
                            list_Data.Add(ModelConverters.SnapshotExtensions.ToBankMarketOrder(pYX.GetHQCBTMarketOrder(i), marketCode));
                        }

                        return new BankHQRecvModel()
                        {
                            MarketCode = marketCode,
                            ObjSnapshot = list_Data,
                            ThemeType = themeType
                        };
                    }
                case BankSubscribeThemeType.RESULT_CBT_ProductStatics:
                    {
                        List<BankHQCBTProductStaticsSnapshot> list_Data = new List<BankHQCBTProductStaticsSnapshot>();
                        int itemCount = pYX.GetHQCBTProductStaticsCount();
                        for (int i = 0; i < itemCount; ++i)
                        {
                            list_Data.Add(ModelConverters.SnapshotExtensions.ToBankProductStaticsSnapshot(pYX.GetHQCBTProductStatics(i), marketCode));
                        }

                        return new BankHQRecvModel()
                        {
                            MarketCode = marketCode,
                            ObjSnapshot = list_Data,
                            ThemeType = themeType
                        };
                    }
                case BankSubscribeThemeType.RESULT_CBT_TopofBook:
                    {
                        var arrayData = new List<BankHQCBTTopofBookSnapshot>();
                        int itemCount = pYX.GetHQCBTTopofBookCount();
                        for (int i = 0; i < itemCount; ++i)
                        {
                            arrayData.Add(ModelConverters.SnapshotExtensions.ToBankTopOfBookSnapshot(pYX.GetHQCBTTopofBook(i), marketCode));
                        }

                        return new BankHQRecvModel()
                        {
                            MarketCode = marketCode,
                            ObjSnapshot = arrayData,
                            ThemeType = themeType
                        };
                    }
                case BankSubscribeThemeType.RESULT_CBT_DepthofBook:
                    {
                        var arrayData = new List<BankHQCBTDepthofBookSnapshot>();
                        int itemCount = pYX.GetHQCBTDepthofBookCount();
                        for (int i = 0; i < itemCount; ++i)
                        {
                            arrayData.Add(ModelConverters.SnapshotExtensions.ToBankDepthOfBookSnapshot(pYX.GetHQCBTDepthofBook(i), marketCode));
                        }

                        return new BankHQRecvModel()
                        {
                            MarketCode = marketCode,
                            ObjSnapshot = arrayData,
                            ThemeType = themeType
                        };
                    }
                case BankSubscribeThemeType.RESULT_CBT_NewMarketMaking:
                    {
                        var arrayData = new List<BankHQCBTNewMarketMakingSnapshot>();
                        int itemCount = pYX.GetHQCBTNewMarketMakingCount();
                        for (int i = 0; i < itemCount; ++i)
                        {
                            arrayData.Add(ModelConverters.SnapshotExtensions.ToBankNewMarketMakingSnapshot(pYX.GetHQCBTNewMarketMaking(i), marketCode));
                        }

                        return new BankHQRecvModel()
                        {
                            MarketCode = marketCode,
                            ObjSnapshot = arrayData,
                            ThemeType = themeType
                        };
                    }
                case BankSubscribeThemeType.RESULT_CBT_SumscopeTwoWayQuote:
                    {
                        var arrayData = new List<BankHQCBTSumscopeTwoWayQuoteSnapshot>();
                        int itemCount = pYX.GetHQCBTSumscopeTwoWayQuoteCount();
                        for (int i = 0; i < itemCount; ++i)
                        {
                            // Each two-way quote row gets a second lookup keyed by its own
                            // ProdCode. When that lookup returns null, the row is kept as
                            // converted from pYX; otherwise the value returned by
                            // FillBankTwoWayQuoteSnapshot replaces it.
                            var data = ModelConverters.SnapshotExtensions.ToBankTwoWayQuoteSnapshot(pYX.GetHQCBTSumscopeTwoWayQuote(i), marketCode);

                            var sumscopeSnapshot = CH5Interface.UhqGetYhjSumscopeHq(hqType, data.ProdCode);
                            if (sumscopeSnapshot != null)
                            {
                                data = ModelConverters.SnapshotExtensions.FillBankTwoWayQuoteSnapshot(sumscopeSnapshot, data);
                            }

                            arrayData.Add(data);
                        }

                        return new BankHQRecvModel()
                        {
                            MarketCode = marketCode,
                            ObjSnapshot = arrayData,
                            ThemeType = themeType
                        };
                    }
                case BankSubscribeThemeType.RESULT_CBT_WDHB:
                    {
                        var arrayData = new List<BankHQCBTWDHBSnapshot>();
                        int itemCount = pYX.GetHQCBTWDHBCount();
                        for (int i = 0; i < itemCount; ++i)
                        {
                            arrayData.Add(ModelConverters.SnapshotExtensions.ToBankWdhbSnapshot(pYX.GetHQCBTWDHB(i), marketCode));
                        }

                        return new BankHQRecvModel()
                        {
                            MarketCode = marketCode,
                            ObjSnapshot = arrayData,
                            ThemeType = themeType
                        };
                    }
                // Only this theme copies prodCode into the result, so for every other theme
                // ProdCode stays at its default even when a code was passed.
                case BankSubscribeThemeType.RESULT_CBT_BrokerOrder:
                    {
                        var arrayData = new List<BankHQCBTBrokerOrder>();
                        int itemCount = pYX.GetHQCBTBrokerOrderCount();
                        for (int i = 0; i < itemCount; ++i)
                        {
                            arrayData.Add(ModelConverters.SnapshotExtensions.ToBankBrokerOrder(pYX.GetHQCBTBrokerOrder(i), marketCode));
                        }

                        return new BankHQRecvModel()
                        {
                            MarketCode = marketCode,
                            ObjSnapshot = arrayData,
                            ThemeType = themeType,
                            ProdCode=prodCode
                        };
                    }
            }
            // Reached for any theme value that has no case above.
            return null;
        }

        /// <summary>
        /// relateType is accepted but not forwarded. The call goes to the overload without it, with
        /// every other argument passed through in the same order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, RelateType relateType, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Forward, Action<string, string, IList<KLineInfo>> callback = null)
        {
            return this.GetKLineByOffset(prodCode, marketCode, period, date, time, count, direction, mode, callback);
        }

        /// <summary>
        /// As with the offset query, relateType is dropped and the remaining arguments go unchanged
        /// to the overload that has no RelateType parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDateTime, long endDateTime, RelateType relateType, KLinePeriod period = KLinePeriod.Day, RightRecoveryMode mode = RightRecoveryMode.Original, Action<string, string, IList<KLineInfo>> callback = null)
        {
            return this.GetKLineByRange(prodCode, marketCode, startDateTime, endDateTime, period, mode, callback);
        }

        /// <summary>
        /// Returns null for any mic and does not invoke callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override MarketInfo GetServerInfo(string mic, Action<MarketInfo> callback = null)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<MarketInfo> GetServerInfo(List<string> mic, Action<IList<MarketInfo>> callback = null)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ServerInfo GetServerInfo(Action<ServerInfo> callback = null)
        {
            return null;
        }

        /// <summary>
        /// Both codes must be non-blank, and the product must be present in the cache, before any
        /// trading sections are looked up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<TradeSection> GetTradeSectionsByCache(string quoteCode, string marketCode)
        {
            if (string.IsNullOrWhiteSpace(quoteCode) || string.IsNullOrWhiteSpace(marketCode))
            {
                return null;
            }
            try
            {
                var prodSnap = CachedData.GetQuoteSnapshot(marketCode, quoteCode);
                if (prodSnap == null)
                {
                    return null;
                }
                // Without a cached market snapshot, the sections come from the product snapshot's
                // MarketInfo. The null-conditional chain yields null if MarketInfo or
                // TradeSections is missing, and ToList hands the caller a new list.
                var marketSnap = CachedData.GetMarketSnap(marketCode);
                if (marketSnap == null)
                {
                    return prodSnap.MarketInfo?.TradeSections?.ToList();
                }

                // Picks the trading-time group whose TradeTimeIndex equals today's DayOfWeek cast
                // to int, where Sunday is 0 and Saturday is 6. On a Wednesday this looks for index
                // 3, taken from the local date via DateTime.Today. SingleOrDefault throws if two
                // groups share that index, and the catch below turns that into null.
                var result = marketSnap.TradeTimeGrp.SingleOrDefault(s => s.TradeTimeIndex == (int)DateTime.Today.DayOfWeek);

                // With no group for today the result is null; otherwise the group's own
                // TradeSectionGrp list is returned, not a copy.
                return result?.TradeSectionGrp;
            }
            catch
            {
                // Any exception while reading the cache, including the one SingleOrDefault raises
                // on a null TradeTimeGrp, becomes a null result instead of propagating.
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Dictionary<string, List<UnderlyingInfo>> GetUnderlyingInfo(List<string> micList)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any filter list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<TTypeQuotation> GetTTypeQuotation(List<TTypeQuotationFilterParam> filterParam)
        {
            return null;
        }


        /// <summary>
        /// No action is taken for any product key or subscribe type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void L2TranscationSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void L2OrderSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// Returns a new empty list for any startPos and dataCount.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<TranscationInfo> GetL2Transcation(QuoteCode productKey, int startPos, int dataCount)
        {
            return new List<TranscationInfo>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<OrderInfo> GetL2Order(QuoteCode productKey, int startPos, int dataCount)
        {
            return new List<OrderInfo>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp, IList<string> typeGrp, string sortFieldName, IList<string> returnFieldNames, int startIndex = 0, int count = 100, SortType sortType = SortType.DESC, Action<IList<QuoteSnapshot>> callback = null, ParseToProductMode mode = ParseToProductMode.AllData)
        {
            // When a callback is given, it receives an empty list synchronously on the caller's
            // thread. The method then returns a separate empty list of its own.
            if (callback != null)
                callback(new List<QuoteSnapshot>());
            return new List<QuoteSnapshot>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp, IList<string> typeGrp, SpecialMarker specialMarker, string sortFieldName, IList<string> returnFieldNames, int startIndex = 0, int count = 100, SortType sortType = SortType.DESC, Action<IList<QuoteSnapshot>> callback = null)
        {
            if (callback != null)
                callback(new List<QuoteSnapshot>());
            return new List<QuoteSnapshot>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<QuoteSnapshot> Sort(string prodCode, string marketCode, string sortFieldName, int startIndex = 0, int count = 100, SortType sortType = SortType.DESC, IList<string> returnFieldNames = null, Action<string, string, IList<QuoteSnapshot>> callback = null)
        {
            // The callback receives the same prodCode and marketCode that were passed in, together
            // with an empty list.
            if (callback != null)
                callback(prodCode, marketCode, new List<QuoteSnapshot>());
            return new List<QuoteSnapshot>();
        }

        /// <summary>
        /// Block lookups and the two sort-count methods below answer with an empty list or 0 for
        /// any input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<BlockInfo> GetStockBlock(QuoteCode code)
        {
            return new List<BlockInfo>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetBlockSortTotalRecordCount(string prodCode, string marketCode, string sortFieldName, SortType sortType = SortType.DESC)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetSortTotalRecordCount(IList<QuoteCode> prodGrp, IList<string> typeGrp, string sortFieldName, SortType sortType = SortType.DESC)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<QuoteSnapshot> Sort(string prodCode, string marketCode, string sortFieldName, IList<string> returnFieldNames, ParseToProductMode parseToProductMode, int startIndex = 0, int count = 100, SortType sortType = SortType.DESC)
        {
            return new List<QuoteSnapshot>(); 
        }

        /// <summary>
        /// Copies the arguments into a SubscribeResultContext and runs RaiseSubscribeResults on the
        /// thread pool. The method returns at once, and the started task is not kept, so its
        /// completion and any exception it throws are not seen here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Subscribe(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            var context = new SubscribeResultContext();
            context.subType = subType;
            context.targetObj = targetObj;
            context.productKeys = productKeys;
            context.adapter = this;
            Task.Factory.StartNew(context.RaiseSubscribeResults);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SubscribeEx(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // An empty list returns without starting work. A null list is not stopped here:
            // productKeys?.Count is null, which does not equal 0, so the task still starts with a
            // null productKeys.
            if (productKeys?.Count == 0)
            {
                return;
            }

            var task = new SubscribeExTask();
            task.productKeys = productKeys;
            task.adapter = this;
            task.subType = subType;
            task.targetObj = targetObj;
            Task.Factory.StartNew(task.SubscribeGroupedByMarket);
        }

        /// <summary>
        /// Uses the same hand-off as the list overload, through ProductSubscribeClosure. Each call
        /// starts its own task, so several calls do not necessarily take effect in the order they
        /// were made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Subscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            var closure = new ProductSubscribeClosure();
            closure.Adapter = this;
            closure.productKey = productKey;
            closure.subType = subType;
            closure.targetObj = targetObj;
            Task.Factory.StartNew(closure.ReportProductSubscribe);
        }

        /// <summary>
        /// Runs ReportMarketSubscribe on a pool thread with the code pair instead of a QuoteCode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Subscribe(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            var task = new CodeSubscribeTask();
            task.Adapter = this;
            task.prodCode = prodCode;
            task.marketCode = marketCode;
            task.subType = subType;
            task.targetObj = targetObj;
            Task.Factory.StartNew(task.ReportMarketSubscribe);
        }

        /// <summary>
        /// Queues SubscribeBankTheme with the market, theme and subscribe type; the subscription
        /// itself happens later on a pool thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SubscribeBankHQ(string marketCode, BankSubscribeThemeType themeType, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            var task = new BankHQSubscribeTask();
            task.marketCode = marketCode;
            task.Adapter = this;
            task.subType = subType;
            task.themeType = themeType;
            Task.Factory.StartNew(task.SubscribeBankTheme);
        }

        /// <summary>
        /// Converts subType with ApiSubTypeHelper.ToSubAction and registers PublishBankQuote as the
        /// receiver for this market and theme. The callback is wrapped in a new RecvYhjHQ delegate
        /// on each call, and h5Adapter's int result is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int SubscribeH5Quote(SubscribeType subType, int hqType, int themeType)
        {
            return h5Adapter.SubYHJHq(ApiSubTypeHelper.ToSubAction(subType), hqType, themeType, new RecvYhjHQ(PublishBankQuote));
        }

        /// <summary>
        /// Per-code variant: adds prodCode to the task and runs SubscribeBankThemeDetail on the
        /// thread pool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SubscribeBankHQ(string prodCode, string marketCode, BankSubscribeThemeType themeType, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            var task = new BankHQCodeSubscribeTask();
            task.marketCode = marketCode;
            task.prodCode = prodCode;
            task.Adapter = this;
            task.subType = subType;
            task.themeType = themeType;
            Task.Factory.StartNew(task.SubscribeBankThemeDetail);
        }

        /// <summary>
        /// Works like SubscribeH5Quote but is narrowed to one prodCode; its quotes still arrive
        /// through PublishBankQuote.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int SubscribeH5QuoteByCode(SubscribeType subType, string prodCode, int hqType, int themeType)
        {
            return h5Adapter.SubYHJHqByCode(ApiSubTypeHelper.ToSubAction(subType), prodCode, hqType, themeType, new RecvYhjHQ(PublishBankQuote));
        }
    }
}
