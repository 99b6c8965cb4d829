/*
 * Wraps one H5 SDK session to list anomaly signal types, load their result display formats,
 * subscribe to pushed signals and query past signals by date range or by count. Initialize must
 * run before anything else, because it is the only place the session field is assigned; it also
 * preloads the format cache. Each query builds a request message from a signal group plus optional
 * product, block and market groups, blocks in SyncCall, turns an H5SessionException into a
 * QuoteAdapterException, and parses group 55090 of the reply. When a callback is given, the same
 * query runs on a thread-pool task instead. Subscriptions are sent with AsyncSend and return
 * nothing, and RaiseAnomalySignalPublished hands each pushed signal to every subscriber
 * asynchronously.
 */
using System;
using System.Collections.Generic;
using Alnonex.H5.SDK;
using QUABERIX.Common.Models;
using System.Collections.Concurrent;
using QUABERIX.Adapter.Quote;
using QUABERIX.QuoteAdapter.H5SdkImpl.AnomalySignalCommon;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;


namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    /// H5SDK异动服务实现类
    /// </summary>
    public class AnomalySignalService : IAnomalySignal
    {
        #region Fields

        /// H5SDK适配器
        /// </summary>
        private SdkQuoteAdapter sdkAdapter;

        /// H5SDK连接会话
        /// </summary>
        private ISession session;

        /// 结果格式缓存，不支持任何主动更新
        /// </summary>
        private ConcurrentDictionary<int, AnomalySignalFormat> resultFormatCache;

        /// 异动信号列表缓存
        /// </summary>
        private List<AnomalySignalKey> signalList;
        #endregion

        #region Event

        /// 实时异动推送回调
        /// </summary>
        private OnAnomalySignalPublishedEventHandler anomalySignalPublished;

        /// 实时异动推送回调
        /// </summary>
        /// <summary>
        /// 实时异动推送回调
        /// </summary>
        public event OnAnomalySignalPublishedEventHandler OnAnomalySignalPublished
        {
            // Adds the handler without a lock: it combines the handler with the delegate it last
            // read, then publishes the result only if the field still holds that same delegate.
            add
            {
                OnAnomalySignalPublishedEventHandler current = this.anomalySignalPublished;
                OnAnomalySignalPublishedEventHandler previous;
                do
                {
                    previous = current;
                    OnAnomalySignalPublishedEventHandler combined = (OnAnomalySignalPublishedEventHandler)System.Delegate.Combine(previous, value);
                    // CompareExchange returns the value it actually found. If another thread
                    // changed the field in between, that value differs from previous, and the loop
                    // combines again from the newer list so that neither thread's handler is lost.
                    current = Interlocked.CompareExchange(ref this.anomalySignalPublished, combined, previous);
                }
                while (current != previous);
            }
            // Uses the same compare-and-retry loop as add. Removing a handler that is not in the
            // list leaves the list unchanged, and removing the last handler leaves the field null.
            remove
            {
                OnAnomalySignalPublishedEventHandler current = this.anomalySignalPublished;
                OnAnomalySignalPublishedEventHandler previous;
                do
                {
                    previous = current;
                    OnAnomalySignalPublishedEventHandler removed = (OnAnomalySignalPublishedEventHandler)System.Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref this.anomalySignalPublished, removed, previous);
                }
                while (current != previous);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sdkAdapter"></param>
        public AnomalySignalService(SdkQuoteAdapter sdkAdapter)
        {
            // Only the cache and the adapter are set here; the session stays null until Initialize
            // runs, so every request method needs Initialize to have been called first.
            this.resultFormatCache = new ConcurrentDictionary<int, AnomalySignalFormat>();
            this.sdkAdapter = sdkAdapter;
        }
        #endregion

        #region Public Method
        /// <summary>
        /// 获取异动信号列表
        /// </summary>
        /// <returns>异动信号列表</returns>
        public List<AnomalySignalKey> GetSignalList()
        {
            // The cache is used only once it holds entries. If the server returned no rows,
            // nothing is cached and the next call asks the server again. A hit returns the cached
            // list instance itself, so changes a caller makes to it show up in later calls.
            if (this.signalList != null && this.signalList.Count > 0)
            {
                return this.signalList;
            }
            List<AnomalySignalKey> result = new List<AnomalySignalKey>();
            IHsCommMessage msg = this.session.CreateMessage(3, 12001, 0);
            msg.GetItem(61).SetInt8(1, 0);
            IHsCommMessage rspMsg = null;
            try
            {
                // Blocks until the reply arrives or the 10000 timeout argument expires. Only
                // H5SessionException is caught here; it is logged and rethrown as
                // QuoteAdapterException with the original as inner exception.
                rspMsg = this.session.SyncCall(msg, 10000);
            }
            catch (H5SessionException ex)
            {
                string operationName = "网络请求";

                string message = string.Format("H5SDK返回错误.ErrorNo:{0};ErrorInfo:{1}", ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(message, operationName);

                // The reply was never assigned on this path, so only the request message is
                // disposed before rethrowing.
                msg.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }

            // If the reply has no 55090 group, result stays empty. Because of the Count check
            // above, an empty list is not treated as a cache hit.
            IGroup group = rspMsg.GetGroup(55090);
            if (group != null)
            {
                IRecord record = null;
                AnomalySignal signalVal = null;

                for (int i = 0; i < group.RecordCount; i++)
                {
                    // Each row becomes a full AnomalySignal carrying Type, Name and KLinePeriod,
                    // even though the list is typed as AnomalySignalKey; callers see the Name only
                    // by casting.
                    signalVal = new AnomalySignal();
                    record = group.GetRecord(i);
                    signalVal.Type = (int)record.GetItem(55086).GetInt32(0);
                    signalVal.Name = record.GetItem(55087).GetString(0);
                    signalVal.KLinePeriod = (KLinePeriod)record.GetItem(20044).GetInt32(0);
                    result.Add(signalVal);
                }

                group.Dispose();
                group = null;

            }
            // Both messages are disposed only after every record has been read from the reply
            // group.
            msg.Dispose();
            rspMsg.Dispose();
            msg = null;
            rspMsg = null;

            // The cache is replaced even when result is empty, but an empty list still fails the
            // check at the top, so it is fetched again next time.
            this.signalList = result;

            return result;
        }

        /// 获取产品异动指标结果的显示格式
        /// </summary>
        /// <returns>产品异动指标结果的显示格式列表</returns>
        public List<AnomalySignalFormat> GetAnomalySignalFormat()
        {
            // An empty cache, for example after the server sent no format rows during Initialize,
            // triggers another server call here. A failure in that call propagates as
            // QuoteAdapterException.
            if (this.resultFormatCache.Values == null || this.resultFormatCache.Values.Count <= 0)
            {
                this.InitResultFormat();
            }
            ICollection<AnomalySignalFormat> values = this.resultFormatCache.Values;
            if (values == null) return null;
            // ToList copies the values into a new list, so callers cannot change the cache through
            // it. The order follows the dictionary's enumeration and is not sorted by Key.
            return values.ToList();
        }

        /// 订阅异动推送
        /// </summary>
        /// <param name="productKeys">产品列表</param>
        /// <param name="AnomalySignals">订阅异动信号列表</param>
        /// <param name="targetObj">用户自定义对象</param>
        /// <param name="subType">订阅类型</param>
        /// <returns></returns>
        public void SubscribeSignalByCode(List<QuoteCode> productKeys, List<AnomalySignalKey> AnomalySignals, object targetObj, SubscribeType subType = SubscribeType.Sub)
        {
            // The signal group is always added, and it stays empty when AnomalySignals is null.
            // The product group is added only when productKeys is not null.
            IHsCommMessage requestMsg = this.session.CreateMessage(3, 12002, 0);

            IGroup signalGroup = requestMsg.SetGroup(55090);
            if (AnomalySignals != null)
            {
                foreach (AnomalySignalKey data in AnomalySignals)
                {
                    IRecord record = signalGroup.AddRecord();
                    // Convert.ToUInt32 rejects negative values with an OverflowException before
                    // anything is sent. For example, Type 5 is written as 5, while Type -1 throws.
                    record.GetItem(55086).SetInt32(Convert.ToUInt32(data.Type), 0);
                    record.GetItem(20044).SetInt32(Convert.ToUInt32(data.KLinePeriod), 0);
                }
            }
            if (productKeys != null)
            {
                IGroup productCodeGroup = requestMsg.SetGroup(20030);
                foreach (QuoteCode key in productKeys)
                {
                    IRecord record = productCodeGroup.AddRecord();
                    record.GetItem(48).SetString(key.ProdCode, 0);
                    record.GetItem(167).SetString(key.MarketCode, 0);
                }
            }
            // The subscription type goes into item 13 as its numeric enum value. Unless the caller
            // passes another value, it is SubscribeType.Sub.
            requestMsg.GetItem(13).SetInt32(Convert.ToUInt32(subType), 0);
            // AsyncSend returns without waiting for any reply, so this method reports nothing
            // about whether the subscription succeeded.
            this.session.AsyncSend(requestMsg);
        }

        /// 订阅异动推送
        /// </summary>
        /// <param name="marketCodes">市场列表</param>
        /// <param name="AnomalySignals">订阅异动信号列表</param>
        /// <param name="targetObj">用户自定义对象</param>
        /// <param name="subType">订阅类型</param>
        /// <returns></returns>
        public void SubscribeSignalByMarket(List<string> marketCodes, List<AnomalySignalKey> AnomalySignals, object targetObj, SubscribeType subType = SubscribeType.Sub)
        {
            // Same layout as SubscribeSignalByCode, except that the request carries a market-code
            // group instead of product records.
            IHsCommMessage requestMsg = this.session.CreateMessage(3, 12003, 0);

            IGroup signalGroup = requestMsg.SetGroup(55090);
            if (AnomalySignals != null)
            {
                foreach (AnomalySignalKey data in AnomalySignals)
                {
                    IRecord record = signalGroup.AddRecord();
                    record.GetItem(55086).SetInt32(Convert.ToUInt32(data.Type), 0);
                    record.GetItem(20044).SetInt32(Convert.ToUInt32(data.KLinePeriod), 0);
                }
            }
            if (marketCodes != null)
            {
                // Each market record carries only item 167, the market code, with no product code.
                IGroup marketCodeGroup = requestMsg.SetGroup(20022);
                foreach (string marketCode in marketCodes)
                {
                    IRecord record = marketCodeGroup.AddRecord();
                    record.GetItem(167).SetString(marketCode, 0);

                }
            }
            requestMsg.GetItem(13).SetInt32(Convert.ToUInt32(subType), 0);
            this.session.AsyncSend(requestMsg);
        }

        /// 订阅异动推送
        /// </summary>
        /// <param name="blockProductKeys">板块列表</param>
        /// <param name="AnomalySignals">订阅异动信号列表</param>
        /// <param name="targetObj">用户自定义对象</param>
        /// <param name="subType">订阅类型</param>
        /// <returns></returns>
        public void SubscribeSignalByBlock(List<QuoteCode> blockProductKeys, List<AnomalySignalKey> AnomalySignals, object targetObj, SubscribeType subType = SubscribeType.Sub)
        {
            // Same layout as SubscribeSignalByCode, except that the product-and-market records go
            // into group 55101.
            IHsCommMessage requestMsg = this.session.CreateMessage(3, 12004, 0);

            IGroup signalGroup = requestMsg.SetGroup(55090);
            if (AnomalySignals != null)
            {
                foreach (AnomalySignalKey data in AnomalySignals)
                {
                    IRecord record = signalGroup.AddRecord();
                    record.GetItem(55086).SetInt32(Convert.ToUInt32(data.Type), 0);
                    record.GetItem(20044).SetInt32(Convert.ToUInt32(data.KLinePeriod), 0);
                }
            }
            if (blockProductKeys != null)
            {
                IGroup blockProductGroup = requestMsg.SetGroup(55101);
                foreach (QuoteCode key in blockProductKeys)
                {
                    IRecord record = blockProductGroup.AddRecord();
                    record.GetItem(48).SetString(key.ProdCode, 0);
                    record.GetItem(167).SetString(key.MarketCode, 0);
                }
            }
            requestMsg.GetItem(13).SetInt32(Convert.ToUInt32(subType), 0);
            this.session.AsyncSend(requestMsg);
        }

        /// 根据日期查询异动列表
        /// </summary>
        /// <param name="startDateTime">开始日期，单位：yyyyMMdd</param>
        /// <param name="endDateTime">结束日期，单位：yyyyMMdd</param>
        /// <param name="AnomalySignals">查询异动信号列表</param>
        /// <param name="productKeys">产品列表</param>
        /// <param name="blockProductKeys">板块列表</param>
        /// <param name="marketCodes">市场列表(根据市场代码获取该市场下所有产品的异动数据)</param>
        /// <param name="callback">回调函数</param>
        /// <returns>异动结果列表</returns>
        /// <remarks>如果回调函数为空，该接口为同步操作，即服务器没有返回结果前会一直阻塞，否则为异步操作</remarks>
        public List<AnomalySignal> GetSignalByTime(long startDateTime, long endDateTime, List<AnomalySignalKey> AnomalySignals, List<QuoteCode> productKeys = null, List<QuoteCode> blockProductKeys = null, List<string> marketCodes = null, Action<List<AnomalySignal>> callback = null)
        {
            // With a callback, the method returns null at once and the list arrives later on a
            // thread-pool thread. Without one, it blocks and returns the list, or throws
            // QuoteAdapterException.
            if (callback != null)
            {
                StartWithCallback(() => GetSignalByTimeNow(startDateTime, endDateTime, AnomalySignals, productKeys, blockProductKeys, marketCodes), callback);
                return null;
            }
            else
            {
                return this.GetSignalByTimeNow(startDateTime, endDateTime, AnomalySignals, productKeys, blockProductKeys, marketCodes);
            }
        }


        /// 根据请求条数查询异动列表
        /// </summary>
        /// <param name="dataCount">请求条数</param>
        /// <param name="AnomalySignals">查询异动信号列表</param>
        /// <param name="productKeys">产品列表</param>
        /// <param name="blockProductKeys">板块列表</param>
        /// <param name="marketCodes">市场列表(根据市场代码获取该市场下所有产品的异动数据)</param>
        /// <param name="callback">回调函数</param>
        /// <returns>异动结果列表</returns>
        /// <remarks>如果回调函数为空，该接口为同步操作，即服务器没有返回结果前会一直阻塞，否则为异步操作</remarks>
        public List<AnomalySignal> GetSignalByOffset(int dataCount, List<AnomalySignalKey> AnomalySignals, List<QuoteCode> productKeys = null, List<QuoteCode> blockProductKeys = null, List<string> marketCodes = null, Action<List<AnomalySignal>> callback = null)
        {
            // Same split as GetSignalByTime. The lambda captures the arguments, so a list the
            // caller changes before the task runs is read in its changed state.
            if (callback != null)
            {
                StartWithCallback(() => GetSignalByOffsetNow(dataCount, AnomalySignals, productKeys, blockProductKeys, marketCodes), callback);
                return null;
            }
            else
            {
                return this.GetSignalByOffsetNow(dataCount, AnomalySignals, productKeys, blockProductKeys, marketCodes);
            }
        }
        #endregion

        #region Internal Method
        /// <summary>
        /// Runs the query on a thread-pool task and hands its result to callback. If the query
        /// fails, the error is logged and callback receives null.
        /// </summary>
        private static void StartWithCallback(Func<List<AnomalySignal>> query, Action<List<AnomalySignal>> callback)
        {
            // The task runs on the default thread-pool scheduler and cannot be cancelled.
            Task.Factory.StartNew(() =>
            {
                List<AnomalySignal> data = null;
                try
                {
                    // Any exception from the query is caught, including QuoteAdapterException.
                    // Only its Message is logged, and data stays null.
                    data = query();
                }
                catch (Exception ex)
                {
                    QuoteAdapterLogger.Logger.LogError(ex.Message, "网络请求");
                }
                // The callback gets null on failure and a possibly empty list on success, so a
                // null list is how a caller tells a failure from no data. Because the call sits
                // outside the try, an exception thrown by the callback faults the task, and
                // nothing here observes it.
                callback(data);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// 初始化H5SDK
        /// </summary>
        internal void Initialize()
        {
            // The session is looked up by the code "Anomaly".
            this.session = this.sdkAdapter.GetSessionByCode("Anomaly");

            // A session that exists but is not logged on is rejected. A null session is not: it
            // passes silently, and later calls then fail with a NullReferenceException.
            if (this.session!=null && !this.session.Logon)
            {
                throw new H5SessionException(0, "会话没有建立时无法使用Common功能");
            }

            if (this.session != null)
            {
                // Preloads the format cache so that GetAnomalySignalFormat and
                // AnomalySignalRecordHelper have formats before the first query.
                this.InitResultFormat();
            }
        }

        /// <summary>
        /// 发布异动推送
        /// </summary>
        /// <param name="anomalySignal">异动推送结果</param>
        internal void RaiseAnomalySignalPublished(AnomalySignal anomalySignal)
        {
            // Returns without doing anything when there are no subscribers or the signal is null.
            if (this.anomalySignalPublished == null || anomalySignal == null)
            {
                return;
            }

            // Takes a snapshot of the handlers; a handler added while the loop runs is not called
            // for this signal.
            Delegate[] eventDelegates = this.anomalySignalPublished.GetInvocationList();

            foreach (OnAnomalySignalPublishedEventHandler eventHandler in eventDelegates)
            {
                // BeginInvoke queues each handler separately and does not wait for it, so handlers
                // may run concurrently and in any order. Exceptions they throw are not observed
                // here.
                eventHandler.BeginInvoke(this, anomalySignal, null, null);
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// 初始化结果格式缓存
        /// </summary>
        private void InitResultFormat()
        {
            // Uses the same request, log and wrap pattern as GetSignalList, but reads the format
            // rows from group 55097.
            IHsCommMessage requestMsg = this.session.CreateMessage(3, 12007, 0);
            IHsCommMessage rspMsg = null;
            try
            {
                rspMsg = this.session.SyncCall(requestMsg, 10000);
            }
            catch (H5SessionException ex)
            {
                string operationName = "网络请求";
                string message = string.Format("H5SDK返回错误.ErrorNo:{0};ErrorInfo:{1}", ex.ErrorNo, ex.ErrorInfo);

                QuoteAdapterLogger.Logger.LogError(message, operationName);
                requestMsg.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }

            IGroup group = rspMsg.GetGroup(55097);
            if (group != null)
            {
                IRecord record = null;
                AnomalySignalFormat format = null;
                for (int i = 0; i < group.RecordCount; i++)
                {
                    format = new AnomalySignalFormat();
                    record = group.GetRecord(i);
                    // Each row gives the Key, a Prefix, a Suffix and the DecimalDigits, which are
                    // read as an 8-bit value.
                    format.Key = (int)record.GetItem(55092).GetInt32(0);
                    format.Prefix = record.GetItem(55098).GetString(0);
                    format.Suffix = record.GetItem(55099).GetString(0);
                    format.DecimalDigits = record.GetItem(55100).GetInt8(0);

                    // The first row seen for a key wins, both within one reply and across repeated
                    // calls, so cached entries are never replaced.
                    if (!this.resultFormatCache.ContainsKey(format.Key))
                    {
                        this.resultFormatCache.TryAdd(format.Key, format);
                    }
                }
                group.Dispose();
                group = null;
            }

            // The whole cache is passed to the helper, even when the reply had no format group.
            AnomalySignalRecordHelper.UpdateResultFormatCache(resultFormatCache);

            requestMsg.Dispose();
            rspMsg.Dispose();
            requestMsg = null;
            rspMsg = null;
        }

        /// <summary>
        /// 根据日期查询异动列表
        /// </summary>
        /// <param name="startDateTime">开始日期，单位：yyyyMMdd</param>
        /// <param name="endDateTime">结束日期，单位：yyyyMMdd</param>
        /// <param name="AnomalySignals">异动信号列表</param>
        /// <param name="productKeys">产品列表</param>
        /// <param name="blockProductKeys">板块列表</param>
        /// <param name="marketCodes">市场列表(根据市场代码获取该市场下所有产品的异动数据)</param>
        /// <returns></returns>
        private List<AnomalySignal> GetSignalByTimeNow(long startDateTime, long endDateTime, List<AnomalySignalKey> AnomalySignals, List<QuoteCode> productKeys = null, List<QuoteCode> blockProductKeys = null, List<string> marketCodes = null)
        {
            // A fresh list is returned even when the reply has no rows.
            List<AnomalySignal> result = new List<AnomalySignal>();

            IHsCommMessage requestMsg = this.session.CreateMessage(3, 12005, 0);

            // The start and end values are sent as unsigned 64-bit numbers, so a negative value
            // throws OverflowException while the request is being built.
            requestMsg.GetItem(20286).SetInt64(Convert.ToUInt64(startDateTime), 0);
            requestMsg.GetItem(20287).SetInt64(Convert.ToUInt64(endDateTime), 0);

            IRecord record = null;

            // The signal group is always present. The product, block and market groups are each
            // added only when their list is not null, so several filters can go into one request.
            IGroup signalGroup = requestMsg.SetGroup(55090);
            if (AnomalySignals != null)
            {
                foreach (AnomalySignalKey data in AnomalySignals)
                {
                    record = signalGroup.AddRecord();
                    record.GetItem(55086).SetInt32(Convert.ToUInt32(data.Type), 0);
                    record.GetItem(20044).SetInt32(Convert.ToUInt32(data.KLinePeriod), 0);
                }
            }
            if (productKeys != null)
            {
                IGroup productCodeGroup = requestMsg.SetGroup(20030);
                foreach (QuoteCode key in productKeys)
                {
                    record = productCodeGroup.AddRecord();
                    record.GetItem(48).SetString(key.ProdCode, 0);
                    record.GetItem(167).SetString(key.MarketCode, 0);
                }
            }

            if (blockProductKeys != null)
            {
                IGroup blockProductGroup = requestMsg.SetGroup(55101);
                foreach (QuoteCode key in blockProductKeys)
                {
                    record = blockProductGroup.AddRecord();
                    record.GetItem(48).SetString(key.ProdCode, 0);
                    record.GetItem(167).SetString(key.MarketCode, 0);
                }
            }
            if (marketCodes != null)
            {
                IGroup marketCodeGroup = requestMsg.SetGroup(20022);
                foreach (string marketCode in marketCodes)
                {
                    record = marketCodeGroup.AddRecord();
                    record.GetItem(167).SetString(marketCode, 0);
                }
            }


            IHsCommMessage rspMsg = null;
            try
            {
                // Blocks in the same way as the other synchronous calls. Only H5SessionException
                // is wrapped; any other exception passes through unchanged.
                rspMsg = this.session.SyncCall(requestMsg, 10000);
            }
            catch (H5SessionException ex)
            {
                string operationName = "网络请求";
                string message = string.Format("H5SDK返回错误.ErrorNo:{0};ErrorInfo:{1}", ex.ErrorNo, ex.ErrorInfo);

                QuoteAdapterLogger.Logger.LogError(message, operationName);
                requestMsg.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            // Results come back in group 55090, the same group id the request uses for signals.
            // Each record is parsed by AnomalySignalRecordHelper, in server order.
            IGroup group = rspMsg.GetGroup(55090);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    record = group.GetRecord(i);
                    result.Add(AnomalySignalRecordHelper.ParseAnomalySignal(record));
                }
                group.Dispose();
                group = null;
            }
            requestMsg.Dispose();
            rspMsg.Dispose();
            requestMsg = null;
            rspMsg = null;

            return result;
        }

        /// <summary>
        /// 根据请求条数查询异动列表
        /// </summary>
        /// <param name="dataCount">请求条数</param>
        /// <param name="AnomalySignals">异动信号列表</param>
        /// <param name="productKeys">产品列表</param>
        /// <param name="blockProductKeys">板块列表</param>
        /// <param name="marketCodes">市场列表(根据市场代码获取该市场下所有产品的异动数据)</param>
        /// <returns></returns>
        private List<AnomalySignal> GetSignalByOffsetNow(int dataCount, List<AnomalySignalKey> AnomalySignals, List<QuoteCode> productKeys = null, List<QuoteCode> blockProductKeys = null, List<string> marketCodes = null)
        {
            List<AnomalySignal> result = new List<AnomalySignal>();

            IHsCommMessage requestMsg = this.session.CreateMessage(3, 12006, 0);

            // dataCount is sent as an unsigned value. For example, 100 is written as 100, while -1
            // throws OverflowException before the request is sent.
            requestMsg.GetItem(20047).SetInt32(Convert.ToUInt32(dataCount), 0);

            IRecord record = null;

            IGroup signalGroup = requestMsg.SetGroup(55090);
            if (AnomalySignals != null)
            {
                foreach (AnomalySignalKey data in AnomalySignals)
                {
                    record = signalGroup.AddRecord();
                    record.GetItem(55086).SetInt32(Convert.ToUInt32(data.Type), 0);
                    record.GetItem(20044).SetInt32(Convert.ToUInt32(data.KLinePeriod), 0);
                }
            }
            if (productKeys != null)
            {
                IGroup productGroup = requestMsg.SetGroup(20030);
                foreach (QuoteCode key in productKeys)
                {
                    record = productGroup.AddRecord();
                    record.GetItem(48).SetString(key.ProdCode, 0);
                    record.GetItem(167).SetString(key.MarketCode, 0);
                }
            }
            if (blockProductKeys != null)
            {
                IGroup blockProductGroup = requestMsg.SetGroup(55101);
                foreach (QuoteCode key in blockProductKeys)
                {
                    record = blockProductGroup.AddRecord();
                    record.GetItem(48).SetString(key.ProdCode, 0);
                    record.GetItem(167).SetString(key.MarketCode, 0);
                }
            }
            if (marketCodes != null)
            {
                IGroup marketCodeGroup = requestMsg.SetGroup(20022);
                foreach (string marketCode in marketCodes)
                {
                    record = marketCodeGroup.AddRecord();
                    record.GetItem(167).SetString(marketCode, 0);
                }
            }


            IHsCommMessage rspMsg = null;
            try
            {
                rspMsg = this.session.SyncCall(requestMsg, 10000);
            }
            catch (H5SessionException ex)
            {
                string operationName = "网络请求";
                string message = string.Format("H5SDK返回错误.ErrorNo:{0};ErrorInfo:{1}", ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(message, operationName);
                requestMsg.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            // Parsed exactly as in GetSignalByTimeNow; a missing group yields an empty list, not
            // null.
            IGroup group = rspMsg.GetGroup(55090);
            if (group != null)
            {
                for (int i = 0; i < group.RecordCount; i++)
                {
                    record = group.GetRecord(i);
                    result.Add(AnomalySignalRecordHelper.ParseAnomalySignal(record));
                }
                group.Dispose();
                group = null;
            }

            requestMsg.Dispose();
            rspMsg.Dispose();
            requestMsg = null;
            rspMsg = null;

            return result;
        }
        #endregion
    }
}
