using System;
using System.IO;
using System.Linq;
using System.Threading;
using QUABERIX.Core;
using Xunit;

namespace QUABERIX.Engine.BackTesting.Tests
{
    /// <summary>
    /// Back-tests on the engines as the registry loads them from the AvailableStrategyEngines setting, each run on an
    /// instance of its own as a strategy document starts one.
    /// </summary>
    public class EngineRunTests
    {
        // Buys A on the first day and B on the second, sells A on the fourth.
        private const string Strategy =
            "def initialize(context):\n" +
            "    set_universe(['600570.SS', '000001.SZ'])\n" +
            "    set_benchmark('000300.SS')\n" +
            "    context.day = 0\n" +
            "\n" +
            "def handle_data(context, data):\n" +
            "    context.day += 1\n" +
            "    if context.day == 1:\n" +
            "        order('600570.SS', 1000)\n" +
            "    elif context.day == 2:\n" +
            "        order('000001.SZ', 500)\n" +
            "    elif context.day == 4:\n" +
            "        order('600570.SS', -1000)\n";

        static EngineRunTests()
        {
            // The same list as StrategyEngineManagerTests: the registry reads it once, when first used.
            Fly.Tests.PythonSetup.Ensure();
            QuaberixContext.SetConfig("AvailableStrategyEngines", "Default,Fly,Lean,FlyServer,IQEngine");
        }

        public EngineRunTests()
        {
            // The engines' price files live in data/ under the local engine's account folder.
            var data = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "account\\21", "data")).FullName;
            var days = new[] { "20200102", "20200103", "20200106", "20200107", "20200108" };
            Write(data, "600570.SS", days, 10.00, 10.00, 10.50, 9.80, 10.80, 10.60);
            Write(data, "000001.SZ", days, 20.00, 20.00, 19.80, 19.60, 20.10, 20.60);
            Write(data, "000300.SS", days, 4000, 4040, 4020, 3980, 4100, 4080);
        }

        // The first price is the first day's open, the others are the days' closes.
        private static void Write(string folder, string code, string[] days, double open, params double[] closes)
        {
            File.WriteAllLines(Path.Combine(folder, code + ".csv"), new[] { "date,open,high,low,close,volume" }
                .Concat(days.Select((d, i) => $"{d},{(i == 0 ? open : closes[i - 1])},{closes[i] + 1},{closes[i] - 1},{closes[i]},1000")));
        }

        private static ResultMessage Run(StrategyInfo strategy)
        {
            var engine = StrategyEngineManager.GetEngine(strategy.StrategyEngine).CreateInstance();
            ResultMessage result = null;
            var done = new ManualResetEventSlim();
            engine.ResultEvent += (s, r) => { result = r; done.Set(); };
            Assert.True(engine.StartBacktest(strategy));
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "no result");
            return result;
        }

        private static StrategyInfo NewStrategy(string engine)
        {
            return new StrategyInfo
            {
                StrategyEngine = engine, StrategyName = "two codes", StrategyContent = Strategy, StartDate = new DateTime(2020, 1, 1),
                EndDate = new DateTime(2020, 1, 31), StartBalance = "100000", Frequency = "daily", Benchmark = "000300.SS"
            };
        }

        // Values by hand: 100000 -> 99997 -> 100494.03 -> 99694.03 -> 100940.79 -> 101190.79 (0.03% commission),
        // the benchmark from its first open 4000 to its last close 4080.
        private static void AssertFigures(ResultMessage result)
        {
            Assert.Equal(5, result.Details.Count);
            Assert.Equal(3, result.Details.Sum(d => d.Transactions.Length));
            var last = result.Details.Last();
            Assert.Equal(0.011908, last.AlgorithmPeriodReturn, 6);
            Assert.Equal(0.007961, last.MaxDrawdown, 6);
            Assert.Equal(5.0981, last.Sharpe, 4);
            Assert.Equal(0.3452, last.Beta, 4);
        }

        [Fact]
        public void FlyRunsAStrategyOverTwoCodesWithItsRiskFigures()
        {
            var result = Run(NewStrategy("Fly"));

            AssertFigures(result);
            Assert.Equal(0.02, result.Details.Last().BenchmarkPeriodReturn, 6);
        }

        [Fact]
        public void IQEngineSavesListsAndRunsAStrategy()
        {
            var strategy = NewStrategy("IQEngine");

            var id = StrategyEngineManager.SaveStrategy(strategy);

            Assert.Contains(StrategyEngineManager.GetStrategies("IQEngine"), s => s.StrategyId == id);
            var result = Run(StrategyEngineManager.GetStrategy("IQEngine", id));
            Assert.False(result.HasError, result.Error);
            AssertFigures(result);
            StrategyEngineManager.DeleteStrategy(strategy);
        }
    }
}
