using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace QUABERIX.Component.Quote.Common
{
    public static partial class NPOIHelper
    {
        /// <summary>
        /// Copies the listed properties of each item into a table, one column per map entry in the
        /// map's order, named by the header text (or by the property name when keepPropertyNames).
        /// </summary>
        public static DataTable CopyToDataTable<T>(IEnumerable<T> list, Dictionary<string, string> propertyMap, bool keepPropertyNames)
        {
            var table = new DataTable();
            var properties = propertyMap.Keys.Select(name => typeof(T).GetProperty(name)).ToList();
            foreach (KeyValuePair<string, string> column in propertyMap)
            {
                table.Columns.Add(keepPropertyNames ? column.Key : column.Value, typeof(object));
            }
            foreach (T item in list ?? Enumerable.Empty<T>())
            {
                table.Rows.Add(properties.Select(p => item == null ? null : p?.GetValue(item, null)).ToArray());
            }
            return table;
        }

        /// <summary>
        /// Lays the tables side by side on one sheet in key order, from (startRow, startColumn):
        /// each table under its title row (merged over its columns) and its header row. Alignment and
        /// column width (in characters) are given per table key.
        /// </summary>
        public static void ExportDTSToSingleSheet(Dictionary<int, DataTable> tables, string fileName, string sheetName,
            Dictionary<int, string> titles, Dictionary<int, HorizontalAlignment> alignments, Dictionary<int, int> columnWidths,
            int startRow, int startColumn)
        {
            IWorkbook workbook = CreateWorkbook(fileName);
            ISheet sheet = workbook.CreateSheet(string.IsNullOrEmpty(sheetName) ? "Sheet1" : WorkbookUtil.CreateSafeSheetName(sheetName));
            int column = startColumn;
            foreach (KeyValuePair<int, DataTable> entry in tables.OrderBy(t => t.Key))
            {
                DataTable table = entry.Value;
                ICellStyle style = null;
                if (alignments != null && alignments.TryGetValue(entry.Key, out HorizontalAlignment alignment))
                {
                    style = workbook.CreateCellStyle();
                    style.Alignment = alignment;
                }

                int rowIndex = startRow;
                if (titles != null && titles.TryGetValue(entry.Key, out string title))
                {
                    GetRow(sheet, rowIndex).CreateCell(column).SetCellValue(title);
                    if (table.Columns.Count > 1)
                    {
                        sheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, column, column + table.Columns.Count - 1));
                    }
                }
                rowIndex++;
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    GetRow(sheet, rowIndex).CreateCell(column + c).SetCellValue(table.Columns[c].ColumnName);
                    if (columnWidths != null && columnWidths.TryGetValue(entry.Key, out int width))
                    {
                        sheet.SetColumnWidth(column + c, width * 256);
                    }
                }
                foreach (DataRow dataRow in table.Rows)
                {
                    rowIndex++;
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        ICell cell = GetRow(sheet, rowIndex).CreateCell(column + c);
                        SetCell(cell, dataRow[c]);
                        if (style != null)
                        {
                            cell.CellStyle = style;
                        }
                    }
                }
                column += table.Columns.Count;
            }
            Save(workbook, fileName);

            IRow GetRow(ISheet target, int rowIndex)
            {
                return target.GetRow(rowIndex) ?? target.CreateRow(rowIndex);
            }
        }
    }
}
