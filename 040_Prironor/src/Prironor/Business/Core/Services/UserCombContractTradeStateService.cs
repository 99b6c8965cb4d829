/*
 * Exposes one process-wide combination trade tracker through an eagerly created singleton. Each
 * query and reference change is forwarded to a UserCombContractTradeStateImp held behind
 * ICombTradeTracker.
 */
using Prironor.Business.Core.Services.Impl;
using CombTrade;

namespace Prironor.Business.Core.Services
{
	public class UserCombContractTradeStateService
	{
		private ICombTradeTracker _userCombContractTradeState;
		/// <summary>
		/// Created with the type, so GetInstance never returns null and always returns the same
		/// instance.
		/// </summary>
		private static UserCombContractTradeStateService _instance = new UserCombContractTradeStateService();

		private UserCombContractTradeStateService()
		{
			_userCombContractTradeState = new UserCombContractTradeStateImp();
		}

		public static UserCombContractTradeStateService GetInstance()
		{
			return _instance;
		}

		public bool IsCombTrade(string userComb)
		{
			return _userCombContractTradeState.IsCombTrade(userComb);
		}

		public void IncCombTradeRef(string combName)
		{
			_userCombContractTradeState.IncCombTradeRef(combName);
		}

		public void DecCombTradeRef(string combName)
		{
			_userCombContractTradeState.DecCombTradeRef(combName);
		}
	}
}
