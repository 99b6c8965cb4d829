using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;
using Prironor.Persistence.Database.SqlLite;
using Xunit;

namespace Prironor.Persistence.Tests
{
    [Collection("LocalDb")]
    public class DatabaseTests : IDisposable
    {
        private readonly string oldDir = Environment.CurrentDirectory;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "db-" + Guid.NewGuid().ToString("N"));

        public DatabaseTests()
        {
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDir;
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        private static List<string> Names(string sql)
        {
            List<string> names = new List<string>();
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + SqlService.DBFile))
            using (SQLiteCommand command = new SQLiteCommand(sql, conn))
            {
                conn.Open();
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        names.Add(reader[0].ToString());
                    }
                }
            }
            return names;
        }

        [Fact]
        public void TheDatabaseIsCreatedWithEveryTableOfTheSchemaAndTheUpgradeKeepsIt()
        {
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CreateDBService.SchemaFile));

            new CreateDBService().CreateDB();
            UpDataDBService.GetInstance().UpDataDB();

            Assert.Equal(Regex.Matches(schema, "CREATE TABLE").Count, Names("select name from sqlite_master where type = 'table' and name not like 'sqlite%'").Count);
            Assert.Equal(22, Names("select name from pragma_table_info('KLineInfo')").Count);
        }

        [Fact]
        public void AnOlderDatabaseGetsItsMissingTablesAndColumnsAndKeepsItsRows()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SqlService.DBFile));
            Names("create table userCombPageHQ (pageID INTEGER, localID INTEGER, exchangeType TEXT, code TEXT); insert into userCombPageHQ values (1, 2, 'F3', 'IF2406'); select 1");

            UpDataDBService.GetInstance().UpDataDB();

            Assert.Equal(new[] { "pageID", "localID", "exchangeType", "code", "displayIndex" }, Names("select name from pragma_table_info('userCombPageHQ')"));
            Assert.Equal(new[] { "IF2406" }, Names("select code from userCombPageHQ"));
            Assert.Contains("KLineInfo", Names("select name from sqlite_master"));
        }

        [Fact]
        public void WithoutTheSchemaNoDatabaseIsCreated()
        {
            string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CreateDBService.SchemaFile);
            File.Move(schema, schema + ".away");
            try
            {
                new CreateDBService().CreateDB();
            }
            finally
            {
                File.Move(schema + ".away", schema);
            }

            Assert.False(File.Exists(SqlService.DBFile));
        }
    }
}
