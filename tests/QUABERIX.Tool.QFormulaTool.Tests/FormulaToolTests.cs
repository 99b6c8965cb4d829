using System.Collections.Generic;
using System.Linq;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using Xunit;

namespace QUABERIX.Tool.QFormulaTool.Tests
{
    public class FormulaToolTests
    {
        [Fact]
        public void SavedCatalogueTravelsAsXmlThatTheEngineLoads()
        {
            var engine = new QFormulaEngine();
            var root = engine.GetFormulaIndexRoot();
            root.Index.Items.RemoveAll(i => i.Name == "KDJ");
            // A deletion hands listeners the reduced catalogue and no current formula.
            var args = new SaveFormulaEventArgs(root, null);

            var reader = new QFormulaEngine();
            reader.InitFormulaIndexFromXml(args.GetFormulaIndexRootXml());

            Assert.Equal(new[] { "MA", "BOLL", "VOL", "MACD", "SAR" }, reader.GetAllFormulaIndex().Select(i => i.Name));
            Assert.Equal(new Dictionary<string, double> { { "M", 20 } }, reader.GetParamByName("BOLL"));
        }

        [Fact]
        public void ParameterValueNotifiesOnlyWhenItChanges()
        {
            var param = new ParamModel("N", 5, 5, 250, 1);
            var changes = new List<string>();
            param.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            param.Value = 5;
            param.Value = 10;

            Assert.Equal(new[] { "Value" }, changes);
        }
    }
}
