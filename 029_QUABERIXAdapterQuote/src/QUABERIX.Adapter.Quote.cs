/*
 * Fills the shared CachedData with extra product entries, wires and connects the sub-adapters,
 * drives market data initialization and tears everything down. LoadShortCuts and MergeOldNames add
 * synthetic QuoteSnapshot entries to market groups that they create on first use, and
 * ProcessDerivativesAndWarrants copies derivative details onto cached underlying snapshots.
 * RegisterAllEvents hands each configured sub-adapter the same CachedData and routes its events to
 * this adapter's handlers, and ConnectSubAdapters then connects them. Connect moves Status from
 * ServerConnecting to ServerConnected and then connects the sub-adapters. InitData uses Status to
 * block a second run while one is in progress, and Dispose unhooks the handlers, clears
 * ConfigManager's collections and nulls ConfigManager.
 */
using System.Linq;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.QuoteCommon;

namespace QUABERIX.Adapter.Quote {
    public partial class QuoteAdapter : IQuoteAdapter, IQuoteBase {
        /// <summary>
        /// Turns each keyboard-wizard shortcut returned by the static query delegate into a
        /// QuoteSnapshot and adds it to one market group in CachedData. A ConcurrentBag accepts
        /// duplicates, so every call adds a fresh copy of each shortcut.
        /// </summary>
        private void LoadShortCuts() {
            // With no query delegate attached, or when it returns null, nothing is added.
            if (QUABERIX.Common.Models.KeyBoardWizardShortCutsHandler.OnQueryKeyBoardWizardShortCutsHandler != null) {
                var wizardWordCuts = QUABERIX.Common.Models.KeyBoardWizardShortCutsHandler.OnQueryKeyBoardWizardShortCutsHandler();
                if (wizardWordCuts == null) return;
                foreach (var item in wizardWordCuts) {
                    QuoteSnapshot quoteSnapshot = new QUABERIX.Common.Models.QuoteSnapshot() {
                        ProdCode = item.Code,
                        Name = item.Name,
                        MarketCode = jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1924),
                        MarketName = jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1946),
                        PinYinSpelling = item.PinYinSpelling
                    };
                    // The group is looked up again for every item. Only the first item creates it;
                    // later items find the stored group and add to it directly.
                    MarketSnap marketsnap = CachedData.GetMarketSnap(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1924));
                    if (marketsnap != null) {
                        marketsnap.ProductGrp.Add(quoteSnapshot);
                    } else {
                        // A new group gets its own ConcurrentBag, so the Add calls below never see
                        // a null ProductGrp.
                        marketsnap = new QUABERIX.Common.Models.MarketSnap() {
                            MicAbbr = jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1956),
                            ProductGrp = new System.Collections.Concurrent.ConcurrentBag<QUABERIX.Common.Models.QuoteSnapshot>()
                        };
                        marketsnap.ProductGrp.Add(quoteSnapshot);
                        // It is stored under the same yc9IOOUITa(1924) key used for the lookup and
                        // for MarketCode, so the next iteration finds it.
                        CachedData.AddOrUpdateMarketSnap(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1924), marketsnap);
                    }
                }
            }
        }

        /// <summary>
        /// For each derivative/warrant product, writes the derivative's code, market code and name
        /// onto the cached snapshot of its first underlying. It may also append a suffix to the
        /// underlying's name.
        /// </summary>
        private void ProcessDerivativesAndWarrants() {
            // The second market key is tried only when the first lookup returns null, not when it
            // returns an empty list.
            var productList = GetUnderlyingCodesByMarket(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1876), QUABERIX.Common.Models.UnderlyingType.DW_C);
            if (productList == null) productList = GetUnderlyingCodesByMarket(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1888), QUABERIX.Common.Models.UnderlyingType.DW_C);
            if (productList == null) return;
            foreach (var proddev in productList) {
                // Products without underlying codes cannot be linked and are skipped.
                if (proddev.UnderlyingCodeArray == null || proddev.UnderlyingCodeArray.Count <= 0) {
                    continue;
                }
                // Both snapshots must already be in CachedData. If the derivative is missing the
                // product is skipped, and if the underlying is missing nothing changes.
                var qsDerivative = CachedData.GetQuoteSnapshot(proddev.HqTypeCode, proddev.ProdCode);
                if (qsDerivative == null) continue;

                // Only element 0 of UnderlyingCodeArray is used. When several derivatives share
                // one underlying, the last one in productList overwrites these fields.
                var qsUnderlying = CachedData.GetQuoteSnapshot(proddev.UnderlyingCodeArray[0].HqTypeCode, proddev.UnderlyingCodeArray[0].Underlying);
                if (qsUnderlying != null) {
                    long specialMarker = 0;
                    // An unparsable or null SpecialMarker leaves specialMarker at 0, so the bit
                    // test below fails and the name is untouched.
                    long.TryParse(qsUnderlying.SpecialMarker, out specialMarker);
                    // 32L << 46 equals 1L << 51, a mask for bit 51 (value 2251799813685248). For
                    // example, a SpecialMarker of "2251799813685248" passes the test. The Contains
                    // check keeps repeated runs from appending the suffix twice.
                    if ((specialMarker & (32L << 46)) > 0 && !qsUnderlying.Name.Contains(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1900))) {
                        qsUnderlying.Name += jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1910);
                    }
                    // The link is written onto the underlying snapshot, so its Underlying fields
                    // end up holding the derivative's code, market code and name.
                    qsUnderlying.Underlying = qsDerivative.ProdCode;
                    qsUnderlying.UnderlyingHQTypeCode = qsDerivative.MarketCode;
                    qsUnderlying.UnderlyingName = qsDerivative.Name;
                }
            }
        }

        /// <summary>
        /// Reads a static JSON file of former security names. For each cached product found in it,
        /// adds one extra snapshot per non-empty old name, keeping the current code and market
        /// code. These go into a separate market group in CachedData.
        /// </summary>
        private void MergeOldNames() {
            // Flattens every non-null ProductGrp into one dictionary keyed by ProdCode, after
            // _CACHSnapDataComparer removes duplicates. ToDictionary throws if two remaining
            // snapshots share a ProdCode or one has a null ProdCode. That happens before any try
            // block, so the exception reaches the caller.
            var mergeProductDict = CachedData.GetAllMaketSnaps().Where(item => item != null && item.ProductGrp != null)
                .SelectMany(item => item.ProductGrp)
                .Where(item => item != null).Distinct(new _CACHSnapDataComparer())
                .ToDictionary(item => item.ProdCode);
            if (mergeProductDict == null) return;

            QUABERIX.Common.Models.StaticFileInfo staticFile = null;
            try {
                // The three -1 arguments are passed through unchanged to GetStaticFile.
                staticFile = GetStaticFile(QUABERIX.Common.Models.FileType.Common,
                    jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1660),
                    -1,
                    -1,
                    -1);
            } catch (System.Exception ex) {
                // A failed fetch is only logged with its stack trace. staticFile stays null and
                // the method returns on the next line.
                QuoteAdapterLogger.Logger.LogError(string.Format(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1784), jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1802), ex.StackTrace),
                    jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1690));
            }
            if (staticFile == null) return;

            try {
                // Parsing and merging sit inside a catch-all with an empty body. Any exception,
                // such as invalid JSON or a null OldNameInfo, stops the remaining entries without
                // a log entry. Snapshots added before that point stay in the cache.
                QuotePreNameModel nameLinkInfoList = Newtonsoft.Json.JsonConvert.DeserializeObject<QUABERIX.Common.Models.QuotePreNameModel>(staticFile.OriginalData);
                // A missing resultset or content list means there is nothing to merge.
                if (nameLinkInfoList == null || nameLinkInfoList.resultset == null || nameLinkInfoList.resultset.content == null) return;

                foreach (var info in nameLinkInfoList.resultset.content) {
                    // Entries whose SecuCode matches no cached product are ignored, so old names
                    // are only added for products already loaded.
                    if (mergeProductDict.ContainsKey(info.SecuCode)) {
                        var mainSnapshot = mergeProductDict[info.SecuCode];
                        if (mainSnapshot != null) {
                            // Each non-empty OldNameAbbr yields its own snapshot. A product with
                            // three old names gets three entries sharing its ProdCode and
                            // MarketCode.
                            foreach (var item in info.OldNameInfo) {
                                if (!string.IsNullOrEmpty(item.OldNameAbbr)) {
                                    var snapshot = new QUABERIX.Common.Models.QuoteSnapshot() {
                                        MarketCode = mainSnapshot.MarketCode,
                                        ProdCode = info.SecuCode,
                                        Name = item.OldNameAbbr,
                                        MarketName = jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1826),
                                    };
                                    // As in LoadShortCuts, the target group is created with a new
                                    // ConcurrentBag on first use and found on later lookups.
                                    // Running this method twice adds every old name again.
                                    var market = CachedData.GetMarketSnap(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1834));
                                    if (market != null) {
                                        market.ProductGrp.Add(snapshot);
                                    } else {
                                        market = new QUABERIX.Common.Models.MarketSnap() {
                                            MicAbbr = jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1852),
                                            ProductGrp = new System.Collections.Concurrent.ConcurrentBag<QUABERIX.Common.Models.QuoteSnapshot>()
                                        };
                                        market.ProductGrp.Add(snapshot);
                                        CachedData.AddOrUpdateMarketSnap(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1834), market);
                                    }
                                }
                            }
                        }
                    }
                }
            } catch {
            }
        }

        /// <summary>
        /// Forwards the sub-adapter's connected notification to this adapter's subscribers. The
        /// null check covers the case where nobody has subscribed.
        /// </summary>
        private void adapter_OnConnected(object sender, QUABERIX.Common.Models.ServerInfo serverInfo, QUABERIX.Common.Models.SessionStatus sessionStatus) {
            if (connectedHandlers != null) connectedHandlers(sender, serverInfo, sessionStatus);
        }

        /// <summary>
        /// Calls InitData with its default timeout of -1, so the reload runs on the thread pool and
        /// the event source is not blocked. The call is ignored while another initialization is
        /// running.
        /// </summary>
        private void InitData_OnResetInitMarketProductDatas(object sender, System.Collections.Generic.List<string> marketCodeList) {
            InitData(marketCodeList);
        }

        /// <summary>
        /// Prepares every configured sub-adapter. Each one gets this adapter's CachedData and is
        /// initialized with the shared config before its events are wired.
        /// </summary>
        private void RegisterAllEvents() {
            if (ConfigManager.AdapterConfigKeys == null || ConfigManager.AdapterConfigKeys.Count == 0) return;
            foreach (var key in ConfigManager.AdapterConfigKeys) {
                // Every key in AdapterConfigKeys is expected to have an entry in Adapters.
                var adapter = ConfigManager.Adapters[key];
                // Sharing one CachedData instance lets sub-adapter updates and the snapshots added
                // in this file land in the same cache.
                adapter.CachedData = CachedData;
                adapter.Init(ConfigManager.Config);

                // Every handler is removed before it is added, so repeated calls leave each
                // handler attached once instead of stacking duplicates. Removing a handler that
                // was never attached does nothing for ordinary delegate events.
                adapter.OnQuoteInitialized -= adapter_OnQuoteInitialized;
                adapter.OnSessionStatusChanged -= adapter_OnSessionStatusChanged;
                adapter.OnServerStatusChanged -= adapter_OnServerStatusChanged;
                adapter.OnPublished -= QuoteAdapter_OnPublished;
                adapter.OnPrePostQuotePublished -= QuoteAdapter_OnPrePostQuotePublished;
                adapter.OnNoticePublished -= QuoteAdapter_OnNoticePublished;
                adapter.OnBankHQPublished -= QuoteAdapter_OnBankHQPublished;
                adapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
                adapter.OnL2LoginOut -= QuoteAdapter_OnL2LoginOut;
                adapter.OnL2TranscationPublish -= QuoteAdapter_OnL2TranscationPublish;
                adapter.OnL2OrderPublish -= QuoteAdapter_OnL2OrderPublish;
                adapter.OnResetInitMarketProductDatas -= InitData_OnResetInitMarketProductDatas;
                adapter.OnConnected -= adapter_OnConnected;
                adapter.OnReceiveSubscribeResult -= QuoteAdapter_OnReceiveSubscribeResult;
                adapter.OnUserAuthChanged -= QuoteAdapter_OnUserAuthChanged;
                adapter.OnL1TranscationPublish -= QuoteAdapter_OnL1TranscationPublish;
                adapter.OnL1OrderPublish -= QuoteAdapter_OnL1OrderPublish;
                adapter.OnBondQDBJPublished -= QuoteAdapter_OnBondQDBJPublished;
                adapter.OnGSQDBJPublished -= HandOnGSQDBJPublished;
                adapter.OnBondGSCJPublished -= QuoteAdapter_OnBondGSCJPublished;
                adapter.OnNewBondMktOrderPublished -= adapter_OnNewBondMktOrderPublished;
                adapter.OnNewBondTranscationInfoPublished -= QuoteAdapter_OnNewBondTranscationInfoPublished;
                adapter.OnCommodityOrderPublished -= QuoteAdapter_OnCommodityOrderPublished;
                adapter.OnHSPostQuotePublished -= QuoteAdapter_OnHSPostQuotePublished;
                adapter.OnHKVCMQuotePublished -= Pub_OnHKVCMQuotePublished;
                adapter.OnHKCASQuotePublished -= QuoteAdapter_OnHKCASQuotePublished;
                adapter.OnParsingExceptionOccurred -= QuoteAdapter_OnParsingExceptionOccurred;
                adapter.OnRemainAmountPublished -= adapter_OnRemainAmountPublished;
                // The add list mirrors the remove list above. A new event needs a line in both
                // lists and in Dispose.
                adapter.OnConnected += adapter_OnConnected;
                adapter.OnQuoteInitialized += adapter_OnQuoteInitialized;
                adapter.OnPrePostQuotePublished += new OnPrePostQuotePublishedEventHandler(QuoteAdapter_OnPrePostQuotePublished);
                adapter.OnSessionStatusChanged += new OnSessionStatusChangedEventHandler(adapter_OnSessionStatusChanged);
                adapter.OnServerStatusChanged += new OnServerStatusChangedEventHandler(adapter_OnServerStatusChanged);
                adapter.OnPublished += new OnQuotePublishedEventHandler(QuoteAdapter_OnPublished);
                adapter.OnBankHQPublished += new OnBankHQPublishedEventHandler(QuoteAdapter_OnBankHQPublished);
                adapter.OnMarketInitialized += new OnMarketInitializedEventHandler(QuoteAdapter_OnMarketInitialized);
                adapter.OnL2LoginOut += new OnL2LoginOutEventHandler(QuoteAdapter_OnL2LoginOut);
                adapter.OnL2TranscationPublish += new OnL2TranscationPublishEventHandler(QuoteAdapter_OnL2TranscationPublish);
                adapter.OnL2OrderPublish += new OnL2OrderPublishEventHandler(QuoteAdapter_OnL2OrderPublish);
                adapter.OnResetInitMarketProductDatas += InitData_OnResetInitMarketProductDatas;
                adapter.OnNoticePublished += QuoteAdapter_OnNoticePublished;
                adapter.OnReceiveSubscribeResult += QuoteAdapter_OnReceiveSubscribeResult;
                adapter.OnUserAuthChanged += QuoteAdapter_OnUserAuthChanged;
                adapter.OnL1TranscationPublish += QuoteAdapter_OnL1TranscationPublish;
                adapter.OnL1OrderPublish += QuoteAdapter_OnL1OrderPublish;
                adapter.OnBondQDBJPublished += QuoteAdapter_OnBondQDBJPublished;
                adapter.OnGSQDBJPublished += HandOnGSQDBJPublished;
                adapter.OnBondGSCJPublished += QuoteAdapter_OnBondGSCJPublished;
                adapter.OnNewBondMktOrderPublished += adapter_OnNewBondMktOrderPublished;
                adapter.OnRemainAmountPublished += adapter_OnRemainAmountPublished;
                adapter.OnNewBondTranscationInfoPublished += QuoteAdapter_OnNewBondTranscationInfoPublished;
                adapter.OnCommodityOrderPublished += QuoteAdapter_OnCommodityOrderPublished;
                adapter.OnHSPostQuotePublished += QuoteAdapter_OnHSPostQuotePublished;
                adapter.OnHKVCMQuotePublished += Pub_OnHKVCMQuotePublished;
                adapter.OnHKCASQuotePublished += QuoteAdapter_OnHKCASQuotePublished;
                adapter.OnParsingExceptionOccurred += QuoteAdapter_OnParsingExceptionOccurred;
            }
        }

        /// <summary>
        /// Connects each configured sub-adapter in key order. The timeout is always 10 here,
        /// whatever value was passed to Connect.
        /// </summary>
        private void ConnectSubAdapters() {
            if (ConfigManager.AdapterConfigKeys == null || ConfigManager.AdapterConfigKeys.Count == 0) return;
            foreach (var key in ConfigManager.AdapterConfigKeys) {
                // A Connect exception from one sub-adapter ends the loop, and later adapters stay
                // unconnected.
                ConfigManager.Adapters[key].Connect(10);
            }
        }

        /// <summary>Connects to the server.</summary>
        /// <param name="configFile">The path of configure file.</param>
        /// <param name="timeout">
        ///  The timeout value, in microseconds. A timeout of zero means this instance will NOT be connected until the Connect() was called explicitly.
        ///  A timeout of -1 means to wait indefinitely.
        /// </param>
        public void Connect(string configFile, int timeout = 10) {
            // Init must run first so that ConfigManager holds the quote base and sub-adapters that
            // Connect(timeout) uses.
            Init(configFile);
            Connect(timeout);
        }

        /// <summary>
        /// Connects to the servers and init market productes.
        /// </summary>
        /// <param name="timeout">The timeout to wait connected, less than or equals 0 indicates a sync call with no time limit.</param>
        /// <exception cref="T:QUABERIX.Common.Models.NoAvaillableServerException">Thrown when no available server found.</exception>
        /// <exception cref="T:System.TimeoutException">Thrown when a connect timeout occurs.</exception>
        public void Connect(int timeout = 10) {
            // Status is ServerConnecting while the main quote base connects. If that Connect
            // throws, Status stays ServerConnecting and no sub-adapter is connected.
            this.Status = QUABERIX.Common.Models.QuoteAdapterStatus.ServerConnecting;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1642), null).Connect(timeout);
            // The main connection comes first, and sub-adapters connect only after it succeeds.
            this.Status = QUABERIX.Common.Models.QuoteAdapterStatus.ServerConnected;
            ConnectSubAdapters();
        }

        /// <summary>
        /// Connects to the server.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="timeout">
        ///  The timeout value, in microseconds. A timeout of zero means this instance will NOT be connected until the Connect() was called explicitly.
        ///  A timeout of -1 means to wait indefinitely.
        /// </param>
        public void Connect(AdapterConfig config, int timeout = 10) {
            // Same sequence as the file-based overload, but the configuration is given directly.
            Init(config);
            Connect(timeout);
        }

        /// <summary>
        /// Inits the data.
        /// </summary>
        /// <param name="marketCodeList">The market code list.</param>
        /// <param name="timeout">Initial timeout, -1 for async init or it will not return until all market's init data were downloaded.</param>
        public void InitData(System.Collections.Generic.List<string> marketCodeList, int timeout = -1) {
            // This guard allows only one initialization at a time. A call made during a run
            // returns at once and does not queue the requested markets.
            if (Status == QuoteAdapterStatus.DataInitializing) return;
            Status = QuoteAdapterStatus.DataInitializing;
            // Only -1 selects the background task. Any other value, including 0, runs the work on
            // the caller's thread, and the value is not otherwise used here.
            if (timeout == -1) {
                System.Threading.Tasks.Task.Factory.StartNew(() => {
                    CheckConnectionSync(marketCodeList);
                }, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, 
                System.Threading.Tasks.TaskScheduler.Default);
            } else {
                // The caller is blocked until the markets are reset and the initialized handlers
                // have run.
                CheckConnectionSync(marketCodeList);
            }
        }

        /// <summary>
        /// Shared body of both InitData paths, run either on a pool thread or on the caller's
        /// thread.
        /// </summary>
        private void CheckConnectionSync(System.Collections.Generic.List<string> orderedMarketCodeList) {
            // If ResetAndSortMarkets throws, Status stays DataInitializing and later InitData
            // calls return early at the guard.
            ResetAndSortMarkets(orderedMarketCodeList);
            // Status is set before the handlers are raised, so a handler that calls InitData again
            // passes the guard.
            Status = QuoteAdapterStatus.DataInitialized;
            if (quoteDataInitializedHandlers != null) quoteDataInitializedHandlers(this, orderedMarketCodeList);
        }

        /// <summary>Closes this instance and releases usage of it.</summary>
        public void Dispose() {
            // ConfigManager is set to null at the end, so a second Dispose returns here without
            // touching anything.
            if (ConfigManager == null) return;
            // GetQuoteBase is called again for each event line. Every unsubscription targets the
            // quote base found under the yc9IOOUITa(1630) key.
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnQuoteInitialized -= adapter_OnQuoteInitialized;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnSessionStatusChanged -= adapter_OnSessionStatusChanged;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnServerStatusChanged -= adapter_OnServerStatusChanged;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnPublished -= QuoteAdapter_OnPublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnPrePostQuotePublished -= QuoteAdapter_OnPrePostQuotePublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnBankHQPublished -= QuoteAdapter_OnBankHQPublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnL2LoginOut -= QuoteAdapter_OnL2LoginOut;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnL2TranscationPublish -= QuoteAdapter_OnL2TranscationPublish;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnL2OrderPublish -= QuoteAdapter_OnL2OrderPublish;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnConnected -= adapter_OnConnected;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnResetInitMarketProductDatas -= InitData_OnResetInitMarketProductDatas;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnNoticePublished -= QuoteAdapter_OnNoticePublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnReceiveSubscribeResult -= QuoteAdapter_OnReceiveSubscribeResult;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnL1TranscationPublish -= QuoteAdapter_OnL1TranscationPublish;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnL1OrderPublish -= QuoteAdapter_OnL1OrderPublish;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnBondQDBJPublished -= QuoteAdapter_OnBondQDBJPublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnGSQDBJPublished -= HandOnGSQDBJPublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnBondGSCJPublished -= QuoteAdapter_OnBondGSCJPublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnNewBondMktOrderPublished -= adapter_OnNewBondMktOrderPublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnRemainAmountPublished -= adapter_OnRemainAmountPublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnNewBondTranscationInfoPublished -= QuoteAdapter_OnNewBondTranscationInfoPublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnCommodityOrderPublished -= QuoteAdapter_OnCommodityOrderPublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnHSPostQuotePublished -= QuoteAdapter_OnHSPostQuotePublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnHKVCMQuotePublished -= Pub_OnHKVCMQuotePublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnHKCASQuotePublished -= QuoteAdapter_OnHKCASQuotePublished;
            ConfigManager.GetQuoteBase(jJ4KTVDqpD1qqyLv0x.tu5uQyAfY0q7eUiFPB.yc9IOOUITa(1630), null).OnParsingExceptionOccurred -= QuoteAdapter_OnParsingExceptionOccurred;
            // Each sub-adapter is disposed before its ConnectedServers collection is cleared, and
            // the Adapters dictionary itself is cleared further down, after the loop.
            if (ConfigManager.Adapters != null) {
                foreach (var key in ConfigManager.Adapters.Keys) {
                    ConfigManager.Adapters[key].Dispose();
                    // A sub-adapter without a ConnectedServers collection is skipped here, so a
                    // null collection does not end the teardown.
                    if (ConfigManager.Adapters[key].ConnectedServers != null) {
                        ConfigManager.Adapters[key].ConnectedServers.Clear();
                    }
                }
            }
            // These Clear calls leave ConfigManager's collections empty rather than null.
            if (ConfigManager.AdapterConfigKeys != null) {
                ConfigManager.AdapterConfigKeys.Clear();
            }
            if (ConfigManager.GetAvailableAdapters() != null) {
                ConfigManager.GetAvailableAdapters().Clear();
            }
            if (ConfigManager.Adapters != null) {
                ConfigManager.Adapters.Clear();
            }
            if (ConfigManager.SupportMarkets != null) {
                ConfigManager.SupportMarkets.Clear();
            }
            // After Dispose, Status is UnInitialized and ConfigManager is null, so Init has to run
            // again before Connect can be used.
            Status = QUABERIX.Common.Models.QuoteAdapterStatus.UnInitialized;
            this.ConfigManager = null;
        }
    }
}
