/*
 * Code-behind for a two-button order panel that binds to the view model returned by
 * OrderInsertWinVm.GetInstance(), the same call OrderInsertStandard uses. Outside code fills the
 * contract list, selects the current contract and writes the best bid and ask prices into labels
 * through the public setters. The buy and sell buttons check the contract text and lot count
 * before running EntrustBuyCommand or EntrustSaleCommand. Enter either clicks the focused button
 * or moves focus to the next input.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.UcExtend;
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// OrderInsertTradition.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertTradition : UserControl
    {
        public OrderInsertTradition()
        {
            vm = OrderInsertWinVm.GetInstance();
            this.InitializeComponent();
            this.DataContext = this.vm;
           
        }

        OrderInsertWinVm vm ;
        /// <summary>
        /// 外部设置代码集合
        /// </summary>
        /// <param name="src"></param>
        public void SetCodeSources(System.Collections.ObjectModel.ObservableCollection<RspQryHQSnapshot> src)
        {
            // The combo takes the caller's collection as its item source, so later changes to that
            // collection show up in the list.
            this.cbCode.ItemsSource = src;
        }
        /// <summary>
        /// 外部设置选择指定代码
        /// </summary>
        /// <param name="code"></param>
        public void SetCurSelectCode(RspQryHQSnapshot code)
        {
            this.cbCode.SelectedItem = code;
        }
        /// <summary>
        /// 外部设置卖1和买1的价格
        /// </summary>
        /// <param name="buy1price"></param>
        /// <param name="sale1price"></param>
        public void SetBuy1Sale1Price(double buy1price, double sale1price)
        {
            // Both prices are written with plain ToString, not with the contract's digit format.
            this.buy1.Content = buy1price.ToString();
            this.sale1.Content = sale1price.ToString();
        }

        #region private 
        /// <summary>
        /// 买入 or 平仓
        /// </summary>
        private void btnTraditionBuy_Click(object sender, RoutedEventArgs e)
        {
            var vol = 1;
            // Only the combo's text is checked, not a selected index. An empty contract or fewer
            // than one lot logs a business error, focuses the field and skips the command.
            if (string.IsNullOrWhiteSpace(this.cbCode.InnerText))
            {
                NLogger.LogBusiError("合约不能为空！", "");
                this.cbCode.Focus();
                return;
            }
            if (this.numudCount.Value < vol)
            {
                NLogger.LogBusiError("下单手数小于1,请检查！", "");
                this.numudCount.Focus();
                return;
            }

            this.vm.EntrustBuyCommand.Execute(null);
        }
        /// <summary>
        /// 卖出 or 开仓
        /// </summary>
        private void btnTraditionSale_Click(object sender, RoutedEventArgs e)
        {
            var vol = 1;
            // StartValidation runs on both inputs before the checks, and a failed check here only
            // moves focus and logs nothing.
            this.cbCode.StartValidation();
            this.numudCount.StartValidation();
            if (string.IsNullOrWhiteSpace(this.cbCode.InnerText))
            {
                this.cbCode.Focus();
                return;
            }
            if (this.numudCount.Value < vol)
            {
                this.numudCount.Focus();
                return;
            }
            this.vm.EntrustSaleCommand.Execute(null);
        }

        private void cbCode_SelectionChanged(object sender, RoutedEventArgs e)
        {
            var value = this.cbCode.SelectedItem as RspQryHQSnapshot;
            if (value == null)
            {
                return;
            }
            var code = value.Code;
            var exType = value.ExchangeType;
        }

        //按最小变动单位取整
        private void numudprice_LostFocus(object sender, RoutedEventArgs e)
        {
            var udn = sender as HsNumericUpDown;
            if (udn == null || udn.Value == null || udn.Interval == 0)
            {
                return;
            }
            double previousValue = (double)udn.Interval;
            // Rounds to the nearest multiple of Interval, with halves going to even: Interval 5
            // and Value 12.5 give 2.5, which rounds to 2, so the value becomes 10.
            double newValue = Math.Round((double)(udn.Value / udn.Interval), 0) * previousValue;
            udn.Value = (decimal)newValue;

        }
        //舍尾保留整数
        private void numudprice_LostFocus1(object sender, RoutedEventArgs e)
        {
            var udn = sender as HsNumericUpDown;
            if (udn == null)
            {
                return;
            }
            // Truncates toward zero, with null counting as 0, and a value beyond the int range
            // throws OverflowException. Assigning zero first makes the final assignment follow a
            // different value unless the result is zero.
            var value = (int)(udn.Value == null ? 0 : udn.Value);
            udn.Value = 0.0000M;
            udn.Value = value;
        }
        /// <summary>
        /// 快捷按键:
        /// 1.获取焦点时input报单
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter with no modifiers is handled, recognised by comparing key states; the
            // arrow keys get no handling here.
            if (Keyboard.Modifiers == ModifierKeys.None
                    && e.KeyStates == Keyboard.GetKeyStates(Key.Return))
            {
                if (btnTraditionBuy.IsFocused)
                {
                    // 触发btnTraditionBuy的Click事件
                    this.btnTraditionBuy.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                }
                else if (btnTraditionSale.IsFocused)
                {
                    // 触发btnTraditionSale的Click事件
                    this.btnTraditionSale.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                }
                else
                {
                    // 创建一个表示下一个焦点位置的 TraversalRequest 对象
                    TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
                    // 获取当前获得焦点的元素
                    UIElement keyboardFocus = Keyboard.FocusedElement as UIElement;
                    // When no UIElement has keyboard focus, focus stays where it is but the key is
                    // still marked handled below.
                    if (keyboardFocus != null)
                    {
                        // 将焦点移动到下一个位置
                        keyboardFocus.MoveFocus(request);
                    }
                }
                e.Handled = true;
            }
        }
        #endregion

        private void btnFreshAccount_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void numudprice_GotFocus(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
