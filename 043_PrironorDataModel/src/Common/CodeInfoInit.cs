/*
 * Holds four independent public flags, one for each code category, and each stays false until set.
 */
namespace Prironor.DataModel.Common
{
	public class CodeInfoInit
	{
		public bool IsSecuCodeFinish;

		public bool IsFutuCodeFinish;

		public bool IsSoptCodeFinish;

		public bool IsGoldCodeFinish;
	}
}
