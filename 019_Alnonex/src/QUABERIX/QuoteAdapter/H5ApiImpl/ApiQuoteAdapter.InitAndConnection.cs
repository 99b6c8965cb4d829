/*
 * Runs the setup and connection lifecycle of the H5 quote adapter and turns the API's per-market
 * status callbacks into the adapter's session, server and initialization events. Init must run
 * before Connect: it validates the "H5API" config entry, builds the support-market XML and the
 * trade API path in LoadConfig, sets connectionState to the number of supportMarket nodes, and
 * creates or resets h5Adapter. Connect starts pinyin loading once and calls InitApi with
 * OnMarketEvent as the callback. OnMarketEvent updates the matching server's exchange statuses and
 * counts connectionState down. When a market reports MKT_INITIALIZED, it loads that market's
 * snapshot into CachedData and marketSnaps.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Runtime.CompilerServices;
using QUABERIX.Common.Models;
using QUABERIX.Adapter.Quote;
using QUABERIX.QuoteAdapter.QuoteCommon;
using Alnonex.Framework.Communication;
using MarketCatalog;
using System.Xml.Linq;
using System.IO;

namespace QUABERIX.QuoteAdapter.H5ApiImpl
{
    public partial class ApiQuoteAdapter : VirtualQuoteBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(AdapterConfig config)
        {
            // CachedData is created only when absent, so a repeated Init keeps the snapshots
            // already cached.
            if (CachedData == null)
            {
                CachedData = new QuoteData();
            }

            // Points the snapshot converters' static data source at this adapter's cache, so every
            // converter user reads the same QuoteData instance.
            ModelConverters.SnapshotExtensions.quoteDataSource = CachedData;
            // Only the first adapter entry named exactly "H5API" is used; if there is none, Init
            // throws before anything else is built.
            quoteAdapter = config.QuoteAdapters.FirstOrDefault(x => x.Name == "H5API");
            if (quoteAdapter == null)
            {
                throw new Exception("没有找到H5注册类型的行情配置");
            }

            if (quoteAdapter.Servers == null || quoteAdapter.Servers.Count == 0)
            {
                throw new Exception("参数校验未通过：行情服务器数量不应为0");
            }


            // LoadConfig throws when the custom data has no DataPartitionInfo or LocalConfig
            // section. It also sets _tradeApiPath and configElement, which the code below and
            // H5ApiConnect depend on.
            LoadConfig();
            

            // Has to follow LoadConfig, because LoadConfig sets the registry's config file path
            // from the DataPartitionInfo folder.
            MarketRegistry.LoadConfiguration();
            //初始化tradeApi 配置文件
            if (configElement != null && configElement.Descendants("supportMarket") != null)
            {
                configNodes = configElement.Descendants("supportMarket").ToList();
                // One count per supportMarket node. OnMarketEvent subtracts one for each
                // MKT_INITIALIZED or MKT_FAIL event and raises the quote-initialized event when
                // the count reaches exactly zero.
                connectionState = configNodes.Count;
            }

            // An existing adapter is reused but un-initialized first, so a second Init does not
            // leave the previous API session running.
            if (h5Adapter == null)
            {
                h5Adapter = new H5Adapter();
            }
            else
            {
                h5Adapter.UnInitApi();
            }
            // Must run after h5Adapter exists, since it passes the code-switch folder to the
            // adapter.
            InitCodeSwitchFile();
            LoadTradingDays();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Dispose()
        {
            // UnInitApi is called only if Connect got a zero return from InitApi; otherwise there
            // is nothing to release.
            if (isApiInitialized)
            {
                h5Adapter.UnInitApi();
            }

            isApiInitialized = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Connect(int timeout = 10)
        {
            // Once debugMode is true, later Connect calls skip pinyin setup, so the background
            // pinyin thread starts once per instance.
            if (!debugMode)
            {
                debugMode = true;
                // Removing the handler before adding it keeps it from being attached twice.
                PinYin.InitCompleted -= PinYin_InitCompleted;
                PinYin.InitCompleted += PinYin_InitCompleted;
                Thread threadPinyin = new Thread(() =>
                {
                    PinYin.Init();
                })
                { IsBackground = true };
                // A background thread, so pinyin loading cannot keep the process alive at
                // shutdown.
                threadPinyin.Start();

            }
            // H5ApiConnect returns 0 on success, 1 when InitApi throws an H5Exception, and
            // otherwise whatever InitApi returns. Only 0 marks the API as initialized for Dispose.
            int ret = H5ApiConnect(OnMarketStatusChanged, timeout);
            if (ret == 0)
                isApiInitialized = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PinYin_InitCompleted(object sender, EventArgs e)
        {
            try
            {
                // Fills in pinyin initials for snapshots cached so far. Snapshots that already
                // have a non-empty spelling are left as they are.
                foreach (MarketSnap item in CachedData.GetAllMaketSnaps())
                {
                    foreach (QuoteSnapshot quote in item.ProductGrp)
                    {
                        if (quote.PinYinSpelling == null || quote.PinYinSpelling.Count == 0)
                        {
                            quote.PinYinSpelling = PinYin.GetFirstPinyin(quote.Name);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Errors are logged and swallowed, so a failure here never reaches the code that
                // raised the completion event.
                QuoteAdapterLogger.Logger.LogError("获取拼音出错，原因：" + ee.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadConfig()
        {
            Dictionary<string, Dictionary<string, string>> dictCustomData = quoteAdapter.CustomData;
            if (dictCustomData != null)
            {
                if (dictCustomData.ContainsKey("DataPartitionInfo"))
                {
                    // The dictionary indexer throws when the DataPartitionInfo section has no
                    // "Folder" key, so that key is required as well.
                    MarketRegistry.SetConfigFilePath(dictCustomData["DataPartitionInfo"]["Folder"]);
                }
                else
                {
                    throw new Exception("参数校验未通过：没有配置数据分区信息");
                }

                if (dictCustomData.ContainsKey("LocalConfig"))
                {
                    //拼装接口路径
                    _tradeApiPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                        dictCustomData["LocalConfig"]["Folder"]);

                    bool IsSupplement = false;
                    // Key names are trimmed before comparing. IsSupplement becomes true only when
                    // the value, trimmed and lower-cased, is "1"; any other value, or a missing
                    // key, leaves it false.
                    if (dictCustomData["LocalConfig"].ToList().Exists(x => x.Key.Trim() == "IsSupplement"))
                    {
                        if (dictCustomData["LocalConfig"]["IsSupplement"].Trim().ToLower() == "1")
                        {
                            IsSupplement = true;
                        }
                    }
                    // Stays empty when the StockMicIsLocal section or key is missing. The value is
                    // passed on trimmed and lower-cased.
                    string StockMicIsLocal = "";
                    //查看当前选择的市场是否是证券市场？
                    if (dictCustomData.ContainsKey("StockMicIsLocal"))
                    {
                        if (dictCustomData["StockMicIsLocal"].ToList().Exists(x => x.Key.Trim() == "StockMicIsLocal"))
                        {
                            StockMicIsLocal = dictCustomData["StockMicIsLocal"]["StockMicIsLocal"].Trim().ToLower();
                        }
                    }
                    if (dictCustomData.ContainsKey("StockMic"))
                    {
                        if (dictCustomData["StockMic"].ToList().Exists(x => x.Key.Trim() == "StockMic"))
                        {
                            // clientId keeps its previous value when the StockMic section or key
                            // is absent.
                            clientId = dictCustomData["StockMic"]["StockMic"].Trim().ToLower();
                        }
                    }
                    // The generated element holds the supportMarket nodes that Init counts into
                    // connectionState.
                    configElement = H5ApiConfigManager.GenerateSupportMktEx(quoteAdapter.Servers, _tradeApiPath, IsSupplement, StockMicIsLocal, clientId);
                }
                else
                {
                    throw new Exception("参数校验未通过：没有配置本地配置");
                }
            }
            else
            {
                throw new Exception("参数校验未通过：没有配置自定义参数");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitCodeSwitchFile()
        {
            Dictionary<string, Dictionary<string, string>> dictCustomData = quoteAdapter.CustomData;
            // Optional: without a Solo_CodeSwitchPath section, no code-switch info is sent to the
            // adapter.
            if (dictCustomData != null && dictCustomData.ContainsKey("Solo_CodeSwitchPath"))
            {
                string codeSwitchPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dictCustomData["Solo_CodeSwitchPath"]["Folder"]);
                h5Adapter.SetCodeSwitchInfo(codeSwitchPath);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadTradingDays()
        {
            // The cache is rebuilt from scratch on every Init, so entries from an earlier
            // configuration do not survive.
            marketIdCache = new Dictionary<string, List<int>>();
            Dictionary<string, Dictionary<string, string>> dictCustomData = quoteAdapter.CustomData;
            if (dictCustomData != null && dictCustomData.ContainsKey("DynamicConfig"))
            {
                string securitasSwitchPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dictCustomData["DynamicConfig"]["Folder"]);

                DirectoryInfo di = new DirectoryInfo(securitasSwitchPath);
                // Reads every file in the DynamicConfig folder, which is relative to the base
                // directory. Each must be XML with Market elements carrying a MarketCode attribute
                // and a Switch_Review child.
                foreach (FileInfo fi in di.GetFiles())
                {
                    if (File.Exists(fi.FullName))
                    {
                        foreach (XElement childNode in XElement.Load(fi.FullName).Elements("Market"))
                        {
                            string keyMarketCode = childNode.Attribute("MarketCode").Value;
                            List<int> dateProduct = new List<int>();
                            foreach (XElement dateNode in childNode.Element("Switch_Review").Elements("Switch"))
                            {
                                string switchTime = dateNode.Attribute("SwitchTime").Value;
                                // The date key is the four characters after the last dot in the
                                // file path followed by SwitchTime. For example "1234" and "0567"
                                // give 12340567. A path with fewer than four characters after its
                                // last dot makes Substring throw.
                                int last = fi.FullName.LastIndexOf(".");
                                int date;
                                // Values that do not parse as int are skipped, and a date already
                                // in the list is not added twice.
                                if (int.TryParse(fi.FullName.Substring(last + 1, 4) + switchTime, out date) && !dateProduct.Exists(x => x == date))
                                {
                                    dateProduct.Add(date);
                                }
                            }
                            // MarketCode may hold several comma-separated codes, and each code
                            // receives the same set of dates.
                            foreach (string product in keyMarketCode.Split(','))
                            {
                                // A code seen in an earlier Market element or file gets only the
                                // dates it does not already have.
                                if (marketIdCache.ContainsKey(product))
                                {
                                    foreach (int dat in dateProduct)
                                    {
                                        if (!marketIdCache[product].Exists(x => x == dat))
                                        {
                                            marketIdCache[product].Add(dat);
                                        }
                                    }
                                }
                                else
                                {
                                    // The list object is stored as it is, so codes first added
                                    // from the same Market element share one list. Dates merged
                                    // later for one of them also appear for the others.
                                    marketIdCache.Add(product, dateProduct);
                                }
                            }
                        }
                    }
                }
            }
        }

        #region IMarket2
        /// <summary>
        /// 服务器切换
        /// </summary>
        /// <param name="server">要切换到的服务器</param>
        /// <param name="originalServer">原始服务器</param>
        /// <returns>切换结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ServerSwitch(ServerInfo server, ServerInfo originalServer = null)
        {
            List<ConnectInfo> lstConn = new List<ConnectInfo>();
            // Reads every connection info by index from 0 to count minus 1. The method returns
            // true whatever those calls find.
            int count = h5Adapter.GetConnectInfoCount();
            for (int i = 0; i < count; ++i)
            {
                lstConn.Add(h5Adapter.GetConnectInfo(i));
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ServerTest(ref List<ServerInfo> servers, Action<int, ServerInfo> callback = null)
        {
            List<SvrAddress> lstSvr = new List<SvrAddress>();
            foreach(ServerInfo server in servers)
            {
                // Ports are cast to ushort, so a value above 65535 wraps instead of failing.
                lstSvr.Add(new SvrAddress() { IP = server.IP, Port = (ushort)server.Port });
            }

            List<ConnectTestResult> TestResult = h5Adapter.ConnectTest(lstSvr, 10);

            foreach (ConnectTestResult result in TestResult)
            {
                // Results are matched back to the caller's list by IP and port. The first match is
                // updated, and results that match nothing are ignored.
                ServerInfo server = servers.FirstOrDefault(x => x.IP == result.Address.IP && x.Port == result.Address.Port);
                if (server != null)
                {
                    server.IsConnected = true;
                    server.Delay = result.Delay;
                    // Load is the ratio of load to total load, for example 30 / 120 = 0.25. When
                    // TotalLoad is 0, Load keeps its previous value.
                    if (result.TotalLoad != 0)
                    {
                        server.Load = (double)result.Load / (double)result.TotalLoad;
                    }
                    switch (result.Status)
                    {
                        case ServerNetStatus.NET_NORMAL:
                            server.IsConnected = true;
                            server.IsAlive = true;
                            break;

                        case ServerNetStatus.NET_TIMEOUT:
                            server.IsConnected = false;
                            server.IsAlive = false;
                            server.Delay = -1;
                            break;

                        case ServerNetStatus.NET_UNREACHABLE:
                            server.IsConnected = false;
                            server.IsAlive = false;
                            server.Delay = -1;
                            break;
                        // For these statuses the connection is still marked connected with the
                        // measured delay, and IsAlive is left unchanged.
                        default:
                            //NET_FAIL / NET_MAX_COUNT
                            break;
                    }

                    if (callback != null)
                    {
                        // The callback index is the server's position in the caller's list, not in
                        // the result list.
                        callback(servers.IndexOf(server), server);
                    }
                }
            }
        }

        /// <summary>
        /// 服务器测试
        /// </summary>
        /// <param name="server">服务器</param>
        /// <param name="callback">回调方法。参数1：测试结果列表中的索引；参数2：服务器</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ServerTest(ref ServerInfo server, Action<int, ServerInfo> callback = null)
        {
            // The list holds the same ServerInfo object, so the update made by the list overload
            // is visible through the caller's reference, and the callback index is always 0.
            List<ServerInfo> servers = new List<ServerInfo>() { server };
            ServerTest(ref servers, callback);
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMarketStatusChanged(int ResultCode, MarketStatus MarketStatus)
        {

        }


        /// <summary>
		/// 初始化API行情系统
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int H5ApiConnect(Action<int, MarketStatus> marketStatusChangedAction, int timeout)
        {
            if (h5Adapter == null)
            {
                // Init must have run first, because it creates h5Adapter and sets _tradeApiPath,
                // which is passed below.
                throw new Exception("H5ApiHelper尚未初始化");
            }

            int nRet = 0;
            try
            {
                // The timeout is in seconds and converted to milliseconds: 10 becomes 10000.
                nRet = h5Adapter.InitApi(_tradeApiPath, OnMarketEvent, timeout * 1000);
            }
            catch (H5Exception)
            {
                // Only H5Exception is mapped to the failure code 1; any other exception propagates
                // to Connect.
                nRet = 1;
            }

            return nRet;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnMarketEvent(int marketId, int svrIdx, MarketStatus status)
        {
            string strMic = MarketRegistry.GetExchangeCode(marketId);
            MarketRegistry.SetMarketStatus(marketId, status);
            ServerInfo server = null;

            // A server index outside the configured list falls back to the first known ServerInfo,
            // as the original comment describes.
            if (quoteAdapter.Servers.Count <= svrIdx)
            {
                //主动请求出行情初始化事件，默认用当前机制的第一个服务器进行赋值
                server = quoteAdapter.ServerInfos.FirstOrDefault();
            }
            else
            {
                Server config = quoteAdapter.Servers[svrIdx];
                server = quoteAdapter.ServerInfos.FirstOrDefault(x => x.IP == config.Ip && x.Port == config.Port);
            }


            // Returning here also skips the connectionState countdown and snapshot loading for
            // this event.
            if (server == null)
            {
                return 0;
            }

            if (MarketRegistry.ExchangesById.ContainsKey(marketId))
            {
                if (server != null)
                {
                    if (server.ExchangesDic.ContainsKey(strMic))
                    {
                        if (status == MarketStatus.MKT_INITIALIZED)
                        {
                            //获取当前行情服务器的Ip与端口号
                            if (h5Adapter.GetConnectInfoCount() > svrIdx)
                            {
                                ConnectInfo ConnectInformation = h5Adapter.GetConnectInfo(svrIdx);
                                int CountAddress = ConnectInformation.GetAddressCount();
                                //AddressId应该是主备机的IP和端口位于XML中的第几个，ConnectInformation只保存了一个IP和端口，IP和端口可能是主也可能是备机的IP和端口
                                int AddressId = ConnectInformation.GetCurrentAddressID();
                                // An AddressId of n greater than 0 selects BackupConnects[n - 1];
                                // for example, AddressId 2 uses BackupConnects[1]. An AddressId of
                                // 0, or one beyond the backup list, uses the primary IP and port.
                                if (AddressId > 0 && server.BackupConnects.Count >= AddressId)
                                {
                                    server.PeerIP = server.BackupConnects[AddressId - 1].IP;
                                    server.PeerPort = server.BackupConnects[AddressId - 1].Port;
                                }
                                else
                                {
                                    server.PeerIP = server.IP;
                                    server.PeerPort = server.Port;
                                }
                            }
                        }

                        // Login and limit errors and MKT_FAIL mark this exchange disconnected, and
                        // setup stages mark it unknown. Any other status keeps the exchange's
                        // previous status, but the event below still fires with that status.
                        if (status == MarketStatus.MKT_LEVEL2_LOGIN_OTHER_ERROR ||
                            status == MarketStatus.MKT_LEVEL2_USER_MAX_ONLINE_LIMIT ||
                            status == MarketStatus.MKT_LEVEL2_USER_INFO_ERROR ||
                            status == MarketStatus.MKT_FAIL)
                        {
                            server.ExchangesDic[strMic].Status = SessionStatus.Disconnected;
                        }
                        else if (status == MarketStatus.MKT_CREATED ||
                            status == MarketStatus.MKT_CONNECTING ||
                            status == MarketStatus.MKT_CONNECTED ||
                            status == MarketStatus.MKT_LOGINED ||
                            status == MarketStatus.MKT_INITIALIZING)
                        {
                            server.ExchangesDic[strMic].Status = SessionStatus.Unkown;
                        }
                        else if (status == MarketStatus.MKT_INITIALIZED)
                        {
                            server.ExchangesDic[strMic].Status = SessionStatus.Successed;
                        }
                        RaiseOnSessionStatusChanged(this, server, server.ExchangesDic[strMic], server.ExchangesDic[strMic].Status);
                        // This check runs on every event, so while all exchanges stay successful,
                        // each later event raises the server-changed and connected events again.
                        if (server.Exchanges.All(x => x.Status == SessionStatus.Successed))
                        {

                            server.Status = SessionStatus.Successed;
                            RaiseOnServerStatusChanged(this, server, server.ExchangesDic[strMic].Status);
                            RaiseOnConnected(this, server, server.Status);
                        }
                        // The server turns disconnected only when every exchange on it is
                        // disconnected; a partial failure leaves the server status unchanged.
                        if (server.Exchanges.All(x => x.Status == SessionStatus.Disconnected))
                        {
                            server.Status = SessionStatus.Disconnected;
                            RaiseOnServerStatusChanged(this, server, server.ExchangesDic[strMic].Status);
                        }
                    }

                }
            }

            if (status == MarketStatus.MKT_INITIALIZED || status == MarketStatus.MKT_FAIL)
            {
                connectionState -= 1;
                // The test is for exactly zero. If more success or failure events arrive than
                // there were supportMarket nodes, the count goes negative and the event does not
                // fire again.
                if (connectionState == 0)
                {
                    RaiseOnQuoteInitialized(this, quoteAdapter, SessionStatus.Successed);
                }
            }

            //判断初始化市场完成？
            if (status == MarketStatus.MKT_INITIALIZED && MarketRegistry.ExchangesById.ContainsKey(marketId))
            {
                // The snapshot has to be in CachedData before the product list is read. If the
                // list is empty, the callback thread blocks for one second and reads it once more.
                LoadMarketSnapshot(strMic);



                System.Collections.Generic.IList<QuoteSnapshot> lstSnapshots = GetProductList(new QuoteCode() { MarketCode = strMic });
                if (lstSnapshots == null || lstSnapshots.Count() == 0)
                {
                    Thread.Sleep(1000);
                    lstSnapshots = GetProductList(new QuoteCode() { MarketCode = strMic });
                }

                if (server != null && server.ExchangesDic.ContainsKey(strMic))
                {
                    // The market-initialized event fires whether or not the retry returned
                    // products.
                    RaiseOnMarketInitialized(this, server, server.ExchangesDic[strMic]);
                }
            }

            return 0;
        }

        /// <summary>加载行情数据信息，根据市场名称索引。</summary>
        /// <param name="micName">市场名称。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadMarketSnapshot(string micName)
        {
            int tradeDt = 0;
            int iTimeOut = 20000;//毫秒, 市场行情数据初始化超时时间为20秒

            // Waits up to 20 seconds for the market overview. A null overview leaves the cache
            // unchanged.
            IMarketOverview marketOverview = h5Adapter.GetSupportMarketInfo(MarketRegistry.GetMktCode(micName), iTimeOut, ref tradeDt, true);
            if (marketOverview != null)
            {
                MarketSnap exchangeSnap = ModelConverters.SnapshotExtensions.BuildMarketSnapshot(marketOverview);
                #region 市场数据
                MarketSnap mktSnap = null;

                // Splits the exchange snapshot into one snapshot per product MarketCode. Each
                // copies the exchange's names and dates and is cached under that code.
                foreach (var t_group in exchangeSnap.ProductGrp.GroupBy(x => x.MarketCode))
                {
                    mktSnap = new MarketSnap();

                    mktSnap.MicAbbr = exchangeSnap.MicAbbr;
                    mktSnap.FinanceName = exchangeSnap.FinanceName;
                    //return value type is ConcurrentBag<QuoteSnapshot>
                    mktSnap.ProductGrp = new ConcurrentBag<QuoteSnapshot>(t_group);
                    mktSnap.InitDate = exchangeSnap.InitDate;
                    mktSnap.MarketDate = exchangeSnap.MarketDate;

                    CachedData.AddOrUpdateMarketSnap(t_group.Key, mktSnap);
                }

                // Market info entries for this exchange get the same init and market dates as the
                // new snapshot.
                List<MarketInfo> lstMktInfo = CachedData.GetMarketInfo(exchangeSnap.MicAbbr);
                if (lstMktInfo != null)
                {
                    foreach (MarketInfo mkt in lstMktInfo)
                    {
                        mkt.InitDate = exchangeSnap.InitDate;
                        mkt.MarketDate = exchangeSnap.MarketDate;
                    }
                }

                // The whole exchange snapshot is also cached under the normalized market name,
                // alongside the per-code entries above.
                CachedData.AddOrUpdateMarketSnap(MarketRegistry.NormalizeCode(micName), exchangeSnap);
                #endregion
                // marketSnaps is guarded by lockMarket. Only the first snapshot for each MicAbbr
                // is added, so a reload updates CachedData but not the object kept in this list.
                lock (lockMarket)
                {
                    if (marketSnaps == null)
                    {
                        marketSnaps = new List<MarketSnap>();
                    }

                    if (!marketSnaps.Any(x => x.MicAbbr == exchangeSnap.MicAbbr))
                    {
                        marketSnaps.Add(exchangeSnap);
                    }
                }
            }
        }

        /// <summary>
        /// 服务器主备机切换消息的处理
        /// </summary>
        /// <param name="server"></param>
        /// <param name="subscribeType"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResubscribeServer(ServerInfo server, SubscribeType subscribeType)
        {
            IList<QuoteCode> quoteCodes = new List<QuoteCode>();
            if (CachedData != null && server != null)
            {
                // Keeps only existing subscriptions whose market belongs to one of this server's
                // exchanges.
                foreach (QuoteCode existCode in CachedData.GetAllAlreadyExistSubscribe())
                {
                    if (server.ExchangesDic.ContainsKey(existCode.Mic))
                    {
                        quoteCodes.Add(existCode);
                    }
                }
            }
            // With no matching subscriptions, Subscribe is not called at all.
            if (quoteCodes.Count > 0)
            {
                Subscribe(quoteCodes, null, subscribeType);
            }
        }

        /// <summary>
		/// 退出H5行情系统
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int H5ApiExit()
        {
            // Returns the adapter's un-init result; isApiInitialized is left as it was.
            return h5Adapter.UnInitApi();
        }
    }
}
