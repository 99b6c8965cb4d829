/*
 * Shows a window listing the given orders through an OrderSummaryViewModel and lets the user
 * export the dgContractSummary grid to a CSV file. The export runs only when the save dialog
 * returns true. Any exception while building or writing the CSV shows a failure message and
 * returns before the success message.
 */
using System.Text;
using HSUCF.WPF.Controls;
using System.Collections.ObjectModel;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.Plugin.TradeCmd.ViewModel;
using Prironor.Business.Core.Services;
using Prironor.Plugin.TradeCmd.Model;
using Microsoft.Win32;
using Prironor.CustomControls;

namespace Prironor.Plugin.TradeCmd.View
{
    /// <summary>
    /// OrderSummary.xaml 的交互逻辑
    /// </summary>
    public partial class OrderSummary : HsWindow
    {

        public OrderSummary(ObservableCollection<OrderInfo> orders)
        {
            InitializeComponent();
            this.DataContext = new OrderSummaryViewModel(orders);
        }

        private void btnImport_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "csv file (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "合约汇总.csv"
            };


            // ShowDialog returns a nullable bool, and a cancelled or closed dialog gives false or
            // null, so both cases skip the export.
            var result = saveFileDialog.ShowDialog();

            if (result == true)
            {
                try
                {
                    string strFileName = saveFileDialog.FileName;

                    // The CSV text is built from the data grid control, not from the orders
                    // collection passed to the constructor.
                    string csvContent = DataGridPlus.GetCsvData(this.dgContractSummary);

                    // WriteAllText replaces any file that already exists at the chosen path.
                    System.IO.File.WriteAllText(strFileName, csvContent, Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("TradeCmd_Text_ExportFileFailed"));

                    return;

                }

                HsMessageBox.Show(ResourceUtility.LoadString("Common_Text_ExportFileSuccessful"));
            }


        }
    }
}
