/*
 * Forwards snapshot, server, sort and lookup requests to an IQuoteBase that
 * ConfigManager.GetQuoteBase picks from a StringTable name and, for market-specific calls, a
 * market code or MIC. Batch overloads go through DispatchByQuoteBase, which groups the inputs by
 * the IQuoteBase each resolves to, calls each one once with its group and joins the results. When
 * a callback is given, that work runs on a task and the batch method returns null.
 * InitializeMarkets must load MICs and market codes before it sets up servers, sessions and
 * subscriptions. The private handlers pass inner adapter events on to this class's own events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using HSUCF.Log;
using QUABERIX.Common.Models;
using QUABERIX.Common;
namespace QUABERIX.Adapter.Quote
{
	public partial class QuoteAdapter : IQuoteAdapter, IQuoteBase
	{
		/// <summary>
		/// Reduces the market codes to distinct MICs and loads them, then builds the market code
		/// list. A code containing '.' is kept as is; any other code is replaced by the MarketCode
		/// of each entry from GetMarketList, or kept if that list is null or empty. For example,
		/// ["A", "B.X"] where GetMarketList("A") returns A1 and A2 becomes ["A1", "A2", "B.X"].
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeMarkets(List<string> marketCodes)
		{
			List<string> mics = new List<string>();
			foreach (string marketCode in marketCodes)
			{
				string mic = MarketCodeConstant.GetMic(marketCode);
				// A linear check on the list, so two codes with the same MIC add it once, in order
				// of first appearance.
				if (!mics.Contains(mic))
				{
					mics.Add(mic);
				}
			}
			LoadMics(mics);
			List<string> expandedCodes = new List<string>();
			foreach (string item in marketCodes)
			{
				if (item.Contains('.'))
				{
					expandedCodes.Add(item);
					continue;
				}
				IList<MarketInfo> marketList = GetMarketList(item);
				if (marketList == null || marketList.Count == 0)
				{
					expandedCodes.Add(item);
				}
				else
				{
					// The expanded list is not deduplicated, so lists that overlap pass repeated
					// codes on to LoadMarketCodes.
					expandedCodes.AddRange(from m in marketList
						select m.MarketCode);
				}
			}
			LoadMarketCodes(expandedCodes);
			// Runs after both loads, so server, session and subscription setup see the MICs and
			// market codes loaded above.
			InitializeServers();
			InitializeSessions();
			InitializeSubscriptions();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuoteSnapshot GetSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames = null, Action<QuoteSnapshot> callback = null)
		{
			// Routed by marketCode. The callback is passed straight through, so the quote base
			// decides what is returned when one is supplied.
			return ConfigManager.GetQuoteBase(StringTable.Get(1992), marketCode).GetSnapshot(prodCode, marketCode, returnFieldNames, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> productKeys, IList<string> returnFieldNames = null, Action<IList<QuoteSnapshot>> callback = null)
		{
			// Each group is called with a null callback so it runs synchronously inside the
			// dispatcher, and only the outer callback gets the combined list.
			IEnumerable<QuoteSnapshot> enumerable = this.DispatchByQuoteBase<QuoteSnapshot, QuoteCode, List<QuoteCode>, IList<QuoteSnapshot>>(StringTable.Get(1992), productKeys, callback, (QuoteCode m) => m.MarketCode, (IEnumerable<QuoteCode> g) => g.ToList(), (List<QuoteCode> g, IQuoteBase j) => j.GetSnapshot(g, returnFieldNames, null), (IEnumerable<QuoteSnapshot> j) => j.ToList());
			if (enumerable == null)
			{
				return null;
			}
			return enumerable.ToList();
		}

		/// <summary>
		/// This handler and the four below call their event only when it has subscribers, passing
		/// the arguments on unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void adapter_OnQuoteInitialized(object o, Adapter p, SessionStatus q)
		{
			if (quoteInitializedHandlers != null)
			{
				quoteInitializedHandlers(o, p, q);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void adapter_OnSessionStatusChanged(object o, ServerInfo p, MarketInfo q, SessionStatus t)
		{
			if (OnSessionStatusChanged != null)
			{
				OnSessionStatusChanged(o, p, q, t);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void adapter_OnServerStatusChanged(object o, ServerInfo p, SessionStatus q)
		{
			if (OnServerStatusChanged != null)
			{
				OnServerStatusChanged(o, p, q);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void QuoteAdapter_OnMarketInitialized(object o, ServerInfo p, MarketInfo q)
		{
			if (OnMarketInitialized != null)
			{
				OnMarketInitialized(o, p, q);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void QuoteAdapter_OnL2LoginOut(object o, ServerInfo p, L2LoginOutType q, string t)
		{
			if (OnL2LoginOut != null)
			{
				OnL2LoginOut(o, p, q, t);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ServerSwitch(ServerInfo server, ServerInfo originalServer = null)
		{
			// A null market code is passed, so the quote base is chosen by name alone.
			return ConfigManager.GetQuoteBase(StringTable.Get(2018), null).ServerSwitch(server, originalServer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<ServerInfo> ServerTest(Action<int, ServerInfo> callback = null)
		{
			// Copies ConnectedServers into a new list, so the ref overload can change or replace
			// it without touching the source. The list left in the variable after the call is what
			// is returned.
			List<ServerInfo> list = ConnectedServers.ToList();
			ServerTest(ref list, callback);
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ServerTest(ref ServerInfo server, Action<int, ServerInfo> callback = null)
		{
			// The ref parameter lets the quote base replace the caller's ServerInfo.
			ConfigManager.GetQuoteBase(StringTable.Get(2046), null).ServerTest(ref server, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ServerTest(ref List<ServerInfo> servers, Action<int, ServerInfo> callback = null)
		{
			ConfigManager.GetQuoteBase(StringTable.Get(2046), null).ServerTest(ref servers, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MarketInfo GetServerInfo(string mic, Action<MarketInfo> callback = null)
		{
			return ConfigManager.GetQuoteBase(StringTable.Get(2070), mic).GetServerInfo(mic, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<MarketInfo> GetServerInfo(List<string> mic, Action<IList<MarketInfo>> callback = null)
		{
			// The MICs are already routing codes, so the key selector returns each string
			// unchanged.
			IEnumerable<MarketInfo> enumerable = this.DispatchByQuoteBase<MarketInfo, string, List<string>, IList<MarketInfo>>(StringTable.Get(2070), mic, callback, (string m) => m, (IEnumerable<string> g) => g.ToList(), (List<string> m, IQuoteBase query) => query.GetServerInfo(m, null), (IEnumerable<MarketInfo> j) => j.ToList());
			if (enumerable == null)
			{
				return null;
			}
			return enumerable.ToList();
		}

		/// <summary>
		/// modelToCode gives each item's routing code, and the items are grouped by the IQuoteBase
		/// that code resolves to. Each group is turned into an argument with codeToModel and passed
		/// to caller once. Parts that are null are skipped and the rest are joined in group order.
		/// For example, with P1@M1, P2@M2 and P3@M1, where M1 maps to X and M2 to Y, X gets [P1,
		/// P3] and Y gets [P2], giving X's results then Y's. The LINQ query is deferred, so the
		/// lookups run when func runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IEnumerable<T> DispatchByQuoteBase<T, K, Code, Result>(string funcName, IEnumerable<K> modelList, Action<Result> callback, Func<K, string> modelToCode, Func<IEnumerable<K>, Code> codeToModel, Func<Code, IQuoteBase, IEnumerable<T>> caller, Func<IEnumerable<T>, Result> resultToCallback)
		{
			IEnumerable<IGrouping<IQuoteBase, Tuple<string, IQuoteBase, K>>> groups = from t in modelList.Select(delegate(K m)
				{
					string code = modelToCode(m);
					return Tuple.Create(code, ConfigManager.GetQuoteBase(funcName, code), m);
				})
				group t by t.Item2;
			Func<IEnumerable<T>> func = delegate
			{
				List<T> results = new List<T>();
				foreach (IGrouping<IQuoteBase, Tuple<string, IQuoteBase, K>> group in groups)
				{
					IEnumerable<T> part = caller(codeToModel(group.Select((Tuple<string, IQuoteBase, K> t) => t.Item3)), group.Key);
					if (part != null)
					{
						results.AddRange(part);
					}
				}
				return results;
			};
			// With no callback the work runs on the calling thread and the list is returned.
			// Otherwise the method returns null at once and the result goes only to the callback.
			if (callback == null)
			{
				return func();
			}
			Task.Factory.StartNew<IEnumerable<T>>(func, CancellationToken.None, TaskCreationOptions.PreferFairness, TaskScheduler.Default).ContinueWith(delegate(Task<IEnumerable<T>> task)
			{
				// An exception raised in func is observed here, and callback still runs, with an
				// empty result.
				if (task.IsFaulted)
				{
					AggregateException error = task.Exception;
					callback(resultToCallback(new List<T>()));
					return;
				}
				// The task is started with CancellationToken.None and has just been checked for
				// fault, so Result gives the finished list.
				callback(resultToCallback(task.Result));
			});
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ServerInfo GetServerInfo(Action<ServerInfo> callback = null)
		{
			// Uses the same name as the MIC overloads but a null code.
			return ConfigManager.GetQuoteBase(StringTable.Get(2070), null).GetServerInfo(callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IAnomalySignal InitAnomalySignal()
		{
			return ConfigManager.GetQuoteBase(StringTable.Get(2100), null).InitAnomalySignal();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IMonitoringSignal InitMonitoringSignal()
		{
			return ConfigManager.GetQuoteBase(StringTable.Get(1586), null).InitMonitoringSignal();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetQuoteLevel(string mic)
		{
			// Routed by the MIC, so each market's quote base reports its own level.
			return ConfigManager.GetQuoteBase(StringTable.Get(2138), mic).GetQuoteLevel(mic);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsCloneSnapshot()
		{
			return ConfigManager.GetQuoteBase(StringTable.Get(2168), null).IsCloneSnapshot();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetBlockSortTotalRecordCount(string prodCode, string marketCode, string sortFieldName, SortType sortType = SortType.DESC)
		{
			// Routed with a null market code, so the marketCode argument only reaches the quote
			// base's own method and does not choose the quote base.
			return ConfigManager.GetQuoteBase(StringTable.Get(2202), null).GetBlockSortTotalRecordCount(prodCode, marketCode, sortFieldName, sortType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetSortTotalRecordCount(IList<QuoteCode> prodGrp, IList<string> typeGrp, string sortFieldName, SortType sortType = SortType.DESC)
		{
			return ConfigManager.GetQuoteBase(StringTable.Get(2214), null).GetSortTotalRecordCount(prodGrp, typeGrp, sortFieldName, sortType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<QuoteSnapshot> Sort(string prodCode, string marketCode, string sortFieldName, IList<string> returnFieldNames, ParseToProductMode parseToProductMode, int startIndex = 0, int count = 100, SortType sortType = SortType.DESC)
		{
			// Uses the same name as GetBlockSortTotalRecordCount, so the count and the page come
			// from the same quote base. startIndex and count, which default to 0 and 100, pass
			// through unchanged.
			return ConfigManager.GetQuoteBase(StringTable.Get(2202), null).Sort(prodCode, marketCode, sortFieldName, returnFieldNames, parseToProductMode, startIndex, count, sortType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuotePrePostSnapshot GetPrePostSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames = null, Action<QuotePrePostSnapshot> callback = null)
		{
			return ConfigManager.GetQuoteBase(StringTable.Get(2242), marketCode).GetPrePostSnapshot(prodCode, marketCode, returnFieldNames, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<QuotePrePostSnapshot> GetPrePostSnapshot(IList<QuoteCode> productKeys, IList<string> returnFieldNames = null, Action<IList<QuotePrePostSnapshot>> callback = null)
		{
			// The same grouped pattern as the snapshot batch. Groups get a null callback, and the
			// joined list goes to the outer callback.
			IEnumerable<QuotePrePostSnapshot> enumerable = this.DispatchByQuoteBase<QuotePrePostSnapshot, QuoteCode, List<QuoteCode>, IList<QuotePrePostSnapshot>>(StringTable.Get(2242), productKeys, callback, (QuoteCode m) => m.MarketCode, (IEnumerable<QuoteCode> g) => g.ToList(), (List<QuoteCode> g, IQuoteBase j) => j.GetPrePostSnapshot(g, returnFieldNames, null), (IEnumerable<QuotePrePostSnapshot> j) => j.ToList());
			if (enumerable == null)
			{
				return null;
			}
			return enumerable.ToList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual HkvcmSnap GetHKVCMSnapshot(QuoteCode productKey, Action<HkvcmSnap> callback = null)
		{
			// Reads productKey.MarketCode before routing, so a null productKey throws here.
			return ConfigManager.GetQuoteBase(StringTable.Get(2282), productKey.MarketCode).GetHKVCMSnapshot(productKey, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<HkvcmSnap> GetHKVCMSnapshot(IList<QuoteCode> productKeys, Action<IList<HkvcmSnap>> callback = null)
		{
			// Groups by each key's MarketCode, so keys for different markets can be served by
			// different quote bases in one call.
			IEnumerable<HkvcmSnap> enumerable = this.DispatchByQuoteBase<HkvcmSnap, QuoteCode, List<QuoteCode>, IList<HkvcmSnap>>(StringTable.Get(2282), productKeys, callback, (QuoteCode m) => m.MarketCode, (IEnumerable<QuoteCode> g) => g.ToList(), (List<QuoteCode> g, IQuoteBase j) => j.GetHKVCMSnapshot(g, null), (IEnumerable<HkvcmSnap> j) => j.ToList());
			if (enumerable == null)
			{
				return null;
			}
			return enumerable.ToList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HkcasSnap GetHKCASSnapshot(QuoteCode productKey, Action<HkcasSnap> callback = null)
		{
			// Routed by the key's market code, as in the HKVCM overload.
			return ConfigManager.GetQuoteBase(StringTable.Get(2318), productKey.MarketCode).GetHKCASSnapshot(productKey, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<HkcasSnap> GetHKCASSnapshot(IList<QuoteCode> productKeys, Action<IList<HkcasSnap>> callback = null)
		{
			IEnumerable<HkcasSnap> enumerable = this.DispatchByQuoteBase<HkcasSnap, QuoteCode, List<QuoteCode>, IList<HkcasSnap>>(StringTable.Get(2318), productKeys, callback, (QuoteCode m) => m.MarketCode, (IEnumerable<QuoteCode> g) => g.ToList(), (List<QuoteCode> g, IQuoteBase j) => j.GetHKCASSnapshot(g, null), (IEnumerable<HkcasSnap> j) => j.ToList());
			if (enumerable == null)
			{
				return null;
			}
			return enumerable.ToList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<UnderlyingCodeGroup> GetUnderlyingCodesByMarket(string marketCode, UnderlyingType underlyingType)
		{
			// Routed by marketCode, which is also passed on as the query argument.
			return ConfigManager.GetQuoteBase(StringTable.Get(2354), marketCode).GetUnderlyingCodesByMarket(marketCode, underlyingType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<QuoteSnapshot> GetKeyboradWizardForOutsidePartFutures(string searchCode, int maxValue = 20, IList<string> filterTypeCodes = null, IList<string> outsideMarketTypeCodes = null, IList<string> outsideFuturesByChars = null, bool queryPreName = false, bool queryShortCuts = false)
		{
			// Routed by name alone. All filter arguments and flags pass through, with maxValue
			// defaulting to 20.
			return ConfigManager.GetQuoteBase(StringTable.Get(2410), null).GetKeyboradWizardForOutsidePartFutures(searchCode, maxValue, filterTypeCodes, outsideMarketTypeCodes, outsideFuturesByChars, queryPreName, queryShortCuts);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<string> GetKeyboradWizardPreName(string key)
		{
			return ConfigManager.GetQuoteBase(StringTable.Get(2490), null).GetKeyboradWizardPreName(key);
		}
	}
}
