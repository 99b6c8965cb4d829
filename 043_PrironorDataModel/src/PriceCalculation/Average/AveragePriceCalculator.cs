/*
 * Returns the amount-weighted average price of every record passed in so far, with totals
 * accumulating across calls.
 */
using Prironor.DataModel.Rsponse;

namespace PriceCalculation.Average
{
	internal class AveragePriceCalculator : IBusinessPriceCal
	{
		private PriceCalculation.Accumulation.PriceTotals totals = new PriceCalculation.Accumulation.PriceTotals();

		public double Calculate(RspQryBusiness business)
		{
			totals.TotalValue += business.BusinessAmount * business.BusinessPrice;
			totals.TotalAmount += business.BusinessAmount;
			// For example, 100 at 10 and then 300 at 12 gives 4600 / 400 = 11.5. A first record
			// with amount 0 gives 0/0, which is NaN for double.
			return totals.TotalValue / totals.TotalAmount;
		}
	}
}
