/*
 * Defines the option-calculation contracts: IOptionCalc works out prices, implied volatility and
 * the Greeks, and hands pricing to an IOptionPricing model supplied through SetPricingModel. The
 * enums name the pricing models, volatility estimators, option sides and error codes.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace QUABERIX.Component.Quote.Common.DAL.OptionCalc
{
    public enum BuildORCloseGroup
    {
        Normal = 0,
        Build = 1,
        Close = 2,
    }

    /// <summary>
    /// Success is zero and every failure code is negative, so a test of (int)Error &lt; 0 catches
    /// all four failures.
    /// </summary>
    public enum ErrorType
    {
        NO_ERR = 0,
        INVALID_OPTION_INFO = -1,
        INVALID_OPTION_PRICE = -2,
        INVALID_MATURITY_TIME = -3,
        CALCULATION_ERR = -4,
    }

    public interface IOptionCalc
    {
        void SetPricingModel(IOptionPricing model);

        double Delta { get; }

        double Gamma { get; }

        double Vega { get; }

        double Theta { get; }

        double Rho { get; }

        double Vanna { get; }

        double Vomma { get; }

        double Psi { get; }

        ErrorType Error { get; }

        double GetInnerValue(double S, double K, OptionType type);

        double GetTheroeticalPrice(double S, double K, double r, double d, double sigma, double t, OptionType type, double epsilon = 0.001);

        double UpdateGreeks(double S, double K, double r, double d, double sigma, double t, OptionType type);

        /// <summary>
        /// GetIV takes the observed optionPrice in place of sigma, because sigma is the value it
        /// solves for.
        /// </summary>
        double GetIV(double optionPrice, double S, double K, double r, double d, double t, OptionType type, double epsilon);

        double GetTimeValue(double optionPrice, double S, double K, OptionType type);

        double GetPNL(double optionPrice, double S, double K, OptionType type);

        List<double> GetOtherIVs(List<double> prices, double iv);
    }

    public interface IOptionPricing
    {
        double CalcOptionPrice(double S, double K, double r, double d, double sigma, double t, OptionType type, double epsilon, int maxIteration = 500);
    }

    public enum IVEstimator
    {
        BISECTION = 0,
        NEWTON = 1,
        SIMPLEBISECTION = 2,
    }

    public enum OptionType
    {
        [Description("看涨")]
        CALL = 0,
        [Description("看跌")]
        PUT = 1,
    }

    /// <summary>
    /// Numbering starts at 1, so default(PricingModel) is 0, which matches no member.
    /// </summary>
    public enum PricingModel
    {
        BSM = 1,
        BAW = 2,
    }
}
