/*
 * Carries the inputs for one entrust request. These are the instrument code and exchange type, the
 * last and entrust prices, the amount and fund account, a combo flag, and single-character codes
 * for the remaining choices.
 */
namespace Prironor.DataModel.Common
{
	public class EntrustCondition
	{
		public string Code { get; set; }

		public string ExchangeType { get; set; }

		public double LastPx { get; set; }

		public char EntrustBs { get; set; }

		public char EntrustKp { get; set; }

		public int EntrustAmount { get; set; }

		public double EntrustPx { get; set; }

		public char HedgeType { get; set; }

		public char PriceType { get; set; }

		public bool IsComboShift { get; set; }

		public string FundAccount { get; set; }
	}
}
