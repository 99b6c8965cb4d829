using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote;

namespace Prironor.Plugin.KLines
{
    /// <summary>
    /// K线图 from the QUABERIX quote components: chart, bid/offer, snapshot and ticks of one code,
    /// set through SetCodeKey.
    /// </summary>
    public partial class KLineFromQUABERIX : PluginBase
    {
        public QuoteCode CodeKey;//代码

        public KLineFromQUABERIX()
        {
            InitializeComponent();
            QuoteChartTypeSelector.ChartTypeCollection = new System.Collections.ObjectModel.ObservableCollection<StockChartType>();
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Day);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.SingleDay);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.MultiDay);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Day5);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Week);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Month);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Year);
        }

        public void SetCodeKey(QuoteCode product)
        {
            CodeKey = product;
            QuoteStockChart.StockCodeKey = CodeKey;
            QuoteBidOffer.StockCodeKey = CodeKey;
            QuoteSimpleBidOffer.StockCodeKey = CodeKey;
            QUABERIXQuoteSnapshot.StockCodeKey = CodeKey;
            QuaberixQuoteBusinessDetails.StockCodeKey = CodeKey;
        }

        /// <summary>
        /// 组合行情: the chart shows one code, the combination's own code comes first.
        /// </summary>
        public void SetGroupCodeKey(List<QuoteCode> products)
        {
            if (products != null && products.Count > 0)
            {
                SetCodeKey(products[0]);
            }
        }

        private void QuoteStockChart_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.V)
            {
                StockChartProperties.SetShowVolumePanel(QuoteStockChart, true);
            }
            else if (e.Key == Key.H)
            {
                StockChartProperties.SetShowVolumePanel(QuoteStockChart, false);
            }
        }

        private void HideIcon_Click(object sender, RoutedEventArgs e)
        {
            RightQuotationGrid.Visibility = Visibility.Collapsed;
            HideIcon.Visibility = Visibility.Collapsed;
            DisplayIcon.Visibility = Visibility.Visible;
        }

        private void DisplayIcon_Click(object sender, RoutedEventArgs e)
        {
            RightQuotationGrid.Visibility = Visibility.Visible;
            HideIcon.Visibility = Visibility.Visible;
            DisplayIcon.Visibility = Visibility.Collapsed;
        }
    }
}
