using System.Collections.Generic;
using NPOI.SS.Util;

namespace QUABERIX.Component.Quote.Common
{
    public static partial class NPOIHelper
    {
        /// <summary>
        /// Writes the list on one sheet with the given name (Sheet1 when empty), under a title row
        /// when a title is given.
        /// </summary>
        public static void ExportListToExcel<T>(IEnumerable<T> list, string title, string fileName, string sheetName, Dictionary<string, string> propertyMap)
        {
            var workbook = CreateWorkbook(fileName);
            FillSheet(workbook.CreateSheet(string.IsNullOrEmpty(sheetName) ? "Sheet1" : WorkbookUtil.CreateSafeSheetName(sheetName)), list, title, propertyMap);
            Save(workbook, fileName);
        }
    }
}
