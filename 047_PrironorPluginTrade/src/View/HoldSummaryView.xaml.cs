/*
 * Shows position query results in a grid, exports the grid's contents to a file picked in a save
 * dialog, and offers context-menu commands that copy a row or cell. The right-click handler stores
 * the row and column under the pointer in two fields, and the copy handlers read them later, so a
 * copy needs an earlier right-click. RefreshDatas swaps the grid's source, which lets the same
 * window be reused with new data.
 */
using HSUCF.WPF.Controls;
using Microsoft.Win32;
using Prironor.CustomControls;
using Prironor.DataModel.Rsponse;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// HoldSummaryView.xaml 的交互逻辑
    /// </summary>
    public partial class HoldSummaryView : HsWindow
    {
        public HoldSummaryView(List<RspQryHold> summaryHold)
        {
            InitializeComponent();

            // Bound after InitializeComponent, because HoldData only exists once the XAML has been
            // loaded.
            HoldData.ItemsSource = summaryHold;
        }

        private void exportbtn_clik(object c, RoutedEventArgs e)
        {
            var dlg = new SaveFileDialog
            {
                DefaultExt = ".xls",
                Filter = "2007及更新版本(*.xls)|*.xls",
                FilterIndex = 1,
                FileName = Prironor.Common.Utilities.ResourceUtility.LoadString("UI_Common_CurPosition")
            };
            bool? b = dlg.ShowDialog();
            // ShowDialog returns a nullable bool; only an explicit true, meaning the user
            // confirmed, writes a file, while false or null does nothing.
            if (b == true)
            {
                try
                {
                    string sFullFileName = dlg.FileName;
                    string strData = string.Empty;
                    // The helper turns the grid into comma-separated text, which is then written
                    // as UTF-8 and overwrites any existing file at that path.
                    strData = DataGridPlus.GetCsvData(HoldData);
                    File.WriteAllText(sFullFileName, strData, Encoding.UTF8);
                }
                catch
                {
                    // Any exception from building the text or writing the file lands here; the
                    // return skips the success message.
                    HsMessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("ExportFailure"));
                    return;
                }
                HsMessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("ExportSuccess"));
                return;
            }
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="summaryHold"></param>
        public void RefreshDatas(List<RspQryHold> summaryHold)
        {
            HoldData.ItemsSource = summaryHold;
        }

        #region 菜单项

        private void close_Click(object c, RoutedEventArgs e)
        {
            // Hides instead of closing, so the window and its data stay available to be shown
            // again.
            this.Hide();
        }

        private void MenuItem_Click(object c, RoutedEventArgs e)
        {
            // CurrentRow is only set by the right-click handler, so before any right-click nothing
            // is copied.
            if (CurrentRow != null)
            {
                DataGridPlus.CopyCurrentRowValue(HoldData, CurrentRow);
            }
        }

        private void MenuItem2_Click(object c, RoutedEventArgs e)
        {
            if (CurrentCell != null && CurrentRow != null)
            {
                DataGridPlus.CopyCurrentCellValue(CurrentCell, CurrentRow);
            }
        }

        /// <summary>
        /// Filled by MTDataGrid_MouseRightButtonDown and read by the copy handlers; CurrentCell
        /// holds a column, and together with the row it locates one cell value.
        /// </summary>
        DataGridRow CurrentRow;
        DataGridColumn CurrentCell;

        private void MTDataGrid_MouseRightButtonDown(object c, MouseButtonEventArgs e)
        {
            CurrentRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(e);

            DataGridCell dgc = DataGridPlus.GetDataGridCellByRoutedEventArgs(e);
            // CurrentRow is reassigned on every right-click, but CurrentCell only changes when a
            // cell is found, so it may still name the column from an earlier click.
            if (dgc != null)
            {
                CurrentCell = dgc.Column;
            }
        }

        #endregion
    }
}
