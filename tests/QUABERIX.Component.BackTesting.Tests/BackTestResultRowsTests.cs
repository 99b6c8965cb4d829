using System;
using System.IO;
using System.Linq;
using System.Threading;
using QUABERIX.Core;
using QUABERIX.Engine.BackTesting;
using QUABERIX.Engine.BackTesting.Fly.Tests;
using Xunit;

namespace QUABERIX.Component.BackTesting.Tests
{
    public class BackTestResultRowsTests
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

        static BackTestResultRowsTests()
        {
            Engines.Ensure();
        }

        public BackTestResultRowsTests()
        {
            // The local engine's price files live in data/ under its account folder.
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

        [Fact]
        public void FinishedBacktestGivesHoldingAndTradeRows()
        {
            var info = new StrategyInfo
            {
                StrategyEngine = "Fly",
                StrategyName = "two lots",
                StrategyContent = Strategy,
                StartDate = new DateTime(2020, 1, 1),
                EndDate = new DateTime(2020, 1, 31),
                StartBalance = "100000",
                Frequency = "D"
            };
            // A run of its own, as a strategy document starts one.
            var engine = StrategyEngineManager.GetEngine(info.StrategyEngine).CreateInstance();
            ResultMessage result = null;
            var done = new ManualResetEventSlim();
            engine.ResultEvent += (s, r) => { result = r; done.Set(); };

            Assert.True(engine.StartBacktest(info));

            Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "no result");
            Assert.Equal(4, result.Details.Count);

            // Holdings of the last day: 100 left, bought at 10.50 plus 0.63 commission for 200.
            var holding = Assert.Single(result.Details.Last().Positions.Select(p => HoldingDetailModel.GetHoldingDetailModel(p)));
            Assert.Equal(Code, holding.StockCode);
            Assert.Equal(100, holding.Holding);
            Assert.Equal(11.50m, holding.LastPrice);
            Assert.Equal(10.50315m, holding.OpenAvgPrice);
            Assert.Equal(1150m, holding.MarketValue);
            Assert.Equal(99.685m, holding.AccumulatedEarning);

            // Trades of the whole run, one per order.
            var trades = result.Details.SelectMany(d => d.Transactions ?? new TransactionInfo[0]).Select(TradeDetailModel.GetTradeDetailModel).ToList();
            Assert.Equal(2, trades.Count);
            var sell = trades[1];
            Assert.Equal("2020-01-06", sell.Date);
            Assert.Equal("15:00:00", sell.Time);
            Assert.Equal(Code, sell.StockCode);
            Assert.Equal(100m, sell.Amount);
            Assert.Equal(12.00m, sell.Price);
            Assert.Equal(0.36m, sell.Fee);
        }

        [Fact]
        public void MonthReturnIsSplitIntoYearAndMonth()
        {
            var month = MonthReturnModel.GetMonthReturnModel(new MonthReturnInfo { Month = "2020-03", Rate = -0.0523 });

            Assert.Equal(2020, month.Year);
            Assert.Equal(3, month.Month);
            Assert.Equal(-0.0523, month.Rate);
        }

        [Fact]
        public void ShortFuturesHoldingEarnsWhenThePriceFalls()
        {
            var position = new PositionInfo
            {
                StockCode = "IF2003.CFX", Side = "-1", HoldAmount = 2, LastPrice = 3900, CostBasis = 4000,
                LongCostBasis = 3950, ShortCostBasis = 4010, ContractMultiplier = 300
            };

            var row = HoldingDetailModel.GetHoldingDetailModel(position, true);

            Assert.Equal("做空", row.Side);
            Assert.Equal(4010m, row.OpenAvgPrice);
            Assert.Equal(60000m, row.AccumulatedEarning);
            Assert.Equal(2340000m, row.MarketValue);
        }

        [Fact]
        public void TradeSideAndDirectionFollowTheirCodes()
        {
            // Direction "0" reads the side as it stands, any other direction reverses it.
            Assert.Equal("买入", HoldingDetailModel.GetReadableTradeSide("1", "0"));
            Assert.Equal("卖出", HoldingDetailModel.GetReadableTradeSide("1", "D"));
            Assert.Equal("-", HoldingDetailModel.GetReadableTradeSide(null, "0"));
            // "D" and "P" sell; sides "6" and "7" decide by the trade side instead.
            Assert.Equal("卖", TradeDetailModel.GetReadableTradeDirection("P", null, "-"));
            Assert.Equal("买", TradeDetailModel.GetReadableTradeDirection("O", null, "-"));
            Assert.Equal("卖", TradeDetailModel.GetReadableTradeDirection("O", "2", "6"));
            Assert.Equal("买", TradeDetailModel.GetReadableTradeDirection("D", "2", "7"));
        }
    }

    /// <summary>
    /// The engines the documents run on: the local engine on the embedded Python, and the default
    /// manager that keeps strategies in the program's Strategies folder.
    /// </summary>
    internal static class Engines
    {
        private static readonly object Sync = new object();

        public static void Ensure()
        {
            PythonSetup.Ensure();
            // Read once, when the engine registry is first used.
            QuaberixContext.SetConfig("AvailableStrategyEngines", "Default,Fly");
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Strategies"));
            // The engine of the document tests, registered before any test of either class runs.
            lock (Sync)
            {
                if (StrategyEngineManager.GetEngine(InstantEngine.Key) == null)
                {
                    StrategyEngineManager.RegisterEngine(new StrategyEngineInfo
                    {
                        Name = InstantEngine.Key,
                        StrategyEngineModule = new ModuleInfo { DllName = typeof(InstantEngine).Assembly.Location, ClassName = typeof(InstantEngine).FullName }
                    });
                }
            }
        }
    }
}
