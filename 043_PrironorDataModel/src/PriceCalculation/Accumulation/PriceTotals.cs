/*
 * Mutable running sums of value and amount, used by both price calculators.
 */
namespace PriceCalculation.Accumulation
{
	internal class PriceTotals
	{
		public double TotalValue;

		public double TotalAmount;
	}
}
