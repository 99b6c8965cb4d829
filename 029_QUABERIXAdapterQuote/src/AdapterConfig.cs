/*
 * Reads an XML configuration file into an AdapterConfig that holds a list of quote adapters and
 * optional global log and routing settings. Each adapter carries servers, markets, backup
 * connections and free-form custom data. The single-argument Load walks the QuoteAdapters and
 * GlobalSettings elements and builds the object graph in one pass. The four-argument Load calls it
 * first and can then append one extra adapter and put three routing rules for it at the head of
 * the router list. Adapter and GlobalSettings are plain property holders filled only by these
 * loaders or by callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace QUABERIX.Adapter.Quote
{
    /// <summary>
    /// 适配器上下文对象
    /// </summary>
    public class AdapterConfig
    {
        /// <summary>
        /// 初始化适配器上下文对象
        /// </summary>
        public AdapterConfig()
        {
            // Starts with an empty adapter list, so a config built directly, or loaded from a file
            // without a QuoteAdapters element, never exposes a null list; GlobalSettings has no
            // such default and stays null.
            QuoteAdapters = new List<Adapter>();            
        }

        /// <summary>
        /// 上下文
        /// </summary>
        public object Context
        {
            // Neither Load sets this; it stays null until a caller assigns it.
            get;
            set;
        }

        /// <summary>
        /// Null unless the file has a GlobalSettings element; when that element is present, its
        /// Routers list is always created, though Log may stay null.
        /// </summary>
        public GlobalSettings GlobalSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Adapters in file order; the four-argument Load may append one more at the end.
        /// </summary>
        public List<Adapter> QuoteAdapters
        {
            get;
            set;
        }


        /// <summary>
        /// 从配置文件中加载配置
        /// </summary>
        /// <param name="configFile"></param>
        public static AdapterConfig Load(string configFile)
        {
            // Checked before the try block, so a missing file surfaces as FileNotFoundException
            // rather than being wrapped in the InvalidOperationException below.
            if (!File.Exists(configFile))
            {
                throw new FileNotFoundException("配置文件" + configFile + "未找到。");
            }

            // Every parsing failure is caught here and rethrown as InvalidOperationException, such
            // as malformed XML, a missing required attribute (reading Value on a null attribute
            // throws), a non-numeric number or a duplicate custom-data key.
            try
            {
                AdapterConfig adapterConfig = new AdapterConfig();

                XElement root = XElement.Load(configFile);
                if (root.Element("QuoteAdapters") != null)
                {
                    // Replaces the constructor's list; without a QuoteAdapters element the empty
                    // list from the constructor is kept.
                    adapterConfig.QuoteAdapters = new List<Adapter>();
                    Adapter quoteAdapter = null;
                    foreach (XElement xAdapter in root.Element("QuoteAdapters").Elements("Adapter"))
                    {
                        quoteAdapter = new Adapter();
                        // id, assembly and className are required, because reading Value of an
                        // absent attribute throws and aborts the whole load. The id overwrites the
                        // hash-code default set by the Adapter constructor.
                        quoteAdapter.Id = xAdapter.Attribute("id").Value;
                        quoteAdapter.Name = xAdapter.Attribute("name") == null ? string.Empty : xAdapter.Attribute("name").Value;
                        quoteAdapter.User = xAdapter.Attribute("user") == null ? string.Empty : xAdapter.Attribute("user").Value;
                        quoteAdapter.Password = xAdapter.Attribute("password") == null ? string.Empty : xAdapter.Attribute("password").Value;
                        quoteAdapter.Assembly = xAdapter.Attribute("assembly").Value;
                        quoteAdapter.ClassName = xAdapter.Attribute("className").Value;
                        quoteAdapter.Servers = new List<Server>();

                        // CustomData is always non-null for adapters read from the file, even when
                        // it is empty.
                        quoteAdapter.CustomData = new Dictionary<string, Dictionary<string, string>>();
                        if (xAdapter.Element("CustomData") != null)
                        {
                            // Each child element becomes one entry keyed by its local name,
                            // mapping its attribute names to values; e.g. <Quote depth="5"/>
                            // yields CustomData["Quote"]["depth"] == "5". Two children with the
                            // same name make Dictionary.Add throw.
                            foreach (XElement xCustomData in xAdapter.Element("CustomData").Elements())
                            {
                                Dictionary<string, string> p = new Dictionary<string, string>();

                                foreach (XAttribute attribute in xCustomData.Attributes())
                                {
                                    p.Add(attribute.Name.LocalName, attribute.Value);
                                }
                                quoteAdapter.CustomData.Add(xCustomData.Name.LocalName, p);
                            }

                        }

                        if (xAdapter.Element("Servers") != null)
                        {
                            Server quoteServer = null;
                            foreach (XElement xserver in xAdapter.Element("Servers").Elements("Server"))
                            {

                                quoteServer = new Server();
                                // Only ip, port and serverName are required per server; every
                                // optional string attribute falls back to an empty string rather
                                // than null.
                                quoteServer.Id = xserver.Attribute("id") == null ? string.Empty : xserver.Attribute("id").Value;
                                quoteServer.Ip = xserver.Attribute("ip").Value;
                                // int.Parse throws on a non-integer port, which fails the entire
                                // load.
                                quoteServer.Port = int.Parse(xserver.Attribute("port").Value);
                                quoteServer.ServerName = xserver.Attribute("serverName").Value;
                                quoteServer.User = xserver.Attribute("user") == null ? string.Empty : xserver.Attribute("user").Value;
                                quoteServer.Password = xserver.Attribute("password") == null ? string.Empty : xserver.Attribute("password").Value;
                                quoteServer.AuthId = xserver.Attribute("authId") == null ? string.Empty : xserver.Attribute("authId").Value;
                                quoteServer.UserToken = xserver.Attribute("userToken") == null ? string.Empty : xserver.Attribute("userToken").Value;
                                // The clientKey and clientSecret attributes feed AppKey and
                                // AppSecret.
                                quoteServer.AppKey = xserver.Attribute("clientKey") == null ? string.Empty : xserver.Attribute("clientKey").Value;
                                quoteServer.AppSecret = xserver.Attribute("clientSecret") == null ? string.Empty : xserver.Attribute("clientSecret").Value;
                                // Retries default to 1 and are replaced only by a parsed value
                                // greater than 1: reconnRetries="3" gives 3, while "0", "-2" or
                                // "abc" leave 1, so the count is never below 1.
                                quoteServer.ReconnRetries = 1;
                                int reconnRetries;
                                if (xserver.Attribute("reconnRetries") != null && int.TryParse(xserver.Attribute("reconnRetries").Value, out reconnRetries) && reconnRetries > 1)
                                {
                                    quoteServer.ReconnRetries = reconnRetries;
                                }
                                // Only the exact, case-sensitive value Y switches to level 2; any
                                // other value leaves QuoteLevel untouched.
                                if (xserver.Attribute("useLevel2") != null && xserver.Attribute("useLevel2").Value == "Y")
                                {
                                    quoteServer.QuoteLevel = Common.Models.QuoteLevel.L2;
                                }


                                quoteServer.Markets = new List<Market>();
                                if (xserver.Element("Markets") != null)
                                {
                                    Market market = null;
                                    foreach (XElement xMarket in xserver.Element("Markets").Elements("Market"))
                                    {
                                        market = new Market();
                                        // mic and describe are required. The two flags below are
                                        // true only for an exact Y, and MarketType is assigned
                                        // only when its attribute exists.
                                        market.MIC = xMarket.Attribute("mic").Value;
                                        market.Describe = xMarket.Attribute("describe").Value;
                                        market.IsSelected = xMarket.Attribute("isSelected") != null && xMarket.Attribute("isSelected").Value == "Y";
                                        market.UseMarketCode = xMarket.Attribute("useMarketCode") != null && xMarket.Attribute("useMarketCode").Value == "Y";
                                        if (xMarket.Attribute("marketType") != null)
                                        {
                                            market.MarketType = xMarket.Attribute("marketType").Value;
                                        }
                                        quoteServer.Markets.Add(market);
                                    }
                                }

                                // Same shape as the adapter-level CustomData, with the same
                                // failure on duplicate child names.
                                quoteServer.CustomData = new Dictionary<string, Dictionary<string, string>>();
                                if (xserver.Element("CustomData") != null)
                                {
                                    foreach (XElement xCustomData in xserver.Element("CustomData").Elements())
                                    {
                                        Dictionary<string, string> p = new Dictionary<string, string>();

                                        foreach (XAttribute attribute in xCustomData.Attributes())
                                        {
                                            p.Add(attribute.Name.LocalName, attribute.Value);
                                        }
                                        quoteServer.CustomData.Add(xCustomData.Name.LocalName, p);
                                    }

                                }

                                quoteServer.BackupConnects = new List<BackupConnect>();

                                if (xserver.Element("BackupConnects") != null)
                                {
                                    // Every child element is read regardless of its name, and each
                                    // must carry ip and an integer port.
                                    foreach (XElement xBackupConnect in xserver.Element("BackupConnects").Elements())
                                    {
                                        BackupConnect backupConnect = new BackupConnect();
                                        backupConnect.IP = xBackupConnect.Attribute("ip").Value;
                                        backupConnect.Port = int.Parse(xBackupConnect.Attribute("port").Value);
                                        quoteServer.BackupConnects.Add(backupConnect);
                                    }
                                }

                                quoteAdapter.Servers.Add(quoteServer);
                            }



                        }
                        // Added even without a Servers element, in which case its server list is
                        // empty.
                        adapterConfig.QuoteAdapters.Add(quoteAdapter);

                    }
                }

                XElement eGlobalSettings = root.Element("GlobalSettings");

                if (eGlobalSettings != null)
                {
                    adapterConfig.GlobalSettings = new GlobalSettings();
                    XElement eLog = eGlobalSettings.Element("Log");
                    if (eLog != null)
                    {
                        // path may be absent, leaving Path null; a missing logLevel counts as 0,
                        // but a non-numeric one throws.
                        adapterConfig.GlobalSettings.Log = new Log()
                        {
                            Path = eLog.Attribute("path")?.Value,
                            LogLevel = int.Parse(eLog.Attribute("logLevel")?.Value ?? "0")
                        };
                    }

                    XElement eRouters = eGlobalSettings.Element("Routers");
                    // Created even without a Routers element, so later code sees an empty list
                    // instead of null whenever GlobalSettings exists.
                    adapterConfig.GlobalSettings.Routers = new List<Router>();
                    Router router = null;
                    if (eRouters != null)
                    {
                        foreach (XElement xRouter in eRouters.Elements("Router"))
                        {
                            // adapterId and func are required; serverId defaults to an empty
                            // string.
                            router = new Router()
                            {
                                AdapterId = xRouter.Attribute("adapterId").Value,
                                Func = xRouter.Attribute("func").Value,
                                ServerId = xRouter.Attribute("serverId") == null ? string.Empty : xRouter.Attribute("serverId").Value
                            };

                            adapterConfig.GlobalSettings.Routers.Add(router);
                        }
                    }
                }

                return adapterConfig;
            }
            catch (Exception e)
            {
                // Only e.Message is carried over; the caught exception is not attached as
                // InnerException.
                throw new InvalidOperationException("配置文件" + configFile + "错误：" + e.Message);
            }
        }

        /// <summary>
        /// 从配置文件中加载配置
        /// </summary>
        /// <param name="configFile">配置文件</param>
        /// <param name="hasHSQCAdapter">
        /// 是否包含沪深行情接口。
        /// true，包含，需要传入适配器库路径，此时将自动在配置的适配器序末尾列新增沪深行情适配器的配置。
        /// 此时适配器需要由调用方控制，后续配置文件中适配器配置将失效。
        /// false, 不包含，调用方使用配置文件中的行情接口。
        /// </param>
        /// <param name="adapterLibPath">沪深行情接口的库文件路径</param>
        /// <param name="adapterId">沪深行情接口适配器编号</param>
        public static AdapterConfig Load(string configFile, bool hasHSQCAdapter, string adapterLibPath, string adapterId)
        {
            // Any exception from the basic load propagates unchanged; when hasHSQCAdapter is false
            // the result is returned exactly as loaded.
            AdapterConfig adapterConfig = Load(configFile);

            if (hasHSQCAdapter)
            {
                // The checks below run in order outside any try block, so the caller sees each
                // specific exception type.
                if(string.IsNullOrWhiteSpace(adapterId))
                {
                    throw new ArgumentNullException("沪深行情适配器的配置文件为空。");
                }

                // The library must exist as the file named by Constant.adapterAssembly inside
                // adapterLibPath; the same combined path becomes the new adapter's Assembly.
                if(!File.Exists(Path.Combine(adapterLibPath, QUABERIX.Adapter.Quote.Data.Constant.adapterAssembly)))
                {
                    throw new FileNotFoundException(string.Format("沪深行情适配器库文件未在{0}找到。", adapterLibPath));
                }

                // At least one routing rule is required before the extra adapter can be added.
                if(adapterConfig.GlobalSettings == null || adapterConfig.GlobalSettings.Routers == null
                    || adapterConfig.GlobalSettings.Routers.Count() == 0)
                {
                    throw new ArgumentNullException("适配器用于没有配置路由规则。");
                }

                // At least one adapter defined in the file is also required before the extra one
                // is appended.
                if(adapterConfig.QuoteAdapters == null || adapterConfig.QuoteAdapters.Count() == 0)
                {
                    throw new ArgumentNullException("未包含适配器配置。");
                }

                // Ids are compared with exact string equality, so an id that differs only in case
                // is accepted.
                if (adapterConfig.QuoteAdapters.Exists(o => o.Id == adapterId))
                {
                    throw new ArgumentException("沪深适配器编号和配置文件中的冲突，必须更换编号。");
                }

                // Each rule is inserted at index 0, so the final order is subscribe, query-range,
                // query, followed by the file's own routers; e.g. file routers R1 and R2 end up
                // fourth and fifth. The empty ServerId matches what a rule without a serverId
                // attribute gets.
                adapterConfig.GlobalSettings.Routers.Insert(0, new Router { Func = "query", AdapterId = adapterId, ServerId = string.Empty });
                adapterConfig.GlobalSettings.Routers.Insert(0, new Router { Func = "query-range", AdapterId = adapterId, ServerId = string.Empty });
                adapterConfig.GlobalSettings.Routers.Insert(0, new Router { Func = "subscribe", AdapterId = adapterId, ServerId = string.Empty });

                // Appended last. Servers, CustomData, User and Password are not set here, so they
                // stay null for this adapter, unlike adapters read from the file.
                adapterConfig.QuoteAdapters.Add(new Adapter { Id = adapterId, Name = "沪深下一代行情", Assembly = Path.Combine(adapterLibPath, QUABERIX.Adapter.Quote.Data.Constant.adapterAssembly), ClassName = "QUABERIX.QuoteAdapter.HSQC.HSQCAdapter" });


                
            }

            return adapterConfig;
        }
    }

    /// <summary>
    /// 行情接口适配器配置
    /// </summary>
    public class Adapter
    {
        /// <summary>
        /// 初始化配置
        /// </summary>
        public Adapter()
        {
            // Gives each instance a default Id from its hash code. The single-argument Load
            // replaces it with the id attribute, and the four-argument Load with the supplied
            // adapterId.
            this.Id = this.GetHashCode().ToString();
        }

        /// <summary>
        /// 适配器编号
        /// </summary>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// 适配器名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string User
        {
            get;
            set;
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// 程序集路径
        /// </summary>
        public string Assembly
        {
            get;
            set;
        }

        /// <summary>
        /// 类名
        /// </summary>
        public string ClassName
        {
            get;
            set;
        }

        /// <summary>
        /// 行情服务端配置
        /// </summary>
        public List<Server> Servers
        {
            get;
            set;
        }

        /// <summary>
        /// 自定义数据
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> CustomData
        {
            get;
            set;
        }

        /// <summary>
        /// Load never fills this; its setter is internal, so only code in this assembly can assign
        /// it.
        /// </summary>
        public List<Common.Models.ServerInfo> ServerInfos
        {
            get;
            internal set;
        }
    }

    /// <summary>
    /// 全局设置，适用于所有适配器
    /// </summary>
    public class GlobalSettings
    {
        /// <summary>
        /// log
        /// </summary>
        public Log Log { get; set; }
        /// <summary>
        /// 路由配置
        /// </summary>
        public List<Router> Routers { get; set; }
    }
}
