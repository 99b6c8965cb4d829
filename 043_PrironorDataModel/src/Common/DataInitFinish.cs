/*
 * Groups completion flags for login, combination info, trade commands, and the order, trade and
 * hold loads of three categories. Two are properties and the rest are public fields. Every flag
 * starts false.
 */
namespace Prironor.DataModel.Common
{
	public class DataInitFinish
	{
		public bool IsCombInfoFinish { get; set; }

		public bool IsLoginFinsh { get; set; }

		public bool IsSoptOrderFinish;

		public bool IsSoptTradeFinish;

		public bool IsSoptHoldFinish;

		public bool IsFutuTradeFinish;

		public bool IsFutuOrderFinish;

		public bool IsFutuHoldFinish;

		public bool IsSecuTradeFinish;

		public bool IsSecuOrderFinish;

		public bool IsSecuHoldFinish;

		public bool IsTradeCmdFinish;
	}
}
