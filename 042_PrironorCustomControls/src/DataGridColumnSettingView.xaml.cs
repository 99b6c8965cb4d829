/*
 * Shows a list of column settings in a dialog so the user can reorder them and choose which to
 * show, then closes with OK or Cancel as the DialogResult. The up and down buttons swap
 * DisplayIndex with a neighbour and replace ColumnInfos with a newly sorted list, while the items
 * themselves change in place. The caller reads the outcome through ColumnInfos after the dialog
 * closes.
 */
using HSUCF.WPF.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Prironor.CustomControls
{
    /// <summary>
    /// DataGridColumnSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class DataGridColumnSettingView : HsWindow
    {
        /// <summary>
        /// After the first move this no longer refers to the list object passed to the constructor,
        /// because each move assigns a freshly sorted list to it.
        /// </summary>
        public List<Prironor.Common.Config.ColumnInfo> ColumnInfos;

        public DataGridColumnSettingView(List<Prironor.Common.Config.ColumnInfo> columns)
        {
            InitializeComponent();

            this.ColumnInfos = columns;

            _lbColumnInfos.ItemsSource = this.ColumnInfos;
        }

        /// <summary>
        /// 上移按钮点击
        /// </summary>
        private void Up_Click(object c, RoutedEventArgs d)
        {
            var index = _lbColumnInfos.SelectedIndex;
                if (index < 0)
            {
                HsMessageBox.Show("请选择一条数据！");
                return;
            }
            if (index > 0)
            {
                // Swapping works when neighbours hold consecutive values: DisplayIndex 3 and 2
                // become 2 and 3.
                ColumnInfos[index].DisplayIndex -= 1;
                ColumnInfos[index - 1].DisplayIndex += 1;
                // Sorting by DisplayIndex puts the moved item at index - 1, and assigning
                // ItemsSource again makes the list box show the new order.
                _lbColumnInfos.ItemsSource = ColumnInfos = ColumnInfos.OrderBy(p => p.DisplayIndex).ToList();
                _lbColumnInfos.SelectedIndex = index - 1;
                _lbColumnInfos.ScrollIntoView(_lbColumnInfos.SelectedItem);
            }
        }

        /// <summary>
        /// 下移按钮点击
        /// </summary>
        private void Down_Click(object c, RoutedEventArgs d)
        {
            var index = _lbColumnInfos.SelectedIndex;
            if (index < 0)
            {
                HsMessageBox.Show("请选择一条数据！");
                return;
            }
            // The last item cannot move further down; otherwise the swap mirrors Up_Click, so
            // values 4 and 5 become 5 and 4.
            if (index < ColumnInfos.Count - 1)
            {
                ColumnInfos[index].DisplayIndex += 1;
                ColumnInfos[index + 1].DisplayIndex -= 1;
                _lbColumnInfos.ItemsSource = ColumnInfos = ColumnInfos.OrderBy(p => p.DisplayIndex).ToList();
                _lbColumnInfos.SelectedIndex = index + 1;
                _lbColumnInfos.ScrollIntoView(_lbColumnInfos.SelectedItem); 
            }
        }

        /// <summary>
        /// 确定按钮点击
        /// </summary>
        private void OK_Click(object c, RoutedEventArgs d)
        {
            // Keeps the dialog open while every column is hidden, so at least one IsShow item is
            // required to confirm.
            if (ColumnInfos.Count(p => p.IsShow) < 1)
            {
                HsMessageBox.Show("应至少选择1个可见列！");
                return;
            }
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// 取消按钮点击
        /// </summary>
        private void Cancel_Click(object c, RoutedEventArgs d)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// 点击列表某项的某列时，该项则获得焦点
        /// </summary>
        private void CheckBox_GotFocus(object c, RoutedEventArgs d)
        {
            HsCheckBox s = c as HsCheckBox;

            if (s != null)
            {
                // Selecting the owning item makes a checkbox click also set SelectedIndex, which
                // the up and down buttons act on.
                ListBoxItem lbi = TreeHelper.TryFindParent<ListBoxItem>(s);
                if (lbi != null)
                {
                    lbi.IsSelected = true;
                }
            }
        }
    }
}
