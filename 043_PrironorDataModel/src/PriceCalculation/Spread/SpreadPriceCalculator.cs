/*
 * Sends each record, by EntrustCode, to one of two legs, each matched by a code or its alternate,
 * and keeps a weighted total per leg. Calculate returns first-leg average minus second-leg
 * average, or 0 until both legs have a nonzero total amount.
 */
using Prironor.DataModel.Rsponse;

namespace PriceCalculation.Spread
{
	internal class SpreadPriceCalculator : IBusinessPriceCal
	{
		private string firstLegCode;

		private string firstLegAlternateCode;

		private string secondLegCode;

		private string secondLegAlternateCode;

		private PriceCalculation.Accumulation.PriceTotals firstLegTotals = new PriceCalculation.Accumulation.PriceTotals();

		private PriceCalculation.Accumulation.PriceTotals secondLegTotals = new PriceCalculation.Accumulation.PriceTotals();

		/// <summary>
		/// The parameter order is first, second, then both alternates, which differs from the field
		/// order.
		/// </summary>
		public SpreadPriceCalculator(string firstCode, string secondCode, string firstAlternateCode, string secondAlternateCode)
		{
			firstLegCode = firstCode;
			secondLegCode = secondCode;
			firstLegAlternateCode = firstAlternateCode;
			secondLegAlternateCode = secondAlternateCode;
		}

		public double Calculate(RspQryBusiness business)
		{
			// The first leg is tested first, so a code matching both legs counts only there. A
			// record matching neither leg leaves totals unchanged but still returns the current
			// spread.
			if (firstLegCode == business.EntrustCode || firstLegAlternateCode == business.EntrustCode)
			{
				firstLegTotals.TotalValue += business.BusinessAmount * business.BusinessPrice;
				firstLegTotals.TotalAmount += business.BusinessAmount;
			}
			else if (secondLegCode == business.EntrustCode || secondLegAlternateCode == business.EntrustCode)
			{
				secondLegTotals.TotalValue += business.BusinessAmount * business.BusinessPrice;
				secondLegTotals.TotalAmount += business.BusinessAmount;
			}
			if (firstLegTotals.TotalAmount != 0.0 && secondLegTotals.TotalAmount != 0.0)
			{
				// For example, 10 at 5.0 against 10 at 3.0 gives 2.0.
				return firstLegTotals.TotalValue / firstLegTotals.TotalAmount - secondLegTotals.TotalValue / secondLegTotals.TotalAmount;
			}
			return 0.0;
		}
	}
}
