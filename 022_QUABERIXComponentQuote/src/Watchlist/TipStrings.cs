using System.Collections.Generic;

namespace QUABERIX.Component.Quote.Common
{
    /// <summary>
    /// 提示文字 of the variety selection window; an unknown key is its own text.
    /// </summary>
    internal static class TipStrings
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "MaxCount", "最多只能选择{0}个品种" },
            { "Add", "添加" },
        };

        public static string GetString(string key)
        {
            string text;
            return key != null && Texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
