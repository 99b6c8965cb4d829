/*
 * Forwards level-2, thousand-level, snapshot, type-code and sort requests to a per-market quote
 * backend, and exposes the adapter's events through accessors that take no lock. Most methods get
 * their backend from ConfigManager.GetQuoteBase, using a fixed code string and a market code, and
 * return that backend's answer unchanged. Event add and remove go through UpdateHandler, which
 * swaps the shared delegate field with a compare-and-exchange loop. The two subscribe methods hold
 * a subscribe manager's lock while they record a request and, when the manager returns true, pass
 * it on. GetTypeCode caches its answers in the shared CachedData.TypeCodeDic.
 */
namespace QUABERIX.Adapter.Quote
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using HSUCF.Log;
    using QUABERIX.Common.Models;
    using QUABERIX.QuoteAdapter.QuoteCommon;
    using System.Runtime.CompilerServices;

    /// <summary>
    ///     行情适配器
    /// </summary>
    public partial class QuoteAdapter : IQuoteAdapter, IQuoteBase
    {
        #region IQuoteBase成员

        #region 事件设计

        /// <summary>
        ///     债券过户行情推送
        /// </summary>
        public event OnBondGSCJPublishedEventHandler OnBondGSCJPublished
        {
            // Every event in this region follows one pattern: add builds a new invocation list
            // with Delegate.Combine and remove builds one with Delegate.Remove, and UpdateHandler
            // writes it into the private backing field. A handler added while another thread is
            // adding or removing is not lost, because the loop retries until its swap succeeds.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { UpdateHandler(ref bondGSCJPublishedHandlers, value, Delegate.Combine); }
            // Delegate.Remove takes out the last matching occurrence of the handler. If that was
            // the only handler, it returns null, so the field goes back to null and raising code
            // must allow for a null field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { UpdateHandler(ref bondGSCJPublishedHandlers, value, Delegate.Remove); }
        }

        /// <summary>
        ///     债券新市场行情
        /// </summary>
        public event OnNewBondMktOrderPublishedEventHandler OnNewBondMktOrderPublished
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { UpdateHandler(ref newBondMktOrderPublishedHandlers, value, Delegate.Combine); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { UpdateHandler(ref newBondMktOrderPublishedHandlers, value, Delegate.Remove); }
        }

        /// <summary>
        ///     剩余数量
        /// </summary>
        public event OnRemainAmountPublishedEventHandler OnRemainAmountPublished
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { UpdateHandler(ref remainAmountPublishedHandlers, value, Delegate.Combine); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { UpdateHandler(ref remainAmountPublishedHandlers, value, Delegate.Remove); }
        }

        /// <summary>
        ///     新债的默契成交行情
        /// </summary>
        public event OnNewBondNewBondTranscationInfoHandler OnNewBondTranscationInfoPublished
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { UpdateHandler(ref newBondTranscationInfoPublishedHandlers, value, Delegate.Combine); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { UpdateHandler(ref newBondTranscationInfoPublishedHandlers, value, Delegate.Remove); }
        }

        /// <summary>
        ///     商品行情
        /// </summary>
        public event OnCommodityOrderPublishedEventHandler OnCommodityOrderPublished
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { UpdateHandler(ref commodityOrderPublishedHandlers, value, Delegate.Combine); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { UpdateHandler(ref commodityOrderPublishedHandlers, value, Delegate.Remove); }
        }

        /// <summary>
        ///     外汇SP行情
        /// </summary>
        public event OnHSPostQuotePublishedEventHandler OnHSPostQuotePublished
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { UpdateHandler(ref hsPostQuotePublishedHandlers, value, Delegate.Combine); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { UpdateHandler(ref hsPostQuotePublishedHandlers, value, Delegate.Remove); }
        }

        /// <summary>
        ///     HK VCM行情
        /// </summary>
        public event OnHKVCMQuotePublishedEventHandler OnHKVCMQuotePublished
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { UpdateHandler(ref hkvcmQuotePublishedHandlers, value, Delegate.Combine); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { UpdateHandler(ref hkvcmQuotePublishedHandlers, value, Delegate.Remove); }
        }

        /// <summary>
        ///     HK CAS行情
        /// </summary>
        public event OnHKCASQuotePublishedEventHandler OnHKCASQuotePublished
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { UpdateHandler(ref hkcasQuotePublishedHandlers, value, Delegate.Combine); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { UpdateHandler(ref hkcasQuotePublishedHandlers, value, Delegate.Remove); }
        }

        /// <summary>
        ///     实时行情服务器连接状态监听
        /// </summary>
        public event OnServerStatusChangedEventHandler OnConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { UpdateHandler(ref connectedHandlers, value, Delegate.Combine); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { UpdateHandler(ref connectedHandlers, value, Delegate.Remove); }
        }

        /// <summary>
        ///     解析行情数据异常通知
        /// </summary>
        public event OnParsingExceptionOccurredEventHandler OnParsingExceptionOccurred
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { UpdateHandler(ref parsingExceptionOccurredHandlers, value, Delegate.Combine); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { UpdateHandler(ref parsingExceptionOccurredHandlers, value, Delegate.Remove); }
        }

        /// <summary>
        ///     线程安全地更新事件委托
        /// </summary>
        private static void UpdateHandler<T>(ref T field, T value, Func<Delegate, Delegate, Delegate> update) where T : class
        {
            // The field is read once before the loop. Each pass builds a new delegate from that
            // snapshot; the old delegate is never changed in place.
            T current = field;
            T previous;
            do
            {
                // previous holds the exact snapshot the new value was built from, and
                // CompareExchange compares against it by reference.
                previous = current;
                // update is Delegate.Combine or Delegate.Remove. Combine with a null previous
                // returns value itself, so the first subscriber is stored without wrapping.
                T updated = (T)(object)update((Delegate)(object)previous, (Delegate)(object)value);
                // CompareExchange writes updated only if the field still equals previous, and it
                // returns what the field held. For example, thread A reads null and builds [h1],
                // but thread B stores [h2] first. A then gets [h2] back, sees it differs from
                // null, and retries, producing [h2,h1].
                current = Interlocked.CompareExchange(ref field, updated, previous);
            }
            while (current != previous);
        }

        #endregion

        #region 逐笔交易订阅接口

        /// <summary>
        ///     注册逐笔交易行情
        /// </summary>
        /// <param name="productKey">产品编码</param>
        /// <param name="targetObj">订阅者(Subscribe)</param>
        /// <param name="subType">订阅类型</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void L2TranscationSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // The lock is taken before Subscribe so that recording the subscriber and forwarding
            // to the backend happen as one step for this manager. Two calls for the same key
            // cannot interleave between these steps.
            primarySubscribeManager.Lock();
            try
            {
                // The request reaches the market's backend only when the manager's Subscribe
                // returns true. Otherwise the call only updates the manager, and the default
                // subType is SubscribeType.Add.
                if (primarySubscribeManager.Subscribe(targetObj, productKey, subType))
                {
                    // The backend call runs inside the lock. A slow or blocking backend therefore
                    // holds up every other trade subscription until it returns.
                    ConfigManager.GetQuoteBase("200101", productKey.MarketCode).L2TranscationSubscribe(productKey, targetObj, subType);
                }
            }
            finally
            {
                // Unlock sits in finally, so an exception from Subscribe or from the backend still
                // releases the lock and leaves later subscribers free to proceed.
                primarySubscribeManager.Unlock();
            }
        }

        #endregion

        #region 逐笔委托订阅接口

        /// <summary>
        ///     注册逐笔委托行情
        /// </summary>
        /// <param name="productKey">产品编码</param>
        /// <param name="targetObj">订阅者(Subscribe)</param>
        /// <param name="subType">订阅类型</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void L2OrderSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // Order subscriptions use a separate manager and lock from trade subscriptions, so the
            // two kinds never block each other. Inside this lock the steps are the same as for
            // trades.
            secondarySubscribeManager.Lock();
            try
            {
                if (secondarySubscribeManager.Subscribe(targetObj, productKey, subType))
                {
                    // Forwarding is again conditional on the manager's result, and it uses this
                    // method's own code string to pick the backend.
                    ConfigManager.GetQuoteBase("200103", productKey.MarketCode).L2OrderSubscribe(productKey, targetObj, subType);
                }
            }
            finally
            {
                secondarySubscribeManager.Unlock();
            }
        }

        #endregion

        #region 逐笔委托&逐笔交易增量接口

        /// <summary>
        ///     获取逐笔交易增量
        /// </summary>
        /// <param name="productKey">产品编码</param>
        /// <param name="startPos">增量的起始位置（第一条增量序号为1）,startPos小于0或者等于0均会返回错误值</param>
        /// <param name="dataCount">数据条数</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<TranscationInfo> GetL2Transcation(QuoteCode productKey, int startPos, int dataCount)
        {
            // Nothing is checked here. startPos and dataCount go to the backend chosen by
            // productKey.MarketCode exactly as given.
            return ConfigManager.GetQuoteBase("200105", productKey.MarketCode).GetL2Transcation(productKey, startPos, dataCount);
        }

        /// <summary>
        ///     获取逐笔委托增量
        /// </summary>
        /// <param name="productKey">产品编码</param>
        /// <param name="startPos">增量的起始位置（第一条增量序号为1）,startPos小于0或者等于0均会返回错误值</param>
        /// <param name="dataCount">数据条数</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<OrderInfo> GetL2Order(QuoteCode productKey, int startPos, int dataCount)
        {
            // This is the same pass-through as for trades, but it uses a different code string to
            // pick the backend.
            return ConfigManager.GetQuoteBase("200107", productKey.MarketCode).GetL2Order(productKey, startPos, dataCount);
        }

        #region 千档行情接口

        /// <summary>
        ///     获取千档接口行情数据
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="start">买/卖前N档委托（从第0档开始）</param>
        /// <param name="end">买/卖后N档委托</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ThousandLevelSnapshot GetThousandLevelSnapshot(string prodCode, string marketCode, int start = 0, int end = 50)
        {
            // Here the backend is chosen from the marketCode string rather than from a QuoteCode.
            // The defaults start 0 and end 50 are forwarded as they are.
            return ConfigManager.GetQuoteBase("200109", marketCode).GetThousandLevelSnapshot(prodCode, marketCode, start, end);
        }

        /// <summary>
        ///     获取千档行情对价详细信息
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="entrustPrice">委托价格</param>
        /// <param name="direction">委托方向</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ThousandLevelEntrustDetailInfo GetThousandLevelEntrustDetail(string prodCode, string marketCode, decimal entrustPrice, EntrustDirection direction)
        {
            // entrustPrice and direction are forwarded untouched; this method does no rounding or
            // validation.
            return ConfigManager.GetQuoteBase("20010b", marketCode).GetThousandLevelEntrustDetail(prodCode, marketCode, entrustPrice, direction);
        }

        /// <summary>
        ///     获取千档行情对价范围内的所有对价信息
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="direction">委托方向</param>
        /// <param name="start">开始档数(从customDov中取的第一档数）</param>
        /// <param name="end">结束档数(从customDov中取的第二档数）</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ThousandLevelEntrustDetailInfo> GetThousandLevelEntrustDetailByRange(string prodCode, string marketCode, EntrustDirection direction, int start = 0, int end = 10)
        {
            // The default range is levels 0 to 10. start and end are forwarded without checking
            // that start is not greater than end.
            return ConfigManager.GetQuoteBase("20010d", marketCode).GetThousandLevelEntrustDetailByRange(prodCode, marketCode, direction, start, end);
        }

        #endregion

        #endregion

        #region 银行间HQ行情接口

        /// <summary>
        ///     获取银行间HQ行情数据
        /// </summary>
        /// <param name="quoteCode">产品标识</param>
        /// <param name="callback">异步始终时间不确定，回调函数</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BankHQRecvModel GetBankHQSnapshot(BankQuoteCode quoteCode, Action<BankHQRecvModel> callback = null)
        {
            // The backend comes from quoteCode.MarketCode. callback may be null and is handed over
            // as is, and the return value is whatever the backend returns.
            return ConfigManager.GetQuoteBase("09010f", quoteCode.MarketCode).GetBankHQSnapshot(quoteCode, callback);
        }

        #endregion

        #region 公共类型行情接口

        /// <summary>
        ///     获取静态行情数据
        /// </summary>
        /// <param name="prodCode">产品编码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="callback">异步始终时间不确定，回调函数</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StaticSnapshot GetStaticSnapshot(string prodCode, string marketCode, Action<StaticSnapshot> callback = null)
        {
            // The callback is forwarded unchanged, so whether and when it fires is up to the
            // selected backend.
            return ConfigManager.GetQuoteBase("200113", marketCode).GetStaticSnapshot(prodCode, marketCode, callback);
        }

        /// <summary>
        ///     获取分钟类快照行情
        ///     获取时间区间内的分钟K线快照行情
        /// </summary>
        /// <param name="prodCode">产品编码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="startMinute">开始时间</param>
        /// <param name="endMinute">截止时间</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<TickSnapshot> GetTickSnapshot(string prodCode, string marketCode, uint startMinute, uint endMinute)
        {
            // startMinute and endMinute are unsigned and passed through as is, so a negative time
            // cannot reach the backend.
            return ConfigManager.GetQuoteBase("200115", marketCode).GetTickSnapshot(prodCode, marketCode, startMinute, endMinute);
        }
        #endregion

        #endregion

        #region 外部调用

        /// <summary>
        ///     获取品种所拥有的类型
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetTypeCode(string prodCode, string marketCode)
        {
            // An empty or null prodCode returns marketCode unchanged, null included, before any
            // other check or cache lookup.
            if (string.IsNullOrEmpty(prodCode))
            {
                return marketCode;
            }

            // With a product but no market there is nothing to look up, so the result is the empty
            // string and nothing is cached.
            if (string.IsNullOrEmpty(marketCode))
            {
                return string.Empty;
            }

            // A marketCode containing a dot is returned as the answer itself, without a lookup.
            // For example, prodCode P1 and marketCode M1.X return M1.X.
            int marketIndex = marketCode.IndexOf('.');
            if (-1 != marketIndex)
            {
                return marketCode;
            }

            // The cache key joins the two codes with a colon, so P1 and M1 use the key "P1:M1".
            string key = prodCode + ":" + marketCode;
            // This first check runs without the lock, so a cached key is read without waiting.
            if (!CachedData.TypeCodeDic.ContainsKey(key))
            {
                // The lock is on the shared dictionary instance. Any other writer to
                // CachedData.TypeCodeDic must lock the same object for this to exclude it.
                lock (CachedData.TypeCodeDic)
                {
                    // The second check stops two threads that both missed above from querying
                    // twice. The second thread to enter finds the key and skips the query.
                    if (!CachedData.TypeCodeDic.ContainsKey(key))
                    {
                        // The backend query runs while the lock is held, so misses for different
                        // keys wait on one another. Whatever it returns, null included, is stored,
                        // and this method never removes an entry.
                        string typeCode = QueryTypeCode(prodCode, marketCode);
                        CachedData.TypeCodeDic[key] = typeCode;
                    }
                }
            }

            // Cache hits are read outside the lock, and the value comes from the dictionary rather
            // than from the local typeCode.
            return CachedData.TypeCodeDic[key];
        }

        /// <summary>
        /// This is the uncached lookup used by GetTypeCode on a miss. Calling it directly bypasses
        /// the cache.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string QueryTypeCode(string prodCode, string marketCode)
        {
            return ConfigManager.GetQuoteBase("200117", marketCode).GetTypeCode(prodCode, marketCode);
        }

        #endregion

        #region KLine排序

        /// <summary>
        /// KLine排序
        /// </summary>
        /// <param name="prodCode">单品种</param>
        /// <param name="marketCode">该产品的交易市场</param>
        /// <param name="sortFieldName">排序的字段名称</param>
        /// <param name="startPos">排序的起始位置（从0开始）如果超出集合，则为空集</param>
        /// <param name="count">排序的个数</param>
        /// <param name="sortType">排序的类型（升降序）</param>
        /// <param name="returnFieldNames">返序的字段集合</param>
        /// <param name="callback"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<QuoteSnapshot> Sort(string prodCode, string marketCode, string sortFieldName, int startPos = 0, int count = 100, SortType sortType = SortType.DESC, IList<string> returnFieldNames = null, Action<string, string, IList<QuoteSnapshot>> callback = null)
        {
            // Unlike GetSortGroup, this method hands the caller's callback straight to the single
            // backend. Paging arguments such as startPos and count are not checked here.
            return ConfigManager.GetQuoteBase("200119", marketCode).Sort(prodCode, marketCode, sortFieldName, startPos, count, sortType, returnFieldNames, callback);
        }

        /// <summary>
        /// 获取分组排序行情
        /// </summary>
        /// <param name="prodGrp"></param>
        /// <param name="typeGrp"></param>
        /// <param name="sortFieldName">排序的字段名称</param>
        /// <param name="returnFieldNames">返序的字段集合</param>
        /// <param name="startIndex">排序的起始位置（从0开始）如果超出集合，则为空集</param>
        /// <param name="count">排序的个数</param>
        /// <param name="sortType">排序的类型（升降序）</param>
        /// <param name="callback">异步回调</param>
        /// <param name="mode">默认模式为科创板</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp, IList<string> typeGrp, string sortFieldName, IList<string> returnFieldNames, int startIndex = 0, int count = 100, SortType sortType = SortType.DESC, Action<IList<QuoteSnapshot>> callback = null, ParseToProductMode mode = ParseToProductMode.AllData)
        {
            // A non-empty prodGrp takes precedence. Products are grouped by MarketCode, and each
            // group's backend receives the whole typeGrp along with the same startIndex, count and
            // sortType.
            if (prodGrp != null && prodGrp.Count > 0)
            {
                // The per-market call gets a null callback. The caller's callback is handed to
                // DispatchByQuoteBase instead, so it is not called once per market.
                IEnumerable<QuoteSnapshot> rst = DispatchByQuoteBase<QuoteSnapshot, QuoteCode, List<QuoteCode>, IList<QuoteSnapshot>>(QuoteProtoTag.SP, prodGrp, callback, e => e.MarketCode, e => e.ToList(), (list, quoteBase) => quoteBase.GetSortGroup(list, typeGrp, sortFieldName, returnFieldNames, startIndex, count, sortType, null, mode), e => e.ToList());
                // A null result from DispatchByQuoteBase comes back as null, not as an empty list.
                return rst == null ? null : rst.ToList();
            }
            else if (typeGrp != null && typeGrp.Count > 0)
            {
                // This branch runs only when prodGrp is null or empty. Each type string is used
                // directly as the grouping key, and the prodGrp forwarded to every backend is that
                // same null or empty value.
                IEnumerable<QuoteSnapshot> rst = DispatchByQuoteBase<QuoteSnapshot, string, List<string>, IList<QuoteSnapshot>>(QuoteProtoTag.SP, typeGrp, callback, e => e, e => e.ToList(), (list, quoteBase) => quoteBase.GetSortGroup(prodGrp, list, sortFieldName, returnFieldNames, startIndex, count, sortType, null, mode), e => e.ToList());
                return rst == null ? null : rst.ToList();
            }
            else
            {
                // When neither group has items, the result is a new empty list, no backend is
                // called and callback is never invoked.
                return new List<QuoteSnapshot>();
            }
        }

        #endregion
    }
}
