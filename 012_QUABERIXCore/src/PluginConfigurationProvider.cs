/*
 * Routes configuration keys of the form "plugin.setting" to a per-plugin
 * XmlFileConfigurationProvider backed by ConfigPath/plugin.xml. ConfigPath defaults to
 * config/Plugin under the application base directory. Each public call splits the key, looks up or
 * lazily creates that plugin's provider, and forwards the rest of the key to it. Providers are
 * cached by plugin name for the life of this object. Invalid keys or a failed provider setup give
 * default values, false, or a silent no-op.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QUABERIX.Common.Config;
using QUABERIX.Common.Config.Implement;
using QUABERIX.Common.Config.Interface;
using HSUCF.Log;

namespace QUABERIX.Core
{
    /// <summary>
    /// 混合虚拟组件配置
    /// </summary>
    public sealed class PluginConfigurationProvider : IConfigurationProvider
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, IConfigurationProvider> configurationMap;
        public string ConfigurationSection { get; set; }
        public string EncryptionKey { get; set; }
        /// <summary>
        /// Read only when a plugin's provider is first created; changing it afterwards leaves
        /// cached providers pointing at their existing files.
        /// </summary>
        public string ConfigPath { get; set; }
        public PluginConfigurationProvider()
        {
            configurationMap = new Dictionary<string, IConfigurationProvider>();
            ConfigPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "Plugin");
        }

        public void Decrypt(string value)
        { }

        public void Encrypt(string value)
        { }
        /// <summary>
        /// Splits at the first dot only, so "Foo.a.b" gives (true, "Foo", "a.b"). A key with no dot
        /// or a blank prefix gives false, while "Foo." is still valid, with an empty setting name.
        /// </summary>
        private Tuple<bool, string, string> SplitConfigKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return new Tuple<bool, string, string>(false, string.Empty, string.Empty);
            }
            var splitResult = key.Split(new char[] { '.' }, 2);
            if (splitResult.Length != 2)
            {
                return new Tuple<bool, string, string>(false, string.Empty, string.Empty);
            }
            if (string.IsNullOrWhiteSpace(splitResult[0]))
            {
                return new Tuple<bool, string, string>(false, string.Empty, string.Empty);
            }
            return new Tuple<bool, string, string>(true, splitResult[0], splitResult[1]);
        }
        /// <summary>
        /// Creates the directory and an empty plugin file when they are missing, so the XML
        /// provider has a file to initialize from. Any exception is logged and null is returned.
        /// </summary>
        private IConfigurationProvider GetConfigurationProvider(string pluginName)
        {
            // The map is read and filled under one lock, so threads setting and reading settings
            // at once do not corrupt it.
            lock (_lock)
            {
                // 如果当前字典已包含该配置名
                if (configurationMap.ContainsKey(pluginName))
                {
                    return configurationMap[pluginName];
                }
                try
                {
                    // 初始化配置
                    string filePath = Path.Combine(ConfigPath, pluginName + ".xml");
                    if (!Directory.Exists(ConfigPath))
                    {
                        Directory.CreateDirectory(ConfigPath);
                    }
                    if (!File.Exists(filePath))
                    {
                        // The empty using block only creates the file and closes its handle at
                        // once.
                        using (File.Create(filePath))
                        {
                        }
                    }
                    configurationMap[pluginName] = new XmlFileConfigurationProvider()
                    {
                        FilePath = filePath
                    };
                    configurationMap[pluginName].Initialize();
                    return configurationMap[pluginName];
                }
                catch (Exception ex)
                {
                    HsLogger.Instance.LogException(ex);
                    return null;
                }
            }
        }
        public T GetConfig<T>(string key)
        {
            var splitResult = SplitConfigKey(key);
            if (!splitResult.Item1)
            {
                return default(T);
            }
            var provider = GetConfigurationProvider(splitResult.Item2);
            if (provider == null)
            {
                return default(T);
            }
            return provider.GetConfig<T>(splitResult.Item3);
        }

        public void Initialize()
        {
        }

        public bool IsConfigExist(string key)
        {
            var splitResult = SplitConfigKey(key);
            if (!splitResult.Item1)
            {
                return false;
            }
            var provider = GetConfigurationProvider(splitResult.Item2);
            if (provider == null)
            {
                return false;
            }
            return provider.IsConfigExist(splitResult.Item3);
        }

        /// <summary>
        /// Writes go to the plugin's cached provider; an invalid key or a null provider drops the
        /// value without any signal.
        /// </summary>
        public void SetConfig<T>(string key, T value)
        {
            var splitResult = SplitConfigKey(key);
            if (!splitResult.Item1)
            {
                return;
            }
            var provider = GetConfigurationProvider(splitResult.Item2);
            if (provider == null)
            {
                return;
            }
            provider.SetConfig<T>(splitResult.Item3, value);
        }
    }
}
