/*
 * Declares a contract that computes implied volatility from an observed market value using a
 * supplied option-pricing model.
 */
namespace OptionPricing
{
    interface IImpliedVolatilityCalculator
    {
        double CalcIV(QUABERIX.Component.Quote.Common.DAL.OptionCalc.IOptionPricing p, double marketValue, double interest, double impliedVol, double minVol, double maxVol, double time, QUABERIX.Component.Quote.Common.DAL.OptionCalc.OptionType optType, double s, int trials = 500);
    }
}
