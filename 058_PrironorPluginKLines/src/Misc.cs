/*
 * Shared values for the plugin: the line kind enum, a timing value, two strings loaded through
 * ResourceUtility when the class is first used, and the history spans that GetBeginDateTime
 * subtracts from the current time.
 */
using System.Runtime.CompilerServices;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.KLines
{
    public static class Misc
    {
        public enum CURRLINE
        {
            NONE,
            KLine,
            TLline
        }
        public static double TWINKLE_TIME = 0.3;

        /// <summary>
        /// 委卖
        /// </summary>
        public static string WACD = ResourceUtility.LoadString("WACD");
        /// <summary>
        /// 最新资讯
        /// </summary>
        public static string LAST = ResourceUtility.LoadString("LAST");

        /// <summary>
        /// History spans used by GetBeginDateTime.
        /// </summary>
        public const int DAY_DIS_ONE_MIN = 7;
        /// <summary>
        /// As GetBeginDateTime uses them, the name prefix gives the unit: DAY_ constants count
        /// days, MONTH_ constants count months and YEAR_ constants count years.
        /// </summary>
        public const int DAY_DIS_FIVE_MIN = 13;
        public const int DAY_DIS_FIFTEEN_MIN = 37;
        public const int MONTH_DIS_THIRTY_MIN = 3;
        public const int MONTH_DIS_SIXTY_MIN = 6;
        public const int MONTH_DIS_DAY_ONE_DAY = 21;
        public const int YEAR_DIS_SEVEN_DAY = 9;
        public const int YEAR_DIS_ONE_MONTH = 26;
        public const int YEAR_DIS_ONE_YEAR = 26;

  
    }
}
