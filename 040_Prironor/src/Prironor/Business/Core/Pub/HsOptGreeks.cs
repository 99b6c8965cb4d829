using System;

namespace Prironor.Business.Core.Pub
{
    /// <summary>
    /// Black-Scholes (Merton, with a continuous dividend yield) prices, Greeks and implied
    /// volatility of European options. S: underlying price, K: strike, r: risk-free rate a year,
    /// v: volatility a year, t: time to expiry in years, q: dividend yield a year.
    /// Theta is per calendar day; vega and rho are per 1% change of volatility and rate.
    /// </summary>
    public static class HsOptGreeks
    {
        private const int MaxIterations = 100;

        private const double PriceTolerance = 1e-8;

        public static double OptionPriceCall(double S, double K, double r, double v, double t, double q)
        {
            if (t <= 0 || v <= 0)
            {
                return Math.Max(0, S * Math.Exp(-q * Math.Max(t, 0)) - K * Math.Exp(-r * Math.Max(t, 0)));
            }
            double d1 = D1(S, K, r, v, t, q);
            double d2 = d1 - v * Math.Sqrt(t);
            return S * Math.Exp(-q * t) * N(d1) - K * Math.Exp(-r * t) * N(d2);
        }

        public static double OptionPricePut(double S, double K, double r, double v, double t, double q)
        {
            if (t <= 0 || v <= 0)
            {
                return Math.Max(0, K * Math.Exp(-r * Math.Max(t, 0)) - S * Math.Exp(-q * Math.Max(t, 0)));
            }
            double d1 = D1(S, K, r, v, t, q);
            double d2 = d1 - v * Math.Sqrt(t);
            return K * Math.Exp(-r * t) * N(-d2) - S * Math.Exp(-q * t) * N(-d1);
        }

        public static double CalcDeltaCall(double S, double K, double r, double v, double t, double q)
        {
            if (!Valid(S, K, v, t)) return 0;
            return Math.Exp(-q * t) * N(D1(S, K, r, v, t, q));
        }

        public static double CalcDeltaPut(double S, double K, double r, double v, double t, double q)
        {
            if (!Valid(S, K, v, t)) return 0;
            return Math.Exp(-q * t) * (N(D1(S, K, r, v, t, q)) - 1);
        }

        public static double CalcGamMaCall(double S, double K, double r, double v, double t, double q)
        {
            if (!Valid(S, K, v, t)) return 0;
            return Math.Exp(-q * t) * Pdf(D1(S, K, r, v, t, q)) / (S * v * Math.Sqrt(t));
        }

        /// <summary>
        /// The same as a call's.
        /// </summary>
        public static double CalcGamMaPut(double S, double K, double r, double v, double t, double q)
        {
            return CalcGamMaCall(S, K, r, v, t, q);
        }

        public static double CalcThetaCall(double S, double K, double r, double v, double t, double q)
        {
            if (!Valid(S, K, v, t)) return 0;
            double d1 = D1(S, K, r, v, t, q);
            double d2 = d1 - v * Math.Sqrt(t);
            double theta = -S * Math.Exp(-q * t) * Pdf(d1) * v / (2 * Math.Sqrt(t))
                           - r * K * Math.Exp(-r * t) * N(d2)
                           + q * S * Math.Exp(-q * t) * N(d1);
            return theta / 365;
        }

        public static double CalcThetaPut(double S, double K, double r, double v, double t, double q)
        {
            if (!Valid(S, K, v, t)) return 0;
            double d1 = D1(S, K, r, v, t, q);
            double d2 = d1 - v * Math.Sqrt(t);
            double theta = -S * Math.Exp(-q * t) * Pdf(d1) * v / (2 * Math.Sqrt(t))
                           + r * K * Math.Exp(-r * t) * N(-d2)
                           - q * S * Math.Exp(-q * t) * N(-d1);
            return theta / 365;
        }

        public static double CalcVegaCall(double S, double K, double r, double v, double t, double q)
        {
            if (!Valid(S, K, v, t)) return 0;
            return S * Math.Exp(-q * t) * Pdf(D1(S, K, r, v, t, q)) * Math.Sqrt(t) / 100;
        }

        /// <summary>
        /// The same as a call's.
        /// </summary>
        public static double CalcVegaPut(double S, double K, double r, double v, double t, double q)
        {
            return CalcVegaCall(S, K, r, v, t, q);
        }

        public static double CalcRhoCall(double S, double K, double r, double v, double t, double q)
        {
            if (!Valid(S, K, v, t)) return 0;
            double d2 = D1(S, K, r, v, t, q) - v * Math.Sqrt(t);
            return K * t * Math.Exp(-r * t) * N(d2) / 100;
        }

        public static double CalcRhoPut(double S, double K, double r, double v, double t, double q)
        {
            if (!Valid(S, K, v, t)) return 0;
            double d2 = D1(S, K, r, v, t, q) - v * Math.Sqrt(t);
            return -K * t * Math.Exp(-r * t) * N(-d2) / 100;
        }

        /// <summary>
        /// The volatility between floor and top at which the call is worth price; floor when the
        /// price is at or below the floor's value, top when at or above the top's.
        /// </summary>
        public static double InverseVolCall(double S, double K, double r, double t, double price, double top, double floor, double q)
        {
            return InverseVol(v => OptionPriceCall(S, K, r, v, t, q), S, K, t, price, top, floor);
        }

        public static double InverseVolPut(double S, double K, double r, double t, double price, double top, double floor, double q)
        {
            return InverseVol(v => OptionPricePut(S, K, r, v, t, q), S, K, t, price, top, floor);
        }

        private static double InverseVol(Func<double, double> value, double S, double K, double t, double price, double top, double floor)
        {
            if (!Valid(S, K, 1, t) || price <= 0 || top <= floor)
            {
                return 0;
            }
            if (price <= value(floor)) return floor;
            if (price >= value(top)) return top;
            double low = floor, high = top, mid = (low + high) / 2;
            for (int i = 0; i < MaxIterations; i++)
            {
                mid = (low + high) / 2;
                double diff = value(mid) - price;
                if (Math.Abs(diff) < PriceTolerance) break;
                if (diff > 0) high = mid; else low = mid;
            }
            return mid;
        }

        private static bool Valid(double S, double K, double v, double t)
        {
            return S > 0 && K > 0 && v > 0 && t > 0;
        }

        private static double D1(double S, double K, double r, double v, double t, double q)
        {
            return (Math.Log(S / K) + (r - q + v * v / 2) * t) / (v * Math.Sqrt(t));
        }

        private static double Pdf(double x)
        {
            return Math.Exp(-x * x / 2) / Math.Sqrt(2 * Math.PI);
        }

        /// <summary>
        /// Standard normal distribution (Abramowitz-Stegun 26.2.17, error below 7.5e-8).
        /// </summary>
        private static double N(double x)
        {
            double k = 1 / (1 + 0.2316419 * Math.Abs(x));
            double poly = k * (0.319381530 + k * (-0.356563782 + k * (1.781477937 + k * (-1.821255978 + k * 1.330274429))));
            double cnd = 1 - Pdf(x) * poly;
            return x >= 0 ? cnd : 1 - cnd;
        }
    }
}
