using Prironor.DataModel.UserComb.Spread;
using Xunit;

namespace Prironor.DataModel.Tests
{
    public class SpreadCalcCompilerTests
    {
        [Fact]
        public void CompilesAFormulaAndRunsItOnTheLegPrices()
        {
            IUserCombSpreadCalc calc;
            string error;

            bool ok = new SpreadCalcCompiler().Compile("return 2 * p1 - p2;", out calc, out error);

            Assert.True(ok, error);
            Assert.Equal(13, calc.Calculate(10, 7), 6);
        }

        [Fact]
        public void AFormulaThatDoesNotCompileIsReportedWithTheCompilerErrors()
        {
            IUserCombSpreadCalc calc;
            string error;

            bool ok = new SpreadCalcCompiler().Compile("return p1 -;", out calc, out error);

            Assert.False(ok);
            Assert.Null(calc);
            Assert.False(string.IsNullOrEmpty(error));
        }
    }
}
