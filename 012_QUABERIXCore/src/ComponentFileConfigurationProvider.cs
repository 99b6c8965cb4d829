/*
 * Stores each configuration key as its own XML file, named key plus ".xml", under a base directory
 * given at construction. File contents are kept in an in-memory dictionary. GetConfig reads a
 * key's file once and caches its text, caching null for a missing or unreadable file, so later
 * reads of that key use the cache until SetConfig replaces the entry. Strings pass through as raw
 * text, and other types go through XmlFileSerializerHelper. File errors are logged and swallowed
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QUABERIX.Common.Config;
using QUABERIX.Common.Config.Interface;
using QUABERIX.Common.Models;
using HSUCF.Log;

namespace QUABERIX.Core
{
    public class ComponentFileConfigurationProvider : IConfigurationProvider
    {
        /// <summary>
        /// Guards _configView; GetConfig and SetConfig hold it for the whole read or write,
        /// including the file I/O.
        /// </summary>
        private readonly object _beaconLock = new object();
        private readonly string _baseDirectionary;
        private readonly Dictionary<string, string> _configView = new Dictionary<string, string>();
        public string ConfigurationSection { get; set; }
        public string EncryptionKey { get; set; }
        public ComponentFileConfigurationProvider(string baseDirectionary)
        {
            _baseDirectionary = baseDirectionary;
        }

        /// <summary>
        /// A write failure is only logged, so SetConfig's cache can hold a value that the file does
        /// not.
        /// </summary>
        private static void SafeWrite(string filePath, string value)
        {
            try
            {
                File.WriteAllText(filePath, value);
            }
            catch (Exception ex)
            {
                HsLogger.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Returns null both for a missing file and for a read error, so callers cannot tell the
        /// two apart.
        /// </summary>
        private static string SafeRead(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    return File.ReadAllText(filePath);
                }
                return null;
            }
            catch (Exception ex)
            {
                HsLogger.Instance.LogException(ex);
                return null;
            }
        }

        public void Decrypt(string value)
        {
        }

        public void Encrypt(string value)
        {
        }

        public T GetConfig<T>(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return default(T);
            }
            lock (_beaconLock)
            {
                string info = null;
                if (!_configView.ContainsKey(key))
                {
                    info = SafeRead(Path.Combine(_baseDirectionary, key + ".xml"));

                    // A null result is cached too, so a file created later for this key is not
                    // seen by GetConfig until SetConfig writes that key.
                    _configView[key] = info;
                }
                else
                {
                    info = _configView[key];
                }
                if (info == null)
                {
                    return default(T);
                }
                // 处理字符串
                if (typeof(T) == typeof(string))
                {
                    return (T)(object)info;
                }

                return XmlFileSerializerHelper.Deserialize<T>(info);
            }
        }

        public void Initialize()
        { }

        /// <summary>
        /// A cached null does not count as existing; in that case the check falls back to the file
        /// on disk.
        /// </summary>
        public bool IsConfigExist(string key)
        {
            string cached;
            lock (_beaconLock)
            {
                if (_configView.TryGetValue(key, out cached) && cached != null)
                {
                    return true;
                }
            }
            return File.Exists(Path.Combine(_baseDirectionary, key + ".xml"));
        }

        /// <summary>
        /// The cache is updated before the file is written, so later GetConfig calls return the new
        /// value even if SafeWrite fails.
        /// </summary>
        public void SetConfig<T>(string key, T value)
        {
            string info;
            if (typeof(T) == typeof(string))
            {
                info = (string)(object)value;
            }
            else
            {
                info = XmlFileSerializerHelper.Serialize<T>(value);
            }
            // The cache is updated under the lock that GetConfig holds.
            lock (_beaconLock)
            {
                _configView[key] = info;
                SafeWrite(Path.Combine(_baseDirectionary, key + ".xml"), info);
            }
        }
    }
}
