using System;
using System.Data.SQLite;
using System.IO;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;

namespace Prironor.Persistence
{
    /// <summary>
    /// 创建本地数据库
    /// </summary>
    public class CreateDBService
    {
        /// <summary>
        /// 数据库结构文件，随程序发布在程序目录下
        /// </summary>
        public const string SchemaFile = "protQuoteData.sql";

        /// <summary>
        /// Creates the database file with every table of the schema. A failure is logged, not
        /// thrown; the caller looks for the file afterwards.
        /// </summary>
        public void CreateDB()
        {
            try
            {
                string schema = ReadSchema();
                Directory.CreateDirectory(Path.GetDirectoryName(SqlService.DBFile));
                using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + SqlService.DBFile))
                using (SQLiteCommand command = new SQLiteCommand(schema, conn))
                {
                    conn.Open();
                    command.ExecuteNonQuery();
                }
                NLogger.LogSysInfo("创建本地数据库" + SqlService.DBFile, "");
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "创建本地数据库失败");
            }
        }

        internal static string ReadSchema()
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SchemaFile));
        }
    }
}
