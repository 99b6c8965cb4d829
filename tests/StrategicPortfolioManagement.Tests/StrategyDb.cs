using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using GALRONOR.DBAccess;

namespace StrategicPortfolioManagement.Tests
{
    /// <summary>
    /// The strategy tables of the test database, and a strategy saved in them. The database
    /// starts empty in every run: command ids and request ids start again with each process.
    /// </summary>
    internal static class StrategyDb
    {
        private static bool emptied;

        public static void CreateSchema()
        {
            if (!emptied)
            {
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "galronor-tests.db"));
                emptied = true;
            }
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GALRONOR.DBAccess.sql"));
            using (var cnn = new SQLiteConnection(ConfigurationManager.ConnectionStrings["DefaultDB"].ConnectionString))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(schema, cnn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public static int SaveStrategy(string client)
        {
            CreateSchema();
            return ClientStrategyCRUD.saveStrategy(new Strategy
            {
                client_id = client, strategy_name = "covered call", order_quantity = 1, sort = 1,
                strategic_expire_date = DateTime.Today.AddDays(30), create_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            });
        }
    }
}
