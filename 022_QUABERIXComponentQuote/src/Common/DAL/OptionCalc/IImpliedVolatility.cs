namespace QUABERIX.Component.Quote.Common.DAL.OptionCalc
{
    /// <summary>
    /// Internal by default, so only this assembly can implement it; the pricing model is passed in,
    /// so any model can be used.
    /// </summary>
    interface IImpliedVolatility
    {
        /// <summary>
        /// 隐含波动率计算
        /// </summary>
        /// <param name="pricingModel">期权定价模型</param>
        /// <param name="optionPrice">期权价格</param>
        /// <param name="S">标的价格</param>
        /// <param name="K">行权价格</param>
        /// <param name="r">无风险利率</param>
        /// <param name="t">到期时间</param>
        /// <param name="type">期权类型</param>
        /// <param name="epsilon">误差</param>
        /// <returns></returns>
        double CalcIV(IOptionPricing pricingModel, double optionPrice, double S, double K, double r, double d, double t, OptionType type, double epsilon, int maxIteration = 500);
    }
}
