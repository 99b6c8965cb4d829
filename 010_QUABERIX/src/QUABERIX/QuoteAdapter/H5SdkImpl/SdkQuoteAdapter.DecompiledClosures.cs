/*
 * These nested helper classes each hold the values that one method needs, so that method can run
 * later or be used as a predicate, as HasMatchingServer does by passing
 * SessionServerFinder.IsSessionServer to Any. One group runs an adapter query and hands the result
 * to a caller-supplied callback. Another group matches servers, sessions, markets and snapshots by
 * address, reference or code inside LINQ searches. The server-test classes update ServerInfo
 * objects from connect and error handlers and release a waiting thread through an AutoResetEvent.
 * ReceiveContext empties the adapter's record queue, builds transaction snapshots and publishes
 * them as L1 or L2 data. Every field must be set before its method is called.
 */
namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Threading;

    using QUABERIX.Adapter.Quote;
    using QUABERIX.Common.Models;
    using QUABERIX.QuoteAdapter.H5SdkImpl.Common;

    using AlnonexSDK = Alnonex.H5.SDK;
    using HSUCF.Log;

    public partial class SdkQuoteAdapter : VirtualQuoteBase
    {
        private sealed partial class KLineRangeRelateRequest
        {
            /// <summary>
            /// Fetches the K-lines synchronously in the calling thread, with fill type Invalid and
            /// null as the last argument, and then passes the product code, the type code and the
            /// resulting list to the callback.
            /// </summary>
            internal void InvokeKLineCallback()
            {
                callback(prodCode, typeCode, Adapter.GetKLinesByDateRange(prodCode, typeCode, period, mode, startDateTime, endDateTime, relateType, FillKlineType.Invalid, null));
            }
        }

        /// <summary>
        /// Works like the range request, but the relate type is always RelateType.Lme and the fill
        /// type comes from the fillKlineType field. The callback receives marketCode as its second
        /// argument.
        /// </summary>
        private sealed class KLineMarketRequest
        {
            public Action<string, string, IList<KLineInfo>> callback;
            public string prodCode;
            public string marketCode;
            public SdkQuoteAdapter Adapter;
            public KLinePeriod period;
            public RightRecoveryMode mode;
            public long startDateTime;
            public long endDateTime;
            public FillKlineType fillKlineType;

            internal void InvokeKLineByMarketCallback()
            {
                callback(prodCode, marketCode, Adapter.GetKLinesByDateRange(prodCode, marketCode, period, mode, startDateTime, endDateTime, RelateType.Lme, fillKlineType, null));
            }
        }

        private sealed class MarketInfoLookup
        {
            public Action<MarketInfo> callback;
            public SdkQuoteAdapter Adapter;
            public string mic;

            internal void DeliverFirstMarketInfo()
            {
                // Wraps the single mic in a one-item list and reuses the list lookup.
                // FirstOrDefault passes null to the callback when no market info is found.
                callback(Adapter.FindMarketInfos(new List<string>() { mic }).FirstOrDefault());
            }
        }

        private sealed class MarketInfoListRequest
        {
            public Action<IList<MarketInfo>> callback;
            public SdkQuoteAdapter Adapter;
            public List<string> mic;

            internal void DeliverMarketInfoList()
            {
                // Passes the whole mic list to FindMarketInfos unchanged and hands the result
                // straight to the callback.
                callback(Adapter.FindMarketInfos(mic));
            }
        }

        private sealed class ServerContext
        {
            public Server server;

            internal bool MatchesServer(Server c)
            {
                // Both the port and the IP must be equal. A null server field throws
                // NullReferenceException when it is dereferenced.
                return c.Port == server.Port && c.Ip == server.Ip;
            }
        }

        private sealed class ServerInfoRequest
        {
            public Action<ServerInfo> callback;
            public SdkQuoteAdapter Adapter;

            internal void DeliverServerInfo()
            {
                callback(Adapter.QueryServerInfo());
            }
        }

        private sealed class ServerSessionContext
        {
            public Server server;
            public SdkQuoteAdapter Adapter;

            internal bool MatchesSessionServerIpPort(AlnonexSDK.ISession x)
            {
                // Only the session's first configured address, at index 0, is compared. Other
                // addresses in the session options are ignored.
                return x.Options.GetServerIp(0) == server.Ip && x.Options.GetServerPort(0) == server.Port;
            }

            /// <summary>
            /// A session matches when its quote level tag equals server.QuoteLevel as an int and
            /// its first address appears anywhere in the adapter's Servers list. That address does
            /// not have to equal the address of this context's own server.
            /// </summary>
            internal bool HasMatchingServer(AlnonexSDK.ISession x)
            {
                // A separate finder object carries the session into the predicate that Any calls
                // once for each server.
                var finder = new SessionServerFinder();
                finder.Session = x;
                return finder.Session.QuoteLevelTag == (int)server.QuoteLevel && Adapter.quoteAdapter.Servers.Any(finder.IsSessionServer);
            }
        }

        private sealed class SessionServerFinder
        {
            public AlnonexSDK.ISession Session;

            internal bool IsSessionServer(Server y)
            {
                return y.Ip == Session.Options.GetServerIp(0) && y.Port == Session.Options.GetServerPort(0);
            }
        }

        private sealed class SessionLookup
        {
            /// <summary>
            /// Used to find the dictionary key under which a given session is stored.
            /// </summary>
            public AlnonexSDK.ISession sessionObj;

            internal bool MatchesSessionValue(KeyValuePair<string, AlnonexSDK.ISession> x)
            {
                // Compares by reference, because == on an interface type can't be overloaded, so
                // only the same session object matches.
                return x.Value == sessionObj;
            }
        }

        private sealed class BackupSessionMatchContext
        {
            public AlnonexSDK.ISession sessionObj;

            internal bool MatchesSessionEntry(KeyValuePair<string, AlnonexSDK.ISession> x)
            {
                return x.Value == sessionObj;
            }
        }

        /// <summary>
        /// Handlers for testing one server: the connect handler marks the server online and records
        /// its delay and load, the error handler marks it offline, and the finish handler sets the
        /// event. Each handler returns 0.
        /// </summary>
        private sealed class DummyServerTester
        {
            public ServerInfo dummyServer;
            public AutoResetEvent serverTestEvent;

            internal int SetDummyServerOnline(AlnonexSDK.Endpoint endpoint, int delay, int load)
            {
                dummyServer.IsConnected = true;
                dummyServer.IsAlive = true;
                dummyServer.Delay = delay;
                dummyServer.Load = load;
                return 0;
            }

            internal int SetDummyServerOffline(AlnonexSDK.Endpoint endpoint, AlnonexSDK.VelocimetryErrorNo errorNo)
            {
                dummyServer.IsConnected = false;
                // Delay and Load keep their previous values when the test fails.
                dummyServer.IsAlive = false;
                return 0;
            }

            internal int SignalServerTest()
            {
                // Releases a thread that is waiting on the event for the test to finish.
                serverTestEvent.Set();
                return 0;
            }
        }

        private sealed class MultiServerTestContext
        {
            public List<ServerInfo> dummyServers;
            public AutoResetEvent serverTestEvent;

            /// <summary>
            /// Finds the ServerInfo whose IP and port equal the endpoint's. Endpoints that have no
            /// matching entry are ignored.
            /// </summary>
            internal int MarkServerOnline(AlnonexSDK.Endpoint endpoint, int delay, int load)
            {
                var matcher = new EndpointConnectMatcher();
                matcher.endpoint = endpoint;
                // FirstOrDefault updates only the first entry when several entries share the same
                // address.
                var x = dummyServers.FirstOrDefault(matcher.MatchesEndpoint);
                if (x != null)
                {
                    x.IsConnected = true;
                    x.IsAlive = true;
                    x.Delay = delay;
                    x.Load = load;
                }
                return 0;
            }

            internal int MarkServerOffline(AlnonexSDK.Endpoint endpoint, AlnonexSDK.VelocimetryErrorNo errorNo)
            {
                var matcher = new EndpointDisconnectMatcher();
                matcher.endpoint = endpoint;
                var x = dummyServers.FirstOrDefault(matcher.MatchesEndpointForDisconnect);
                if (x != null)
                {
                    x.IsConnected = false;
                    x.IsAlive = false;
                }

                return 0;
            }

            /// <summary>
            /// Called once after the whole batch has been tested, so the waiting thread is released
            /// only once.
            /// </summary>
            internal int SignalServerTestsDone()
            {
                serverTestEvent.Set();
                return 0;
            }
        }

        private sealed class EndpointConnectMatcher
        {
            public AlnonexSDK.Endpoint endpoint;

            /// <summary>
            /// The IP and the port must both be equal. The disconnect matcher below applies the
            /// same rule.
            /// </summary>
            internal bool MatchesEndpoint(ServerInfo x)
            {
                return x.IP == endpoint.IP && x.Port == endpoint.Port;
            }
        }

        private sealed class EndpointDisconnectMatcher
        {
            public AlnonexSDK.Endpoint endpoint;

            internal bool MatchesEndpointForDisconnect(ServerInfo x)
            {
                return x.IP == endpoint.IP && x.Port == endpoint.Port;
            }
        }

        private sealed class OptionIVTrendRequest
        {
            public Action<string, string, IList<OptionIVTrendInfo>> callback;
            public string prodCode;
            public string typeCode;
            public SdkQuoteAdapter Adapter;
            public int startDate;
            public int endData;

            internal void DeliverOptionIVTrend()
            {
                // Passes startDate and endData through unchanged, and the callback receives the
                // product and type codes together with the trend list.
                callback(prodCode, typeCode, Adapter.FetchOptionIVTrends(prodCode, typeCode, startDate, endData));
            }
        }

        private sealed class ReceiveContext
        {
            public AlnonexSDK.ISession session;
            public SdkQuoteAdapter Adapter;
            public AlnonexSDK.IHsCommMessage response;
            public Amib.Threading.Func<bool> Condition;

            /// <summary>
            /// Both session matchers compare dictionary values to the captured session by
            /// reference.
            /// </summary>
            internal bool MatchesSessionKey(KeyValuePair<string, AlnonexSDK.ISession> x)
            {
                return x.Value == session;
            }

            internal bool MatchesSessionValueEntry(KeyValuePair<string, AlnonexSDK.ISession> x)
            {
                return x.Value == session;
            }

            /// <summary>
            /// Empties the record queue. For each record it takes the product code from item 48 and
            /// the market code from item 167, then finds a snapshot to get the price scale and hand
            /// size, parses every sub-record of group 20134 into a TranscationInfo, and publishes
            /// one TranscationSnap per record.
            /// </summary>
            internal bool ProcessPendingRecords()
            {
                while (Adapter.recordQueue.Count > 0)
                {
                    AlnonexSDK.IRecord record = Adapter.recordQueue.Dequeue();
                    var productCode = record.GetItem(48).GetString(0);
                    var marketCode = record.GetItem(167).GetString(0);
                    // These defaults apply when no market info is found. For example, a snapshot
                    // with PriceScale 100 and SharesPerHand 0 gives priceTick 100, while
                    // sharesPerHand stays at 100.
                    int priceTick = 1000;
                    int sharesPerHand = 100;
                    var quoteSnapshot = Adapter.CachedData.GetQuoteSnapshot(marketCode, productCode);
                    if (quoteSnapshot == null)
                    {
                        // When the cache misses, a snapshot is requested from the adapter.
                        quoteSnapshot = Adapter.GetSnapshot(productCode, marketCode, null, null);
                    }
                    IRecordParseHelper.UpdateMarketInfo(quoteSnapshot);
                    if (quoteSnapshot == null || quoteSnapshot.MarketInfo == null)
                    {
                        // The message says that no market info was found for the contract, and
                        // gives the code and mic.
                        string by = string.Format("合约中没有查到市场信息:code={0},mic={1}", productCode, marketCode);
                        // The method names of the current stack frames are joined into the log
                        // context. Processing then goes on with the default tick and hand size.
                        QuoteAdapterLogger.Logger.LogError(by, string.Join("", from frame in new StackTrace().GetFrames() select frame.GetMethod().Name));
                    }
                    else
                    {
                        priceTick = quoteSnapshot.MarketInfo.PriceScale;
                        if (quoteSnapshot.SharesPerHand != 0)
                        {
                            sharesPerHand = quoteSnapshot.SharesPerHand;
                        }
                    }
                    var info = new TranscationSnap(productCode, marketCode);
                    var group = record.GetGroup(20134);
                    for (int i = 0; i < group.RecordCount; i++)
                    {
                        var subRecord = group.GetRecord(i);
                        // Each sub-record is parsed with the same priceTick and sharesPerHand that
                        // were chosen for its record.
                        TranscationInfo transcationInfo = Adapter.ParseTranscationInfo(subRecord, priceTick, sharesPerHand);
                        info.Transcations.Add(transcationInfo);
                    }
                    // The function ID comes from the captured response, not from the record, so
                    // every record in one drain is sent to the same publisher: 3003 goes to L2,
                    // and any other ID goes to L1.
                    if (response.FunctionID == 3003)
                    {
                        Adapter.ForwardL2TranscationPublish(Adapter, info);
                    }
                    else
                    {
                        Adapter.ForwardL1TranscationPublish(Adapter, info);
                    }
                }
                // The result is always false, and the queue is empty when the method returns.
                return false;
            }
        }

        private sealed class TickListRequest
        {
            public Action<string, string, IList<TickInfo>> callback;
            public string prodCode;
            public string typeCode;
            public SdkQuoteAdapter Adapter;
            public int date;
            public int startIndex;
            public SearchDirection direction;
            public int count;

            internal void DeliverTickList()
            {
                // The business type is always Combination. The other query arguments come from the
                // fields.
                callback(prodCode, typeCode, Adapter.GetTicks(prodCode, typeCode, date, startIndex, direction, count, BusinessType.Combination));
            }
        }

        /// <summary>
        /// Matches either a ServerInfo or a BackupConnect. In both cases the IP and the port must
        /// be equal.
        /// </summary>
        private sealed class BackupConnectMatcher
        {
            public string ip;
            public int port;
            public Predicate<BackupConnect> Predicate;

            internal bool MatchesServerInfo(ServerInfo x)
            {
                return x.IP == ip && x.Port == port;
            }

            internal bool MatchesBackupConnect(BackupConnect c)
            {
                return c.IP == ip && c.Port == port;
            }
        }

        private sealed class MarketClearRequest
        {
            public string mic;
            public SdkQuoteAdapter Adapter;

            internal void ClearMarketInfo()
            {
                // Passes the stored mic to SubscribeAllMarkets; the method does nothing else.
                Adapter.SubscribeAllMarkets(mic);
            }
        }

        private sealed class MarketFilterState
        {
            public string mic;

            /// <summary>
            /// A case-sensitive prefix test: a mic of "AB" matches "ABC". An empty mic matches
            /// every string, and a null argument throws.
            /// </summary>
            internal bool StartsWithMic(string c)
            {
                return c.StartsWith(mic);
            }
        }

        private sealed class FinanceMarketState
        {
            public string financeMic;
        }

        /// <summary>
        /// The finance mic is read from a shared holder at match time, so a change made to the
        /// holder later affects later matches. A market matches only when both its mic and its
        /// block code are equal.
        /// </summary>
        private sealed class BlockMarketState
        {
            public string blockCode;
            public FinanceMarketState FinanceHolder;

            internal bool MatchesMarketBlock(MarketInfo x)
            {
                return x.Mic == FinanceHolder.financeMic && x.BlockCode == blockCode;
            }
        }

        private sealed class ExchangeConnectionLoop
        {
            public ServerInfo svrInfos;
            public SdkQuoteAdapter Adapter;

            /// <summary>
            /// For each exchange on the server, loads the market info and the product list, loads
            /// snapshots only for one market named by a resource string, and then forwards the
            /// market-initialized event.
            /// </summary>
            internal void ConnectExchanges()
            {
                foreach (var mic in svrInfos.Exchanges)
                {
                    try
                    {
                        Adapter.LoadMarketInfo(mic.Mic);
                        Adapter.LoadProductList(new QuoteCode() { MarketCode = mic.Mic }, true, true);
                        if (mic.Mic == ResourceStrings.ResourceTable.GetString(9682))
                        {
                            Adapter.LoadProductSnapshots();
                        }
                        Adapter.ForwardMarketInitialized(Adapter, svrInfos, mic);
                    }
                    catch (Exception ex)
                    {
                        // An exception for one exchange is logged and the loop moves on to the
                        // next exchange. The initialized event is not forwarded for the exchange
                        // that failed.
                        QuoteAdapterLogger.Logger.LogException(ex, string.Concat(ResourceStrings.ResourceTable.GetString(20682), mic.Mic, ResourceStrings.ResourceTable.GetString(20806)), default(HSLogLevel));
                    }
                }
            }
        }

        private sealed class ExchangeBestPriceMatcher
        {
            public BusinessType businessType;

            internal bool MatchesBestPriceBusinessType(ExchangeBestPriceData c)
            {
                // The business type is cast to int because the data stores it as an integer. The
                // filter below uses the same rule.
                return c.BusinessType == (int)businessType;
            }
        }

        private sealed class ExchangeBestPriceFilter
        {
            public BusinessType businessType;

            internal bool MatchesBestPriceFilterBusinessType(ExchangeBestPriceData c)
            {
                return c.BusinessType == (int)businessType;
            }
        }

        private sealed class MarketMicMatcher
        {
            public string mic;

            internal bool MatchesMarketMic(MarketInfo c)
            {
                // Both sides are trimmed, so " X " equals "X". A null Mic on either side throws.
                return c.Mic.Trim() == mic.Trim();
            }
        }

        private sealed class MinuteTickRequest
        {
            public Action<string, string, IList<TickInfo>> callback;
            public string prodCode;
            public string typeCode;
            public SdkQuoteAdapter Adapter;
            public int date;
            public int startMin;
            public int endMin;
            public int count;

            internal void DeliverTickRange()
            {
                // Requests the ticks between startMin and endMin on the given date, with at most
                // count items, and passes them to the callback.
                callback(prodCode, typeCode, Adapter.GetTickHistory(prodCode, typeCode, date, startMin, endMin, count));
            }
        }

        private sealed class RangeTickRequest
        {
            public Action<string, string, IList<TickInfo>> callback;
            public string prodCode;
            public string marketCode;
            public SdkQuoteAdapter Adapter;
            public long startDate;
            public long endDate;
            public BusinessType businessType;

            internal void DeliverTicksByDate()
            {
                // The start and end values are longs and are passed through unchanged together
                // with the business type.
                callback(prodCode, marketCode, Adapter.GetTicksByRange(prodCode, marketCode, startDate, endDate, businessType));
            }
        }

        private sealed class CsvLineState
        {
            public string[] itemArray;

            internal bool MatchesFirstItem(QuoteSnapshot c)
            {
                // Compares the snapshot's product code with the first field of the split line. An
                // empty itemArray throws IndexOutOfRangeException.
                return ((QuoteCode)c).ProdCode == itemArray[0];
            }
        }

        private sealed class ProductInfoState
        {
            public string prodCode;
            public Func<QuoteSnapshot, bool> FirstMatcher;
            public Func<QuoteSnapshot, bool> SecondMatcher;

            internal bool MatchesProdCode(QuoteSnapshot c)
            {
                // Both product-code matchers test for plain equality of ProdCode with the stored
                // code.
                return ((QuoteCode)c).ProdCode == prodCode;
            }

            internal bool MatchesProdCodeSnapshot(QuoteSnapshot c)
            {
                return ((QuoteCode)c).ProdCode == prodCode;
            }
        }

        private sealed class InitMarketCodeMatcher
        {
            public QuoteCode quoteCode;

            internal bool MatchesInitMarketCode(InitMarketCodeRequestMessage c)
            {
                // When quoteCode is null the right side is null, so only requests whose MarketCode
                // is null match.
                return c.MarketCode == quoteCode?.MarketCode;
            }
        }
    }
}
