/*
 * Builds the quote adapter setup from an AdapterConfig, either read from a file or passed in, and
 * answers which IQuoteBase instance serves a given interface function and market. Init first seeds
 * a route table keyed by the IQuoteBase method and event names, then fills it from the configured
 * routers. Reading the adapter dictionary during that step loads every configured assembly and
 * creates one instance per adapter id. Init then builds per-adapter server and market info and a
 * map from market code to adapter. GetQuoteBase combines the function table, the default "*"
 * entry, the market map and the switch adapter list to pick an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using QUABERIX.Common.Models;

namespace QUABERIX.Adapter.Quote
{
    /// <summary>
    /// 配置管理类
    /// </summary>
    public partial class ConfigManager
    {
        /// <summary>
        /// 域名解析锁
        /// </summary>
        private readonly object _domainLockObject = new object();

        /// <summary>
        /// Adapter行情库实例(按Id)
        /// </summary>
        private Dictionary<string, IQuoteBase> _md520IntfaceDictionary;

        /// <summary>
        /// 通过文件加载配置
        /// </summary>
        /// <param name="fileName">配置文件名</param>
        public ConfigManager(string fileName)
        {
            // A relative name is resolved against the application base directory, not the current
            // working directory, so the same name works whatever directory the process starts in.
            if (!Path.IsPathRooted(fileName))
            {
                fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            }

            var adapterConfig = LoadDefaultConfig(fileName);
            Init(adapterConfig);
        }

        /// <summary>
        /// 通过对象加载配置
        /// </summary>
        /// <param name="config">配置域对象</param>
        public ConfigManager(AdapterConfig config)
        {
            Init(config);
        }

        /// <summary>
        /// Order matters: RegisterServer fills the function routes and the "*" default, and
        /// InitQuaberixServerInfo reads IQuoteBaseDictionary["*"], so it has to run second.
        /// </summary>
        internal void Init(AdapterConfig config)
        {
            // Fresh containers on every Init, so function routes and switch adapters from an
            // earlier configuration do not carry over.
            IQuoteBaseDictionary = new Dictionary<string, IQuoteBase>();
            SwitchAdapters = new List<string>();

            Config = config;

            RegisterServer();

            InitQuaberixServerInfo();
        }

        /// <summary>
        /// 获取配置对象
        /// </summary>
        public AdapterConfig Config { get; private set; }
        /// <summary>
        /// 交易所行情库字典
        /// </summary>
        internal Dictionary<string, IQuoteBase> IQuoteBaseDictionary { get; private set; }

        /// <summary>
        /// Adapter行情库实例字典(首次访问时加载)
        /// </summary>
        internal Dictionary<string, IQuoteBase> Md520IntfaceDictionary
        {
            get
            {
                // The adapter instances are created once, on first access, under the same lock
                // InitQuaberixServerInfo holds; the lock is not reentrant-sensitive because
                // Monitor allows the same thread to re-enter it.
                lock (_domainLockObject)
                {
                    if (_md520IntfaceDictionary == null)
                    {
                        _md520IntfaceDictionary = LoadIQuoteBaseDictionary();
                    }
                    return _md520IntfaceDictionary;
                }
            }
        }

        /// <summary>
        /// IUV的连接信息
        /// </summary>
        internal Dictionary<string, List<ServerInfo>> QuaberixServerInfos = new Dictionary<string, List<ServerInfo>>();

        /// <summary>
        /// 市场-行情库字典
        /// </summary>
        private readonly Dictionary<string, IQuoteBase> _marketIQuoteBaseDictionary =
            new Dictionary<string, IQuoteBase>();

        /// <summary>
        /// 并存配置
        /// </summary>
        internal List<string> SwitchAdapters = new List<string>();

        /// <summary>
        /// 获取默认(第一个)的Adapter
        /// </summary>
        public Adapter GetDefaultAdapter()
        {
            // Only an explicit "*" router counts here. If none exists this throws, even though
            // RegisterServer fell back to the first adapter. A null Routers list makes
            // FirstOrDefault throw ArgumentNullException, and an AdapterId with no matching
            // adapter yields null.
            if (Config == null) throw new NullReferenceException("配置域对象为空");
            var defaultRouter = Config.GlobalSettings.Routers.FirstOrDefault(x => x.Func == "*");
            if (defaultRouter == null) throw new NullReferenceException("配置域对象为空");
            return Config.QuoteAdapters.FirstOrDefault(x => x.Id == defaultRouter.AdapterId);
        }

        /// <summary>
        /// Picks the instance for a call. With no market code the function route alone decides, and
        /// an unknown function name throws KeyNotFoundException. With a market code, a function
        /// routed to a non-default adapter keeps that route. Otherwise the market prefix is looked
        /// up in the market map, and a non-default adapter found there is used only when its id,
        /// found by reverse lookup on the instance reference, is in SwitchAdapters. Every other
        /// case returns the default.
        /// </summary>
        public IQuoteBase GetQuoteBase(string function, string marketCode = null)
        {
            if (string.IsNullOrEmpty(marketCode)) return IQuoteBaseDictionary[function];
            var getItQb = IQuoteBaseDictionary[function];
            var defaultQb = IQuoteBaseDictionary["*"];
            if (getItQb != defaultQb) return getItQb;
            // The part before the first dot is the market key, e.g. "ABC.123" gives "ABC"; a code
            // with no dot is used whole.
            var iMic = marketCode.Split('.')[0];
            if (!_marketIQuoteBaseDictionary.ContainsKey(iMic))
            {
                return defaultQb;
            }
            var marketQuoteBase = _marketIQuoteBaseDictionary[iMic];
            if (marketQuoteBase == defaultQb) return defaultQb;
            // 如果是并存行情库，则并存行情库直接返回QuoteBase
            return SwitchAdapters.Contains(_md520IntfaceDictionary.FirstOrDefault(x => ReferenceEquals(x.Value, marketQuoteBase)).Key) ? marketQuoteBase : defaultQb;
        }

        /// <summary>
        /// 初始化IUV连接信息
        /// 20190130 
        /// </summary>
        private void InitQuaberixServerInfo()
        {
            // Rebuilds QuaberixServerInfos from scratch. Each adapter with servers gets one list,
            // and that same list object is also assigned to the adapter's ServerInfos.
            lock (_domainLockObject)
            {
                // Needed below: every market served by the default adapter ends up mapped to it.
                var defaultQb = IQuoteBaseDictionary["*"];
                QuaberixServerInfos.Clear();
                ServerInfo serveInfo = null;
                MarketInfo marketInfo = null;
                foreach (var adapter in Config.QuoteAdapters)
                {
                    if (adapter.Servers != null)
                    {
                        if (!QuaberixServerInfos.ContainsKey(adapter.Id))
                        {
                            QuaberixServerInfos.Add(adapter.Id, new List<ServerInfo>());
                        }

                        // 遍历所有行情服务器
                        foreach (var item in adapter.Servers)
                        {
                            // 判断当前是否存在serverInfo
                            // 如果未配置备用行情则不再赋值备用行情
                            if (QuaberixServerInfos[adapter.Id].Any(x => x.IP == item.Ip && x.Port == item.Port) &&
                                (item.BackupConnects?.Count ?? 0) <= 0)
                            {
                                // A server repeating an IP and Port already seen for this adapter,
                                // with no backup connects, reuses the earlier ServerInfo so its
                                // markets merge into one entry. A server that has backups always
                                // gets its own ServerInfo.
                                serveInfo =
                                    QuaberixServerInfos[adapter.Id].FirstOrDefault(x => x.IP == item.Ip && x.Port == item.Port);
                            }
                            else
                            {
                                // ServerType holds the adapter's class name; backup connects are
                                // copied into common-model objects, or an empty list when none are
                                // configured.
                                serveInfo = new ServerInfo
                                {
                                    IP = item.Ip,
                                    Port = item.Port,
                                    Name = item.ServerName,
                                    QuoteLevel = item.QuoteLevel,
                                    ServerType = adapter.ClassName,
                                    Exchanges = new List<MarketInfo>(),
                                    ExchangesDic = new Dictionary<string, MarketInfo>(),
                                    Status = SessionStatus.Unkown,
                                    BackupConnects = item.BackupConnects?.Select(o => new QUABERIX.Common.Models.BackupConnect { IP = o.IP, Port = o.Port }).ToList() ?? new List<QUABERIX.Common.Models.BackupConnect>(),
                                };
                                QuaberixServerInfos[adapter.Id].Add(serveInfo);
                            }

                            foreach (var market in item.Markets)
                            {
                                // A market is added when its MIC is new on this server or was
                                // added at a different quote level. In the second case Exchanges
                                // gets a second entry, while ExchangesDic keeps the first.
                                if (!serveInfo.ExchangesDic.ContainsKey(market.MIC) ||
                                    serveInfo.ExchangesDic[market.MIC].QuoteLevel != item.QuoteLevel)
                                {
                                    marketInfo = new MarketInfo
                                    {
                                        Mic = market.MIC,
                                        Name = market.Describe,
                                        Status = SessionStatus.Unkown,
                                        QuoteLevel = item.QuoteLevel,
                                    };
                                    serveInfo.Exchanges.Add(marketInfo);
                                    if (!serveInfo.ExchangesDic.ContainsKey(market.MIC))
                                    {
                                        serveInfo.ExchangesDic.Add(market.MIC, marketInfo);
                                    }
                                    // The first adapter listing a MIC claims it, but the default
                                    // adapter overwrites any earlier claim. Example: non-default B
                                    // lists XX, then default A lists XX; the map ends at A, so
                                    // GetQuoteBase returns the default for XX.
                                    if (!_marketIQuoteBaseDictionary.ContainsKey(market.MIC) ||
                                        Md520IntfaceDictionary[adapter.Id] == defaultQb)
                                    {
                                        _marketIQuoteBaseDictionary[market.MIC] =
                                            Md520IntfaceDictionary[adapter.Id];
                                    }
                                }
                            }
                        }
                        adapter.ServerInfos = QuaberixServerInfos[adapter.Id];
                    }
                }
            }
        }

        /// <summary>
        /// 初始化路由
        /// </summary>
        private void RegisterServer()
        {
            // Seeds one null route per IQuoteBase method declared on the interface itself.
            // Property accessors and event removers carry SpecialName and are skipped, while an
            // event adder add_X is kept under the name X.
            foreach (var item in typeof(IQuoteBase).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (!item.Attributes.HasFlag(MethodAttributes.SpecialName) || item.Name.StartsWith("add_"))
                {
                    var key = item.Name.StartsWith("add_") ? item.Name.Substring(4, item.Name.Length - 4) : item.Name;
                    if (!IQuoteBaseDictionary.ContainsKey(key))
                        IQuoteBaseDictionary.Add(key, null);
                }
            }
            IQuoteBaseDictionary.Add("*", null);
            if (Config.GlobalSettings.Routers != null)
            {
                var defRoute = string.Empty;
                foreach (var item in Config.GlobalSettings.Routers)
                {
                    // A "*" router fills only keys still null, so function routes listed before it
                    // survive and routes listed after it overwrite. defRoute records its id only
                    // when it filled something.
                    if (item.Func == "*")
                    {
                        foreach (var key in IQuoteBaseDictionary.Keys.ToArray())
                        {
                            if (IQuoteBaseDictionary[key] == null)
                            {
                                // The first read of Md520IntfaceDictionary loads every adapter
                                // assembly. An AdapterId not among the configured adapters throws
                                // KeyNotFoundException.
                                IQuoteBaseDictionary[key] = Md520IntfaceDictionary[item.AdapterId];
                                defRoute = item.AdapterId;
                            }
                        }

                        IQuoteBaseDictionary["*"] = Md520IntfaceDictionary[item.AdapterId];
                    }
                    else
                    {
                        // A Func name that is not an interface member simply becomes a new key.
                        IQuoteBaseDictionary[item.Func] = Md520IntfaceDictionary[item.AdapterId];
                        // Adapters named by function routes become switch adapters unless they
                        // equal the default seen so far. Example: routers "*"→A, GetX→B, GetY→A
                        // give SwitchAdapters [B]. Listing GetY→A before the "*" router adds A as
                        // well, since defRoute is still empty at that point.
                        if (item.AdapterId != defRoute && !SwitchAdapters.Contains(item.AdapterId))
                        {
                            SwitchAdapters.Add(item.AdapterId);
                        }
                    }
                }
            }
            // 如果未指定默认,则取(第一个)
            if (IQuoteBaseDictionary["*"] == null)
            {
                // Without a "*" router, the first entry enumerated from the adapter dictionary
                // becomes the default, or null if there are no adapters. Function keys that no
                // router filled stay null.
                IQuoteBaseDictionary["*"] = Md520IntfaceDictionary.FirstOrDefault().Value;
            }
        }

        /// <summary>
        /// 加载默认配置
        /// </summary>
        /// <param name="fileName">配置文件全路径</param>
        private void LoadConfig(string fileName)
        {
            // The missing-file check sits outside the try, so it surfaces as
            // FileNotFoundException. Parse errors and a null result are rewrapped as
            // InvalidOperationException carrying only the inner message.
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("File Not Found");
            }

            try
            {
                // DTD processing is prohibited and no resolver is set, so a document containing a
                // DTD is rejected and external references are not resolved.
                using (var fileStream = new FileStream(fileName, FileMode.Open))
                using (var reader = XmlReader.Create(fileStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    var serializer = new XmlSerializer(typeof(AdapterConfig));
                    // Sets the Config property directly; nothing here runs Init, so routes and
                    // server info are not rebuilt.
                    Config = serializer.Deserialize(reader) as AdapterConfig;
                    if (Config == null)
                    {
                        throw new NullReferenceException("指定配置文件(" + fileName + ")加载失败!");
                    }
                }
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("配置文件解析出错!" + e.Message);
            }
        }

        /// <summary>
        /// 加载默认配置
        /// </summary>
        /// <param name="fileName">配置文件全路径</param>
        private AdapterConfig LoadDefaultConfig(string fileName)
        {
            return AdapterConfig.Load(fileName);
        }

        /// <summary>
        /// 加载Adapter
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, IQuoteBase> LoadIQuoteBaseDictionary()
        {
            var result = new Dictionary<string, IQuoteBase>();
            if (Config != null)
            {
                foreach (var item in Config.QuoteAdapters)
                {
                    // Ids must be unique across adapters, and a repeat stops loading with
                    // ArgumentException. With Config null the result is empty.
                    if (result.ContainsKey(item.Id))
                        throw new ArgumentException("The id attribute can not be repeated:" + item.Id);
                    result.Add(item.Id, CreateAdapterFromConfig(item));
                }
            }
            return result;
        }

        /// <summary>
        /// 根据生成Adapter
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private IQuoteBase CreateAdapterFromConfig(Adapter item)
        {
            var assemblyStr = string.Empty;
            // A second character ':' marks a drive-letter path such as C:\q.dll. Anything else is
            // taken as relative to the base directory, since Assembly.LoadFile needs a full path.
            if (item.Assembly.Length > 2 && item.Assembly[1] == ':') //绝对路径
            {
                assemblyStr = item.Assembly;
            }
            else
            {
                assemblyStr = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, item.Assembly);
            }
            object value;
            try
            {
                var assembly = Assembly.LoadFile(assemblyStr);
                // CreateInstance returns null when the class name is not found in the assembly,
                // and the as cast below also gives null for a type that is not an IQuoteBase.
                // Callers can therefore receive null rather than an exception.
                value = assembly.CreateInstance(item.ClassName);
            }
            catch
            {
                throw;
            }
            return value as IQuoteBase;
        }
    }
}
