/*
 * Shows quotes for one instrument in a WPF plugin page, with a chart, bid/offer panels, a snapshot
 * and business details. The constructor fixes which chart periods the selector offers. SetCodeKey
 * then gives one code to all five quote controls, so they show the same instrument. Key presses on
 * the chart toggle its volume panel, two icons collapse or restore the right quotation grid, and
 * closing the plugin only hides it.
 */
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote;

namespace OptionTradeAndHold
{
    /// <summary>
    /// KLineFromQUABERIX.xaml 的交互逻辑
    /// </summary>
    public partial class KLineFromQUABERIX : PluginBase
    {
        public QuoteCode CodeKey;//代碼

        public KLineFromQUABERIX()
        {
            InitializeComponent();
            // Assigning a fresh collection drops whatever the selector held, so it offers just the
            // periods added below, in this order.
            QuoteChartTypeSelector.ChartTypeCollection = new System.Collections.ObjectModel.ObservableCollection<StockChartType>();
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Day);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.SingleDay);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.MultiDay);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Day5);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Week);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Month);
            // Quarter and half-year charts: StockChartType has none.
            //QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Quarter);
            //QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.HalfYear);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Year);
        }

        /// <summary>
        /// Each call overwrites the code on all five controls, and whatever product is passed, null
        /// included, goes to them as is.
        /// </summary>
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
        /// V shows the volume panel and H hides it; any other key leaves the chart unchanged.
        /// </summary>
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

        private void QuoteBidOffer_QuaberixQuotePriceClicked(object sender, QuaberixQuoteBidOfferEventArgs e)
        {

        }

        /// <summary>
        /// The icons swap so that only the one that undoes the current state is visible.
        /// </summary>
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

        private void PluginBase_PluginClosing(PluginBase plugin, PluginOperEventArgs e)
        {
            // Cancelling stops the close, and the plugin is only hidden, so the same instance and
            // its code key remain to be shown again.
            e.Cancel = true;
            plugin.IsVisible = false;
        }

        private void PluginBase_PluginFloatWindowClosing(PluginBase plugin, PluginOperEventArgs e)
        {
            // A floating window's close is cancelled the same way, keeping the instance.
            e.Cancel = true;
            plugin.IsVisible = false;
        }
    }
}
