using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;

namespace Prironor.Persistence
{
    /// <summary>
    /// 升级本地数据库
    /// </summary>
    public class UpDataDBService
    {
        private static UpDataDBService _instance;

        public static UpDataDBService GetInstance()
        {
            if (_instance == null)
            {
                _instance = new UpDataDBService();
            }
            return _instance;
        }

        /// <summary>
        /// Brings the database file up to the shipped schema: tables it lacks are created and
        /// columns that an older version of a table lacks are added at its end. Rows are kept. A
        /// failure is logged, not thrown.
        /// </summary>
        public void UpDataDB()
        {
            try
            {
                using (SQLiteConnection schema = new SQLiteConnection("Data Source=:memory:"))
                using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + SqlService.DBFile))
                {
                    schema.Open();
                    conn.Open();
                    Execute(schema, CreateDBService.ReadSchema());
                    foreach (string[] table in Query(schema, "select name, sql from sqlite_master where type = 'table' and name not like 'sqlite%'", null))
                    {
                        List<string[]> columns = Query(conn, "select name from pragma_table_info(@table)", table[0]);
                        if (columns.Count == 0)
                        {
                            Execute(conn, table[1]);
                            NLogger.LogSysInfo("升级本地数据库: 新建表" + table[0], "");
                            continue;
                        }
                        foreach (string[] column in Query(schema, "select name, type, dflt_value from pragma_table_info(@table)", table[0]))
                        {
                            if (!columns.Any(c => string.Equals(c[0], column[0], StringComparison.OrdinalIgnoreCase)))
                            {
                                Execute(conn, $"alter table \"{table[0]}\" add column \"{column[0]}\" {column[1]}" + (column[2] == "" ? "" : " default " + column[2]));
                                NLogger.LogSysInfo("升级本地数据库: 表" + table[0] + "新增列" + column[0], "");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "升级本地数据库失败");
            }
        }

        private static void Execute(SQLiteConnection conn, string sql)
        {
            using (SQLiteCommand command = new SQLiteCommand(sql, conn))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Every row as the text of its columns; a NULL gives an empty string.
        /// </summary>
        private static List<string[]> Query(SQLiteConnection conn, string sql, string table)
        {
            List<string[]> rows = new List<string[]>();
            using (SQLiteCommand command = new SQLiteCommand(sql, conn))
            {
                if (table != null)
                {
                    command.Parameters.AddWithValue("@table", table);
                }
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string[] row = new string[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                        {
                            row[i] = reader[i].ToString();
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }
    }
}
