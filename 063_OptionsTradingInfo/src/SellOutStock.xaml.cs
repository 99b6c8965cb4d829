/*
 * Hosts a stock sell-out screen: it embeds two externally supplied panels for placing orders and
 * showing prices, and switches between a full entrust list and a list of cancellable entrusts. It
 * turns checked or all cancellable rows into withdraw parameters for the view model. When a row in
 * one of its grids gets focus or is clicked, it waits 250 ms on a background task. It then
 * publishes the row's stock code or option to other components through UcfContext.EventAggregator
 * on the UI thread. Only the two-argument constructor creates the view model, so the refresh and
 * cancel paths need that constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using System.Threading.Tasks;

namespace OptionsTradingInfo
{
    /// <summary>
    /// SellOutStock.xaml 的交互逻辑
    /// </summary>
    public partial class SellOutStock : UserControl
    {
        /// <summary>
        /// Sender id passed with every publish from this control so receivers can tell where a
        /// stock code or option came from.
        /// </summary>
        public static readonly string currentHandleId = "SellOutStock";
        /// <summary>
        /// Stays null when the parameterless constructor is used; RefreshComponent,
        /// Check_Cancel_Click and All_Cancel_Click all dereference it.
        /// </summary>
        readonly SellOutStockViewModel SellOutStockViewModel;

        /// <summary>
        /// Kept so RefreshComponent can wrap the same order-entry panel in a fresh Frame.
        /// </summary>
        private readonly UserControl stockPlaceOrderComponent;

        private readonly UserControl stockPriceInfoComponent;

        /// <summary>
        /// Builds only the XAML tree; no view model is created and no panels are hosted.
        /// </summary>
        public SellOutStock()
        {
            InitializeComponent();
        }
        public SellOutStock(UserControl stockPlaceOrderComponent, UserControl stockPriceInfoComponent)
        {
            InitializeComponent();

            //实例化ViewModel
            this.SellOutStockViewModel = new SellOutStockViewModel();


            //绑定VM
            this.DataContext = this.SellOutStockViewModel;

            this.stockPlaceOrderComponent = stockPlaceOrderComponent;
            this.stockPriceInfoComponent = stockPriceInfoComponent;


            // Each injected panel is wrapped in a Frame before being placed into its content host.
            StockPlaceOrderComponent.Content = new Frame() { Content = this.stockPlaceOrderComponent };
            StockPriceInfoComponent.Content = new Frame() { Content = this.stockPriceInfoComponent };

        }
        /// <summary>
        /// Asks the view model to refresh its data, then re-hosts the same two panel instances in
        /// new Frames.
        /// </summary>
        public void RefreshComponent()
        {
            SellOutStockViewModel.RefreshClick();

            StockPlaceOrderComponent.Content = new Frame() { Content = stockPlaceOrderComponent };
            StockPriceInfoComponent.Content = new Frame() { Content = stockPriceInfoComponent };
        }
        /// <summary>
        /// 委托点撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void entrustTotalButton1_Click(object sender, RoutedEventArgs e)
        {
            // Switches to the cancellable view, where entrustTotalButton2 and entrustCancelButton1
            // are the visible pair. entrustCancelButton2_Click produces the same state.
            entrustTotalButton1.Visibility = Visibility.Hidden;
            entrustTotalButton2.Visibility = Visibility.Visible;
            entrustCancelButton1.Visibility = Visibility.Visible;
            entrustCancelButton2.Visibility = Visibility.Hidden;
            EntrustTotalButtonDatagrid.Visibility = Visibility.Hidden;
            EntrustAbleToCancelDatagrid.Visibility = Visibility.Visible;
        }
        private void entrustCancelButton1_Click(object sender, RoutedEventArgs e)
        {
            // Switches back to the full entrust view, where entrustTotalButton1 and
            // entrustCancelButton2 are visible. entrustTotalButton2_Click sets the same state in a
            // different order.
            entrustTotalButton1.Visibility = Visibility.Visible;
            entrustTotalButton2.Visibility = Visibility.Hidden;
            entrustCancelButton1.Visibility = Visibility.Hidden;
            entrustCancelButton2.Visibility = Visibility.Visible;
            EntrustTotalButtonDatagrid.Visibility = Visibility.Visible;
            EntrustAbleToCancelDatagrid.Visibility = Visibility.Hidden;


        }
        private void entrustTotalButton2_Click(object sender, RoutedEventArgs e)
        {
            entrustCancelButton1.Visibility = Visibility.Hidden;
            entrustCancelButton2.Visibility = Visibility.Visible;
            entrustTotalButton1.Visibility = Visibility.Visible;
            entrustTotalButton2.Visibility = Visibility.Hidden;
            EntrustTotalButtonDatagrid.Visibility = Visibility.Visible;
            EntrustAbleToCancelDatagrid.Visibility = Visibility.Hidden;
        }

        private void entrustCancelButton2_Click(object sender, RoutedEventArgs e)
        {
            entrustCancelButton1.Visibility = Visibility.Visible;
            entrustCancelButton2.Visibility = Visibility.Hidden;
            entrustTotalButton1.Visibility = Visibility.Hidden;
            entrustTotalButton2.Visibility = Visibility.Visible;
            EntrustTotalButtonDatagrid.Visibility = Visibility.Hidden;
            EntrustAbleToCancelDatagrid.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// 获取得到焦点的行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridHoldTotal_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus can land on a cell element, whose DataContext is the row model, or on the grid
            // itself, whose DataContext is not a row.
            object hold = (e.OriginalSource as FrameworkElement).DataContext;

            if (null != hold && hold is StockHoldTotalModel)
            {
                StockHoldTotalModel model = (StockHoldTotalModel)hold;

                // Passes the focused holding's stock code to the order and price panels after the
                // SendMsg delay.
                SendMsg(model.StockCode);
            }
            else
            {
                // If focus did not come from a row and nothing is selected, the first item is used
                // so the other panels still follow the list. A grid with a selection and no row
                // source sends nothing.
                HsDataGrid dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    StockHoldTotalModel model = dataGrid.Items[0] as StockHoldTotalModel;
                    SendMsg(model.StockCode);
                }
            }
        }
        private void DataGridEntrustPlaceOrderLightly_GotFocus(object sender, RoutedEventArgs e)
        {
            // Same row-or-first-item resolution as DataGridHoldTotal_GotFocus, applied to the
            // current-day entrust grid.
            object hold = (e.OriginalSource as FrameworkElement).DataContext;

            if (null != hold && hold is StockCurrentDayEntrustModel)
            {
                StockCurrentDayEntrustModel model = (StockCurrentDayEntrustModel)hold;

                SendMsg(model.StockCode);
            }
            else
            {
                HsDataGrid dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    StockCurrentDayEntrustModel model = dataGrid.Items[0] as StockCurrentDayEntrustModel;
                    SendMsg(model.StockCode);
                }
            }
        }
        private void Check_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Filled only with checked rows; for example, if rows 1 and 3 of three are checked,
            // two parameters are sent.
            List<CommonOptionWithdrawParameter> param = new List<CommonOptionWithdrawParameter>();//记录要撤销的委托

            // Three outcomes: no cancellable entrusts gives one alert, no checked row gives
            // another, and otherwise only the checked rows are withdrawn.
            if (SellOutStockViewModel.EntrustAbleToCancelPlaceOrderLightlyColletcion.Count == 0)
            {
                HsMessage.Show("没有可撤委托！", MessageTypes.Alert);
            }
            else if (SellOutStockViewModel.EntrustAbleToCancelPlaceOrderLightlyColletcion.Any(item => item.IsCheck))
            {
                foreach (var SellOutStockInfo in SellOutStockViewModel.EntrustAbleToCancelPlaceOrderLightlyColletcion)
                {
                    if (SellOutStockInfo.IsCheck)
                    {
                        // int.Parse throws if an EntrustNo is not an integer string, and it does
                        // so before CancelEntrust is called, so nothing from that click is
                        // submitted.
                        CommonOptionWithdrawParameter Refresh_StockCurrentDayEntrustModel = new CommonOptionWithdrawParameter(SellOutStockInfo.AccountId) { EntrustNo = int.Parse(SellOutStockInfo.EntrustNo), EntrustCode = SellOutStockInfo.StockCode, ExchangeType = SellOutStockInfo.ExchangeType };
                        param.Add(Refresh_StockCurrentDayEntrustModel);
                    }
                }

                SellOutStockViewModel.CancelEntrust(param);
            }
            else
            {
                HsMessage.Show("请先选择可撤委托！", MessageTypes.Alert);
            }
        }
        private void All_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Unlike Check_Cancel_Click, this ignores IsCheck and withdraws every cancellable
            // entrust in one CancelEntrust call.
            if (SellOutStockViewModel.EntrustAbleToCancelPlaceOrderLightlyColletcion.Count > 0)
            {
                List<CommonOptionWithdrawParameter> param = new List<CommonOptionWithdrawParameter>();
                foreach (var StockCurrentDayEntrustModel in SellOutStockViewModel.EntrustAbleToCancelPlaceOrderLightlyColletcion)
                {
                    CommonOptionWithdrawParameter Refresh_StockCurrentDayEntrustModel = new CommonOptionWithdrawParameter(StockCurrentDayEntrustModel.AccountId) { EntrustNo = int.Parse(StockCurrentDayEntrustModel.EntrustNo), EntrustCode = StockCurrentDayEntrustModel.StockCode, ExchangeType = StockCurrentDayEntrustModel.ExchangeType };
                    param.Add(Refresh_StockCurrentDayEntrustModel);
                }

                SellOutStockViewModel.CancelEntrust(param);
            }
            else
            {
                HsMessage.Show("没有可撤委托！", MessageTypes.Alert);
            }
        }

        /// <summary>
        /// 消息的分发
        /// </summary>
        /// <param name="stockCode"></param>
        private void SendMsg(string stockCode)
        {
            // The TickCount difference is computed in int arithmetic; in the default unchecked
            // context it stays correct when the counter wraps.
            int tick = Environment.TickCount;
            // The 250 ms wait is a busy loop on a thread-pool task, so the UI thread is not
            // blocked. Every call starts its own wait and none is cancelled, so each focus change
            // still publishes.
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    if (Environment.TickCount - tick >= 250)
                        break;
                }

                //（用于同一时刻多次切换委托列表项， 导致其它区域的数据错乱，现通过延时解决）
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Publishing happens on the UI thread through the dispatcher. The same code
                    // goes to two receivers, named by the handle ids of the order and price view
                    // models.
                    UcfContext.EventAggregator.Publish<string>(stockCode, false, currentHandleId, StockPlaceOrderComponentViewModel.currentHandleId);
                    UcfContext.EventAggregator.Publish<string>(stockCode, false, currentHandleId, StockPriceInfoComponentViewModel.CurrentHandleId);
                }));
            });
        }
        private void Other_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Every click of this menu item only shows a "not yet available" alert.
            HsMessage.Show("该功能未开放！", MessageTypes.Alert);
        }

        #region 修复行数据全选的问题
        /// <summary>
        /// 修复行数据全选的问题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The toggle happens only when the click's original source is a Border whose direct
            // child is a CheckBox, so clicking the row padding around the box flips it.
            Border border = e.OriginalSource as Border;
            if (border != null)
            {
                CheckBox checkbox = border.Child as CheckBox;
                if (checkbox != null)
                {
                    // IsChecked.Value assumes the box is checked or unchecked; a null,
                    // indeterminate state would throw here.
                    checkbox.IsChecked = !checkbox.IsChecked.Value;
                }
            }
        }
        #endregion



        /// <summary>
        /// 点击数据表格列  (委托单 分页)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditSubParam_MouseLeftButtonUp_entrust(object sender, MouseButtonEventArgs e)
        {
            // Stays null when neither the clicked element nor the first-item fallback yields a
            // CurrentDayEntrustModel, and the method then returns without publishing.
            CurrentDayEntrustModel currentDayEntrustModel_ = null;
            object currentDayEntrustModel = (e.OriginalSource as FrameworkElement).DataContext;
            if (null != currentDayEntrustModel && currentDayEntrustModel is CurrentDayEntrustModel)
            {
                currentDayEntrustModel_ = (CurrentDayEntrustModel)currentDayEntrustModel;
            }
            else
            {
                HsDataGrid dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {

                    // The fallback applies only when the grid has items and no selection, as in
                    // the GotFocus handlers.
                    currentDayEntrustModel_ = dataGrid.Items[0] as CurrentDayEntrustModel;
                }
            }

            if (currentDayEntrustModel_ == null)
            {
                return;
            }

            //消息分发
            int tick = Environment.TickCount;
            // Uses the same 250 ms background wait and dispatcher hand-off as SendMsg.
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    if (Environment.TickCount - tick >= 250)
                        break;
                }

                //（用于同一时刻多次切换委托列表项， 导致其它区域的数据错乱，现通过延时解决）
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    //发布选中期权
                    OptionInfo optionInfo = new OptionInfo()
                    {
                        PrimaryCode = currentDayEntrustModel_.OptionCode,
                        ExchangeType = currentDayEntrustModel_.ExchangeType,
                        OptionlLevel = 0
                    };
                    // Publishes an OptionInfo built from the entrust's option code and exchange
                    // type, with OptionlLevel 0, to the receiver id "TPriceOptionTrade".
                    UcfContext.EventAggregator.Publish<OptionInfo>(optionInfo, false, currentHandleId, "TPriceOptionTrade");

                }));
            });
        }

        #region 风险管理界面
        /// <summary>
        /// 点击数据表格列 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditSubParam_MouseLeftButtonUp_hold(object sender, MouseButtonEventArgs e)
        {

            // Resolved like the entrust handler. A row whose MarketName is "汇总" returns early on
            // both paths, so the summary row never publishes an option.
            HoldTotalModel holdTotalModel_ = null;
            object holdTotalModel = (e.OriginalSource as FrameworkElement).DataContext;
            if (null != holdTotalModel && holdTotalModel is HoldTotalModel)
            {
                holdTotalModel_ = (HoldTotalModel)holdTotalModel;
                if ("汇总".Equals(holdTotalModel_.MarketName))
                {
                    return;
                }
            }
            else
            {
                HsDataGrid dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {

                    holdTotalModel_ = dataGrid.Items[0] as HoldTotalModel;
                    // The first-item fallback checks for the summary row too, so focusing a grid
                    // whose first row is the summary sends nothing.
                    if ("汇总".Equals(holdTotalModel_.MarketName))
                    {
                        return;
                    }
                }
            }

            if (holdTotalModel_ == null)
            {
                return;
            }

            //消息分发
            int tick = Environment.TickCount;
            // After the same 250 ms delay, the holding's option code and exchange type are
            // published to "TPriceOptionTrade" from the UI thread.
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    if (Environment.TickCount - tick >= 250)
                        break;
                }

                //（用于同一时刻多次切换委托列表项， 导致其它区域的数据错乱，现通过延时解决）
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    //发布选中期权
                    OptionInfo optionInfo = new OptionInfo()
                    {
                        PrimaryCode = holdTotalModel_.OptionCode,
                        ExchangeType = holdTotalModel_.ExchangeType,
                        OptionlLevel = 0
                    };
                    UcfContext.EventAggregator.Publish<OptionInfo>(optionInfo, false, currentHandleId, "TPriceOptionTrade");

                }));

            });
        }
        #endregion




    }
}
