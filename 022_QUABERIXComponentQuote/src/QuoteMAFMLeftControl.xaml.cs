/*
 * Bundles a StockChartType and an integer MALength as plain settable properties, with no logic of
 * its own.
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
    public class MAFMParamModel
    {
        public StockChartType ChartType { get; set; }
        /// <summary>
        /// Any int, zero or negative included, is stored unchanged.
        /// </summary>
        public int MALength { get; set; }
    }
}
