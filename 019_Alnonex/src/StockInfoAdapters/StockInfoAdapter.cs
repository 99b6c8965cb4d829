/*
 * Adapts a native h5apiCharp stock-information object to the managed IStockInfo interface. Each
 * request method passes the native side either null or a native receive delegate bound to a
 * private handler. It then wraps whatever native object comes back in a managed adapter, or
 * returns null when the native call returns null. The matching Cache methods wrap a cached native
 * object the same way, but they register nothing and leave the instance fields alone. When the
 * native side raises a notification, the handler switches to the native info object it was given,
 * copies the unmanaged field array into a managed array and forwards it to the stored callback for
 * that request kind.
 */
namespace StockInfoAdapters
{
    using Alnonex.Framework.Communication;
    using BidOffers;
    using QuoteAdapters2;
    using RealTimeByCloseAdapters;
    using RealTimeByAverageAdapters;
    using QuoteAdapters;
    
    unsafe partial class StockInfoAdapter: IStockInfo
    {
        /// <summary>
        /// Native object that every request and cache method calls into. The constructor sets it,
        /// and each notification handler replaces it with the info object the native side passes
        /// in, so calls made after a notification go to that object.
        /// </summary>
        private h5apiCharp.CH5IStockInfo h5StockInfo;
        /// <summary>
        /// Last managed wrapper produced by each request method. Each method resets its own field
        /// to null before calling the native side, so a request that returns null leaves null here
        /// rather than the previous result. The HK VCM, CAS and POS methods return a local instead
        /// and do not write these fields.
        /// </summary>
        private IStockInitInfo initInfo = null;
        private IBidOffer bidOffer = null;
        private ISimpleQuote simpleQuote = null;
        private ISimpleTrend simpleTrend = null;
        private ISimpleTrend hisSimpleTrend = null;
        private IKInfo kInfo = null;
        private INEEQZSLevelQuote neeqZsLevelQuote = null;
        private INEEQZSOrderQuote neeqZsOrderQuote = null;
        private INEEQXYOrderQuote neeqXyOrderQuote = null;
        private INEEQZSOrderLevelQuote neeqZsOrderLevelQuote = null;
        private IRealTimeByClose realTimeByClose = null;
        private IRealTimeByAverage realTimeByAverage = null;
        private IGSQDBJQuote gsqdbjQuote = null;
        private IHKVCMStockQuote hkVcmStockQuote = null;
        private IHKCASStockQuote hkCasStockQuote = null;
        private IHKPOSStockQuote hkPosStockQuote = null;

        /// <summary>
        /// Caller callbacks, one per request kind. A field is non-null only while the most recent
        /// call to its request method supplied a callback. Handlers read these fields when a
        /// notification arrives, so the value at that moment decides whether the notification is
        /// forwarded and to which delegate.
        /// </summary>
        private RecvStockInfo bidOfferCallback = null;
        private RecvStockInfo stockCallback = null;
        private RecvStockInfo simpleQuoteCallback = null;
        private RecvStockInfo simpleTrendCallback = null;
        private RecvStockInfo hisSimpleTrendCallback = null;
        private RecvStockInfo neeqZsLevelQuoteCallback = null;
        private RecvStockInfo neeqZsOrderQuoteCallback = null;
        private RecvStockInfo neeqXyOrderQuoteCallback = null;
        private RecvStockInfo neeqZsOrderLevelQuoteCallback = null;
        private RecvStockInfo realTimeByCloseCallback = null;
        private RecvStockInfo realTimeByAverageCallback = null;
        private RecvStockInfo gsqdbjQuoteCallback = null;
        private RecvStockInfo hkVcmStockQuoteCallback = null;
        private RecvStockInfo hkPosStockQuoteCallback = null;
        private RecvStockInfo hkCasStockQuoteCallback = null;

        /// <summary>
        /// Only code in the same assembly can construct this adapter. The native object is stored
        /// as given, with no null check, and every request and cache method dereferences it.
        /// </summary>
        internal StockInfoAdapter(h5apiCharp.CH5IStockInfo stockInfo)
        {
            this.h5StockInfo = stockInfo;
        }

        /// <summary>
        /// Asks the native object for initialization info on every call rather than reusing an
        /// earlier result. initInfo ends up null when the native call returns null.
        /// </summary>
        public IStockInitInfo GetInItInfo()
        {
            this.initInfo = null;

            h5apiCharp.CH5IStockInitInfo source = h5StockInfo.GetInItInfo();
            if (source != null)
            {
                this.initInfo = new StockInitInfo(source);
            }
            return this.initInfo;
        }

        /// <summary>
        /// Requests trend data with an optional push subscription. With a callback, the caller's
        /// delegate is stored and the native side gets a delegate bound to OnSimpleTrendReceived,
        /// which forwards later notifications to the caller. Without one, null is passed and no
        /// notifications reach the caller. Either way, the returned native object is wrapped in
        /// SimpleTrend, or null is returned.
        /// </summary>
        public ISimpleTrend GetSimpleTrendInfo(RecvStockInfo callback, int param)
        {
            // Clearing both fields first means a call without a callback also stops forwarding for
            // notifications from earlier subscriptions, because the handler then finds a null
            // field.
            this.simpleTrend = null;
            this.simpleTrendCallback = null;
            h5apiCharp.CH5ISimpleTrend source = null;

            if (callback != null)
            {
                this.simpleTrendCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnSimpleTrendReceived);
                source = h5StockInfo.GetSimpleTrendInfo(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetSimpleTrendInfo(null, param);
            }

            if (source != null)
            {
                this.simpleTrend = new SimpleTrend(source);
            }
            return this.simpleTrend;
        }
        /// <summary>
        /// Same flow as GetSimpleTrendInfo for historical trend data. The date is passed through
        /// unchanged, and notifications go through OnHisSimpleTrendReceived to a separate callback
        /// field, so a live and a historical subscription each keep their own callback.
        /// </summary>
        public ISimpleTrend GetHisSimpleTrendInfo(string date, RecvStockInfo callback, int param)
        {
            this.hisSimpleTrend = null;
            this.hisSimpleTrendCallback = null;
            h5apiCharp.CH5ISimpleTrend source = null;

            if (callback != null)
            {
                this.hisSimpleTrendCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnHisSimpleTrendReceived);
                source = h5StockInfo.GetHisSimpleTrendInfo(date, recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetHisSimpleTrendInfo(date, null, param);
            }

            if (source != null)
            {
                this.hisSimpleTrend = new SimpleTrend(source);
            }
            return this.hisSimpleTrend;
        }
        /// <summary>
        /// Quote request following the same store-callback, bind-handler, wrap-result sequence.
        /// Notifications are routed through OnSimpleQuoteReceived, and the native result is wrapped
        /// in SimpleQuoteAdapter.
        /// </summary>
        public ISimpleQuote GetSimpleQuoteInfo(RecvStockInfo callback, int param)
        {
            this.simpleQuote = null;
            this.simpleQuoteCallback = null;
            h5apiCharp.CH5ISimpleQuote source = null;

            if (callback != null)
            {
                this.simpleQuoteCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnSimpleQuoteReceived);
                source = h5StockInfo.GetSimpleQuoteInfo(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetSimpleQuoteInfo(null, param);
            }

            if (source != null)
            {
                this.simpleQuote = new SimpleQuoteAdapter(source);
            }
            return this.simpleQuote;
        }
        /// <summary>
        /// Bid/offer request with the same sequence, using OnBidOfferReceived as the bound handler
        /// and BidOfferAdapter as the wrapper.
        /// </summary>
        public IBidOffer GetBidOffer(RecvStockInfo callback, int param)
        {
            this.bidOffer = null;

            this.bidOfferCallback = null;
            h5apiCharp.CH5IBidOffer source = null;

            if (callback != null)
            {
                this.bidOfferCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnBidOfferReceived);
                source = h5StockInfo.GetBidOffer(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetBidOffer(null, param);
            }

            if (source != null)
            {
                this.bidOffer = new BidOfferAdapter(source);
            }
            return this.bidOffer;
        }
        /// <summary>
        /// Cache readers like this one register no callback and write no instance field. Each call
        /// asks the native object for its cached copy and returns a new wrapper, or null when the
        /// native call returns null.
        /// </summary>
        public ISimpleTrend GetSimpleTrendCache()
        {
            ISimpleTrend result = null;
            h5apiCharp.CH5ISimpleTrend source = h5StockInfo.GetSimpleTrendCache();
            if (source != null)
            {
                result = new SimpleTrend(source);
            }

            return result;
        }
        /// <summary>
        /// The type passed to KInfo is fixed at KTYPE_DAY here rather than read from the native
        /// source.
        /// </summary>
        public IKInfo GetKLineCache()
        {
            IKInfo result = null;

            h5apiCharp.CH5IKInfo source = h5StockInfo.GetKLineCache();
            if (source != null)
            {
                result = new KInfo(source, KType.KTYPE_DAY);
            }

            return result;
        }
        /// <summary>
        /// Returns a new BidOfferAdapter over the native cached bid/offer object, or null; bidOffer
        /// and bidOfferCallback are not touched.
        /// </summary>
        public IBidOffer GetBidOfferCache()
        {
            IBidOffer result = null;
            h5apiCharp.CH5IBidOffer source = h5StockInfo.GetBidOfferCache();
            if (source != null)
            {
                result = new BidOfferAdapter(source);
            }

            return result;
        }
        /// <summary>
        /// Cached counterpart of GetSimpleQuoteInfo; it wraps the native cache in
        /// SimpleQuoteAdapter and returns null when the native call does.
        /// </summary>
        public ISimpleQuote GetSimpleQuoteInfoCache()
        {
            ISimpleQuote result = null;
            h5apiCharp.CH5ISimpleQuote source = h5StockInfo.GetSimpleQuoteInfoCache();
            if (source != null)
            {
                result = new SimpleQuoteAdapter(source);
            }

            return result;
        }
        /// <summary>
        /// Request for NEEQZSLevelQuote data with OnNeeqZsLevelQuoteReceived as the bound handler.
        /// The stored callback is replaced on every call, including with null.
        /// </summary>
        public INEEQZSLevelQuote GetNEEQZSLevelQuote(RecvStockInfo callback, int param)
        {
            this.neeqZsLevelQuote = null;
            this.neeqZsLevelQuoteCallback = null;
            h5apiCharp.CH5INEEQZSLevelQuote source = null;
            
            if (callback != null)
            {
                this.neeqZsLevelQuoteCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnNeeqZsLevelQuoteReceived);
                source = h5StockInfo.GetNEEQZSLevelQuote(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetNEEQZSLevelQuote(null, param);
            }
            
            if (source != null)
            {
                this.neeqZsLevelQuote = new NEEQZSLevelQuote(source);
            }
            return this.neeqZsLevelQuote;
        }
        /// <summary>
        /// Cached form of the level quote, wrapped in the same NEEQZSLevelQuote type as the request
        /// method uses.
        /// </summary>
        public INEEQZSLevelQuote GetNEEQZSLevelQuoteCache()
        {
            INEEQZSLevelQuote result = null;
            h5apiCharp.CH5INEEQZSLevelQuote source = h5StockInfo.GetNEEQZSLevelQuoteCache();
            if (source != null)
            {
                result = new NEEQZSLevelQuote(source);
            }

            return result;
        }
        /// <summary>
        /// Order-quote request with the same pattern, routed through OnNeeqZsOrderQuoteReceived and
        /// wrapped in NEEQZSOrderQuote.
        /// </summary>
        public INEEQZSOrderQuote GetNEEQZSOrderQuote(RecvStockInfo callback, int param)
        {
            this.neeqZsOrderQuote = null;

            this.neeqZsOrderQuoteCallback = null;
            h5apiCharp.CH5INEEQZSOrderQuote source = null;
            
            if (callback != null)
            {
                this.neeqZsOrderQuoteCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnNeeqZsOrderQuoteReceived);
                source = h5StockInfo.GetNEEQZSOrderQuote(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetNEEQZSOrderQuote(null, param);
            }
            
            if (source != null)
            {
                this.neeqZsOrderQuote = new NEEQZSOrderQuote(source);
            }
            return this.neeqZsOrderQuote;
        }
        public INEEQZSOrderQuote GetNEEQZSOrderQuoteCache()
        {
            INEEQZSOrderQuote result = null;
            h5apiCharp.CH5INEEQZSOrderQuote source = h5StockInfo.GetNEEQZSOrderQuoteCache();
            if (source != null)
            {
                result = new NEEQZSOrderQuote(source);
            }

            return result;
        }
        /// <summary>
        /// Request for the XY order quote, routed through OnNeeqXyOrderQuoteReceived and wrapped in
        /// NEEQXYOrderQuote.
        /// </summary>
        public INEEQXYOrderQuote GetNEEQXYOrderQuote(RecvStockInfo callback, int param)
        {
            this.neeqXyOrderQuote = null ;

            this.neeqXyOrderQuoteCallback = null;
            h5apiCharp.CH5INEEQXYOrderQuote source = null;
            
            if (callback != null)
            {
                this.neeqXyOrderQuoteCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnNeeqXyOrderQuoteReceived);
                source = h5StockInfo.GetNEEQXYOrderQuote(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetNEEQXYOrderQuote(null, param);
            }
            
            if (source != null)
            {
                this.neeqXyOrderQuote = new NEEQXYOrderQuote(source);
            }
            return this.neeqXyOrderQuote;
        }
        public INEEQXYOrderQuote GetNEEQXYOrderQuoteCache()
        {
            INEEQXYOrderQuote result = null;
            h5apiCharp.CH5INEEQXYOrderQuote source = h5StockInfo.GetNEEQXYOrderQuoteCache();
            if (source != null)
            {
                result = new NEEQXYOrderQuote(source);
            }

            return result;
        }
        /// <summary>
        /// Request for the order-level quote, routed through OnNeeqZsOrderLevelQuoteReceived and
        /// wrapped in NEEQZSOrderLevelQuote.
        /// </summary>
        public INEEQZSOrderLevelQuote GetNEEQZSOrderLevelQuote(RecvStockInfo callback, int param)
        {
            this.neeqZsOrderLevelQuote = null ;

            this.neeqZsOrderLevelQuoteCallback = null;
            h5apiCharp.CH5INEEQZSOrderLevelQuote source = null;
            
            if (callback != null)
            {
                this.neeqZsOrderLevelQuoteCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnNeeqZsOrderLevelQuoteReceived);
                source = h5StockInfo.GetNEEQZSOrderLevelQuote(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetNEEQZSOrderLevelQuote(null, param);
            }
            
            if (source != null)
            {
                this.neeqZsOrderLevelQuote = new NEEQZSOrderLevelQuote(source);
            }
            return this.neeqZsOrderLevelQuote;
        }
        public INEEQZSOrderLevelQuote GetNEEQZSOrderLevelQuoteCache()
        {
            INEEQZSOrderLevelQuote result = null;
            h5apiCharp.CH5INEEQZSOrderLevelQuote source = h5StockInfo.GetNEEQZSOrderLevelQuoteCache();
            if (source != null)
            {
                result = new NEEQZSOrderLevelQuote(source);
            }

            return result;
        }
        /// <summary>
        /// Calls the native GetByCloseBlockTrade and wraps the result in RealTimeByCloseProvider.
        /// GetRealTimeByCloseCache uses the same wrapper for the cached form.
        /// </summary>
        public IRealTimeByClose GetByCloseBlockTrade(RecvStockInfo callback, int param)
        {
            this.realTimeByClose = null ;

            this.realTimeByCloseCallback = null;
            h5apiCharp.CH5IRealTimeByClose source = null;
            
            if (callback != null)
            {
                this.realTimeByCloseCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnRealTimeByCloseReceived);
                source = h5StockInfo.GetByCloseBlockTrade(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetByCloseBlockTrade(null, param);
            }
            
            if (source != null)
            {
                this.realTimeByClose = new RealTimeByCloseProvider(source);
            }
            return this.realTimeByClose;
        }
        public IRealTimeByClose GetRealTimeByCloseCache()
        {
            IRealTimeByClose result = null;
            h5apiCharp.CH5IRealTimeByClose source = h5StockInfo.GetRealTimeByCloseCache();
            if (source != null)
            {
                result = new RealTimeByCloseProvider(source);
            }

            return result;
        }
        /// <summary>
        /// Counterpart of GetByCloseBlockTrade that calls the native GetByAverageBlockTrade. It is
        /// routed through OnRealTimeByAverageReceived and wrapped in RealTimeByAverageProvider.
        /// </summary>
        public IRealTimeByAverage GetByAverageBlockTrade(RecvStockInfo callback, int param)
        {
            this.realTimeByAverage = null ;

            this.realTimeByAverageCallback = null;
            h5apiCharp.CH5IRealTimeByAverage source = null;
            
            if (callback != null)
            {
                this.realTimeByAverageCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnRealTimeByAverageReceived);
                source = h5StockInfo.GetByAverageBlockTrade(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetByAverageBlockTrade(null, param);
            }
            
            if (source != null)
            {
                this.realTimeByAverage = new RealTimeByAverageProvider(source);
            }
            return this.realTimeByAverage;
        }
        public IRealTimeByAverage GetRealTimeByAverageCache()
        {
            IRealTimeByAverage result = null;
            h5apiCharp.CH5IRealTimeByAverage source = h5StockInfo.GetRealTimeByAverageCache();
            if (source != null)
            {
                result = new RealTimeByAverageProvider(source);
            }

            return result;
        }
        /// <summary>
        /// The native call here is GetGsdbjNapHq, which returns a StockSource. StockQuoteAdapter
        /// wraps that source as an IGSQDBJQuote.
        /// </summary>
        public IGSQDBJQuote GetGSQDBJQuote(RecvStockInfo callback, int param)
        {
            this.gsqdbjQuote = null ;

            this.gsqdbjQuoteCallback = null;
            h5apiCharp.StockSource source = null;
            
            if (callback != null)
            {
                this.gsqdbjQuoteCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnGsqdbjQuoteReceived);
                source = h5StockInfo.GetGsdbjNapHq(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetGsdbjNapHq(null, param);
            }
            
            if (source != null)
            {
                this.gsqdbjQuote = new StockQuoteAdapter(source);
            }
            return this.gsqdbjQuote;
        }
        /// <summary>
        /// Uses GetGsdbjNapHqCache, the cached counterpart of the request above, with the same
        /// StockQuoteAdapter wrapper.
        /// </summary>
        public IGSQDBJQuote GetGSQDBJQuoteCache()
        {
            IGSQDBJQuote result = null;
            h5apiCharp.StockSource source = h5StockInfo.GetGsdbjNapHqCache();
            if (source != null)
            {
                result = new StockQuoteAdapter(source);
            }

            return result;
        }
        /// <summary>
        /// Unlike the earlier request methods, the wrapped result is held only in a local and
        /// returned; only the callback is kept on the instance. The native call is GetBreakerVCM,
        /// and notifications go through OnHkVcmStockQuoteReceived.
        /// </summary>
        public IHKVCMStockQuote GetHKVCMStockQuote(RecvStockInfo callback, int param)
        {
            IHKVCMStockQuote result = null;
            this.hkVcmStockQuoteCallback = null;
            
            h5apiCharp.CH5IVCMStockBreakerInfo source = null;
            if (callback != null)
            {
                this.hkVcmStockQuoteCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnHkVcmStockQuoteReceived);
                source = h5StockInfo.GetBreakerVCM(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetBreakerVCM(null, param);
            }
            
            if (source != null)
            {
                result = new HKVCMStockQuote(source);
            }
            return result;
        }
        /// <summary>
        /// Wraps the native GetBreakerVCMCache result in HKVCMStockQuote, the same type the request
        /// method returns.
        /// </summary>
        public IHKVCMStockQuote GetHKVCMStockQuoteCache()
        {
            IHKVCMStockQuote result = null;

            h5apiCharp.CH5IVCMStockBreakerInfo source = h5StockInfo.GetBreakerVCMCache();
            if (source != null)
            {
                result = new HKVCMStockQuote(source);
            }

            return result;
        }
        /// <summary>
        /// Same local-result pattern as GetHKVCMStockQuote, using GetBreakerCAS and
        /// OnHkCasStockQuoteReceived.
        /// </summary>
        public IHKCASStockQuote GetHKCASStockQuote(RecvStockInfo callback, int param)
        {
            IHKCASStockQuote result = null;
            this.hkCasStockQuoteCallback = null ;

            h5apiCharp.CH5ICASStockBreakerInfo source = null;
            if (callback != null)
            {
                this.hkCasStockQuoteCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnHkCasStockQuoteReceived);
                source = h5StockInfo.GetBreakerCAS(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetBreakerCAS(null, param);
            }
            
            if (source != null)
            {
                result = new HKCASStockQuote(source);
            }
            return result;
        }
        public IHKCASStockQuote GetHKCASStockQuoteCache()
        {
            IHKCASStockQuote result = null;

            h5apiCharp.CH5ICASStockBreakerInfo source = h5StockInfo.GetBreakerCASCache();
            if (source != null)
            {
                result = new HKCASStockQuote(source);
            }

            return result;
        }
        /// <summary>
        /// Same local-result pattern, using GetBreakerPOS and OnHkPosStockQuoteReceived.
        /// </summary>
        public IHKPOSStockQuote GetHKPOSStockQuote(RecvStockInfo callback, int param)
        {
            IHKPOSStockQuote result = null;
            this.hkPosStockQuoteCallback = null;
            
            h5apiCharp.CH5IPOSStockBreakerInfo source = null;
            if (callback != null)
            {
                this.hkPosStockQuoteCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnHkPosStockQuoteReceived);
                source = h5StockInfo.GetBreakerPOS(recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetBreakerPOS(null, param);
            }
            
            if (source != null)
            {
                result = new HKPOSStockQuote(source);
            }
            return result;
        }
        public IHKPOSStockQuote GetHKPOSStockQuoteCache()
        {
            IHKPOSStockQuote result = null;
            h5apiCharp.CH5IPOSStockBreakerInfo source = h5StockInfo.GetBreakerPOSCache();
            if (source != null)
            {
                result = new HKPOSStockQuote(source);
            }

            return result;
        }
        /// <summary>
        /// Native receive handler for bid/offer notifications. It stores info as the new
        /// h5StockInfo before anything else, so later calls use the notifying object even when no
        /// callback is registered. With a callback, it copies count ints from the unmanaged fields
        /// pointer into a new managed array and passes that array by ref, with this adapter as the
        /// sender. The array is dropped afterwards, so replacing it inside the callback has no
        /// effect here.
        /// </summary>
        private int OnBidOfferReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.bidOfferCallback != null)
            {
                // A negative count is treated as empty. With count -3, the array has length 0,
                // nothing is read through fields, and the callback receives count 0.
                if (count < 0)
                {
                    count = 0;
                }
                // Copying gives the callback a managed array it can hold after the handler
                // returns, instead of the raw pointer. For example, count 4 copies fields[0]
                // through fields[3] into dt[0] through dt[3].
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                // The sender is this adapter, so the callback can call the Cache methods, which
                // now go through the info object just stored.
                this.bidOfferCallback(this, functionId, count, ref dt, userData);
            }
            // The return value is 0 whether or not a callback ran.
            return 0;
        }
        /// <summary>
        /// Same swap, clamp, copy and forward steps as OnBidOfferReceived, reading stockCallback
        /// when the notification arrives.
        /// </summary>
        private int OnStockReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.stockCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.stockCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }
        /// <summary>
        /// Handler bound by GetSimpleQuoteInfo; it runs the same steps and forwards to
        /// simpleQuoteCallback if that field is set.
        /// </summary>
        private int OnSimpleQuoteReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.simpleQuoteCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.simpleQuoteCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }

        /// <summary>
        /// Handler bound by GetSimpleTrendInfo. If a later GetSimpleTrendInfo call replaced the
        /// callback, notifications from the earlier subscription reach the new callback.
        /// </summary>
        private int OnSimpleTrendReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.simpleTrendCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.simpleTrendCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }
        /// <summary>
        /// Handler bound by GetHisSimpleTrendInfo; it forwards to the historical-trend callback,
        /// independently of the live trend callback.
        /// </summary>
        private int OnHisSimpleTrendReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.hisSimpleTrendCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.hisSimpleTrendCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }

        /// <summary>
        /// Handler bound by GetNEEQZSLevelQuote; it runs the same steps and forwards to
        /// neeqZsLevelQuoteCallback.
        /// </summary>
        private int OnNeeqZsLevelQuoteReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.neeqZsLevelQuoteCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.neeqZsLevelQuoteCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }
        /// <summary>
        /// Handler bound by GetNEEQZSOrderQuote; it forwards to neeqZsOrderQuoteCallback.
        /// </summary>
        private int OnNeeqZsOrderQuoteReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.neeqZsOrderQuoteCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.neeqZsOrderQuoteCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }
        /// <summary>
        /// Handler bound by GetNEEQXYOrderQuote; it forwards to neeqXyOrderQuoteCallback.
        /// </summary>
        private int OnNeeqXyOrderQuoteReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.neeqXyOrderQuoteCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.neeqXyOrderQuoteCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }
        /// <summary>
        /// Handler bound by GetNEEQZSOrderLevelQuote; it forwards to neeqZsOrderLevelQuoteCallback.
        /// </summary>
        private int OnNeeqZsOrderLevelQuoteReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.neeqZsOrderLevelQuoteCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.neeqZsOrderLevelQuoteCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }
        /// <summary>
        /// Handler bound by GetByCloseBlockTrade; it forwards to realTimeByCloseCallback.
        /// </summary>
        private int OnRealTimeByCloseReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.realTimeByCloseCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.realTimeByCloseCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }

        /// <summary>
        /// Handler bound by GetByAverageBlockTrade; it forwards to realTimeByAverageCallback.
        /// </summary>
        private int OnRealTimeByAverageReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.realTimeByAverageCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.realTimeByAverageCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }
        /// <summary>
        /// Handler bound by GetGSQDBJQuote; it forwards to gsqdbjQuoteCallback.
        /// </summary>
        private int OnGsqdbjQuoteReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.gsqdbjQuoteCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.gsqdbjQuoteCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }
        /// <summary>
        /// Handler bound by GetHKVCMStockQuote. Like every handler here, it swaps h5StockInfo even
        /// when hkVcmStockQuoteCallback is null.
        /// </summary>
        private int OnHkVcmStockQuoteReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.hkVcmStockQuoteCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.hkVcmStockQuoteCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }

        /// <summary>
        /// Handler bound by GetHKCASStockQuote; it forwards to hkCasStockQuoteCallback.
        /// </summary>
        private int OnHkCasStockQuoteReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.hkCasStockQuoteCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.hkCasStockQuoteCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }
        /// <summary>
        /// Handler bound by GetHKPOSStockQuote; it forwards to hkPosStockQuoteCallback, and a
        /// negative count again yields an empty array.
        /// </summary>
        private int OnHkPosStockQuoteReceived(int functionId, h5apiCharp.CH5IStockInfo info, int count, int* fields, int userData)
        {
            this.h5StockInfo = info;
            if (this.hkPosStockQuoteCallback != null)
            {
                if (count < 0)
                {
                    count = 0;
                }
                int[] dt = new int[count];
                for (int cy = 0; cy <count; cy++)
                {
                    dt[cy] = fields[cy];
                }
                this.hkPosStockQuoteCallback(this, functionId, count, ref dt, userData);
            }
            return 0;
        }
    }
}
