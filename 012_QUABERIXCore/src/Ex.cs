/*
 * Extension helpers with no shared state. They convert colours to and from packed integers and
 * ARGB hex, copy or de-duplicate sequences, replace the first occurrence of a substring, map enum
 * values to and from their Description attributes, format decimals, and read XML attribute values.
 * GoList and both DistinctBy overloads are lazy, running only when enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Xml;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;


namespace QUABERIX.Core
{
    /// <summary>
    /// 扩展类
    /// </summary>
    public static class Ex
    {
        /// <summary>
        /// The value is laid out as 0x00BBGGRR, so 0x00336699 gives R=0x99, G=0x66, B=0x33 and the
        /// top byte is ignored. ColorToUint packs the same layout back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Color ColorFromUint(this uint uintColor)
        {
            return new Color()
            {
                R = (byte)uintColor,
                B = (byte)(uintColor >> 16),
                G = (byte)((ushort)uintColor >> 8),
            };
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint ColorToUint(this Color color)
        {
            return (uint)((color.B << 16) | ((ushort)(color.G << 8) | (color.R)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Color ColorFromString(this string color)
        {
            try
            {
                // After every '#' is removed, exactly eight hex digits are read in AARRGGBB order,
                // so "#80FF0000" gives A=0x80, R=0xFF, G=0, B=0.
                if (color.Contains("#"))
                {
                    color = color.Replace("#", "");
                }
                var alpha = color.Substring(0, 2);
                var r = color.Substring(2, 2);
                var g = color.Substring(4, 2);
                var b = color.Substring(6, 2);
                var bA = Convert.ToByte(alpha, 16);
                var bR = Convert.ToByte(r, 16);
                var bG = Convert.ToByte(g, 16);
                var bB = Convert.ToByte(b, 16);
                return Color.FromArgb(bA, bR, bG, bB);
            }
            catch
            {
                // Input that is null, shorter than eight characters or not hex ends here.
                return Colors.Transparent;
            }

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Color ColorWithOpacity(this Color color, byte opacity)
        {
            // Color is a struct, so the caller's value is unchanged and the returned copy must be
            // used.
            color.A = opacity;
            return color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<T> GoList<S, T>(this IEnumerable<S> source)
            where T : class
        {
            foreach (var item in source)
            {
                // Items that are not a T become null rather than being dropped, which keeps the
                // count and order.
                yield return item as T;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<T> GoObservableCollection<T>(this IEnumerable<T> source)
        {
            if (source == null)
            {
                return null;
            }
            var list = new ObservableCollection<T>();
            foreach (var item in source)
            {
                list.Add(item);
            }
            return list;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>
       (this IEnumerable<TSource> source,
        Func<TSource, TKey> keySelector)
        {
            // The set is created on each enumeration, and only the first element for each key is
            // yielded: keys [1,2,1,3] yield positions 0, 1 and 3.
            HashSet<TKey> seen = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                if (seen.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// keySelector is a delegate, so the query is fully enumerated and de-duplicated in memory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>
       (this IQueryable<TSource> source,
        Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> seen = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                if (seen.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
       
        /// <summary>
        /// 替换第一个匹配的字符串
        /// </summary>
        /// <param name="source"></param>
        /// <param name="oldStr"></param>
        /// <param name="newStr"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReplaceFirstIndex(this string source, string oldStr, string newStr)
        {
            //先查找子字符串所在位置 
            string res = source;
            // For "a-b-c", replacing "-" with "+", a is 1 and the result is "a+b-c". An empty
            // oldStr matches at 0, so newStr is prepended.
            int a = source.IndexOf(oldStr);
            //判断字符串是否存在 
            if (a > -1)
            {
                //将开始位置至字符串的长度剪切掉 
                res = source.Remove(a, oldStr.Length);
                //把新字符串放置在剪切掉的地方 
                res = res.Insert(a, newStr);
            }
            return res;
        }
        /// <summary>
        /// 获取枚举描述信息
        /// </summary>
        /// <param name="t">枚举值</param>
        /// <returns>描述信息</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EnumToDesc(this Enum t)
        {
            string result = string.Empty;
            // A value that is not a single named member makes GetField return null, and the call
            // throws.
            var attributes = (DescriptionAttribute[])t.GetType().GetField(t.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0) result = attributes[0].Description;
            return result;
        }

        /// <summary>
        /// 根据描述信息获取枚举值
        /// </summary>
        /// <param name="t">枚举值</param>
        /// <param name="desc">描述信息</param>
        /// <returns>枚举值</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T DescToEnum<T>(this Enum t, string desc)
        {
            // t only supplies the type, and T must be that enum or the cast throws. The first
            // exact Description match wins, and default(T) is returned when nothing matches.
            System.Type type = t.GetType(); //获取类型
            System.Reflection.FieldInfo[] fieldinfos = type.GetFields();
            foreach (System.Reflection.FieldInfo field
                 in fieldinfos)
            {
                foreach (DescriptionAttribute attr
                   in (DescriptionAttribute[])field.GetCustomAttributes(
                    typeof(DescriptionAttribute), false))
                {
                    if (attr.Description == desc)
                        return (T)Enum.Parse(type, field.Name, true);
                }
            }
            return default(T);
        }
        /// <summary>
        /// 小数转为字符串，并处理0
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecimalToStr(this decimal data, int decimals = 2)
        {
            if (data == 0.0m)
            {
                return "-";
            }
            else
            {
                // Banker's rounding applies: 2.345m gives 2.34 and 2.355m gives 2.36, formatted in
                // the current culture.
                return Math.Round(data, decimals).ToString();
            }
        }
      

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetTValue<T>(this XmlAttribute att) where T : class
        {
            if (att == null)
            {
                return default(T);
            }
            else
            {
                try
                {
                    // Value is a string, so the result is non-null only when T is string or
                    // object.
                    return att.Value as T;
                }
                catch
                {

                    return default(T);
                }
            }
        }
    }
}
