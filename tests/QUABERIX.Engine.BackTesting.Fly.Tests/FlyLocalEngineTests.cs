using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace QUABERIX.Engine.BackTesting.Fly.Tests
{
    public class FlyLocalEngineTests
    {
        private const string Code = "600570.SS";

        // Buys two lots on the first bar and sells one on the third.
        private const string Strategy =
            "def initialize(context):\n" +
            "    set_universe('600570.SS')\n" +
            "    context.bars = 0\n" +
            "\n" +
            "def handle_data(context, data):\n" +
            "    context.bars += 1\n" +
            "    if context.bars == 1:\n" +
            "        order('600570.SS', 200)\n" +
            "    elif context.bars == 3:\n" +
            "        order('600570.SS', -100)\n" +
            "    log.info('close %.2f' % data['600570.SS']['close'])\n";

        public FlyLocalEngineTests()
        {
            PythonSetup.Ensure();
            // The engine's account folder is fixed; its price files live in data/ under it.
            var data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "account\\21", "data");
            Directory.CreateDirectory(data);
            File.WriteAllLines(Path.Combine(data, Code + ".csv"), new[]
            {
                "date,open,high,low,close,volume",
                "20200102,10.00,10.60,9.90,10.50,100000",
                "20200103,10.50,11.20,10.40,11.00,120000",
                "20200106,11.00,12.10,10.90,12.00,90000",
                "20200107,12.00,12.20,11.40,11.50,80000",
            });
        }

        private static StrategyInfo NewStrategy()
        {
            return new StrategyInfo
            {
                StrategyName = "two lots",
                StrategyContent = Strategy,
                StartDate = new DateTime(2020, 1, 1),
                EndDate = new DateTime(2020, 1, 31),
                StartBalance = "100000",
                Frequency = "1d"
            };
        }

        [Fact]
        public void BacktestReportsOrdersPositionsAndResult()
        {
            var engine = new FlyStrategyEngine();
            var logs = new List<string>();
            ResultMessage result = null;
            var done = new ManualResetEventSlim();
            engine.MessageEvent += (s, messages) => logs.AddRange(messages.OfType<LogMessage>().Select(m => m.Message));
            engine.ResultEvent += (s, r) => { result = r; done.Set(); };

            Assert.True(engine.StartBacktest(NewStrategy()));
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "no result");

            Assert.Equal(4, result.Details.Count);
            var first = result.Details[0];
            Assert.Equal(new DateTime(2020, 1, 2), first.DateTime);
            var buy = Assert.Single(first.Orders);
            Assert.Equal("buy", buy.OrderDirection);
            Assert.Equal(200, buy.OrderAmount);
            Assert.Equal(200, Assert.Single(first.Positions).HoldAmount);
            var sell = Assert.Single(result.Details[2].Transactions);
            Assert.Equal("sell", sell.BusinessDirection);
            Assert.Equal(12.00, sell.BusinessPrice);
            var last = Assert.Single(result.Details[3].Positions);
            Assert.Equal(Code, last.StockCode);
            Assert.Equal(100, last.HoldAmount);
            Assert.Equal(11.50, last.LastPrice);
            Assert.Contains(logs, l => l.Contains("close 11.50"));
            Assert.False(engine.IsRunning);
        }

        [Fact]
        public void BrokenStrategyEndsWithItsErrorInTheLog()
        {
            var engine = new FlyStrategyEngine();
            var logs = new List<string>();
            var done = new ManualResetEventSlim();
            engine.MessageEvent += (s, messages) => logs.AddRange(messages.OfType<LogMessage>().Select(m => m.Message));
            engine.ResultEvent += (s, r) => done.Set();
            var strategy = NewStrategy();
            strategy.StrategyContent = "def initialize(context):\n    set_universe('NOSUCH.SS')\n";

            Assert.True(engine.StartBacktest(strategy));
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "no result");

            Assert.Contains(logs, l => l.Contains("FileNotFoundError"));
        }

        [Fact]
        public void AnEngineThatNeverRanCanBeDisposed()
        {
            new FlyStrategyEngine().Dispose();
        }

        [Fact]
        public void ManagerSavesReadsAndDeletesStrategies()
        {
            var manager = new FlyStrategyManager();
            var strategy = NewStrategy();

            var id = manager.Save(strategy);
            var saved = manager.GetStrategy(id);

            Assert.Equal("two lots", saved.StrategyName);
            Assert.Equal(new DateTime(2020, 1, 31), saved.EndDate);
            Assert.Equal("Fly", saved.StrategyEngine);
            Assert.Contains(manager.GetStrategies(), s => s.StrategyId == id);
            manager.Delete(id);
            Assert.Null(manager.GetStrategy(id));
        }
    }
}
