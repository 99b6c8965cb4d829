/*
 * Filter contract: a string key plus a per-item match test.
 */
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.Common
{
	internal interface IItemFilter<TItem>
	{
		string Key { get; }

		bool Match(TItem item);
	}
}
