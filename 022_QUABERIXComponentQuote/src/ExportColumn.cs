/*
 * Exports quote-board rows to an .xlsx file the user picks in a save dialog. Three constructors
 * set the mode: one takes rows already on the board, one takes product snapshots and rebuilds the
 * rows from freshly fetched quotes and extension data, and one hands the export to a
 * caller-supplied action. ShowDialog needs Owner to be set. It shows the dialog and stores the
 * chosen path, then either runs ExportToExcel on a thread-pool task or awaits the action.
 * ExportToExcel maps checked columns to headers and writes rows through NPOIHelper; errors appear
 * in a message box on the owner's dispatcher and are reported as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using Microsoft.Win32;
using NPOI.XSSF.UserModel;

namespace QUABERIX.Component.Quote {
    public class ExportColumn {

        /// <summary>
        /// Refreshes each rebuilt row from snapshots and extension data, and its CurrentLayout
        /// decides which extension data sets are fetched.
        /// </summary>
        private QuaberixQuoteBoard _quaberixQuoteBoard;

        /// <summary>
        /// One entry per layout field, each starting checked; the field ID becomes the header key
        /// (PropertyName) and the field Name becomes the column title.
        /// </summary>
        private List<ExportColumnModel> _columns;

        /// <summary>
        /// Rows written as they are in the non-extended mode.
        /// </summary>
        private List<QuoteBoardDetailVM> details;

        /// <summary>
        /// Snapshots whose codes drive the fresh fetch in the extended mode.
        /// </summary>
        private List<QuoteSnapshot> products;

        /// <summary>
        /// Serves both as the default file name in the save dialog and as the worksheet name.
        /// </summary>
        private string sheetName;

        private string dirPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

        /// <summary>
        /// Set only after the user confirms the dialog, so a callback can read the chosen path from
        /// the ExportColumn it receives.
        /// </summary>
        public string filePath = "";

        /// <summary>
        /// Selects the branch in ExportToExcel; only the snapshot constructor sets it to true.
        /// </summary>
        private bool exportExtendData = false;

        /// <summary>
        /// When set, ShowDialog awaits this instead of running ExportToExcel.
        /// </summary>
        private Func<ExportColumn, Task> doAction;

        /// <summary>
        /// Must be set before ShowDialog, which otherwise returns false without showing anything;
        /// ExportToExcel also uses its Dispatcher to reach the UI thread.
        /// </summary>
        public Window Owner { get; set; }

        /// <summary>
        /// Plain mode: the given rows are exported as they are, under headers built from the layout
        /// fields.
        /// </summary>
        public ExportColumn(QuaberixQuoteBoard quaberixQuoteBoard, List<QuaberixQuoteBoardLayoutField> fields, List<QuoteBoardDetailVM> quoteBoardDetailVMs, string sheetName) {
            _columns = new List<ExportColumnModel>();
            foreach (var field in fields) {
                ExportColumnModel columnModel = new ExportColumnModel();
                columnModel.ItemChecked = true;
                columnModel.ColumnName = field.Name;
                columnModel.PropertyName = field.ID;
                _columns.Add(columnModel);
            }
            details = quoteBoardDetailVMs;
            _quaberixQuoteBoard = quaberixQuoteBoard;
            this.sheetName = sheetName;
        }

        /// <summary>
        /// Extended mode: rows are rebuilt from the snapshots' codes by fetching current data.
        /// </summary>
        public ExportColumn(QuaberixQuoteBoard quaberixQuoteBoard, List<QuaberixQuoteBoardLayoutField> fields, List<QuoteSnapshot> allProducts, string sheetName) {
            _columns = new List<ExportColumnModel>();
            exportExtendData = true;
            foreach (var field in fields) {
                ExportColumnModel columnModel = new ExportColumnModel();
                columnModel.ItemChecked = true;
                columnModel.ColumnName = field.Name;
                columnModel.PropertyName = field.ID;
                _columns.Add(columnModel);
            }
            products = allProducts;
            _quaberixQuoteBoard = quaberixQuoteBoard;
            this.sheetName = sheetName;
        }

        /// <summary>
        /// Callback mode: no columns are built, so the export itself is left to the action, which
        /// gets this instance and can read filePath.
        /// </summary>
        public ExportColumn(string fileName, Func<ExportColumn, Task> action) {
            sheetName = fileName;
            exportExtendData = false;
            _columns = new List<ExportColumnModel>();
            doAction = action;
        }

        /// <summary>
        /// Returns true after a successful export or a completed action, and false when Owner is
        /// null, the dialog is cancelled or the export fails.
        /// </summary>
        public async Task<bool?> ShowDialog() {
            if (Owner != null) {
                Microsoft.Win32.SaveFileDialog saveFileWindow = new Microsoft.Win32.SaveFileDialog();
                saveFileWindow.FileName = sheetName;
                saveFileWindow.Filter = "xls files (*.xlsx)|*.xlsx";
                saveFileWindow.FilterIndex = 2;
                saveFileWindow.AddExtension = false;
                var result = saveFileWindow.ShowDialog(Owner);
                if (result == true) {
                    filePath = saveFileWindow.FileName;
                    // The export runs on a thread-pool task so data fetching and file writing stay
                    // off the UI thread, which is why ExportToExcel marshals UI work through
                    // Owner.Dispatcher.
                    if (doAction == null)
                        return await Task.Run(() => ExportToExcel(saveFileWindow.FileName));
                    else {
                        await doAction(this);
                        return true;
                    }
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Builds headers, gathers rows for the current mode, then writes the workbook; any
        /// exception inside the try becomes a message box and a false result.
        /// </summary>
        private async Task<bool> ExportToExcel(string filePath) {
            var headers = new Dictionary<string, string>();
            // Headers are keyed by PropertyName via Dictionary.Add, which throws on a duplicate
            // field ID; this happens before the try block, so such an exception reaches the
            // awaiting caller.
            foreach (var item in _columns) {
                if (item.ItemChecked) {
                    // A checked column with no name gets "--" as its header text.
                    if (string.IsNullOrEmpty(item.ColumnName)) {
                        headers.Add(item.PropertyName, "--");
                    }
                    else {
                        headers.Add(item.PropertyName, item.ColumnName);
                    }
                }
            }

            try {
                if (exportExtendData) {
                    #region 导出扩展数据

                    // Snapshots missing a market or product code are dropped, and the rest are
                    // grouped by the QuoteCode Mic so each group can be fetched from its own
                    // source.
                    var allproductsGroup = products?.Where(p => !string.IsNullOrEmpty(p.MarketCode) && !string.IsNullOrEmpty(p.ProdCode)).Select(p => new QuoteCode(p.ProdCode, p.MarketCode)).GroupBy(p => p.Mic);
                    var codes = new List<List<QuoteCode>>();
                    var allproducts = new List<QuoteSnapshot>();
                    if (allproductsGroup != null) {
                        foreach (var group in allproductsGroup) {
                            // The "XOFN" group is rebuilt from fund net-worth data; every other
                            // group comes from GetSnapshot.
                            if (group.Key == "XOFN") {
                                var guids = group?.ToList();
                                // Batches of 20 codes, with Count / 20 + 1 passes: 45 codes give
                                // passes of 20, 20 and 5, while 40 codes give 20, 20 and an empty
                                // third pass.
                                for (int i = 0; i < (guids.Count / 20 + 1); i++) {
                                    StringBuilder codeString = new StringBuilder();
                                    foreach (var item in guids.Skip(i * 20).Take(20).ToList()) {
                                        // A comma goes in only before the second and later codes,
                                        // and each code is single-quoted, so codes A and B become
                                        // 'A','B'.
                                        if (!string.IsNullOrEmpty(codeString.ToString())) {
                                            codeString.Append(",");
                                        }
                                        codeString.Append("'" + item.ProdCode + "'");
                                    }

                                    // The fund data is requested for today's date, formatted as
                                    // yyyy-MM-dd.
                                    string dateString = DateTime.Now.ToString("yyyy-MM-dd");
                                    var fundData = QuaberixContext.InformationAdapter.GetFundDataList(codeString.ToString(), dateString);
                                    if (fundData != null && fundData.NetWorthDataList != null && fundData.NetWorthDataList.Count > 0) {
                                        foreach (var item in fundData.NetWorthDataList) {
                                            QuoteSnapshot data = new QuoteSnapshot();
                                            data.TradeStatus = TradeStatus.Unlisted;
                                            data.DataTime = DateTime.Now;
                                            // Null fund figures become zero for the top-level
                                            // Change, ChangePct and LastPrice, while FundData
                                            // keeps the nullable values.
                                            data.ChangePct = Convert.ToDecimal(item.ChangePct ?? 0);
                                            data.Change = Convert.ToDecimal(item.Change ?? 0);
                                            data.MarketInfo = new MarketInfo() { PricePrecision = 4 };
                                            data.FundData = new FundData();
                                            // ProdCode is the part of GilCode before the first
                                            // dot; a code with no dot is used whole.
                                            data.ProdCode = item.GilCode.Split('.')[0];
                                            data.MarketCode = "XOFN";
                                            data.Name = item.Name;
                                            data.LastPrice = item.LastPrice != null ? (decimal)item.LastPrice : decimal.Zero;
                                            data.FundData.ChangePct = item.ChangePct;
                                            data.FundData.Change = item.Change;
                                            data.FundData.LastOneWeek = item.LastOneWeek;
                                            data.FundData.LastOneMonth = item.LastOneMonth;
                                            data.FundData.LastThreeMonth = item.LastThreeMonth;
                                            data.FundData.LastSixMonth = item.LastSixMonth;
                                            data.FundData.LastOneYear = item.LastOneYear;
                                            data.FundData.LastThreeYear = item.LastThreeYear;
                                            data.FundData.LastFiveYear = item.LastFiveYear;
                                            data.FundData.SinceInception = item.SinceInception;
                                            data.FundData.SinceThisYear = item.SinceThisYear;
                                            data.FundData.AnnualizedReturn = item.AnnualizedReturn;
                                            allproducts.Add(data);
                                        }
                                    }

                                }
                            }
                            else {
                                var guids = group?.ToList();
                                // Same batching as above with 200 codes per request: 450 codes
                                // give 200, 200 and 50.
                                for (int i = 0; i < (guids.Count / 200 + 1); i++) {
                                    var result = QuaberixContext.QuoteAdapter.GetSnapshot(guids.Skip(i * 200).Take(200).ToList(), null);
                                    allproducts.AddRange(result);
                                }
                            }
                        }
                    }
                    var results = new List<QuoteBoardDetailVM>();
                    List<Task> tasks = new List<Task>();
                    foreach (var item in allproducts) {
                        var vm = new QuoteBoardDetailVM(0);
                        // Index is the 1-based position in results, so numbering follows the order
                        // in which groups and batches were fetched.
                        vm.Index = string.Format("{0}", results.Count + 1);//序号列，序号为导出的产品的顺序
                        vm.ProdCode = item.ProdCode;
                        vm.MarketCode = item.MarketCode;
                        // UpdateQuote is started on the UI thread; its task is collected here and
                        // awaited later with the rest.
                        this.Owner.Dispatcher.Invoke(() => {
                            tasks.Add(_quaberixQuoteBoard.UpdateQuote(vm, item));
                        });
                        results.Add(vm);
                    }
                    if (_quaberixQuoteBoard.CurrentLayout.ExistsStockExtendData) {
                       for (int i = 0; i < (allproducts.Count / 200 + 1); i++) {
                            var stocks = QuaberixContext.InformationAdapter.GetStockBasicData(allproducts.Skip(i * 200).Take(200).Select(a => new QuoteCode(a.ProdCode, a.MarketCode)).ToList());
                            foreach (var staticData in stocks) {
                                // A row matches when the product codes are equal and the market
                                // codes are equal either whole or by the text before the first
                                // dot, so "X.Y" matches "X".
                                var vm = results.FirstOrDefault(a => a.ProdCode == staticData.ProdCode && (a.MarketCode == staticData.MarketCode || a.MarketCode.Split(new char[] { '.' })[0] == staticData.MarketCode.Split(new char[] { '.' })[0]));
                                this.Owner.Dispatcher.Invoke(() => {
                                    tasks.Add(_quaberixQuoteBoard.UpdateQuote(staticData, vm));
                                });
                            }
                        }
                    }
                    // Same batched lookup and row matching, for fund extension data.
                    if (_quaberixQuoteBoard.CurrentLayout?.ExistsFundExtendData ?? false) {
                        for (int i = 0; i < (allproducts.Count / 200 + 1); i++) {
                            var funds = QuaberixContext.InformationAdapter.GetFundBasicData(allproducts.Skip(i * 200).Take(200).Select(a => new QuoteCode(a.ProdCode, a.MarketCode)).ToList());
                            foreach (var staticData in funds) {
                                var vm = results.FirstOrDefault(a => a.ProdCode == staticData.ProdCode && (a.MarketCode == staticData.MarketCode || a.MarketCode.Split(new char[] { '.' })[0] == staticData.MarketCode.Split(new char[] { '.' })[0]));
                                this.Owner.Dispatcher.Invoke(() => {
                                    tasks.Add(_quaberixQuoteBoard.UpdateQuote(staticData, vm));
                                });
                            }
                        }
                    }
                    // Same batched lookup and row matching, for bond extension data.
                    if (_quaberixQuoteBoard.CurrentLayout?.ExistsBondExtendData ?? false) {
                        for (int i = 0; i < (allproducts.Count / 200 + 1); i++) {
                            var bonds = QuaberixContext.InformationAdapter.GetBankBondBasicData(allproducts.Skip(i * 200).Take(200).Select(a => new QuoteCode(a.ProdCode, a.MarketCode)).ToList());
                            foreach (var staticData in bonds) {
                                var vm = results.FirstOrDefault(a => a.ProdCode == staticData.ProdCode && (a.MarketCode == staticData.MarketCode || a.MarketCode.Split(new char[] { '.' })[0] == staticData.MarketCode.Split(new char[] { '.' })[0]));
                                this.Owner.Dispatcher.Invoke(() => {
                                    tasks.Add(_quaberixQuoteBoard.UpdateQuote(staticData, vm));
                                });
                            }
                        }
                    }
                    // Blocks this worker thread until every UpdateQuote task finishes, so rows are
                    // complete before they are written.
                    Task.WaitAll(tasks.ToArray());
                    // Only properties named in headers are written, each under its mapped title.
                    NPOIHelper.ExportListToExcel<QuoteBoardDetailVM>(results, string.Empty, filePath, sheetName, headers);

                    #endregion
                }
                else {
                    // Rows without both codes are skipped; if details is null, no file is written
                    // and the method still returns true.
                    var results = details?.Where(p => !string.IsNullOrEmpty(p.ProdCode) && !string.IsNullOrEmpty(p.MarketCode)).ToList();
                    if (results != null) {
                        NPOIHelper.ExportListToExcel<QuoteBoardDetailVM>(results, string.Empty, filePath, sheetName, headers);
                    }
                }
            }
            catch (Exception ex) {
                // The message box is shown through the owner's dispatcher because this code runs
                // off the UI thread.
                this.Owner.Dispatcher.Invoke(() => {
                    QuaberixMessageBox.Show(this.Owner, ex.Message, "提示", "确认", Visibility.Collapsed);
                });
                return false;
            }
            return true;
        }
    }
}
