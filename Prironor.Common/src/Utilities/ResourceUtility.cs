using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;

namespace Prironor.Common.Utilities
{
    /// <summary>
    /// 资源字符串: the display texts ship in Lang\Strings.txt beside the program, one "key=text" a
    /// line. A key that is not in the file is shown as it is, since many callers pass the text itself.
    /// </summary>
    public static partial class ResourceUtility
    {
        public const string LangFolder = "Lang";

        public const string StringsFile = "Strings.txt";

        private static readonly object m_lock = new object();

        private static Dictionary<string, string> m_strings;

        /// <summary>
        /// The text for the key; the key itself when the file has no such entry, and "" for a null key.
        /// </summary>
        public static string LoadString(this string key)
        {
            if (key == null)
            {
                return string.Empty;
            }
            string text;
            return Strings.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>
        /// The text for the key with {0}, {1}... filled from args.
        /// </summary>
        public static string LoadString(this string key, params string[] args)
        {
            string text = LoadString(key);
            if (args == null || args.Length == 0)
            {
                return text;
            }
            return string.Format(text, args);
        }

        /// <summary>
        /// An application resource (style, brush, color...); default(T) when there is no running
        /// application or no such key.
        /// </summary>
        public static T LoadResource<T>(string key)
        {
            object v = Application.Current == null ? null : Application.Current.TryFindResource(key);
            if (v is T)
            {
                return (T)v;
            }
            return default(T);
        }

        /// <summary>
        /// Reads the strings file again, e.g. after the language changed.
        /// </summary>
        public static void Reload()
        {
            lock (m_lock)
            {
                m_strings = null;
            }
        }

        private static Dictionary<string, string> Strings
        {
            get
            {
                lock (m_lock)
                {
                    if (m_strings == null)
                    {
                        m_strings = Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LangFolder, StringsFile));
                    }
                    return m_strings;
                }
            }
        }

        /// <summary>
        /// Lines are "key=text"; the first '=' splits them, blank lines and lines starting with '#'
        /// are skipped, and "\n" in a text stands for a line break. A missing file gives no entries.
        /// </summary>
        private static Dictionary<string, string> Read(string file)
        {
            var dict = new Dictionary<string, string>();
            if (!File.Exists(file))
            {
                return dict;
            }
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                if (line.Length == 0 || line[0] == '#')
                {
                    continue;
                }
                int idx = line.IndexOf('=');
                if (idx <= 0)
                {
                    continue;
                }
                dict[line.Substring(0, idx).Trim()] = line.Substring(idx + 1).Replace("\\n", "\n");
            }
            return dict;
        }
    }
}
