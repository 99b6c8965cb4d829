/*
 * Hosts two caller-supplied controls for order entry and price display, shows holdings and today's
 * orders from a BuyInStockViewModel, and lets the user switch between two order grids. When a
 * holding or order row gets focus or is clicked, its stock code or option code is taken from the
 * row. After about 250 ms that code is published through UcfContext.EventAggregator on the UI
 * dispatcher to the order-entry, price-info or option-trade handlers. The cancel buttons turn the
 * view model's cancellable orders into CommonOptionWithdrawParameter lists and pass them to
 * CancelEntrust.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.DataModel;
using CommonDataInterfaceCenter;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Windows.Controls;
using OptionsCommonLibs;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 买入商品，商品持仓，当日委托
    /// </summary>
    public partial class BuyInStock : UserControl
    {
        /// <summary>
        /// Passed as the sender id in every Publish call below.
        /// </summary>
        public static readonly string currentHandleId = "BuyInStock";
        /// <summary>
        /// Set only by the two-argument constructor, so RefreshComponent and the cancel handlers
        /// need a control built with that constructor.
        /// </summary>
        private readonly BuyInStockViewModel BuyInStockViewModel;
        private readonly UserControl stockPlaceOrderComponent;
        private readonly UserControl stockPriceInfoComponent;
        /// <summary>
        /// Only loads the XAML; no view model, DataContext or hosted components are set.
        /// </summary>
        public BuyInStock()
        {
            InitializeComponent();


        }

        public BuyInStock(UserControl stockPlaceOrderComponent, UserControl stockPriceInfoComponent)
        {

            // Must run first, because it assigns the named ContentControls used at the end of this
            // constructor.
            InitializeComponent();
            BuyInStockViewModel = new BuyInStockViewModel();
            this.DataContext = BuyInStockViewModel;
            this.stockPlaceOrderComponent = stockPlaceOrderComponent;
            this.stockPriceInfoComponent = stockPriceInfoComponent;
            // Each hosted control is wrapped in a new Frame before it becomes the ContentControl's
            // content.
            StockPlaceOrderComponent.Content = new Frame() { Content = this.stockPlaceOrderComponent };
            StockPriceInfoComponent.Content = new Frame() { Content = this.stockPriceInfoComponent };
        }

        /// <summary>
        /// 强制刷新
        /// </summary>
        public void RefreshComponent()
        {
            // Asks the view model to refresh, then puts the same two hosted controls into fresh
            // Frames.
            BuyInStockViewModel.RefreshClick();
            StockPlaceOrderComponent.Content = new Frame() { Content = this.stockPlaceOrderComponent };
            StockPriceInfoComponent.Content = new Frame() { Content = this.stockPriceInfoComponent };

        }

        #region 委托
        /// <summary>
        /// 委托总额 点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void entrustTotalButton1_Click(object sender, RoutedEventArgs e)
        {
            // Shows the cancellable-orders grid. This leaves the same visible set as
            // entrustCancelButton2_Click, so either button of a pair gives one of only two
            // layouts.
            entrustTotalButton1.Visibility = System.Windows.Visibility.Collapsed;
            entrustTotalButton2.Visibility = System.Windows.Visibility.Visible;
            entrustCancelButton1.Visibility = System.Windows.Visibility.Visible;
            entrustCancelButton2.Visibility = System.Windows.Visibility.Collapsed;
            EntrustTotalButtonDatagrid.Visibility = System.Windows.Visibility.Collapsed;
            EntrustAbleToCancelDatagrid.Visibility = System.Windows.Visibility.Visible;
        }
        /// <summary>
        /// 可撤委托 点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void entrustCancelButton1_Click(object sender, RoutedEventArgs e)
        {
            // Shows the total-orders grid; gives the same layout as entrustTotalButton2_Click.
            entrustTotalButton1.Visibility = System.Windows.Visibility.Visible;
            entrustTotalButton2.Visibility = System.Windows.Visibility.Collapsed;
            entrustCancelButton1.Visibility = System.Windows.Visibility.Collapsed;
            entrustCancelButton2.Visibility = System.Windows.Visibility.Visible;
            EntrustTotalButtonDatagrid.Visibility = System.Windows.Visibility.Visible;
            EntrustAbleToCancelDatagrid.Visibility = System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// 委托总额  第二个   点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void entrustTotalButton2_Click(object sender, RoutedEventArgs e)
        {
            // Same six assignments as entrustCancelButton1_Click, in a different order.
            entrustCancelButton1.Visibility = System.Windows.Visibility.Collapsed;
            entrustCancelButton2.Visibility = System.Windows.Visibility.Visible;
            entrustTotalButton1.Visibility = System.Windows.Visibility.Visible;
            entrustTotalButton2.Visibility = System.Windows.Visibility.Collapsed;
            EntrustTotalButtonDatagrid.Visibility = System.Windows.Visibility.Visible;
            EntrustAbleToCancelDatagrid.Visibility = System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// 可撤委托  第二个  点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void entrustCancelButton2_Click(object sender, RoutedEventArgs e)
        {
            // Same result as entrustTotalButton1_Click: the cancellable-orders grid is shown and
            // the total grid is collapsed.
            entrustCancelButton1.Visibility = System.Windows.Visibility.Visible;
            entrustCancelButton2.Visibility = System.Windows.Visibility.Collapsed;
            entrustTotalButton1.Visibility = System.Windows.Visibility.Collapsed;
            entrustTotalButton2.Visibility = System.Windows.Visibility.Visible;
            EntrustTotalButtonDatagrid.Visibility = System.Windows.Visibility.Collapsed;
            EntrustAbleToCancelDatagrid.Visibility = System.Windows.Visibility.Visible;

        }
        /// <summary>
        /// 持仓GOTFOCUS
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridHoldTotal_GotFocus(object sender, RoutedEventArgs e)
        {
            // When a cell gets focus, OriginalSource is the focused element and its DataContext is
            // the row item. Otherwise the fallback below sends the first row, but only when
            // nothing is selected. With a selection and focus elsewhere, nothing is sent.
            var obj = ((FrameworkElement)e.OriginalSource).DataContext;
            if (obj != null && obj is StockHoldTotalModel)
            {
                StockHoldTotalModel model = (StockHoldTotalModel)obj;
                SendMsg(model.StockCode);
            }
            else
            {
                var dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0)
                {
                    if (dataGrid.SelectedItem == null)
                    {
                        var model = dataGrid.Items[0] as StockHoldTotalModel;
                        SendMsg(model.StockCode);
                    }
                }
            }

        }
        #endregion

        #region 当日委托
        /// <summary>
        ///  当日委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridEntrustPlaceOrderLightly_GotFocus(object sender, RoutedEventArgs e)
        {
            // Same lookup as the holdings handler, for StockCurrentDayEntrustModel rows; it is
            // wired to both order grids.
            var obj = ((FrameworkElement)e.OriginalSource).DataContext;
            if (obj != null && obj is StockCurrentDayEntrustModel)
            {
                StockCurrentDayEntrustModel model = (StockCurrentDayEntrustModel)obj;
                SendMsg(model.StockCode);
            }
            else
            {
                var dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0)
                {
                    if (dataGrid.SelectedItem == null)
                    {
                        var model = dataGrid.Items[0] as StockCurrentDayEntrustModel;
                        SendMsg(model.StockCode);
                    }
                }
            }

        }

        private void SendMsg(string stockCode)
        {
            // Captures the start time for the roughly 250 ms delay before publishing.
            var tick = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                // Spins on a thread-pool thread until about 250 ms have passed. In C#'s default
                // unchecked context, int subtraction keeps the elapsed value right even if
                // TickCount wraps.
                while (Environment.TickCount - tick < 250)
                {

                }
                // Publishing is marshalled back to the UI thread, so subscribers run on the
                // dispatcher. The same code goes to the order-entry handler and to the price-info
                // handler.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    UcfContext.EventAggregator.Publish(stockCode, false, currentHandleId, StockPlaceOrderComponentViewModel.currentHandleId);
                    UcfContext.EventAggregator.Publish(stockCode, false, currentHandleId, StockPriceInfoComponentViewModel.CurrentHandleId);
                }));
            });
        }

        private void Other_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Shows an informational message box over the current trade window; no other action is
            // taken.
            HsMessage.Show(CommonFields.currentTradeWindow(), "该功能未开放！", MessageTypes.Info);
        }

        private void Border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the Border around a CheckBox flips the box. A click that lands directly on
            // the CheckBox has a different OriginalSource, so this handler does nothing for it.
            Border bor = e.OriginalSource as Border;
            if (bor != null)
            {
                CheckBox box = bor.Child as CheckBox;
                if (box != null)
                {
                    box.IsChecked = !(box.IsChecked.Value);
                }
            }
        }

        private void Check_Cancel_Click(object sender, RoutedEventArgs e)
        {

            // One withdraw parameter is built for each checked row.
            List<CommonOptionWithdrawParameter> cancelParams = new List<CommonOptionWithdrawParameter>();
            // An empty collection shows the no-cancellable-orders message, while a non-empty
            // collection with nothing checked shows the select-first message.
            if (BuyInStockViewModel.EntrustAbleToCancelPlaceOrderLightlyColletcion.Count == 0)
            {
                HsMessage.Show(CommonFields.currentTradeWindow(), "没有可撤委托！", MessageTypes.Info);
                return;
            }

            if (BuyInStockViewModel.EntrustAbleToCancelPlaceOrderLightlyColletcion.Any(item => (item.IsCheck)))
            {
                foreach (var item in BuyInStockViewModel.EntrustAbleToCancelPlaceOrderLightlyColletcion)
                {
                    if (item.IsCheck)
                    {
                        // int.Parse turns a string such as "12345" into 12345. A non-numeric
                        // EntrustNo throws FormatException before CancelEntrust is called, and no
                        // order is cancelled.
                        CommonOptionWithdrawParameter cancelParam = new CommonOptionWithdrawParameter(item.AccountId) { EntrustNo = int.Parse(item.EntrustNo), EntrustCode = item.StockCode, ExchangeType = item.ExchangeType };
                        cancelParams.Add(cancelParam);
                    }
                }
                // Called once with the whole list, for example three parameters when three rows
                // are checked.
                BuyInStockViewModel.CancelEntrust(cancelParams);
            }
            else
            {
                HsMessage.Show(CommonFields.currentTradeWindow(), "请先选择可撤委托！", MessageTypes.Info);
            }

        }

        private void All_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Ignores IsCheck and sends a withdraw parameter for every row in the collection.
            if (BuyInStockViewModel.EntrustAbleToCancelPlaceOrderLightlyColletcion.Count > 0)
            {
                List<CommonOptionWithdrawParameter> cancelParams = new List<CommonOptionWithdrawParameter>();
                foreach (var item in BuyInStockViewModel.EntrustAbleToCancelPlaceOrderLightlyColletcion)
                {
                    // Built the same way as in Check_Cancel_Click, so the same parsing rule
                    // applies to EntrustNo.
                    CommonOptionWithdrawParameter cancelParam = new CommonOptionWithdrawParameter(item.AccountId) { EntrustNo = int.Parse(item.EntrustNo), EntrustCode = item.StockCode, ExchangeType = item.ExchangeType };
                    cancelParams.Add(cancelParam);
                }
                BuyInStockViewModel.CancelEntrust(cancelParams);
            }
            else
            {
                HsMessage.Show(CommonFields.currentTradeWindow(), "没有可撤委托！", MessageTypes.Info);
            }

        }
        #endregion

        #region   发送期权信息
        private void EditSubParam_MouseLeftButtonUp_entrust(object sender, MouseButtonEventArgs e)
        {
            // Stays null unless a CurrentDayEntrustModel is found, in which case the method
            // returns without publishing.
            CurrentDayEntrustModel dayentrustmodel_ = null;
            var obj = ((FrameworkElement)e.OriginalSource).DataContext;
            if (obj != null && obj is CurrentDayEntrustModel)
            {
                dayentrustmodel_ = (CurrentDayEntrustModel)obj;
            }
            else
            {
                // Unlike the GotFocus handlers, this checks dataGrid for null, because sender is
                // the TextBlock the handler is attached to, not a grid.
                var dataGrid = sender as HsDataGrid;
                if (dataGrid != null && dataGrid.Items.Count > 0)
                {
                    if (dataGrid.SelectedItem == null)
                    {
                        dayentrustmodel_ = dataGrid.Items[0] as CurrentDayEntrustModel;
                    }
                }
            }
            if (dayentrustmodel_ == null)
            {
                return;
            }
            // Uses the same 250 ms spin and dispatcher hop as SendMsg.
            int tick = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                while (Environment.TickCount - tick < 250)
                {

                }
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Builds an OptionInfo from the order's option code and exchange type with
                    // OptionlLevel 0, published to the "TPriceOptionTrade" handler.
                    OptionInfo optioninfomodel = new OptionInfo() { PrimaryCode = dayentrustmodel_.OptionCode, ExchangeType = dayentrustmodel_.ExchangeType, OptionlLevel = 0 };

                    UcfContext.EventAggregator.Publish(optioninfomodel, false, currentHandleId, "TPriceOptionTrade");
                }));
            });

        }
        private void EditSubParam_MouseLeftButtonUp_hold(object sender, MouseButtonEventArgs e)
        {
            HoldTotalModel holdtotalmodel_ = null;
            var obj = ((FrameworkElement)e.OriginalSource).DataContext;
            if (obj != null && obj is HoldTotalModel)
            {
                holdtotalmodel_ = (HoldTotalModel)obj;
                // Rows whose MarketName equals the "汇总" literal are not published.
                if ("汇总".Equals(holdtotalmodel_.MarketName))
                {
                    return;
                }
            }
            else
            {
                var dataGrid = sender as HsDataGrid;
                if (dataGrid != null && dataGrid.Items.Count > 0)
                {
                    if (dataGrid.SelectedItem == null)
                    {
                        holdtotalmodel_ = dataGrid.Items[0] as HoldTotalModel;
                        // The same check is made on the first-row fallback. This line dereferences
                        // holdtotalmodel_, so it expects Items[0] to be a HoldTotalModel.
                        if ("汇总".Equals(holdtotalmodel_.MarketName))
                        {
                            return;
                        }
                    }
                }
            }
            if (holdtotalmodel_ == null)
            {
                return;
            }
            int tick = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                while (Environment.TickCount - tick < 250)
                {

                }
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Same payload and target as the order handler, built from the holding's
                    // option code and exchange type.
                    OptionInfo optioninfomodel = new OptionInfo() { PrimaryCode = holdtotalmodel_.OptionCode, ExchangeType = holdtotalmodel_.ExchangeType, OptionlLevel = 0 };
                    UcfContext.EventAggregator.Publish(optioninfomodel, false, currentHandleId, "TPriceOptionTrade");
                }));
            });
        }
        #endregion
    }
}
