/*
 * Wraps a native h5apiCharp CH5IStockInfo and hands its quote data out as Alnonex wrapper objects.
 * Subscribing getters store the caller's RecvStockInfo in a field for that data kind and give the
 * native layer a private handler instead. Cache getters only read what the native object holds and
 * register nothing. When the native layer calls a handler, the handler replaces mgrStockInfo with
 * the CH5IStockInfo it was passed, copies the result ids into a managed array and forwards them to
 * the stored callback with this instance as sender. So every notification rebinds mgrStockInfo,
 * and later getter calls read through the object that arrived last.
 */
namespace Alnonex.Framework.Communication
{
    using h5apiCharp;

    internal class StockInfo : IStockInfo
    {
        /// <summary>
        /// Native object that every getter calls through. It is set by the constructor and
        /// overwritten at the start of every Recv handler. Nothing checks it for null, so a null
        /// here makes any getter throw NullReferenceException.
        /// </summary>
        private h5apiCharp.CH5IStockInfo mgrStockInfo = null;
        /// <summary>
        /// Last wrapper produced by each request getter. Each getter clears its field first, so
        /// after a call the field holds either the new wrapper or null, never a result left from an
        /// earlier call.
        /// </summary>
        private IStockInitInfo stockInitInfo = null;
        private IBidOffer bidoffer = null;
        private ISimpleQuote simpleQuote = null;
        private ISimpleTrend simpleTrend = null;
        private ISimpleTrend hisSimpleTrend = null;
        private IKInfo kInfo = null;
        private INEEQZSLevelQuote neeqZSLevelQuote = null;
        private INEEQZSOrderQuote neeqZSOrderQuote = null;
        private INEEQXYOrderQuote neeqXYOrderQuote = null;
        private INEEQZSOrderLevelQuote neeqZSOrderLevelQuote = null;
        private IRealTimeByClose realTimeByClose = null;
        private IRealTimeByAverage realTimeByAverage = null;
        /// <summary>
        /// Callbacks the handlers forward to, one per data kind. A handler reads its field when the
        /// notification arrives, not when it was registered, so the latest getter call for that
        /// kind decides the receiver. A second call with another callback also redirects any
        /// notification that still arrives through the first registration, and a call with null
        /// makes such notifications drop silently.
        /// </summary>
        private RecvStockInfo _recvBidOffer = null;
        private RecvStockInfo _recvKInfo = null;
        private RecvStockInfo _recvSimpleQuote = null;
        private RecvStockInfo _recvSimpleTrend = null;
        private RecvStockInfo _recvHisSimpleTrend = null;
        private RecvStockInfo _recvNEEQZSLevelQuote = null;
        private RecvStockInfo _recvNEEQZSOrderQuote = null;
        private RecvStockInfo _recvNEEQXYOrderQuote = null;
        private RecvStockInfo _recvNEEQZSOrderLevelQuote = null;
        private RecvStockInfo _recvRealTimeByClose = null;
        private RecvStockInfo _recvRealTimeByAverage = null;

        /// <summary>
        /// The native object is stored as given; no request is made here.
        /// </summary>
        internal StockInfo(h5apiCharp.CH5IStockInfo stockInfo)
        {
            this.mgrStockInfo = stockInfo;
        }

        /// <summary>
        /// Returns null when the native side has no init info; otherwise it builds a new
        /// StockInitInfo wrapper on each call and also keeps it in stockInitInfo.
        /// </summary>
        public IStockInitInfo GetInItInfo()
        {
            this.stockInitInfo = null;
            CH5IStockInitInfo alnonexStockInfo = this.mgrStockInfo.GetInItInfo();
            if (alnonexStockInfo != null)
            {
                this.stockInitInfo = new Alnonex.Framework.Communication.StockInitInfo(alnonexStockInfo);
            }
            return this.stockInitInfo;
        }

        /// <summary>
        /// Requests the intraday trend for connectID. With a callback, the caller's delegate goes
        /// into _recvSimpleTrend and the native layer gets RecvSimpleTrend, which later forwards
        /// notifications; with null, the native call gets no handler. The method is unsafe because
        /// the handler signature carries an int pointer.
        /// </summary>
        public unsafe ISimpleTrend GetSimpleTrendInfo(RecvStockInfo recvFunc, int connectID)
        {
            // Both fields are cleared before the request, so a null result or a null callback
            // cannot leave the previous call's wrapper or receiver in place.
            this.simpleTrend = null;
            this._recvSimpleTrend = null;
            CH5ISimpleTrend alnonexSimpleTrend = null;
            if (recvFunc != null)
            {
                // Delegates are immutable, so the new delegate over recvFunc.Invoke calls exactly
                // the targets recvFunc has now; later additions to the caller's delegate variable
                // do not reach it.
                this._recvSimpleTrend = new RecvStockInfo(recvFunc.Invoke);
                // The method group binds to this instance, so the native layer calls back into
                // this object, whose handler looks up _recvSimpleTrend at that time.
                H5_RECV_FUNCTIONDelegate alnonexCallBack = RecvSimpleTrend;
                alnonexSimpleTrend = this.mgrStockInfo.GetSimpleTrendInfo(alnonexCallBack, connectID);
            }
            else
            {
                alnonexSimpleTrend = this.mgrStockInfo.GetSimpleTrendInfo(null, connectID);
            }
            // A null native result yields null rather than an empty wrapper, so callers must check
            // the return value.
            if (alnonexSimpleTrend != null)
            {
                this.simpleTrend = new Alnonex.Framework.Communication.SimpleTrend(alnonexSimpleTrend);
            }
            return this.simpleTrend;
        }

        /// <summary>
        /// Same steps as GetSimpleTrendInfo, with date passed through unchanged. It uses its own
        /// wrapper and callback fields, so a history request and a live trend request can have
        /// different receivers while both return SimpleTrend wrappers.
        /// </summary>
        public unsafe ISimpleTrend GetHisSimpleTrendInfo(string date, RecvStockInfo recvFunc, int connectID)
        {
            this.hisSimpleTrend = null;
            this._recvHisSimpleTrend = null;
            CH5ISimpleTrend alnonexSimpleTrend = null;
            if (recvFunc != null)
            {
                this._recvHisSimpleTrend = new RecvStockInfo(recvFunc.Invoke);
                H5_RECV_FUNCTIONDelegate alnonexCallBack = RecvHisSimpleTrend;
                alnonexSimpleTrend = this.mgrStockInfo.GetHisSimpleTrendInfo(date, alnonexCallBack, connectID);
            }
            else
            {
                alnonexSimpleTrend = this.mgrStockInfo.GetHisSimpleTrendInfo(date, null, connectID);
            }
            if (alnonexSimpleTrend != null)
            {
                this.hisSimpleTrend = new Alnonex.Framework.Communication.SimpleTrend(alnonexSimpleTrend);
            }
            return this.hisSimpleTrend;
        }

        /// <summary>
        /// Same request-and-register steps as GetSimpleTrendInfo for the simple quote, using
        /// simpleQuote, _recvSimpleQuote and RecvSimpleQuote.
        /// </summary>
        public unsafe ISimpleQuote GetSimpleQuoteInfo(RecvStockInfo recvFunc, int connectID)
        {
            this.simpleQuote = null;
            this._recvSimpleQuote = null;
            CH5ISimpleQuote alnonexSimpleQuote = null;
            if (recvFunc != null)
            {
                this._recvSimpleQuote = new RecvStockInfo(recvFunc.Invoke);
                H5_RECV_FUNCTIONDelegate alnonexCallBack = RecvSimpleQuote;
                alnonexSimpleQuote = this.mgrStockInfo.GetSimpleQuoteInfo(alnonexCallBack, connectID);
            }
            else
            {
                alnonexSimpleQuote = this.mgrStockInfo.GetSimpleQuoteInfo(null, connectID);
            }
            if (alnonexSimpleQuote != null)
            {
                this.simpleQuote = new Alnonex.Framework.Communication.SimpleQuote(alnonexSimpleQuote);
            }
            return this.simpleQuote;
        }

        /// <summary>
        /// Same steps for bid/offer data, using bidoffer, _recvBidOffer and RecvBidOffer.
        /// </summary>
        public unsafe IBidOffer GetBidOffer(RecvStockInfo recvFunc, int connectID)
        {
            this.bidoffer = null;
            this._recvBidOffer = null;
            CH5IBidOffer alnonexBidoffer = null;
            if (recvFunc != null)
            {
                this._recvBidOffer = new RecvStockInfo(recvFunc.Invoke);
                H5_RECV_FUNCTIONDelegate alnonexCallBack = RecvBidOffer;
                alnonexBidoffer = this.mgrStockInfo.GetBidOffer(alnonexCallBack, connectID);
            }
            else
            {
                alnonexBidoffer = this.mgrStockInfo.GetBidOffer(null, connectID);
            }
            if (alnonexBidoffer != null)
            {
                this.bidoffer = new Alnonex.Framework.Communication.BidOffer(alnonexBidoffer);
            }
            return this.bidoffer;
        }

        /// <summary>
        /// Reads the trend the native object currently holds without registering anything or
        /// touching the fields. Each call builds a new wrapper, or returns null when the native
        /// call returns null.
        /// </summary>
        public ISimpleTrend GetSimpleTrendCache()
        {
            ISimpleTrend simpleTrend = null;
            CH5ISimpleTrend alnonexSimpleTrend = this.mgrStockInfo.GetSimpleTrendCache();
            if (alnonexSimpleTrend != null)
            {
                simpleTrend = new Alnonex.Framework.Communication.SimpleTrend(alnonexSimpleTrend);
            }
            return simpleTrend;
        }

        /// <summary>
        /// Wraps the cached K-line data with the K type fixed to KTYPE_DAY. The local kInfo hides
        /// the field of the same name, so the field is not updated here.
        /// </summary>
        public IKInfo GetKLineCache()
        {
            IKInfo kInfo = null;
            h5apiCharp.CH5IKInfo alnonexKInfo = this.mgrStockInfo.GetKLineCache();
            if (alnonexKInfo != null)
            {
                kInfo = new Alnonex.Framework.Communication.KInfo(alnonexKInfo, Alnonex.Framework.Communication.KType.KTYPE_DAY);
            }
            return kInfo;
        }

        /// <summary>
        /// Cache read for bid/offer data: a new wrapper per call, or null when the native call
        /// returns null.
        /// </summary>
        public IBidOffer GetBidOfferCache()
        {
            IBidOffer iBid = null;
            CH5IBidOffer alnonexBidoffer = this.mgrStockInfo.GetBidOfferCache();
            if (alnonexBidoffer != null)
            {
                iBid = new Alnonex.Framework.Communication.BidOffer(alnonexBidoffer);
            }
            return iBid;
        }

        /// <summary>
        /// Cache read for the simple quote, with the same null handling as GetBidOfferCache.
        /// </summary>
        public ISimpleQuote GetSimpleQuoteInfoCache()
        {
            ISimpleQuote simpleQuote = null;
            CH5ISimpleQuote alnonexSimpleQuote = this.mgrStockInfo.GetSimpleQuoteInfoCache();
            if (alnonexSimpleQuote != null)
            {
                simpleQuote = new Alnonex.Framework.Communication.SimpleQuote(alnonexSimpleQuote);
            }
            return simpleQuote;
        }

        /// <summary>
        /// Request for the NEEQ ZS level quote, following the GetSimpleTrendInfo pattern with
        /// neeqZSLevelQuote, _recvNEEQZSLevelQuote and RecvNEEQZSLevelQuote.
        /// </summary>
        public unsafe INEEQZSLevelQuote GetNEEQZSLevelQuote(RecvStockInfo recvFunc, int connectID)
        {
            this.neeqZSLevelQuote = null;
            this._recvNEEQZSLevelQuote = null;
            h5apiCharp.CH5INEEQZSLevelQuote alnonexNEEQZSLevelQuote = null;
            if (recvFunc != null)
            {
                this._recvNEEQZSLevelQuote = new RecvStockInfo(recvFunc.Invoke);
                H5_RECV_FUNCTIONDelegate alnonexCallBack = RecvNEEQZSLevelQuote;
                alnonexNEEQZSLevelQuote = this.mgrStockInfo.GetNEEQZSLevelQuote(alnonexCallBack, connectID);
            }
            else
            {
                alnonexNEEQZSLevelQuote = this.mgrStockInfo.GetNEEQZSLevelQuote(null, connectID);
            }
            if (alnonexNEEQZSLevelQuote != null)
            {
                this.neeqZSLevelQuote = new Alnonex.Framework.Communication.NEEQZSLevelQuote(alnonexNEEQZSLevelQuote);
            }
            return this.neeqZSLevelQuote;
        }

        /// <summary>
        /// Cache counterpart of GetNEEQZSLevelQuote; it leaves the fields alone.
        /// </summary>
        public INEEQZSLevelQuote GetNEEQZSLevelQuoteCache()
        {
            INEEQZSLevelQuote neeqZSLevelQuote = null;
            h5apiCharp.CH5INEEQZSLevelQuote alnonexNEEQZSLevelQuote = this.mgrStockInfo.GetNEEQZSLevelQuoteCache();
            if (alnonexNEEQZSLevelQuote != null)
            {
                neeqZSLevelQuote = new Alnonex.Framework.Communication.NEEQZSLevelQuote(alnonexNEEQZSLevelQuote);
            }
            return neeqZSLevelQuote;
        }

        /// <summary>
        /// Request for the NEEQ ZS order quote, same pattern, handled by RecvNEEQZSOrderQuote.
        /// </summary>
        public unsafe INEEQZSOrderQuote GetNEEQZSOrderQuote(RecvStockInfo recvFunc, int connectID)
        {
            this.neeqZSOrderQuote = null;
            this._recvNEEQZSOrderQuote = null;
            h5apiCharp.CH5INEEQZSOrderQuote alnonexNEEQZSOrderQuote = null;
            if (recvFunc != null)
            {
                this._recvNEEQZSOrderQuote = new RecvStockInfo(recvFunc.Invoke);
                H5_RECV_FUNCTIONDelegate alnonexCallBack = RecvNEEQZSOrderQuote;
                alnonexNEEQZSOrderQuote = this.mgrStockInfo.GetNEEQZSOrderQuote(alnonexCallBack, connectID);
            }
            else
            {
                alnonexNEEQZSOrderQuote = this.mgrStockInfo.GetNEEQZSOrderQuote(null, connectID);
            }
            if (alnonexNEEQZSOrderQuote != null)
            {
                this.neeqZSOrderQuote = new Alnonex.Framework.Communication.NEEQZSOrderQuote(alnonexNEEQZSOrderQuote);
            }
            return this.neeqZSOrderQuote;
        }

        /// <summary>
        /// Cache counterpart of GetNEEQZSOrderQuote; it leaves the fields alone.
        /// </summary>
        public INEEQZSOrderQuote GetNEEQZSOrderQuoteCache()
        {
            INEEQZSOrderQuote neeqZSOrderQuote = null;
            h5apiCharp.CH5INEEQZSOrderQuote alnonexNEEQZSOrderQuote = this.mgrStockInfo.GetNEEQZSOrderQuoteCache();
            if (alnonexNEEQZSOrderQuote != null)
            {
                neeqZSOrderQuote = new Alnonex.Framework.Communication.NEEQZSOrderQuote(alnonexNEEQZSOrderQuote);
            }
            return neeqZSOrderQuote;
        }

        /// <summary>
        /// Request for the NEEQ XY order quote, same pattern, handled by RecvNEEQXYOrderQuote.
        /// </summary>
        public unsafe INEEQXYOrderQuote GetNEEQXYOrderQuote(RecvStockInfo recvFunc, int connectID)
        {
            this.neeqXYOrderQuote = null;
            this._recvNEEQXYOrderQuote = null;
            h5apiCharp.CH5INEEQXYOrderQuote alnonexNEEQXYOrderQuote = null;
            if (recvFunc != null)
            {
                this._recvNEEQXYOrderQuote = new RecvStockInfo(recvFunc.Invoke);
                H5_RECV_FUNCTIONDelegate alnonexCallBack = RecvNEEQXYOrderQuote;
                alnonexNEEQXYOrderQuote = this.mgrStockInfo.GetNEEQXYOrderQuote(alnonexCallBack, connectID);
            }
            else
            {
                alnonexNEEQXYOrderQuote = this.mgrStockInfo.GetNEEQXYOrderQuote(null, connectID);
            }
            if (alnonexNEEQXYOrderQuote != null)
            {
                this.neeqXYOrderQuote = new Alnonex.Framework.Communication.NEEQXYOrderQuote(alnonexNEEQXYOrderQuote);
            }
            return this.neeqXYOrderQuote;
        }

        /// <summary>
        /// Cache counterpart of GetNEEQXYOrderQuote; it leaves the fields alone.
        /// </summary>
        public INEEQXYOrderQuote GetNEEQXYOrderQuoteCache()
        {
            INEEQXYOrderQuote neeqXYOrderQuote = null;
            h5apiCharp.CH5INEEQXYOrderQuote alnonexNEEQXYOrderQuote = this.mgrStockInfo.GetNEEQXYOrderQuoteCache();
            if (alnonexNEEQXYOrderQuote != null)
            {
                neeqXYOrderQuote = new Alnonex.Framework.Communication.NEEQXYOrderQuote(alnonexNEEQXYOrderQuote);
            }
            return neeqXYOrderQuote;
        }

        /// <summary>
        /// Request for the NEEQ ZS order level quote, same pattern, handled by
        /// RecvNEEQZSOrderLevelQuote.
        /// </summary>
        public unsafe INEEQZSOrderLevelQuote GetNEEQZSOrderLevelQuote(RecvStockInfo recvFunc, int connectID)
        {
            this.neeqZSOrderLevelQuote = null;
            this._recvNEEQZSOrderLevelQuote = null;
            h5apiCharp.CH5INEEQZSOrderLevelQuote alnonexNEEQZSOrderLevelQuote = null;
            if (recvFunc != null)
            {
                this._recvNEEQZSOrderLevelQuote = new RecvStockInfo(recvFunc.Invoke);
                H5_RECV_FUNCTIONDelegate alnonexCallBack = RecvNEEQZSOrderLevelQuote;
                alnonexNEEQZSOrderLevelQuote = this.mgrStockInfo.GetNEEQZSOrderLevelQuote(alnonexCallBack, connectID);
            }
            else
            {
                alnonexNEEQZSOrderLevelQuote = this.mgrStockInfo.GetNEEQZSOrderLevelQuote(null, connectID);
            }
            if (alnonexNEEQZSOrderLevelQuote != null)
            {
                this.neeqZSOrderLevelQuote = new Alnonex.Framework.Communication.NEEQZSOrderLevelQuote(alnonexNEEQZSOrderLevelQuote);
            }
            return this.neeqZSOrderLevelQuote;
        }

        /// <summary>
        /// Cache counterpart of GetNEEQZSOrderLevelQuote; it leaves the fields alone.
        /// </summary>
        public INEEQZSOrderLevelQuote GetNEEQZSOrderLevelQuoteCache()
        {
            INEEQZSOrderLevelQuote neeqZSOrderLevelQuote = null;
            h5apiCharp.CH5INEEQZSOrderLevelQuote alnonexNEEQZSOrderLevelQuote = this.mgrStockInfo.GetNEEQZSOrderLevelQuoteCache();
            if (alnonexNEEQZSOrderLevelQuote != null)
            {
                neeqZSOrderLevelQuote = new Alnonex.Framework.Communication.NEEQZSOrderLevelQuote(alnonexNEEQZSOrderLevelQuote);
            }
            return neeqZSOrderLevelQuote;
        }

        /// <summary>
        /// Request for block-trade data by close, same pattern. Its handler is RecvRealTimeByClose
        /// and its cache read is GetRealTimeByCloseCache, whose names differ from this method's.
        /// </summary>
        public unsafe IRealTimeByClose GetByCloseBlockTrade(RecvStockInfo recvFunc, int connectID)
        {
            this.realTimeByClose = null;
            this._recvRealTimeByClose = null;
            h5apiCharp.CH5IRealTimeByClose alnonexRealTimeByClose = null;
            if (recvFunc != null)
            {
                this._recvRealTimeByClose = new RecvStockInfo(recvFunc.Invoke);
                H5_RECV_FUNCTIONDelegate alnonexCallBack = RecvRealTimeByClose;
                alnonexRealTimeByClose = this.mgrStockInfo.GetByCloseBlockTrade(alnonexCallBack, connectID);
            }
            else
            {
                alnonexRealTimeByClose = this.mgrStockInfo.GetByCloseBlockTrade(null, connectID);
            }
            if (alnonexRealTimeByClose != null)
            {
                this.realTimeByClose = new Alnonex.Framework.Communication.RealTimeByClose(alnonexRealTimeByClose);
            }
            return this.realTimeByClose;
        }

        /// <summary>
        /// Cache counterpart of GetByCloseBlockTrade; a new wrapper per call, or null.
        /// </summary>
        public IRealTimeByClose GetRealTimeByCloseCache()
        {
            Alnonex.Framework.Communication.IRealTimeByClose ibyClose = null;
            h5apiCharp.CH5IRealTimeByClose alnonexbyClose = this.mgrStockInfo.GetRealTimeByCloseCache();
            if (alnonexbyClose != null)
            {
                ibyClose = new Alnonex.Framework.Communication.RealTimeByClose(alnonexbyClose);
            }
            return ibyClose;
        }

        /// <summary>
        /// Request for block-trade data by average, same pattern, handled by RecvRealTimeByAverage.
        /// </summary>
        public unsafe IRealTimeByAverage GetByAverageBlockTrade(RecvStockInfo recvFunc, int connectID)
        {
            this.realTimeByAverage = null;
            this._recvRealTimeByAverage = null;
            h5apiCharp.CH5IRealTimeByAverage alnonexRealTimeByAverage = null;
            if (recvFunc != null)
            {
                this._recvRealTimeByAverage = new RecvStockInfo(recvFunc.Invoke);
                H5_RECV_FUNCTIONDelegate alnonexCallBack = RecvRealTimeByAverage;
                alnonexRealTimeByAverage = this.mgrStockInfo.GetByAverageBlockTrade(alnonexCallBack, connectID);
            }
            else
            {
                alnonexRealTimeByAverage = this.mgrStockInfo.GetByAverageBlockTrade(null, connectID);
            }
            if (alnonexRealTimeByAverage != null)
            {
                this.realTimeByAverage = new Alnonex.Framework.Communication.RealTimeByAverage(alnonexRealTimeByAverage);
            }
            return this.realTimeByAverage;
        }

        /// <summary>
        /// Cache counterpart of GetByAverageBlockTrade; a new wrapper per call, or null.
        /// </summary>
        public IRealTimeByAverage GetRealTimeByAverageCache()
        {
            Alnonex.Framework.Communication.IRealTimeByAverage ibyAverage = null;
            h5apiCharp.CH5IRealTimeByAverage alnonexbyAverage = this.mgrStockInfo.GetRealTimeByAverageCache();
            if (alnonexbyAverage != null)
            {
                ibyAverage = new Alnonex.Framework.Communication.RealTimeByAverage(alnonexbyAverage);
            }
            return ibyAverage;
        }

        /// <summary>
        /// Native notification handler for bid/offer requests. It always rebinds mgrStockInfo to
        /// the passed object and returns 0; only when _recvBidOffer is set does it copy the ids and
        /// call the callback. Example: iResults 2 with lpResultid pointing at 7 and 9 reaches the
        /// callback as iResults 2 and the array {7, 9}.
        /// </summary>
        private unsafe int RecvBidOffer(int iRegID, h5apiCharp.CH5IStockInfo stockInfo, int iResults, int* lpResultid, int connectID)
        {
            // Rebinding happens before the callback check, so later getter and cache calls read
            // from this notification's object even when nothing is forwarded.
            this.mgrStockInfo = stockInfo;
            if (this._recvBidOffer != null)
            {
                // A negative count is treated as zero: iResults -3 becomes 0, the callback gets an
                // empty array and the pointer is never read.
                if (iResults < 0)
                {
                    iResults = 0;
                }
                // The callback receives a managed copy instead of the raw pointer, so it needs no
                // unsafe code.
                int[] pResultid = new int[iResults];
                // lpResultid must point to at least iResults ints; the loop reads exactly that
                // many.
                for (int i = 0; i < iResults; i++)
                {
                    pResultid[i] = lpResultid[i];
                }
                // The sender is this wrapper, not the native object. The array is passed by ref,
                // so the callback may replace it, but the replacement is discarded here.
                this._recvBidOffer(this, iRegID, iResults, ref pResultid, connectID);
            }
            // 0 is returned on every path, whether or not anything was forwarded. Any exception
            // the callback throws passes out of the handler.
            return 0;
        }

        private unsafe int RecvKInfo(int iRegID, h5apiCharp.CH5IStockInfo stockInfo, int iResults, int* lpResultid, int connectID)
        {
            this.mgrStockInfo = stockInfo;
            if (this._recvKInfo != null)
            {
                if (iResults < 0)
                {
                    iResults = 0;
                }
                int[] pResultid = new int[iResults];
                for (int i = 0; i < iResults; i++)
                {
                    pResultid[i] = lpResultid[i];
                }
                this._recvKInfo(this, iRegID, iResults, ref pResultid, connectID);
            }
            return 0;
        }

        /// <summary>
        /// Same steps as RecvBidOffer, forwarding to _recvSimpleQuote.
        /// </summary>
        private unsafe int RecvSimpleQuote(int iRegID, h5apiCharp.CH5IStockInfo stockInfo, int iResults, int* lpResultid, int connectID)
        {
            this.mgrStockInfo = stockInfo;
            if (this._recvSimpleQuote != null)
            {
                if (iResults < 0)
                {
                    iResults = 0;
                }
                int[] pResultid = new int[iResults];
                for (int i = 0; i < iResults; i++)
                {
                    pResultid[i] = lpResultid[i];
                }
                this._recvSimpleQuote(this, iRegID, iResults, ref pResultid, connectID);
            }
            return 0;
        }

        /// <summary>
        /// Same steps as RecvBidOffer, forwarding to _recvSimpleTrend.
        /// </summary>
        private unsafe int RecvSimpleTrend(int iRegID, h5apiCharp.CH5IStockInfo stockInfo, int iResults, int* lpResultid, int connectID)
        {
            this.mgrStockInfo = stockInfo;
            if (this._recvSimpleTrend != null)
            {
                if (iResults < 0)
                {
                    iResults = 0;
                }
                int[] pResultid = new int[iResults];
                for (int i = 0; i < iResults; i++)
                {
                    pResultid[i] = lpResultid[i];
                }
                this._recvSimpleTrend(this, iRegID, iResults, ref pResultid, connectID);
            }
            return 0;
        }

        /// <summary>
        /// Same steps as RecvBidOffer, forwarding to _recvHisSimpleTrend, which is kept apart from
        /// the live trend callback.
        /// </summary>
        private unsafe int RecvHisSimpleTrend(int iRegID, h5apiCharp.CH5IStockInfo stockInfo, int iResults, int* lpResultid, int connectID)
        {
            this.mgrStockInfo = stockInfo;
            if (this._recvHisSimpleTrend != null)
            {
                if (iResults < 0)
                {
                    iResults = 0;
                }
                int[] pResultid = new int[iResults];
                for (int i = 0; i < iResults; i++)
                {
                    pResultid[i] = lpResultid[i];
                }
                this._recvHisSimpleTrend(this, iRegID, iResults, ref pResultid, connectID);
            }
            return 0;
        }

        /// <summary>
        /// Same steps as RecvBidOffer, forwarding to _recvNEEQZSLevelQuote.
        /// </summary>
        private unsafe int RecvNEEQZSLevelQuote(int iRegID, h5apiCharp.CH5IStockInfo stockInfo, int iResults, int* lpResultid, int connectID)
        {
            this.mgrStockInfo = stockInfo;
            if (this._recvNEEQZSLevelQuote != null)
            {
                if (iResults < 0)
                {
                    iResults = 0;
                }
                int[] pResultid = new int[iResults];
                for (int i = 0; i < iResults; i++)
                {
                    pResultid[i] = lpResultid[i];
                }
                this._recvNEEQZSLevelQuote(this, iRegID, iResults, ref pResultid, connectID);
            }
            return 0;
        }

        /// <summary>
        /// Same steps as RecvBidOffer, forwarding to _recvNEEQZSOrderQuote.
        /// </summary>
        private unsafe int RecvNEEQZSOrderQuote(int iRegID, h5apiCharp.CH5IStockInfo stockInfo, int iResults, int* lpResultid, int connectID)
        {
            this.mgrStockInfo = stockInfo;
            if (this._recvNEEQZSOrderQuote != null)
            {
                if (iResults < 0)
                {
                    iResults = 0;
                }
                int[] pResultid = new int[iResults];
                for (int i = 0; i < iResults; i++)
                {
                    pResultid[i] = lpResultid[i];
                }
                this._recvNEEQZSOrderQuote(this, iRegID, iResults, ref pResultid, connectID);
            }
            return 0;
        }

        /// <summary>
        /// Same steps as RecvBidOffer, forwarding to _recvNEEQXYOrderQuote.
        /// </summary>
        private unsafe int RecvNEEQXYOrderQuote(int iRegID, h5apiCharp.CH5IStockInfo stockInfo, int iResults, int* lpResultid, int connectID)
        {
            this.mgrStockInfo = stockInfo;
            if (this._recvNEEQXYOrderQuote != null)
            {
                if (iResults < 0)
                {
                    iResults = 0;
                }
                int[] pResultid = new int[iResults];
                for (int i = 0; i < iResults; i++)
                {
                    pResultid[i] = lpResultid[i];
                }
                this._recvNEEQXYOrderQuote(this, iRegID, iResults, ref pResultid, connectID);
            }
            return 0;
        }

        /// <summary>
        /// Same steps as RecvBidOffer, forwarding to _recvNEEQZSOrderLevelQuote.
        /// </summary>
        private unsafe int RecvNEEQZSOrderLevelQuote(int iRegID, h5apiCharp.CH5IStockInfo stockInfo, int iResults, int* lpResultid, int connectID)
        {
            this.mgrStockInfo = stockInfo;
            if (this._recvNEEQZSOrderLevelQuote != null)
            {
                if (iResults < 0)
                {
                    iResults = 0;
                }
                int[] pResultid = new int[iResults];
                for (int i = 0; i < iResults; i++)
                {
                    pResultid[i] = lpResultid[i];
                }
                this._recvNEEQZSOrderLevelQuote(this, iRegID, iResults, ref pResultid, connectID);
            }
            return 0;
        }

        /// <summary>
        /// Same steps as RecvBidOffer, forwarding to _recvRealTimeByClose.
        /// </summary>
        private unsafe int RecvRealTimeByClose(int iRegID, h5apiCharp.CH5IStockInfo stockInfo, int iResults, int* lpResultid, int connectID)
        {
            this.mgrStockInfo = stockInfo;
            if (this._recvRealTimeByClose != null)
            {
                if (iResults < 0)
                {
                    iResults = 0;
                }
                int[] pResultid = new int[iResults];
                for (int i = 0; i < iResults; i++)
                {
                    pResultid[i] = lpResultid[i];
                }
                this._recvRealTimeByClose(this, iRegID, iResults, ref pResultid, connectID);
            }
            return 0;
        }

        /// <summary>
        /// Same steps as RecvBidOffer, forwarding to _recvRealTimeByAverage.
        /// </summary>
        private unsafe int RecvRealTimeByAverage(int iRegID, h5apiCharp.CH5IStockInfo stockInfo, int iResults, int* lpResultid, int connectID)
        {
            this.mgrStockInfo = stockInfo;
            if (this._recvRealTimeByAverage != null)
            {
                if (iResults < 0)
                {
                    iResults = 0;
                }
                int[] pResultid = new int[iResults];
                for (int i = 0; i < iResults; i++)
                {
                    pResultid[i] = lpResultid[i];
                }
                this._recvRealTimeByAverage(this, iRegID, iResults, ref pResultid, connectID);
            }
            return 0;
        }
    }
}
