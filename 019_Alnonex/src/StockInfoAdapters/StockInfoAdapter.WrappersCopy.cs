/*
 * Adapts an h5apiCharp stock-info object to the framework's IStockInfo interface and turns each
 * native result into a framework wrapper object. Request methods take an optional RecvStockInfo
 * listener. When one is given, a copy is stored in a per-kind field and a private handler is
 * registered with the native call. When the native side later calls that handler, it copies the
 * pointed-to integers into a managed array and passes them to the stored listener. Cache methods
 * read the native object's cached result and wrap it without touching any field. Every handler
 * first replaces the wrapped native object with the one it receives, so any call made after a
 * callback goes to that object.
 */
using Alnonex.Framework.Communication;
namespace StockInfoAdapters
{
	/// <summary>
	/// Holds one native stock-info object and, for each request kind, the listener from the last
	/// request of that kind. The class has no access modifier and its constructor is internal, so
	/// only code in the same assembly can create it.
	/// </summary>
	class StockInfoAdapter : IStockInfo
	{
		/// <summary>
		/// The native object that every request and cache method calls into. The constructor sets
		/// it, and each receive handler overwrites it with the object its native callback carries,
		/// so it can change during the adapter's life.
		/// </summary>
		private h5apiCharp.CH5IStockInfo stockInfo;
		/// <summary>
		/// Last result of GetInItInfo. It is reset to null at the start of each call, so it never
		/// keeps a wrapper from an earlier call after a call that got nothing.
		/// </summary>
		private Alnonex.Framework.Communication.IStockInitInfo initInfo;
		/// <summary>
		/// bidOffer, simpleQuote, simpleTrend, hisSimpleTrend and the neeqzs, neeqxy, byClose,
		/// byAverage and gsqdbj fields below each hold the wrapper last returned by their request
		/// method. Each follows the same rule: it is reset to null first, so a request that gets a
		/// null native result leaves null here.
		/// </summary>
		private Alnonex.Framework.Communication.IBidOffer bidOffer;
		private Alnonex.Framework.Communication.ISimpleQuote simpleQuote;
		private Alnonex.Framework.Communication.ISimpleTrend simpleTrend;
		private Alnonex.Framework.Communication.ISimpleTrend hisSimpleTrend;
		private Alnonex.Framework.Communication.IKInfo kInfo;
		private Alnonex.Framework.Communication.INEEQZSLevelQuote neeqzsLevelQuote;
		private Alnonex.Framework.Communication.INEEQZSOrderQuote neeqzsOrderQuote;
		private Alnonex.Framework.Communication.INEEQXYOrderQuote neeqxyOrderQuote;
		private Alnonex.Framework.Communication.INEEQZSOrderLevelQuote neeqzsOrderLevelQuote;
		private Alnonex.Framework.Communication.IRealTimeByClose byCloseBlockTrade;
		private Alnonex.Framework.Communication.IRealTimeByAverage byAverageBlockTrade;
		private Alnonex.Framework.Communication.IGSQDBJQuote gsqdbjQuote;
		private Alnonex.Framework.Communication.IHKVCMStockQuote hkVcmStockQuote;
		private Alnonex.Framework.Communication.IHKCASStockQuote hkCasStockQuote;
		private Alnonex.Framework.Communication.IHKPOSStockQuote hkPosStockQuote;
		/// <summary>
		/// Listener copies, one per request kind. A receive handler forwards only when its field is
		/// non-null, and each request method nulls its field before deciding. So a request made
		/// without a listener also stops forwarding for native callbacks from earlier requests of
		/// that kind.
		/// </summary>
		private Alnonex.Framework.Communication.RecvStockInfo bidOfferRecv;
		private Alnonex.Framework.Communication.RecvStockInfo kLineRecv;
		private Alnonex.Framework.Communication.RecvStockInfo simpleQuoteRecv;
		private Alnonex.Framework.Communication.RecvStockInfo simpleTrendRecv;
		private Alnonex.Framework.Communication.RecvStockInfo hisSimpleTrendRecv;
		private Alnonex.Framework.Communication.RecvStockInfo neeqzsLevelQuoteRecv;
		private Alnonex.Framework.Communication.RecvStockInfo neeqzsOrderQuoteRecv;
		private Alnonex.Framework.Communication.RecvStockInfo neeqxyOrderQuoteRecv;
		private Alnonex.Framework.Communication.RecvStockInfo neeqzsOrderLevelQuoteRecv;
		private Alnonex.Framework.Communication.RecvStockInfo byCloseRecv;
		private Alnonex.Framework.Communication.RecvStockInfo byAverageRecv;
		private Alnonex.Framework.Communication.RecvStockInfo gsqdbjRecv;
		private Alnonex.Framework.Communication.RecvStockInfo hkVcmRecv;
		private Alnonex.Framework.Communication.RecvStockInfo hkPosRecv;
		private Alnonex.Framework.Communication.RecvStockInfo hkCasRecv;
		/// <summary>
		/// Nulls every field, then stores info as given. info is not checked: if it is null, the
		/// first request or cache method throws NullReferenceException when it dereferences
		/// stockInfo.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal StockInfoAdapter(h5apiCharp.CH5IStockInfo info)
		{
			stockInfo = null;
			initInfo = null;
			bidOffer = null;
			simpleQuote = null;
			simpleTrend = null;
			hisSimpleTrend = null;
			kInfo = null;
			neeqzsLevelQuote = null;
			neeqzsOrderQuote = null;
			neeqxyOrderQuote = null;
			neeqzsOrderLevelQuote = null;
			byCloseBlockTrade = null;
			byAverageBlockTrade = null;
			gsqdbjQuote = null;
			hkVcmStockQuote = null;
			hkCasStockQuote = null;
			hkPosStockQuote = null;
			bidOfferRecv = null;
			kLineRecv = null;
			simpleQuoteRecv = null;
			simpleTrendRecv = null;
			hisSimpleTrendRecv = null;
			neeqzsLevelQuoteRecv = null;
			neeqzsOrderQuoteRecv = null;
			neeqxyOrderQuoteRecv = null;
			neeqzsOrderLevelQuoteRecv = null;
			byCloseRecv = null;
			byAverageRecv = null;
			gsqdbjRecv = null;
			hkVcmRecv = null;
			hkPosRecv = null;
			hkCasRecv = null;
			stockInfo = info;
		}
		/// <summary>
		/// Asks the native object for its initial info and wraps a non-null result in a new
		/// InitInfoWrappers.InitInfo. A null native result gives a null return. Each call builds a
		/// new wrapper and replaces initInfo.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.IStockInitInfo GetInItInfo()
		{
			initInfo = null;
			h5apiCharp.CH5IStockInitInfo info = stockInfo.GetInItInfo();
			if (info != null)
			{
				initInfo = new InitInfoWrappers.InitInfo(info);
			}
			return initInfo;
		}
		/// <summary>
		/// Clears the stored wrapper and listener first. With a listener, it stores a new
		/// RecvStockInfo built from recv.Invoke and gives the native call a delegate bound to
		/// OnSimpleTrendRecv on this adapter. Without one, it passes a null callback. param goes to
		/// the native call unchanged. A non-null native result is wrapped in a new SimpleTrend and
		/// remembered. The request methods below repeat these steps, except that the three HK
		/// methods keep their wrapper only in a local.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.ISimpleTrend GetSimpleTrendInfo(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			simpleTrend = null;
			simpleTrendRecv = null;
			h5apiCharp.CH5ISimpleTrend result = null;
			if (recv != null)
			{
				// The copy is a separate delegate instance that calls the caller's delegate. If
				// recv is multicast, Invoke runs all of its targets in order.
				simpleTrendRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				// The native side gets the handler, not recv. Every callback therefore passes
				// through OnSimpleTrendRecv, which copies the values and supplies this adapter as
				// the sender.
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnSimpleTrendRecv);
				result = stockInfo.GetSimpleTrendInfo(callback, param);
			}
			else result = stockInfo.GetSimpleTrendInfo((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			// A null native result leaves simpleTrend at the null set above, so the caller
			// receives null.
			if (result != null)
			{
				simpleTrend = new SimpleTrendWrappers.SimpleTrend(result);
			}
			return simpleTrend;
		}
		/// <summary>
		/// Same steps as GetSimpleTrendInfo, with date passed first to the native call unchanged
		/// and without checks. It has its own wrapper field, listener field and
		/// OnHisSimpleTrendRecv handler. A history request therefore neither replaces nor clears
		/// the live trend listener, and a live request does not affect the history one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.ISimpleTrend GetHisSimpleTrendInfo(string date, Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			hisSimpleTrend = null;
			hisSimpleTrendRecv = null;
			h5apiCharp.CH5ISimpleTrend result = null;
			if (recv != null)
			{
				hisSimpleTrendRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnHisSimpleTrendRecv);
				result = stockInfo.GetHisSimpleTrendInfo(date, callback, param);
			}
			else result = stockInfo.GetHisSimpleTrendInfo(date, (h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			if (result != null)
			{
				hisSimpleTrend = new SimpleTrendWrappers.SimpleTrend(result);
			}
			return hisSimpleTrend;
		}
		/// <summary>
		/// Requests a simple quote and wraps a non-null result in SimpleQuoteWrappers.SimpleQuote.
		/// The handler reads simpleQuoteRecv at callback time, so calling again with another
		/// listener redirects all later simple-quote callbacks to the new one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.ISimpleQuote GetSimpleQuoteInfo(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			simpleQuote = null;
			simpleQuoteRecv = null;
			h5apiCharp.CH5ISimpleQuote result = null;
			if (recv != null)
			{
				simpleQuoteRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnSimpleQuoteRecv);
				result = stockInfo.GetSimpleQuoteInfo(callback, param);
			}
			else result = stockInfo.GetSimpleQuoteInfo((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			if (result != null)
			{
				simpleQuote = new SimpleQuoteWrappers.SimpleQuote(result);
			}
			return simpleQuote;
		}
		/// <summary>
		/// Requests bid/offer data and wraps it in BidOfferWrappers.BidOffer. For example,
		/// GetBidOffer(a, p) followed by GetBidOffer(null, p) sets bidOfferRecv to null on the
		/// second call. From then on, OnBidOfferRecv updates stockInfo but forwards nothing from
		/// either registration.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.IBidOffer GetBidOffer(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			bidOffer = null;
			bidOfferRecv = null;
			h5apiCharp.CH5IBidOffer result = null;
			if (recv != null)
			{
				bidOfferRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnBidOfferRecv);
				result = stockInfo.GetBidOffer(callback, param);
			}
			else result = stockInfo.GetBidOffer((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			if (result != null)
			{
				bidOffer = new BidOfferWrappers.BidOffer(result);
			}
			return bidOffer;
		}
		/// <summary>
		/// Reads the native trend cache without registering a callback and without changing
		/// simpleTrend or simpleTrendRecv. A non-null cache object gets a fresh SimpleTrend wrapper
		/// on each call.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.ISimpleTrend GetSimpleTrendCache()
		{
			Alnonex.Framework.Communication.ISimpleTrend result = null;
			h5apiCharp.CH5ISimpleTrend cache = stockInfo.GetSimpleTrendCache();
			if (cache != null)
			{
				result = new SimpleTrendWrappers.SimpleTrend(cache);
			}
			return result;
		}
		/// <summary>
		/// Wraps the native K-line cache and passes KType.KTYPE_DAY to the wrapper on every call.
		/// The type is not taken from the cache object, and no other type is chosen here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.IKInfo GetKLineCache()
		{
			Alnonex.Framework.Communication.IKInfo result = null;
			h5apiCharp.CH5IKInfo cache = stockInfo.GetKLineCache();
			if (cache != null)
			{
				result = new KInfoWrappers.KInfo(cache, Alnonex.Framework.Communication.KType.KTYPE_DAY);
			}
			return result;
		}
		/// <summary>
		/// Wraps the cached bid/offer object, if any, in a new BidOffer. It does not touch
		/// bidOffer, so it is independent of the last GetBidOffer result.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.IBidOffer GetBidOfferCache()
		{
			Alnonex.Framework.Communication.IBidOffer result = null;
			h5apiCharp.CH5IBidOffer cache = stockInfo.GetBidOfferCache();
			if (cache != null) result = new BidOfferWrappers.BidOffer(cache);
			return result;
		}
		/// <summary>
		/// Wraps the cached simple quote, if any. No field is read or written except stockInfo.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.ISimpleQuote GetSimpleQuoteInfoCache()
		{
			Alnonex.Framework.Communication.ISimpleQuote result = null;
			h5apiCharp.CH5ISimpleQuote cache = stockInfo.GetSimpleQuoteInfoCache();
			if (cache != null) result = new SimpleQuoteWrappers.SimpleQuote(cache);
			return result;
		}
		/// <summary>
		/// Request steps for the NEEQZS level quote, with result wrapper NeeqzsLevelQuote, handler
		/// OnNeeqzsLevelQuoteRecv and listener field neeqzsLevelQuoteRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.INEEQZSLevelQuote GetNEEQZSLevelQuote(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			neeqzsLevelQuote = null;
			neeqzsLevelQuoteRecv = null;
			h5apiCharp.CH5INEEQZSLevelQuote result = null;
			if (recv != null)
			{
				neeqzsLevelQuoteRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnNeeqzsLevelQuoteRecv);
				result = stockInfo.GetNEEQZSLevelQuote(callback, param);
			}
			else
			{
				result = stockInfo.GetNEEQZSLevelQuote((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			}
			if (result != null)
			{
				neeqzsLevelQuote = new NeeqzsLevelQuoteWrappers.NeeqzsLevelQuote(result);
			}
			return neeqzsLevelQuote;
		}
		/// <summary>
		/// Cache counterpart of GetNEEQZSLevelQuote. It returns null when the native cache is null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.INEEQZSLevelQuote GetNEEQZSLevelQuoteCache()
		{
			Alnonex.Framework.Communication.INEEQZSLevelQuote result = null;
			h5apiCharp.CH5INEEQZSLevelQuote cache = stockInfo.GetNEEQZSLevelQuoteCache();
			if (cache != null) result = new NeeqzsLevelQuoteWrappers.NeeqzsLevelQuote(cache);
			return result;
		}
		/// <summary>
		/// Request steps for the NEEQZS order quote, wrapped in NeeqzsOrderQuote. Callbacks go
		/// through OnNeeqzsOrderQuoteRecv to neeqzsOrderQuoteRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.INEEQZSOrderQuote GetNEEQZSOrderQuote(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			neeqzsOrderQuote = null;
			neeqzsOrderQuoteRecv = null;
			h5apiCharp.CH5INEEQZSOrderQuote result = null;
			if (recv != null)
			{
				neeqzsOrderQuoteRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnNeeqzsOrderQuoteRecv);
				result = stockInfo.GetNEEQZSOrderQuote(callback, param);
			}
			else
			{
				result = stockInfo.GetNEEQZSOrderQuote((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			}
			if (result != null)
			{
				neeqzsOrderQuote = new NeeqzsOrderQuoteWrappers.NeeqzsOrderQuote(result);
			}
			return neeqzsOrderQuote;
		}
		/// <summary>
		/// Cache counterpart of GetNEEQZSOrderQuote, using the same wrapper type as the request
		/// method.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.INEEQZSOrderQuote GetNEEQZSOrderQuoteCache()
		{
			Alnonex.Framework.Communication.INEEQZSOrderQuote result = null;
			h5apiCharp.CH5INEEQZSOrderQuote cache = stockInfo.GetNEEQZSOrderQuoteCache();
			if (cache != null) result = new NeeqzsOrderQuoteWrappers.NeeqzsOrderQuote(cache);
			return result;
		}
		/// <summary>
		/// Request steps for the NEEQXY order quote. The wrapper class is
		/// NeeqXyOrderQuoteWrappers.NeeqXyOrderQuote, and the handler is OnNeeqxyOrderQuoteRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.INEEQXYOrderQuote GetNEEQXYOrderQuote(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			neeqxyOrderQuote = null;
			neeqxyOrderQuoteRecv = null;
			h5apiCharp.CH5INEEQXYOrderQuote result = null;
			if (recv != null)
			{
				neeqxyOrderQuoteRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnNeeqxyOrderQuoteRecv);
				result = stockInfo.GetNEEQXYOrderQuote(callback, param);
			}
			else
			{
				result = stockInfo.GetNEEQXYOrderQuote((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			}
			if (result != null)
			{
				neeqxyOrderQuote = new NeeqXyOrderQuoteWrappers.NeeqXyOrderQuote(result);
			}
			return neeqxyOrderQuote;
		}
		/// <summary>
		/// Cache counterpart of GetNEEQXYOrderQuote. It builds a new wrapper per call and returns
		/// null when the native cache is null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.INEEQXYOrderQuote GetNEEQXYOrderQuoteCache()
		{
			Alnonex.Framework.Communication.INEEQXYOrderQuote result = null;
			h5apiCharp.CH5INEEQXYOrderQuote cache = stockInfo.GetNEEQXYOrderQuoteCache();
			if (cache != null) result = new NeeqXyOrderQuoteWrappers.NeeqXyOrderQuote(cache);
			return result;
		}
		/// <summary>
		/// Request steps for the NEEQZS order-level quote, kept apart from the plain level and
		/// order quotes through its own field and handler OnNeeqzsOrderLevelQuoteRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.INEEQZSOrderLevelQuote GetNEEQZSOrderLevelQuote(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			neeqzsOrderLevelQuote = null;
			neeqzsOrderLevelQuoteRecv = null;
			h5apiCharp.CH5INEEQZSOrderLevelQuote result = null;
			if (recv != null)
			{
				neeqzsOrderLevelQuoteRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnNeeqzsOrderLevelQuoteRecv);
				result = stockInfo.GetNEEQZSOrderLevelQuote(callback, param);
			}
			else
			{
				result = stockInfo.GetNEEQZSOrderLevelQuote((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			}
			if (result != null)
			{
				neeqzsOrderLevelQuote = new NeeqzsOrderLevelQuoteWrappers.NeeqzsOrderLevelQuote(result);
			}
			return neeqzsOrderLevelQuote;
		}
		/// <summary>
		/// Cache counterpart of GetNEEQZSOrderLevelQuote.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.INEEQZSOrderLevelQuote GetNEEQZSOrderLevelQuoteCache()
		{
			Alnonex.Framework.Communication.INEEQZSOrderLevelQuote result = null;
			h5apiCharp.CH5INEEQZSOrderLevelQuote cache = stockInfo.GetNEEQZSOrderLevelQuoteCache();
			if (cache != null) result = new NeeqzsOrderLevelQuoteWrappers.NeeqzsOrderLevelQuote(cache);
			return result;
		}
		/// <summary>
		/// Request steps for block trades by close. The native GetByCloseBlockTrade result is
		/// wrapped in ByCloseWrappers.ByCloseBlockTrade, and callbacks go through OnByCloseRecv to
		/// byCloseRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.IRealTimeByClose GetByCloseBlockTrade(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			byCloseBlockTrade = null;
			byCloseRecv = null;
			h5apiCharp.CH5IRealTimeByClose result = null;
			if (recv != null)
			{
				byCloseRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnByCloseRecv);
				result = stockInfo.GetByCloseBlockTrade(callback, param);
			}
			else
			{
				result = stockInfo.GetByCloseBlockTrade((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			}
			if (result != null)
			{
				byCloseBlockTrade = new ByCloseWrappers.ByCloseBlockTrade(result);
			}
			return byCloseBlockTrade;
		}
		/// <summary>
		/// Reads the native GetRealTimeByCloseCache and wraps it in the same ByCloseBlockTrade type
		/// as the request method, so both return the same wrapper class.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.IRealTimeByClose GetRealTimeByCloseCache()
		{
			Alnonex.Framework.Communication.IRealTimeByClose result = null;
			h5apiCharp.CH5IRealTimeByClose cache = stockInfo.GetRealTimeByCloseCache();
			if (cache != null) result = new ByCloseWrappers.ByCloseBlockTrade(cache);
			return result;
		}
		/// <summary>
		/// Request steps for block trades by average. The result is wrapped in
		/// ByAverageWrappers.ByAverageBlockTrade, and callbacks go through OnByAverageRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.IRealTimeByAverage GetByAverageBlockTrade(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			byAverageBlockTrade = null;
			byAverageRecv = null;
			h5apiCharp.CH5IRealTimeByAverage result = null;
			if (recv != null)
			{
				byAverageRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnByAverageRecv);
				result = stockInfo.GetByAverageBlockTrade(callback, param);
			}
			else
			{
				result = stockInfo.GetByAverageBlockTrade((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			}
			if (result != null)
			{
				byAverageBlockTrade = new ByAverageWrappers.ByAverageBlockTrade(result);
			}
			return byAverageBlockTrade;
		}
		/// <summary>
		/// Reads the native GetRealTimeByAverageCache and wraps it in ByAverageBlockTrade.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.IRealTimeByAverage GetRealTimeByAverageCache()
		{
			Alnonex.Framework.Communication.IRealTimeByAverage result = null;
			h5apiCharp.CH5IRealTimeByAverage cache = stockInfo.GetRealTimeByAverageCache();
			if (cache != null) result = new ByAverageWrappers.ByAverageBlockTrade(cache);
			return result;
		}
		/// <summary>
		/// Serves IGSQDBJQuote by calling the native GetGsdbjNapHq, whose CH5GSQDBJNAPHQ result is
		/// wrapped in GsqdbjWrappers.GsqdbjQuote. Callbacks go through OnGsqdbjRecv to gsqdbjRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.IGSQDBJQuote GetGSQDBJQuote(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			gsqdbjQuote = null;
			gsqdbjRecv = null;
			h5apiCharp.CH5GSQDBJNAPHQ result = null;
			if (recv != null)
			{
				gsqdbjRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnGsqdbjRecv);
				result = stockInfo.GetGsdbjNapHq(callback, param);
			}
			else result = stockInfo.GetGsdbjNapHq((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			if (result != null)
			{
				gsqdbjQuote = new GsqdbjWrappers.GsqdbjQuote(result);
			}
			return gsqdbjQuote;
		}
		/// <summary>
		/// Reads the native GetGsdbjNapHqCache and wraps a non-null result in GsqdbjQuote.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.IGSQDBJQuote GetGSQDBJQuoteCache()
		{
			Alnonex.Framework.Communication.IGSQDBJQuote result = null;
			h5apiCharp.CH5GSQDBJNAPHQ cache = stockInfo.GetGsdbjNapHqCache();
			if (cache != null)
			{
				result = new GsqdbjWrappers.GsqdbjQuote(cache);
			}
			return result;
		}
		/// <summary>
		/// Calls the native GetBreakerVCM and wraps the breaker info in the framework's
		/// HKVCMStockQuote. The wrapper is kept only in the local quote, so this method changes
		/// just hkVcmRecv among the fields, resetting it and then setting it when recv is given.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.IHKVCMStockQuote GetHKVCMStockQuote(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			Alnonex.Framework.Communication.IHKVCMStockQuote quote = null;
			hkVcmRecv = null;
			h5apiCharp.CH5IVCMStockBreakerInfo breakerInfo = null;
			if (recv != null)
			{
				hkVcmRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnHkVcmRecv);
				breakerInfo = stockInfo.GetBreakerVCM(callback, param);
			}
			else breakerInfo = stockInfo.GetBreakerVCM((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			if (breakerInfo != null)
			{
				quote = new Alnonex.Framework.Communication.HKVCMStockQuote(breakerInfo);
			}
			return quote;
		}
		/// <summary>
		/// Wraps the native GetBreakerVCMCache result in HKVCMStockQuote, or returns null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.IHKVCMStockQuote GetHKVCMStockQuoteCache()
		{
			Alnonex.Framework.Communication.IHKVCMStockQuote result = null;
			h5apiCharp.CH5IVCMStockBreakerInfo cache = stockInfo.GetBreakerVCMCache();
			if (cache != null)
			{
				result = new Alnonex.Framework.Communication.HKVCMStockQuote(cache);
			}
			return result;
		}
		/// <summary>
		/// Same shape as GetHKVCMStockQuote for the CAS breaker: it calls GetBreakerCAS, wraps the
		/// result in HKCASStockQuote and registers OnHkCasRecv only when recv is non-null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.IHKCASStockQuote GetHKCASStockQuote(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			Alnonex.Framework.Communication.IHKCASStockQuote quote = null;
			hkCasRecv = null;
			h5apiCharp.CH5ICASStockBreakerInfo breakerInfo = null;
			if (recv != null)
			{
				hkCasRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnHkCasRecv);
				breakerInfo = stockInfo.GetBreakerCAS(callback, param);
			}
			else breakerInfo = stockInfo.GetBreakerCAS((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			if (breakerInfo != null)
			{
				quote = new Alnonex.Framework.Communication.HKCASStockQuote(breakerInfo);
			}
			return quote;
		}
		/// <summary>
		/// Wraps the native GetBreakerCASCache result in HKCASStockQuote, or returns null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.IHKCASStockQuote GetHKCASStockQuoteCache()
		{
			Alnonex.Framework.Communication.IHKCASStockQuote result = null;
			h5apiCharp.CH5ICASStockBreakerInfo cache = stockInfo.GetBreakerCASCache();
			if (cache != null)
			{
				result = new Alnonex.Framework.Communication.HKCASStockQuote(cache);
			}
			return result;
		}
		/// <summary>
		/// Same shape as GetHKVCMStockQuote for the POS breaker: it calls GetBreakerPOS, wraps the
		/// result in HKPOSStockQuote and forwards callbacks through OnHkPosRecv to hkPosRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public unsafe Alnonex.Framework.Communication.IHKPOSStockQuote GetHKPOSStockQuote(Alnonex.Framework.Communication.RecvStockInfo recv, int param)
		{
			Alnonex.Framework.Communication.IHKPOSStockQuote quote = null;
			hkPosRecv = null;
			h5apiCharp.CH5IPOSStockBreakerInfo breakerInfo = null;
			if (recv != null)
			{
				hkPosRecv = new Alnonex.Framework.Communication.RecvStockInfo(recv.Invoke);
				h5apiCharp.H5_RECV_FUNCTIONDelegate callback = new h5apiCharp.H5_RECV_FUNCTIONDelegate(OnHkPosRecv);
				breakerInfo = stockInfo.GetBreakerPOS(callback, param);
			}
			else breakerInfo = stockInfo.GetBreakerPOS((h5apiCharp.H5_RECV_FUNCTIONDelegate)null, param);
			if (breakerInfo != null)
			{
				quote = new Alnonex.Framework.Communication.HKPOSStockQuote(breakerInfo);
			}
			return quote;
		}
		/// <summary>
		/// Wraps the native GetBreakerPOSCache result in HKPOSStockQuote, or returns null. It is
		/// the last cache method and follows the same null rule as the others.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Alnonex.Framework.Communication.IHKPOSStockQuote GetHKPOSStockQuoteCache()
		{
			Alnonex.Framework.Communication.IHKPOSStockQuote result = null;
			h5apiCharp.CH5IPOSStockBreakerInfo cache = stockInfo.GetBreakerPOSCache();
			if (cache != null)
			{
				result = new Alnonex.Framework.Communication.HKPOSStockQuote(cache);
			}
			return result;
		}
		/// <summary>
		/// Native callback for bid/offer requests. It makes info the adapter's native object. Then,
		/// only if a listener is stored, it copies count ints from values into a new array and
		/// calls the listener with this adapter as sender, plus the same type, the clamped count,
		/// the array and param. Example: count 3 copies values[0] through values[2] into a length-3
		/// array. Count -2 becomes 0, so an empty array is passed and values is not read.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnBidOfferRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			// This replacement happens even when no listener is stored, so a callback still
			// redirects later calls to the object it carries.
			stockInfo = info;
			if (bidOfferRecv != null)
			{
				// new int[n] throws for negative n, so the count is clamped to 0 first. The
				// listener also receives the clamped value.
				if (count < 0) count = 0;
				int[] items = new int[count];
				// Reads exactly count ints through the pointer, so the native side must supply at
				// least that many.
				for (int i = 0; i < count; i++) items[i] = values[i];
				// items is passed by ref, but the handler never reads it afterwards. Replacing or
				// changing the array in the listener has no effect here, and the native buffer is
				// untouched because items is a copy.
				bidOfferRecv(this, type, count, ref items, param);
			}
			// The result is fixed at 0 whatever the listener does. An exception thrown by the
			// listener is not caught here.
			return 0;
		}
		/// <summary>
		/// Same steps as OnBidOfferRecv, forwarding to kLineRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnKLineRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (kLineRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				kLineRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards simple-quote callbacks. Because stockInfo is replaced before the listener runs,
		/// a listener that calls GetSimpleQuoteInfoCache on the sender reads from the native object
		/// this callback delivered.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnSimpleQuoteRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (simpleQuoteRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				simpleQuoteRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards live trend callbacks to simpleTrendRecv with the clamped count and copied
		/// values.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnSimpleTrendRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (simpleTrendRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				simpleTrendRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards history trend callbacks to hisSimpleTrendRecv. It is separate from
		/// OnSimpleTrendRecv, so each trend kind reaches only its own listener.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnHisSimpleTrendRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (hisSimpleTrendRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				hisSimpleTrendRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards NEEQZS level-quote callbacks. A zero count still reaches the listener, with an
		/// empty array.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnNeeqzsLevelQuoteRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (neeqzsLevelQuoteRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				neeqzsLevelQuoteRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards NEEQZS order-quote callbacks to neeqzsOrderQuoteRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnNeeqzsOrderQuoteRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (neeqzsOrderQuoteRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				neeqzsOrderQuoteRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards NEEQXY order-quote callbacks to neeqxyOrderQuoteRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnNeeqxyOrderQuoteRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (neeqxyOrderQuoteRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				neeqxyOrderQuoteRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards NEEQZS order-level callbacks to neeqzsOrderLevelQuoteRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnNeeqzsOrderLevelQuoteRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (neeqzsOrderLevelQuoteRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				neeqzsOrderLevelQuoteRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards by-close block-trade callbacks to byCloseRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnByCloseRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (byCloseRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				byCloseRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards by-average block-trade callbacks to byAverageRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnByAverageRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (byAverageRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				byAverageRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards callbacks from GetGsdbjNapHq registrations to gsqdbjRecv.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnGsqdbjRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (gsqdbjRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				gsqdbjRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards VCM breaker callbacks to hkVcmRecv, with this adapter, not the native object,
		/// as sender.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnHkVcmRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (hkVcmRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				hkVcmRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards CAS breaker callbacks to hkCasRecv after replacing stockInfo.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnHkCasRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (hkCasRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				hkCasRecv(this, type, count, ref items, param);
			}
			return 0;
		}
		/// <summary>
		/// Forwards POS breaker callbacks to hkPosRecv. Like every handler here, it returns 0 and
		/// builds a new array per callback.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private unsafe int OnHkPosRecv(int type, h5apiCharp.CH5IStockInfo info, int count, int* values, int param)
		{
			stockInfo = info;
			if (hkPosRecv != null)
			{
				if (count < 0) count = 0;
				int[] items = new int[count];
				for (int i = 0; i < count; i++) items[i] = values[i];
				hkPosRecv(this, type, count, ref items, param);
			}
			return 0;
		}
	}
}
