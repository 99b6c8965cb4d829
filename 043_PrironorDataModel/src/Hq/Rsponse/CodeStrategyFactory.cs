/*
 * Parses the contract code and returns a spread price calculator built from the parsed legs and
 * their standby values for a combination code, or an average price calculator otherwise.
 */
namespace Prironor.DataModel.Hq.Rsponse
{
    /// <summary>根据合约代码创建处理策略</summary>
    internal class CodeStrategyFactory
    {
        public static Prironor.DataModel.Rsponse.IBusinessPriceCal Create(string code)
        {
            CombCodeComposition composition = CodeParseHelper.Parse(code);
            if (composition.IsCombCode)
            {
                return new PriceCalculation.Spread.SpreadPriceCalculator(composition.First, composition.Second, composition.FirstStandby, composition.SecondStandby);
            }
            return new PriceCalculation.Average.AveragePriceCalculator();
        }
    }
}
