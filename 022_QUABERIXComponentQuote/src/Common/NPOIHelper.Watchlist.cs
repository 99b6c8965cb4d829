using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace QUABERIX.Component.Quote.Common
{
    public static partial class NPOIHelper
    {
        /// <summary>
        /// Fills a copy of the template workbook: one sheet per entry (the template's first sheet,
        /// copied for every further entry), named by the key. Each item becomes a row from
        /// startRow, its properties named in columns written from startColumn on; a name the item
        /// has no property for leaves its cell empty. Cells keep the template's styles.
        /// </summary>
        public static void ExportListToExcelByTemplate<T>(Dictionary<string, List<T>> sheets, Stream template, string fileName, int startRow, int startColumn, List<string> columns)
        {
            IWorkbook workbook = WorkbookFactory.Create(template);
            var properties = new List<System.Reflection.PropertyInfo>();
            foreach (string name in columns)
            {
                properties.Add(typeof(T).GetProperty(name));
            }

            // The copies are taken before any row is written, so each starts as the bare template.
            var targets = new List<ISheet> { workbook.GetSheetAt(0) };
            for (int i = 1; i < sheets.Count; i++)
            {
                targets.Add(workbook.CloneSheet(0));
            }

            int sheetIndex = 0;
            foreach (KeyValuePair<string, List<T>> entry in sheets)
            {
                ISheet sheet = targets[sheetIndex++];
                workbook.SetSheetName(workbook.GetSheetIndex(sheet), WorkbookUtil.CreateSafeSheetName(entry.Key));
                int rowIndex = startRow;
                foreach (T item in entry.Value)
                {
                    IRow row = sheet.GetRow(rowIndex) ?? sheet.CreateRow(rowIndex);
                    for (int c = 0; c < properties.Count; c++)
                    {
                        ICell cell = row.GetCell(startColumn + c) ?? row.CreateCell(startColumn + c);
                        SetCell(cell, item == null ? null : properties[c]?.GetValue(item, null));
                    }
                    rowIndex++;
                }
            }
            Save(workbook, fileName);
        }
    }
}
