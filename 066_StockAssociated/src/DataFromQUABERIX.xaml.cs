/*
 * Keeps four quote display controls for one security pointed at the same code, and tells the host
 * page when this panel closes. SetCodeKey only queues the change on the application dispatcher at
 * Loaded priority, so it returns before CodeKey or any child control has changed. An exception
 * inside the queued work is logged as a warning and not rethrown. On close the panel publishes a
 * one-entry dictionary to the "StockAssociatedPage" handle, and on float it detaches the float
 * window from its owner.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using HSUCF.WPF.Core;
using CommonDataInterfaceCenter.Utility;
using QUABERIX.Common;
using QUABERIX.Component.Quote;
using QUABERIX.Common.Models;

namespace StockAssociated
{
    /// <summary>
    /// Interaction logic for DataFromQUABERIX.xaml
    /// </summary>
    public partial class DataFromQUABERIX : PluginBase
    {
        public QuoteCode CodeKey;

        public DataFromQUABERIX()
        {
            InitializeComponent();
        }

        public void SetCodeKey(QuoteCode product)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
                {
                    try
                    {
                        this.CodeKey = product;
                        this.QuoteBidOffer.StockCodeKey = this.CodeKey;

                        this.QuoteSimpleBidOffer.StockCodeKey = this.CodeKey;

                        this.QUABERIXQuoteSnapshot.StockCodeKey = this.CodeKey;

                        this.QuaberixQuoteBusinessDetails.StockCodeKey = this.CodeKey;

                    }
                    catch (Exception ex)
                    {
                        ToolUtility.getToolInstance().LogSysWarn(ex, "DataFromQUABERIX.SetCodeKey");
                    }
                }));
        }

        //IUV双向报价控件
        private void QuoteBidOffer_QuaberixQuotePriceClicked(object sender, QuaberixQuoteBidOfferEventArgs e)
        {
        }

        private void PluginBase_PluginClosed(object sender, EventArgs e)
        {
            System.Collections.Generic.Dictionary<string, int> dic = new System.Collections.Generic.Dictionary<string, int>();
            // StockAssociatedPage copies the value 0 back into its right-panel counter, which lets
            // that page open this panel as a pop-out again.
            dic.Add("DataFromQUABERIX", 0);
            UcfContext.EventAggregator.Publish(dic, true, null, new string[] { "StockAssociatedPage" });
        }

        private void PluginBase_PluginFloated(object sender, EventArgs e)
        {
            this.FloatWindow.Owner = null;
        }
    }
}
