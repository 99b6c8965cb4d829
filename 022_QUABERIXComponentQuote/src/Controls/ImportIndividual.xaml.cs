/*
 * Lets the user pick an .xls sheet of security codes, resolves each code to a quote snapshot and
 * hands the matches to the ImportList callback; it can also save a copy of a template workbook.
 * The import button stores the chosen path in strExcelPath. ExcelToDataTable then reads the first
 * sheet of that file through NPOI into a DataTable, using its first row as column names. The first
 * two cells of each row are checked by prefix and length and looked up through GetSnap, which
 * tries the adapter's cache before a direct request. The file stream and workbook live in fields
 * shared by the read, the write and Dispose, so each call replaces the state left by an earlier
 * one.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;

namespace QUABERIX.Component.Quote.Controls
{
    /// <summary>
    /// ImportIndividual.xaml 的交互逻辑
    /// </summary>
    public partial class ImportIndividual : HsWindow
    {
        /// <summary>
        /// Receives the snapshots found by one import. It is called once per import, even with an
        /// empty list when nothing matched, and always before any message box is shown.
        /// </summary>
        public Action<List<QuoteSnapshot>> ImportList;
        /// <summary>
        /// Set only by the import button. Both ExcelToDataTable and DataTableToExcel open this
        /// path.
        /// </summary>
        private string strExcelPath = null;
        private IWorkbook hssflWorkbook = null;
        /// <summary>
        /// Each read or write opens a new stream here, and Dispose closes whichever stream is held
        /// last.
        /// </summary>
        private FileStream fs = null;
        /// <summary>
        /// Makes a second Dispose call do nothing.
        /// </summary>
        private bool disposed;
        public ImportIndividual()
        {
            InitializeComponent();
            // The window opens centered and stays above other windows.
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Topmost = true;
        }

        private void BtnImport_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new OpenFileDialog();
            ofd.Filter = "Excel文件|*.xls";
            // Only a confirmed choice (true) goes on to the import.
            if ((bool)ofd.ShowDialog())
            {
                strExcelPath = ofd.FileName;
                if (!File.Exists(strExcelPath))
                {
                    HsMessageBox.Show("文件不存在");
                    return;
                }
                // IndexOf returns -1 when the text is absent and 0 when the path starts with it,
                // so both cases are rejected.
                if (strExcelPath.IndexOf(".xls") <= 0)
                {
                    HsMessageBox.Show("文件格式不正确");
                    return;
                }
                List<QuoteSnapshot> lst = new List<QuoteSnapshot>();
                List<string> failCodes = new List<string>();
                // Reads the first sheet with row 0 as headers. Null means the read failed for any
                // reason, and this message reports every such failure as an empty sheet.
                var dt = this.ExcelToDataTable(null, true);
                if (dt == null)
                {
                    HsMessageBox.Show("该文件为空Sheet");
                    return;
                }
                foreach (DataRow dr in dt.Rows)
                {
                    // Column 0 is read on every row, and column 1 only when the sheet's header
                    // produces a second column.
                    var code = dr[0].ToString();
                    // Blank cells are skipped without being counted as failures.
                    if (!string.IsNullOrWhiteSpace(code))
                    {
                        // The length of 6 includes the prefix, so a cell passes only when it is
                        // the two market letters plus four more characters, e.g. "SH6000". A bare
                        // "600000" goes to failCodes.
                        if ((code.StartsWith("SH6") || code.StartsWith("SH9")) && code.Length == 6)
                        {
                            // The code is passed with its prefix. The snapshot supplies only
                            // MarketCode and Name, while ProdCode keeps the text read from the
                            // cell.
                            var q = GetSnap(code, "SH");
                            if (q != null)
                            {
                                lst.Add(new QuoteSnapshot() { ProdCode = code, MarketCode = q.MarketCode, Name = q.Name });
                            }
                            else
                            {
                                failCodes.Add(code);
                            }
                        }
                        else if ((code.StartsWith("SZ3") || code.StartsWith("SZ0")) && code.Length == 6)
                        {
                            var q = GetSnap(code, "SZ");
                            if (q != null)
                            {
                                lst.Add(new QuoteSnapshot() { ProdCode = code, MarketCode = q.MarketCode, Name = q.Name });
                            }
                            else
                            {
                                failCodes.Add(code);
                            }
                        }
                        else
                        {
                            failCodes.Add(code);
                        }
                    }
                    // The second column accepts only the SH6 and SZ3 prefixes, still with a total
                    // length of six, so SH9 or SZ0 codes here are recorded as failures.
                    var code1 = dt.Columns.Count > 1 ? dr[1].ToString() : string.Empty;
                    if (!string.IsNullOrWhiteSpace(code1))
                    {
                        if (code1.StartsWith("SH6") && code1.Length == 6)
                        {
                            var q = GetSnap(code1, "SH");
                            if (q != null)
                            {
                                lst.Add(new QuoteSnapshot() { ProdCode = code1, MarketCode = q.MarketCode, Name = q.Name });

                            }
                            else
                            {
                                failCodes.Add(code1);
                            }
                        }
                        else if (code1.StartsWith("SZ3") && code1.Length == 6)
                        {
                            var q = GetSnap(code1, "SZ");
                            if (q != null)
                            {
                                lst.Add(new QuoteSnapshot() { ProdCode = code1, MarketCode = q.MarketCode, Name = q.Name });
                            }
                            else
                            {
                                failCodes.Add(code1);
                            }

                        }
                        else
                        {
                            failCodes.Add(code1);
                        }
                    }
                }
                // failCodes keeps cell order and duplicates, with one entry per rejected or
                // unresolved cell.
                ImportList(lst);
                if (failCodes.Count() > 0)
                {
                    HsMessageBox.Show(string.Format("导入结束！\n无行情的产品如下：\n{0}", string.Join(",", failCodes)));
                    return;
                }
                HsMessageBox.Show("导入成功");
            }
        }

        /// <summary>
        /// 获取行情快照
        /// </summary>
        /// <param name="code">股票代码</param>
        /// <param name="market">市场(SH,SZ)</param>
        /// <returns></returns>
        private QuoteSnapshot GetSnap(string code, string market)
        {
            // Only a null from the cache leads to the direct request, and only that request's
            // exceptions are logged and turned into null.
            var snap = QuaberixContext.QuoteAdapter.GetSnapshotByCache(code, market);
            if (snap == null)
            {
                try
                {
                    snap = QuaberixContext.QuoteAdapter.GetSnapshot(code, market);
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex);
                    return null;
                }
            }
            return snap;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 下载模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            var sfd = new SaveFileDialog();
            // The template must exist before the dialog opens. The suggested name is the
            // template's own file name without its extension.
            string filePath = UserContext.IndividualManager.ImportIndividualTemplatePath;
            if (!File.Exists(filePath))
            {
                HsMessageBox.Show("文件不存在");
                return;
            }
            sfd.FileName = Path.GetFileNameWithoutExtension(filePath);
            sfd.DefaultExt = ".xls";
            sfd.Filter = "Excel文件|*.xls";
            string strExcelPath = UserContext.IndividualManager.ImportIndividualTemplatePath;
            if ((bool)sfd.ShowDialog())
            {
                var newPath = sfd.FileName;
                // Replaces any existing file at the chosen path.
                File.Copy(strExcelPath, newPath, true);
                HsMessageBox.Show("保存成功!");
            }
        }

        /// <summary>  
        /// 释放资源  
        /// </summary>  
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes the held stream only when called with disposing true. The field is cleared and
        /// the flag is set either way.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (fs != null)
                        fs.Close();
                }

                fs = null;
                disposed = true;
            }
        }

        /// <summary>
        /// Returns null instead of throwing on any error, such as a missing first row. A null or
        /// unknown sheetName falls back to the first sheet.
        /// </summary>
        public DataTable ExcelToDataTable(string sheetName, bool isFirstRowColumn)
        {
            ISheet sheet = null;
            DataTable data = new DataTable();
            int startRow = 0;
            try
            {
                // The stream is held in a field and is closed once the read finishes. Each read or
                // write replaces the previous stream.
                fs = new FileStream(strExcelPath, FileMode.Open, FileAccess.Read);
                // The workbook is built only when ".xls" appears after index 0. Otherwise the
                // earlier field value is used, and a null field makes the next step throw and
                // return null.
                if (strExcelPath.IndexOf(".xls") > 0)
                    hssflWorkbook = new HSSFWorkbook(fs);

                if (sheetName != null)
                {
                    sheet = hssflWorkbook.GetSheet(sheetName);
                    if (sheet == null) //如果没有找到指定的sheetName对应的sheet，则尝试获取第一个sheet
                    {
                        sheet = hssflWorkbook.GetSheetAt(0);
                    }
                }
                else
                {
                    sheet = hssflWorkbook.GetSheetAt(0);
                }
                if (sheet != null)
                {
                    IRow firstRow = sheet.GetRow(0);
                    // LastCellNum is one past the last cell index, so a header with cells in
                    // columns 0 and 1 gives 2. That count also bounds every data row, so cells
                    // beyond it are not read.
                    int cellCount = firstRow.LastCellNum; //一行最后一个cell的编号 即总的列数

                    if (isFirstRowColumn)
                    {
                        // Each header cell that is present becomes a column named by its string
                        // value, in sheet order.
                        for (int i = firstRow.FirstCellNum; i < cellCount; ++i)
                        {
                            ICell cell = firstRow.GetCell(i);
                            if (cell != null)
                            {
                                string cellValue = cell.StringCellValue;
                                if (cellValue != null)
                                {
                                    DataColumn column = new DataColumn(cellValue);
                                    data.Columns.Add(column);
                                }
                            }
                        }
                        // The header is always taken from row 0, while data start one past
                        // FirstRowNum.
                        startRow = sheet.FirstRowNum + 1;
                    }
                    else
                    {
                        startRow = sheet.FirstRowNum;
                    }

                    //最后一行的标号
                    int rowCount = sheet.LastRowNum;
                    // LastRowNum is the last row index itself, hence <=.
                    for (int i = startRow; i <= rowCount; ++i)
                    {
                        IRow row = sheet.GetRow(i);
                        if (row == null) continue; //没有数据的行默认是null　　　　　　　
                        DataRow dataRow = data.NewRow();
                        for (int j = row.FirstCellNum; j < cellCount; ++j)
                        {
                            if (row.GetCell(j) != null) //同理，没有数据的单元格都默认是null
                                dataRow[j] = row.GetCell(j).ToString();
                        }
                        data.Rows.Add(dataRow);
                    }
                }

                return data;
            }
            catch (Exception ex)
            {

                return null;
            }
            finally
            {
                // Runs on both success and failure. The workbook object stays in its field after
                // the stream is closed.
                if (fs != null)
                    fs.Close();
            }
        }


        /// <summary>
        /// Writes data into a new sheet of a new workbook at strExcelPath and returns the number of
        /// sheet rows written, header included: three data rows with a header give 4. A missing
        /// workbook or an error inside the try returns -1.
        /// </summary>
        public int DataTableToExcel(DataTable data, string sheetName, bool isColumnWritten)
        {
            int i = 0;
            int j = 0;
            int count = 0;
            ISheet sheet = null;

            // The stream is opened before the try, so an open failure is thrown rather than
            // returned as -1. The stream is left open in fs after the write until Dispose closes
            // it.
            fs = new FileStream(strExcelPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            if (strExcelPath.IndexOf(".xls") > 0)
                hssflWorkbook = new HSSFWorkbook();

            try
            {
                // This branch needs a null workbook field, which happens only when the path lacks
                // ".xls" and no earlier read or write set the field.
                if (hssflWorkbook != null)
                {
                    sheet = hssflWorkbook.CreateSheet(sheetName);
                }
                else
                {
                    return -1;
                }

                if (isColumnWritten == true) //写入DataTable的列名
                {
                    IRow row = sheet.CreateRow(0);
                    for (j = 0; j < data.Columns.Count; ++j)
                    {
                        row.CreateCell(j).SetCellValue(data.Columns[j].ColumnName);
                    }
                    // count is the next sheet row index, so data start at row 1 after a header and
                    // at row 0 without one.
                    count = 1;
                }
                else
                {
                    count = 0;
                }

                for (i = 0; i < data.Rows.Count; ++i)
                {
                    IRow row = sheet.CreateRow(count);
                    for (j = 0; j < data.Columns.Count; ++j)
                    {
                        row.CreateCell(j).SetCellValue(data.Rows[i][j].ToString());
                    }
                    ++count;
                }
                // The workbook reaches the stream only after every row is built, so a failure
                // while building writes nothing.
                hssflWorkbook.Write(fs); //写入到excel
                return count;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }
    }
}
