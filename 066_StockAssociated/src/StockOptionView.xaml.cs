/*
 * Shows a grid of stock option rows and passes the chosen row on to other parts of the program.
 * Double-clicking a row publishes a QuoteCode for its stock to the "StockAssociatedPage" handle,
 * and publishes the stock code to the trade view model's handle. Releasing the left button on a
 * row publishes a price-set event with the row's last, bid and ask prices. Two buttons show or
 * collapse the grid, and closing publishes "StockOptionPlugin" with 0 so the page docks its option
 * view again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using CommonDataInterfaceCenter.Utility;
using CommonDataInterfaceCenter.Model;
using OptionTradeAndHold;

namespace StockAssociated
{
    /// <summary>
    /// Interaction logic for StockOptionView.xaml
    /// </summary>
    public partial class StockOptionView : PluginBase
    {
        private readonly StockOptionViewModel stockOptionViewModel;

        public StockOptionView()
        {
            InitializeComponent();
            this.stockOptionViewModel = new StockOptionViewModel();
            this.DataContext = this.stockOptionViewModel;
        }

        /// <summary>
        /// 双击StockOptionDataGrid中的行进行相应set
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StockOptionDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var obj = this.StockOptionDataGrid.SelectedItem;

            if (obj != null)
            {
                StockOptionModel model = (StockOptionModel)obj;

                // The market code comes from the exchange type that TradeUtility returns for the
                // stock: "1" gives XSHG and any other value gives XSHE.
                string code = "";
                CommonSecMarketInfo cssi = TradeUtility.getInstance().GetSingleSecMarketInfo(model.StockCode);
                code = "1".Equals(cssi.exchange_type) ? "XSHG" : "XSHE";
                QuoteCode quoteCode = new QuoteCode()
                {
                    ProdCode = model.StockCode,
                    MarketCode = code
                };
                // The page forwards this code to its docked chart and data panel and to any open
                // pop-outs of them.
                UcfContext.EventAggregator.Publish(quoteCode,
                                                false,
                                                null,
                                                new string[] { StockAssociatedPage.currentHandleId });

                //发布通知打开右侧基础查询
                UcfContext.EventAggregator.Publish(model.StockCode, false, null, new string[] { TPriceOptionTradeViewModel.currentHandleId });
            }
        }

        private void StockOptionButton_Click(object sender, RoutedEventArgs e)
        {
            // Both buttons only switch the grid's visibility and leave its data unchanged.
            this.StockOptionDataGrid.Visibility = Visibility.Visible;
        }

        private void GoodsOptionButton_Click(object sender, RoutedEventArgs e)
        {
            this.StockOptionDataGrid.Visibility = Visibility.Collapsed;
        }

        private void PluginBase_PluginClosed(object sender, EventArgs e)
        {
            System.Collections.Generic.Dictionary<string, int> dic = new System.Collections.Generic.Dictionary<string, int>();
            dic.Add("StockOptionPlugin", 0);
            // The page's Dictionary handler reads this key and gives the docked option view half
            // or all of the row again.
            UcfContext.EventAggregator.Publish(dic, true, null, new string[] { StockAssociatedPage.currentHandleId });
        }

        private void PluginBase_PluginFloated(object sender, EventArgs e)
        {
            // As in the other floating panels, clearing Owner detaches the float window from the
            // main window.
            this.FloatWindow.Owner = null;
        }

        /// <summary>
        /// 向下单界面发送商品服务的期权合约
        /// </summary>
        private void tockOptionDataGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (this.StockOptionDataGrid.SelectedValue == null)
                {
                    return;
                }
                StockOptionModel item = this.StockOptionDataGrid.SelectedValue as StockOptionModel;

                // The event carries the row's stock code and exchange type as they are, with none
                // of the market-code mapping used on double-click.
                QuoteEvents qevent = new QuoteEvents();
                qevent.CEvent = QEventType.ON_UCF_OPTION_PRICE_SET;
                qevent.Code = item.StockCode;
                qevent.ExchangeType = item.ExchangeType;
                // A "-" or "--" price is sent as 0. Any other text that will not parse as a number throws
                // and is only logged, and no event goes out.
                qevent.EntrustPrice = Convert.ToDouble("-".Equals(item.LastPrice) || "--".Equals(item.LastPrice) ? "0" : item.LastPrice);
                qevent.BuyPrice = Convert.ToDouble("-".Equals(item.BuyPrice) || "--".Equals(item.BuyPrice) ? "0" : item.BuyPrice);
                qevent.SalePrice = Convert.ToDouble("-".Equals(item.SalePrice) || "--".Equals(item.SalePrice) ? "0" : item.SalePrice);
                // The null-conditional call skips publishing when getToolInstance returns null.
                ToolUtility.getToolInstance()?.PublishMessage(qevent);
            }
            catch (Exception ex)
            {
                ToolUtility.getToolInstance().LogSysError(ex, "TPriceOptionTrade.PutMouseLeftUpCommand");
            }
        }
    }
}
