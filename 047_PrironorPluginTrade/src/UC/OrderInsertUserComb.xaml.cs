/*
 * Combination-order panel code-behind that validates the legs grid and sends the order through a
 * view model shared by all instances of the control. It subscribes to the event aggregator,
 * passing on only quotes and leg-selection requests whose exchange type is CTP, and after a
 * selection it puts the cursor in the quantity field. Typed prices are snapped to their step and
 * counts truncated to whole numbers when focus leaves. When loaded it fits the legs grid columns,
 * reports how much wider the panel must grow, and reloads each leg's account combo box now and
 * whenever account remarks change.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Keys;
using Prironor.Common.Config;
using Prironor.CustomControls;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.Log;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// OrderInsertUserComb.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertUserComb : UserControl, IHandle<EntrustHq>, IHandle<RequestCombEntrust>
    {
        /// <summary>
        /// Static, so every instance of this control binds to and changes the same view model.
        /// </summary>
        static OrderInsertUserCombViewModel _vm = new OrderInsertUserCombViewModel();

        /// <summary>
        /// Receives the extra width, in device-independent units, that the legs grid needs to show
        /// every column.
        /// </summary>
        public Action<double> UserCombSizeChanged;

        /// <summary>
        /// Starts true in the constructor and is cleared after the first width report, which uses a
        /// different formula from later reports.
        /// </summary>
        bool _isFirst;
        public OrderInsertUserComb()
        {
            this._isFirst = true;
            this.InitializeComponent();
            this.DataContext = _vm;
            // Registers for both handled message types, so the MsgHandle overloads below are
            // called for EntrustHq and RequestCombEntrust messages.
            UcfContext.EventAggregator.Subscribe(this);
        }

        private void numudprice_GotFocus(object sender, RoutedEventArgs e)
        {

        }

        private void numudprice_LostFocus(object sender, RoutedEventArgs e)
        {
            HsNumericUpDown tb = sender as HsNumericUpDown;
            if (tb == null)
            {
                return;
            }
            if (tb.Value == null || tb.Interval == 0)
            {
                return;
            }
            double interval = (double)tb.Interval;
            // Same step snapping as elsewhere: Value 3.27 with Interval 0.05 becomes 3.25.
            double quotient = (double)(tb.Value / tb.Interval);
            double div = (Math.Round(quotient, 0) * interval);
            tb.Value = (decimal)div;
        }

        private void numudCount_LostFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as HsNumericUpDown;
            if (tb?.Value == null)
            {
                return;
            }
            // The cast drops any fraction, and writing 0 first makes the last assignment a real
            // change even if the count is unchanged.
            var count = (int)tb.Value.Value;
            tb.Value = 0;
            tb.Value = count;
        }

        private void btnOrder_Click(object sender, RoutedEventArgs e)
        {
            // A code must be both typed and picked from the list; text alone with SelectedIndex -1
            // is rejected.
            if (string.IsNullOrWhiteSpace(cbCode.InnerText) || cbCode.SelectedIndex == -1)
            {
                NLogger.LogBusiError(LangResService.GetInstance().GetString("VALID_CODE")/*代码不能为空*/, "");
                cbCode.Focus();
                return;
            }
            if (_vm.EntrustAmount <= 0)
            {
                NLogger.LogBusiError(LangResService.GetInstance().GetString("VALID_HAND")/*手数不能为空*/, "");
                numudCount.Focus();
                numudCount.SelectAll();
                return;
            }
            if (_vm.CombEntrustLegsList == null || _vm.CombEntrustLegsList.Count < 1)
            {
                NLogger.LogBusiError("下单腿不能为空", "");
                return;
            }
            // The first leg without an account stops the order, and the message names that leg's
            // code.
            foreach (var item in _vm.CombEntrustLegsList)
            {
                if (item.Account == null)
                {
                    string str = "合约" + item.Code + "没有有效账户";
                    NLogger.LogBusiError(str, "");
                    return;
                }
            }
            _vm.EntrustUserCombOrder();
        }
        //自动调下单腿宽度
        public void AdaptCombLegsWidth()
        {
            if (this._combLegsGrid == null)
            {
                return;
            }
            var presents = TreeHelper.FindChild<DataGridColumnHeadersPresenter>(this._combLegsGrid, "");
            if (presents != null)
            {
                SettingDataGrid.AdaptiveColumnWidthCommand.Execute(presents);
            }
            var viewer = (ScrollViewer)this._combLegsGrid.GetScrollViewer();
            // A report is made only when content is wider than the visible area and someone
            // listens.
            if (viewer != null && viewer.ExtentWidth > 0 && this.UserCombSizeChanged != null && viewer.ExtentWidth > viewer.ActualWidth)
            {
                // The first report adds 10 to ScrollableWidth; later ones use ExtentWidth minus
                // ActualWidth. For example, extent 800 with viewport 650 first reports 160, and
                // with ActualWidth 650 afterwards reports 150.
                if (this._isFirst)
                {
                    this.UserCombSizeChanged(viewer.ScrollableWidth + 10.0);
                    this._isFirst = false;
                    return;
                }
                this.UserCombSizeChanged(viewer.ExtentWidth - viewer.ActualWidth);
            }
        }

        private void OrderInsertUserComb_OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.AdaptCombLegsWidth();
        }

        private void cbCode_OnChecked(object sender, HsCheckedEventArgs e)
        {
            // An empty added key means the selection was cleared, so the view model's code is
            // reset; any other check leaves it unchanged.
            if (String.IsNullOrEmpty(e.AddedKey))
            {
                _vm.SelectedCode = null;
            }
        }

        #region 行情响应

        public void MsgHandle(EntrustHq value,string srcHandleID = null)
        {
            // Quotes from any other exchange type are ignored.
            if (value.ExchangeType != ConstKeys.EXCHANGE_CTP)
            {
                return;
            }
            _vm.HandleHqSnapshot(value);
        }

        #endregion 行情响应

        #region 选期货下单响应

        public void MsgHandle(RequestCombEntrust value, string srcHandleID = null)
        {
            if (value.ExchangeType != ConstKeys.EXCHANGE_CTP || _vm == null)
            {
                return;
            }
            _vm.SetExChangeCodeSelect(value);

            // Both logical and keyboard focus go to the quantity field, and its text is selected
            // so the next typing replaces the amount.
            numudCount.Focus();
            Keyboard.Focus(numudCount);
            numudCount.SelectAll();

        }
        #endregion
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            RefreshItemSource();
            //同步修改备注后通知更新
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= RefreshItemSource;
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity += RefreshItemSource;
        }

        private void UserControl_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ConfigManager.GetInstance().AccountConfig.AccountRemarkChangeNofity -= RefreshItemSource;
        }

        private void RefreshItemSource()
        {
            // For each row, each visible column's cell is searched for a combo box named
            // InstForUnderlying, and its item source is reloaded; cells with no content are
            // skipped.
            int itemCount = this._combLegsGrid.Items.Count;
            for (int i = 0; i < itemCount; i++)
            {
                DataGridPlus.GetRow(this._combLegsGrid, i);
                foreach (DataGridColumn dataGridColumn in this._combLegsGrid.Columns)
                {
                    var item = this._combLegsGrid.Items[i] as object;
                    if (dataGridColumn.Visibility == Visibility.Visible)
                    {
                        FrameworkElement cell_e = dataGridColumn.GetCellContent(item);
                        if (cell_e != null)
                        {
                            HsComboBox accCb = TreeHelper.FindChild<HsComboBox>(cell_e, "InstForUnderlying");
                            if (accCb != null)
                            {
                                accCb.NotifyRefreshItemSource();
                            }
                        }
                    }
                }
            }
        }
    }
}
