/*
 * Manages groups and their members through a GroupManagerWindow_ViewModel that the constructor
 * creates, with each handler reaching it by casting DataContext. The textBox field acts as an edit
 * lock: it is set while a group name is being edited, and most buttons do nothing until
 * dgGroup_CellEditEnding accepts a non-blank name. Row selection for bulk add and remove is read
 * from checkboxes found in each row's generated container. After every membership change,
 * ckAllRest_Click and ckAllMember_Click recompute both select-all boxes. Closing clears
 * PBoxContext.GroupSettingWnd.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.View
{
  /// <summary>
  /// GroupSetting.xaml 的交互逻辑
  /// </summary>
  public partial class GroupSetting : HsWindow
  {
    /// <summary>
    /// Non-null only while a group name cell is being edited; released only in
    /// dgGroup_CellEditEnding once the name is non-blank.
    /// </summary>
    HsTextBox textBox;

    public GroupSetting()
    {
      InitializeComponent();

      // If DataContext held another type, the handlers' casts would give null and their ?. calls
      // would do nothing.
      DataContext = new GroupManagerWindow_ViewModel();
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e) => Close();
    private void HsWindow_Closed(object sender, EventArgs e)
    {
      Owner?.Focus();
      // Clears the shared reference to this window once it has closed.
      PBoxContext.GroupSettingWnd = null;
    }

    // 编辑组合名称
    private void btnContent_Click(object sender, RoutedEventArgs e)
    {
      if (textBox != null) return; // 如果正处于编辑状态，则不响应事件

      if (dgGroup.SelectedIndex < 0) return;

      dgGroup.IsReadOnly = false;
      // Edits the first column of the selected row; the HsTextBox is then found in that row's
      // container, focused and given a caret after the existing text.
      dgGroup.CurrentCell = new DataGridCellInfo(dgGroup.SelectedItem, dgGroup.Columns[0]);
      dgGroup.BeginEdit();

      HsTextBox current = VisualTreeUtility.FindVisualChild<HsTextBox>(dgGroup.ItemContainerGenerator.ContainerFromIndex(dgGroup.SelectedIndex) as DataGridRow);
      Keyboard.Focus(current);
      textBox = current;
      current.CaretIndex = current.Text.Length;
    }

    private void btnDelete_Click(object sender, RoutedEventArgs e)
    {
      if (textBox != null) return; // 如果正处于编辑状态，则不响应事件

      var vm = DataContext as GroupManagerWindow_ViewModel;
      vm?.DelGroup();
    }

    // 结束编辑状态
    private void dgGroup_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
    {
      // A blank or whitespace name cancels the end of the edit and refocuses the box, so the row
      // stays in edit mode and textBox stays set, keeping the other buttons locked.
      if (textBox != null && string.IsNullOrWhiteSpace(textBox.Text))
      {
        Keyboard.Focus(textBox);
        textBox.CaretIndex = textBox.Text.Length;
        e.Cancel = true;
        return;
      }

      // Releases the edit lock and makes the grid read-only again, so cells are editable only
      // through the edit and new buttons.
      textBox = null;
      dgGroup.IsReadOnly = true;
    }

    // 新增组合
    private void btnNew_Click(object sender, RoutedEventArgs e)
    {
      if (textBox != null) return; // 如果正处于编辑状态，则不响应事件

      var vm = DataContext as GroupManagerWindow_ViewModel;
      vm?.AddGroup();

      dgGroup.IsReadOnly = false;
      dgGroup.Focus();
      // Edits row 0, so this relies on AddGroup placing the new group first in the items.
      dgGroup.CurrentCell = new DataGridCellInfo(dgGroup.Items[0], dgGroup.Columns[0]);
      dgGroup.BeginEdit();

      HsTextBox current = VisualTreeUtility.FindVisualChild<HsTextBox>(dgGroup.ItemContainerGenerator.ContainerFromIndex(0) as DataGridRow);
      Keyboard.Focus(current);
      textBox = current;
      current.CaretIndex = current.Text.Length;
    }

    private void dgGroup_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Space is swallowed in the preview phase, so it never reaches the cell editor.
      if (e.Key == Key.Space) e.Handled = true; // 不能输入空格
    }

    private void MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      if (textBox != null) return; // 如果正处于编辑状态，则不响应事件

      DataGridCell cell = sender as DataGridCell;
      if (cell != null)
      {
        // Only a double-click in the first column removes anything, and what is removed is
        // dgGroupMember's selected item, passed as a one-item list.
        if (cell.Column.DisplayIndex == 0)
        {
          var vm = DataContext as GroupManagerWindow_ViewModel;
          vm?.RemoveGroupUser(new List<object> { dgGroupMember.SelectedItem });
        }
      }

      // Re-syncs both select-all boxes; the null arguments are harmless because these handlers
      // never read them.
      ckAllRest_Click(null, null);
      ckAllMember_Click(null, null);
    }

    private void UserMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      if (textBox != null) return; // 如果正处于编辑状态，则不响应事件

      DataGridCell cell = sender as DataGridCell;
      if (cell != null)
      {
        var vm = DataContext as GroupManagerWindow_ViewModel;
        // A double-click on any cell adds dgUserToAdd's selected item to the group.
        vm?.AddGroupUser(new List<object> { dgUserToAdd.SelectedItem });
      }
      ckAllRest_Click(null, null);
      ckAllMember_Click(null, null);
    }

    #region 模式帮助

    private void btnModeHelp_Click(object sender, RoutedEventArgs e)
    {
      if (textBox != null) return; // 如果正处于编辑状态，则不响应事件

      popModeHelp.IsOpen = true;
    }

    /// <summary>
    /// 名称被清空时的操作
    /// </summary>
    private void txtGroup_LostFocus(object sender, RoutedEventArgs e)
    {
      HsTextBox element = sender as HsTextBox;
      if (string.IsNullOrWhiteSpace(element.Text))
      {
        // The refocus is queued on the dispatcher so it runs after the focus change in progress
        // has finished.
        Dispatcher.BeginInvoke((ThreadStart)(() => {
          element.Focus();
          Keyboard.Focus(element);
        }));
      }
    }

    #endregion

    #region 选中分组外所有客户

    private void btnAllRest_Click(object sender, RoutedEventArgs e)
    {
      if (textBox != null) return; // 如果正处于编辑状态，则不响应事件

      // Sets every row checkbox that can be found to match the select-all box.
      if (ckAllRest.IsChecked == true)
      {
        for (int i = 0; i < dgUserToAdd.Items.Count; i++)
        {
          // ContainerFromIndex returns null for rows without a generated container; those rows
          // are skipped.
          var ck = VisualTreeUtility.FindVisualChild<HsCheckBox>(dgUserToAdd.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow);
          if (ck != null) ck.IsChecked = true;
        }
      }
      else
      {
        for (int i = 0; i < dgUserToAdd.Items.Count; i++)
        {
          var ck = VisualTreeUtility.FindVisualChild<HsCheckBox>(dgUserToAdd.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow);
          if (ck != null) ck.IsChecked = false;
        }
      }
    }

    private void btnAdd_Click(object sender, RoutedEventArgs e)
    {
      ckAllRest.IsChecked = false;

      var rows = new List<object>();
      for (int i = 0; i < dgUserToAdd.Items.Count; i++)
      {
        // A row with no generated container gives null, and null == true is false, so it is left
        // out; e.g. three rows with rows 0 and 2 checked collect items 0 and 2.
        if (VisualTreeUtility.FindVisualChild<HsCheckBox>(dgUserToAdd.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow)?.IsChecked == true)
          rows.Add(dgUserToAdd.Items[i]);
      }
      var vm = DataContext as GroupManagerWindow_ViewModel;
      vm?.AddGroupUser(rows);

      // The add changes both lists, so both select-all boxes are recomputed.
      ckAllRest_Click(null, null);
      ckAllMember_Click(null, null);
    }
    #endregion

    #region 选中分组内客户

    private void btnAllMember_Click(object sender, RoutedEventArgs e)
    {
      if (textBox != null) return; // 如果正处于编辑状态，则不响应事件

      // Same as btnAllRest_Click, for the member grid and ckAllMember.
      if (ckAllMember.IsChecked == true)
      {
        for (int i = 0; i < dgGroupMember.Items.Count; i++)
        {
          var ck = VisualTreeUtility.FindVisualChild<HsCheckBox>(dgGroupMember.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow);
          if (ck != null) ck.IsChecked = true;
        }
      }
      else
      {
        for (int i = 0; i < dgGroupMember.Items.Count; i++)
        {
          var ck = VisualTreeUtility.FindVisualChild<HsCheckBox>(dgGroupMember.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow);
          if (ck != null) ck.IsChecked = false;
        }
      }
    }

    private void btnRemove_Click(object sender, RoutedEventArgs e)
    {
      ckAllMember.IsChecked = false;

      var rows = new List<object>();
      for (int i = 0; i < dgGroupMember.Items.Count; i++)
      {
        // Collects checked member rows the same way as btnAdd_Click, then removes them from the
        // group.
        if (VisualTreeUtility.FindVisualChild<HsCheckBox>(dgGroupMember.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow)?.IsChecked == true)
          rows.Add(dgGroupMember.Items[i]);
      }
      var vm = DataContext as GroupManagerWindow_ViewModel;
      vm?.RemoveGroupUser(rows);

      ckAllRest_Click(null, null);
      ckAllMember_Click(null, null);
    }

    // 点击客户行复选按钮时同步全选状态
    private void ckAllRest_Click(object sender, RoutedEventArgs e)
    {
      // Starts true and is cleared by any row whose checkbox is unchecked or cannot be found; a
      // null IsChecked counts as selected because only false fails. E.g. [true, false, true] gives
      // false, [true, true] gives true.
      bool allSelected = true;
      for (int i = 0; i < dgUserToAdd.Items.Count; i++)
      {
        var ck = VisualTreeUtility.FindVisualChild<HsCheckBox>(dgUserToAdd.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow);
        if (ck != null)
        {
          if (ck.IsChecked != false) continue;
        }
        allSelected = false;
      }
      // With no rows the loop never clears the flag, so an empty grid would otherwise show
      // select-all checked.
      if (dgUserToAdd.Items.Count == 0)
      {
        allSelected = false;
      }

      ckAllRest.IsChecked = allSelected;
    }

    private void ckAllMember_Click(object sender, RoutedEventArgs e)
    {
      // Same rule as ckAllRest_Click, applied to dgGroupMember.
      bool allSelected = true;
      for (int i = 0; i < dgGroupMember.Items.Count; i++)
      {
        var ck = VisualTreeUtility.FindVisualChild<HsCheckBox>(dgGroupMember.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow);
        if (ck != null)
        {
          if (ck.IsChecked != false) continue;
        }
        allSelected = false;
      }
      if (dgGroupMember.Items.Count == 0)
      {
        allSelected = false;
      }

      ckAllMember.IsChecked = allSelected;
    }
    #endregion

    #region DataGrid 相关帮助方法

    private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Re-syncs both select-all boxes when the selection changes in a grid that uses this
      // handler.
      ckAllRest_Click(null, null);
      ckAllMember_Click(null, null);
    }

    /// <summary>
    /// 点击空白处时，反选行。
    /// </summary>
    private void dataGrid_PreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
      // A click whose source is the ScrollViewer itself hit empty space rather than a row: any
      // pending edit is committed, then any edit still open is cancelled, and the selection is
      // cleared.
      if (e.OriginalSource is ScrollViewer)
      {
        ((HsDataGrid)sender)?.CommitEdit();
        ((HsDataGrid)sender)?.CancelEdit();
        ((HsDataGrid)sender)?.UnselectAll();
      }
    }

    #endregion

  }
}
