
/*
 * Converts between StockChartType values and their display names with two switch statements that
 * mirror each other case for case. Each listed enum member maps to one name, and that name maps
 * back to the same member. Neither method throws on unknown input: an unlisted enum value becomes
 * an empty string, and any unlisted name becomes SingleDay.
 */
namespace QUABERIX.Component.Quote
{
    public static class TypeSelectorHelper
    {

        /// <summary>
        /// Holds the same text that GetNameByStockChartType returns for StockChartType.Tick, so
        /// callers can compare names against it.
        /// </summary>
        public static string tickType = "Tick";

        // 当前支持的所有 趋势图 和 分时图类型
        public static string[] trendAndMiniteType = { "1日", "多日", "2日", "3日", "4日", "5日", "6日", "7日", "8日", "9日", "10日", "1分钟", "10分钟", "120分钟", "15分钟", "240分钟", "3分钟", "30分钟", "5分钟", "60分钟" };

        /// <summary>
        /// Maps a chart type to its display name; for example, Minute15 gives "15分钟" and Week gives
        /// "周".
        /// </summary>
        public static string GetNameByStockChartType(StockChartType stockChartType)
        {
            // Stays empty for any enum value that has no case below, so callers get "" rather than
            // an exception.
            var name = string.Empty;
            switch (stockChartType)
            {
                case StockChartType.SingleDay: name = "1日"; break;
                case StockChartType.MultiDay: name = "多日"; break;
                case StockChartType.Day2: name = "2日"; break;
                case StockChartType.Day3: name = "3日"; break;
                case StockChartType.Day4: name = "4日"; break;
                case StockChartType.Day5: name = "5日"; break;
                case StockChartType.Day6: name = "6日"; break;
                case StockChartType.Day7: name = "7日"; break;
                case StockChartType.Day8: name = "8日"; break;
                case StockChartType.Day9: name = "9日"; break;
                case StockChartType.Day10: name = "10日"; break;
                case StockChartType.Minute1: name = "1分钟"; break;
                case StockChartType.Minute10: name = "10分钟"; break;
                case StockChartType.Minute120: name = "120分钟"; break;
                case StockChartType.Minute15: name = "15分钟"; break;
                case StockChartType.Minute240: name = "240分钟"; break;
                case StockChartType.Minute3: name = "3分钟"; break;
                case StockChartType.Minute30: name = "30分钟"; break;
                case StockChartType.Minute5: name = "5分钟"; break;
                case StockChartType.Minute60: name = "60分钟"; break;
                // The names from here on (日, 月, Tick, 周, 年) are not in trendAndMiniteType, which
                // holds only the day-count and minute names above.
                case StockChartType.Day: name = "日"; break;
                case StockChartType.Month:
                    name = "月";
                    break;
                case StockChartType.Tick: name = "Tick"; break;
                case StockChartType.Week: name = "周"; break;
                case StockChartType.Year: name = "年"; break;
            }

            return name;
        }

        /// <summary>
        /// Does the inverse of GetNameByStockChartType. Names are compared exactly and
        /// case-sensitively, so "tick" or "5 分钟" match no case.
        /// </summary>
        public static StockChartType GetStockChartTypeByName(string name)
        {
            // SingleDay is the fallback: an unknown name, an empty string or null matches no case
            // and returns it. As a result, the "" from the other method comes back as SingleDay
            // rather than as the original value.
            var type = StockChartType.SingleDay;
            switch (name)
            {
                case "1日": type = StockChartType.SingleDay; break;
                case "多日": type = StockChartType.MultiDay; break;
                case "2日": type = StockChartType.Day2; break;
                case "3日": type = StockChartType.Day3; break;
                case "4日": type = StockChartType.Day4; break;
                case "5日": type = StockChartType.Day5; break;
                case "6日": type = StockChartType.Day6; break;
                case "7日": type = StockChartType.Day7; break;
                case "8日": type = StockChartType.Day8; break;
                case "9日": type = StockChartType.Day9; break;
                case "10日": type = StockChartType.Day10; break;
                case "1分钟": type = StockChartType.Minute1; break;
                case "10分钟": type = StockChartType.Minute10; break;
                case "120分钟": type = StockChartType.Minute120; break;
                case "15分钟": type = StockChartType.Minute15; break;
                case "240分钟": type = StockChartType.Minute240; break;
                case "3分钟": type = StockChartType.Minute3; break;
                case "30分钟": type = StockChartType.Minute30; break;
                case "5分钟": type = StockChartType.Minute5; break;
                case "60分钟": type = StockChartType.Minute60; break;
                case "日": type = StockChartType.Day; break;
                case "月": type = StockChartType.Month; break;
                case "Tick": type = StockChartType.Tick; break;
                case "周": type = StockChartType.Week; break;
                case "年": type = StockChartType.Year; break;
            }

            return type;
        }
    }
}
