/*
 * Holds the same two properties as MAFMParamModel, a StockChartType and an MALength, in a separate
 * type.
 */
using System.Windows;
using System.Windows.Controls;
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using System.ComponentModel;

namespace QUABERIX.Component.Quote
{
    public class MASARParamModel
    {
        public StockChartType ChartType { get; set; }
        /// <summary>
        /// Set without any range check.
        /// </summary>
        public int MALength { get; set; }
    }
}
