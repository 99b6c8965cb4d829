// Stand-in for the alnonex.t2sdk library: the connection settings store (ini sections and keys).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace alnonex.t2sdk
{
    public class CT2Configinterface : IDisposable
    {
        private readonly Dictionary<string, Dictionary<string, string>> sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public int SetString(string section, string key, string value)
        {
            if (!sections.TryGetValue(section, out var s))
            {
                s = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                sections[section] = s;
            }
            s[key] = value ?? "";
            return 0;
        }

        public int SetInt(string section, string key, int value)
        {
            return SetString(section, key, value.ToString());
        }

        public string GetString(string section, string key, string defaultValue)
        {
            return sections.TryGetValue(section, out var s) && s.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public int GetInt(string section, string key, int defaultValue)
        {
            return int.TryParse(GetString(section, key, null), out int v) ? v : defaultValue;
        }

        /// <summary>Reads an ini file; 0 when read, -1 when the file is missing.</summary>
        public int Load(string file)
        {
            if (!File.Exists(file)) return -1;
            string section = "";
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#")) continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0) SetString(section, line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
            }
            return 0;
        }

        public int Save(string file)
        {
            var sb = new StringBuilder();
            foreach (var s in sections)
            {
                sb.AppendLine("[" + s.Key + "]");
                foreach (var kv in s.Value) sb.AppendLine(kv.Key + "=" + kv.Value);
            }
            File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
            return 0;
        }

        public void Dispose()
        {
        }
    }
}
