using System;
using System.IO;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 配置管理: the settings shipped in the Config folder beside the program (server lists,
    /// trading times) and the ones kept per installation in the AppConfigs folder.
    /// </summary>
    public partial class ConfigManager
    {
        public const string ConfigFolder = "Config";

        public const string AppConfigsFolder = "AppConfigs";

        private static readonly object m_lock = new object();

        private static ConfigManager m_instance;

        public static ConfigManager GetInstance()
        {
            lock (m_lock)
            {
                if (m_instance == null)
                {
                    m_instance = new ConfigManager();
                }
                return m_instance;
            }
        }

        private ConfigManager()
        {
            ServerXmlConfig = ServerXmlConfig.Load(GetConfigFilePath(ServerXmlConfig.FileName));
            TradingTimeConfig = TradingTimeConfig.Load(GetConfigFilePath(TradingTimeConfig.FileName));
            BizConfig.Load(GetAppConfigsFilePath("BizConfig"), "Biz");
            SystemConfig.Load(GetAppConfigsFilePath("SystemConfig"), "System");
            StrategyConfig.Load(GetAppConfigsFilePath("StrategyConfig"), "Strategy");
            CustomLayout.Load(GetAppConfigsFilePath("CustomLayout"), "Layout");
            FeedBackConfig.Load(GetAppConfigsFilePath("FeedBackConfig"), "FeedBack");
        }

        /// <summary>
        /// 服务器配置
        /// </summary>
        public ServerXmlConfig ServerXmlConfig { get; private set; }

        /// <summary>
        /// 交易时间配置
        /// </summary>
        public TradingTimeConfig TradingTimeConfig { get; private set; }

        /// <summary>
        /// 业务参数
        /// </summary>
        public BizConfig BizConfig { get; } = new BizConfig();

        /// <summary>
        /// 系统设置
        /// </summary>
        public SystemConfig SystemConfig { get; } = new SystemConfig();

        /// <summary>
        /// 组合策略参数
        /// </summary>
        public StrategyConfig StrategyConfig { get; } = new StrategyConfig();

        /// <summary>
        /// 界面布局设置
        /// </summary>
        public CustomLayout CustomLayout { get; } = new CustomLayout();

        /// <summary>
        /// 提示设置
        /// </summary>
        public FeedBackConfig FeedBackConfig { get; } = new FeedBackConfig();

        /// <summary>
        /// Raised after Save, with this manager as the argument.
        /// </summary>
        public event Action<object> ConfigChangeNofity;

        /// <summary>
        /// Path of a shipped settings file.
        /// </summary>
        public string GetConfigFilePath(string fileName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigFolder, fileName);
        }

        /// <summary>
        /// Path of the per-installation file of that name (".xml" is added); the folder is created
        /// when missing.
        /// </summary>
        public string GetAppConfigsFilePath(string name)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppConfigsFolder);
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name + ".xml");
        }

        /// <summary>
        /// Writes the per-installation settings and tells the listeners.
        /// </summary>
        public void Save()
        {
            BizConfig.Save(GetAppConfigsFilePath("BizConfig"), "Biz");
            SystemConfig.Save(GetAppConfigsFilePath("SystemConfig"), "System");
            StrategyConfig.Save(GetAppConfigsFilePath("StrategyConfig"), "Strategy");
            CustomLayout.Save(GetAppConfigsFilePath("CustomLayout"), "Layout");
            FeedBackConfig.Save(GetAppConfigsFilePath("FeedBackConfig"), "FeedBack");
            ConfigChangeNofity?.Invoke(this);
        }
    }
}
