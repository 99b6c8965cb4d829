/*
 * Hosts a quote stock chart that offers only the one-minute, daily and tick chart types. Callers
 * pass a QuoteCode through SetCodeKey, which stores it and hands it to the chart. Releasing V
 * while the chart has focus shows its volume panel, and releasing H hides it.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// VolatilityIndexKLineFromQUABERIX.xaml 的交互逻辑
    /// </summary>
    public partial class VolatilityIndexKLineFromQUABERIX : PluginBase
    {
        /// <summary>
        /// SetCodeKey updates this field; assigning the field directly does not change the chart's
        /// StockCodeKey.
        /// </summary>
        public QuoteCode CodeKey;

        public VolatilityIndexKLineFromQUABERIX()
        {
            InitializeComponent();
            // Replaces the selector's collection rather than adding to it, so the three types
            // below are the only ones offered.
            QuoteChartTypeSelector.ChartTypeCollection = new ObservableCollection<StockChartType>();
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Minute1);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Day);
            QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Tick);
        }

        public void SetCodeKey(QuoteCode product)
        {
            CodeKey = product;
            QuoteStockChart.StockCodeKey = CodeKey;
        }

        /// <summary>
        /// Fires on key release; keys other than V and H leave the volume panel as it is.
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

    }
}
