/*
 * Shows a WPF dialog that imports stock codes from a spreadsheet into a watchlist group and can
 * save an embedded template file. Confirming a file in the open dialog reads its rows on a worker
 * thread. Each code is then matched against server quote lookups, codes already in the group are
 * dropped, and the rest are added through the user's individual manager. The window then records
 * success and failure counts and closes with a true result. While an import runs, a flag blocks
 * closing the window, and every exit path clears it and re-enables the select button.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Common.Controls;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using HSUCF.Log;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// ImportStock.xaml 的交互逻辑
    /// </summary>
    public partial class ImportStock : HsWindow
    {
        /// <summary>
        /// Holds a fresh group built only from name, default flag and count; its Count is the
        /// baseline for working out how many stocks the import added.
        /// </summary>
        private IndividualGroup mCurrentGroup;
        /// <summary>
        /// True while an import is in progress, which makes OnClosing cancel any close; every
        /// return path must reset it or the window can no longer be closed.
        /// </summary>
        private bool _isClosing = false;

        /// <summary>
        /// 导入个股记录总数
        /// </summary>
        public int SuccessCount { get; set; } = 0;
        /// <summary>
        /// 导入失败条码数
        /// </summary>
        public int FailedCount { get; set; } = 0;
        /// <summary>
        /// Server matches whose MarketCode or Mic equals any of these codes are discarded during
        /// matching.
        /// </summary>
        public List<string> _outsideMarketTypeCodes { get; set; }

        public ImportStock(IndividualGroup group, List<string> outsideMarketTypeCodes)
        {
            InitializeComponent();
            mCurrentGroup = new IndividualGroup(group.Name, group.IsDefaultIndividualGroup, group.Count);
            _outsideMarketTypeCodes = outsideMarketTypeCodes;
        }

        private void SelectFile_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new OpenFileDialog()
            {
                Title = "导入个股",
                Filter = "可用的文件集合|*.xlsx;*.xls;*.csv|Excel 2003文件|*.xls|Excel 2007文件|*.xlsx;*.csv",
                FilterIndex = 3,
            };
            // The import runs from the FileOk handler, which fires when the user confirms a file;
            // it is unsubscribed once ShowDialog returns.
            dlg.FileOk += SelectFile_Ok_Click;
            dlg.AddExtension = false;
            dlg.ShowDialog(this);

            dlg.FileOk -= SelectFile_Ok_Click;
        }

        private async void SelectFile_Ok_Click(object sender, CancelEventArgs e)
        {
            _isClosing = true;
            this.SelectFile.IsEnabled = false;
            var dlg = sender as OpenFileDialog;
            var fullFilePath = dlg.FileName;
            var ext = Path.GetExtension(fullFilePath);
            // Only .xlsx and .csv pass, compared case-sensitively; an .xls file offered by the
            // filter gets the same "no code data" message as an empty file.
            if (ext != ".xlsx" && ext != ".csv")
            {
                ShowMessage(this, "文件中无代码数据！");
                _isClosing = false;
                this.SelectFile.IsEnabled = true;
                return;
            }
            List<IndividualStock> importData = null;

            try
            {
                // Reading runs on the thread pool, and any exception it throws is rethrown at this
                // await and handled by the catch below.
                await Task.Run(() =>
                {
                    importData = ImportExcelFile(fullFilePath);
                });

                // 数据上行
                if (mCurrentGroup != default(IndividualGroup))
                {
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("ImportStock", new KeyValuePair<string, object>("Command", "导入个股"), new KeyValuePair<string, object>("Group", mCurrentGroup.Name ?? ""));
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
                ShowMessage(this, $"导入个股错误:{ex.Message}");
                _isClosing = false;
                this.SelectFile.IsEnabled = true;
                return;
            }

            // An empty list means no row had a non-blank first column.
            if (importData != null && importData.Count > 0)
            {
                try
                {
                    // On success ImportIndividualStockData sets the counts and closes the window
                    // itself.
                    await ImportIndividualStockData(importData);
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex);
                    ShowMessage(this, $"导入个股错误:{ex.Message}");
                    _isClosing = false;
                    this.SelectFile.IsEnabled = true;
                }
            }
            else
            {
                ShowMessage(this, "文件中无代码数据！");
                _isClosing = false;
                this.SelectFile.IsEnabled = true;
                return;
            }
        }

        /// <summary>
        /// Column 0 is the code, column 1 the name and column 2 the mic, and further columns are
        /// ignored. Rows with a blank code are skipped. For example, a row "A1, Foo, XABC" in a
        /// three-column sheet gives code A1, name Foo, mic XABC, while a one-column sheet gives an
        /// empty name and mic.
        /// </summary>
        private List<IndividualStock> ImportExcelFile(string filePath)
        {
            var data = new List<IndividualStock>();
            DataTable dt;
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                dt = NPOIHelper.ImportExceltoDt(fs);
            }
            // A null table or one with no columns or rows returns an empty list.
            if (dt != null && dt.Columns.Count > 0 && dt.Rows.Count > 0)
            {
                if (dt.Columns.Count > 2)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        var code = row[0].ToString().Trim();
                        if (!string.IsNullOrEmpty(code))
                        {
                            // Market code starts empty; it is only filled in later from a server
                            // match.
                            data.Add(new IndividualStock(prodCode: code, name: row[1].ToString().Trim(), marketCode: string.Empty, mic: row[2].ToString().Trim(), displayProdCode: code));
                        }
                    }
                }
                else if (dt.Columns.Count == 2)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        var code = row[0].ToString().Trim();
                        if (!string.IsNullOrEmpty(code))
                        {
                            data.Add(new IndividualStock(prodCode: code, name: row[1].ToString().Trim(), marketCode: string.Empty, mic: string.Empty, displayProdCode: code));
                        }

                    }
                }
                else
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        var code = row[0].ToString().Trim();
                        if (!string.IsNullOrEmpty(code))
                        {
                            data.Add(new IndividualStock(prodCode: code, name: string.Empty, marketCode: string.Empty, mic: string.Empty, displayProdCode: code));
                        }

                    }
                }
            }

            return data;
        }

        private async Task ImportIndividualStockData(List<IndividualStock> importData)
        {
            // Count is the value captured when the dialog was built, not the group's current size,
            // and SuccessCount is measured against it.
            var groupName = mCurrentGroup.Name;
            var currCount = mCurrentGroup.Count;
            
            // The group must still exist by name, or nothing is added.
            if (!UserContext.IndividualManager.GetIndividualGroup().Contains(groupName))
            {
                ShowMessage(this, "未发现对应的分组！");
                _isClosing = false;
                this.SelectFile.IsEnabled = true;
                return;
            }

            var stockArray = await Task.Run(() =>
            {
                // Rows are deduplicated by StockComparer's equality before matching, and the
                // server lookups run off the UI thread.
                return ParseAndMatchStockCodes(importData.Distinct(new StockComparer()).ToList());
            });

            // Null means no row matched at all; an empty list, where every match was already in
            // the group, still proceeds and yields zero successes.
            if (stockArray == null)
            {
                ShowMessage(this, "文件中无代码数据！");
                _isClosing = false;
                this.SelectFile.IsEnabled = true;
                return;
            }

            UserContext.IndividualManager.AddIndividualStock(stockArray, groupName);
            this.SuccessCount = UserContext.IndividualManager.GetIndividualStock(groupName).Count - currCount;
            // FailedCount is based on the row count before deduplication, so duplicates, unmatched
            // rows and codes already present all count as failures. For example, 12 rows of which
            // 8 are added give Success 8 and Failed 4.
            this.FailedCount = importData.Count - this.SuccessCount;
            // The flag is cleared before DialogResult and Close so that OnClosing does not cancel
            // this close.
            _isClosing = false;
            this.SelectFile.IsEnabled = true;
            this.DialogResult = true;
            this.Close();

        }

        /// <summary>
        /// Message box failures are logged and swallowed so they never interrupt the import or
        /// download paths.
        /// </summary>
        private void ShowMessage(Window parent, string message)
        {
            try
            {
                QuaberixMessageBox.Show(parent, message, "确定", "Info", Visibility.Collapsed);
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.ImportStock");
            }
        }

        /// <summary>
        /// 按代码从服务器匹配行情代码，优先按mic，其次按名称，否则取第一个
        /// 并剔除分组中已存在的代码
        /// </summary>
        /// <param name="stockList">导入的个股数据</param>
        /// <returns>可添加的代码，全部未匹配时返回null</returns>
        private List<QuoteCode> ParseAndMatchStockCodes(List<IndividualStock> stockList )
        {
            var outsideMarketTypeCodes = this._outsideMarketTypeCodes;
            var canAddStock = new List<QuoteCode>();
            bool resulFind = false;
            List<QuoteSnapshot> retList = null;
            // The group's existing stocks are fetched once here and used at the end to drop codes
            // already present.
            var stocks = UserContext.IndividualManager.GetIndividualStock(mCurrentGroup.Name);

            for (int i = 0; i < stockList.Count; i++)
            {

                // Rows whose mic is "SNO" skip the server lookup and are added with the mic as
                // market code, keeping the file's name.
                if (stockList[i].Mic == "SNO")
                {
                    canAddStock.Add(new QuoteCode() { ProdCode = stockList[i].ProdCode, MarketCode = stockList[i].Mic, Name = stockList[i].Name });
                    resulFind = true;
                    continue;
                }
                try
                {
                    // The code is passed to the server lookup along with 20. Only results with
                    // exactly the same ProdCode, and not in an excluded market, are kept. If the
                    // lookup throws, the row is skipped without marking anything found.
                    retList = QuaberixContext.QuoteAdapter.GetKeyboradWizardFromServer(stockList[i].ProdCode, 20)
                        .Where(s => s.ProdCode == stockList[i].ProdCode && !outsideMarketTypeCodes.Any(m => m == s.MarketCode || m == s.Mic))?.ToList();

                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex);
                    continue;
                }

                if (retList != null && retList.Count != 0)
                {
                    resulFind = true;
                    // Selection order: a result with the same mic, then, after sorting, one whose
                    // trimmed name equals the file's name, then the first entry of the sorted
                    // list.
                    QuoteSnapshot matchData = retList.FirstOrDefault(s => s.Mic == stockList[i].Mic);// 先按mic查找
                    if (matchData == null)
                    {
                        retList.Sort(CompareQuoteSnapshotByMarkCode.Instance);
                        matchData = retList.FirstOrDefault(s => s.Name.Trim() == stockList[i].Name);// 按名字再从转换后排序查找

                    }
                    
                    if (matchData == null)
                    {
                        matchData = retList.First();
                    }
                    // Unlike SNO rows, server matches carry no name into the QuoteCode.
                    canAddStock.Add(new QuoteCode() { ProdCode = matchData.ProdCode, MarketCode = matchData.MarketCode });
                }
            }

            // resulFind is set by any SNO row or any row with server results, so null is returned
            // only when nothing matched at all.
            if (!resulFind)
            {
                return null;
            }

            if (canAddStock.Count > 0)
            {
                // Removing in place requires stepping i back. For example, removing index 1 of
                // [a,b,c] shifts c to index 1, and --i makes the next pass check it.
                for (int i = 0; i < canAddStock.Count; i++)
                {
                    if (stocks.FirstOrDefault(s => s.ProdCode == canAddStock[i].ProdCode && canAddStock[i].MarketCode == s.MarketCode) != null)
                    {
                        canAddStock.RemoveAt(i);
                        --i;
                    }
                }
            }
            return canAddStock;
        }
        private async void downloadTemplate_Click(object sender, RoutedEventArgs e)
        {
            var saveFileWindow = new SaveFileDialog();
            saveFileWindow.Filter = "可用的文件集合|*.xlsx;*.xls;*.csv|Excel 2003文件|*.xls|Excel 2007文件|*.xlsx;*.csv";
            saveFileWindow.FilterIndex = 2;
            saveFileWindow.FileName = "个股导入模版";
            saveFileWindow.Title = "导入个股";
            saveFileWindow.AddExtension = false;
            if (saveFileWindow.ShowDialog(this) == true)
            {
                try
                {
                    await Task.Run(() =>
                    {
                        // FilterIndex is 1-based; index 1 saves as xlsx, and any other index,
                        // including the third, saves as xls.
                        string originalFileExtension = (saveFileWindow.FilterIndex == 1) ? QUABERIX.Common.Models.ExportFileType.xlsx.ToString() : QUABERIX.Common.Models.ExportFileType.xls.ToString();
                        // Whatever extension the user typed is replaced by the template's
                        // extension.
                        string newFileName = Path.ChangeExtension(saveFileWindow.FileName, originalFileExtension);

                        //模板资源名称
                        var templateResourceName = Path.ChangeExtension("QUABERIX.Component.Quote.DataTemplate.个股导入模版", originalFileExtension);

                        //资源流
                        Stream tStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(templateResourceName);

                        // GetManifestResourceStream returns null when no embedded resource has
                        // that name.
                        if (tStream == null)
                        {
                            throw new FileNotFoundException("查找不到模板文件");
                        }

                        // File.Create overwrites an existing file at the chosen path.
                        FileStream fStream = File.Create(newFileName);
                        tStream.CopyTo(fStream);

                        //关闭流
                        tStream.Close();
                        fStream.Close();

                        tStream.Dispose();
                        fStream.Dispose();
                    });
                    // Shown only after the copy task finishes without throwing.
                    ShowMessage(this, "模版下载成功！");
                }
                catch (Exception ex)
                {
                    ShowMessage(this, $"模版下载失败！{ex.Message}");

                    QuoteLogger.Logger.LogException(ex);
                }
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancels every close attempt, including the title bar button, while an import is
            // running.
            if (_isClosing)
            {
                e.Cancel = true;
            }
        }
    }
}
