using System.Collections.Generic;
using System.IO;
using System.Linq;
using QUABERIX.Engine.QFormula;
using Xunit;
using ChartFormula = ModulusFE.Indicators.QFormula;

namespace QUABERIX.Component.Quote.Tests
{
    public class FormulaIndicatorTests
    {
        // The K-line chart's engine reads the definitions in the Formula folder beside the chart library and is handed to
        // the library (StockChartHelper.InitQFormulaEngine); an indicator computes its formula with the engine the library
        // holds and the formula's own parameters (Indicator.Calculate). The chart and the helper are WPF types Mono
        // cannot load, so their calls are made here as they make them.
        [Fact]
        public void MaOnThePricePanelAndMacdInItsOwnComputeFromTheDefinitionsBesideTheChartLibrary()
        {
            string rootdir = Path.Combine(Path.GetDirectoryName(typeof(ChartFormula).Assembly.Location), "Formula");
            var engine = new QFormulaEngine();
            engine.InitFormulaFunctionFromFile(Path.Combine(rootdir, "QFunctions.xml"));
            engine.InitFormulaIndexFromFile(Path.Combine(rootdir, "IndexCondition.xml"));
            ChartFormula.SetFormulaEngine(engine);

            // ApplyQFormulaIndicator puts a main-chart formula on the price panel and any other in a panel of its own.
            var index = engine.GetFormulaIndexRoot().Index.Items;
            Assert.True(index.Single(i => i.Name == "MA").IsMainChart);
            Assert.False(index.Single(i => i.Name == "MACD").IsMainChart);

            var bars = new Dictionary<string, double[]> { { QFormulaEngine.DATAKEY_CLOSE, new double[] { 10, 20, 30, 40, 50 } } };
            var ma = ChartFormula.Engine.CalcFormula("MA", ChartFormula.Engine.GetParamByName("MA"), bars);
            var macd = ChartFormula.Engine.CalcFormula("MACD", ChartFormula.Engine.GetParamByName("MACD"), bars);

            // MA1 = MA(CLOSE,5); on the second bar EMA12 = 150/13 and EMA26 = 290/27, so DIF = 280/351,
            // DEA = EMA(DIF,9) = 56/351 and MACD = (DIF-DEA)*2 = 448/351.
            Assert.Equal(30, ma["MA1"][4]);
            Assert.Equal(280.0 / 351, macd["DIF"][1], 10);
            Assert.Equal(448.0 / 351, macd["MACD"][1], 10);
        }
    }
}
