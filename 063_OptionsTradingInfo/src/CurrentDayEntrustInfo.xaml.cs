/*
 * Shows the current day's option orders in two switchable grids and lets the user cancel orders,
 * or change an order's price by cancelling it and placing it again. Cancelling goes through the
 * view model's CancelEntrust. A price edit records the order in currentDayEntrustModels with a
 * five-second deadline, stores the new price and remaining quantity, and sends the cancel.
 * RePlaceOrder is subscribed to the entrust-status feed. When a status record for a pending order
 * arrives with status "6" before the deadline, it sends a new order at the stored price. Row focus
 * and clicks publish the selected option to linked components after a short delay.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using OptionsCommonLibs;
using OptionInfo = OptionsCommonLibs.OptionInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace OptionsTradingInfo
{
    public partial class CurrentDayEntrustInfo : UserControl
    {
        /// <summary>
        /// Key for the entrust-status filter subscription and the sender id on every message this
        /// control publishes.
        /// </summary>
        public static readonly string currentHandleId = "CurrentDayEntrustInfo";
        /// <summary>
        /// Bound as DataContext, holding the two order collections the grids show. Only the
        /// two-argument constructor creates it.
        /// </summary>
        private CurrentDayEntrustInfoViewMode currentDayEntrustInfoViewMode;
        private readonly UserControl placeOrderComponent;
        private readonly UserControl priceInfoComponent;
        /// <summary>
        /// Operator the grids were last loaded for, compared in RefreshComponent to detect a change
        /// of login.
        /// </summary>
        private string currentOptionUserName = "";

        // 正在处理刷新回调
        private bool processing = false;
        /// <summary>
        /// Set by the price ValueChanged handlers when the last step changed the value. Read and
        /// cleared in EntrustPrice_LostFocus.
        /// </summary>
        private bool valueChangedFlag = false;
        /// <summary>
        /// Price shown before the first change of the current row's edit, written back to the row
        /// when focus leaves the price box.
        /// </summary>
        private string originalPrice;
        /// <summary>
        /// Entrust number of the row whose price box got focus or was stepped. ValueChanged ignores
        /// changes while it is null, and LostFocus clears it.
        /// </summary>
        private string selectedEntrustNum = null;
        // 备份值
        private string selectedEntrustNum_ = null;

        // 重新委托成功
        private bool RePlaceOrderSuccessFlag = true;
        /// <summary>
        /// Row that originalPrice belongs to. When a different row is edited, originalPrice is
        /// taken again.
        /// </summary>
        private string previousEntrustNum = null;
        /// <summary>
        /// Price and quantity for the next replacement order. These are single fields, so they hold
        /// the values from the latest confirmed edit.
        /// </summary>
        private string newPrice = null;
        private int newAmount = 0;
        /// <summary>
        /// Orders cancelled for a price change and waiting for their status record, each with its
        /// CancelDateTime deadline.
        /// </summary>
        private List<CurrentDayEntrustModel> currentDayEntrustModels = new List<CurrentDayEntrustModel>();
        /// <summary>
        /// Static, so one lock is shared by every instance of this control while RePlaceOrder runs.
        /// </summary>
        private static readonly object Lock = new object();
        /// <summary>
        /// Seconds after the cancel request during which a matching status record still triggers
        /// the replacement order.
        /// </summary>
        private static readonly int TIME_NUM = 5;

        /// <summary>
        /// Builds the XAML and subscribes to status records only. No view model or child components
        /// are set up here.
        /// </summary>
        public CurrentDayEntrustInfo()
        {
            InitializeComponent();
            // 监听委托状态
            CommonOptionEnturstTableFilter commonOptionEnturstTableFilter = TradeUtility.getInstance().GetOptionTradeEntrustList(currentHandleId);
            // 反注册

            commonOptionEnturstTableFilter.EventName -= RePlaceOrder;
            // Removing before adding keeps this instance's handler from being attached twice if
            // the filter already holds it.
            commonOptionEnturstTableFilter.EventName += RePlaceOrder;
        }

        /// <summary>
        /// Status callback that completes a price change. The order is sent only once: the pending
        /// entry is removed and the flag is set before sending.
        /// </summary>
        private void RePlaceOrder(CommonEntrustTable entrustTable) {
            lock(Lock) {
                // Nothing is pending, so there is nothing to match.
                if (currentDayEntrustModels.Count == 0) return;
                // The status test does not depend on the list item. When the record's status is
                // not "6" no index is found, and when it is, the first pending entry with the same
                // entrust number is chosen.
                int modelPosition = currentDayEntrustModels.FindIndex(item => item.EntrustNum.Equals(entrustTable.EntrustNo.ToString()) && entrustTable.EntrustStatus.ToString().Equals("6"));
                if (modelPosition < 0) return;
                else {
                    CurrentDayEntrustModel currentDayEntrustModel = currentDayEntrustModels[modelPosition];
                    // The order is sent only while a price edit has left the flag false. Once one
                    // replacement has been sent, later matches are ignored until the next edit.
                    if (!RePlaceOrderSuccessFlag) {
                        // CompareTo returns zero or less while now is not past CancelDateTime. For
                        // example, a cancel at 10:00:00 gives a deadline of 10:00:05, so a record
                        // at 10:00:07 is skipped and its entry stays in the list.
                        if (DateTime.Now.CompareTo(currentDayEntrustModel.CancelDateTime) <= 0) {
                            RePlaceOrderSuccessFlag = true;
                            // The side, open/close and covered flags come from the row's display
                            // text: 买入 gives '1', otherwise '2'; 开仓 gives 'O', otherwise 'C'; 备兑
                            // gives '1', otherwise a space. The reference is "single" followed by
                            // a twelve-digit timestamp and the appended digits 1001.
                            List<CommonEntrustInfo> commonEntrustInfos = new List<CommonEntrustInfo>() {
                                new CommonEntrustInfo(
                                    CommonFields.currentTradeLoginOperator().OperatorNo,
                                    currentDayEntrustModel.OptionCode,
                                    newAmount,
                                    HSWinnerUtils.StringToDouble(newPrice),
                                    "买入".Equals(currentDayEntrustModel.BuyOrSale) ? '1' : '2',
                                    "开仓".Equals(currentDayEntrustModel.EntrustOc) ? 'O' : 'C',
                                    currentDayEntrustModel.ExchangeType,
                                    "single" + DateTime.Now.ToString("yyMMddHHmmss") + 1001,
                                    false,
                                    "备兑".Equals(currentDayEntrustModel.CoveredProperty) ? '1' : ' ',
                                    "0"
                                )
                            };
                            // The entry is removed before sending, so a repeat status record for
                            // the same order finds nothing.
                            currentDayEntrustModels.RemoveAt(modelPosition);
                            TradeUtility.getInstance().sendEntrust(commonEntrustInfos, null, false, "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Main constructor. It hosts the order-entry and price components, binds the view model,
        /// remembers the current operator, and subscribes to status records.
        /// </summary>
        public CurrentDayEntrustInfo(UserControl placeOrderComponent, UserControl priceInfoComponent)
        {
            InitializeComponent();
            this.placeOrderComponent = placeOrderComponent;
            this.priceInfoComponent = priceInfoComponent;
            // Each component is wrapped in a new Frame. RefreshComponent repeats this to re-host
            // the same instances.
            this.PlaceOrderComponent.Content = new Frame { Content = this.placeOrderComponent };
            this.PriceInfoComponent.Content = new Frame { Content = this.priceInfoComponent };
            currentDayEntrustInfoViewMode = new CurrentDayEntrustInfoViewMode();
            this.DataContext = currentDayEntrustInfoViewMode;
            currentOptionUserName = CommonFields.currentTradeLoginOperator().OperatorNo;
            // 监听委托状态
            CommonOptionEnturstTableFilter commonOptionEnturstTableFilter = TradeUtility.getInstance().GetOptionTradeEntrustList(currentHandleId);
            // Same remove-then-add guard as in the parameterless constructor.
            commonOptionEnturstTableFilter.EventName -= RePlaceOrder;
            commonOptionEnturstTableFilter.EventName += RePlaceOrder;
        }


        /// <summary>
        /// The two button pairs act as tabs. This click and entrustCancelButton2_Click both show
        /// the cancellable grid, while the other two clicks show the full grid.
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
        /// Shows the full order grid and swaps which button of each pair is visible.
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
        /// 刷新
        /// </summary>
        public void RefreshComponent()
        {
            //判断是否用户切换
            if (string.IsNullOrEmpty(currentOptionUserName))
            {
                // On the first refresh the current operator is taken as the baseline, so the
                // comparison below takes the same-user branch.
                currentOptionUserName = CommonFields.currentTradeLoginOperator().OperatorNo;
            }
            // With the same operator, only the checkmarks are cleared. With a different one, the
            // view model reloads the page.
            if (currentOptionUserName == CommonFields.currentTradeLoginOperator().OperatorNo)
            {
                if (currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion != null && currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion.Count > 0)
                {
                    foreach (var item in currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion)
                    {
                        item.IsCheck = false;
                    }
                }
            }
            else
            {
                currentDayEntrustInfoViewMode.InitPage();
                currentOptionUserName = CommonFields.currentTradeLoginOperator().OperatorNo;
            }

            // Rehosts the shared components in new Frames each refresh.
            this.PlaceOrderComponent.Content = new Frame { Content = this.placeOrderComponent };
            this.PriceInfoComponent.Content = new Frame { Content = this.priceInfoComponent };
        }

        /// <summary>
        /// 全选/全不选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Check_Click(object sender, RoutedEventArgs e)
        {
            // One pass finds whether every row is checked and whether none is. An empty collection
            // makes both flags true, and nothing changes.
            var all_flag = true;
            var all_nocheck_flag = true;
            foreach (var item in currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion)
            {
                all_flag = all_flag && item.IsCheck;
                all_nocheck_flag = all_nocheck_flag && !item.IsCheck;
            }
            // Every row was checked, so a click clears them all.
            if (all_flag)
            {
                foreach (var item in currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion)
                {
                    item.IsCheck = false;
                }
            }
            // No row was checked, so every row is checked. Because the all-checked branch above
            // already cleared the rows, this test uses the flags from before that change.
            if (all_nocheck_flag)
            {
                foreach (var item in currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion)
                {
                    item.IsCheck = true;
                }
            }

            // A mixed state selects every row. For example, three rows with two checked all end up
            // checked.
            if (!all_flag && !all_nocheck_flag)
            {
                foreach (var item in currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion)
                {
                    item.IsCheck = true;
                }
            }
        }

        /// <summary>
        /// 勾选撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Check_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // A null or empty list shows a notice instead of sending an empty cancel.
            if (currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion == null || currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion.Count == 0)
            {
                HsMessage.Show("暂无可撤委托！", MessageTypes.Default, null, null);
                return;
            }
            List<CommonOptionWithdrawParameter> withdrawList = new List<CommonOptionWithdrawParameter>();
            foreach (var item in currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion)
            {
                // Only checked rows are included. Int32.Parse throws if EntrustNum is not an
                // integer string.
                if(item.IsCheck){
                    CommonOptionWithdrawParameter withdraw = new CommonOptionWithdrawParameter(item.AccountId);
                    withdraw.EntrustCode = item.OptionCode;
                    withdraw.ExchangeType = item.ExchangeType;
                    withdraw.EntrustNo = Int32.Parse(item.EntrustNum);
                    withdrawList.Add(withdraw);
                }
            }
            // Rows exist but none is checked, so a prompt is shown and nothing is sent.
            if(withdrawList.Count == 0){
                HsMessage.Show("请勾选要撤单的委托！", MessageTypes.Default, null, null);
            return;
            }
            currentDayEntrustInfoViewMode.CancelEntrust(withdrawList);
        }

        /// <summary>
        /// 一键撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void All_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Same empty-list notice as the checked-cancel button.
            if (currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion == null || currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion.Count == 0)
            {
                HsMessage.Show("暂无可撤委托！", MessageTypes.Default, null, null);
                return;
            }
            List<CommonOptionWithdrawParameter> withdrawList = new List<CommonOptionWithdrawParameter>();
            // Every cancellable row is included regardless of its checkmark.
            foreach (var item in currentDayEntrustInfoViewMode.entrustAbleToCancelColletcion)
            {
                CommonOptionWithdrawParameter withdraw = new CommonOptionWithdrawParameter(item.AccountId);
                withdraw.EntrustCode = item.OptionCode;
                withdraw.ExchangeType = item.ExchangeType;
                withdraw.EntrustNo = Int32.Parse(item.EntrustNum);
                withdrawList.Add(withdraw);
            }
            currentDayEntrustInfoViewMode.CancelEntrust(withdrawList);
        }

        /// <summary>
        /// 发消息联动控件（表格焦点）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridEntrust_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus on a row's checkbox is left to the checkbox itself, so toggling does not also
            // publish the row.
            if(e.OriginalSource is CheckBox)
            {
                return;
            }
            // The focused element's DataContext is the row model when focus lands inside a row.
            var senderObject = ((FrameworkElement)e.OriginalSource).DataContext;

            if (senderObject != null && senderObject is CurrentDayEntrustModel)
            {
                CurrentDayEntrustModel dataObject = (CurrentDayEntrustModel)senderObject;
                dataObject.IsCheck = true;
                SendMsg(dataObject);
            }
            else
            {
                // If focus is on the grid but not on a row, and nothing is selected, the first
                // item is checked and published.
                HsDataGrid dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    CurrentDayEntrustModel dataObject = dataGrid.Items[0] as CurrentDayEntrustModel;
                    dataObject.IsCheck = true;
                    SendMsg(dataObject);
                }
            }
        }

        /// <summary>
        /// Publishes the row's option to the lightweight order component and its quote code to the
        /// stock page, about 250 ms later on the UI thread.
        /// </summary>
        private void SendMsg(CurrentDayEntrustModel currentDayEntrustModel)
        {
            // The wait runs on a pool thread by spinning on the tick counter. Int subtraction
            // keeps the elapsed value right even if TickCount wraps.
            int start = Environment.TickCount;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                do
                {
                } while (Environment.TickCount - start < 250);
                // The messages are built on the dispatcher because the subscribers are UI
                // components. Exchange type "10" maps to market code XSHO, and any other value
                // maps to XSZO.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    /// 发送轻量下单组件消息
                    OptionInfo optionInfo = new OptionInfo
                    {
                        PrimaryCode = currentDayEntrustModel.OptionCode,
                        ExchangeType = currentDayEntrustModel.ExchangeType
                    };
                    HSUCF.WPF.Core.UcfContext.EventAggregator.Publish(optionInfo, false, CurrentDayEntrustInfo.currentHandleId, PlaceOrderLightlyComponentViewModel.currentHandleId);

                    /// 发送证券页面消息
                    QuoteCode quoteCode = new QuoteCode
                    {
                        ProdCode = currentDayEntrustModel.OptionCode,
                        MarketCode = currentDayEntrustModel.ExchangeType.Equals("10") ? "XSHO" : "XSZO"
                    };
                    UcfContext.EventAggregator.Publish(quoteCode, false, CurrentDayEntrustInfo.currentHandleId, "StockAssociatedPage");
                }));

            });
        }


        /// <summary>
        /// Finds the row the same way as DataGridEntrust_GotFocus, but publishes only an OptionInfo
        /// to the "TPriceOptionTrade" component, after 250 ms.
        /// </summary>
        private void EditSubParam_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CurrentDayEntrustModel currentDayEntrustModel = null;
            var senderObject = ((FrameworkElement)e.OriginalSource).DataContext;
            if (senderObject != null && senderObject is CurrentDayEntrustModel)
            {
                currentDayEntrustModel = (CurrentDayEntrustModel)senderObject;
            }
            else
            {
                // A sender that is not an HsDataGrid, or a grid with a selection, leaves the model
                // null, and the method returns.
                HsDataGrid dataGrid = sender as HsDataGrid;
                if (dataGrid != null && dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    currentDayEntrustModel = dataGrid.Items[0] as CurrentDayEntrustModel;
                }
            }
            if (currentDayEntrustModel == null) return;

            // Same 250 ms spin on a pool thread, then dispatch to the UI thread.
            int start = Environment.TickCount;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                do
                {
                } while (Environment.TickCount - start < 250);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // 发送期权交易组件消息
                    OptionInfo optionInfo = new OptionInfo
                    {
                        PrimaryCode = currentDayEntrustModel.OptionCode,
                        ExchangeType = currentDayEntrustModel.ExchangeType
                    };
                    UcfContext.EventAggregator.Publish(optionInfo, false, CurrentDayEntrustInfo.currentHandleId ,"TPriceOptionTrade");
                }));

            });
        }

        /// <summary>
        /// 刷新当前委托页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Flush_Click(object sender, RoutedEventArgs e)
        {
            // processing is set and cleared on the UI thread. A second click before the refresh
            // runs is dropped.
            if (processing) return;
            processing = true;
            int start = Environment.TickCount;
            // Waits about 50 ms, then refreshes through the dispatcher and releases the guard.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                do
                {
                } while (Environment.TickCount - start < 50);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    currentDayEntrustInfoViewMode.RefreshClick();
                    processing = false;
                }));

            });
        }

        /// <summary>
        /// 特殊列处理双击事件（CheckBox）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click on the Border around a checkbox cell toggles the checkbox, so the whole cell
            // acts as the hit area.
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
        /// 委托价格修改处理值改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EntrustPrice1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            // Changes count only after a row has been chosen by focus or a step button. A change
            // from null, as when the box first gets its value, is ignored.
            if (e.OldValue != null && this.selectedEntrustNum != null)
            {
                // Reflects only the latest step. Going 0.10 to 0.11 and back to 0.10 leaves the
                // flag true, because the last step also changed the value.
                this.valueChangedFlag = e.NewValue != e.OldValue;
                // The original price is taken on the first change for a row and kept for later
                // steps. Editing 0.10 to 0.11 to 0.12 stores "0.10", and it is taken again only
                // when a different entrust number is edited.
                if (this.originalPrice == null || "".Equals(this.originalPrice) || this.previousEntrustNum == null || !this.previousEntrustNum.Equals(this.selectedEntrustNum))
                {
                    this.originalPrice = e.OldValue.ToString();
                    this.previousEntrustNum = this.selectedEntrustNum;
                }
            }
        }

        /// <summary>
        /// Same logic as EntrustPrice1_ValueChanged, for the price box in the other grid.
        /// </summary>
        private void EntrustPrice2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            if (e.OldValue != null && this.selectedEntrustNum != null)
            {
                this.valueChangedFlag = e.NewValue != e.OldValue;
                if (this.originalPrice == null || "".Equals(this.originalPrice) || this.previousEntrustNum == null || !this.previousEntrustNum.Equals(this.selectedEntrustNum))
                {
                    this.originalPrice = e.OldValue.ToString();
                    this.previousEntrustNum = this.selectedEntrustNum;
                }
            }
        }

        /// <summary>
        /// 委托价格修改焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EntrustPrice_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as HsNumericUpDown).HideUpDownButtons = HideUpDownButtons.None;
            (sender as HsNumericUpDown).Background = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#171E29"));
            // Records the row whose price is being edited. The `_` field receives the same value.
            this.selectedEntrustNum = (((FrameworkElement)sender).DataContext as CurrentDayEntrustModel).EntrustNum;
            this.selectedEntrustNum_ = (((FrameworkElement)sender).DataContext as CurrentDayEntrustModel).EntrustNum;
        }

        /// <summary>
        /// 委托价格修改失去焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EntrustPrice_LostFocus(object sender, RoutedEventArgs e)
        {
            // On leaving the price box after a change, the user is asked whether to cancel and
            // re-place at the edited price. Either way the row shows the original price
            // afterwards.
            var hsNumericUpDown = sender as HsNumericUpDown;
            if (this.valueChangedFlag)
            {
                // The row is the grid's selected item, not the box's DataContext.
                var hsDataGrid = hsNumericUpDown.TryFindParent<HsDataGrid>();
                CurrentDayEntrustModel selectedCurrentDayEntrustModel = hsDataGrid.SelectedItem as CurrentDayEntrustModel;
                // A WithdrawFlag of "0" rejects the edit straight away with a failure notice.
                if (!"0".Equals(selectedCurrentDayEntrustModel.WithdrawFlag.ToString()))
                {
                    var sb = new System.Text.StringBuilder("将撤销当前委托，");
                    sb.Append("以价格" + selectedCurrentDayEntrustModel.EntrustPrice + "重新下单");
                    // At this point EntrustPrice still holds the edited value bound from the box,
                    // so the prompt shows the new price. Cancel is the default button.
                    if (HsMessageBox.Show(CommonFields.currentTradeWindow(), sb.ToString(), "委托价格修改提示", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, MessageBoxResult.Cancel) == MessageBoxResult.OK)
                    {
                        // The row is looked up again by entrust number in the view model's
                        // collection. Its current WithdrawFlag is checked, because it may have
                        // changed while the dialog was open.
                        var currentDayEntrustModelItem = currentDayEntrustInfoViewMode.dataGridEntrustColletcion?.Where(item => item.EntrustNum.Equals(selectedCurrentDayEntrustModel.EntrustNum))?.FirstOrDefault();
                        if(currentDayEntrustModelItem != null && !"0".Equals(currentDayEntrustModelItem.WithdrawFlag.ToString())){
                            // The row gets a five-second deadline and is queued for RePlaceOrder
                            // before the cancel is sent, so a fast status record can still find
                            // it.
                            selectedCurrentDayEntrustModel.CancelDateTime = DateTime.Now.AddSeconds(TIME_NUM);
                            this.currentDayEntrustModels.Add(selectedCurrentDayEntrustModel);
                            RePlaceOrderSuccessFlag = false;
                            newPrice = selectedCurrentDayEntrustModel.EntrustPrice;
                            // The replacement covers only the unfilled part. For example, 10
                            // ordered with 3 filled gives 7.
                            newAmount = Int32.Parse(selectedCurrentDayEntrustModel.EntrustAmount) - Int32.Parse(selectedCurrentDayEntrustModel.DealAmount);
                            List<CommonOptionWithdrawParameter> withdrawList = new List<CommonOptionWithdrawParameter>
                            {
                                new CommonOptionWithdrawParameter(selectedCurrentDayEntrustModel.AccountId)
                            {
                                EntrustCode = selectedCurrentDayEntrustModel.OptionCode,
                                ExchangeType = selectedCurrentDayEntrustModel.ExchangeType,
                                EntrustNo = Int32.Parse(selectedCurrentDayEntrustModel.EntrustNum)
                                }
                            };
                            // The new order is sent only when RePlaceOrder sees the status record
                            // for this cancel.
                            this.currentDayEntrustInfoViewMode.CancelEntrust(withdrawList);
                        } else {
                            HsMessage.Show("修改失败！", MessageTypes.Default, null, null);
                        }
                    }
                }
                else
                {
                    HsMessage.Show("修改失败！", MessageTypes.Default, null, null);
                }
                // Runs after OK, Cancel or failure. Clearing the row stops later value changes
                // from counting until a row is chosen again.
                this.selectedEntrustNum = null;
                // Restores the displayed price. newPrice was already read above, so this overwrite
                // does not affect the replacement order.
                selectedCurrentDayEntrustModel.EntrustPrice = this.originalPrice;
                this.valueChangedFlag = false;
            }
            
            // Always returns the box to its idle look, matching the changes made in
            // EntrustPrice_GotFocus.
            hsNumericUpDown.HideUpDownButtons = HideUpDownButtons.All;
            hsNumericUpDown.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
        }

        private void EntrustPrice_ValueDecremented(object sender, NumericUpDownChangedRoutedEventArgs args)
        {
            //修复由于ValueChanged事件导致的数值变小 但价格没发生变化 导致重新委托 
            this.selectedEntrustNum = (((FrameworkElement)sender).DataContext as CurrentDayEntrustModel).EntrustNum;
            this.selectedEntrustNum_ = (((FrameworkElement)sender).DataContext as CurrentDayEntrustModel).EntrustNum;
        }

        /// <summary>
        /// A step button also marks the row as selected, so the ValueChanged that follows the step
        /// counts as an edit.
        /// </summary>
        private void EntrustPrice_ValueIncremented(object sender, NumericUpDownChangedRoutedEventArgs args)
        {
            this.selectedEntrustNum = (((FrameworkElement)sender).DataContext as CurrentDayEntrustModel).EntrustNum;
            this.selectedEntrustNum_ = (((FrameworkElement)sender).DataContext as CurrentDayEntrustModel).EntrustNum;
        }

        /// <summary>
        /// Double-clicking a cancellable row asks for confirmation and cancels that single order.
        /// </summary>
        private void DataGridHsLeft_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicks on the checkbox, on rectangles, or on borders narrower than 20 px
            // (such as the checkbox cell) are ignored, so toggling a mark does not start a cancel.
            if (e.OriginalSource is System.Windows.Controls.CheckBox || e.OriginalSource is System.Windows.Shapes.Rectangle || (e.OriginalSource is Border && (e.OriginalSource as Border).ActualWidth < 20)) return;
            //判断双击是否在input框上
            if ((e.OriginalSource as FrameworkElement).TryFindParent<HsNumericUpDown>() != null) return;
            // The row comes from the grid's selection, not from the clicked element.
            CurrentDayEntrustModel selectedCurrentDayEntrustModel = DataGridEntrustAbleToCancel.SelectedItem as CurrentDayEntrustModel;
            if (selectedCurrentDayEntrustModel != null)
            {
                selectedCurrentDayEntrustModel.IsCheck = true;
                // Here OK is the default button, unlike the price-change prompt, and the row is
                // checked before the dialog opens.
                if (HsMessageBox.Show(CommonFields.currentTradeWindow(), selectedCurrentDayEntrustModel.OptionCode + "确认撤单？", "撤单提示", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, MessageBoxResult.OK) == MessageBoxResult.OK)
                {
                    List<CommonOptionWithdrawParameter> withdrawList = new List<CommonOptionWithdrawParameter>();
                    CommonOptionWithdrawParameter withdraw = new CommonOptionWithdrawParameter(selectedCurrentDayEntrustModel.AccountId);
                    withdraw.EntrustCode = selectedCurrentDayEntrustModel.OptionCode;
                    withdraw.ExchangeType = selectedCurrentDayEntrustModel.ExchangeType;
                    withdraw.EntrustNo = Int32.Parse(selectedCurrentDayEntrustModel.EntrustNum);
                    withdrawList.Add(withdraw);
                    currentDayEntrustInfoViewMode.CancelEntrust(withdrawList);
                }
            }
        }
    }
}
