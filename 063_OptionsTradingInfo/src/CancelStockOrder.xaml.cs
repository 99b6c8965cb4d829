/*
 * Hosts two externally supplied components and a pair of order grids, and turns focus and clicks
 * on holding or entrust rows into events published through UcfContext.EventAggregator. Every row
 * handler first takes the row model from the clicked element's DataContext, and otherwise falls
 * back to the grid's first item when nothing is selected. Holding handlers then skip the row whose
 * MarketName is "汇总". Each handler waits about 250 ms on a pool task, then publishes on the UI
 * dispatcher, with currentHandleId as the sender handle. The four entrust buttons only switch
 * which of the two grids and button images are visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using CommonDataInterfaceCenter;
using QUABERIX.Common.Models;
using System.Threading.Tasks;
using Prironor.DataModel;
using System.Collections.Concurrent;
using OptionsCommonLibs;
using OptionInfo = OptionsCommonLibs.OptionInfo;

namespace OptionsTradingInfo
{
    /// <summary>
    /// CancelStockOrder.xaml 的交互逻辑
    /// </summary>
    public partial class CancelStockOrder : UserControl
    {
        /// <summary>
        /// Used as the DataContext for bindings; only the two-argument constructor creates it.
        /// </summary>
        private CancelStockOrderViewModel CancelStockOrderViewModel;
        private readonly UserControl stockPlaceOrderComponent;
        private readonly UserControl stockPriceInfoComponent;

        /// <summary>
        /// Passed as the first handle argument of every Publish call in this class.
        /// </summary>
        public static readonly string currentHandleId = "CancelStockOrder";

        public CancelStockOrder()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Stores both components so RefreshComponent can host the same instances again later.
        /// </summary>
        public CancelStockOrder(UserControl stockPlaceOrderComponent, UserControl stockPriceInfoComponent)
        {
            this.InitializeComponent();

            this.CancelStockOrderViewModel = new CancelStockOrderViewModel();
            this.DataContext = this.CancelStockOrderViewModel;

            this.stockPlaceOrderComponent = stockPlaceOrderComponent;
            this.stockPriceInfoComponent = stockPriceInfoComponent;

            // Each component is wrapped in a new Frame and set as the content of the matching
            // named host element.
            StockPlaceOrderComponent.Content = new Frame { Content = this.stockPlaceOrderComponent };
            StockPriceInfoComponent.Content = new Frame { Content = this.stockPriceInfoComponent };
        }

        /// <summary>
        /// Builds fresh Frame wrappers around the stored components instead of creating new
        /// components, so any state inside them is kept.
        /// </summary>
        public void RefreshComponent()
        {
            StockPlaceOrderComponent.Content = new Frame { Content = stockPlaceOrderComponent };
            StockPriceInfoComponent.Content = new Frame { Content = stockPriceInfoComponent };
        }

        #region EntrustTotalButtonDatagrid按钮

        /// <summary>
        /// The four handlers split into two outcomes. entrustTotalButton1 and entrustCancelButton2
        /// show EntrustAbleToCancelDatagrid, while entrustCancelButton1 and entrustTotalButton2
        /// show EntrustTotalButtonDatagrid. Each handler sets all six visibilities, so the grids
        /// and buttons stay consistent whichever one fired.
        /// </summary>
        private void entrustTotalButton1_Click(object sender, RoutedEventArgs e)
        {
            entrustTotalButton1.Visibility = Visibility.Hidden;
            entrustTotalButton2.Visibility = Visibility.Visible;

            entrustCancelButton1.Visibility = Visibility.Visible;
            entrustCancelButton2.Visibility = Visibility.Hidden;

            EntrustTotalButtonDatagrid.Visibility = Visibility.Hidden;
            EntrustAbleToCancelDatagrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows the full entrust grid, and swaps each button pair to its other image.
        /// </summary>
        private void entrustCancelButton1_Click(object sender, RoutedEventArgs e)
        {
            entrustTotalButton1.Visibility = Visibility.Visible;
            entrustTotalButton2.Visibility = Visibility.Hidden;

            entrustCancelButton1.Visibility = Visibility.Hidden;
            entrustCancelButton2.Visibility = Visibility.Visible;

            EntrustTotalButtonDatagrid.Visibility = Visibility.Visible;
            EntrustAbleToCancelDatagrid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Gives the same final visibilities as entrustCancelButton1_Click, reached from the other
        /// button of the pair.
        /// </summary>
        private void entrustTotalButton2_Click(object sender, RoutedEventArgs e)
        {
            entrustCancelButton1.Visibility = Visibility.Hidden;
            entrustCancelButton2.Visibility = Visibility.Visible;

            entrustTotalButton1.Visibility = Visibility.Visible;
            entrustTotalButton2.Visibility = Visibility.Hidden;

            EntrustTotalButtonDatagrid.Visibility = Visibility.Visible;
            EntrustAbleToCancelDatagrid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Gives the same final visibilities as entrustTotalButton1_Click.
        /// </summary>
        private void entrustCancelButton2_Click(object sender, RoutedEventArgs e)
        {
            entrustCancelButton1.Visibility = Visibility.Visible;
            entrustCancelButton2.Visibility = Visibility.Hidden;

            entrustTotalButton1.Visibility = Visibility.Hidden;
            entrustTotalButton2.Visibility = Visibility.Visible;

            EntrustTotalButtonDatagrid.Visibility = Visibility.Hidden;
            EntrustAbleToCancelDatagrid.Visibility = Visibility.Visible;
        }
        #endregion

        #region 持仓双击事件
        /// <summary>
        /// Sends a holding row with level 1. The row is found from the focused element's
        /// DataContext, or else from the first grid item when no row is selected yet.
        /// </summary>
        private void DataGridHoldTotal_GotFocus(object sender, RoutedEventArgs e)
        {
            var obj = (e.OriginalSource as FrameworkElement).DataContext;
            if (obj != null && obj is HoldTotalModel)
            {
                var model = (HoldTotalModel)obj;
                // The summary row has no single option, so nothing is published for it.
                if ("汇总".Equals(model.MarketName))
                    return;

                SendMsg(model.OptionCode, model.ExchangeType, 1);
            }
            else
            {
                // Covers focus that lands on the grid itself rather than on a cell bound to a row
                // model.
                var dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    var ret = dataGrid.Items[0] as HoldTotalModel;
                    if ("汇总".Equals(ret.MarketName))
                        return;

                    SendMsg(ret.OptionCode, ret.ExchangeType, 1);
                }
            }
        }

        #endregion

        #region 委托双击

        /// <summary>
        /// Same lookup as the holding handler, but for entrust rows with level 0. There is no
        /// summary-row check here.
        /// </summary>
        private void DataGridEntrustPlaceOrderLightly_GotFocus(object sender, RoutedEventArgs e)
        {
            var obj = (e.OriginalSource as FrameworkElement).DataContext;
            if (obj != null && obj is CurrentDayEntrustModel)
            {
                var model = (CurrentDayEntrustModel)obj;

                SendMsg(model.OptionCode, model.ExchangeType, 0);
            }
            else
            {
                var dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    var ret = dataGrid.Items[0] as CurrentDayEntrustModel;
                    SendMsg(ret.OptionCode, ret.ExchangeType, 0);
                }
            }
        }

        #endregion

        /// <summary>
        /// type becomes OptionlLevel. This makes two publishes: the OptionInfo goes to the light
        /// place-order view model's handle, and a QuoteCode goes to "StockAssociatedPage". For
        /// example, exchangeType "1" gives MarketCode "XSHO", and any other value, such as "2",
        /// gives "XSZO".
        /// </summary>
        private void SendMsg(string optionCode, string exchangeType, int type)
        {
            // Start time for the 250 ms delay. It is compared by int subtraction, so the
            // difference stays correct when TickCount wraps.
            int number = Environment.TickCount;
            Task.Factory.StartNew(() => {
                // Spins on the pool thread until 250 ms have passed, keeping the UI thread free
                // during the wait.
                while (Environment.TickCount - number < 250) { }
                // Moves the publishing back onto the application's UI dispatcher.
                Application.Current.Dispatcher.BeginInvoke((Action)(() => {

                    var optionsCode = new OptionsCommonLibs.OptionInfo()
                    {
                        PrimaryCode = optionCode,
                        ExchangeType = exchangeType,
                        OptionlLevel = type
                    };
                    UcfContext.EventAggregator.Publish(
                         optionsCode,
                         false,
                    CancelStockOrder.currentHandleId, PlaceOrderLightlyComponentViewModel.currentHandleId);

                    //行情
                    var quoteCode = new QuoteCode()
                    {
                        ProdCode = optionCode,
                        MarketCode = exchangeType.Equals("1") ? "XSHO":"XSZO"
                    };
                    UcfContext.EventAggregator.Publish(
                        quoteCode,
                        false, 
                        CancelStockOrder.currentHandleId,"StockAssociatedPage");

                }), null);
            });
        }

        /// <summary>
        /// Only shows a fixed notice in the current trade window.
        /// </summary>
        private void Other_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            HsMessageBox.Show(CommonFields.currentTradeWindow(), "该功能未开放！");
        }

        //鼠标放行 行CheckBox置反
        private void Border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Acts only when the click lands on the Border itself, and flips the CheckBox it
            // directly contains. Clicks on the CheckBox have a different OriginalSource, so they
            // are not handled here.
            Border border = e.OriginalSource as Border;
            if (border != null)
            {
                CheckBox checkBox = border.Child as CheckBox;
                if (checkBox != null)
                {
                    checkBox.IsChecked = !checkBox.IsChecked.Value;
                }
            }
        }


        /// <summary>
        /// Sends only an OptionInfo with level 0, and only to "TPriceOptionTrade". Unlike SendMsg,
        /// it publishes no quote code.
        /// </summary>
        private void EditSubParam_MouseLeftButtonUp_entrust(object sender, MouseButtonEventArgs e)
        {
            CurrentDayEntrustModel currentDayEntrustModel_ = null;
            var obj = (e.OriginalSource as FrameworkElement).DataContext;
            if (obj != null && obj is CurrentDayEntrustModel)
            {
                currentDayEntrustModel_ = (CurrentDayEntrustModel)obj;
            }
            else
            {
                // The null check on dataGrid lets a sender that is not an HsDataGrid fall through
                // to the early return below.
                var dataGrid = sender as HsDataGrid;
                if (dataGrid != null && dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    currentDayEntrustModel_ = dataGrid.Items[0] as CurrentDayEntrustModel;
                }
            }

            // The model is captured before the delay. If no row was found, nothing is sent.
            if (currentDayEntrustModel_ == null)
                return;
            // Same 250 ms spin-then-dispatch pattern as SendMsg. The model is read inside the
            // callback, after the delay.
            int number = Environment.TickCount;
            Task.Factory.StartNew(() => {
                while (Environment.TickCount - number < 250) { }
                Application.Current.Dispatcher.BeginInvoke((Action)(() => {
                  
                    var optionsCode = new OptionsCommonLibs.OptionInfo()
                    {
                        PrimaryCode = currentDayEntrustModel_.OptionCode,
                        ExchangeType = currentDayEntrustModel_.ExchangeType,
                        OptionlLevel = 0
                    };
                    UcfContext.EventAggregator.Publish(
                         optionsCode,
                         false,
                    CancelStockOrder.currentHandleId, "TPriceOptionTrade");

                }), null);
            });

        }

        /// <summary>
        /// Holding counterpart of the entrust click handler. It drops the summary row, then sends
        /// level 0 to "TPriceOptionTrade".
        /// </summary>
        private void EditSubParam_MouseLeftButtonUp_hold(object sender, MouseButtonEventArgs e)
        {
            HoldTotalModel holdTotalModel_ = null;
            var obj = (e.OriginalSource as FrameworkElement).DataContext;
            if (obj != null && obj is HoldTotalModel)
            {
                holdTotalModel_ = (HoldTotalModel)obj;
                if ("汇总".Equals(holdTotalModel_.MarketName))
                    return;
            }
            else
            {
                var dataGrid = sender as HsDataGrid;
                if (dataGrid != null && dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    holdTotalModel_ = dataGrid.Items[0] as HoldTotalModel;
                    if ("汇总".Equals(holdTotalModel_.MarketName))
                        return;
                }
            }
            // Reached when no model was found, either because the grid has no items or because a
            // row is already selected.
            if (holdTotalModel_ == null)
                return;
            int number = Environment.TickCount;
            Task.Factory.StartNew(() => {
                while (Environment.TickCount - number < 250) { }
                Application.Current.Dispatcher.BeginInvoke((Action)(() => {

                    var optionsCode = new OptionsCommonLibs.OptionInfo()
                    {
                        PrimaryCode = holdTotalModel_.OptionCode,
                        ExchangeType = holdTotalModel_.ExchangeType,
                        OptionlLevel = 0
                    };
                    UcfContext.EventAggregator.Publish(
                         optionsCode,
                         false,
                    CancelStockOrder.currentHandleId, "TPriceOptionTrade");

                }), null);
            });

        }
    }
}
