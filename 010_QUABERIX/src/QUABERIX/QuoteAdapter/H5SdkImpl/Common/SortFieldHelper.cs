/*
 * Translates short string field codes through fixed static lookup tables. FormatFieldName looks a
 * code up in fieldNameMap and hands the input back unchanged when there is no entry.
 * FormatFetchFieldName uses the smaller fetchFieldNameMap and yields an empty string on a miss.
 * GetXHKG_IFields exposes indicatorFields. All tables are filled by static initialisers before
 * first use, so no call order is needed.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QUABERIX.QuoteAdapter.H5SdkImpl.Common
{
    /// <summary>
    /// 格式化硬件字段
    /// </summary>
    public static class SortFieldHelper
    {
        #region 排名常量
        /// <summary>
        /// 指定股票列表的指标字段名
        /// </summary>
        private static List<string> indicatorFields = new List<string>
        {
            "6168", "4ba4", "94e4", "64a4", "755c", "38a4", "34e4", "3508",
            "4db4", "7818", "94ea", "67a8", "7e8c", "7e9c", "7e0c", "66f4",
            "6934", "350a", "5504", "7878", "691e", "360a", "361c",
            "35cc", "65d4", "6d04", "385c", "65b2", "669c", "36ec",
            "63f8", "3640", "34fc", "3650", "485c", "365c", "37d8", "677c"
        };
    
        /// <summary>
        /// 硬件字段名对应转换后字段名
        /// </summary>
        private readonly static Dictionary<string, string> fieldNameMap = new Dictionary<string, string>
        {
            {"6168", "9436"},
            {"350a", "9454"},
            {"36ec", "949c"},
            {"7878", "945e"},
            {"34fc", "9520"},
            {"65d4", "952c"},
            {"4ba4", "94f6"},
            {"94e4", "9402"},
            {"66f4", "951a"},
            {"6934", "9470"},
            {"c67e", "9478"},
            {"3508", "947e"},
            {"4db4", "94e2"},
            {"54fd", "94ea"},
            {"6d04", "9510"},
            {"820e", "9502"},
            {"c654", "948d"},
            {"3572", "9492"},
            {"485c", "94ca"},
            {"55c4", "94c8"},
            {"3c04", "94c6"},
            {"5c40", "94c0"},
            {"3c1c", "94ce"},
            {"3c34", "94bc"},
            {"7a34", "94be"},
            {"404a", "94da"},
            {"679a", "94c2"},
            {"3d7c", "94de"},
            {"3d8c", "94a0"},
            {"3d9c", "9494"},
            {"74c0", "94b4"},
            {"4f32", "9562"},
            {"4c34", "951c"},
            {"317c", "939a"},
            {"6c9e", "9466"},
        };

        /// <summary>
        /// 使用硬件字段名获取转换后字段名
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatFieldName(string fieldName)
        {
            // Two lookups are made, ContainsKey and then the indexer, and a null fieldName makes
            // Dictionary throw ArgumentNullException. Example: "6168" is a key, so "9436" comes
            // back.
            if (fieldNameMap.ContainsKey(fieldName)) return fieldNameMap[fieldName];

            // A code without an entry passes through as it is, for example "7818" returns "7818",
            // so callers can send any name through here.
            return fieldName;
        }

        //[ 取字段字典 ]
        /// <summary>
        /// 股票池字段对应SDK字段
        /// </summary>
        private readonly static Dictionary<string, string> fetchFieldNameMap = new Dictionary<string, string>
        {
            {"6168", "350a"}, {"480c", "404a"}, {"66f4", "4f32"}
        };

        /// <summary>
        /// 使用字段名查找K线硬件字段名
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatFetchFieldName(string fieldName)
        {
            // Only three keys exist here, and "6168" yields "350a", which differs from what
            // FormatFieldName returns for the same code.
            if (fetchFieldNameMap.ContainsKey(fieldName)) return fetchFieldNameMap[fieldName];

            // Unlike FormatFieldName, a miss returns string.Empty instead of the input, so callers
            // must test for an empty result.
            return string.Empty;
        }

        /// <summary>
        /// 返回指定股票列表的指标字段名
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetXHKG_IFields()
        {
            // The shared list object itself is returned, not a copy, so any change a caller makes
            // to it is seen by every later call.
            return indicatorFields;
        }
        #endregion
    }
}
