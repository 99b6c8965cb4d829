using System.Collections;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QUABERIX.Common.Controls.DragDropControl.Utilities
{
    /// <summary>
    /// 各种 ItemsControl 的选中操作
    /// </summary>
    public static class ItemsControlExtensions
    {
        /// <summary>
        /// 选中或取消选中一项；多选控件加入已选项，单选控件替换选中项
        /// </summary>
        public static void SetItemSelected(this ItemsControl itemsControl, object item, bool value = true)
        {
            if (itemsControl is DataGrid dataGrid)
            {
                if (!value)
                {
                    dataGrid.SelectedItems.Remove(item);
                }
                else if (dataGrid.SelectionMode == DataGridSelectionMode.Single)
                {
                    dataGrid.SelectedItem = item;
                }
                else
                {
                    dataGrid.SelectedItems.Add(item);
                }
            }
            else if (itemsControl is ListBox listBox)
            {
                if (!value)
                {
                    listBox.SelectedItems.Remove(item);
                }
                else if (listBox.SelectionMode == SelectionMode.Single)
                {
                    listBox.SelectedItem = item;
                }
                else
                {
                    listBox.SelectedItems.Add(item);
                }
            }
            else if (itemsControl is TreeView || itemsControl is TreeViewItem)
            {
                if (itemsControl.ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem treeViewItem)
                {
                    treeViewItem.IsSelected = value;
                }
            }
            else if (itemsControl is Selector selector)
            {
                if (value)
                {
                    selector.SelectedItem = item;
                }
                else if (Equals(selector.SelectedItem, item))
                {
                    selector.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// 取消全部选中
        /// </summary>
        public static void ClearSelectedItems(this ItemsControl itemsControl)
        {
            if (itemsControl is DataGrid dataGrid)
            {
                dataGrid.UnselectAll();
            }
            else if (itemsControl is ListBox listBox)
            {
                listBox.UnselectAll();
            }
            else if (itemsControl is TreeView || itemsControl is TreeViewItem)
            {
                foreach (var item in itemsControl.Items)
                {
                    if (itemsControl.ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem treeViewItem)
                    {
                        treeViewItem.IsSelected = false;
                    }
                }
            }
            else if (itemsControl is Selector selector)
            {
                selector.SelectedItem = null;
            }
        }

        /// <summary>
        /// 当前选中的数据项
        /// </summary>
        internal static IEnumerable GetSelectedItems(this ItemsControl itemsControl)
        {
            if (itemsControl is DataGrid dataGrid)
            {
                return dataGrid.SelectedItems;
            }
            if (itemsControl is ListBox listBox)
            {
                return listBox.SelectedItems;
            }
            object selected = null;
            if (itemsControl is TreeView treeView)
            {
                selected = treeView.SelectedItem;
            }
            else if (itemsControl is Selector selector)
            {
                selected = selector.SelectedItem;
            }
            return selected == null ? new object[0] : new[] { selected };
        }
    }
}
