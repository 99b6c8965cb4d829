/*
 * Dialog for editing a self-selected list of market snapshots, built from the current list and the
 * available exchanges, both handed to the view model. OK and Cancel set DialogResult and close the
 * window. GetSelfMarket returns the view model's added list, and Dispose releases the view model.
 * Pressing a letter or digit key moves focus to the search box. While that box has focus,
 * _isSearchWordFiled stops keys from being redirected, and each text change goes to the view
 * model's search command.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.HQ.ViewModel;
using Prironor.Plugin.HQ.Properties;
using System.Windows.Controls;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// SelfHQSettingsView.xaml 的交互逻辑
    /// </summary>
    public partial class SelfHQSettingsView : HsWindow
    {
        private SelfHQSettingsVM _vm;
        /// <summary>
        /// True while the search text box holds focus. The GotFocus and LostFocus handlers set it,
        /// and HsWindow_KeyDown checks it.
        /// </summary>
        private bool _isSearchWordFiled = false;

        public SelfHQSettingsView(ObservableCollection<RspQryHQSnapshot> selfMarkets, List<HqExchangeOpr> exchanges)
        {
            this.InitializeComponent();
            _vm = new SelfHQSettingsVM(selfMarkets, exchanges);
            this.DataContext = _vm;
        }

        /// <summary>
        /// 设置当前选中的交易所
        /// </summary>
        /// <param name="selectedExchange"></param>
        public void SetSelectedExChangeIndex(string selectedExchange)
        {
            if (this._vm != null)
            {
                this._vm.SetSelectedExchange(selectedExchange);
            }
        }

        /// <summary>
        /// 返回我的自选商品列表
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<RspQryHQSnapshot> GetSelfMarket()
        {
            return this._vm.MarketsAddedList;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            if (this._vm != null)
            {
                this._vm.Dispose();
            }
        }

        #region 事件处理
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void HsListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = sender as ListBoxItem;

            if (item != null)
            {
                if (this._vm != null)
                {
                    var pnl = TreeHelper.TryFindParent<ListBox>(item);
                    // The second argument tells the view model whether the double-clicked item
                    // sits in the list box named by the ListBoxName resource. An item in any other
                    // list, or with no ListBox ancestor, passes false.
                    this._vm.RspQryHQSnapshotDoubleClick(item, pnl != null && pnl.Name == Properties.Resources.ListBoxName);
                }
            }
        }

        private void HsWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Once the search box has focus, keystrokes go to it unchanged, so focus is not moved
            // again.
            if (this._isSearchWordFiled)
            {
                return;
            }

            //如果是字母或数字键，则将焦点移到搜索框
            if ((e.Key >= Key.A && e.Key <= Key.Z)
                || (e.Key >= Key.D0 && e.Key <= Key.D9) 
                || (e.Key > Key.NumPad0 && e.Key <= Key.NumPad9))
            {
                this.SearchWord.Focus();
            }
        }

        private void HsTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            _isSearchWordFiled = true;
            if (this.comboExChange.Items.Count >= 0)
            {
                // Each time the search box gains focus, the exchange combo is reset to its first
                // entry.
                this.comboExChange.SelectedIndex = 0;
            }
        }

        private void HsTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            _isSearchWordFiled = false;
        }

        private void SearchWord_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The sender text box is passed as the command parameter. If there is no view model,
            // the null-conditional skips the call.
            this._vm?.SearchWordChangedCommand.Execute(sender);
        }
        #endregion

    }

}
