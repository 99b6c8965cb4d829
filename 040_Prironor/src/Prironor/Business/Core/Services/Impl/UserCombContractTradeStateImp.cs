/*
 * Keeps a per-name reference count of combination trading. A name counts as trading while its
 * count is above zero.
 */
using System.Collections.Generic;

using CombTrade;
using Prironor.Common.Utilities;

namespace Prironor.Business.Core.Services.Impl
{
	public class UserCombContractTradeStateImp : ICombTradeTracker
	{
		private Dictionary<string, int> _userCombUserRef;

		public UserCombContractTradeStateImp()
		{
			_userCombUserRef = new Dictionary<string, int>();
		}

		public void DecCombTradeRef(string combName)
		{
			int refCount = GetDefaultValueIfNotExist(combName);
			if (refCount > 0)
			{
				refCount--;
				_userCombUserRef[combName] = refCount;
			}
		}

		public void IncCombTradeRef(string combName)
		{
			int refCount = GetDefaultValueIfNotExist(combName);
			if (refCount >= 0)
			{
				refCount++;
				_userCombUserRef[combName] = refCount;
			}
		}

		public bool IsCombTrade(string combName)
		{
			return GetDefaultValueIfNotExist(combName) > 0;
		}

		/// <summary>
		/// Looking up an unknown name stores 0 for it, so even IsCombTrade adds entries. Dec stops
		/// at 0: Inc, Inc, Dec leaves 1 and IsCombTrade true, while Dec on 0 stays 0.
		/// </summary>
		private int GetDefaultValueIfNotExist(string key)
		{
			int refCount = 0;
			if (!_userCombUserRef.ContainsKey(key))
			{
				_userCombUserRef[key] = refCount;
			}
			else
			{
				refCount = _userCombUserRef[key];
			}
			
			return refCount;
		}
	}
}
