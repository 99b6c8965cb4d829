/*
 * Two overloads, one for the K-line chart and one for the trend chart, each build a handler that
 * clears that chart's VarietySuperpositionWindow reference when it runs.
 */
using System;
using System.ComponentModel;
using System.Windows;
using QUABERIX.Common.Models;
using ModulusFE.Indicators;
using QUABERIX.Common.Controls;
namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 大智慧图表
    /// </summary>
    public static partial class StockChartHelper
    {

        #region Internal Methods


        /// <summary>
        /// 设置主图叠加品种
        /// </summary>
        /// <param name="chart"></param>
        internal static void RegisterOpenVarietySuperpositionWindowEvent(QuaberixQuoteKLineChart chart)
        {
            //关闭事件
            EventHandler windowClosed = (_s, _e) => chart.VarietySuperpositionWindow = null;
        }

        /// <summary>
        /// 设置分时主图叠加品种
        /// </summary>
        /// <param name="chart"></param>
        internal static void RegisterOpenVarietySuperpositionWindowEvent(QuaberixQuoteTrendChart chart)
        {
            #region 关闭事件
            // The lambda captures the chart argument and ignores its sender and event data, so it
            // only resets this one chart's property.
            EventHandler windowClosed = (_s, _e) => chart.VarietySuperpositionWindow = null;
            #endregion 
        }

        #endregion


    }
}
