using System.Windows;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Chart type names of the target chart's tabs (their caption texts).
    /// </summary>
    public static class StockChartCom
    {
        public const string StockMinChart = "分时";
        public const string StockDayChart = "日线";
        public const string StockMidCycleChart = "周线";
    }

    /// <summary>
    /// Looks up the template parts of the chart controls.
    /// </summary>
    internal static class ChartVisualTreeExtensions
    {
        /// <summary>The first element of type T named name under element (any name when name is empty).</summary>
        public static T FindFirstVisualChild<T>(this DependencyObject element, string name) where T : DependencyObject
        {
            return VisualTreeOper.FindFirstVisualChild<T>(element, name);
        }
    }

    /// <summary>
    /// Hidden strings of the multi-stock chart (the id's text).
    /// </summary>
    internal static class AliasConfig
    {
        public static readonly HiddenText Text = new HiddenText();

        internal sealed class HiddenText
        {
            public string this[int id] => id.ToString();
        }
    }
}
