using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QUABERIX.Engine.QFormula;
using Xunit;

namespace QUABERIX.Engine.QFormula.Tests
{
    public class QFormulaEngineTests
    {
        private static readonly double N = double.NaN;

        private static Dictionary<string, double[]> Bars(params double[] close)
        {
            return new Dictionary<string, double[]> { { QFormulaEngine.DATAKEY_CLOSE, close } };
        }

        [Fact]
        public void ReadsTheShippedFunctionList()
        {
            var engine = new QFormulaEngine();
            engine.InitFormulaFunctionFromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QFormulaFunctionConfig.xml"));

            var group = engine.GetFormulaFunctionRoot().FunctionTypes.Single(t => t.Name == "引用函数");
            var ma = group.Functions.Single(f => f.Name == "MA").Item;
            Assert.Equal("MA(X,N)", ma.Usage);
        }

        [Fact]
        public void ReadsTheShippedIndexAndIndicatorSettings()
        {
            var engine = new QFormulaEngine();

            Assert.Equal(new[] { "MA", "BOLL", "VOL", "MACD", "KDJ", "SAR" }, engine.GetAllFormulaIndex().Select(i => i.Name));
            Assert.True(engine.GetAllFormulaIndex().Single(i => i.Name == "BOLL").IsMainChart);
            Assert.Equal(new[] { "MA1", "MA2", "MA3" }, engine.GetIndicatorItemByName("MA").Params.Select(p => p.Name));
            Assert.Null(engine.GetIndicatorItemByName("KDJ"));
        }

        [Fact]
        public void FindsAFormulaWithItsParametersAndQuoteFields()
        {
            var engine = new QFormulaEngine();
            engine.InitFormulaIndexFromXml(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "index.xml")));

            Assert.Equal(6, engine.GetFormulaCount());
            Assert.Equal(3, engine.GetParamLengthByName("MACD"));
            Assert.Equal(new Dictionary<string, double> { { "SHORT", 12 }, { "LONG", 26 }, { "MID", 9 } }, engine.GetParamByName("MACD"));
            Assert.Equal(QuoteDataType.DATATYPE_HIGH | QuoteDataType.DATATYPE_LOW | QuoteDataType.DATATYPE_CLOSE, engine.GetDataTypeByName("KDJ"));
        }

        [Fact]
        public void ComputesAFormulaOverBarsWithNoValueBeforeTheWindowFills()
        {
            var engine = new QFormulaEngine();

            var result = engine.CalcFormula("MA", new Dictionary<string, double> { { "N1", 2 }, { "N2", 3 }, { "N3", 4 } }, Bars(1, 2, 3, 4));

            Assert.Equal(new[] { N, 1.5, 2.5, 3.5 }, result["MA1"]);
            Assert.Equal(new[] { N, N, 2, 3 }, result["MA2"]);
            Assert.Equal(new[] { N, N, N, 2.5 }, result["MA3"]);
        }

        [Fact]
        public void ReturnsOnlyOutputLinesNotIntermediateValues()
        {
            var engine = new QFormulaEngine();
            var data = new Dictionary<string, double[]>
            {
                { QFormulaEngine.DATAKEY_HIGH, new double[] { 10, 12 } },
                { QFormulaEngine.DATAKEY_LOW, new double[] { 8, 9 } },
                { QFormulaEngine.DATAKEY_CLOSE, new double[] { 9, 12 } },
            };

            var result = engine.CalcFormula("KDJ", new Dictionary<string, double>(), data);

            Assert.Equal(new[] { "K", "D", "J" }, result.Keys);
            // RSV is 50 then 100; K = SMA(RSV,3,1) starts at 50 and moves a third of the way.
            Assert.Equal(50, result["K"][0]);
            Assert.Equal(200.0 / 3, result["K"][1], 10);
        }

        [Fact]
        public void SarRisesFromTheFirstLowAcceleratesAndTurnsAtTheHighestHigh()
        {
            var engine = new QFormulaEngine();
            var data = new Dictionary<string, double[]>
            {
                { QFormulaEngine.DATAKEY_HIGH, new double[] { 10, 11, 12, 12.5, 11 } },
                { QFormulaEngine.DATAKEY_LOW, new double[] { 9, 9.5, 10.5, 11, 9 } },
            };

            var result = engine.CalcFormula("SAR", engine.GetParamByName("SAR"), data);

            // Rising from low 9: 9+0.02*(10-9) and 9+0.04*(11-9) stay at the low 9 of the last two bars; then
            // 9+0.06*(12-9) = 9.18; on the last bar 9.18+0.08*(12.5-9.18) = 9.4456 is crossed by low 9, so it turns to 12.5.
            Assert.Equal(new[] { N, 9, 9, 9.18, 12.5 }, result["SAR"].Select(v => Math.Round(v, 10)));
        }

        [Fact]
        public void SetMarginKeysLinesByParameterValueAndSeparatesEqualOnes()
        {
            var engine = new QFormulaEngine();
            var item = new IndexItem
            {
                Name = "SetMargin",
                Content = "UP:CLOSE+P1;DOWN:CLOSE-P2;",
                Params = new List<Param> { new Param { Name = "P1", Default = 5 }, new Param { Name = "P2", Default = 5 } },
            };
            engine.InitFormulaIndexFromObject(new FormulaIndexRoot { Index = new Index { Items = new List<IndexItem> { item } } });

            var result = engine.CalcFormula("SetMargin", new Dictionary<string, double> { { "P1", 5 }, { "P2", 5 } }, Bars(10));

            Assert.Equal(new[] { 15.0 }, result["SetMargin5"]);
            Assert.Equal(new[] { 5.0 }, result["_SetMargin5"]);
        }

        [Fact]
        public void AnUnknownFormulaNameCannotBeComputed()
        {
            var engine = new QFormulaEngine();

            var ex = Assert.Throws<ApplicationException>(() => engine.CalcFormula("NOPE", new Dictionary<string, double>(), Bars(1)));
            Assert.Contains("NOPE", ex.Message);
        }

        [Fact]
        public void AFormulaThatDoesNotCompileFailsAgainOnTheNextRead()
        {
            var engine = new QFormulaEngine();
            var item = new IndexItem { Name = "BROKEN", Content = "BROKEN:MA(CLOSE,5", Params = new List<Param>() };
            engine.InitFormulaIndexFromObject(new FormulaIndexRoot { Index = new Index { Items = new List<IndexItem> { item } } });

            Assert.Throws<ApplicationException>(() => engine.GetDataTypeByName("BROKEN"));
            Assert.Throws<ApplicationException>(() => engine.GetDataTypeByName("BROKEN"));
        }

        [Fact]
        public void TestFormulaAcceptsAValidFormula()
        {
            var engine = new QFormulaEngine();
            var item = new IndexItem { Name = "UPDAYS", Content = "X:=CLOSE>REF(CLOSE,1);\nUPDAYS:SUM(X,N);", Params = new List<Param> { new Param { Name = "N", Default = 5 } } };

            Assert.Equal(0, engine.TestFormula(item).Item1);
        }

        [Fact]
        public void TestFormulaReportsSyntaxErrorsAndUnknownNames()
        {
            var engine = new QFormulaEngine();
            var broken = new IndexItem { Name = "A", Content = "A:MA(CLOSE,5", Params = new List<Param>() };
            var unknown = new IndexItem { Name = "B", Content = "B:MA(CLOSE,M);", Params = new List<Param>() };

            Assert.Equal(-1, engine.TestFormula(broken).Item1);
            var result = engine.TestFormula(unknown);
            Assert.NotEqual(0, result.Item1);
            Assert.Contains("M", result.Item2);
        }
    }
}
