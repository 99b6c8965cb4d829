using Xunit;

namespace CommonDataInterfaceCenter.Tests
{
    public class BsModelTests
    {
        [Fact]
        public void AYearAtTheMoneyOptionIsPricedWithItsGreeksAndItsVolatilityIsFoundAgain()
        {
            // S = K = 100, r = 5%, volatility 20%, one year, no dividend: d1 = 0.35, d2 = 0.15.
            Assert.Equal(10.4506, BsModel.OptionPriceCall(100, 100, 0.05, 0.2, 1, 0), 4);
            Assert.Equal(5.5735, BsModel.OptionPricePut(100, 100, 0.05, 0.2, 1, 0), 4);
            Assert.Equal(0.6368, BsModel.CalcDeltaCall(100, 100, 0.05, 0.2, 1, 0), 4);
            Assert.Equal(-0.3632, BsModel.CalcDeltaPut(100, 100, 0.05, 0.2, 1, 0), 4);
            Assert.Equal(0.018762, BsModel.CalcGamMaCall(100, 100, 0.05, 0.2, 1, 0), 6);
            // Vega per 1% of volatility, theta per calendar day.
            Assert.Equal(0.3752, BsModel.CalcVegaCall(100, 100, 0.05, 0.2, 1, 0), 4);
            Assert.Equal(-6.4140 / 365, BsModel.CalcThetaCall(100, 100, 0.05, 0.2, 1, 0), 5);

            Assert.Equal(0.2, BsModel.InverseVolCall(100, 100, 0.05, 1, 10.4506, 3, 0.0001, 0), 4);
            Assert.Equal(0.2, BsModel.InverseVolPut(100, 100, 0.05, 1, 5.5735, 3, 0.0001, 0), 4);
        }
    }
}
