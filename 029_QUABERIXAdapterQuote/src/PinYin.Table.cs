using System.Text;

namespace QUABERIX.Adapter.Quote
{
    public static partial class PinYin
    {
        /// <summary>
        /// 国标(GB2312)一级汉字按拼音排列：每个声母第一个字的区位码
        /// </summary>
        private static readonly int[] letterStartCodes =
        {
            0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8,
            0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1
        };

        private const string firstLetters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        /// <summary>
        /// 一级汉字最后一个字的区位码
        /// </summary>
        private const int levelOneLastCode = 0xD7F9;

        /// <summary>
        /// 建立一级汉字的拼音首字母表
        /// </summary>
        private static void InitInternal()
        {
            Encoding gb2312 = Encoding.GetEncoding(936);
            int letter = 0;
            for (int code = letterStartCodes[0]; code <= levelOneLastCode; code++)
            {
                int position = code & 0xFF;
                if (position < 0xA1 || position > 0xFE)
                {
                    continue;
                }
                while (letter + 1 < letterStartCodes.Length && code >= letterStartCodes[letter + 1])
                {
                    letter++;
                }
                char c = gb2312.GetString(new[] { (byte)(code >> 8), (byte)position })[0];
                pinyinFirstLetters[c] = new[] { firstLetters[letter] };
            }
        }
    }
}
