using System;
using System.Collections.Generic;

namespace QUABERIX.Component.Quote.Common.DAL.OptionCalc
{
    /// <summary>
    /// 期权计算器的类型与定价模型
    /// </summary>
    public static class GetOptionCalc
    {
        /// <summary>
        /// 期权计算器类型（实现 IOptionCalc）
        /// </summary>
        public static Type OptionCalcType
        {
            get { return typeof(OptionCalc); }
        }

        /// <summary>
        /// 取定价模型
        /// </summary>
        public static IOptionPricing GetOptionPricoing(PricingModel model)
        {
            switch (model)
            {
                case PricingModel.BSM:
                    return new BSMPricing();
                case PricingModel.BAW:
                    return new BAWPricing();
                default:
                    throw new ArgumentOutOfRangeException(nameof(model));
            }
        }
    }

    /// <summary>
    /// 期权计算器：理论价、希腊值、隐含波动率。默认用 BSM 模型，SetPricingModel 可换模型。
    /// 希腊值为对应参数的偏导数（Theta 按年、Vega 按波动率 1.0、Rho/Psi 按利率 1.0），由定价模型有限差分求得
    /// </summary>
    public class OptionCalc : IOptionCalc
    {
        /// <summary>
        /// 计算希腊值时定价模型迭代用的误差
        /// </summary>
        private const double GreeksEpsilon = 1e-8;

        private IOptionPricing _pricing = new BSMPricing();
        private readonly IImpliedVolatility _ivSolver = new BisectionImpliedVolatility();

        // 最近一次 GetIV 的参数，GetOtherIVs 用
        private bool _hasLastIV;
        private double _lastPrice, _lastS, _lastK, _lastR, _lastD, _lastT, _lastEpsilon;
        private OptionType _lastType;

        public void SetPricingModel(IOptionPricing model)
        {
            if (model != null)
            {
                _pricing = model;
            }
        }

        public double Delta { get; private set; } = double.NaN;

        public double Gamma { get; private set; } = double.NaN;

        public double Vega { get; private set; } = double.NaN;

        public double Theta { get; private set; } = double.NaN;

        public double Rho { get; private set; } = double.NaN;

        public double Vanna { get; private set; } = double.NaN;

        public double Vomma { get; private set; } = double.NaN;

        public double Psi { get; private set; } = double.NaN;

        public ErrorType Error { get; private set; }

        public double GetInnerValue(double S, double K, OptionType type)
        {
            return type == OptionType.CALL ? Math.Max(S - K, 0) : Math.Max(K - S, 0);
        }

        public double GetTheroeticalPrice(double S, double K, double r, double d, double sigma, double t, OptionType type, double epsilon = 0.001)
        {
            if (!CheckInput(S, K, t, sigma))
            {
                return double.NaN;
            }
            return Result(_pricing.CalcOptionPrice(S, K, r, d, sigma, t, type, epsilon));
        }

        public double UpdateGreeks(double S, double K, double r, double d, double sigma, double t, OptionType type)
        {
            Delta = Gamma = Vega = Theta = Rho = Vanna = Vomma = Psi = double.NaN;
            if (!CheckInput(S, K, t, sigma))
            {
                return double.NaN;
            }

            Func<double, double, double, double, double, double> p = (s, v, tt, rr, dd) =>
                _pricing.CalcOptionPrice(s, K, rr, dd, v, tt, type, GreeksEpsilon);
            double hS = S * 0.001, hV = Math.Min(0.0001, sigma / 2), hT = Math.Min(1 / 365.0, t / 2), hR = 0.0001;
            double price = p(S, sigma, t, r, d);
            double up = p(S + hS, sigma, t, r, d), down = p(S - hS, sigma, t, r, d);
            double volUp = p(S, sigma + hV, t, r, d), volDown = p(S, sigma - hV, t, r, d);

            Delta = (up - down) / (2 * hS);
            Gamma = (up - 2 * price + down) / (hS * hS);
            Vega = (volUp - volDown) / (2 * hV);
            Vomma = (volUp - 2 * price + volDown) / (hV * hV);
            Vanna = (p(S + hS, sigma + hV, t, r, d) - p(S + hS, sigma - hV, t, r, d) - p(S - hS, sigma + hV, t, r, d) + p(S - hS, sigma - hV, t, r, d)) / (4 * hS * hV);
            Theta = -(p(S, sigma, t + hT, r, d) - p(S, sigma, t - hT, r, d)) / (2 * hT);
            Rho = (p(S, sigma, t, r + hR, d) - p(S, sigma, t, r - hR, d)) / (2 * hR);
            Psi = (p(S, sigma, t, r, d + hR) - p(S, sigma, t, r, d - hR)) / (2 * hR);
            return Result(price);
        }

        public double GetIV(double optionPrice, double S, double K, double r, double d, double t, OptionType type, double epsilon)
        {
            if (!CheckInput(S, K, t, 1))
            {
                return double.NaN;
            }
            if (!(optionPrice > 0))
            {
                Error = ErrorType.INVALID_OPTION_PRICE;
                return double.NaN;
            }

            _hasLastIV = true;
            _lastPrice = optionPrice; _lastS = S; _lastK = K; _lastR = r; _lastD = d; _lastT = t; _lastType = type; _lastEpsilon = epsilon;
            double iv = _ivSolver.CalcIV(_pricing, optionPrice, S, K, r, d, t, type, epsilon);
            // 价格不在模型可达范围内（如低于内在价值）
            Error = double.IsNaN(iv) ? ErrorType.INVALID_OPTION_PRICE : ErrorType.NO_ERR;
            return iv;
        }

        public double GetTimeValue(double optionPrice, double S, double K, OptionType type)
        {
            return optionPrice - GetInnerValue(S, K, type);
        }

        /// <summary>
        /// 买方到期损益：到期内在价值减去权利金
        /// </summary>
        public double GetPNL(double optionPrice, double S, double K, OptionType type)
        {
            return GetInnerValue(S, K, type) - optionPrice;
        }

        /// <summary>
        /// 同一合约其他报价（如买价、卖价）的隐含波动率，沿用最近一次 GetIV 的参数；与该次价格相同的报价直接取 iv
        /// </summary>
        public List<double> GetOtherIVs(List<double> prices, double iv)
        {
            var result = new List<double>();
            if (prices == null)
            {
                return result;
            }
            Error = _hasLastIV ? ErrorType.NO_ERR : ErrorType.INVALID_OPTION_INFO;
            foreach (var price in prices)
            {
                if (!_hasLastIV || !(price > 0))
                {
                    result.Add(double.NaN);
                }
                else if (price == _lastPrice)
                {
                    result.Add(iv);
                }
                else
                {
                    result.Add(_ivSolver.CalcIV(_pricing, price, _lastS, _lastK, _lastR, _lastD, _lastT, _lastType, _lastEpsilon));
                }
            }
            return result;
        }

        private bool CheckInput(double S, double K, double t, double sigma)
        {
            if (!(S > 0) || !(K > 0) || !(sigma > 0))
            {
                Error = ErrorType.INVALID_OPTION_INFO;
                return false;
            }
            if (!(t > 0))
            {
                Error = ErrorType.INVALID_MATURITY_TIME;
                return false;
            }
            Error = ErrorType.NO_ERR;
            return true;
        }

        private double Result(double value)
        {
            Error = double.IsNaN(value) || double.IsInfinity(value) ? ErrorType.CALCULATION_ERR : ErrorType.NO_ERR;
            return value;
        }
    }
}
