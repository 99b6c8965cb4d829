using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// How an ExcelOperator opens its file.
    /// </summary>
    public enum ExcelOperatorAccess
    {
        /// <summary>An existing file, only read.</summary>
        Read,
        /// <summary>A new sheet, written over the file on Close.</summary>
        Write,
        /// <summary>The file's sheet when it exists, else a new one; written on Close.</summary>
        ReadWrite,
    }

    /// <summary>
    /// Reads and writes the first sheet of an Excel file (.xls, or .xlsx for any other name), row by
    /// row as texts.
    /// </summary>
    public class ExcelOperator
    {
        private readonly string fileName;
        private readonly DataFormatter formatter = new DataFormatter();
        private ExcelOperatorAccess access;
        private IWorkbook workbook;
        private ISheet sheet;

        public ExcelOperator(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// Opens the file; on failure error holds why and false is returned.
        /// </summary>
        public bool Open(ExcelOperatorAccess access, ref string error)
        {
            this.access = access;
            try
            {
                bool xls = string.Equals(Path.GetExtension(fileName), ".xls", StringComparison.OrdinalIgnoreCase);
                if (access == ExcelOperatorAccess.Write || (access == ExcelOperatorAccess.ReadWrite && !File.Exists(fileName)))
                {
                    workbook = xls ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
                    sheet = workbook.CreateSheet("Sheet1");
                    return true;
                }
                if (!File.Exists(fileName))
                {
                    error = "File not found: " + fileName;
                    return false;
                }
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    workbook = WorkbookFactory.Create(stream);
                }
                sheet = workbook.NumberOfSheets > 0 ? workbook.GetSheetAt(0) : workbook.CreateSheet("Sheet1");
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Index of the first row holding cells; -1 for an empty sheet.
        /// </summary>
        public int FirstRow
        {
            get { return sheet == null || sheet.PhysicalNumberOfRows == 0 ? -1 : sheet.FirstRowNum; }
        }

        /// <summary>
        /// Index of the last row holding cells; -1 for an empty sheet.
        /// </summary>
        public int LastRow
        {
            get { return sheet == null || sheet.PhysicalNumberOfRows == 0 ? -1 : sheet.LastRowNum; }
        }

        /// <summary>
        /// The row's cells as shown in Excel, from the first column to its last cell; an empty
        /// list for a missing row.
        /// </summary>
        public List<string> ReadRow(int row)
        {
            var values = new List<string>();
            IRow r = sheet?.GetRow(row);
            if (r == null)
            {
                return values;
            }
            for (int i = 0; i < r.LastCellNum; i++)
            {
                ICell cell = r.GetCell(i);
                values.Add(cell == null ? string.Empty : formatter.FormatCellValue(cell));
            }
            return values;
        }

        /// <summary>
        /// Writes the texts into the row from column col on.
        /// </summary>
        public void WriteRow(int row, int col, IEnumerable<string> values)
        {
            IRow r = sheet.GetRow(row) ?? sheet.CreateRow(row);
            foreach (string value in values)
            {
                r.CreateCell(col++).SetCellValue(value ?? string.Empty);
            }
        }

        /// <summary>
        /// Saves what was written (Write and ReadWrite) and lets the file go.
        /// </summary>
        public void Close()
        {
            if (workbook == null)
            {
                return;
            }
            if (access != ExcelOperatorAccess.Read)
            {
                using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    workbook.Write(stream);
                }
            }
            workbook.Close();
            workbook = null;
            sheet = null;
        }
    }
}
