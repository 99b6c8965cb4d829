using System;
using System.Globalization;
using System.IO;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    public static partial class StockChartHelper
    {
        /// <summary>通用指标列表文件 (see SetCommonIndicatorPath)</summary>
        private static string commonIndicatorPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Quote", "CommonIndicator.xml");

        /// <summary>用户选中的指标文件</summary>
        private static string selectedIndicatorPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Quote", "SelectedIndicator.xml");

        /// <summary>默认选中的指标文件</summary>
        private static string defaultSelectedIndicatorPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Quote", "DefaultSelectedIndicator.xml");

        /// <summary>K线窗口数量文件</summary>
        private static string selectedWindowNumPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Quote", "SelectedWindowNum.xml");

        /// <summary>A context menu item whose Tag is the chart (or control) it acts on.</summary>
        private static MenuItem CreateMenuItem(string header, object tag) => GetMenu(header, tag);

        /// <summary>A checkable context menu item whose Tag is the chart it acts on.</summary>
        private static MenuItem CreateCheckMenuItem(string header, object tag)
        {
            MenuItem item = GetMenu(header, tag);
            item.IsCheckable = true;
            return item;
        }

        /// <summary>
        /// Y axis labels of a price panel: the price with the product's decimals and thousands
        /// separators (index points such as 3,245.67).
        /// </summary>
        public static Func<double, string> CreateTradingPriceFormatter(string marketCode, int precision)
        {
            string format = "N" + Math.Max(0, precision);
            return value => double.IsNaN(value) ? string.Empty : value.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>Y axis labels of an index panel (see CreateTradingPriceFormatter).</summary>
        public static Func<double, string> GetIndexYAxisFormatter(string marketCode, int precision) => CreateTradingPriceFormatter(marketCode, precision);

        /// <summary>Y axis labels of a K-line price panel (see CreateTradingPriceFormatter).</summary>
        public static Func<double, string> FormatPrice(string marketCode, int precision) => CreateTradingPriceFormatter(marketCode, precision);
    }
}
