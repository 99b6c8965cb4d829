/*
 * Builds and rebuilds the H5 SDK sessions that feed quote data into the adapter, and starts the
 * threads that publish queued snapshots. The constructor creates the shared queues and maps, then
 * starts four background publisher threads. Init sends the first successful call to InternalInit
 * and later calls to Reconfigure, and a flag makes it ignore a call made while another is running.
 * Both methods read the router list into marketProducts (server id to function codes), open or
 * reuse a session for each server, register it, and map each function code to its session in
 * sessionsByCode. Dispose stops the SDK sessions and clears this state, so the next Init goes
 * through InternalInit again.
 */
using Amib.Threading;
using HSUCF.Log;
using Alnonex.H5.SDK;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BackupConnect = QUABERIX.Adapter.Quote.BackupConnect;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    /// <summary>
    /// 行情适配器
    /// </summary>
    public partial class SdkQuoteAdapter : VirtualQuoteBase
    {
        /// <summary>
        /// All shared collections are created before any thread starts, because the publisher
        /// threads begin running as soon as Start is called. Each thread is a background thread, so
        /// it does not keep the process alive on exit.
        /// </summary>
        public SdkQuoteAdapter()
        {
            sessionsByMarket = new ConcurrentDictionary<string, ISession>();
            marketCodes = new List<string>();
            initMarketCodeRequests = new List<InitMarketCodeRequestMessage>();
            syncRoot = new object();
            // These are fallback credentials. InternalInit can replace them from the CustomData
            // section named after parseMode, and each server can override them with its own AppKey
            // and AppSecret.
            defaultAppKey = "YOUR_APP_KEY";
            defaultAppSecret = "YOUR_APP_SECRET";
            // Starts as true. The polling section of CustomData can overwrite it in InternalInit.
            isConnected = true;
            marketProducts = new Dictionary<string, List<string>>();
            sessionsByCode = new Dictionary<string, ISession>();
            quoteSnapshotQueue = new BlockingCollection<QuoteSnapshot>();
            prePostSnapshotQueue = new BlockingCollection<QuotePrePostSnapshot>();
            hkvcmSnapQueue = new BlockingCollection<HkvcmSnap>();
            hkcasSnapQueue = new BlockingCollection<HkcasSnap>();
            connectedServers = new List<ServerInfo>();
            requestThreadPool = new SmartThreadPool();
            recordQueue = new Queue<IRecord>();
            parseThreadPool = new SmartThreadPool();
            dN3tX6Vinc = new object();

            mainThread = new Thread(new ThreadStart(PublishQuoteSnapshots));
            mainThread.IsBackground = true;
            mainThread.Start();
            snapshotThread = new Thread(new ThreadStart(PublishPrePostSnapshots));
            snapshotThread.IsBackground = true;
            snapshotThread.Start();
            recordThread = new Thread(new ThreadStart(PublishHkvcmSnapshots));
            recordThread.IsBackground = true;
            recordThread.Start();
            monitorThread = new Thread(new ThreadStart(PublishHkcasSnapshots));
            monitorThread.IsBackground = true;
            monitorThread.Start();
        }

        /// <summary>
        /// 初始化适配器
        /// </summary>
        /// <param name="config"></param>
        public override void Init(AdapterConfig config)
        {
            // Returns at once while an Init call is already in progress, so a nested call made
            // during InternalInit or Reconfigure cannot rebuild sessions a second time.
            if (isInitializing)
            {
                return;
            }
            // AdapterId is resolved only while it is unset. It takes the Id of the first
            // configured quote adapter whose ClassName equals this type's full name, and stays
            // null if none matches.
            AdapterId = AdapterId ?? config.QuoteAdapters.FirstOrDefault(x => x.ClassName == GetType().FullName)?.Id;

            isInitializing = true;
            try
            {
                // isInitialized is set only after InternalInit returns. A first run that throws is
                // therefore treated as a first run again on the next call, while a successful one
                // sends every later call to Reconfigure.
                if (isInitialized)
                {
                    Reconfigure(config);
                }
                else
                {
                    InternalInit(config);
                    isInitialized = true;
                }
            }
            finally
            {
                // The flag is reset even if InternalInit or Reconfigure throws.
                isInitializing = false;
            }
        }

        /// <summary>
        /// 获取 合规风险指标及时性检测接口
        /// </summary>
        /// <returns></returns>
        public override IAnomalySignal InitAnomalySignal()
        {
            // The service is created on the first call and reused afterwards, so all callers share
            // one instance bound to this adapter.
            if (anomalySignal == null)
                anomalySignal = new AnomalySignalService(this);
            return anomalySignal;
        }

        /// <summary>
        /// 获取 行情质量检测接口
        /// </summary>
        /// <returns></returns>
        public override IMonitoringSignal InitMonitoringSignal()
        {
            // Created lazily in the same way, and then shared by all callers.
            if (monitoringSignal == null)
                monitoringSignal = new MonitoringSignalService(this);
            return monitoringSignal;
        }

        /// <summary>
        /// 是否克隆数据,减缓处理压力
        /// </summary>
        /// <returns></returns>
        public override bool IsCloneSnapshot()
        {
            // Returns the clone flag read from the polling section of CustomData. The field
            // changes only when that entry parses as a boolean, so otherwise it keeps its earlier
            // value.
            return cloneSnapshot;
        }

        /// <summary>
        /// 释放所有资源
        /// </summary>
        public override void Dispose()
        {
            // Stops the SDK sessions before the references are dropped. Because h5Adapter becomes
            // null and isInitialized becomes false, the next Init creates a new SDK adapter
            // through InternalInit.
            if (h5Adapter != null)
                h5Adapter.StopAllSessions();

            isInitialized = false;
            level2Session = null;
            backupSession = null;
            isHeartbeatEnabled = false;
            isLoggedIn = false;
            h5Adapter = null;
            marketProducts.Clear();
            sessionsByCode.Clear();

            mainThread.Abort();
        }

        /// <summary>
        /// 已成功连接的服务器列表
        /// </summary>
        public IList<ServerInfo> ConnectedServers => connectedServers;

        #region 内部方法

        /// <summary>
        /// 初始内方法部
        /// </summary>
        /// <param name="config"></param>
        public void InternalInit(AdapterConfig config)
        {
            // IRecordParseHelper holds static references. After this runs, records are forwarded
            // to this adapter and read from its CachedData.
            quoteAdapter = config.QuoteAdapters.FirstOrDefault(x => x.Id == this.AdapterId);
            //转发Record数据到插件
            IRecordParseHelper.SdkAdapter = this;

            //路由设置
            if (config.GlobalSettings.Routers != null)
            {
                // Builds marketProducts from the routers that target this adapter, keyed by
                // ServerId. For example, routers (S1,F1), (S1,F2) and (S2,F1) give S1→[F1,F2] and
                // S2→[F1]. Duplicate entries are kept.
                var rs = config.GlobalSettings.Routers.Where(x => x.AdapterId == this.AdapterId);
                if (rs.Count() > 0)
                {
                    foreach (var g in rs)
                    {
                        if (!marketProducts.ContainsKey(g.ServerId))
                        {
                            marketProducts.Add(g.ServerId, new List<string>());
                            marketProducts[g.ServerId].Add(g.Func);
                        }
                        else
                        {
                            // Replaces a null list stored under an existing key before the
                            // function code is added.
                            if (marketProducts[g.ServerId] == null)
                                marketProducts[g.ServerId] = new List<string>();
                            marketProducts[g.ServerId].Add(g.Func);
                        }
                    }
                }
            }

            // The SDK adapter, adapterConfig and credential overrides are set up only while
            // h5Adapter is null. If InternalInit runs again, the existing SDK adapter is reused.
            if (h5Adapter == null)
            {
                this.adapterConfig = config;
                IRecordParseHelper.QuoteDataStore = this.CachedData;
                // Credentials are read from the CustomData section named after the current
                // parseMode. That lookup happens before the polling section below can switch
                // parseMode to AllData. Empty values keep the defaults.
                if (quoteAdapter.CustomData != null && quoteAdapter.CustomData.ContainsKey(parseMode.ToString()) && quoteAdapter.CustomData[parseMode.ToString()] != null)
                {
                    Dictionary<string, string> singleCst = quoteAdapter.CustomData[parseMode.ToString()];
                    if (singleCst.ContainsKey("AppKey") && !string.IsNullOrEmpty(singleCst["AppKey"]))
                        defaultAppKey = singleCst["AppKey"];
                    if (singleCst.ContainsKey("AppSecret") && !string.IsNullOrEmpty(singleCst["AppSecret"]))
                        defaultAppSecret = singleCst["AppSecret"];
                }
                h5Adapter = H5SDK.CreateH5SdkAdapter(null, null, false);
            }

            // -1 is what CreateSession receives when a setting is absent.
            int bufferSize = -1;
            int testTimeout = -1;

            if (quoteAdapter.CustomData != null && quoteAdapter.CustomData.ContainsKey(Constants.CUSTOMDATAKEY) && quoteAdapter.CustomData[Constants.CUSTOMDATAKEY] != null)
            {
                Dictionary<string, string> customData = quoteAdapter.CustomData[Constants.CUSTOMDATAKEY] as Dictionary<string, string>;
                // If bufferSize is present but cannot be parsed, it ends up as 0 rather than -1,
                // because TryParse writes 0 on failure.
                if (customData.ContainsKey("bufferSize"))
                    int.TryParse(customData["bufferSize"], out bufferSize);
                if (customData.ContainsKey("testTimeout"))
                {
                    int.TryParse(customData["testTimeout"], out testTimeout);
                    // testTimeout is configured in milliseconds and passed on in whole seconds.
                    // For example, 2500 becomes 2. A value of 800, or text that cannot be parsed
                    // (which leaves 0), is under one second and becomes -1.
                    if (testTimeout / 1000 < 1)
                        testTimeout = -1;
                    else
                        testTimeout = testTimeout / 1000;
                }
            }

            #region 是否按1对1通道拆包处理
            if (quoteAdapter.CustomData != null && quoteAdapter.CustomData.ContainsKey(Constants.QUOTE_POLLING_KEY) && quoteAdapter.CustomData[Constants.QUOTE_POLLING_KEY] != null)
            {
                Dictionary<string, string> quote_polling_Cst = quoteAdapter.CustomData[Constants.QUOTE_POLLING_KEY];
                // Sets isConnected. bool.TryParse writes false when the text is not a valid
                // boolean.
                if (quote_polling_Cst.ContainsKey(Constants.QUOTE_POLLING_KEY_SUB))
                    bool.TryParse(quote_polling_Cst[Constants.QUOTE_POLLING_KEY_SUB], out isConnected);
                bool is_PPT_Prod = false;
                // Only a parsed true switches parseMode to AllData. A false value or unreadable
                // text leaves the current mode unchanged.
                if (quote_polling_Cst.ContainsKey(Constants.QUOTE_POLLING_PPT) && bool.TryParse(quote_polling_Cst[Constants.QUOTE_POLLING_PPT], out is_PPT_Prod))
                {
                    if (is_PPT_Prod)
                        parseMode = ParseToProductMode.AllData;
                }
                // This local has the same name as the field. The field is assigned only when
                // parsing succeeds.
                bool cloneSnapshot = false;
                if (quote_polling_Cst.ContainsKey(Constants.QUOTE_POLLING_SNAP_CLONE) && bool.TryParse(quote_polling_Cst[Constants.QUOTE_POLLING_SNAP_CLONE], out cloneSnapshot))
                    this.cloneSnapshot = cloneSnapshot;
            }
            #endregion

            // Records each distinct Ip and Port seen so far, so servers that list the same
            // endpoint share one session instead of opening another.
            List<Server> copyCloneServers = new List<Server>();

            #region 连接及会话开启
            ISessionOptions sessionOptions = null;
            //服务器设置
            foreach (var server in quoteAdapter.Servers)
            {
                ISession ssn = null;
                // If servers A and B list the same Ip and Port, A creates the session. B then
                // takes the else branch and finds A's session through the first market recorded
                // for A.
                Server sc = copyCloneServers.FirstOrDefault(x => x.Ip == server.Ip && x.Port == server.Port);
                if (sc == null)
                {
                    //克隆备份服务器
                    copyCloneServers.Add(new Server() { Ip = server.Ip, Port = server.Port, Markets = server.Markets });

                    // New options are created for each new endpoint. User and password fall back
                    // to the adapter-level values when the server leaves them empty.
                    sessionOptions = h5Adapter.CreateSessionOptions();
                    sessionOptions.HeartbeatTimeout = 3;
                    sessionOptions.UserName = !string.IsNullOrEmpty(server.User) ? server.User : quoteAdapter.User;
                    sessionOptions.Password = !string.IsNullOrEmpty(server.Password) ? server.Password : quoteAdapter.Password;
                    sessionOptions.DefaultAuthId = server.AuthId;
                    sessionOptions.DefaultUserToken = server.UserToken;
                    sessionOptions.ReconnRetries = server.ReconnRetries;
                    // Slot 0 holds the primary endpoint. Backup connects fill the next slots in
                    // list order, so two backups use slots 1 and 2.
                    sessionOptions.SetServerIp(server.Ip, 0);
                    sessionOptions.SetServerPort((ushort)server.Port, 0);

                    if (server.BackupConnects != null && server.BackupConnects.Count > 0)
                    {
                        for (int s = 0; s < server.BackupConnects.Count; s++)
                        {
                            BackupConnect backupConnect = server.BackupConnects[s];
                            sessionOptions.SetServerIp(backupConnect.IP, (s + 1));
                            sessionOptions.SetServerPort((ushort)backupConnect.Port, (s + 1));
                        }
                    }

                    // A server's AppKey and AppSecret are used unless they are blank or
                    // whitespace; otherwise the defaults resolved above apply.
                    string server_AppKey = string.IsNullOrWhiteSpace(server.AppKey) ? defaultAppKey : server.AppKey;
                    string server_AppSecret = string.IsNullOrWhiteSpace(server.AppSecret) ? defaultAppSecret : server.AppSecret;
                    //会话开启
                    ssn = h5Adapter.CreateSession(sessionOptions, bufferSize, testTimeout, server_AppKey, server_AppSecret);
                    //事件绑定
                    ssn.OnStartEvent -= OnSessionStart;
                    // Each handler is removed before it is added, so a session never carries the
                    // same handler twice.
                    ssn.OnCloseEvent -= OnSessionClose;
                    ssn.OnErrorEvent -= OnSessionError;
                    ssn.OnCoreEvent -= OnSessionCore;
                    ssn.OnReceivedEvent -= OnSessionReceived;
                    ssn.OnRequestTimeOutEvent -= OnSessionRequestTimeOut;
                    //事件绑定
                    ssn.OnStartEvent += OnSessionStart;
                    ssn.OnCloseEvent += OnSessionClose;
                    ssn.OnErrorEvent += OnSessionError;
                    ssn.OnCoreEvent += OnSessionCore;
                    ssn.OnReceivedEvent += OnSessionReceived;
                    ssn.OnRequestTimeOutEvent += OnSessionRequestTimeOut;
                }
                else
                {
                    // On the reuse path, the session is looked up by the first market of the
                    // server that first used this endpoint. If that server has no markets, the
                    // current entry is skipped entirely and is neither registered nor routed.
                    Market m = sc.Markets.FirstOrDefault();
                    if (m == null)
                        continue;
                    ssn = FindSession(m.MIC, string.Empty);
                }

                // Every processed server is registered, including those that share a session.
                RegisterServer(server, ssn);

                // When several servers are L2, the last one processed sets level2Session.
                // Reconfigure falls back to this session.
                if (server.QuoteLevel == QuoteLevel.L2)
                {
                    level2Session = ssn;
                }

                #region 初始化相关的RouterMessage,并且保存对应的session;
                // Maps each routed function code to this server's session. The first server to
                // claim a code keeps it, and later claims are ignored.
                if (marketProducts.ContainsKey(server.Id))
                {
                    foreach (string func in marketProducts[server.Id])
                    {
                        if (!sessionsByCode.ContainsKey(func))
                            sessionsByCode.Add(func, ssn);
                    }
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// 再次初始内方法部（只处理会话）
        /// </summary>
        /// <param name="config"></param>
        private void Reconfigure(AdapterConfig config)
        {
            // Routing is rebuilt from scratch, but the sessions already in sessionsByMarket are
            // kept and only updated, re-pointed or reconnected.
            marketProducts.Clear();
            sessionsByCode.Clear();
            quoteAdapter = config.QuoteAdapters.FirstOrDefault(x => x.Id == this.AdapterId);
            //转发Record数据到插件
            IRecordParseHelper.SdkAdapter = this;

            //路由设置
            if (config.GlobalSettings.Routers != null)
            {
                var rs = config.GlobalSettings.Routers.Where(x => x.AdapterId == this.AdapterId);
                if (rs.Count() > 0)
                {
                    foreach (var g in rs)
                    {
                        if (!marketProducts.ContainsKey(g.ServerId))
                        {
                            marketProducts.Add(g.ServerId, new List<string>());
                            marketProducts[g.ServerId].Add(g.Func);
                        }
                        else
                        {
                            if (marketProducts[g.ServerId] == null)
                                marketProducts[g.ServerId] = new List<string>();
                            marketProducts[g.ServerId].Add(g.Func);
                        }
                    }
                }
            }

            // Unlike InternalInit, this method creates no SDK adapter and no new sessions, and it
            // does not reread the credential overrides from CustomData.
            this.adapterConfig = config;
            IRecordParseHelper.QuoteDataStore = this.CachedData;
            //服务器设置
            foreach (var server in quoteAdapter.Servers)
            {
                //存在SeesionID
                var ssn = this.sessionsByMarket.Values.FirstOrDefault(x => x.Options.UserName == server.User && x.Options.Password == server.Password);
                // A session is treated as this server's own when its stored user name and password
                // exactly equal the server's values. Its options are then refreshed without
                // reconnecting.
                if (ssn != null)
                {
                    ssn.Options.HeartbeatTimeout = 3;
                    ssn.Options.ReconnRetries = server.ReconnRetries;
                    ssn.Options.UserName = !string.IsNullOrEmpty(server.User) ? server.User : quoteAdapter.User;
                    ssn.Options.Password = !string.IsNullOrEmpty(server.Password) ? server.Password : quoteAdapter.Password;
                }
                else
                {
                    // If no session matches, the first online session is used instead. It is
                    // re-pointed and reconnected in the else branch below.
                    ssn = this.sessionsByMarket.Values.FirstOrDefault(x => x.Status == SESSION_STATUS.SS_ONLINE);
                    if (ssn == null)
                    {
                        //非在线备份
                        if (server.QuoteLevel == QuoteLevel.L2 && this.level2Session != null)
                        {
                            ssn = this.level2Session;
                            ssn.Options.HeartbeatTimeout = 3;
                            ssn.Options.UserName = !string.IsNullOrEmpty(server.User) ? server.User : quoteAdapter.User;
                            ssn.Options.Password = !string.IsNullOrEmpty(server.Password) ? server.Password : quoteAdapter.Password;
                            ssn.Options.ReconnRetries = server.ReconnRetries;

                            ssn.OnStartEvent -= OnSessionStart;
                            ssn.OnCloseEvent -= OnSessionClose;
                            ssn.OnErrorEvent -= OnSessionError;
                            ssn.OnCoreEvent -= OnSessionCore;
                            ssn.OnReceivedEvent -= OnSessionReceived;
                            ssn.OnRequestTimeOutEvent -= OnSessionRequestTimeOut;

                            ssn.OnStartEvent += OnSessionStart;
                            ssn.OnCloseEvent += OnSessionClose;
                            ssn.OnErrorEvent += OnSessionError;
                            ssn.OnCoreEvent += OnSessionCore;
                            ssn.OnReceivedEvent += OnSessionReceived;
                            ssn.OnRequestTimeOutEvent += OnSessionRequestTimeOut;

                            ssn.Options.SetServerIp(server.Ip, 0);
                            ssn.Options.SetServerPort((ushort)server.Port, 0);
                            ssn.AsyncConnect(server.Ip, (ushort)server.Port);
                        }
                        // Only this branch, where no session was online, registers the server
                        // again.
                        RegisterServer(server, ssn);
                    }
                    else
                    {
                        // The new retry count is applied before the slot-0 endpoint is replaced
                        // and AsyncConnect starts.
                        ssn.Options.ReconnRetries = server.ReconnRetries;//需要重连
                        ssn.Options.SetServerIp(server.Ip, 0);
                        ssn.Options.SetServerPort((ushort)server.Port, 0);
                        ssn.AsyncConnect(server.Ip, (ushort)server.Port);//重连
                    }
                }
                #region 初始化相关的RouterMessage,并且保存对应的session;
                // As in InternalInit, the first server to claim a function code keeps it.
                if (marketProducts.ContainsKey(server.Id))
                {
                    foreach (string func in marketProducts[server.Id])
                    {
                        if (!sessionsByCode.ContainsKey(func))
                            sessionsByCode.Add(func, ssn);
                    }
                }
                #endregion

                // This check runs once for each server in the loop. Enumerable.All returns true on
                // an empty list, so a configuration with no ServerInfos also passes it.
                List<QUABERIX.Common.Models.ServerInfo> serverInfoList = quoteAdapter.ServerInfos;
                //如果无初始服务器IP,则服务器域名拼接端口有效
                if (serverInfoList.All(x => string.IsNullOrEmpty(x.IP) && x.Port <= 0))
                {
                    // Each market whose session has lost its connection is pointed at
                    // backupSession. The matching exchange in backupSession's server info is then
                    // marked in use and its status is raised.
                    var c = this.sessionsByMarket.Where(x => x.Value.Status == SESSION_STATUS.SS_CONNECTLOST);
                    if (c.Count() > 0)
                    {
                        foreach (var d in c)
                        {
                            //复位（使用的是同一个IP）
                            this.sessionsByMarket[d.Key] = backupSession;
                            var uc = FindServerInfo(backupSession);
                            if (uc.ExchangesDic != null && uc.ExchangesDic.ContainsKey(d.Key))
                            {
                                uc.ExchangesDic[d.Key].IsInUse = true;
                                RaiseOnSessionStatusChanged(this, uc, uc.ExchangesDic[d.Key], uc.Status);
                            }
                        }
                        // One summary event follows the individual status changes. It is raised
                        // only when at least one market was switched.
                        RaiseOnL2LoginOut(this, null, L2LoginOutType.UnSelected, "IsInUse状态重新设置,补偿补上注销的会话;");
                    }
                }
            }
        }
        #endregion
    }
}
