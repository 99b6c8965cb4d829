using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using QUABERIX.Common.Config.Interface;

namespace QUABERIX.Common.Config.Implement
{
    /// <summary>
    /// 单个XML文件保存的配置：&lt;config&gt;&lt;item key="..."&gt;值&lt;/item&gt;&lt;/config&gt;，
    /// 非字符串的值以XML序列化文本保存
    /// </summary>
    public class XmlFileConfigurationProvider : IConfigurationProvider
    {
        private readonly object _lock = new object();
        private XElement _root = new XElement("config");

        public string FilePath { get; set; }
        public string ConfigurationSection { get; set; }
        public string EncryptionKey { get; set; }

        /// <summary>
        /// Loads FilePath; a missing or empty file starts an empty config.
        /// </summary>
        public void Initialize()
        {
            lock (_lock)
            {
                _root = new XElement("config");
                if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath) && new FileInfo(FilePath).Length > 0)
                {
                    _root = XElement.Load(FilePath);
                }
            }
        }

        private XElement Find(string key)
        {
            return _root.Elements("item").FirstOrDefault(x => (string)x.Attribute("key") == key);
        }

        public T GetConfig<T>(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return default(T);
            }
            string info;
            lock (_lock)
            {
                var item = Find(key);
                if (item == null)
                {
                    return default(T);
                }
                info = item.Value;
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)info;
            }
            return XmlFileSerializerHelper.Deserialize<T>(info);
        }

        public void SetConfig<T>(string key, T value)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            string info = typeof(T) == typeof(string) ? (string)(object)value : XmlFileSerializerHelper.Serialize<T>(value);
            lock (_lock)
            {
                var item = Find(key);
                if (item == null)
                {
                    item = new XElement("item", new XAttribute("key", key));
                    _root.Add(item);
                }
                item.Value = info ?? string.Empty;
                if (!string.IsNullOrEmpty(FilePath))
                {
                    _root.Save(FilePath);
                }
            }
        }

        public bool IsConfigExist(string key)
        {
            lock (_lock)
            {
                return !string.IsNullOrEmpty(key) && Find(key) != null;
            }
        }

        public void Encrypt(string value)
        {
        }

        public void Decrypt(string value)
        {
        }
    }
}
