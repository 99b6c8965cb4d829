using System;

namespace QUABERIX.Component.Quote.Common.DAL.OptionCalc
{
    /// <summary>
    /// 二分法求隐含波动率：在 [MinSigma, MaxSigma] 内查找使模型价格与期权价格之差小于 epsilon 的波动率；
    /// 期权价格不在该区间的模型价格范围内时返回 NaN
    /// </summary>
    internal class BisectionImpliedVolatility : IImpliedVolatility
    {
        public const double MinSigma = 0.0001;
        public const double MaxSigma = 5.0;

        public double CalcIV(IOptionPricing pricingModel, double optionPrice, double S, double K, double r, double d, double t, OptionType type, double epsilon, int maxIteration = 500)
        {
            double low = MinSigma;
            double high = MaxSigma;
            if (optionPrice < pricingModel.CalcOptionPrice(S, K, r, d, low, t, type, epsilon, maxIteration) - epsilon
                || optionPrice > pricingModel.CalcOptionPrice(S, K, r, d, high, t, type, epsilon, maxIteration) + epsilon)
            {
                return double.NaN;
            }

            double mid = (low + high) / 2;
            for (int i = 0; i < maxIteration; i++)
            {
                mid = (low + high) / 2;
                double price = pricingModel.CalcOptionPrice(S, K, r, d, mid, t, type, epsilon, maxIteration);
                if (Math.Abs(price - optionPrice) < epsilon)
                {
                    break;
                }
                if (price < optionPrice)
                {
                    low = mid;
                }
                else
                {
                    high = mid;
                }
            }
            return mid;
        }
    }
}
