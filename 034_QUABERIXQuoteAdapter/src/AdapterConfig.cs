using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace QUABERIX.QuoteAdapter
{
    /// <summary>
    /// 行情适配器配置类
    /// </summary>
    [XmlRootAttribute("adapterConfig", IsNullable = false)]
    public class AdapterConfig
    {
        /// <summary>
        /// 上下文
        /// </summary>
        public object Context { get; set; }

        /// <summary>
        /// 全局设置
        /// </summary>
        [XmlElement("globalSettings")]
        public GlobalSettings GlobalSettings { get; set; }

        /// <summary>
        /// 适配器列表
        /// </summary>
        [XmlArray("adapters")]
        [XmlArrayItem("adapter")]
        public List<Adapter> QuoteAdapters { get; set; }
    }

    /// <summary>
    /// 行情适配器实体
    /// </summary>
    public class Adapter
    {
        /// <summary>
        /// 适配器Id
        /// </summary>
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// 适配器名称
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        [XmlAttribute("user")]
        public string User { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [XmlAttribute("password")]
        public string Password { get; set; }

        /// <summary>
        /// 模块名
        /// </summary>
        [XmlAttribute("assembly")]
        public string Assembly { get; set; }

        /// <summary>
        /// 类名
        /// </summary>
        [XmlAttribute("className")]
        public string ClassName { get; set; }

        /// <summary>
        /// 服务器列表
        /// </summary>
        [XmlArray("servers")]
        [XmlArrayItem("server")]
        public List<Server> Servers { get; set; }

        /// <summary>
        /// customData节点
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> CustomData { get; set; }
    }

    /// <summary>
    /// 全局设置
    /// </summary>
    public class GlobalSettings
    {
        /// <summary>
        /// 日志相关配置
        /// </summary>
        [XmlElement("log")]
        public Log Log { get; set; }

        /// <summary>
        /// Routers are applied in list order; see ConfigManager for how "*" and named entries
        /// interact.
        /// </summary>
        [XmlArray("routers")]
        [XmlArrayItem("router")]
        public List<Router> Routers { get; set; }
    }

    /// <summary>
    /// 路由实体
    /// </summary>
    public class Router
    {
        /// <summary>
        /// Either the name of an IQuoteBase method or property, without "get_", or "*" for every
        /// member still unassigned.
        /// </summary>
        [XmlAttribute("func")]
        public string Func { get; set; }

        /// <summary>
        /// This must match the id of an adapter entry, or routing throws when the configuration is
        /// loaded.
        /// </summary>
        [XmlAttribute("adapterId")]
        public string AdapterId { get; set; }
    }

    /// <summary>
    /// 日志实体
    /// </summary>
    public class Log
    {
        /// <summary>
        /// 日志路径
        /// </summary>
        [XmlAttribute("path")]
        public string Path { get; set; }

        /// <summary>
        /// 日志级别
        /// </summary>
        [XmlAttribute("logLevel")]
        public int LogLevel { get; set; }
    }

    /// <summary>
    /// 主推服务器基础模型
    /// </summary>
    public class Server
    {
        /// <summary>
        /// 服务器地址
        /// </summary>
        [XmlAttribute("ip")]
        public string Ip { get; set; }

        /// <summary>
        /// 服务器端口
        /// </summary>
        [XmlAttribute("port")]
        public int Port { get; set; }

        /// <summary>
        /// 服务器名称
        /// </summary>
        [XmlAttribute("serverName")]
        public string ServerName { get; set; }

        /// <summary>
        /// 支持的市场
        /// </summary>
        [XmlArray("markets")]
        [XmlArrayItem("market")]
        public List<Market> Markets { get; set; }

        /// <summary>
        /// customData节点
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> CustomData { get; set; }
    }

    /// <summary>
    /// 市场实体
    /// </summary>
    public class Market
    {
        /// <summary>
        /// MIC码
        /// </summary>
        [XmlAttribute("mic")]
        public string MIC { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [XmlAttribute("describe")]
        public string Describe { get; set; }

        /// <summary>
        /// 市场类型
        /// </summary>
        [XmlAttribute("mkttype")]
        public string MarketType { get; set; }
    }
}
