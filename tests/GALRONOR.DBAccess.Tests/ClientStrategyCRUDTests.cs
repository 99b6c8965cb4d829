using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using GALRONOR.DBAccess;
using Xunit;

namespace GALRONOR.DBAccess.Tests
{
    [Collection("DefaultDB")]
    public class ClientStrategyCRUDTests
    {
        private readonly string client = Guid.NewGuid().ToString("N");

        public ClientStrategyCRUDTests()
        {
            CreateSchema();
        }

        internal static void CreateSchema()
        {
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

        private int SaveStrategy(string name, DateTime expire)
        {
            return ClientStrategyCRUD.saveStrategy(new Strategy
            {
                client_id = client, strategy_name = name, order_quantity = 2, sort = 1,
                strategic_expire_date = expire, create_time = "2024-01-02 09:30:00", d_riskFreeRate = 0.03
            });
        }

        [Fact]
        public void StrategyWithRecordAndHedgeIsReadBack()
        {
            int id = SaveStrategy("bull call", DateTime.Today.AddDays(30));
            int recordId = ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord
            {
                strategy_id = id, option_code = "10005001", entrust_bs = 1, theory_hold_amount = 2, opt_cost_price = 0.12, entrust_token = "T1"
            });
            ClientStrategyCRUD.saveStrategyRecordHedge(new StrategyRecordHedge
            {
                strategy_id = id, option_code = "510050", theory_hold_amount = 100, entrust_token = "H1"
            });

            Strategy strategy = ClientStrategyCRUD.LoadStrategyList(client).Find(s => s.strategy_id == id);
            Assert.Equal("bull call", strategy.strategy_name);
            Assert.Equal(DateTime.Today.AddDays(30), strategy.strategic_expire_date);
            Assert.Equal(0.03, strategy.d_riskFreeRate);
            Assert.Equal(1, ClientStrategyCRUD.LoadStrategyListCount(client));
            StrategyRecord record = Assert.Single(ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(id));
            Assert.Equal(recordId, record.record_id);
            Assert.Equal("10005001", record.option_code);
            Assert.Equal(0.12, record.opt_cost_price);
            Assert.Equal("510050", ClientStrategyCRUD.SelectStrategyRecordHedgesByEntrustToken("H1").option_code);
        }

        [Fact]
        public void FillsAverageTheCostAndACompletedHedgeIsDeleted()
        {
            int id = SaveStrategy("hedge", DateTime.Today);
            string token = client + "-fill";
            ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord
            {
                strategy_id = id, option_code = "10005002", theory_hold_amount = 10, choose_hold_amount = 4, opt_cost_price = 1.5, entrust_token = token
            });
            int hedgeId = ClientStrategyCRUD.saveStrategyRecordHedge(new StrategyRecordHedge
            {
                strategy_id = id, option_code = "510050", theory_hold_amount = 15, choose_hold_amount = 10, opt_cost_price = 2.0, entrust_token = token
            });

            ClientStrategyCRUD.UpdateChooseHoldAmountByEntrustToken(new StrategyRecord { entrust_token = token, choose_hold_amount = 6, OptBusinessPrice = "2.0" });
            var hedgeFill = new StrategyRecordHedge { entrust_token = token, choose_hold_amount = 5, OptBusinessPrice = "2.6" };
            ClientStrategyCRUD.UpdateChooseHoldAmountHedgeByEntrustToken(hedgeFill);
            ClientStrategyCRUD.UpdateAndDeleteChooseHoldAmountHedgeByEntrustToken(hedgeFill);

            StrategyRecord record = ClientStrategyCRUD.SelectStrategyRecordsByEntrustToken(token);
            Assert.Equal(10, record.choose_hold_amount);
            Assert.Equal(1.8, record.opt_cost_price, 6);
            StrategyRecordHedge hedge = ClientStrategyCRUD.SelectStrategyRecordHedgeByRecordId(hedgeId);
            Assert.Equal(15, hedge.choose_hold_amount);
            Assert.Equal(2.2, hedge.opt_cost_price, 6);
            Assert.Equal(-1, hedge.is_deleted);
            Assert.Null(ClientStrategyCRUD.SelectStrategyRecordHedgesByEntrustToken(token));
        }

        [Fact]
        public void DeletedAndExpiredStrategiesAreNotListed()
        {
            int live = SaveStrategy("live", DateTime.Today);
            SaveStrategy("expired", DateTime.Today.AddDays(-1));
            int deleted = SaveStrategy("deleted", DateTime.Today.AddDays(5));
            ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = deleted, option_code = "10005003" });

            ClientStrategyCRUD.deleteStrategy(deleted);

            Strategy only = Assert.Single(ClientStrategyCRUD.LoadStrategyList(client));
            Assert.Equal(live, only.strategy_id);
            Assert.Empty(ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(deleted));
            Assert.Throws<InvalidOperationException>(() => ClientStrategyCRUD.SelectStrategyByStrategyId(deleted));
        }

        [Fact]
        public void PagesFollowTheSortOrder()
        {
            for (int i = 1; i <= 5; i++)
            {
                ClientStrategyCRUD.saveStrategy(new Strategy { client_id = client, strategy_name = "s" + i, sort = i, strategic_expire_date = DateTime.Today });
            }

            List<Strategy> page = ClientStrategyCRUD.LoadStrategyListByPage(client, 1, 2);

            Assert.Equal(new[] { "s4", "s3" }, page.ConvertAll(s => s.strategy_name));
        }
    }
}
