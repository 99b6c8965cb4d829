/*
 * A WPF dialog that lets the user choose a folder and file name, then writes quote rows to an
 * Excel workbook. It is built in one of three ways: from quote detail rows already on screen, from
 * snapshots that are fetched again from the quote adapter before export, or from a file name plus
 * a caller-supplied async export callback. The export button builds the full path into the public
 * filePath, asks before overwriting an existing file, and shows a busy mask. It then runs either
 * the built-in export on a worker thread or the callback, and reports success only if a file
 * exists at filePath afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Threading.Tasks;
using System.Windows.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Adapter.Quote;
using QUABERIX.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Component.Quote.Common;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// ExportColumnWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ExportColumnWindow : HsWindow
    {
        QuaberixQuoteBoard quoteBoard;
        List<ExportColumnModel> columns;
        /// <summary>
        /// Set by the export button before any export runs. The callback receives this window and
        /// can read the field to learn where to write, and the final success check looks for a file
        /// at this path.
        /// </summary>
        public string filePath = string.Empty;

        /// <summary>
        /// When this is set, the button runs this callback instead of ExportToExcel.
        /// </summary>
        private Func<ExportColumnWindow, Task> exportAction;
        public ExportColumnWindow(QuaberixQuoteBoard quaberixQuoteBoard, List<Common.Model.QuaberixQuoteBoardLayoutField> fields,List<QuoteBoardDetailVM> quoteBoardDetailVMs)
        {
             // Path.Combine with a single argument returns it unchanged, so the folder box starts
             // at the desktop folder.
             defaultPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

            InitializeComponent();
            // False sends ExportToExcel to the quoteBoardDetails branch instead of the snapshot
            // branch.
            exportSnapshots = false;

            columns = new List<ExportColumnModel>();
            // Every layout field becomes a checked column whose ID is the dictionary key in
            // ExportToExcel, so two fields with the same ID make Add throw there, and the error is
            // shown in a message box.
            foreach (var item in fields)
            {
                ExportColumnModel model = new ExportColumnModel();
                model.ItemChecked = true;
                model.ColumnName = item.Name;
                model.PropertyName = item.ID;

                columns.Add(model);
            }

            quoteBoardDetails = quoteBoardDetailVMs;
            quoteBoard = quaberixQuoteBoard;
            tbPath.Text = defaultPath;
        }

        List<QuoteBoardDetailVM> quoteBoardDetails;

        bool exportSnapshots;
        List<QuoteSnapshot> allProducts;
        public ExportColumnWindow(QuaberixQuoteBoard quaberixQuoteBoard, List<Common.Model.QuaberixQuoteBoardLayoutField> fields, List<QUABERIX.Common.Models.QuoteSnapshot> allProducts)
        {
             defaultPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

            InitializeComponent();
            // True makes ExportToExcel fetch fresh snapshots for allProducts rather than use
            // existing rows.
            exportSnapshots = true;
            columns = new List<ExportColumnModel>();
            foreach (var item in fields)
            {
                ExportColumnModel model = new ExportColumnModel();
                model.ItemChecked = true;
                model.ColumnName = item.Name;
                model.PropertyName = item.ID;

                columns.Add(model);
            }

            this.allProducts = allProducts;
            quoteBoard = quaberixQuoteBoard;
            tbPath.Text = defaultPath;
        }

        string defaultPath;
        public ExportColumnWindow(string fileName, Func<ExportColumnWindow, Task> action)
        {
             defaultPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

            InitializeComponent();
            exportSnapshots = false;

            // No columns are built here because the export is left entirely to the action.
            columns = new List<ExportColumnModel>();

            tbPath.Text = defaultPath;
            // The extension is added here, so a name of "Quotes" becomes "Quotes.xlsx".
            tbFileName.Text = fileName + ".xlsx";

            exportAction = action;
        }

        /// <summary>
        /// This runs inside Task.Run, so every UI access goes through Dispatcher.Invoke. It returns
        /// false only when an exception is caught, after showing the message.
        /// </summary>
        private bool ExportToExcel(string path)
        {
            var columnNames = new Dictionary<string, string>();

            try
            {
                // Maps the property name of each checked column to its header text. A column with
                // no name still gets a column, with an empty header.
                foreach (var item in columns)
                {
                    if (item.ItemChecked)
                    {
                        if (string.IsNullOrEmpty(item.ColumnName))
                        {
                            columnNames.Add(item.PropertyName,
                                string.Empty);
                            continue;
                        }

                        columnNames.Add(item.PropertyName, item.ColumnName);
                    }
                }

                if (exportSnapshots)
                {
                    // Only entries with both a market code and a product code are kept. The query
                    // is deferred, so it is enumerated again in the reordering loop below.
                    var allCodes = allProducts.Where(p => !string.IsNullOrEmpty(p.MarketCode) &&
                    !string.IsNullOrEmpty(p.ProdCode)).Select(p => new QuoteCode(p.ProdCode, p.MarketCode));
                    // Each group becomes one batch GetSnapshot call holding the codes that share a
                    // Mic value.
                    var allItems = allCodes.GroupBy(p => p.Mic);

                    List<QuoteSnapshot> allSnapShots = new List<QuoteSnapshot>();
                    if (allItems != null)
                    {
                        foreach (var group in allItems)
                        {
                            var products = group?.ToList();
                            var snapshots = QuaberixContext.QuoteAdapter.GetSnapshot(
                                products, null, null);
                            // A count mismatch makes the code fetch each code in the group on its
                            // own, and it falls back to the input snapshot when that returns
                            // nothing. For example, 3 codes with 2 results means 3 single calls,
                            // and a code with no result keeps its entry from allProducts.
                            if (snapshots.Count != products.Count)
                            {
                                foreach (var bItem in products)
                                {
                                    if (QuaberixContext.QuoteAdapter.GetSnapshot(bItem.ProdCode, bItem.MarketCode, null, null)
                                        is QuoteSnapshot ss)
                                    {
                                        allSnapShots.Add(ss);
                                        continue;
                                    }

                                    QuoteSnapshot sb = allProducts.FirstOrDefault(p => p.ProdCode == bItem.ProdCode &&
                                   p.MarketCode == bItem.MarketCode);
                                    if (sb is not null)
                                        allSnapShots.Add(sb);
                                }
                                continue;
                            }

                            allSnapShots.AddRange(snapshots);
                        }
                    }

                    var bSnapShots = new List<QuoteSnapshot>();
                    foreach (var item in allCodes)
                    {
                        // Rebuilds the list in the order of allCodes by matching each code with
                        // QuoteSnapshot.Equals. Codes with no match are dropped.
                        QuoteSnapshot ssCurrent = allSnapShots.FirstOrDefault(p => p.Equals(item));
                        if (ssCurrent is not null)
                            bSnapShots.Add(ssCurrent);
                    }

                    var list = new List<QuoteBoardDetailVM>();
                    foreach (var item in bSnapShots)
                    {
                        var vm = new QuoteBoardDetailVM(0);
                        // Row numbers are 1-based and follow list order, so the first row is "1".
                        vm.Index = string.Format("{0}", list.Count + 1);
                        // UpdateQuote is marshalled to the UI thread because this method runs on a
                        // worker thread.
                        Dispatcher.Invoke(() => quoteBoard.UpdateQuote(vm, item));
                        list.Add(vm);
                    }
                    NPOIHelper.ExportListToExcel(list, string.Empty, path, columnNames);
                    return true;
                }
                // Rows without a product or market code are left out of the workbook.
                var quoteBoardDetailVMs = quoteBoardDetails.Where(p => !string.IsNullOrEmpty(p.ProdCode) &&
                    !string.IsNullOrEmpty(p.MarketCode))?.ToList();
                if (quoteBoardDetailVMs is not null)
                    NPOIHelper.ExportListToExcel(quoteBoardDetailVMs, string.Empty, path, columnNames);
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(() => QuaberixMessageBox.Show(this, ex.Message, "错误", "确定", Visibility.Collapsed));
                return false;
            }
            return true;
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            // The dialog opens in the current folder only when that text names an existing
            // directory. A cancel or an empty result leaves the box unchanged.
            using (CommonOpenFileDialog commonOpenFileDialog = new CommonOpenFileDialog())
            {
                if (Directory.Exists(tbPath.Text))
                {
                    commonOpenFileDialog.DefaultDirectory = tbPath.Text;
                }
                commonOpenFileDialog.IsFolderPicker = true;
                var result = commonOpenFileDialog.ShowDialog(this);
                if ((result == CommonFileDialogResult.Ok) && !string.IsNullOrWhiteSpace(commonOpenFileDialog.FileName))
                {
                    tbPath.Text = commonOpenFileDialog.FileName;
                }
            }
        }

        private async void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Combine or GetFullPath throws on illegal path characters. In that case a message
                // is shown and nothing is exported.
                this.filePath = Path.Combine(tbPath.Text, tbFileName.Text);
                this.filePath = Path.GetFullPath(this.filePath);
            }
            catch (Exception ex)
            {
                QuaberixContext.MessageBox.Show("导出文件路径存在非法字符！", ex);
                return;
            }

            if (File.Exists(this.filePath))
            {
                if (HsMessageBox.Show(this, "文件已存在，是否覆盖？", "导出结果", MessageBoxButton.YesNo) != MessageBoxResult.Yes) { return; }
            }

            ExportMask.Visibility = Visibility.Visible;
            ProgressRing.IsActive = true;
            if (exportAction is null)
            {
                // The error has already been shown inside ExportToExcel, so a failed export just
                // closes the window, leaving DialogResult unset.
                if (!(await Task.Run(RunExport)))
                {
                    Close();
                    return;
                }
            }
            else
            {
                await exportAction(this);
            }
            ExportMask.Visibility = Visibility.Collapsed;
            ProgressRing.IsActive = false;

            // 外部处理不返回文件的处理方式
            if (!File.Exists(this.filePath))
            {
                HsMessageBox.Show(this, "导出失败！", "导出结果", MessageBoxButton.OK);
            }
            else
            {
                HsMessageBox.Show(this, "导出成功！", "导出结果", MessageBoxButton.OK);
                // Tells the code that opened this window that the export succeeded.
                DialogResult = true;
                Close();
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Wraps the export as a bool-returning method for Task.Run. It reads filePath, which was
        /// set on the UI thread before the task started.
        /// </summary>
        private bool RunExport()
        {
            return ExportToExcel(filePath);
        }
    }
}
