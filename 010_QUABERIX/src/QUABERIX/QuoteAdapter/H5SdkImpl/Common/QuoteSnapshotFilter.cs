using System;
using QUABERIX.Common.Models;

namespace QUABERIX.QuoteAdapter.H5SdkImpl.Common
{
    /// <summary>
    /// 键盘精灵的文字匹配
    /// </summary>
    public static class QuoteSnapshotFilter
    {
        /// <summary>
        /// 代码、名称或拼音简称中含有该文字（不区分大小写）时为真，并把首个匹配位置记入 FilterTextMatchStartIndex
        /// </summary>
        public static bool MatchFilterText(this QuoteSnapshot snapshot, string text)
        {
            if (snapshot == null || string.IsNullOrEmpty(text))
            {
                return false;
            }
            int index = IndexOf(snapshot.ProdCode, text);
            if (index < 0)
            {
                index = IndexOf(snapshot.Name, text);
            }
            for (int i = 0; index < 0 && snapshot.PinYinSpelling != null && i < snapshot.PinYinSpelling.Count; i++)
            {
                index = IndexOf(snapshot.PinYinSpelling[i], text);
            }
            if (index < 0)
            {
                return false;
            }
            snapshot.FilterTextMatchStartIndex = index;
            return true;
        }

        private static int IndexOf(string value, string text)
        {
            return string.IsNullOrEmpty(value) ? -1 : value.IndexOf(text, StringComparison.OrdinalIgnoreCase);
        }
    }
}
