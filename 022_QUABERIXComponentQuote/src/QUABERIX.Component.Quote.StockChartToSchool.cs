/*
 * Result sent back from the stock chart: an offset, a Canvas snapshot and the request parameters,
 * all as plain properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    public class StockChartToSchoolResult
    {
        /// <summary> 这个是分时图与K线图区分的偏移量，主要用于多窗口显示与截图 </summary>
        public System.Windows.Point Offset { get; set; }

        /// <summary> 图形截图 </summary>
        public System.Windows.Controls.Canvas Snapshot { get; set; }

        public SchoolToStockChartParam Param { get; set; }
    }
}
