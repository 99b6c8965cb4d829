/*
 * Shows a price chart for one security, with a period selector and key shortcuts for the volume
 * panel. The constructor fills the selector with nine chart types. SetCodeKey queues the new code
 * on the application dispatcher at Render priority before handing it to the chart, so callers on
 * any thread can use it and the change lands after SetCodeKey returns. Closing publishes a
 * dictionary to the "StockAssociatedPage" handle, and floating detaches the float window from its
 * owner.
 */
using System;
using System.Windows;
using System.Windows.Input;
using QUABERIX.Component.Quote;
using QUABERIX.Common.Models;
using HSUCF.WPF.Core;
using System.Windows.Threading;
using CommonDataInterfaceCenter.Model;
using CommonDataInterfaceCenter.Utility;

namespace StockAssociated
{
    /// <summary>
    /// Interaction logic for KLineFromQUABERIX.xaml
    /// </summary>
    public partial class KLineFromQUABERIX : PluginBase
    {
        //股票代码 格式：600000.XSHG解析成ProdCode:600000，MarketCode:XSHG
        public QuoteCode CodeKey;

        public KLineFromQUABERIX()
        {
            InitializeComponent();
            //图表类型选择控件
            this.QuoteChartTypeSelector.ChartTypeCollection = new System.Collections.ObjectModel.ObservableCollection<StockChartType>();
            this.QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Minute1);
            this.QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Day);
            this.QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Min5);
            this.QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Min15);
            this.QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Min30);
            this.QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Min60);
            this.QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Week);
            this.QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Month);
            this.QuoteChartTypeSelector.ChartTypeCollection.Add(StockChartType.Quarter);
        }

        public void SetCodeKey(QuoteCode product)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                {
                    try
                    {
                        // CodeKey is written here, inside the queued work, so reading it right
                        // after SetCodeKey can still give the previous code.
                        this.CodeKey = product;
                        this.QuoteStockChart.StockCodeKey = this.CodeKey;
                    }
                    catch (Exception ex)
                    {
                        ToolUtility.getToolInstance().LogSysWarn(ex, "StockAssociated.KLineFromQUABERIX.SetCodeKey");
                    }
                }));
        }

        /// <summary>
        /// 监听键盘事件，判断是否按下了快捷键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuoteStockChart_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Only V and H act and any other key is ignored. e.Handled is left unset, so the chart
            // still receives every key.
            if(e.Key==Key.V)
            {
                // 显示成交量面板KlineCharts
                StockChartProperties.SetShowVolumePanel(this.QuoteStockChart, true);
            }
            else if (e.Key == Key.H)
            {
                // 隐藏成交量面板KlineCharts
                StockChartProperties.SetShowVolumePanel(this.QuoteStockChart, false);
            }
            return;
        }

        //IUV双向报价控件
        private void QuoteBidOffer_QuaberixQuotePriceClicked(object sender, QuaberixQuoteBidOfferEventArgs e)
        {
        }

        private void PluginBase_PluginClosed(object sender, EventArgs e)
        {
            System.Collections.Generic.Dictionary<string, int> dic = new System.Collections.Generic.Dictionary<string, int>();
            dic.Add("KLineFromQUABERIX", 0);
            // Publishing 0 under "KLineFromQUABERIX" lets the host page restore the docked chart and
            // allow another pop-out.
            UcfContext.EventAggregator.Publish(dic, true, null, new string[] { "StockAssociatedPage" });
        }

        private void PluginBase_PluginFloated(object sender, EventArgs e)
        {
            // Clearing Owner lets the floating window minimize and stack on its own instead of
            // following the main window.
            this.FloatWindow.Owner = null;
        }
    }
}
