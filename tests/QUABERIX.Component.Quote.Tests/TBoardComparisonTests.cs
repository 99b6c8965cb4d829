using System;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.DAL.OptionCalc;
using Xunit;

namespace QUABERIX.Component.Quote.Tests
{
    public class TBoardComparisonTests
    {
        // The calculator is created the way the option row model creates it.
        private static IOptionCalc Calculator(PricingModel model)
        {
            var calc = (IOptionCalc)Activator.CreateInstance(GetOptionCalc.OptionCalcType);
            calc.SetPricingModel(GetOptionCalc.GetOptionPricoing(model));
            return calc;
        }

        [Fact]
        public void AKnownEuropeanCallIsPricedAndItsImpliedVolatilityRecovered()
        {
            var calc = Calculator(PricingModel.BSM);

            double price = calc.GetTheroeticalPrice(100, 100, 0.05, 0, 0.2, 1, OptionType.CALL);
            double iv = calc.GetIV(price, 100, 100, 0.05, 0, 1, OptionType.CALL, 1e-7);

            Assert.Equal(10.4506, price, 4);
            Assert.Equal(0.2, iv, 6);
            Assert.Equal(ErrorType.NO_ERR, calc.Error);
        }

        [Fact]
        public void AnAmericanPutIsWorthAtLeastItsEuropeanValueAndRoundTrips()
        {
            var calc = Calculator(PricingModel.BAW);

            double american = calc.GetTheroeticalPrice(95, 100, 0.1, 0, 0.25, 0.5, OptionType.PUT, 1e-8);
            double european = Calculator(PricingModel.BSM).GetTheroeticalPrice(95, 100, 0.1, 0, 0.25, 0.5, OptionType.PUT);
            double iv = calc.GetIV(american, 95, 100, 0.1, 0, 0.5, OptionType.PUT, 1e-8);

            Assert.True(american > european);
            Assert.True(american >= calc.GetInnerValue(95, 100, OptionType.PUT));
            Assert.Equal(0.25, iv, 5);
        }

        [Fact]
        public void APriceBelowTheIntrinsicValueHasNoImpliedVolatility()
        {
            var calc = Calculator(PricingModel.BSM);

            double iv = calc.GetIV(5, 90, 100, 0.05, 0, 0.5, OptionType.PUT, 1e-6);

            Assert.True(double.IsNaN(iv));
            Assert.Equal(ErrorType.INVALID_OPTION_PRICE, calc.Error);
        }

        private static OptionCodeModel Option(int precision)
        {
            return new OptionCodeModel { Snapshot = new QuoteSnapshot { MarketInfo = new MarketInfo { PricePrecision = precision } } };
        }

        [Fact]
        public void TheGreeksAndPricesOfAnOptionShowThePrecisionsDecimals()
        {
            var option = Option(4);

            option.Delta = 0.52345;
            option.Theta = -0.01234;
            option.TheoreticPrice = 0.1;

            Assert.Equal("0.5235", option.StrDelta);
            Assert.Equal("-0.0123", option.StrTheta);
            Assert.Equal("0.1000", option.StrTheoreticPrice);
        }

        [Fact]
        public void AMissingTimeValueShowsThePlaceholder()
        {
            var option = Option(2);

            option.TimePrice = double.NaN;

            Assert.Equal("--", option.StrTimePrice);
        }
    }
}
