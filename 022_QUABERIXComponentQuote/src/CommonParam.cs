/*
 * Plain parameter classes that describe a product by stock code and quote-type code, plus chart
 * request details. ParamBase holds an untyped payload, ProductParam adds the two code strings, and
 * SchoolToStockChartParam inherits both and adds chart type, top time, count and sender id. Values
 * are stored as given, with no checks.
 */
using System;

namespace QUABERIX.Component.Quote
{
    public class ParamBase
    {
        /// <summary>
        /// Typed as object so any payload can be attached; a receiver must cast it back to the type
        /// it expects.
        /// </summary>
        public object Inner { get; set; }
    }

    public class ProductParam : ParamBase
    {
        public string StockCode { get; set; }
        public string HqTypeCode { get; set; }

        public ProductParam() { }
        /// <summary>
        /// Both codes are assigned exactly as passed; null or empty strings are accepted. The
        /// parameterless constructor leaves both null.
        /// </summary>
        public ProductParam(string stockCode, string hqTypeCode)
        {
            StockCode = stockCode;
            HqTypeCode = hqTypeCode;
        }
    }

    /// <summary> 自选股菜单与股票图表 </summary>
    public class SchoolToStockChartParam : ProductParam
    {
        /// <summary>
        /// K线类型
        /// <para>日K</para>
        /// <para>周K</para>
        /// <para>月K</para>
        /// <para>1分钟</para>
        /// <para>3分钟</para>
        /// <para>5分钟</para>
        /// <para>10分钟</para>
        /// <para>15分钟</para>
        /// <para>30分钟</para>
        /// <para>60分钟</para>
        /// <para>120分钟</para>
        /// </summary>
        public string ChartType { get; set; }

        /// <summary>
        /// 显示图形的顶部时间
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// 需要显示多少个
        /// </summary>
        public int Count { get; set; }

        public string SenderID { get; set; }

        public SchoolToStockChartParam() { }
    }
}
