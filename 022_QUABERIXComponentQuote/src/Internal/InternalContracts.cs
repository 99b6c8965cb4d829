/*
 * Declares an internal notify delegate and a solver contract that takes its IOptionPricing per
 * call, with maxIteration defaulting to 500 as CalcOptionPrice does.
 */
using QUABERIX.Component.Quote.Common.DAL.OptionCalc;

namespace QUABERIX.Component.Quote.Internal
{
    internal delegate void InternalNotifyEventHandler(object sender, InternalNotifyEventArgs e);

    internal interface IImpliedVolatilitySolver
    {
        double CalcIV(IOptionPricing pricing, double optionPrice, double S, double K, double r, double d, double t, OptionType type, double epsilon, int maxIteration = 500);
    }
}
