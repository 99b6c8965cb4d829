using System;
using QUABERIX.Engine.SpreadsFormula;
using Xunit;

namespace QUABERIX.Engine.SpreadsFormula.Tests
{
    public class SpreadsFormulaEngineTests
    {
        private static SpreadsFormulaEngine NewEngine()
        {
            var a = new SpreadsGroupInfo { SpreadsDivisor = 2 };
            a.Units.Add(new SpreadsUnit { StockCode = "600000", Weight = 2, OffSet = 5 });
            var b = new SpreadsGroupInfo();
            b.Units.Add(new SpreadsUnit { StockCode = "600036" });
            var engine = new SpreadsFormulaEngine();
            engine.SetGroupInfo(a, b);
            return engine;
        }

        private static void Tick(SpreadsFormulaEngine engine, double priceA, double priceB, DateTime time)
        {
            engine.GroupA.UpdateUnit("600000", priceA, time);
            engine.GroupB.UpdateUnit("600036", priceB, time);
            engine.UpdateSpreadsList(engine.Calculate(), time);
        }

        [Fact]
        public void TicksInOneMinuteKeepOneRowWithTheLatestSpread()
        {
            var engine = NewEngine();
            Tick(engine, 10, 9, new DateTime(2024, 3, 1, 9, 31, 5));
            Tick(engine, 11, 9, new DateTime(2024, 3, 1, 9, 31, 47, 250));

            var row = Assert.Single(engine.SpreadsList);
            Assert.Equal(new DateTime(2024, 3, 1, 9, 31, 0), row.DateTime);
            Assert.Equal(2.05, row.Value.Value, 6);
        }

        [Fact]
        public void EachNewMinuteStartsARowAlsoAnHourLater()
        {
            var engine = NewEngine();
            Tick(engine, 10, 9, new DateTime(2024, 3, 1, 9, 31, 5));
            Tick(engine, 10, 8, new DateTime(2024, 3, 1, 9, 32, 0));
            Tick(engine, 10, 7, new DateTime(2024, 3, 1, 10, 32, 30));

            Assert.Equal(3, engine.SpreadsList.Count);
            Assert.Equal(new DateTime(2024, 3, 1, 10, 32, 0), engine.SpreadsList[2].DateTime);
            Assert.Equal(2.05, engine.SpreadsList[1].Value.Value, 6);
            Assert.Equal(3.05, engine.SpreadsList[2].Value.Value, 6);
        }

        [Fact]
        public void AGroupWithoutUnitsIsRefused()
        {
            var engine = new SpreadsFormulaEngine();
            engine.GroupA.Units.Add(new SpreadsUnit { StockCode = "600000", Price = 10 });

            var ex = Assert.Throws<Exception>(() => engine.Calculate());
            Assert.Contains("GroupB", ex.Message);
        }

        [Fact]
        public void AZeroDivisorGivesZeroSpread()
        {
            var engine = NewEngine();
            engine.GroupB.SpreadsDivisor = 0;

            Assert.Equal(0, engine.Calculate().Value);
        }
    }
}
