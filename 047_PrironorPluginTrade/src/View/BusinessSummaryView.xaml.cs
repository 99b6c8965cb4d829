/*
 * Shows a list of RspQryBusiness rows in a grid that can be refreshed in place, exported to a
 * UTF-8 CSV file, or copied a row or a cell at a time from a context menu. A right-click records
 * the row and column under the pointer so that the copy handlers know what to act on. The close
 * button only hides the window, so the same instance can be filled again through RefreshDatas.
 */
using HSUCF.WPF.Controls;
using Microsoft.Win32;
using Prironor.CustomControls;
using Prironor.Common.Utilities;
using Prironor.DataModel.Rsponse;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.View
{
	public partial class BusinessSummaryView : HsWindow
	{
		/// <summary>
		/// Set by the right-click handler and null until then, which the copy handlers check before
		/// acting.
		/// </summary>
		private DataGridColumn _currentColumn;

		private DataGridRow _currentRow;

		public BusinessSummaryView(List<RspQryBusiness> summaryBusinesses)
		{
			InitializeComponent();
			BusinessData1.ItemsSource = summaryBusinesses;
		}

		private void ExportMenu_Click(object c, RoutedEventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.DefaultExt = ".csv";
			saveFileDialog.Filter = "Files (*.csv)|*.csv|All files (*.*)|*.*";
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.FileName = ResourceUtility.LoadString("IDS_MSG_TRADEDETAILS");
			bool? flag = saveFileDialog.ShowDialog();
			bool valueOrDefault = flag.GetValueOrDefault();
			// A cancelled or dismissed dialog yields false or null, and both skip the export.
			if (flag.HasValue && valueOrDefault)
			{
				try
				{
					string fileName = saveFileDialog.FileName;
					string csvData = string.Empty;
					csvData = DataGridPlus.GetCsvData(BusinessData1);
					File.WriteAllText(fileName, csvData, Encoding.UTF8);
				}
				catch
				{
					// Any failure while building or writing the CSV shows this message and
					// returns, so the success message is skipped.
					HsMessageBox.Show(ResourceUtility.LoadString("IDS_MSG_EXPORTFAILED"));
					return;
				}
				HsMessageBox.Show(ResourceUtility.LoadString("IDS_MSG_EXPORTAPPOINTPATHDATA"));
			}
		}

		public void RefreshDatas(List<RspQryBusiness> summaryBusinesses)
		{
			BusinessData1.ItemsSource = summaryBusinesses;
		}

		private void CloseButton_Click(object c, RoutedEventArgs e)
		{
			Hide();
		}

		private void CopyRowMenu_Click(object c, RoutedEventArgs e)
		{
			if (_currentRow != null)
			{
				DataGridPlus.CopyCurrentRowValue(BusinessData1, _currentRow);
			}
		}

		private void CopyCellMenu_Click(object c, RoutedEventArgs e)
		{
			if (_currentColumn != null && _currentRow != null)
			{
				DataGridPlus.CopyCurrentCellValue(_currentColumn, _currentRow);
			}
		}

		private void BusinessData1_MouseRightButtonDown(object c, MouseButtonEventArgs e)
		{
			// The row is replaced on every right-click, even with null, but the column changes
			// only when a cell was hit, so it can keep the previous column.
			_currentRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(e);
			DataGridCell dataGridCellByRoutedEventArgs = DataGridPlus.GetDataGridCellByRoutedEventArgs(e);
			if (dataGridCellByRoutedEventArgs != null)
			{
				_currentColumn = dataGridCellByRoutedEventArgs.Column;
			}
		}
	}
}
