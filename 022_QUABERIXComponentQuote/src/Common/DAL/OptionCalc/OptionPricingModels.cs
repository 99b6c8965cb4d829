using System;

namespace QUABERIX.Component.Quote.Common.DAL.OptionCalc
{
    /// <summary>
    /// 正态分布函数
    /// </summary>
    internal static class NormalDistribution
    {
        /// <summary>
        /// 标准正态分布密度
        /// </summary>
        public static double Pdf(double x)
        {
            return Math.Exp(-x * x / 2) / Math.Sqrt(2 * Math.PI);
        }

        /// <summary>
        /// 标准正态累积分布（Hart 算法，双精度）
        /// </summary>
        public static double Cdf(double x)
        {
            double xabs = Math.Abs(x);
            double c;
            if (xabs > 37)
            {
                c = 0;
            }
            else
            {
                double e = Math.Exp(-xabs * xabs / 2);
                double b;
                if (xabs < 7.07106781186547)
                {
                    b = 3.52624965998911E-02 * xabs + 0.700383064443688;
                    b = b * xabs + 6.37396220353165;
                    b = b * xabs + 33.912866078383;
                    b = b * xabs + 112.079291497871;
                    b = b * xabs + 221.213596169931;
                    b = b * xabs + 220.206867912376;
                    c = e * b;
                    b = 8.83883476483184E-02 * xabs + 1.75566716318264;
                    b = b * xabs + 16.064177579207;
                    b = b * xabs + 86.7807322029461;
                    b = b * xabs + 296.564248779674;
                    b = b * xabs + 637.333633378831;
                    b = b * xabs + 793.826512519948;
                    b = b * xabs + 440.413735824752;
                    c = c / b;
                }
                else
                {
                    b = xabs + 0.65;
                    b = xabs + 4 / b;
                    b = xabs + 3 / b;
                    b = xabs + 2 / b;
                    b = xabs + 1 / b;
                    c = e / b / 2.506628274631;
                }
            }
            return x > 0 ? 1 - c : c;
        }
    }

    /// <summary>
    /// Black-Scholes-Merton 欧式期权定价（连续股息率 d）
    /// </summary>
    public class BSMPricing : IOptionPricing
    {
        public double CalcOptionPrice(double S, double K, double r, double d, double sigma, double t, OptionType type, double epsilon, int maxIteration = 500)
        {
            return Price(S, K, r, d, sigma, t, type);
        }

        internal static double D1(double S, double K, double r, double d, double sigma, double t)
        {
            return (Math.Log(S / K) + (r - d + sigma * sigma / 2) * t) / (sigma * Math.Sqrt(t));
        }

        internal static double Price(double S, double K, double r, double d, double sigma, double t, OptionType type)
        {
            double d1 = D1(S, K, r, d, sigma, t);
            double d2 = d1 - sigma * Math.Sqrt(t);
            if (type == OptionType.CALL)
            {
                return S * Math.Exp(-d * t) * NormalDistribution.Cdf(d1) - K * Math.Exp(-r * t) * NormalDistribution.Cdf(d2);
            }
            return K * Math.Exp(-r * t) * NormalDistribution.Cdf(-d2) - S * Math.Exp(-d * t) * NormalDistribution.Cdf(-d1);
        }
    }

    /// <summary>
    /// Barone-Adesi-Whaley 美式期权近似定价；临界价格用迭代求解，epsilon 为相对误差，maxIteration 为最多迭代次数
    /// </summary>
    public class BAWPricing : IOptionPricing
    {
        public double CalcOptionPrice(double S, double K, double r, double d, double sigma, double t, OptionType type, double epsilon, int maxIteration = 500)
        {
            double b = r - d;
            double european = BSMPricing.Price(S, K, r, d, sigma, t, type);
            // 看涨期权在持有成本不低于无风险利率时、看跌期权在利率不为正时不会提前行权，与欧式相同
            if ((type == OptionType.CALL && b >= r) || (type == OptionType.PUT && r <= 0))
            {
                return european;
            }

            double sqrtT = Math.Sqrt(t);
            double m = 2 * r / (sigma * sigma);
            double n = 2 * b / (sigma * sigma);
            double k = 1 - Math.Exp(-r * t);
            double carry = Math.Exp((b - r) * t);

            if (type == OptionType.CALL)
            {
                double q2 = (-(n - 1) + Math.Sqrt((n - 1) * (n - 1) + 4 * m / k)) / 2;
                double q2u = (-(n - 1) + Math.Sqrt((n - 1) * (n - 1) + 4 * m)) / 2;
                double su = K / (1 - 1 / q2u);
                double h2 = -(b * t + 2 * sigma * sqrtT) * K / (su - K);
                double si = K + (su - K) * (1 - Math.Exp(h2));
                for (int i = 0; i < maxIteration; i++)
                {
                    double d1 = BSMPricing.D1(si, K, r, d, sigma, t);
                    double rhs = BSMPricing.Price(si, K, r, d, sigma, t, type) + (1 - carry * NormalDistribution.Cdf(d1)) * si / q2;
                    if (Math.Abs(si - K - rhs) / K <= epsilon)
                    {
                        break;
                    }
                    double bi = carry * NormalDistribution.Cdf(d1) * (1 - 1 / q2) + (1 - carry * NormalDistribution.Pdf(d1) / (sigma * sqrtT)) / q2;
                    si = (K + rhs - bi * si) / (1 - bi);
                }
                // 波动率极小时临界价格无法求出，取欧式价与内在价值的较大者
                if (double.IsNaN(si) || double.IsInfinity(si))
                {
                    return Math.Max(european, S - K);
                }
                if (S >= si)
                {
                    return S - K;
                }
                double a2 = si / q2 * (1 - carry * NormalDistribution.Cdf(BSMPricing.D1(si, K, r, d, sigma, t)));
                return european + a2 * Math.Pow(S / si, q2);
            }
            else
            {
                double q1 = (-(n - 1) - Math.Sqrt((n - 1) * (n - 1) + 4 * m / k)) / 2;
                double q1u = (-(n - 1) - Math.Sqrt((n - 1) * (n - 1) + 4 * m)) / 2;
                double su = K / (1 - 1 / q1u);
                double h1 = (b * t - 2 * sigma * sqrtT) * K / (K - su);
                double si = su + (K - su) * Math.Exp(h1);
                for (int i = 0; i < maxIteration; i++)
                {
                    double d1 = BSMPricing.D1(si, K, r, d, sigma, t);
                    double rhs = BSMPricing.Price(si, K, r, d, sigma, t, type) - (1 - carry * NormalDistribution.Cdf(-d1)) * si / q1;
                    if (Math.Abs(K - si - rhs) / K <= epsilon)
                    {
                        break;
                    }
                    double bi = -carry * NormalDistribution.Cdf(-d1) * (1 - 1 / q1) - (1 + carry * NormalDistribution.Pdf(-d1) / (sigma * sqrtT)) / q1;
                    si = (K - rhs + bi * si) / (1 + bi);
                }
                if (double.IsNaN(si) || double.IsInfinity(si))
                {
                    return Math.Max(european, K - S);
                }
                if (S <= si)
                {
                    return K - S;
                }
                double a1 = -si / q1 * (1 - carry * NormalDistribution.Cdf(-BSMPricing.D1(si, K, r, d, sigma, t)));
                return european + a1 * Math.Pow(S / si, q1);
            }
        }
    }
}
