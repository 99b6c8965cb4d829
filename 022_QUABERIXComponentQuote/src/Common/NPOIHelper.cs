using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace QUABERIX.Component.Quote.Common
{
    /// <summary>
    /// Excel export and import of the quote controls. A file ending in ".xls" is written in the old
    /// binary format, any other in the xlsx format. Columns are chosen and titled by a map from
    /// property (or column) name to header text, in the map's order.
    /// </summary>
    public static partial class NPOIHelper
    {
        /// <summary>
        /// Writes one sheet per entry, named by the key.
        /// </summary>
        public static void ExportListToExcel<T>(Dictionary<string, List<T>> sheets, string fileName, Dictionary<string, string> propertyMap)
        {
            IWorkbook workbook = CreateWorkbook(fileName);
            foreach (KeyValuePair<string, List<T>> sheet in sheets)
            {
                FillSheet(workbook.CreateSheet(WorkbookUtil.CreateSafeSheetName(sheet.Key)), sheet.Value, null, propertyMap);
            }
            Save(workbook, fileName);
        }

        /// <summary>
        /// Writes the list on one sheet, under a title row when a title is given.
        /// </summary>
        public static void ExportListToExcel<T>(IEnumerable<T> list, string title, string fileName, Dictionary<string, string> propertyMap)
        {
            IWorkbook workbook = CreateWorkbook(fileName);
            FillSheet(workbook.CreateSheet("Sheet1"), list, title, propertyMap);
            Save(workbook, fileName);
        }

        /// <summary>
        /// Writes the table with its column names as headers, under a title row when a title is given.
        /// </summary>
        public static void ExportDTtoExcel(DataTable dataTable, string title, string fileName)
        {
            IWorkbook workbook = CreateWorkbook(fileName);
            ISheet sheet = workbook.CreateSheet(string.IsNullOrEmpty(dataTable.TableName) ? "Sheet1" : WorkbookUtil.CreateSafeSheetName(dataTable.TableName));
            int rowIndex = WriteTitle(sheet, title, dataTable.Columns.Count);
            IRow header = sheet.CreateRow(rowIndex++);
            for (int c = 0; c < dataTable.Columns.Count; c++)
            {
                header.CreateCell(c).SetCellValue(dataTable.Columns[c].ColumnName);
            }
            foreach (DataRow dataRow in dataTable.Rows)
            {
                IRow row = sheet.CreateRow(rowIndex++);
                for (int c = 0; c < dataTable.Columns.Count; c++)
                {
                    SetCell(row.CreateCell(c), dataRow[c]);
                }
            }
            Save(workbook, fileName);
        }

        /// <summary>
        /// Reads the first sheet: its first row gives the column names, each later row a table row
        /// of the cells' displayed texts. Blank rows are skipped.
        /// </summary>
        public static DataTable ImportExceltoDt(Stream stream)
        {
            IWorkbook workbook = WorkbookFactory.Create(stream);
            ISheet sheet = workbook.GetSheetAt(0);
            var table = new DataTable(sheet.SheetName);
            IRow header = sheet.GetRow(sheet.FirstRowNum);
            if (header == null)
            {
                return table;
            }
            var formatter = new DataFormatter();
            for (int c = 0; c < header.LastCellNum; c++)
            {
                string name = formatter.FormatCellValue(header.GetCell(c));
                table.Columns.Add(string.IsNullOrEmpty(name) || table.Columns.Contains(name) ? "Column" + (c + 1) : name);
            }
            for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                DataRow dataRow = table.NewRow();
                bool empty = true;
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    string text = formatter.FormatCellValue(row.GetCell(c));
                    dataRow[c] = text;
                    empty &= string.IsNullOrEmpty(text);
                }
                if (!empty)
                {
                    table.Rows.Add(dataRow);
                }
            }
            return table;
        }

        private static IWorkbook CreateWorkbook(string fileName)
        {
            return string.Equals(Path.GetExtension(fileName), ".xls", StringComparison.OrdinalIgnoreCase)
                ? (IWorkbook)new HSSFWorkbook()
                : new XSSFWorkbook();
        }

        private static void FillSheet<T>(ISheet sheet, IEnumerable<T> list, string title, Dictionary<string, string> propertyMap)
        {
            var properties = new List<System.Reflection.PropertyInfo>();
            foreach (string name in propertyMap.Keys)
            {
                properties.Add(typeof(T).GetProperty(name));
            }
            int rowIndex = WriteTitle(sheet, title, propertyMap.Count);
            IRow header = sheet.CreateRow(rowIndex++);
            int column = 0;
            foreach (string text in propertyMap.Values)
            {
                header.CreateCell(column++).SetCellValue(text);
            }
            if (list == null)
            {
                return;
            }
            foreach (T item in list)
            {
                IRow row = sheet.CreateRow(rowIndex++);
                for (int c = 0; c < properties.Count; c++)
                {
                    SetCell(row.CreateCell(c), item == null ? null : properties[c]?.GetValue(item, null));
                }
            }
        }

        /// <summary>
        /// Writes the title across the columns in the first row; returns the next free row.
        /// </summary>
        private static int WriteTitle(ISheet sheet, string title, int columnCount)
        {
            if (string.IsNullOrEmpty(title))
            {
                return 0;
            }
            sheet.CreateRow(0).CreateCell(0).SetCellValue(title);
            if (columnCount > 1)
            {
                sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, columnCount - 1));
            }
            return 1;
        }

        private static void SetCell(ICell cell, object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    cell.SetCellValue(string.Empty);
                    break;
                case int _:
                case long _:
                case short _:
                case float _:
                case double _:
                case decimal _:
                    cell.SetCellValue(Convert.ToDouble(value));
                    break;
                case DateTime dateTime:
                    cell.SetCellValue(dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    break;
                default:
                    cell.SetCellValue(value.ToString());
                    break;
            }
        }

        private static void Save(IWorkbook workbook, string fileName)
        {
            string directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
            Directory.CreateDirectory(directory);
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }
    }
}
