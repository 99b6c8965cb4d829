/*
 * Replaces the grid's built-in column sorting with a three-state cycle applied to the default
 * collection view of ItemsSource. After the template is applied, each Sorting event goes to
 * DataGrid_Sorting. That handler marks the event handled, asks GetNextSortDirection for the
 * column's next state, rewrites the view's sort descriptions and stores the new state back on the
 * column.
 */
using System;
using HSUCF.WPF.Controls;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Data;

namespace Prironor.CustomControls
{
    /// <summary>
    /// 自定义控件
    /// </summary>
    public class MTDataGrid : HsDataGrid
    {
        #region 重载
        /// <summary>
        /// 响应应用模板
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Sorting += new DataGridSortingEventHandler(DataGrid_Sorting);
        }
        #region 自定义排序
        /// <summary>
        /// 获取排序方向
        /// </summary>
        /// <param name="currSortDircetion">当前的排序方向</param>
        /// <returns></returns>
        protected ListSortDirection? GetNextSortDirection(ListSortDirection? currSortDircetion)
        {
            //实现3种状态的轮换
            if (currSortDircetion == null)
                return ListSortDirection.Ascending;
            else if (currSortDircetion == ListSortDirection.Ascending)
                return ListSortDirection.Descending;
            else
                return null;
        }

        /// <summary>
        /// 排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            //进行自己的排序
            e.Handled = true;
            // Handled is set before any check, so the grid's own sorting is suppressed even for
            // the columns this method then ignores.
            DataGridColumn clickedColumn = e.Column;
            if (clickedColumn == null || !clickedColumn.CanUserSort || String.IsNullOrEmpty(clickedColumn.SortMemberPath))
                return;
            //获取数据视图
            ICollectionView _cView = CollectionViewSource.GetDefaultView(this.ItemsSource);
            //清除上次产生的排序变量
            _cView.SortDescriptions.Clear();

            // Only one column sorts at a time because the descriptions were just cleared. For
            // example, an unsorted column gets Ascending, a second click gives Descending, and a
            // third gives null, which adds no description and leaves the view in source order.
            if (GetNextSortDirection(clickedColumn.SortDirection).HasValue)
                _cView.SortDescriptions.Add(new SortDescription(e.Column.SortMemberPath, (ListSortDirection)GetNextSortDirection(clickedColumn.SortDirection)));
            // The column's SortDirection is what the next click reads as the current state, so it
            // must be written even when the state is null.
            e.Column.SortDirection = GetNextSortDirection(clickedColumn.SortDirection);
        }
        #endregion
        #endregion
    }
}
