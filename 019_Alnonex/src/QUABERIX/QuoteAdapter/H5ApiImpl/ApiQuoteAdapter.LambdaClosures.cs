/*
 * Holds small state classes for ApiQuoteAdapter: a caller fills their public fields, then runs
 * their single parameterless method, which can be bound as a delegate. DelegateCache is one shared
 * instance whose methods read fields of QuoteCode, QuoteSnapshot and MarketInfo or test keys, and
 * its static delegate fields keep those methods once bound. Most subscription states follow one
 * path: check that the market is MKT_INITIALIZED in MarketCatalog.MarketRegistry, log and stop if
 * not, map the market code to its instrument id, then call the adapter's subscribe routine. Some
 * then report the error number through RaiseOnReceiveSubscribeResult. The notifier states fetch
 * the current bond snapshots from the adapter and pass them to a stored callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Alnonex.Framework.Communication;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using ApiSubTypeHelper = QUABERIX.QuoteAdapter.H5ApiImpl.Common.ApiSubTypeHelper;
using BondGSCJSnapshot = QUABERIX.Common.Models.BondGSCJSnapshot;
using BondQDBJSnapshot = QUABERIX.Common.Models.BondQDBJSnapshot;

namespace QUABERIX.QuoteAdapter.H5ApiImpl
{
    public partial class ApiQuoteAdapter : VirtualQuoteBase
    {
        /// <summary>
        /// The class carries no instance state, so the one Instance can serve every bound delegate.
        /// Its methods are plain field reads or equality tests that callers pass to LINQ and list
        /// helpers.
        /// </summary>
        [Serializable]
        private sealed class DelegateCache
        {
            /// <summary>
            /// The only instance created here, and the target for every delegate bound from this
            /// class.
            /// </summary>
            public static readonly DelegateCache Instance = new DelegateCache();
            /// <summary>
            /// Each static delegate field stays null until a caller writes "field ?? (field =
            /// Instance.Method)". Every later use then reuses that delegate. If two callers race,
            /// each binds an equivalent delegate and the last write stays.
            /// </summary>
            public static Func<QuoteCode, string> MarketCodeSelector1;
            public static Func<QuoteCode, string> ProdCodeSelector1;
            public static Func<QuoteCode, string> MarketCodeSelector2;
            public static Func<QuoteCode, string> ProdCodeSelector2;
            public static Func<QuoteCode, string> MarketCodeSelector3;
            public static Func<QuoteCode, string> ProdCodeSelector3;
            public static Func<QuoteSnapshot, int> FilterStartIndexSelector;
            public static Func<QuoteSnapshot, string> SnapshotProdCodeSelector;
            public static Func<QuoteSnapshot, string> SnapshotMarketCodeSelector;
            public static Func<QuoteCode, string> ProdCodeSelector4;
            public static Func<QuoteCode, string> ProdCodeSelector5;
            public static Func<QuoteCode, string> ProdCodeSelector6;
            public static Func<QuoteCode, string> ProdCodeSelector7;
            public static Func<QuoteCode, string> ProdCodeSelector8;
            public static Func<QuoteCode, string> ProdCodeSelector9;
            public static Func<QuoteCode, string> ProdCodeSelector10;
            public static Func<QuoteCode, string> ProdCodeSelector11;
            public static Func<QuoteCode, string> ProdCodeSelector12;
            public static Func<QuoteCode, string> ProdCodeSelector13;
            public static Func<QuoteCode, string> MicSelector1;
            public static Func<QuoteCode, string> ProdCodeSelector14;
            public static Func<QuoteCode, string> MicSelector2;
            public static Func<QuoteCode, string> ProdCodeSelector15;
            /// <summary>
            /// Set to IsApiAdapterClass when bound, to pick adapters whose ClassName equals this
            /// adapter's full type name.
            /// </summary>
            public static Func<QUABERIX.Adapter.Quote.Adapter, bool> ApiAdapterFilter;
            /// <summary>
            /// A ThreadStart, so InitPinYin can run as the body of its own thread.
            /// </summary>
            public static ThreadStart InitPinYinAction;
            /// <summary>
            /// The three key filters test a KeyValuePair's Key against different string-table
            /// entries. The Value is never read.
            /// </summary>
            public static Predicate<KeyValuePair<string, string>> KeyFilter1;
            public static Predicate<KeyValuePair<string, string>> KeyFilter2;
            public static Predicate<KeyValuePair<string, string>> KeyFilter3;
            /// <summary>
            /// Matches markets whose status is SessionStatus.Unkown, as IsStatusNone shows.
            /// </summary>
            public static Func<MarketInfo, bool> StatusNoneFilter;
            public static Func<MarketInfo, bool> StatusOneFilter;
            public static Func<QuoteSnapshot, string> SnapshotMarketCodeSelector2;

            internal string GetMarketCode1(QuoteCode x)
            {
                return x.MarketCode;
            }

            internal string GetProdCode1(QuoteCode x)
            {
                return x.ProdCode;
            }

            internal string GetMarketCode2(QuoteCode x)
            {
                return x.MarketCode;
            }

            internal string GetProdCode2(QuoteCode x)
            {
                return x.ProdCode;
            }

            internal string GetMarketCode3(QuoteCode x)
            {
                return x.MarketCode;
            }

            internal string GetProdCode3(QuoteCode x)
            {
                return x.ProdCode;
            }

            internal int GetMatchStartIndex(QuoteSnapshot m)
            {
                return m.FilterTextMatchStartIndex;
            }

            internal string GetSnapshotProdCode(QuoteSnapshot m)
            {
                // The cast to QuoteCode gives the snapshot's product code. This holds only if
                // QuoteSnapshot converts to QuoteCode, and the code relies on that for both
                // snapshot selectors.
                return ((QuoteCode)m).ProdCode;
            }

            internal string GetSnapshotMarketCode(QuoteSnapshot x)
            {
                return ((QuoteCode)x).MarketCode;
            }

            internal string GetMarketCode4(QuoteCode x)
            {
                return x.MarketCode;
            }

            internal string GetProdCode4(QuoteCode x)
            {
                return x.ProdCode;
            }

            internal string GetMic1(QuoteCode c)
            {
                return c.Mic;
            }

            internal string GetProdCode5(QuoteCode c)
            {
                return c.ProdCode;
            }

            internal string GetProdCode6(QuoteCode c)
            {
                return c.ProdCode;
            }

            internal string GetProdCode7(QuoteCode c)
            {
                return c.ProdCode;
            }

            internal string GetProdCode8(QuoteCode c)
            {
                return c.ProdCode;
            }

            internal string GetProdCode9(QuoteCode c)
            {
                return c.ProdCode;
            }

            internal string GetProdCode10(QuoteCode c)
            {
                return c.ProdCode;
            }

            internal string GetProdCode11(QuoteCode c)
            {
                return c.ProdCode;
            }

            internal string GetMic2(QuoteCode c)
            {
                return c.Mic;
            }

            internal string GetProdCode12(QuoteCode c)
            {
                return c.ProdCode;
            }

            internal string GetMic3(QuoteCode c)
            {
                return c.Mic;
            }

            internal string GetProdCode13(QuoteCode c)
            {
                return c.ProdCode;
            }

            internal bool IsApiAdapterClass(QUABERIX.Adapter.Quote.Adapter x)
            {
                // The match is by exact, case-sensitive string equality on the full type name, so
                // a renamed or moved class would no longer match.
                return x.ClassName == "QUABERIX.QuoteAdapter.H5ApiImpl.ApiQuoteAdapter";
            }

            internal void InitPinYin()
            {
                PinYin.Init();
            }

            internal bool MatchesKey1(KeyValuePair<string, string> c)
            {
                // The expected key is looked up in FormatStrings.StringTable on every call, not
                // stored. Equality is ordinal string ==, and a null Key simply fails the test.
                return c.Key == FormatStrings.StringTable.GetString(3358);
            }

            internal bool MatchesKey2(KeyValuePair<string, string> c)
            {
                return c.Key == FormatStrings.StringTable.GetString(3572);
            }

            internal bool MatchesKey3(KeyValuePair<string, string> c)
            {
                return c.Key == FormatStrings.StringTable.GetString(3596);
            }

            internal bool IsStatusNone(MarketInfo x)
            {
                // The enum member is spelled Unkown in SessionStatus and must be used as it
                // stands.
                return x.Status == SessionStatus.Unkown;
            }

            /// <summary>
            /// The name says "One", but the test is for SessionStatus.Successed.
            /// </summary>
            internal bool IsStatusOne(MarketInfo x)
            {
                return x.Status == SessionStatus.Successed;
            }

            internal string GetSnapshotMarketCode2(QuoteSnapshot x)
            {
                return ((QuoteCode)x).MarketCode;
            }
        }

        /// <summary>
        /// Holds one market code so CreateQuoteCode can turn a bare product code into a QuoteCode
        /// for that market.
        /// </summary>
        private sealed class MarketContext
        {
            public string marketCode;

            internal QuoteCode CreateQuoteCode(string c)
            {
                // The product code goes first and the stored market code second. Each code passed
                // in is paired with the same market.
                return new QuoteCode(c, marketCode);
            }
        }

        /// <summary>
        /// 取实时债券估值数据
        /// </summary>
        private sealed class BondGscjNotifier
        {
            public Action<string, IList<BondGSCJSnapshot>> callback;
            public string marketCode;
            public ApiQuoteAdapter Adapter;

            /// <summary>
            /// The snapshots are fetched at the moment of the call, not when the fields are set.
            /// Callback and Adapter must be assigned first, or the call throws
            /// NullReferenceException.
            /// </summary>
            internal void NotifyBondGscj()
            {
                callback(marketCode, Adapter.GetGsCjBondSnapshots(marketCode));
            }
        }

        /// <summary>
        /// 实时券点包络订阅
        /// </summary>
        private sealed class BondQdbjSubscription
        {
            public string marketCode;
            public BondSubscribeThemeType themeType;
            public ApiQuoteAdapter Adapter;
            public SubscribeType subType;
            public object targetObj;

            internal void SubscribeTheme()
            {
                // If the market is not yet initialised, the method logs the market code and theme
                // type and returns. No subscribe result is raised in that case, so a listener gets
                // no reply.
                if (!MarketCatalog.MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
                {
                    QuoteAdapterLogger.Logger.LogInfo(string.Format(FormatStrings.StringTable.GetString(5586), marketCode, themeType), null);
                    return;
                }

                // The adapter's subscribe routine takes the registry's instrument id, not the
                // market code string.
                var htMarketCode = MarketCatalog.MarketRegistry.GetInstrumentId(marketCode);
                // The theme enum is passed as its integer value, and the returned int is reported
                // as the error number.
                var result = Adapter.SubscribeBondQdbj(subType, htMarketCode, (int)themeType);

                // Only one ProdInfo is reported, carrying just the market code and error number
                // with no product code. targetObj is returned so the listener can match the result
                // to its request.
                Adapter.RaiseOnReceiveSubscribeResult(Adapter, new SubscribeResultInfo
                {
                    ProdGroups = new List<SubscribeResultInfo.ProdInfo> {
                        new SubscribeResultInfo.ProdInfo {
                            MarketCode = marketCode,
                            ErrorNo = result,
                        },
                    },
                    SubscribeType = subType,
                    TargetObj = targetObj,
                });
            }
        }

        private sealed class BondGscjSubscription
        {
            public IList<QuoteCode> products;
            public ApiQuoteAdapter Adapter;
            public SubscribeType subType;
            public object targetObj;

            /// <summary>
            /// Subscribes a list of products in one call and reports one result entry per product.
            /// </summary>
            internal void SubscribeProducts()
            {
                // The factory holds the single error number, which every ProdInfo built below will
                // share.
                var factory = new ProdInfoFactory2();
                // The whole list is treated as belonging to the first product's market, and no
                // other product's market is checked. An empty list gives null here, and null goes
                // on to the status check.
                var marketId = products.FirstOrDefault()?.MarketCode;
                if (!MarketCatalog.MarketRegistry.IsCodeInStatus(marketId, MarketStatus.MKT_INITIALIZED))
                {
                    // The log message lists the market and every product code joined by a
                    // string-table separator. Then the method returns without raising any
                    // subscribe result.
                    QuoteAdapterLogger.Logger.LogInfo(FormatStrings.StringTable.GetString(5674) + marketId + FormatStrings.StringTable.GetString(3886) +
                        string.Join(FormatStrings.StringTable.GetString(474), products.Select(DelegateCache.ProdCodeSelector8 ?? (DelegateCache.ProdCodeSelector8 = DelegateCache.Instance.GetProdCode6))) +
                        FormatStrings.StringTable.GetString(3804), null);
                    return;
                }

                var htMarketId = MarketCatalog.MarketRegistry.GetInstrumentId(marketId);
                // One call covers every product code. For example, three codes in one market send
                // one request, and its single return value becomes the error number for all three.
                factory.result = Adapter.SubscribeBondGscj(subType, htMarketId,
                    products.Select(DelegateCache.ProdCodeSelector9 ?? (DelegateCache.ProdCodeSelector9 = DelegateCache.Instance.GetProdCode7)).ToList());

                Adapter.RaiseOnReceiveSubscribeResult(Adapter, new SubscribeResultInfo
                {
                    ProdGroups = products.Select(c => factory.CreateProdInfo(c)).ToList(),
                    SubscribeType = subType,
                    TargetObj = targetObj,
                });
            }
        }

        /// <summary>
        /// Shares one error number across the ProdInfo entries it builds. Set result before calling
        /// CreateProdInfo.
        /// </summary>
        private sealed class ProdInfoFactory2
        {
            public int result;

            /// <summary>
            /// Copies the product and market codes from the QuoteCode and adds the shared error
            /// number.
            /// </summary>
            internal SubscribeResultInfo.ProdInfo CreateProdInfo(QuoteCode c)
            {
                return new SubscribeResultInfo.ProdInfo
                {
                    ProdCode = c.ProdCode,
                    MarketCode = c.MarketCode,
                    ErrorNo = result,
                };
            }
        }

        /// <summary>
        /// 实时券点包络
        /// </summary>
        private sealed class BondQdbjNotifier
        {
            public Action<string, IList<BondQDBJSnapshot>> callback;
            public string marketCode;
            public ApiQuoteAdapter Adapter;

            /// <summary>
            /// Like NotifyBondGscj, the QDBJ snapshots for the market are read at call time and
            /// handed to the callback with the market code.
            /// </summary>
            internal void NotifyBondQdbj()
            {
                callback(marketCode, Adapter.GetQdbjBondSnapshots(marketCode));
            }
        }

        private sealed class MarketSubscribeContext
        {
            public string marketCode;
            public ApiQuoteAdapter Adapter;
            public SubscribeType subType;
            public object targetObj;

            /// <summary>
            /// Subscribes one whole market and reports the outcome as a single entry keyed by
            /// market code, much like BondQdbjSubscription.
            /// </summary>
            internal void SubscribeMarket()
            {
                // An uninitialised market is only logged. The method returns before any result is
                // raised.
                if (!MarketCatalog.MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
                {
                    QuoteAdapterLogger.Logger.LogInfo(FormatStrings.StringTable.GetString(5722) + marketCode + FormatStrings.StringTable.GetString(5778), null);
                    return;
                }

                var htMarketCode = MarketCatalog.MarketRegistry.GetInstrumentId(marketCode);
                // The literal 105 is passed through to the adapter routine unchanged.
                var result = Adapter.Interal_SubscribeUnitRemainAmountHq(subType, htMarketCode, 105);

                // The entry carries the market code and the adapter's return value, with no
                // product code.
                Adapter.RaiseOnReceiveSubscribeResult(Adapter, new SubscribeResultInfo
                {
                    ProdGroups = new List<SubscribeResultInfo.ProdInfo> {
                        new SubscribeResultInfo.ProdInfo {
                            MarketCode = marketCode,
                            ErrorNo = result,
                        },
                    },
                    SubscribeType = subType,
                    TargetObj = targetObj,
                });
            }
        }

        private sealed class BondQdbjSnapshotNotifier
        {
            public Action<BondQDBJSnapshot> callback;
            public ApiQuoteAdapter Adapter;
            public string prodCode;
            public string marketCode;

            /// <summary>
            /// Fetches a single product's QDBJ snapshot by product code and market code, and passes
            /// it to the callback.
            /// </summary>
            internal void NotifyBondQdbjSnapshot()
            {
                callback(Adapter.GetQdbjBondSnapshot(prodCode, marketCode));
            }
        }

        private sealed class CommodityMarketState
        {
            public string marketCode;
            public ApiQuoteAdapter Adapter;
            public SubscribeType subType;

            /// <summary>
            /// Unlike the reporting subscriptions, this one discards the adapter's return value and
            /// raises no subscribe result.
            /// </summary>
            internal void SubscribeMarketCodes()
            {
                if (!MarketCatalog.MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
                {
                    QuoteAdapterLogger.Logger.LogInfo(FormatStrings.StringTable.GetString(5806) + marketCode + FormatStrings.StringTable.GetString(5778), null);
                    return;
                }

                var htMarketCode = MarketCatalog.MarketRegistry.GetInstrumentId(marketCode);
                Adapter.Interal_SubscribeCommodityMarketHq(subType, htMarketCode);
            }
        }

        /// <summary>
        /// Despite the method name, this state calls the subscribe routine with subType passed
        /// through, and subType decides the action. The return value is ignored.
        /// </summary>
        private sealed class HSPostQuoteState
        {
            public string marketCode;
            public ApiQuoteAdapter Adapter;
            public SubscribeType subType;

            internal void UnsubscribeMarket()
            {
                if (!MarketCatalog.MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
                {
                    QuoteAdapterLogger.Logger.LogInfo(FormatStrings.StringTable.GetString(5868) + marketCode + FormatStrings.StringTable.GetString(5778), null);
                    return;
                }

                var htMarketCode = MarketCatalog.MarketRegistry.GetInstrumentId(marketCode);
                Adapter.Interal_SubscribeHSAllPostQuoteHq(subType, htMarketCode);
            }
        }

        /// <summary>
        /// Subscribes one product and routes incoming data to HKCommG10RecvMessage.
        /// </summary>
        private sealed class HKVCMSingleState
        {
            public QuoteCode productKey;
            public ApiQuoteAdapter Adapter;
            public SubscribeType subType;

            internal void SubscribeProduct()
            {
                // The market status is checked through the product's MarketCode. The log line
                // carries both market and product code.
                var marketId = productKey.MarketCode;
                if (!MarketCatalog.MarketRegistry.IsCodeInStatus(marketId, MarketStatus.MKT_INITIALIZED))
                {
                    QuoteAdapterLogger.Logger.LogInfo(FormatStrings.StringTable.GetString(5934) + marketId + FormatStrings.StringTable.GetString(3784) +
                        productKey.ProdCode + FormatStrings.StringTable.GetString(3804), null);
                    return;
                }

                // The same instrument id fills both market arguments of SubStock.
                int htMarketId = MarketCatalog.MarketRegistry.GetInstrumentId(marketId);
                int[] typeList = { 17 };
                // The count 1 matches the one entry in typeList. The type list is passed by ref,
                // so the callee may replace it, and it is built fresh for each call.
                Adapter.h5Adapter.SubStock(SubAttribute.SUBATTR_NEWONLY, ApiSubTypeHelper.ToSubAction(subType), htMarketId,
                    htMarketId, productKey.ProdCode, 1, ref typeList, new RecvStockInfo(Adapter.HKCommG10RecvMessage), true);
            }
        }

        private sealed class HKVCMListState
        {
            public IList<QuoteCode> productKeys;
            public ApiQuoteAdapter Adapter;
            public SubscribeType subType;

            /// <summary>
            /// Groups the products and sends one SubStockEx request per group, so each group's
            /// market is checked and subscribed independently.
            /// </summary>
            internal void SubscribeProductGroups()
            {
                // The grouping key is each QuoteCode's Mic, through GetMic2. That key then serves
                // as the market code for the status check and the instrument-id lookup.
                var groups = productKeys.GroupBy(DelegateCache.MicSelector1 ?? (DelegateCache.MicSelector1 = DelegateCache.Instance.GetMic2));
                foreach (var item in groups)
                {
                    var marketId = item.Key;
                    // A group whose market is not initialised is logged and skipped, and the
                    // remaining groups are still subscribed in this call.
                    if (!MarketCatalog.MarketRegistry.IsCodeInStatus(marketId, MarketStatus.MKT_INITIALIZED))
                    {
                        QuoteAdapterLogger.Logger.LogInfo(FormatStrings.StringTable.GetString(5934) + marketId + FormatStrings.StringTable.GetString(5972), null);
                        continue;
                    }

                    int htMarketId = MarketCatalog.MarketRegistry.GetInstrumentId(marketId);
                    // A fresh single-entry type list is made for each group, because it is passed
                    // by ref.
                    int[] typeList = { 17 };
                    // The group's product codes become an array. For example, three codes under
                    // one Mic go out as one SubStockEx call with a three-element array.
                    var codes = item.Select(DelegateCache.ProdCodeSelector14 ?? (DelegateCache.ProdCodeSelector14 = DelegateCache.Instance.GetProdCode12)).ToArray();
                    Adapter.h5Adapter.SubStockEx(SubAttribute.SUBATTR_NEWONLY, ApiSubTypeHelper.ToSubAction(subType), htMarketId,
                        htMarketId, codes, 1, ref typeList, new RecvStockInfo(Adapter.HKCommG10RecvMessage), true);
                }
            }
        }

        /// <summary>
        /// Subscribes one product for two data types and routes the data to RecvH5HKCAStockInfo,
        /// not the handler used by the VCM states.
        /// </summary>
        private sealed class HKCASSingleState
        {
            public QuoteCode productKey;
            public ApiQuoteAdapter Adapter;
            public SubscribeType subType;

            internal void SubscribeProductPair()
            {
                var marketId = productKey.MarketCode;
                if (!MarketCatalog.MarketRegistry.IsCodeInStatus(marketId, MarketStatus.MKT_INITIALIZED))
                {
                    QuoteAdapterLogger.Logger.LogInfo(FormatStrings.StringTable.GetString(6004) + marketId + FormatStrings.StringTable.GetString(3784) +
                        productKey.ProdCode + FormatStrings.StringTable.GetString(3804), null);
                    return;
                }

                var marketIdApi = MarketCatalog.MarketRegistry.GetInstrumentId(marketId);
                // The count 2 passed below matches the two entries in this type list. Both must
                // change together.
                int[] typeList = { 18, 160 };
                Adapter.h5Adapter.SubStock(SubAttribute.SUBATTR_NEWONLY, ApiSubTypeHelper.ToSubAction(subType), marketIdApi,
                    marketIdApi, productKey.ProdCode, 2, ref typeList, new RecvStockInfo(Adapter.RecvH5HKCAStockInfo), true);
            }
        }

        private sealed partial class HKCASListState
        {
            public IList<QuoteCode> productKeys;
            public ApiQuoteAdapter Adapter;
            public SubscribeType subType;
        }
    }
}
