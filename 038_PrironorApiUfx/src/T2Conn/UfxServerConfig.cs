/*
 * Holds server settings as string key/value pairs in one dictionary. ServerKey, Name, IP and
 * LicenseFile are views over fixed keys from ConstDefine; setting one adds or overwrites its
 * entry. Params exposes the live dictionary, so entries changed through it show up in those
 * properties. Lookups of blank keys return a default instead of throwing.
 */
namespace Prironor.Api.Ufx.T2Conn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    public class UfxServerConfig
    {
        /// <summary>
        /// The reference is readonly, but the dictionary contents remain mutable through AddParams
        /// and Params.
        /// </summary>
        private readonly Dictionary<string, string> _params;

        public String ServerKey
        {
            get { return GetParams(ConstDefine.UFX_SERVER_SERVERKEY); }
            set { AddParams(ConstDefine.UFX_SERVER_SERVERKEY, value); }
        }

        public String Name
        {
            get { return GetParams(ConstDefine.UFX_SERVER_NAME); }
            set { AddParams(ConstDefine.UFX_SERVER_NAME, value); }
        }

        public String IP
        {
            get { return GetParams(ConstDefine.UFX_SERVER_IP); }
            set { AddParams(ConstDefine.UFX_SERVER_IP, value); }
        }

        public String LicenseFile
        {
            get { return GetParams(ConstDefine.UFX_SERVER_LICENSE_FILE); }
            set { AddParams(ConstDefine.UFX_SERVER_LICENSE_FILE, value); }
        }

        public Dictionary<String, String> Params => _params;

        public UfxServerConfig()
        {
            _params = new Dictionary<string, string>();
        }

        public void AddParams(String key, String value)
        {
            // Blank or whitespace keys are silently ignored. A duplicate key overwrites the
            // earlier value, so the last write wins.
            if (string.IsNullOrWhiteSpace(key))
            {
                return;
            }
            _params[key] = value;
        }
        public string GetParams(string key)
        {
            string value = string.Empty;
            if (string.IsNullOrWhiteSpace(key))
            {
                return value;
            }
            // TryGetValue sets value to null on a miss. A missing key therefore returns null,
            // while a blank key returns string.Empty.
            _params.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// Returns the first character of the stored value. A blank key, a missing key, or a null
        /// or empty value gives '\0'. For example, "Y" and "Yes" both give 'Y'.
        /// </summary>
        public char GetCharParam(string key)
        {
            char c = '\0';
            if (string.IsNullOrWhiteSpace(key))
            {
                return c;
            }
            string value = string.Empty;
            // A whitespace-only value such as " " is not empty, so it returns ' '.
            if (_params.TryGetValue(key, out value) && !string.IsNullOrEmpty(value))
            {
                c = value.First();
            }
            return c;
        }
    }
}
