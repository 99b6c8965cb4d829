using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using Prironor.DataModel.Common;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 服务器配置 (Config\Server.xml): one list of servers per kind, each server an element whose
    /// attributes become its parameters, e.g. &lt;Server ServerKey="..." IP="127.0.0.1:9003" SysType="2" /&gt;.
    /// </summary>
    public partial class ServerXmlConfig
    {
        public const string FileName = "Server.xml";

        /// <summary>
        /// 交易服务器
        /// </summary>
        public ObservableCollection<ServerConfig> TradeServer { get; } = new ObservableCollection<ServerConfig>();

        /// <summary>
        /// 行情服务器
        /// </summary>
        public ObservableCollection<ServerConfig> QuoteServer { get; } = new ObservableCollection<ServerConfig>();

        /// <summary>
        /// 历史行情服务器
        /// </summary>
        public ObservableCollection<ServerConfig> HisQuoteServer { get; } = new ObservableCollection<ServerConfig>();

        /// <summary>
        /// 外挂行情服务器
        /// </summary>
        public ObservableCollection<ServerConfig> ExtQuoteServer { get; } = new ObservableCollection<ServerConfig>();

        /// <summary>
        /// 指令服务器
        /// </summary>
        public ObservableCollection<ServerConfig> CmdServer { get; } = new ObservableCollection<ServerConfig>();

        /// <summary>
        /// 本地指令
        /// </summary>
        public LocalCmd LocalCmd { get; set; } = new LocalCmd();

        /// <summary>
        /// A missing file gives empty lists; a list element that is missing gives an empty list.
        /// </summary>
        public static ServerXmlConfig Load(string file)
        {
            var cfg = new ServerXmlConfig();
            if (!File.Exists(file))
            {
                return cfg;
            }
            var doc = new XmlDocument();
            doc.Load(file);
            XmlElement root = doc.DocumentElement;
            ReadServers(root, "TradeServer", cfg.TradeServer);
            ReadServers(root, "QuoteServer", cfg.QuoteServer);
            ReadServers(root, "HisQuoteServer", cfg.HisQuoteServer);
            ReadServers(root, "ExtQuoteServer", cfg.ExtQuoteServer);
            ReadServers(root, "CmdServer", cfg.CmdServer);
            var local = root.SelectSingleNode("LocalCmd") as XmlElement;
            if (local != null && local.HasAttribute("Version"))
            {
                cfg.LocalCmd.Version = local.GetAttribute("Version");
            }
            return cfg;
        }

        private static void ReadServers(XmlElement root, string listName, ObservableCollection<ServerConfig> list)
        {
            XmlNode node = root.SelectSingleNode(listName);
            if (node == null)
            {
                return;
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                var e = child as XmlElement;
                if (e == null)
                {
                    continue;
                }
                var server = new ServerConfig();
                foreach (XmlAttribute attr in e.Attributes)
                {
                    server.AddParams(attr.Name, attr.Value);
                }
                list.Add(server);
            }
        }
    }
}
