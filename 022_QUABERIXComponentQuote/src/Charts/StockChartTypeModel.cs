using System;
using System.Linq;
using System.Reflection;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Caption text of a chart type (分时, 日线, 5分钟, 3日, ...) and the chart type of a caption.
    /// </summary>
    public static class StockChartTypeModel
    {
        public static string GetHeaderText(StockChartType chartType)
        {
            var header = typeof(StockChartType).GetField(chartType.ToString())?.GetCustomAttribute<EnumHeaderAttribute>()?.Header;
            if (!string.IsNullOrEmpty(header))
            {
                return header;
            }
            string name = chartType.ToString();
            if (name.StartsWith("Minute"))
            {
                return name.Substring("Minute".Length) + "分钟";
            }
            if (name.StartsWith("Day"))
            {
                return name.Substring("Day".Length) + "日";
            }
            return chartType == StockChartType.Tick ? "分笔" : name;
        }

        /// <summary>The chart type whose caption (or name) is text; SingleDay when none is.</summary>
        public static StockChartType GetChartType(string text)
        {
            foreach (StockChartType chartType in Enum.GetValues(typeof(StockChartType)))
            {
                if (GetHeaderText(chartType) == text || chartType.ToString() == text)
                {
                    return chartType;
                }
            }
            return StockChartType.SingleDay;
        }
    }
}
