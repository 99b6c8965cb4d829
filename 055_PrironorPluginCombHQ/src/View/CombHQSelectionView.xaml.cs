/*
 * A WPF dialog that hosts CombHQSelectionViewModel as its DataContext and forwards list
 * double-clicks and focus behaviour to it. OK and Cancel set DialogResult and close the window.
 * The caller then reads the edited picks through GetSelfMarket, which returns the view model's own
 * copy rather than the collection that was passed in.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.HQ.ViewModel;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.CombHQ.View
{
    /// <summary>
    /// 组合行情的自选窗口
    /// </summary>
    public partial class CombHQSelectionView : HsWindow
    {

        CombHQSelectionViewModel vm;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="selectedCombList"></param>
        public CombHQSelectionView(ObservableCollection<RspQryHQSnapshot> selectedCombList)
        {
            InitializeComponent();
            // The view model copies selectedCombList, so cancelling leaves the caller's collection
            // as it was.
            vm = new CombHQSelectionViewModel(selectedCombList);
            this.DataContext = vm;
        }

        /// <summary>
        /// 取得选中的组合
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<RspQryHQSnapshot> GetSelfMarket()
        {
            // Returns null once Dispose has run.
            return vm.SelectedCombHQList;
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public void Dispose()
        {
            if (vm != null)
            {
                vm.Dispose();
            }
        }
        #region 按钮事件
        //取消展示按钮事件
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }

        //确定按钮事件
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }
        #endregion

        #region 双击市场行情显示小框之间的转移
        private void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The sender is the ListBoxItem, and its Content is the bound snapshot. Only left-list
            // items actually move.
            ListBoxItem item = sender as ListBoxItem;
            if (item != null)
            {
                RspQryHQSnapshot shot = item.Content as RspQryHQSnapshot;
                if (shot != null && vm != null)
                {
                    vm.RspQryHQSnapshotDoubleClick(shot);
                }
            }
        }

        /// <summary>
        /// 为listbox界面添加keyDown事件，使得一打开这个窗口就可以往文本框中输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CombHQWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Moves focus to the search box on any key press, so typing goes straight into the
            // filter.
            this.SearchWord.Focus();
        }
        #endregion

        /// <summary>
        /// 文本框获得焦点时，选中交易所下拉框的最后一项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchWord_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selects the last exchange. With the single "组合行情" entry this is index 0.
            if (this.comboExChange.Items.Count >= 0)
            {
                this.comboExChange.SelectedIndex = this.comboExChange.Items.Count - 1;
            }

        }
    }
}
