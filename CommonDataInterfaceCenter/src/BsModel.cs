using Prironor.Business.Core.Pub;

namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Black-Scholes prices, Greeks and implied volatility: the client core's model
    /// (HsOptGreeks), whose parameters these are. Times are in years.
    /// </summary>
    public static class BsModel
    {
        public static double CalcDeltaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
            => HsOptGreeks.CalcDeltaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);

        public static double CalcDeltaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
            => HsOptGreeks.CalcDeltaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);

        public static double CalcGamMaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
            => HsOptGreeks.CalcGamMaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);

        public static double CalcGamMaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
            => HsOptGreeks.CalcGamMaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);

        public static double CalcThetaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
            => HsOptGreeks.CalcThetaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);

        public static double CalcThetaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
            => HsOptGreeks.CalcThetaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);

        public static double CalcVegaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
            => HsOptGreeks.CalcVegaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);

        public static double CalcVegaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
            => HsOptGreeks.CalcVegaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);

        public static double CalcRhoCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
            => HsOptGreeks.CalcRhoCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);

        public static double CalcRhoPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
            => HsOptGreeks.CalcRhoPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);

        public static double OptionPriceCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
            => HsOptGreeks.OptionPriceCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);

        public static double OptionPricePut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
            => HsOptGreeks.OptionPricePut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);

        public static double InverseVolCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend)
            => HsOptGreeks.InverseVolCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dExpirationTime, dOptionPrice, dFloatTop, dFloatFloor, dDividend);

        public static double InverseVolPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend)
            => HsOptGreeks.InverseVolPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dExpirationTime, dOptionPrice, dFloatTop, dFloatFloor, dDividend);
    }
}
