/*
 * Builds the routing table that QuoteAdapter uses. It reads the adapter configuration, loads each
 * configured plug-in from its assembly file and class name, and maps every IQuoteBase member name
 * to the plug-in chosen by the router entries. Either constructor sets Config first;
 * GenerateRoaters then collects the interface's method and getter names and resolves router
 * targets through QuoteAdapters. The first read of QuoteAdapters loads all plug-ins at once under
 * a lock. Afterwards, callers read only FunctionDic.
 */
using QUABERIX.QuoteCommon;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace QUABERIX.QuoteAdapter
{
    public class ConfigManager
    {
        /// <summary>
        /// Set from the parsed file by the string constructor, or taken as given by the other
        /// constructor. Routing requires its GlobalSettings to be non-null.
        /// </summary>
        internal AdapterConfig Config;
        private Dictionary<string, IQuoteBase> marketAdapters;

        /// <summary>
        /// Guards the one-time creation of marketAdapters.
        /// </summary>
        private object marketAdapterLocker = new object();

        // 行情适配器列表
        internal Dictionary<string, IQuoteBase> QuoteAdapters
        {
            get
            {
                // The first reader builds every plug-in, and later readers on any thread get that
                // same dictionary.
                lock (marketAdapterLocker)
                {
                    if (marketAdapters == null)
                    {
                        marketAdapters = GenerateAdapters();
                    }
                    return marketAdapters;
                }
            }
        }

        public ConfigManager(string fileName)
        {
            FunctionDic = new Dictionary<string, IQuoteBase>();
            // A relative name is resolved against the application base directory; Path.Combine
            // returns an absolute fileName unchanged.
            LoadAdapterConfig(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
            // Routing reads Config, so it must follow the load.
            GenerateRoaters();
        }

        public ConfigManager(AdapterConfig config)
        {
            FunctionDic = new Dictionary<string, IQuoteBase>();
            Config = config;
            // Routing creates the plug-ins on first use of QuoteAdapters and fills FunctionDic.
            GenerateRoaters();
        }

        /// <summary>
        /// 功能和行情适配器映射
        /// </summary>
        public Dictionary<string, IQuoteBase> FunctionDic { get; set; }

        /// <summary>
        /// 根据IQuoteBase定义生成功能方法列表并按路由设置分配适配器
        /// </summary>
        private void GenerateRoaters()
        {
            Type type = typeof(IQuoteBase);
            // Only public instance members declared on IQuoteBase itself are listed.
            MethodInfo[] methodInfos = type.GetMethods((BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));
            foreach (var methodInfo in methodInfos)
            {
                // 过滤属性和事件
                if (methodInfo.Attributes.HasFlag(MethodAttributes.SpecialName) && !methodInfo.Name.StartsWith("get_"))
                {
                    // Reached for special-name methods other than getters, such as event
                    // add_/remove_ accessors and property setters; these get no routing key.
                    continue;
                }
                // The get_ prefix is removed so a property is keyed by its own name. For example,
                // get_ConnectedServers becomes ConnectedServers, which is what QuoteAdapter looks
                // up with nameof.
                string methodName = methodInfo.Name.StartsWith("get_") ? methodInfo.Name.Substring(4, methodInfo.Name.Length - 4) : methodInfo.Name;
                // Overloads share a name, so only the first adds the key, and all overloads are
                // then routed to one plug-in.
                if (FunctionDic.ContainsKey(methodName))
                {
                    continue;
                }
                // Null marks a member that is not yet routed. It stays null if no router covers
                // it.
                FunctionDic.Add(methodName, null);
            }

            // 根据globalSettings中路由设置
            if (Config.GlobalSettings.Routers != null)
            {
                foreach (Router router in Config.GlobalSettings.Routers)
                {
                    // A func of * fills only the entries still null, so router order matters: a
                    // named route placed before * keeps its plug-in, while one placed after *
                    // replaces it. With routes [GetTick→A, *→B], GetTick stays on A and every
                    // other key goes to B.
                    if (router.Func == "*")
                    {
                        // ToArray copies the keys so the loop can assign values without
                        // enumerating the live key collection.
                        foreach (var item in FunctionDic.Keys.ToArray())
                        {
                            if (FunctionDic[item] == null)
                            {
                                // Reading QuoteAdapters here means the first router triggers
                                // loading of every configured plug-in. An unknown adapterId throws
                                // KeyNotFoundException.
                                FunctionDic[item] = QuoteAdapters[router.AdapterId];
                            }
                        }
                    }
                    else
                    {
                        // Indexer assignment also adds a func that was not among the scanned
                        // names, and it overwrites any earlier assignment for that func.
                        FunctionDic[router.Func] = QuoteAdapters[router.AdapterId];
                    }
                }
            }
        }

        /// <summary>
        /// 反序列化函数
        /// </summary>
        /// <param name="fileName"></param>
        private void DeserializeAdapterConfig(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new Exception("行情配置文件不存在!");
            }
            
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Open))
                {
                    XmlSerializer xSerial = new XmlSerializer(typeof(AdapterConfig));    //表明用于序列化转换的对象类   
                    this.Config = xSerial.Deserialize(fs) as AdapterConfig;
                    if (this.Config == null)
                    {
                        throw new Exception("行情配置文件内容为空!");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("获取行情配置文件出错：" + ex.Message);
            }
        }

        /// <summary>
        /// 加载高级适配器配置
        /// </summary>
        /// <param name="fileName"></param>
        private void LoadAdapterConfig(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new Exception("行情适配器配置文件不存在!");
            }

            // Any failure is rethrown as a plain Exception that carries only the original message.
            // This includes a missing required attribute, whose .Value read on null throws, and a
            // non-numeric port or logLevel.
            try
            {
                AdapterConfig adapterConfig = new AdapterConfig();
                // Parses by hand with XElement, using the element and attribute names that the
                // AdapterConfig serializer attributes declare.
                XElement root = XElement.Load(fileName);
                // Without an adapters element, QuoteAdapters stays null.
                if (root.Element("adapters") != null)
                {
                    adapterConfig.QuoteAdapters = new List<Adapter>();
                    Adapter adapter = null;
                    foreach (var node in root.Element("adapters").Elements("adapter"))
                    {
                        adapter = new Adapter();
                        // id, name, user, password, assembly and className are all required
                        // attributes.
                        adapter.Id = node.Attribute("id").Value;
                        adapter.Name = node.Attribute("name").Value;
                        adapter.User = node.Attribute("user").Value;
                        adapter.Password = node.Attribute("password").Value;
                        adapter.Assembly = node.Attribute("assembly").Value;
                        adapter.ClassName = node.Attribute("className").Value;
                        adapter.Servers = new List<Server>();
                        adapter.CustomData = new Dictionary<string, Dictionary<string, string>>();
                        if (node.Element("customData") != null)
                        {
                            // Each child of customData becomes one entry, keyed by its element
                            // name and holding that element's attributes as name-value pairs. A
                            // repeated element name makes Add throw.
                            foreach (var cNode in node.Element("customData").Elements())
                            {
                                var data = new Dictionary<string, string>();
                                foreach (var cAttr in cNode.Attributes())
                                {
                                    data.Add(cAttr.Name.LocalName, cAttr.Value);
                                }
                                adapter.CustomData.Add(cNode.Name.LocalName, data);
                            }
                        }
                        if (node.Element("servers") != null)
                        {
                            Server server = null;
                            foreach (var svrNode in node.Element("servers").Elements("server"))
                            {
                                server = new Server();
                                server.Ip = svrNode.Attribute("ip").Value;
                                // int.Parse fails on a non-numeric port.
                                server.Port = int.Parse(svrNode.Attribute("port").Value);
                                server.ServerName = svrNode.Attribute("serverName").Value;
                                server.Markets = new List<Market>();
                                if (svrNode.Element("markets") != null)
                                {
                                    Market market = null;
                                    foreach (var marketNode in svrNode.Element("markets").Elements("market"))
                                    {
                                        market = new Market();
                                        market.MIC = marketNode.Attribute("mic").Value;
                                        market.Describe = marketNode.Attribute("describe").Value;
                                        // mkttype is the only optional market attribute; without
                                        // it, MarketType stays null.
                                        if (marketNode.Attribute("mkttype") != null)
                                        {
                                            market.MarketType = marketNode.Attribute("mkttype").Value;
                                        }
                                        server.Markets.Add(market);
                                    }
                                }
                                // Parsed the same way as the adapter-level customData, and always
                                // non-null.
                                server.CustomData = new Dictionary<string, Dictionary<string, string>>();
                                if (svrNode.Element("customData") != null)
                                {
                                    foreach (var cNode in svrNode.Element("customData").Elements())
                                    {
                                        var data = new Dictionary<string, string>();
                                        foreach (var cAttr in cNode.Attributes())
                                        {
                                            data.Add(cAttr.Name.LocalName, cAttr.Value);
                                        }
                                        server.CustomData.Add(cNode.Name.LocalName, data);
                                    }
                                }
                                adapter.Servers.Add(server);
                            }
                        }
                        adapterConfig.QuoteAdapters.Add(adapter);
                    }
                }

                XElement globalSettingsNode = root.Element("globalSettings");
                // In practice globalSettings must be present, because GenerateRoaters reads
                // GlobalSettings.Routers.
                if (globalSettingsNode != null)
                {
                    adapterConfig.GlobalSettings = new GlobalSettings();
                    // Once globalSettings exists, a log element with both path and logLevel is
                    // required.
                    XElement loggerNode = globalSettingsNode.Element("log");
                    adapterConfig.GlobalSettings.Log = new Log
                    {
                        Path = loggerNode.Attribute("path").Value,
                        LogLevel = int.Parse(loggerNode.Attribute("logLevel").Value)
                    };

                    // routers节点
                    XElement routersNode = globalSettingsNode.Element("routers");
                    // Routers is always a list here. When no routers element exists, it is empty,
                    // no route is applied and every FunctionDic entry stays null.
                    adapterConfig.GlobalSettings.Routers = new List<Router>();
                    Router router = null;
                    if (routersNode != null)
                    {
                        foreach (var routerNode in routersNode.Elements("router"))
                        {
                            router = new Router
                            {
                                AdapterId = routerNode.Attribute("adapterId").Value,
                                Func = routerNode.Attribute("func").Value
                            };
                            adapterConfig.GlobalSettings.Routers.Add(router);
                        }
                    }
                }

                // Config is assigned only after the whole file has parsed.
                this.Config = adapterConfig;
            }
            catch (Exception ex)
            {
                throw new Exception("解析行情适配器配置文件出错：" + ex.Message);
            }
        }

        /// <summary>
        /// 根据配置加载行情适配器
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, IQuoteBase> GenerateAdapters()
        {
            Dictionary<string, IQuoteBase> adapters = new Dictionary<string, IQuoteBase>();
            // A null Config gives an empty dictionary.
            if (Config != null)
            {
                foreach (var adapter in Config.QuoteAdapters)
                {
                    // A duplicate id throws; plug-ins for earlier entries have already been
                    // created by then.
                    if (adapters.ContainsKey(adapter.Id))
                    {
                        throw new Exception("行情适配器 Id:" + adapter.Id + " 存在重复Id,请检查配置 ");
                    }
                    adapters.Add(adapter.Id, GetMarketAdapter(adapter));
                }
            }

            return adapters;
        }

        private IQuoteBase GetMarketAdapter(Adapter adapter)
        {
            // The assembly path is resolved against the base directory, giving the absolute path
            // that Assembly.LoadFile needs.
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, adapter.Assembly);
            object resObj;
            try
            {
                Assembly objAssembly = Assembly.LoadFile(fileName);
                // CreateInstance uses the public parameterless constructor and returns null when
                // the assembly has no type named ClassName.
                resObj = objAssembly.CreateInstance(adapter.ClassName);
            }
            catch
            {
                throw;
            }
            // The as cast yields null for an object that does not implement IQuoteBase, so such an
            // entry is stored as null rather than rejected. Calls routed to it later throw
            // NullReferenceException.
            return resObj as IQuoteBase;
        }
    }
}
