using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情导出到 Excel：第一行留给标题（WriteHead），第二行为表头，其后每项一行
    /// </summary>
    public static class NPOIExcelHelper
    {
        /// <summary>
        /// 导出列表：项的字符串、数值属性各占一列；属性为对象时展开其字符串、数值属性（表头为“属性名.子属性名”）。空值填 fillString
        /// </summary>
        public static void CreateQuoteExcel<T>(List<T> data, string fileName, string fillString)
        {
            var columns = new List<Tuple<string, Func<object, object>>>();
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                if (IsValueColumn(property.PropertyType))
                {
                    columns.Add(Tuple.Create<string, Func<object, object>>(property.Name, item => property.GetValue(item, null)));
                }
                else if (property.PropertyType.IsClass)
                {
                    foreach (PropertyInfo inner in property.PropertyType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && IsValueColumn(p.PropertyType)))
                    {
                        columns.Add(Tuple.Create<string, Func<object, object>>(property.Name + "." + inner.Name, item =>
                        {
                            object owner = property.GetValue(item, null);
                            return owner == null ? null : inner.GetValue(owner, null);
                        }));
                    }
                }
            }

            IWorkbook workbook = CreateWorkbook(fileName);
            ISheet sheet = workbook.CreateSheet("Sheet1");
            IRow header = sheet.CreateRow(1);
            for (int c = 0; c < columns.Count; c++)
            {
                header.CreateCell(c).SetCellValue(columns[c].Item1);
            }
            int rowIndex = 2;
            foreach (T item in data ?? new List<T>())
            {
                IRow row = sheet.CreateRow(rowIndex++);
                for (int c = 0; c < columns.Count; c++)
                {
                    object value = item == null ? null : columns[c].Item2(item);
                    string text = value == null ? null : Convert.ToString(value);
                    row.CreateCell(c).SetCellValue(string.IsNullOrEmpty(text) ? fillString : text);
                }
            }
            Save(workbook, fileName);
        }

        /// <summary>
        /// 在工作表第一行写入标题并跨已用列合并；文件不存在时新建
        /// </summary>
        public static void WriteHead(string fileName, string sheetName, string title)
        {
            IWorkbook workbook;
            if (File.Exists(fileName))
            {
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    workbook = WorkbookFactory.Create(stream);
                }
            }
            else
            {
                workbook = CreateWorkbook(fileName);
            }
            ISheet sheet = workbook.GetSheet(sheetName) ?? workbook.CreateSheet(sheetName);
            IRow row = sheet.GetRow(0) ?? sheet.CreateRow(0);
            (row.GetCell(0) ?? row.CreateCell(0)).SetCellValue(title);
            int lastColumn = sheet.GetRow(1)?.LastCellNum - 1 ?? 0;
            if (lastColumn > 0)
            {
                sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, lastColumn));
            }
            Save(workbook, fileName);
        }

        private static bool IsValueColumn(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(string) || type == typeof(decimal) || (type.IsPrimitive && type != typeof(IntPtr));
        }

        private static IWorkbook CreateWorkbook(string fileName)
        {
            return string.Equals(Path.GetExtension(fileName), ".xls", StringComparison.OrdinalIgnoreCase)
                ? (IWorkbook)new HSSFWorkbook()
                : new XSSFWorkbook();
        }

        private static void Save(IWorkbook workbook, string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }
    }
}
