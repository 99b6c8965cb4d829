/*
 * Extension helpers for WPF DataGrids that fetch row and cell containers, export visible rows as
 * CSV text, and copy a clicked cell or row to the clipboard. Row and cell lookups scroll the grid
 * to force virtualized containers to be generated, so the export moves the scroll position and
 * restores it afterwards. A single shared routine reads text from cell content by looking for a
 * TextBlock, TextBox or ComboBox, either as the content itself or among its visual children.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.CustomControls.Extend;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Prironor.CustomControls
{
    public static class DataGridPlus
    {
        /// <summary>
        /// 获取指定DataGrid的Row
        /// </summary>
        /// <param name="rowIndex">行号</param>
        public static DataGridRow GetRow(this DataGrid dataGrid, int rowIndex)
        {
            // The container is null when the row has been virtualized away off screen.
            DataGridRow rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            if (rowContainer == null)
            {
                // may be virtualized, bring into view and try again
                dataGrid.ScrollIntoView(dataGrid.Items[rowIndex]);
                // UpdateLayout makes the grid generate the container for the scrolled-to row
                // before the second lookup, though the result can still be null; Items[rowIndex]
                // throws for an index outside the items.
                dataGrid.UpdateLayout();
                rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            }
            return rowContainer;
        }

        /// <summary>
        /// 获取指定DataGrid的Cell
        /// </summary>
        /// <param name="rowIndex">行号</param>
        /// <param name="columnIndex">列号</param>
        public static DataGridCell GetCell(this DataGrid dataGrid, int rowIndex, int columnIndex)
        {
            DataGridRow row = dataGrid.GetRow(rowIndex);

            if (row != null)
            {
                DataGridCellsPresenter presenter = row.GetVisualChild<DataGridCellsPresenter>();

                // Cells are generated per row by that row's cells presenter, so the column index
                // is looked up there.
                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                if (cell == null)
                {
                    // bring the column into view
                    dataGrid.ScrollIntoView(row, dataGrid.Columns[columnIndex]);
                    cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                }

                return cell;
            }

            return null;
        }

        /// <summary>
        /// 获取DataGrid内所有行数据
        /// </summary>
        public static string GetCsvData(this HsDataGrid dataGrid)
        {
            // Reading each row through GetRow scrolls the grid, so the vertical offset is saved
            // here and restored at the end; with no scroll viewer, nothing is restored.
            ScrollViewer scrollViewer = dataGrid.GetScrollViewer();
            double? verticaloffset = scrollViewer?.VerticalOffset;

            // Columns are written in on-screen order by DisplayIndex, not in the order of the
            // Columns collection, and only visible ones are written.
            var columns = dataGrid.Columns.OrderBy(p => p.DisplayIndex);

            System.Text.StringBuilder sb = new StringBuilder();

            foreach (DataGridColumn dgc in columns)
            {
                if (dgc.Visibility == Visibility.Visible)
                {
                    sb.Append(EscapeCsv(dgc.Header.ToString()));
                    // Every header and value is followed by a comma, including the last one, and
                    // each line ends with CRLF.
                    sb.Append(",");
                }
            }
            sb.Append("\r\n");

            int rowCount = dataGrid.Items.Count;

            for (int number = 0; number < rowCount; number++)
            {
                var dataGridRow = dataGrid.GetRow(number);

                foreach (DataGridColumn dgc in columns)
                {
                    if (dgc.Visibility == Visibility.Visible)
                    {
                        string val = string.Empty;
                        var content = dgc.GetCellContent(dataGridRow);
                        // A missing or hidden cell element gives an empty field, so each row still
                        // has one field per visible column.
                        if (content != null && content.Visibility == Visibility.Visible)
                        {
                            val = GetContentText(content);
                        }
                        sb.Append(EscapeCsv(val));
                        sb.Append(",");
                    }
                }
                sb.Append("\r\n");
            }
            scrollViewer?.ScrollToVerticalOffset(verticaloffset ?? 0);
            return sb.ToString();
        }

        private static string GetContentText(FrameworkElement c)
        {
            string val = string.Empty;

            // Direct matches are tried in the order TextBlock, ComboBox, TextBox; the fallback
            // searches visual children in the order TextBlock, TextBox, ComboBox and stops at the
            // first one found.
            if (c is TextBlock)
            {
                val = (c as TextBlock).Text.Trim();
            }
            else if (c is ComboBox)
            {
                val = (c as ComboBox).Text.Trim();
            }
            else if (c is TextBox)
            {
                val = (c as TextBox).Text.Trim();
            }
            else
            {
                TextBlock tb = c.GetVisualChild<TextBlock>();
                if (tb != null)
                {
                    val = tb?.Text?.Trim();
                }
                else
                {
                    TextBox tbx = c.GetVisualChild<TextBox>();
                    if (tbx != null)
                        val = tbx?.Text?.Trim();
                    else
                    {
                        ComboBox cbx = c.GetVisualChild<ComboBox>();
                        if (cbx != null)
                        {
                            val = cbx?.Text?.Trim();
                        }
                    }
                }
            }
            // Line breaks are stripped and a marker character is prefixed, so "ab", a newline and
            // "cd" become "●abcd".
            val = val?.Replace(Environment.NewLine, string.Empty);
            val = val.Insert(0, "●");
            return val;
        }

        private static string EscapeCsv(string value)
        {
            // Null and empty both give an empty field.
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            // A value holding a comma, quote or line break is wrapped in quotes with inner quotes
            // doubled, so a"b becomes "a""b".
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            return value;
        }


        /// <summary>
        /// 右键菜单复制DataGridRow数据
        /// </summary>
        public static DataGridRow GetDataGridRowByRoutedEventArgs(RoutedEventArgs e)
        {
            if (e != null)
            {
                // Walks up from the element that raised the event to the enclosing row, giving
                // null when there is none or when e is null.
                DataGridRow currentRow = TreeHelper.TryFindParent<DataGridRow>(e.OriginalSource as FrameworkElement);
                if (currentRow != null)
                {
                    return currentRow;
                }
            }
            return null;
        }

        /// <summary>
        /// 右键菜单复制DataGridCell数据
        /// </summary>
        public static DataGridCell GetDataGridCellByRoutedEventArgs(RoutedEventArgs e)
        {
            if (e != null)
            {
                DataGridCell currentCell = TreeHelper.TryFindParent<DataGridCell>(e.OriginalSource as FrameworkElement);
                if (currentCell != null)
                {
                    return currentCell;
                }
            }
            return null;
        }

        /// <summary>
        /// 右键菜单点击复制-单元格数据
        /// </summary>
        public static bool CopyCurrentCellValue(DataGridColumn currentColumn, DataGridRow currentRow)
        {
            if (currentColumn != null && currentRow != null)
            {
                // Returns false when either argument is null or the column has no content element
                // in that row; the copied text is read the same way as in the CSV export.
                FrameworkElement content = currentColumn.GetCellContent(currentRow);
                if (content != null)
                {
                    Clipboard.SetText(GetContentText(content));

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 右键菜单点击复制-行数据
        /// </summary>
        public static bool CopyCurrentRowValue(this DataGrid datagrid, DataGridRow currentRow)
        {
            if (currentRow != null)
            {
                string values = string.Empty;
                // Unlike the CSV export, columns go in collection order, values are not escaped,
                // and true is returned even when no column adds text.
                foreach (var itemColumn in datagrid.Columns)
                {
                    FrameworkElement content = itemColumn.GetCellContent(currentRow);
                    if (content != null && content.Visibility == Visibility.Visible)
                    {
                        values += GetContentText(content);
                        values += ",";
                    }
                }
                Clipboard.SetText(values);

                return true;
            }
            return false;
        }
    }
}
