using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Prironor.Common.Extend
{
    /// <summary>
    /// 通用工具: copying, password coding, date and time numbers, price ticks and exchange codes.
    /// </summary>
    public static partial class Util
    {
        #region 对象复制

        /// <summary>
        /// A new object of the same type with the readable and writable properties copied (shallow).
        /// </summary>
        public static T AutoCopy<T>(this T src) where T : new()
        {
            T dest = new T();
            CopyProperties(src, dest);
            return dest;
        }

        /// <summary>
        /// A new T with the properties of src that T has under the same name and a fitting type.
        /// </summary>
        public static T AutoCopy<T>(this object src) where T : new()
        {
            T dest = new T();
            CopyProperties(src, dest);
            return dest;
        }

        /// <summary>
        /// Copies the properties of src into dest and returns dest.
        /// </summary>
        public static T AutoCopy<T>(this T src, T dest)
        {
            CopyProperties(src, dest);
            return dest;
        }

        /// <summary>
        /// Copies the properties of src that dest has under the same name and a fitting type.
        /// </summary>
        public static void AutoCopy(this object src, object dest)
        {
            CopyProperties(src, dest);
        }

        private static void CopyProperties(object src, object dest)
        {
            if (src == null || dest == null)
            {
                return;
            }
            Type destType = dest.GetType();
            foreach (PropertyInfo sp in src.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!sp.CanRead || sp.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                PropertyInfo dp = destType.GetProperty(sp.Name, BindingFlags.Public | BindingFlags.Instance);
                if (dp == null || !dp.CanWrite || dp.GetIndexParameters().Length > 0 || !dp.PropertyType.IsAssignableFrom(sp.PropertyType))
                {
                    continue;
                }
                dp.SetValue(dest, sp.GetValue(src, null), null);
            }
        }

        #endregion

        #region 密码加解密

        private static readonly byte[] m_desKey = Encoding.ASCII.GetBytes("PLACEHOL");

        private static readonly byte[] m_desIV = Encoding.ASCII.GetBytes("PLACEHOL");

        /// <summary>
        /// DES, then Base64; null or "" stays as it is.
        /// </summary>
        public static string Encrypt(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            using (var des = new DESCryptoServiceProvider())
            using (ICryptoTransform enc = des.CreateEncryptor(m_desKey, m_desIV))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// The reverse of Encrypt. Text that Encrypt did not make (e.g. a password kept in plain) is
        /// returned unchanged.
        /// </summary>
        public static string Decrypt(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            try
            {
                byte[] data = Convert.FromBase64String(text);
                using (var des = new DESCryptoServiceProvider())
                using (ICryptoTransform dec = des.CreateDecryptor(m_desKey, m_desIV))
                {
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (FormatException)
            {
                return text;
            }
            catch (CryptographicException)
            {
                return text;
            }
        }

        #endregion

        #region 日期时间

        /// <summary>
        /// yyyyMMdd
        /// </summary>
        public static int DateToInt(DateTime date)
        {
            return date.Year * 10000 + date.Month * 100 + date.Day;
        }

        /// <summary>
        /// HHmmss
        /// </summary>
        public static int TimeToInt(DateTime time)
        {
            return time.Hour * 10000 + time.Minute * 100 + time.Second;
        }

        /// <summary>
        /// yyyyMMddHHmmss
        /// </summary>
        public static long TimeToLong(DateTime time)
        {
            return (long)DateToInt(time) * 1000000 + TimeToInt(time);
        }

        /// <summary>
        /// The day of a yyyyMMdd number; DateTime.MinValue when it is no date.
        /// </summary>
        public static DateTime IntToDate(int date)
        {
            DateTime result;
            return DateTime.TryParseExact(date.ToString("D8"), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : DateTime.MinValue;
        }

        /// <summary>
        /// The moment of a yyyyMMdd day and an HHmmss time.
        /// </summary>
        public static DateTime IntToDateTime(int date, int time)
        {
            return IntToDate(date).AddHours(time / 10000).AddMinutes(time / 100 % 100).AddSeconds(time % 100);
        }

        /// <summary>
        /// HHmmss as "HH:mm:ss".
        /// </summary>
        public static string FormatTime(int time)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", time / 10000, time / 100 % 100, time % 100);
        }

        /// <summary>
        /// Seconds past the start of the current period of periodSeconds, for an HHmmss time.
        /// </summary>
        public static int GetModTime(int time, int periodSeconds)
        {
            int seconds = time / 10000 * 3600 + time / 100 % 100 * 60 + time % 100;
            return periodSeconds <= 0 ? 0 : seconds % periodSeconds;
        }

        /// <summary>
        /// A text no other call returns.
        /// </summary>
        public static string GenerateUniqueText()
        {
            return Guid.NewGuid().ToString("N");
        }

        #endregion

        #region 数值

        public static bool IsZero(this double value)
        {
            return Math.Abs(value) < 1e-8;
        }

        public static bool IsZero(this int value)
        {
            return value == 0;
        }

        /// <summary>
        /// Decimal places of a price step: 0.01 gives 2, 0.5 gives 1, 5 gives 0.
        /// </summary>
        public static int GetNumOfDigits(double step)
        {
            string text = Math.Abs(step).ToString("0.##########", CultureInfo.InvariantCulture);
            int idx = text.IndexOf('.');
            return idx < 0 ? 0 : text.Length - idx - 1;
        }

        /// <summary>
        /// The price moved to the nearest multiple of the tick; a tick of zero or less leaves it.
        /// </summary>
        public static double RoundByTick(this double price, double tick)
        {
            if (tick <= 0)
            {
                return price;
            }
            return Math.Round(Math.Round(price / tick, MidpointRounding.AwayFromZero) * tick, GetNumOfDigits(tick));
        }

        #endregion

        #region 代码

        /// <summary>
        /// The legs of a combined code such as "SP a&amp;b" (the part after the last space, split at '&amp;').
        /// </summary>
        public static string[] SplitCombCode(this string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return new string[0];
            }
            string body = code.Substring(code.LastIndexOf(' ') + 1);
            return body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Local exchange codes and the exchange IDs the futures counters use.
        /// </summary>
        private static readonly Dictionary<string, string> m_localToServer = new Dictionary<string, string>
        {
            { "CFF", "CFFEX" }, { "CZC", "CZCE" }, { "DCE", "DCE" }, { "SHF", "SHFE" }, { "INE", "INE" }, { "GFE", "GFEX" },
            { "SHO", "SSE" }, { "SZO", "SZSE" }
        };

        /// <summary>
        /// Local exchange codes and the markets of the H5 quote service.
        /// </summary>
        private static readonly Dictionary<string, string> m_selfToH5 = new Dictionary<string, string>
        {
            { "SH", "XSHG" }, { "SZ", "XSHE" }, { "SHO", "XSHO" }, { "SZO", "XSZO" }, { "CFF", "CCFX" }, { "SHF", "XSGE" },
            { "DCE", "XDCE" }, { "CZC", "XZCE" }, { "INE", "XINE" }, { "HK", "XHKG" }
        };

        /// <summary>
        /// A code with no counterpart is returned as it is.
        /// </summary>
        public static string ExchangeIdToServer(this string exchangeType)
        {
            return Map(m_localToServer, exchangeType, false);
        }

        public static string ExchangeIdToLocal(this string exchangeId)
        {
            return Map(m_localToServer, exchangeId, true);
        }

        public static string SelfTypeToH5(this string exchangeType)
        {
            return Map(m_selfToH5, exchangeType, false);
        }

        /// <summary>
        /// Only the market before the first '.' is mapped, e.g. XSHG.ESA.M gives SH.
        /// </summary>
        public static string H5TypeToSelf(this string h5Type)
        {
            return Map(m_selfToH5, h5Type?.Split('.')[0], true);
        }

        private static string Map(Dictionary<string, string> table, string code, bool reverse)
        {
            if (code == null)
            {
                return null;
            }
            if (!reverse)
            {
                string to;
                return table.TryGetValue(code, out to) ? to : code;
            }
            foreach (KeyValuePair<string, string> kv in table)
            {
                if (kv.Value == code)
                {
                    return kv.Key;
                }
            }
            return code;
        }

        public static bool IsSupportCloseToday(string exchangeType)
        {
            return ExchangeConvert.IsSupportCloseToday(exchangeType);
        }

        #endregion

        #region 文件

        /// <summary>
        /// Sets key=value in [section] of an ini file, adding the section, the key or the file.
        /// </summary>
        public static void WriteIniData(string section, string key, string value, string file)
        {
            List<string> lines = File.Exists(file) ? File.ReadAllLines(file, Encoding.UTF8).ToList() : new List<string>();
            string header = "[" + section + "]";
            int start = lines.FindIndex(l => l.Trim() == header);
            if (start < 0)
            {
                lines.Add(header);
                lines.Add(key + "=" + value);
            }
            else
            {
                int end = lines.FindIndex(start + 1, l => l.TrimStart().StartsWith("["));
                if (end < 0)
                {
                    end = lines.Count;
                }
                int idx = lines.FindIndex(start + 1, end - start - 1, l => l.Split('=')[0].Trim() == key);
                if (idx >= 0)
                {
                    lines[idx] = key + "=" + value;
                }
                else
                {
                    lines.Insert(end, key + "=" + value);
                }
            }
            File.WriteAllLines(file, lines, Encoding.UTF8);
        }

        #endregion
    }
}
