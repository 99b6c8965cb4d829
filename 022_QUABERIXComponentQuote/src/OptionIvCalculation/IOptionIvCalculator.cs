/*
 * Declares one method that turns an option's price and market inputs into a value, using a pricing
 * model, a tolerance and an iteration cap defaulting to 500.
 */
namespace OptionIvCalculation
{
    using QUABERIX.Component.Quote.Common.DAL.OptionCalc;

    internal interface IOptionIvCalculator
    {
        // Methods
        double CalcIV(IOptionPricing pricing, double optionPrice, double underlyingPrice, double strikePrice, double timeToExpiry, double riskFreeRate, double dividendRate, OptionType optionType, double tolerance, int maxIterations = 500);
    }
}
