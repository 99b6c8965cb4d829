using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace QUABERIX.Component.Quote.Common
{
    /// <summary>
    /// CSV export of the analysis tables, laid out as NPOIHelper lays out its sheets: an optional
    /// title line, a header line, then one line per row. Written in UTF-8 with a byte-order mark so
    /// that spreadsheet programs read the Chinese headers.
    /// </summary>
    public static class CSVHelper
    {
        /// <summary>
        /// Writes the table with its column names as headers.
        /// </summary>
        public static void ExportToCSV(DataTable dataTable, string title, string fileName)
        {
            var lines = new List<string>();
            if (!string.IsNullOrEmpty(title))
            {
                lines.Add(Field(title));
            }
            lines.Add(string.Join(",", dataTable.Columns.Cast<DataColumn>().Select(c => Field(c.ColumnName))));
            foreach (DataRow row in dataTable.Rows)
            {
                lines.Add(string.Join(",", row.ItemArray.Select(Field)));
            }
            Save(lines, fileName);
        }

        /// <summary>
        /// Writes the listed properties of each item; the map gives property name to header text,
        /// in column order.
        /// </summary>
        public static void ExportToCSV<T>(IEnumerable<T> list, string title, string fileName, Dictionary<string, string> propertyMap)
        {
            var properties = propertyMap.Keys.Select(name => typeof(T).GetProperty(name)).ToList();
            var lines = new List<string>();
            if (!string.IsNullOrEmpty(title))
            {
                lines.Add(Field(title));
            }
            lines.Add(string.Join(",", propertyMap.Values.Select(Field)));
            if (list != null)
            {
                foreach (T item in list)
                {
                    lines.Add(string.Join(",", properties.Select(p => Field(item == null ? null : p?.GetValue(item, null)))));
                }
            }
            Save(lines, fileName);
        }

        /// <summary>
        /// One CSV field: quoted when it holds a comma, a quote or a line break (quotes doubled).
        /// </summary>
        private static string Field(object value)
        {
            string text = value == null || value is DBNull ? string.Empty
                : value is DateTime dateTime ? dateTime.ToString("yyyy-MM-dd HH:mm:ss")
                : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
            {
                return "\"" + text.Replace("\"", "\"\"") + "\"";
            }
            return text;
        }

        private static void Save(List<string> lines, string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            File.WriteAllLines(fileName, lines, new UTF8Encoding(true));
        }
    }
}
