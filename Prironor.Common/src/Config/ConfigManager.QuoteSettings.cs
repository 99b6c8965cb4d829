using System;
using System.IO;
using System.Xml.Serialization;
using Prironor.DataModel.Common;

namespace Prironor.Common.Config
{
    public partial class ConfigManager
    {
        private SelfHqConfig m_selfHqConfig;

        private TQuoteConfigInfo m_tQuoteConfigInfo;

        /// <summary>
        /// 主题切换通知: raised with the new theme once its brushes are loaded.
        /// </summary>
        public event Action<MtTheme> MtThemeChangeNofity;

        /// <summary>
        /// 自选行情设置, read from its AppConfigs file on first use.
        /// </summary>
        public SelfHqConfig SelfHqConfig
        {
            get
            {
                lock (m_lock)
                {
                    return m_selfHqConfig ?? (m_selfHqConfig = LoadXml<SelfHqConfig>());
                }
            }
        }

        /// <summary>
        /// T型报价上次的标的与月份, read from its AppConfigs file on first use and written back with
        /// the other settings on every Save.
        /// </summary>
        public TQuoteConfigInfo TQuoteConfigInfo
        {
            get
            {
                lock (m_lock)
                {
                    if (m_tQuoteConfigInfo == null)
                    {
                        m_tQuoteConfigInfo = LoadXml<TQuoteConfigInfo>();
                        ConfigChangeNofity += o => { if (o == this) Save<TQuoteConfigInfo>(); };
                    }
                    return m_tQuoteConfigInfo;
                }
            }
        }

        /// <summary>
        /// Writes one of the settings kept in its own AppConfigs file (named as its type) and tells
        /// the listeners.
        /// </summary>
        public void Save<T>() where T : class
        {
            object config = typeof(T) == typeof(SelfHqConfig) ? (object)SelfHqConfig : typeof(T) == typeof(TQuoteConfigInfo) ? TQuoteConfigInfo : null;
            if (config == null)
            {
                return;
            }
            lock (m_lock)
            {
                using (var stream = File.Create(GetAppConfigsFilePath(typeof(T).Name)))
                {
                    new XmlSerializer(typeof(T)).Serialize(stream, config);
                }
            }
            ConfigChangeNofity?.Invoke(config);
        }

        /// <summary>
        /// A missing or unreadable file gives the defaults.
        /// </summary>
        private T LoadXml<T>() where T : class, new()
        {
            string file = GetAppConfigsFilePath(typeof(T).Name);
            if (File.Exists(file))
            {
                try
                {
                    using (var stream = File.OpenRead(file))
                    {
                        return (T)new XmlSerializer(typeof(T)).Deserialize(stream) ?? new T();
                    }
                }
                catch (InvalidOperationException)
                {
                    // An unreadable file is replaced on the next save.
                }
            }
            return new T();
        }
    }
}
