/*
 * Provides an overridable implementation of IQuoteBase that does almost nothing by itself. Base
 * queries return null, an empty list, 0, -1, false or true, most subscribe and cancel bodies are
 * empty, and callback arguments are ignored. Listeners get data only when a subclass calls a
 * protected Raise method, which forwards its arguments to the matching event if a handler is
 * attached. RaiseOnConnected and RaiseOnMarketInitialized then replay subscriptions from
 * CachedData through the virtual Subscribe, so a subclass override receives them. AnomalySignal
 * and MonitoringSignal are built lazily from virtual factories, and GetBizType,
 * GetMarketNameByCode, GetGilCode and GetTypeCode hold the only string-mapping logic.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.QuoteCommon;

namespace QUABERIX.Adapter.Quote
{
    /// <summary>
    /// QuoteBase的虚拟实现，方便继承重写
    /// </summary>
    public class VirtualQuoteBase : IQuoteBase
    {
        #region Fields
        /// <summary>
        /// Backing field for AnomalySignal. It stays null until the getter first gets a non-null
        /// value from InitAnomalySignal, and nothing in this class resets it after that.
        /// </summary>
        private IAnomalySignal anomalySignal;
        /// <summary>
        /// Backing field for MonitoringSignal. It is filled the same lazy way from
        /// InitMonitoringSignal and kept once it is non-null.
        /// </summary>
        private IMonitoringSignal monitoringSignal;

        /// <summary>
        /// Created empty with the instance and never reassigned, so ConnectedServers always hands
        /// out this one list. Nothing in this class adds or removes entries; the contents come from
        /// whoever writes through that property.
        /// </summary>
        private List<ServerInfo> connectedServers = new List<ServerInfo>();

        /// <summary>
        /// 获取异常统计信号
        /// </summary>
        public IAnomalySignal AnomalySignal
        {
            // Lazy getter: the factory runs on the first read, and a non-null result is cached in
            // the field for every later read.
            get
            {
                // The null test is the only guard. If InitAnomalySignal returns null, as the base
                // version does, nothing is cached and the factory is called again on every read of
                // this property.
                if (anomalySignal == null)
                {
                    // Calls the virtual factory, so a subclass override decides which signal
                    // object is used. Once a non-null value is stored, later reads return that
                    // same object without asking the factory again.
                    anomalySignal = InitAnomalySignal();
                }

                // Returns the cached signal, or null when the factory produced none; callers must
                // handle the null case unless a subclass supplies a factory.
                return anomalySignal;
            }
        }

        /// <summary>
        /// 获取监控信号
        /// </summary>
        public IMonitoringSignal MonitoringSignal
        {
            // Same lazy pattern as AnomalySignal, with InitMonitoringSignal as the factory.
            get
            {
                // The base factory returns null, so without an override this test passes on every
                // read and the factory is invoked each time.
                if (monitoringSignal == null)
                {
                    monitoringSignal = InitMonitoringSignal();
                }

                // Null reaches the caller whenever no subclass supplies a monitoring signal.
                return monitoringSignal;
            }
        }

        /// <summary>
        /// 获取报价数据缓存
        /// </summary>
        public QuoteData CachedData { get; set; }

        /// <summary>
        /// 获取当前已连接上的服务器列表（注意：处于断开连接状态的不会出现在该列表里）
        /// </summary>
        public IList<ServerInfo> ConnectedServers
        {
            // Returns the private List itself, not a copy or a read-only wrapper. Callers can
            // change its contents, and every other reader sees those changes.
            get { return this.connectedServers; }
        }
        #endregion

        #region Events
        /// <summary>
        /// 已经连接上当前行情服务器后出发此回调
        /// </summary>
        public event OnServerStatusChangedEventHandler OnConnected;

        /// <summary>
        /// Level 2 状态发生变化
        /// </summary>
        public event OnL2LoginOutEventHandler OnL2LoginOut;

        /// <summary>
        /// Level 2 广播推送实时成交
        /// </summary>
        public event OnL2TranscationPublishEventHandler OnL2TranscationPublish;

        /// <summary>
        /// 获取SDK广播数据
        /// </summary>
        public event OnL1TranscationPublishEventHandler OnL1TranscationPublish;

        /// <summary>
        /// Level 2 广播推送实时委托
        /// </summary>
        public event OnL2OrderPublishEventHandler OnL2OrderPublish;

        /// <summary>
        /// 获取SDK广播数据
        /// </summary>
        public event OnL1OrderPublishEventHandler OnL1OrderPublish;

        /// <summary>
        /// 市场数据初始化
        /// </summary>
        public event OnMarketInitializedEventHandler OnMarketInitialized;

        /// <summary>
        ///收到行情广播
        ///<remarks>当SDK收到推送的消息时会触发该事件</remarks>
        /// </summary>
        public event OnQuotePublishedEventHandler OnPublished;

        /// <summary>
        /// 获取收盘价后行情广播
        /// </summary>
        public event OnPrePostQuotePublishedEventHandler OnPrePostQuotePublished;

        /// <summary>
        /// 收到个股期权指数推送消息
        /// </summary>
        public event OnOptionIndexPublishedEventHandler OnOptionIndexPublished;

        /// <summary>
        /// 收到银行间产品静态数据广播
        /// </summary>
        public event OnBankHQCBTProductStaticsPublishedEventHandler OnBankHQCBTProductStaticsPublished;

        /// <summary>
        /// 收到银行间债券行情广播
        /// </summary>
        public event OnBankHQPublishedEventHandler OnBankHQPublished;

        /// <summary>
        /// 收到银行间成交/报价方向汇总行情广播
        /// </summary>
        public event OnBankHQCBTDepthofBookPublishedEventHandler OnBankHQCBTDepthofBookPublished;

        /// <summary>
        /// 收到银行间最新做市报价广播
        /// </summary>
        public event OnBankHQCBTNewMarketMakingPublishedEventHandler OnBankHQCBTNewMarketMakingPublished;

        /// <summary>
        /// 初始化行情数据成功后触发该事件
        /// </summary>
        public event OnResetInitMarketProductDatasEventHandler OnResetInitMarketProductDatas;

        /// <summary>
        /// 行情服务器初始化成功后触发此回调
        /// </summary>
        public event OnQuoteInitializedEventHandler OnQuoteInitialized;

        /// <summary>
        /// 行情连接状态发生变化后触发
        /// </summary>
        public event OnServerStatusChangedEventHandler OnServerStatusChanged;
        /// <summary>
        /// 当行情主站连接状态发生变化时触发此回调
        /// </summary>
        public event OnSessionStatusChangedEventHandler OnSessionStatusChanged;

        /// <summary>
        /// 收到公告广播
        /// </summary>
        public event OnNoticePublishedEventHandler OnNoticePublished;

        /// <summary>
        /// 接收到请求订阅数据的服务器返回消息
        /// </summary>
        /// <remarks>SDK内部请求订阅的时候，如果请求的行情服务器有返回则会触发该事件和回调</remarks>
        public event OnReceiveSubscribeResultEventHandler OnReceiveSubscribeResult;

        /// <summary>
        /// 当前用户权限发生改变后触发此回调
        /// </summary>
        public event OnUserAuthChangedEventHandler OnUserAuthChanged;

        /// <summary>
        /// 当定盘价报价更新时触发此回调
        /// </summary>
        public event OnBondQDBJPublishedEventHandler OnBondQDBJPublished;

        /// <summary>
        /// 当即时定盘价报价更新时触发此回调
        /// </summary>
        public event OnBondQDBJPublishedEventHandler OnGSQDBJPublished;

        /// <summary>
        /// 当估值曲线更新时触发此回调
        /// </summary>
        public event OnBondGSCJPublishedEventHandler OnBondGSCJPublished;

        /// <summary>
        /// 新债市场委托单更新消息
        /// </summary>
        public event OnNewBondMktOrderPublishedEventHandler OnNewBondMktOrderPublished;

        /// <summary>
        /// 新债剩余量更新消息
        /// </summary>
        public event OnRemainAmountPublishedEventHandler OnRemainAmountPublished;

        /// <summary>
        /// 新债新债最新成交更新消息
        /// </summary>
        public event OnNewBondNewBondTranscationInfoHandler OnNewBondTranscationInfoPublished;

        /// <summary>
        /// 商品行情数据推送
        /// </summary>
        public event OnCommodityOrderPublishedEventHandler OnCommodityOrderPublished;

        /// <summary>
        /// 收到收盘价后行情推送消息
        /// </summary>
        public event OnHSPostQuotePublishedEventHandler OnHSPostQuotePublished;

        /// <summary>
        /// 收到港股VCM相关消息推送
        /// </summary>
        public event OnHKVCMQuotePublishedEventHandler OnHKVCMQuotePublished;

        /// <summary>
        /// 收到港股CAS相关消息推送
        /// </summary>
        public event OnHKCASQuotePublishedEventHandler OnHKCASQuotePublished;

        /// <summary>
        /// 版本解析异常触发该回调
        /// </summary>
        public event OnParsingExceptionOccurredEventHandler OnParsingExceptionOccurred;

        /// <summary>
        /// 触发on level2 login out 事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="serverInfo"></param>
        /// <param name="outType"></param>
        /// <param name="errorMsg"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnL2LoginOut(object sender, ServerInfo serverInfo, L2LoginOutType outType, string errorMsg)
        {
            // With no handler attached the event field is null, and invoking a null delegate
            // throws NullReferenceException, so the call is guarded. With no subscribers the
            // method does nothing.
            if (this.OnL2LoginOut != null)
            {
                // Forwards the caller's sender rather than this, so handlers see whatever object
                // the subclass passed. serverInfo, outType and errorMsg pass through unchanged.
                this.OnL2LoginOut(sender, serverInfo, outType, errorMsg);
            }
        }

        /// <summary>
        /// 当服务器推送委托消息的时候触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snap"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnL2TranscationPublish(object sender, TranscationSnap snap)
        {
            // Same guard-then-invoke shape as the other Raise methods. Because the method is
            // protected virtual, a subclass can override it, and an override that skips this base
            // body stops the event from firing.
            if (this.OnL2TranscationPublish != null)
            {
                // The snapshot goes straight to the Level 2 transaction event and the Level 1
                // event is not raised, so the subclass picks the level by choosing which Raise
                // method to call.
                this.OnL2TranscationPublish(sender, snap);
            }
        }

        /// <summary>
        /// 获取SDK广播数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snap"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnL1TranscationPublish(object sender, TranscationSnap snap)
        {
            // Takes the same TranscationSnap type as the Level 2 version but fires only
            // OnL1TranscationPublish; neither method raises the other's event.
            if (this.OnL1TranscationPublish != null)
            {
                // Invokes the attached handlers in subscription order. An exception from one
                // handler propagates to the subclass that called this method, and the handlers
                // after it do not run.
                this.OnL1TranscationPublish(sender, snap);
            }
        }

        /// <summary>
        /// 当收到Level 2 委托队列广播时触发该方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snap"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnL2OrderPublish(object sender, OrderSnap snap)
        {
            // Guards against an empty invocation list before raising the Level 2 order event.
            if (this.OnL2OrderPublish != null)
            {
                // Passes the OrderSnap unchanged; Level 1 order listeners are not notified by this
                // call.
                this.OnL2OrderPublish(sender, snap);
            }
        }

        /// <summary>
        /// 获取SDK广播数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snap"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnL1OrderPublish(object sender, OrderSnap snap)
        {
            // Level 1 counterpart of RaiseOnL2OrderPublish. It takes the same OrderSnap type but
            // targets only OnL1OrderPublish.
            if (this.OnL1OrderPublish != null)
            {
                // Handlers receive the sender and the snapshot exactly as supplied, with no
                // filtering or copying here.
                this.OnL1OrderPublish(sender, snap);
            }
        }

        /// <summary>
        /// 当收到初始化市场数据事件的广播时触发该方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="serverInfo"></param>
        /// <param name="marketInfo"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            // Listeners are notified first and the cached subscriptions for this market are
            // replayed afterwards, so handlers run before any resubscribe request is issued.
            if (this.OnMarketInitialized != null)
            {
                // Exceptions thrown by these handlers are outside the try block below. They escape
                // to the caller, and the replay step is then skipped entirely.
                this.OnMarketInitialized(sender, serverInfo, marketInfo);
            }

            // CachedData is a public settable property that nothing in this class assigns. While
            // it is null, this method only raises the event.
            if (this.CachedData != null)
            {
                // The replay is wrapped so that a failure in the cache lookup or in Subscribe is
                // logged, not thrown back into the code that raised the market-initialized
                // notification.
                try
                {
                    // Hands marketInfo to the cache, which returns the subscriptions to replay for
                    // this initialization. RaiseOnConnected instead asks the cache for all of its
                    // subscriptions.
                    var alreadySubscribes = this.CachedData.GetAlreadyExistSubscribe(marketInfo);
                    // Calls the virtual list overload of Subscribe with a null target object and
                    // the default SubscribeType.Add. The base Subscribe is empty, so the replay
                    // has an effect only when a subclass overrides that overload.
                    this.Subscribe(alreadySubscribes, null);
                }
                catch (Exception ex)
                {
                    // Logs the exception at Level0 under this method's name and then returns
                    // normally. Subscriptions that failed to replay are not retried here.
                    QuoteAdapterLogger.Logger.LogException(ex, "VirtualQuoteBase.RaiseOnMarketInitialized", HSUCF.Log.HSLogLevel.Level0);
                }
            }
        }

        /// <summary>
        /// 当每个服务端连接状态发生改变时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="serverInfo"></param>
        /// <param name="status"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnServerStatusChanged(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            // Guarded invoke of the per-server status event. Unlike RaiseOnConnected it does no
            // subscription replay, whatever status value is passed.
            if (this.OnServerStatusChanged != null)
            {
                // Passes serverInfo and the SessionStatus value through untouched.
                this.OnServerStatusChanged(sender, serverInfo, status);
            }
        }

        /// <summary>
        /// 当行情主站会话状态发生变化时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="serverInfo"></param>
        /// <param name="info"></param>
        /// <param name="status"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnSessionStatusChanged(object sender, ServerInfo serverInfo, MarketInfo info, SessionStatus status)
        {
            // The session status event carries the MarketInfo as an extra argument, unlike the
            // server status event; this class raises the two events independently.
            if (this.OnSessionStatusChanged != null)
            {
                // The info and status pair goes to handlers as given, with no check on which
                // status it is.
                this.OnSessionStatusChanged(sender, serverInfo, info, status);
            }
        }

        /// <summary>
        /// 当调用Init(AdapterConfig)，并且行情服务器初始化完成后触发此方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="adapter"></param>
        /// <param name="status"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnQuoteInitialized(object sender, Adapter adapter, SessionStatus status)
        {
            // Raised without any state change in this class; the Adapter argument is forwarded
            // exactly as the subclass passed it.
            if (this.OnQuoteInitialized != null)
            {
                // Handlers receive the sender, the adapter and the resulting SessionStatus.
                this.OnQuoteInitialized(sender, adapter, status);
            }
        }

        /// <summary>
        /// 收到服务端在线GIL映射表返回数据、并且更新成功后触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="marketCodeList"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnResetInitMarketProductDatas(object sender, List<string> marketCodeList)
        {
            // Guarded raise of the market product data reset event.
            if (this.OnResetInitMarketProductDatas != null)
            {
                // Every handler gets the same list instance the subclass passed, so a handler that
                // modifies it changes what later handlers and the caller see.
                this.OnResetInitMarketProductDatas(sender, marketCodeList);
            }
        }

        /// <summary>
        /// 当SDK连接主站成功后会触发此事件，并重新订阅缓存中已有的订阅
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="serverInfo">服务器信息.</param>
        /// <param name="status">行情连接状态.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnConnected(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            // As in RaiseOnMarketInitialized, listeners run first and the subscription replay
            // follows.
            if (this.OnConnected != null)
            {
                // If a handler throws, the exception leaves this method and the replay below never
                // runs.
                this.OnConnected(sender, serverInfo, status);
            }

            // With no cache assigned, nothing is replayed after a connection and only the event
            // fires.
            if (this.CachedData != null)
            {
                // Fetches every cached subscription rather than one market's share, so all of them
                // are sent again after each connect.
                var alreadySubscribes = this.CachedData.GetAllAlreadyExistSubscribe();
                // Unlike the market-initialized replay, this call is not in a try block. An
                // exception from the cache or from an overriding Subscribe propagates to whoever
                // called RaiseOnConnected.
                this.Subscribe(alreadySubscribes, null);
            }
        }

        /// <summary>
        /// 当收到实时行情推送消息时触发该方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snap"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnPublished(object sender, QuoteSnapshot snap)
        {
            // Guards the main real-time quote event; no snapshot handling happens in this method.
            if (this.OnPublished != null)
            {
                // The snapshot goes to handlers unchanged. This method does not consult
                // ProductFilterHandler before raising the event.
                this.OnPublished(sender, snap);
            }
        }

        /// <summary>
        /// 当收到盘前盘后行情推送消息时触发该方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snap"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnPrePostQuotePublished(object sender, QuotePrePostSnapshot snap)
        {
            // Pre-market and post-market snapshots have their own event and snapshot type,
            // separate from OnPublished.
            if (this.OnPrePostQuotePublished != null)
            {
                // Handlers get the QuotePrePostSnapshot exactly as passed.
                this.OnPrePostQuotePublished(sender, snap);
            }
        }

        /// <summary>
        /// 订阅结果返回事件处理
        /// </summary>
        /// <param name="sender">调用方</param>
        /// <param name="info">包含请求、返回订阅结果消息、服务器信息</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnReceiveSubscribeResult(object sender, SubscribeResultInfo info)
        {
            // Forwards subscription results without inspecting them, so success and failure
            // replies both reach handlers.
            if (this.OnReceiveSubscribeResult != null)
            {
                // Every handler shares the one SubscribeResultInfo object the subclass supplied.
                this.OnReceiveSubscribeResult(sender, info);
            }
        }

        /// <summary>
        /// 当收到银行间产品静态数据广播触发该方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snap"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnBankHQCBTProductStaticsPublished(object sender, BankHQCBTProductStaticsSnapshot snap)
        {
            // Guarded raise for interbank product static data.
            if (this.OnBankHQCBTProductStaticsPublished != null)
            {
                // The BankHQCBTProductStaticsSnapshot is passed by reference to each handler.
                this.OnBankHQCBTProductStaticsPublished(sender, snap);
            }
        }

        /// <summary>
        /// 当收到银行间债券行情广播触发该方法
        /// </summary>
        /// <param name="sender">调用方</param>
        /// <param name="snap">银行间广播最新行情数据结构</param> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnBankHQPublished(object sender, BankHQRecvModel snap)
        {
            // Guarded raise for interbank bond quotes, whose payload type is BankHQRecvModel
            // rather than a snapshot class.
            if (this.OnBankHQPublished != null)
            {
                // Forwards the model to handlers untouched.
                this.OnBankHQPublished(sender, snap);
            }
        }

        /// <summary>
        /// 当收到银行间成交/报价方向汇总行情广播触发该方法
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="snap">The snap.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnBankHQCBTDepthofBookPublished(object sender, BankHQCBTDepthofBookSnapshot snap)
        {
            // Guarded raise for the interbank depth-of-book summary.
            if (this.OnBankHQCBTDepthofBookPublished != null)
            {
                // The depth-of-book snapshot goes to handlers as supplied.
                this.OnBankHQCBTDepthofBookPublished(sender, snap);
            }
        }

        /// <summary>
        /// 当收到银行间最新做市报价广播触发该方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snap">The snap.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnBankHQCBTNewMarketMakingPublished(object sender, BankHQCBTNewMarketMakingSnapshot snap)
        {
            // Guarded raise for the latest interbank market-making quote.
            if (this.OnBankHQCBTNewMarketMakingPublished != null)
            {
                // Handlers receive the BankHQCBTNewMarketMakingSnapshot unchanged.
                this.OnBankHQCBTNewMarketMakingPublished(sender, snap);
            }
        }

        /// <summary>
        /// 当收到公告广播的时候触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="noticeInfo"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnNoticePublished(object sender, NoticeInfo noticeInfo)
        {
            // Guarded raise for notice broadcasts; notices are not stored anywhere in this class.
            if (this.OnNoticePublished != null)
            {
                // The NoticeInfo object is handed to each handler as given.
                this.OnNoticePublished(sender, noticeInfo);
            }
        }

        /// <summary>
        /// 参数为授权码，如果为空字符串则说明没有权限则
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="authString"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnUserAuthChanged(object sender, string authString)
        {
            // authString is not inspected here, so an empty or null value reaches handlers like
            // any other value; any interpretation is left to the handlers.
            if (this.OnUserAuthChanged != null)
            {
                // Forwards the permission string to every attached handler.
                this.OnUserAuthChanged(sender, authString);
            }
        }

        /// <summary>
        /// Raises OnBondQDBJPublished. The NoInlining attribute, like the one on the other methods
        /// here, stops the JIT from inlining this method into its callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnBondQDBJPublished(object sender, BondQDBJSnapshot snap)
        {
            // Guard so that raising with no listeners is a no-op.
            if (this.OnBondQDBJPublished != null)
            {
                // Passes the BondQDBJSnapshot unchanged; listeners of OnGSQDBJPublished are not
                // notified.
                this.OnBondQDBJPublished(sender, snap);
            }
        }

        /// <summary>
        /// Raises OnGSQDBJPublished. That event shares the BondQDBJSnapshot type and the delegate
        /// type with OnBondQDBJPublished but is a separate event, so a snapshot reaches only the
        /// listeners of the method the subclass calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnGSQDBJPublished(object sender, BondQDBJSnapshot snap)
        {
            // Guard against a null invocation list.
            if (this.OnGSQDBJPublished != null)
            {
                // Forwards the snapshot to the instant-price listeners only.
                this.OnGSQDBJPublished(sender, snap);
            }
        }

        /// <summary>
        /// 当收到估值曲线更新时触发该方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snap"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnBondGSCJPublished(object sender, BondGSCJSnapshot snap)
        {
            // Guarded raise for valuation-curve updates.
            if (this.OnBondGSCJPublished != null)
            {
                // The BondGSCJSnapshot goes to handlers as supplied.
                this.OnBondGSCJPublished(sender, snap);
            }
        }

        /// <summary>
        /// 新债市场委托单更新消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="order"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnNewBondMktOrderPublished(object sender, NewBondMarketOrder order)
        {
            // Guarded raise for new-bond market order updates; the argument is a single order, not
            // a snapshot.
            if (this.OnNewBondMktOrderPublished != null)
            {
                // Passes the NewBondMarketOrder through unchanged.
                this.OnNewBondMktOrderPublished(sender, order);
            }
        }

        /// <summary>
        /// 新债剩余量更新消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snapshot"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnRemainAmountPublished(object sender, RemainAmountSnapshot snapshot)
        {
            // Guarded raise for new-bond remaining-amount updates.
            if (this.OnRemainAmountPublished != null)
            {
                // Handlers get the RemainAmountSnapshot as passed.
                this.OnRemainAmountPublished(sender, snapshot);
            }
        }

        /// <summary>
        /// 新债最新成交更新消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="transcationInfo"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnNewBondTranscationInfoPublished(object sender, NewBondTranscationInfo transcationInfo)
        {
            // Guarded raise for the latest new-bond transaction.
            if (this.OnNewBondTranscationInfoPublished != null)
            {
                // Forwards the NewBondTranscationInfo object to each handler.
                this.OnNewBondTranscationInfoPublished(sender, transcationInfo);
            }
        }

        /// <summary>
        /// 商品行情数据推送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="orders"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnCommodityOrderPublished(object sender, IList<CommodityOrder> orders)
        {
            // Commodity updates arrive as a batch, not one item per call.
            if (this.OnCommodityOrderPublished != null)
            {
                // Handlers receive the same IList reference the subclass passed, so any of them
                // can alter the batch that later handlers see.
                this.OnCommodityOrderPublished(sender, orders);
            }
        }

        /// <summary>
        /// 收到收盘价后行情推送消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snap"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnHSPostQuotePublished(object sender, QuotePostSnapshot snap)
        {
            // Guarded raise for post-close quotes, which use QuotePostSnapshot rather than the
            // pre/post type.
            if (this.OnHSPostQuotePublished != null)
            {
                // The snapshot reaches handlers unchanged.
                this.OnHSPostQuotePublished(sender, snap);
            }
        }

        /// <summary>
        /// 收到港股VCM相关消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snap"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnHKVCMQuotePublished(object sender, HkvcmSnap snap)
        {
            // Guarded raise for Hong Kong VCM messages.
            if (this.OnHKVCMQuotePublished != null)
            {
                // Passes the HkvcmSnap through as supplied.
                this.OnHKVCMQuotePublished(sender, snap);
            }
        }

        /// <summary>
        /// 收到港股CAS相关消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snap"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnHKCASQuotePublished(object sender, HkcasSnap snap)
        {
            // Guarded raise for Hong Kong CAS messages.
            if (this.OnHKCASQuotePublished != null)
            {
                // Forwards the HkcasSnap unchanged.
                this.OnHKCASQuotePublished(sender, snap);
            }
        }

        /// <summary>
        /// 版本解析异常抛出该事件
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="exception">The exception.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void RaiseOnParsingExceptionOccurred(object sender, QuoteParsingException exception)
        {
            // The parsing exception is delivered as an event argument, not thrown, so the subclass
            // that calls this keeps running after the handlers return.
            if (this.OnParsingExceptionOccurred != null)
            {
                // Handlers receive the QuoteParsingException object itself and can inspect it;
                // this method does not log it.
                this.OnParsingExceptionOccurred(sender, exception);
            }
        }
        #endregion

        #region 接口实现
        /// <summary>
        /// 取消订阅目标对象的所有订阅
        /// </summary>
        /// <param name="targetObj"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void CancelSubscribe(object targetObj)
        {
        }

        /// <summary>
        /// 取消订阅行情快照（推送报价）
        /// </summary>
        /// <param name="productKeys">商品键列表</param>
        /// <param name="targetObj">订阅该商品键列表的目标对象（主要用于优化通知机制）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void CancelSubscribe(IList<QuoteCode> productKeys, object targetObj)
        {
        }

        /// <summary>
        /// 取消订阅行情快照（推送报价）
        /// </summary>
        /// <param name="productKey">商品键</param>
        /// <param name="targetObj">订阅该商品键的目标对象（主要用于优化通知机制）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void CancelSubscribe(QuoteCode productKey, object targetObj)
        {
        }

        /// <summary>
        /// 取消订阅行情快照（推送报价）
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode">品种所属的交易市场编码</param>
        /// <param name="targetObj"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void CancelSubscribe(string prodCode, string marketCode, object targetObj)
        {
        }

        /// <summary>
        /// 初始化方法，主要用于连接行情服务器
        /// </summary>
        /// <param name="timeout">初始化超时退出时间（单位：秒）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Connect(int timeout = 10)
        {
        }

        /// <summary>
        /// 回收所有资源
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// 获取指定商品的所属板块列表
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">交易市场代码</param> 
        /// <returns>板块列表</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<MarketInfo> GetBelongBlock(string prodCode, string marketCode)
        {
            // The base version returns null rather than an empty list, so a caller must null-check
            // before iterating unless a subclass overrides this.
            return null;
        }

        /// <summary>
        /// 根据产品编码获取代码属性数据
        /// </summary>
        /// <param name="quoteCodes">产品编码列表</param>
        /// <returns>代码属性数据列表</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<CodeProperty> GetCodeProperty(List<QuoteCode> quoteCodes)
        {
            // Returns null; the quoteCodes list is not read.
            return null;
        }

        /// <summary>
        /// 根据产品编码获取实效权息信息
        /// </summary>
        /// <param name="quoteCodes">产品编码列表</param>
        /// <returns>实效权息信息列表</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<ExeRightGroup> GetExeRights(List<QuoteCode> quoteCodes)
        {
            // Returns null without looking at the codes; a subclass supplies the real rights data.
            return null;
        }

        /// <summary>
        /// 根据产品编码获取实效权息信息
        /// </summary>
        /// <param name="quoteCodes">产品编码列表</param>
        /// <param name="start">开始日期</param> 
        /// <param name="end">结束日期</param>
        /// <returns>实效权息信息列表</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<ExeRightGroup> GetExeRightsByDate(List<QuoteCode> quoteCodes, int start = 0, int end = 0)
        {
            // start and end default to 0 but are ignored here, as is the code list; the result is
            // null.
            return null;
        }

        /// <summary>
        /// 根据产品编码获取实效权息信息
        /// </summary>
        /// <param name="prodCode">需要获取信息的产品代码</param>
        /// <param name="marketCode">需要获取信息的交易市场代码</param> 
        /// <returns>实效权息信息列表</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<ExRightsInfo> GetExRights(string prodCode, string marketCode)
        {
            // Returns null for every product and market pair.
            return null;
        }

        /// <summary>
        /// 获取商品F10索引列表
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="hqTypeCode">需要查询的商品类型代码</param>
        /// <param name="fileType">文件类型</param>
        /// <param name="crc">CRC32验证值</param>
        /// <returns>返回数据</returns> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual F10IndexGroup GetF10Index(string prodCode, string hqTypeCode, FileType fileType, int crc = -1)
        {
            // crc defaults to -1, yet no argument is used; the base result is null.
            return null;
        }

        /// <summary>
        /// 获取商品F10Txt标记列表
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="hqType">需要查询的商品类型代码</param>
        /// <param name="fileType">需要查询的文件类型</param>
        /// <param name="f10group">需要查询的资讯类型</param>
        /// <returns>返回数据</returns> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual F10TXTGroup GetF10Txt(string prodCode, string hqType, FileType fileType, List<F10IndexInfo> f10group = null)
        {
            // f10group may be null by default; the base version ignores all inputs and returns
            // null.
            return null;
        }

        /// <summary>
        /// 获取符合搜索词的商品列表(按照商品代码/名称/拼音等进行搜索)
        /// </summary>
        /// <param name="searchCode">搜索词（建议大写）</param>
        /// <param name="maxValue">返回最大数量</param>
        /// <param name="filterTypeCodes">代码过滤(留空表示全部)</param>
        /// <param name="outsideMarketTypeCodes">商品类型的大类代码</param>
        /// <param name="outsideFuturesByChars">期货标签/截取的子字符串（查询期货的时候作为参数传入）</param>
        /// <param name="queryPreName">是否按前缀名称查询</param>
        /// <param name="queryShortCuts">是否按快捷方式查询</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<QuoteSnapshot> GetKeyboradWizardForOutsidePartFutures(string searchCode, int maxValue = 20, IList<string> filterTypeCodes = null,
            IList<string> outsideMarketTypeCodes = null, IList<string> outsideFuturesByChars = null, bool queryPreName = false, bool queryShortCuts = false)
        {
            // Every search in this class funnels into this method, through GetKeyboradWizard, and
            // the base version answers null regardless of the search word or filters.
            return null;
        }

        /// <summary>
        /// 前缀名称查询
        /// </summary>
        /// <param name="key">搜索词</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<String> GetKeyboradWizardPreName(string key)
        {
            // Returns null instead of a list of names.
            return null;
        }

        /// <summary>
        /// 获取符合搜索词的商品列表(按照商品代码/名称/拼音/委托单位短代码进行搜索)
        /// </summary>
        /// <param name="searchCode">搜索词（建议大写）</param>
        /// <param name="maxValue">返回最大数量</param>
        /// <param name="filterTypeCodes">过滤代码</param>
        /// <param name="outsideMarketTypeCodes">商品类型的大类代码</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<QuoteSnapshot> GetKeyboradWizard(string searchCode, int maxValue = 20, IList<string> filterTypeCodes = null,
            IList<string> outsideMarketTypeCodes = null)
        {
            // Passes null for the futures characters and leaves queryPreName and queryShortCuts at
            // false, so overriding GetKeyboradWizardForOutsidePartFutures alone also changes what
            // this method returns.
            return GetKeyboradWizardForOutsidePartFutures(searchCode, maxValue, filterTypeCodes, outsideMarketTypeCodes, null);
        }

        /// <summary>
        /// 获取历史K线数据(按任意时间偏移量)
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="period">K线周期</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="time">时间偏移量</param>
        /// <param name="count">偏移数量</param>
        /// <param name="direction">搜索方向</param>
        /// <param name="mode">复权方式</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1,
            int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Forward,
            Action<string, string, IList<KLineInfo>> callback = null)
        {
            // Returns null and never invokes callback, so a caller waiting on the asynchronous
            // path receives nothing from the base version.
            return null;
        }

        /// <summary>
        /// 获取历史K线数据(按任意时间偏移量)
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="relateType">关联指数的类型</param>
        /// <param name="period">K线周期</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="time">时间偏移量</param>
        /// <param name="count">偏移数量</param>
        /// <param name="direction">搜索方向</param>
        /// <param name="mode">复权方式</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, RelateType relateType, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1,
            int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Forward,
            Action<string, string, IList<KLineInfo>> callback = null)
        {
            // Same null result as the plain offset overload; relateType is not used.
            return null;
        }

        /// <summary>
        /// 获取历史K线数据(按任意时间偏移量，按业务类型)
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="businessType"></param>
        /// <param name="period">K线周期</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="time">时间偏移量</param>
        /// <param name="count">偏移数量</param>
        /// <param name="direction">搜索方向</param>
        /// <param name="mode">复权方式</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<KLineInfo> GetKLineByOffsetWithType(string prodCode, string marketCode, BusinessType businessType, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1,
            int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Forward,
            Action<string, string, IList<KLineInfo>> callback = null)
        {
            // businessType selects nothing here; the method returns null without calling the
            // callback.
            return null;
        }

        /// <summary>
        /// 获取历史K线数据(按任意时间偏移量)
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="fillKlineType"></param>
        /// <param name="period">K线周期</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="time">时间偏移量</param>
        /// <param name="count">偏移数量</param>
        /// <param name="direction">搜索方向</param>
        /// <param name="mode">复权方式</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, FillKlineType fillKlineType, KLinePeriod period = KLinePeriod.Minute1, int date = 0, int time = -1,
            int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Forward,
            Action<string, string, IList<KLineInfo>> callback = null)
        {
            // Unlike the other offset overloads, this one defaults period to Minute1 instead of
            // Day. The base version still returns null.
            return null;
        }

        /// <summary>
        /// 获取历史K线数据（按日期范围偏移量）
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="startDateTime">开始日期</param>
        /// <param name="endDateTime">结束日期</param>
        /// <param name="period">K线周期</param>
        /// <param name="mode">复权方式</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDateTime, long endDateTime,
            KLinePeriod period = KLinePeriod.Day, RightRecoveryMode mode = RightRecoveryMode.Backward,
            Action<string, string, IList<KLineInfo>> callback = null)
        {
            // The range overloads default mode to RightRecoveryMode.Backward, while the offset
            // overloads default to Forward. The base version returns null either way.
            return null;
        }

        /// <summary>
        /// 获取历史K线数据（按日期范围偏移量）
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="startDateTime">开始日期</param>
        /// <param name="endDateTime">结束日期</param>
        /// <param name="relateType">关联指数的类型</param>
        /// <param name="period">K线周期</param>
        /// <param name="mode">复权方式</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDateTime,
            long endDateTime, RelateType relateType, KLinePeriod period = KLinePeriod.Day,
            RightRecoveryMode mode = RightRecoveryMode.Backward, Action<string, string, IList<KLineInfo>> callback = null)
        {
            // Returns null; relateType and the date range are not read.
            return null;
        }

        /// <summary>
        /// 获取历史K线数据（按日期范围偏移量）
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="startDateTime">开始日期</param>
        /// <param name="endDateTime">结束日期</param>
        /// <param name="fillKlineType"></param>
        /// <param name="period">K线周期</param>
        /// <param name="mode">复权方式</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDateTime, long endDateTime, FillKlineType fillKlineType,
            KLinePeriod period = KLinePeriod.Day, RightRecoveryMode mode = RightRecoveryMode.Backward,
            Action<string, string, IList<KLineInfo>> callback = null)
        {
            // Returns null without calling callback, whatever fill type is requested.
            return null;
        }

        /// <summary>
        /// 获取level 2委托队列指定的位置的数据，startPos为-1表示获取最新的数据
        /// </summary>
        /// <param name="productKey">需要查询的商品键</param>
        /// <param name="startPos">查询偏移量（该值为-1表示查询最新的，非实时推送行情）</param>
        /// <param name="dataCount">需要查询的数据量</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<OrderInfo> GetL2Order(QuoteCode productKey, int startPos, int dataCount)
        {
            // The base version returns null for any startPos, including the -1 "latest" case.
            return null;
        }

        /// <summary>
        /// 获取Level 2 实时成交起始位置（仅适合查询历史）
        /// </summary>
        /// <param name="productKey">需要查询的商品键</param>
        /// <param name="startPos">查询偏移量（该值为-1表示查询最新的，非实时推送行情）</param>
        /// <param name="dataCount">需要查询的数据量</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<TranscationInfo> GetL2Transcation(QuoteCode productKey, int startPos, int dataCount)
        {
            // Returns null regardless of offset or count.
            return null;
        }

        /// <summary>
        /// 获取指定市场下的所有板块列表
        /// </summary>
        /// <param name="marketCode">交易市场代码</param>
        /// <returns>板块列表</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<MarketInfo> GetMarketList(string marketCode)
        {
            // No board list is built here; the result is null.
            return null;
        }

        /// <summary>
        /// 获取商品组信息
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="filterMarketCodes"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<ProductInfo> GetProductInfo(string prodCode, List<string> filterMarketCodes = null)
        {
            // filterMarketCodes may be null, but the base version reads none of its inputs and
            // returns null.
            return null;
        }

        /// <summary>
        /// 获取行情数据
        /// </summary>
        /// <param name="quoteCodes">商品代码列表</param>
        /// <returns>行情数据列表</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<QuoteSnapshot> GetProductList(List<QuoteCode> quoteCodes)
        {
            // Returns null for any list of codes, including an empty one.
            return null;
        }

        /// <summary>
        /// 获取最新行情快照
        /// </summary>
        /// <param name="quoteCode">The quote code.</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<QuoteSnapshot> GetProductList(QuoteCode quoteCode)
        {
            // Single-code overload; it returns null just like the list form.
            return null;
        }

        /// <summary>
        /// 获取当前服务器信息
        /// </summary>
        /// <param name="callback">The callback.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ServerInfo GetServerInfo(Action<ServerInfo> callback = null)
        {
            // Returns null and leaves callback uncalled, so no server information arrives by
            // either route.
            return null;
        }

        /// <summary>
        /// 根据市场代码获取该市场的一些静态和动态数据
        /// </summary>
        /// <param name="mic">市场代码列表</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<MarketInfo> GetServerInfo(List<string> mic, Action<IList<MarketInfo>> callback = null)
        {
            // The list overload also returns null and does not invoke its callback.
            return null;
        }

        /// <summary>
        /// 根据市场代码获取该市场的一些静态和动态数据
        /// </summary>
        /// <param name="mic">市场代码</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual MarketInfo GetServerInfo(string mic, Action<MarketInfo> callback = null)
        {
            // The single-market overload returns null for any mic.
            return null;
        }

        /// <summary>
        /// 获取行情快照
        /// </summary>
        /// <param name="productKeys">商品键列表</param>
        /// <param name="returnFieldNames">返回的字段列表（默认返回所有字段）</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> productKeys, IList<string> returnFieldNames = null, Action<IList<QuoteSnapshot>> callback = null)
        {
            // returnFieldNames and callback are ignored; the result is null.
            return null;
        }

        /// <summary>
        /// 获取行情快照
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param> 
        /// <param name="returnFieldNames">返回的字段列表（默认返回所有字段）</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual QuoteSnapshot GetSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames = null, Action<QuoteSnapshot> callback = null)
        {
            // Returns null for any product and market.
            return null;
        }

        /// <summary>
        /// 根据交易市场代码及商品代码获取该商品的缓存快照数据
        /// </summary>
        /// <param name="quoteCode">商品代码</param>
        /// <param name="marketCode">交易市场代码</param>
        /// <returns>指定商品代码的快照</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual QuoteSnapshot GetSnapshotByCache(string quoteCode, string marketCode)
        {
            // Returns null; no snapshot cache exists in this class to read from.
            return null;
        }

        /// <summary>
        /// 获取指定分组的快照列表（分组需要通过 SetGroup 设置，目前只支持单列排序）
        /// </summary>
        /// <param name="prodGrp">商品分组</param>
        /// <param name="typeGrp">类型（大类分组）</param>
        /// <param name="sortFieldName">排序依据字段</param>
        /// <param name="returnFieldNames">返回的字段列表（默认返回所有字段）</param>
        /// <param name="startIndex">获取指定区间的起始偏移量</param>
        /// <param name="count">获取指定区间的数量</param>
        /// <param name="sortType">排序类型</param>
        /// <param name="callback">异步数据回调</param>
        /// <param name="mode">解析模式</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp, IList<string> typeGrp, string sortFieldName, IList<string> returnFieldNames,
            int startIndex = 0, int count = 100, SortType sortType = SortType.DESC, Action<IList<QuoteSnapshot>> callback = null, ParseToProductMode mode = ParseToProductMode.AllData)
        {
            // startIndex, count and sortType are not applied; the base result is null.
            return null;
        }

        /// <summary>
        /// 获取指定分组的快照列表（分组需要通过 SetGroup 设置，目前只支持单列排序）
        /// </summary>
        /// <param name="prodGrp">商品分组</param>
        /// <param name="marketGrp">市场分组</param>
        /// <param name="specialMarker">特征值类型</param>
        /// <param name="sortFieldName">排序依据字段</param>
        /// <param name="returnFieldNames">返回的字段列表（默认返回所有字段）</param>
        /// <param name="startIndex">获取指定区间的起始偏移量</param>
        /// <param name="count">获取指定区间的数量</param>
        /// <param name="sortType">排序类型</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp, IList<string> marketGrp, SpecialMarker specialMarker, string sortFieldName, IList<string> returnFieldNames,
            int startIndex = 0, int count = 100, SortType sortType = SortType.DESC, Action<IList<QuoteSnapshot>> callback = null)
        {
            // Returns null, and specialMarker has no effect here.
            return null;
        }

        /// <summary>
        /// 获取本地或服务器的静态文件
        /// </summary>
        /// <param name="fileType">文件类型</param>
        /// <param name="fileName">需要查询的文件名（默认空表示不需要通过文件名查询，使用CRC32校验）</param>
        /// <param name="crc">CRC32校验值(-1表示无）</param>
        /// <param name="fileOffset">文件偏移值(-1表示完整获取文件)</param>
        /// <param name="fileLength">文件偏移长度(-1表示完整获取文件)</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual StaticFileInfo GetStaticFile(FileType fileType, string fileName = "", int crc = -1, long fileOffset = -1, int fileLength = -1)
        {
            // The defaults "" and -1 are not examined; the method returns null.
            return null;
        }

        /// <summary>
        /// 获取指定商品已加入的的自选板块列表
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<BlockInfo> GetStockBlock(QuoteCode code)
        {
            // Returns null instead of a list of boards.
            return null;
        }

        /// <summary>
        /// 获取分时成交数据
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="startIndex">开始索引（正序为下标，倒序为最后一个索引下标）</param>
        /// <param name="direction">遍历方向</param>
        /// <param name="count">分时成交数量</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<TickInfo> GetTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Backward,
            int count = 0, Action<string, string, IList<TickInfo>> callback = null)
        {
            // Returns null and skips the callback for every direction and count.
            return null;
        }

        /// <summary>
        /// 获取分时成交（按业务类型）
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="businessType">查询业务类型</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="startIndex">开始索引（正序为下标，倒序为最后一个索引下标）</param>
        /// <param name="direction">遍历方向</param>
        /// <param name="count">分时成交数量</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<TickInfo> GetTick(string prodCode, string marketCode, BusinessType businessType, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Backward,
            int count = 0)
        {
            // Business-typed tick query; it returns null in the base version.
            return null;
        }

        /// <summary>
        /// 获取分时成交数据
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="businessType">查询业务类型</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<TickInfo> GetTickByRange(string prodCode, string marketCode, BusinessType businessType, long startDate = 0, long endDate = 0, Action<string, string, IList<TickInfo>> callback = null)
        {
            // startDate and endDate default to 0 and are ignored; the result is null.
            return null;
        }

        /// <summary>
        /// 根据偏移分钟数获取分时成交统计数据
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="startMin">开始分钟偏移量</param>
        /// <param name="endMin">结束分钟偏移量</param>
        /// <param name="count">分时成交数量</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<TickInfo> GetTickByMin(string prodCode, string marketCode, int date = 0, int startMin = 0, int endMin = -1,
            int count = 0, Action<string, string, IList<TickInfo>> callback = null)
        {
            // endMin defaults to -1 but nothing reads it; the result is null.
            return null;
        }

        /// <summary>
        /// 获取分时走势数据
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="dateOffset">查询天偏移量</param>
        /// <param name="minTime">查询时间</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<TrendInfo> GetTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0,
            Action<string, string, IList<TrendInfo>> callback = null)
        {
            // Returns null and never calls callback.
            return null;
        }

        /// <summary>
        /// 获取分时走势数据(最近交易日不会缓存)
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="dateOffset">查询天偏移量</param>
        /// <param name="minTime">查询时间</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<TrendInfo> GetTrendRealTime(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0,
            Action<string, string, IList<TrendInfo>> callback = null)
        {
            // The real-time variant returns null just like GetTrend.
            return null;
        }

        /// <summary>
        /// 获取近5日分时走势数据
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<TrendInfo> GetTrendDay5(string prodCode, string marketCode, Action<string, string, IList<TrendInfo>> callback = null)
        {
            // Returns null for the five-day trend.
            return null;
        }

        /// <summary>
        /// 根据指定的产品编码获取标的物信息
        /// </summary>
        /// <param name="quoteCodes">产品编码列表</param>
        /// <returns>标的物信息列表</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<UnderlyingCodeGroup> GetUnderlyingCode(List<QuoteCode> quoteCodes)
        {
            // Returns null for any list of codes.
            return null;
        }
        #endregion

        #region Methods        
        /// <summary>
        /// 初始化异常信号，本方法提供基类继承重写
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IAnomalySignal InitAnomalySignal()
        {
            // Returning null here makes the AnomalySignal getter call this factory again on every
            // read; an override that returns an object has that object cached.
            return null;
        }

        /// <summary>
        /// 初始化监控信号，本方法提供基类继承重写
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IMonitoringSignal InitMonitoringSignal()
        {
            // Same contract as InitAnomalySignal: a null result is not cached by MonitoringSignal,
            // so the factory is invoked on each read.
            return null;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="config">配置</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Init(AdapterConfig config)
        {
        }

        /// <summary>
        /// 订阅指定产品的委托队列列表（推送报价）
        /// </summary>
        /// <param name="productKey">商品键</param>
        /// <param name="targetObj">订阅该商品键的目标对象（主要用于优化通知机制）</param>
        /// <param name="subType">订阅类型</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void L2OrderSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅指定产品的实时成交列表（推送报价）
        /// </summary>
        /// <param name="productKey">商品键</param>
        /// <param name="targetObj">订阅该商品键的目标对象（主要用于优化通知机制）</param>
        /// <param name="subType">订阅类型</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void L2TranscationSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 连接新的服务器
        /// </summary>
        /// <param name="server">需要连接的目标服务器信息</param>
        /// <param name="originalServer">需要断开连接的服务器信息</param>
        /// <returns>连接是否成功</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool ServerSwitch(ServerInfo server, ServerInfo originalServer = null)
        {
            // Reports failure: false comes back for any server, and originalServer is left
            // untouched.
            return false;
        }

        /// <summary>
        /// 测试服务器连接线路速度
        /// </summary>
        /// <param name="servers">服务器列表</param>
        /// <param name="callback">异步每连接一个服务器返回一次数据</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void ServerTest(ref List<ServerInfo> servers, Action<int, ServerInfo> callback = null)
        {
        }

        /// <summary>
        /// 获取指定单个服务器线路连接速度
        /// </summary>
        /// <param name="server">服务器信息</param>
        /// <param name="callback">异步每连接一个服务器返回一次数据</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void ServerTest(ref ServerInfo server, Action<int, ServerInfo> callback = null)
        {
        }

        /// <summary>
        /// 针对指定市场指定代码进行分组类快照数据排序（目前只支持单列排序）
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码（如果填写""空字符则进行筛选时候使用所有代码）</param>
        /// <param name="marketCode">查询的交易市场代码（如果填""空字符则进行筛选时候使用所有市场代码）</param> 
        /// <param name="sortFieldName">排序依据字段</param>
        /// <param name="startIndex">开始索引（正序为下标，倒序为最后一个索引下标）</param>
        /// <param name="count">获取指定区间的数量</param>
        /// <param name="sortType">排序类型</param>
        /// <param name="returnFieldNames">返回的字段数组列表（null为返回所有字段的快照数据）</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<QuoteSnapshot> Sort(string prodCode, string marketCode, string sortFieldName, int startIndex = 0, int count = 100, SortType sortType = SortType.DESC,
            IList<string> returnFieldNames = null, Action<string, string, IList<QuoteSnapshot>> callback = null)
        {
            // Returns null whatever the sort field or range, and callback is never invoked.
            return null;
        }

        /// <summary>
        /// 订阅行情快照（推送报价）
        /// </summary>
        /// <param name="productKeys">商品键列表</param>
        /// <param name="targetObj">订阅该商品键列表的目标对象（主要用于优化通知机制）</param>
        /// <param name="subType">订阅类型</param> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Subscribe(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅行情快照（推送报价）
        /// </summary>
        /// <param name="productKeys">商品键列表</param>
        /// <param name="targetObj">订阅该商品键列表的目标对象（主要用于优化通知机制）</param>
        /// <param name="subType">订阅类型</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeEx(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add)
        {

        }

        /// <summary>
        /// 订阅行情快照（推送报价）
        /// </summary>
        /// <param name="productKey">商品键</param>
        /// <param name="targetObj">订阅该商品键的目标对象（主要用于优化通知机制）</param>
        /// <param name="subType">订阅类型</param> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Subscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅行情快照（推送报价）
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="targetObj">订阅该商品键的目标对象（主要用于优化通知机制）</param>
        /// <param name="subType">订阅类型</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Subscribe(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅个股期权指数推送
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="targetObj">订阅该商品键的目标对象（主要用于优化通知机制）</param>
        /// <param name="subType">订阅类型</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeOptionIndex(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅银行间行情
        /// </summary>
        /// <param name="marketCode">交易市场代码</param>
        /// <param name="themeType">订阅的主题类型</param>
        /// <param name="targetObj">对象描述（可定义任意类型对象，用于监控当前对象是否已经死亡，自动取消该订阅代码列表）</param>
        /// <param name="subType">订阅类型（目前只支持订阅推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeBankHQ(string marketCode, BankSubscribeThemeType themeType, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅银行间产品
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="marketCode">交易市场代码</param>
        /// <param name="themeType">订阅的主题类型</param>
        /// <param name="targetObj">对象描述（可定义任意类型对象，用于监控当前对象是否已经死亡，自动取消该订阅代码列表）</param>
        /// <param name="subType">订阅类型（目前只支持订阅推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeBankHQ(string prodCode, string marketCode, BankSubscribeThemeType themeType, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 获取指定银行间债券产品的快照数据
        /// </summary>
        /// <param name="quoteCode">银行间产品代码</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BankHQRecvModel GetBankHQSnapshot(BankQuoteCode quoteCode, Action<BankHQRecvModel> callback = null)
        {
            // Returns null and skips the callback for any BankQuoteCode.
            return null;
        }

        /// <summary>
        ///  获取特定第三方品种快照数据
        /// </summary>
        /// <param name="param1">第三方数据请求必须的参数</param>
        /// <param name="param2">第三方数据封装的可读实体类格式用于通知调用方有第三方行情更新</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual object GetCustomMarketInfo(object param1, object param2)
        {
            // Both parameters are untyped objects and are not read; the result is null.
            return null;
        }

        /// <summary>
        /// 订阅行情快照（推送报价）
        /// </summary>
        /// <param name="cacheKeys">计算动态分组行情使用的商品代码数组</param>
        /// <param name="productKeys">分组行情使用的商品代码数组</param>
        /// <param name="targetObj">订阅该商品键的目标对象（主要用于优化通知机制）</param>
        /// <param name="subType">订阅类型</param> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeGroup(IList<QuoteCode> cacheKeys, IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 按偏移量获取商品组的K线数据
        /// </summary>
        /// <param name="codes">需要查询的商品组</param>
        /// <param name="period">K线周期</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="time">时间偏移量</param>
        /// <param name="count">偏移数量</param>
        /// <param name="direction">搜索方向</param>
        /// <param name="mode">复权方式</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<KLineInfo> GetGroupKLineByOffset(List<QuoteCode> codes, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1,
             int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Forward,
             Action<List<QuoteCode>, IList<KLineInfo>> callback = null)
        {
            // Unlike most queries here, this returns a new empty list rather than null, so callers
            // can iterate it directly. Each call creates a fresh instance, so modifying one result
            // does not affect another.
            return new List<KLineInfo>();
        }

        /// <summary>
        /// 按偏移量获取期权构建监控K线数据
        /// </summary>
        /// <param name="codes">需要查询的期权组</param>
        /// <param name="period">K线周期</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="time">时间偏移量</param>
        /// <param name="count">偏移数量</param>
        /// <param name="direction">搜索方向</param>
        /// <param name="mode">复权方式</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<KLineInfo> GetOptionCompositeBuildMonitorKLineByOffset(List<OptionCompositeBuildMonitorModel> codes, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1,
        int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.Forward,
        Action<List<QuoteCode>, IList<KLineInfo>> callback = null)
        {
            // Also returns a fresh empty list, and callback is not invoked.
            return new List<KLineInfo>();
        }

        /// <summary>
        /// 获取商品组的快照数据
        /// </summary>
        /// <param name="codes">商品代码</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual QuoteSnapshot GetGroupSnapshotByCache(List<QuoteCode> codes)
        {
            // Returns null for any group of codes.
            return null;
        }

        /// <summary>
        /// 获取期权构建监控的快照数据
        /// </summary>
        /// <param name="codes">商品代码</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual QuoteSnapshot GetOptionCompositeBuildMonitorSnapshot(List<QuoteCode> codes)
        {
            // Returns null instead of a snapshot.
            return null;
        }

        /// <summary>
        /// 清理期权构建监控历史缓存数据
        /// </summary>
        /// <param name="mic"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void ClearOptionCompositeBuildMonitorCache(string mic)
        {
        }

        /// <summary>
        /// 获取期权标的物和对应指数的列表数据
        /// </summary>
        /// <param name="marketCodes"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<QuoteSnapshot> GetUnderlyingList(List<string> marketCodes)
        {
            // Returns a new, empty list rather than null.
            return new List<QuoteSnapshot>();
        }

        /// <summary>
        /// 获取期权列表(支持筛选条件查询、排序)
        /// </summary>
        /// <param name="param"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<QuoteSnapshot> GetProductList(OptionFilterParam param)
        {
            // The filter-based overload returns an empty list, whereas the code-based
            // GetProductList overloads return null.
            return new List<QuoteSnapshot>();
        }

        /// <summary>
        /// 获取市场的业务类型
        /// </summary>
        /// <param name="marketCode">市场代码</param>
        /// <returns>市场对应的下单网段类型</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int GetBizType(string marketCode)
        {
            // Starting value and fallback: any code that matches no branch below keeps 0x100, as
            // does any code whose tests throw. Example: "HK_Stk" matches nothing and yields 0x100.
            int bizType = 0x100;
            // The conditions call marketCode.StartsWith, so a null marketCode throws
            // NullReferenceException at the first prefix test. The catch then logs it and returns
            // 0x100.
            try
            {
                // The branches are tested in order and the first match wins. "SH_B_ShareJY" is kept
                // out of the "SH_B_" prefix test here, so it reaches the 0x800 branch further
                // down that names it.
                if ("SH_Comm" == marketCode || "SZ_Comm" == marketCode || marketCode.StartsWith("SZ_A_") || marketCode.StartsWith("SH_A_") || (marketCode.StartsWith("SH_B_") && "SH_B_ShareJY" != marketCode))
                {
                    // Covers the exact codes "SH_Comm" and "SZ_Comm" and any code beginning
                    // "SZ_A_", "SH_A_" or "SH_B_". Example: "SZ_A_X" gives 0x100.
                    bizType = 0x100;
                }
                else if ("SH_STAR" == marketCode || "SZ_ChiNext" == marketCode || "SZ_AB_Comm" == marketCode || "SZ_CDRs" == marketCode)
                {
                    // These are exact matches only. A code such as "SZ_ChiNext_X" does not match
                    // here and falls through the later tests, ending at 0x100 unless a later
                    // branch matches it.
                    bizType = 0x100;
                }
                else if ("SZ_ETF" == marketCode || marketCode.StartsWith("SZ_ETF_"))
                {
                    // "SZ_ETF" or any code starting "SZ_ETF_" gives 0x400. "SZ_ETFOption" is not
                    // caught, because after "SZ_ETF" it has "O" rather than "_", so it reaches the
                    // next branch, which also gives 0x400.
                    bizType = 0x400;
                }
                else if ("SZ_LOF" == marketCode || marketCode.StartsWith("SZ_LOF_") || "OF" == marketCode || marketCode.StartsWith("OF_") ||
                    "SH_ETFOption" == marketCode || marketCode.StartsWith("SH_ETFOption_") || "SZ_ETFOption" == marketCode || marketCode.StartsWith("SZ_ETFOption_"))
                {
                    // The LOF, open-fund and ETF-option families share 0x400 with the SZ ETF
                    // branch. "OF" matches exactly or as the prefix "OF_", so a code like "OFX" is
                    // not covered.
                    bizType = 0x400;
                }
                else if ("NDQ" == marketCode || "US_Index" == marketCode || "DJI" == marketCode || "US_SP" == marketCode)
                {
                    // Exact matches for the four US index markets give 0x500. "US_Stk" is not
                    // among them and is handled by the 0x900 branch further down.
                    bizType = 0x500;
                }
                else if ("SH_JJHG" == marketCode || "SH_JJHG_AG" == marketCode || "SH_JJHG_HG" == marketCode || "SH_JJHG_JJHG" == marketCode)
                {
                    // Only the four listed SH_JJHG codes give 0x600; any other code starting with
                    // "SH_JJHG" goes on to later tests.
                    bizType = 0x600;
                }
                else if ("SH_SGTQS" == marketCode || "SH_SGTQS_Com" == marketCode || "SH_SGTQS_Gold" == marketCode || "SZ_SGTQS" == marketCode || "SZ_SGTQS_Com" == marketCode)
                {
                    // Exact matches for the listed SGTQS codes give 0x700; other SGTQS variants
                    // fall through.
                    bizType = 0x700;
                }
                else if (Regex.IsMatch(marketCode, "^(SH_LOF)$|^(SH_LOFIOPV)$"))
                {
                    // Each alternative is anchored with ^ and $, so this is an exact match on
                    // "SH_LOF" or "SH_LOFIOPV", giving 0x200. "SH_LOF_X" does not match.
                    bizType = 0x200;
                }
                else if (Regex.IsMatch(marketCode, "^(BI_Comm)$|^(SH_B_ShareJY)$|^(BI_HKBACK)$"))
                {
                    // Exact matches on the three anchored codes give 0x800. "SH_B_ShareJY" can
                    // only get here because the first branch leaves it out.
                    bizType = 0x800;
                }
                else if (Regex.IsMatch(marketCode, "^(US_Stk)$|^(US_Stk_.*)$|^(US_Stk_IPO)$|^(US_Stk_BlockTrade)$") || marketCode.StartsWith("US_Stk_IPO") || marketCode.StartsWith("US_Stk_US"))
                {
                    // The alternative "^(US_Stk_.*)$" accepts "US_Stk" followed by an underscore
                    // and anything else, so both "US_Stk" and "US_Stk_BlockTrade" give 0x900.
                    // "US_StkX" is not matched.
                    bizType = 0x900;
                }
                else if (marketCode == "SH_SPECIAL")
                {
                    // Exact code "SH_SPECIAL" gives 0x1000.
                    bizType = 0x1000;
                }
                else if (marketCode == "BJ_Comm")
                {
                    // Exact code "BJ_Comm" gives 0x1100. After this test, an unmatched code leaves
                    // the chain with the initial 0x100.
                    bizType = 0x1100;
                }
            }
            catch (Exception ex)
            {
                // Exceptions can only come from evaluating a branch condition, before any
                // assignment in that branch, so bizType is still 0x100 when this catch runs.
                var methodDesc = "QuoteAdapter.GetBizType";
                // The message embeds the market code and the full exception text. A null code
                // appears as an empty value in the formatted string.
                var desc = string.Format("GetBizType(marketcode= {0})出错:{1}", marketCode, ex);

                // Logged as an error under the tag "QuoteAdapter.GetBizType"; the exception is not
                // rethrown.
                QuoteAdapterLogger.Logger.LogError(desc, methodDesc);
                // The failure is hidden from the caller, who receives the default 0x100 exactly as
                // if the code had simply matched nothing.
                return bizType;
            }
            // Returns the value chosen by the first matching branch, or 0x100.
            return bizType;
        }

        /// <summary>
        /// 获取市场中文短名称
        /// </summary>
        /// <param name="marketCode">市场代码</param>
        /// <returns>市场中文短名称</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string GetMarketNameByCode(string marketCode)
        {
            // Fallback returned when no branch matches. For example, "HK_Stk" and the empty string
            // both produce "--".
            string marketShortName = "--";
            // There is no try block here, unlike GetBizType. A null marketCode fails the "SH_Comm"
            // comparison and then throws NullReferenceException at the first StartsWith call, back
            // to the caller.
            if ("SH_Comm" == marketCode || marketCode.StartsWith("SH_A_"))
            {
                // "SH_Comm" or any "SH_A_" code gets the Shanghai A-share name.
                marketShortName = "沪A";
            }
            else if (marketCode.StartsWith("SH_B_"))
            {
                // Any code starting "SH_B_", including "SH_B_ShareJY", takes this name. This
                // branch comes before the later regex that also lists "SH_B_ShareJY", so that code
                // is named here.
                marketShortName = "沪B";
            }
            else if ("SZ_Comm" == marketCode || marketCode.StartsWith("SZ_A_"))
            {
                // "SZ_Comm" or any "SZ_A_" code gets the Shenzhen A-share name.
                marketShortName = "深A";
            }
            else if (marketCode.StartsWith("SZ_B_"))
            {
                // Any code starting "SZ_B_" gets the Shenzhen B-share name.
                marketShortName = "深B";
            }
            else if (marketCode.StartsWith("SH_NQ"))
            {
                // Prefix test, so "SH_NQ" and every code extending it get "SHNQ".
                marketShortName = "SHNQ";
            }
            else if (marketCode.StartsWith("SH_ETF"))
            {
                // Inside the "SH_ETF" family, a code continuing with "_1" gets the "沪ETF通" name.
                // For example, "SH_ETF_1A" gets that name, while "SH_ETF_2" and "SH_ETFOption" get
                // "沪ETF" below.
                if (marketCode.StartsWith("SH_ETF_1"))
                {
                    // Name used for "SH_ETF_1…" codes.
                    marketShortName = "沪ETF通";
                }
                else
                {
                    // All other codes starting "SH_ETF" land here, because this prefix test runs
                    // before the fund branch further down.
                    marketShortName = "沪ETF";
                }
            }
            else if (marketCode.StartsWith("NDQ") || marketCode.StartsWith("US_Index") || marketCode.StartsWith("DJI") || marketCode.StartsWith("US_SP") || marketCode.StartsWith("US_OTC"))
            {
                // Prefix tests for the US index and OTC markets. "US_Stk" codes are not covered
                // here; they are named by a later branch with the same text.
                marketShortName = "美股";
            }
            else if (marketCode.StartsWith("SZ_ETF") || marketCode.StartsWith("SZ_LOF") || marketCode.StartsWith("OF") || marketCode.StartsWith("SH_ETFOption") || marketCode.StartsWith("SZ_ETFOption") || marketCode.StartsWith("SZ_ETF_Sub"))
            {
                // "SZ_ETF_Sub" already satisfies the "SZ_ETF" prefix test earlier in the same
                // condition. Any code starting "OF", such as "OFX", is also matched here.
                marketShortName = "公募基金";
            }
            else if (marketCode.StartsWith("SH_JJHG") || marketCode.StartsWith("SH_JJHG_AG") || marketCode.StartsWith("SH_JJHG_HG") || marketCode.StartsWith("SH_JJHG_JJHG"))
            {
                // Because "SH_JJHG" is tested as a prefix, every longer SH_JJHG code in this
                // condition is already covered by that first test.
                marketShortName = "沪基金回购（全）";
            }
            else if (marketCode.StartsWith("SH_Confirm_P1"))
            {
                // Prefix test on "SH_Confirm_P1"; "SH_Confirm_P2" codes are not caught here and
                // reach an exact-match branch further down.
                marketShortName = "沪OFP1级";
            }
            else if (marketCode.StartsWith("SZ_Confirm_P1"))
            {
                // Shenzhen counterpart of the P1 branch, also a prefix test.
                marketShortName = "深OFP一级";
            }
            else if (marketCode.StartsWith("SH_SGTQS") || marketCode.StartsWith("SH_SGTQS_Com") || marketCode.StartsWith("SH_SGTQS_Gold") || marketCode.StartsWith("SZ_SGTQS") || marketCode.StartsWith("SZ_SGTQS_Com"))
            {
                // Prefix tests, so "SH_SGTQS" and "SZ_SGTQS" already cover their longer variants
                // in this condition.
                marketShortName = "可交换债券";
            }
            else if (Regex.IsMatch(marketCode, "^(SH_LOF)$|^(SH_LOFIOPV)$"))
            {
                // Anchored regex: only the exact codes "SH_LOF" and "SH_LOFIOPV" match.
                marketShortName = "沪开基";
            }
            else if (marketCode == "HK_Stk_IPO_E" || marketCode == "HK_Stk_IPO")
            {
                // Exact match on either the "_E" suffixed code or the bare code; both give the
                // same name.
                marketShortName = "港股-新股申购（中文）";
            }
            else if (marketCode == "HK_Index_Board_E" || marketCode == "HK_Index_Board")
            {
                // Exact pair for the Hong Kong index board codes.
                marketShortName = "港股-指数板块（中文）";
            }
            else if (marketCode == "HK_HG_Board_E" || marketCode == "HK_HG_Board")
            {
                // Exact pair for the Hong Kong connect board codes.
                marketShortName = "港股-通板块（中文）";
            }
            else if (marketCode == "HK_GemBShare_E" || marketCode == "HK_GemBShare")
            {
                // Exact pair for the Hong Kong GEM B-share codes.
                marketShortName = "港股-B股（中文）";
            }
            else if (marketCode == "HK_NEEQ_E" || marketCode == "HK_NEEQ")
            {
                // Exact pair for the NEEQ codes.
                marketShortName = "NEEQ（中文）";
            }
            else if (marketCode == "HK_Stk_Board" || marketCode == "HK_Stk_Board_A")
            {
                // "HK_Stk_Board" is matched exactly, not as a prefix, so longer board codes move
                // on to the next test.
                marketShortName = "港股-沪深企业";
            }
            else if (marketCode == "HK_Stk_Board_SH_SZ_1000" || marketCode == "HK_Stk_Board_HST")
            {
                // Exact pair for the index-board codes under HK_Stk_Board.
                marketShortName = "沪深指数";
            }
            else if (marketCode == "SH_Confirm_P2" || marketCode == "SH_Confirm_P2_HG")
            {
                // Exact pair for the P2 confirmation codes.
                marketShortName = "沪OFP2级";
            }
            else if (marketCode == "SZ_JJHG" || marketCode == "SZ_JJHG_AG")
            {
                // Exact pair for the Shenzhen fund repo codes.
                marketShortName = "深基金回购";
            }
            else if (marketCode == "SH_JJTHG" || marketCode == "SH_JJTHG_COM")
            {
                // Exact pair for the Shanghai T+0 repo codes.
                marketShortName = "沪基金T+0回购估算数据";
            }
            else if (Regex.IsMatch(marketCode, "^(BI_Comm)$|^(SH_B_ShareJY)$|^(BI_HKBACK)$"))
            {
                // By the order above, "SH_B_ShareJY" has already been named by the "SH_B_" branch,
                // so in this method only "BI_Comm" and "BI_HKBACK" reach this name.
                marketShortName = "B股";
            }
            else if (Regex.IsMatch(marketCode, "^(US_Stk)$|^(US_Stk_.*)$|^(US_Stk_IPO)$|^(US_Stk_BlockTrade)$") || marketCode.StartsWith("US_Stk_IPO") || marketCode.StartsWith("US_Stk_US") || marketCode == "US_Stk_BlockTrade" || marketCode == "US_Stk")
            {
                // The regex's "US_Stk_.*" alternative already accepts any code beginning
                // "US_Stk_", and the extra equality tests repeat cases the regex accepts. Every
                // such code gets the US-stock name.
                marketShortName = "美股";
            }
            else if (marketCode.StartsWith("SH_RZRQ"))
            {
                // Last test: any code starting "SH_RZRQ" gets the margin-trading name.
                marketShortName = "融资融券";
            }
            // Returns the name from the first matching branch, or "--".
            return marketShortName;
        }

        /// <summary>
        /// 获取交易所所有的期权合约和标的品种集合
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<OptionContractVarietyModel> GetOptionContractVarietyList()
        {
            // Returns null rather than an empty list.
            return null;
        }

        /// <summary>
        /// 获取行情报价等级
        /// </summary>
        /// <param name="mic">市场代码</param>
        /// <returns>报价等级</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int GetQuoteLevel(string mic)
        {
            // Returns -1 for every mic, which lies outside any level a subclass would report.
            return -1;
        }

        /// <summary>
        /// 获取是否克隆行情快照
        /// </summary>
        /// <returns>是否克隆行情快照</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool IsCloneSnapshot()
        {
            // Reports false, so callers treat snapshots as not cloned unless a subclass says
            // otherwise.
            return false;
        }

        /// <summary>
        /// 获取分时成交数据
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="startIndex">开始索引（正序为下标，倒序为最后一个索引下标）</param>
        /// <param name="direction">遍历方向</param>
        /// <param name="count">分时成交数量</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<TickInfo> GetGroupTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Backward,
            int count = 0, Action<string, string, IList<TickInfo>> callback = null)
        {
            // Group tick query; the base version returns null and ignores callback.
            return null;
        }

        /// <summary>
        /// 获取分时走势数据
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="date">日期偏移量</param>
        /// <param name="dateOffset">查询天偏移量</param>
        /// <param name="minTime">查询时间</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<TrendInfo> GetGroupTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0,
            Action<string, string, IList<TrendInfo>> callback = null)
        {
            // Group trend query; it returns null without calling callback.
            return null;
        }

        /// <summary>
        /// 获取公告列表数据
        /// </summary>
        /// <param name="noticeParam">公告查询条件</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<NoticeInfo> GetNoticeList(List<NoticeQueryParam> noticeParam)
        {
            // Returns null for any notice query list.
            return null;
        }

        /// <summary>
        /// 获取个股期权指数IV数据
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="typeCode">需要查询的交易市场代码</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="endData">结束日期</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<OptionIVTrendInfo> GetOptionIVTrend(string prodCode, string typeCode, int startDate = 0, int endData = 0, Action<string, string, IList<OptionIVTrendInfo>> callback = null)
        {
            // Returns null; the startDate and endData defaults of 0 are not read.
            return null;
        }

        /// <summary>
        /// 获取期权计算分时数据
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="date">日期偏移量</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<OcallTickInfo> GetOcallTick(string prodCode, string marketCode, int date = 0)
        {
            // Returns null for any product and date offset.
            return null;
        }

        /// <summary>
        /// 将证券市场代码转换为GIL类型证券市场代码
        /// </summary>
        /// <param name="marketCode">交易市场代码</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string GetGilCode(string marketCode)
        {
            // Null is returned as null and the empty string as the empty string, before any Split
            // call could fail.
            if (string.IsNullOrEmpty(marketCode)) return marketCode;

            // Splits on every '.'. For example, "HK_Stk.X" gives ["HK_Stk", "X"], and a code with
            // no dot gives a one-element array holding the whole string.
            string[] markets = marketCode.Split('.');
            // The first segment selects the switch case below.
            var market = markets[0];
            // Only the second segment is kept, so "A.B.C" yields "B". GetTypeCode, by contrast,
            // keeps everything after the first dot.
            var typeCode = markets.Length > 1 ? markets[1] : string.Empty;

            // Compares the whole marketCode, not the first segment. "HK_Warrant.X" therefore skips
            // this test and, because "HK_Warrant" is not a switch case, comes back unchanged
            // unless its type segment is "IT_Sign".
            if (marketCode == "HK_Warrant" || marketCode == "HK_Warrant_buy")
            {
                // Warrant market codes map to "GTW" before the switch runs.
                return "GTW";
            }

            // Matching uses the first segment only, so "SH_A.X" and "SH_A" both map to "GTSH".
            switch (market)
            {
                case "HK_Index":
                case "HK_Stk":
                case "HK_HG":
                case "HK_GemBShare":
                case "HK_NEEQ":
                case "HK_Stk_Board":
                case "HK_Stk_Board_A":
                case "HK_Stk_Board_SH_SZ_1000":
                case "HK_Stk_Board_HST":
                    {
                        // All nine Hong Kong first segments listed above map to "GTHK".
                        return "GTHK";
                    }
                case "SH_Comm":
                case "SH_A":
                case "SH_B":
                    {
                        // The three Shanghai first segments map to "GTSH".
                        return "GTSH";
                    }
                case "SZ_Comm":
                case "SZ_A":
                case "SZ_ChiNext":
                case "SZ_B":
                    {
                        // The four Shenzhen first segments map to "GQSH".
                        return "GQSH";
                    }
                case "US_Stk":
                    {
                        // Only the exact first segment "US_Stk" maps here. "US_Stk_IPO.X" has a
                        // different first segment and is not matched.
                        return "GPME";
                    }
                default:
                    {
                        // Unmatched first segments leave the switch and go on to the type-segment
                        // test.
                        break;
                    }

            }
            // This test runs only when the switch matched nothing. "HK_Stk.IT_Sign" returns "GTHK"
            // from the switch, while "XX.IT_Sign" returns "GTW" here.
            if (typeCode == "IT_Sign")
            {
                // Same GIL code as the warrant markets.
                return "GTW";
            }
            // Any other code is returned unchanged, including its type suffix. For example,
            // "BJ_Comm.X" comes back as "BJ_Comm.X".
            return marketCode;
        }

        /// <summary>
        /// 获取商品某个交易日期内的交易时间段
        /// </summary>
        /// <param name="quoteCode">商品代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<TradeSection> GetTradeSectionsByCache(string quoteCode, string marketCode)
        {
            // Returns null; no trading-section cache exists in this class.
            return null;
        }

        /// <summary>
        /// 获取千档行情快照
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="start">开始档位（索引基于0）</param>
        /// <param name="end">结束档位（索引基于0）</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ThousandLevelSnapshot GetThousandLevelSnapshot(string prodCode, string marketCode, int start = 0, int end = 50)
        {
            // Returns null for any level range, including the defaults 0 to 50.
            return null;
        }

        /// <summary>
        /// 获取千档行情明细数据
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="entrustPrice">委托价格</param>
        /// <param name="direction">委托方向</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ThousandLevelEntrustDetailInfo GetThousandLevelEntrustDetail(string prodCode, string marketCode, decimal entrustPrice, EntrustDirection direction)
        {
            // Returns null whatever price and direction are given.
            return null;
        }

        /// <summary>
        /// 获取千档行情明细数据
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="direction">委托方向</param>
        /// <param name="start">开始档位（索引基于0）</param>
        /// <param name="end">结束档位（索引基于0）</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<ThousandLevelEntrustDetailInfo> GetThousandLevelEntrustDetailByRange(string prodCode, string marketCode, EntrustDirection direction, int start = 0, int end = 10)
        {
            // Returns null for any range, including the defaults 0 to 10.
            return null;
        }

        /// <summary>
        /// 行情过滤处理器,通过设置该行情过滤处理器可以对行情变化时推送的行情数据进行过滤判断;
        /// 返回为false不进行处理，为true进行行情的数据处理
        /// </summary>
        public virtual ProductFilterHandler ProductFilterHandler
        {
            // Virtual accessors over the private field below. The base getter returns whatever was
            // last assigned, or null if nothing has been.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return productFilterHandler; }
            // The setter stores the handler without validation, and null clears it. Nothing in
            // this class calls the handler, so any filtering happens in a subclass.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { productFilterHandler = value; }
        }

        /// <summary>
        /// Storage for ProductFilterHandler; it starts as null.
        /// </summary>
        private ProductFilterHandler productFilterHandler;


        /// <summary>
        /// 获取静态数据快照
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="callback">异步数据回调</param> 
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual StaticSnapshot GetStaticSnapshot(string prodCode, string marketCode, Action<StaticSnapshot> callback = null)
        {
            // Returns null, and callback is not called.
            return null;
        }

        /// <summary>
        /// 获取符合搜索词的商品列表(直接查询服务器数据)
        /// </summary>
        /// <param name="prodCode">搜索词（建议大写）</param>
        /// <param name="maxValue">返回最大数量</param>
        /// <param name="hqTypeCodeGroup">代码过滤(留空表示全部)</param> 
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<QuoteSnapshot> GetKeyboradWizardFromServer(string prodCode, int maxValue = 20, IList<string> hqTypeCodeGroup = null)
        {
            // Returns null; the server is not contacted.
            return null;
        }

        /// <summary>
        /// 获取分时统计快照
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="startMinute">开始分钟值</param>
        /// <param name="endMinute">结束分钟值</param> 
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<TickSnapshot> GetTickSnapshot(string prodCode, string marketCode, uint startMinute, uint endMinute)
        {
            // Returns null for any minute range; the uint parameters rule out negative values.
            return null;
        }

        /// <summary>
        /// 根据IOPV市场产品，获取市场与指数的映射关系
        /// </summary>
        /// <param name="micList"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Dictionary<string, List<UnderlyingInfo>> GetUnderlyingInfo(List<string> micList)
        {
            // Returns null rather than an empty dictionary.
            return null;
        }

        /// <summary>
        /// 获取T型报价数据
        /// </summary>
        /// <param name="filterParam">T型报价表查询条件</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<TTypeQuotation> GetTTypeQuotation(List<TTypeQuotationFilterParam> filterParam)
        {
            // Returns null for any filter list.
            return null;
        }

        /// <summary>
        /// 获取指定产品的类型代码
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string GetTypeCode(string prodCode, string marketCode)
        {
            // prodCode is never read. A null or empty marketCode gives the empty string, not null
            // as GetGilCode would return.
            if (string.IsNullOrEmpty(marketCode))
            {
                return string.Empty;
            }

            // Finds the first dot only.
            int index = marketCode.IndexOf('.');

            // A code without a dot, such as "SH_A", has no type part.
            if (index == -1)
            {
                // The empty string marks the missing type.
                return string.Empty;
            }

            // Returns everything after the first dot. "SH_A.X" gives "X", "SH_A.X.Y" gives "X.Y",
            // and a trailing dot as in "SH_A." gives the empty string.
            return marketCode.Substring(index + 1);
        }

        /// <summary>
        /// 获取板块排序的总记录数
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">交易市场代码</param>
        /// <param name="sortFieldName">排序依据字段</param>
        /// <param name="sortType">排序类型</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int GetBlockSortTotalRecordCount(string prodCode, string marketCode, string sortFieldName, SortType sortType = SortType.DESC)
        {
            // Reports a count of 0 for any sort request.
            return 0;
        }

        /// <summary>
        /// 获取分组排序的总记录数
        /// </summary>
        /// <param name="prodGrp">商品分组</param>
        /// <param name="typeGrp">类型（大类分组）</param>
        /// <param name="sortFieldName">排序依据字段</param>
        /// <param name="sortType">排序类型</param> 
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int GetSortTotalRecordCount(IList<QuoteCode> prodGrp, IList<string> typeGrp, string sortFieldName, SortType sortType = SortType.DESC)
        {
            // Also reports 0, so a caller paging on this total sees no records.
            return 0;
        }

        /// <summary>
        /// 获取指定代码排序后的代码基本信息
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码（如果填写""空字符则进行筛选时候使用所有代码）</param>
        /// <param name="marketCode">查询的交易市场代码（如果填""空字符则进行筛选时候使用所有市场代码）</param>
        /// <param name="sortFieldName">排序依据字段</param>
        /// <param name="returnFieldNames">返回的字段列表（null为返回所有字段的快照数据）</param>
        /// <param name="parseToProductMode"></param>
        /// <param name="startIndex">开始索引（正序为下标，倒序为最后一个索引下标）</param>
        /// <param name="count">获取指定区间的数量</param>
        /// <param name="sortType">排序类型</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<QuoteSnapshot> Sort(string prodCode, string marketCode, string sortFieldName, IList<string> returnFieldNames, ParseToProductMode parseToProductMode,
            int startIndex = 0, int count = 100, SortType sortType = SortType.DESC)
        {
            // This overload returns null and has no callback; parseToProductMode is unused.
            return null;
        }

        /// <summary>
        /// 获取当前用户的权限列表，登陆成功后可以获取
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string GetUserAuth()
        {
            // Returns null, not an empty string, so callers cannot tell a missing list from the
            // empty value described for OnUserAuthChanged without checking for null.
            return null;
        }

        /// <summary>
        /// 判断针对的市场是否有访问权限，服务器只有在访问权限的时候才返回报价数据（登陆后会返回针对所有市场的权限）
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool HasMarketAuth(string mic)
        {
            // Returns true for every mic, including null, so the base version treats every market
            // as permitted.
            return true;
        }

        /// <summary>
        /// 订阅指定产品的实时成交列表（推送报价）
        /// </summary>
        /// <param name="productKey">商品键</param>
        /// <param name="targetObj">订阅该商品键的目标对象（主要用于优化通知机制）</param>
        /// <param name="subType">订阅类型</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void L1TranscationSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅指定产品的委托队列列表（推送报价）
        /// </summary>
        /// <param name="productKey">商品键</param>
        /// <param name="targetObj">订阅该商品键的目标对象（主要用于优化通知机制）</param>
        /// <param name="subType">订阅类型</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void L1OrderSubscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 获取Level 1 实时成交起始位置
        /// </summary>
        /// <param name="prodCode">商品代码</param>
        /// <param name="marketCode">交易市场代码</param>
        /// <param name="startIndex">查询偏移量（该值为-1表示查询最新的，非实时推送行情）</param>
        /// <param name="direction">遍历方向</param>
        /// <param name="count">需要查询的数据量</param>
        /// <param name="date">日期偏移量</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<TranscationInfo> GetL1Transcation(string prodCode, string marketCode, int startIndex = 0, SearchDirection direction = SearchDirection.Backward,
            int count = 50, int date = 0)
        {
            // Returns null whatever the count, which defaults to 50.
            return null;
        }

        /// <summary>
        /// 获取level 1 委托队列指定的位置的数据，startPos为-1表示获取最新的数据
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="startIndex">查询偏移量（该值为-1表示查询最新的，非实时推送行情）</param>
        /// <param name="direction">遍历方向</param>
        /// <param name="count">需要查询的数据量</param>
        /// <param name="date">日期偏移量</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<OrderInfo> GetL1Order(string prodCode, string marketCode, int startIndex = 0, SearchDirection direction = SearchDirection.Backward,
            int count = 50, int date = 0)
        {
            // Returns null for any order query.
            return null;
        }

        /// <summary>
        /// 订阅银行间产品
        /// </summary> 
        /// <param name="marketCode">交易市场代码</param>
        /// <param name="themeType">订阅的主题类型</param>
        /// <param name="targetObj">对象描述（可定义任意类型对象，用于监控当前对象是否已经死亡，自动取消该订阅代码列表）</param>
        /// <param name="subType">订阅类型（目前只支持订阅推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeBondBJHQ(string marketCode, BondSubscribeThemeType themeType, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅债券估值曲线行情
        /// </summary>
        /// <param name="products">商品键列表</param>
        /// <param name="targetObj">订阅绑定对象</param>
        /// <param name="subType">订阅类型（唯一或推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeBondGSCJHQ(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 获取债券估值曲线数据
        /// </summary>
        /// <param name="prodCode">非标自定义</param>
        /// <param name="marketCode">非标自定义</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BondGSCJSnapshot GetBondGSCJSnapshot(string prodCode, string marketCode, Action<string, string, BondGSCJSnapshot> callback = null)
        {
            // Returns null and does not call the three-argument callback.
            return null;
        }

        /// <summary>
        /// 获取全部债券估值曲线数据
        /// </summary>
        /// <param name="marketCode">非标自定义</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<BondGSCJSnapshot> GetAllBondGSCJSnapshots(string marketCode, Action<string, IList<BondGSCJSnapshot>> callback = null)
        {
            // Returns null for the whole-market valuation query.
            return null;
        }

        /// <summary>
        /// 获取全部定盘价行情数据
        /// </summary>
        /// <param name="marketCode">自定义</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<BondQDBJSnapshot> GetAllBondQDBJSnapshots(string marketCode, Action<string, IList<BondQDBJSnapshot>> callback = null)
        {
            // Returns null for the whole-market fixing query.
            return null;
        }

        /// <summary>
        /// 获取定盘价快照数据
        /// </summary>
        /// <param name="prodCode">无</param>
        /// <param name="marketCode">无</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BondQDBJSnapshot GetBondQDBJSnapshot(string prodCode, string marketCode, Action<BondQDBJSnapshot> callback = null)
        {
            // Returns null, and callback is not called.
            return null;
        }

        /// <summary>
        /// 获取定盘价快照数据
        /// </summary>
        /// <param name="productKeys">商品键列表</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<BondQDBJSnapshot> GetBondQDBJSnapshots(IList<QuoteCode> productKeys, Action<IList<BondQDBJSnapshot>> callback = null)
        {
            // Returns null for any list of product keys.
            return null;
        }

        /// <summary>
        /// 订阅新债行情快照
        /// </summary>
        /// <param name="products">商品键列表</param>
        /// <param name="targetObj">订阅该商品键的目标对象（主要用于优化通知机制）</param>
        /// <param name="subType">订阅类型</param>
        /// <returns>返回影响行数 int</returns> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int SubscribeNewBondMktOrderHQ(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // Returns -1 rather than a count of affected rows, which callers can tell apart from
            // 0.
            return -1;
        }

        /// <summary>
        /// 获取新债的市场委托单
        /// </summary>
        /// <param name="prodCode">委托单的市场ID【NewBond.Market.{0}】</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="execType">交易模式[A:竞价; F:匿名点击]</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<NewBondMarketOrder> GetNewBondMarketOrder(string prodCode, string marketCode, string execType, Action<string, string, string, IList<NewBondMarketOrder>> callback = null)
        {
            // Returns null for any execType value.
            return null;
        }

        /// <summary>
        /// 订阅指定市场的新债剩余量行情
        /// </summary>
        /// <param name="marketCode">市场代码NewBond.RemainAmount.{0}</param>
        /// <param name="targetObj">对象描述（可定义任意类型对象，用于监控当前对象是否已经死亡，自动取消该订阅代码列表）</param>
        /// <param name="subType">订阅类型（目前只支持订阅推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeRemainAmountHQ(string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {

        }

        /// <summary>
        /// 获取新债的最新成交
        /// </summary>
        /// <param name="prodCode">最新成交的市场ID【NewBond.Trans.{0}】</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="execType">交易模式[A:竞价; F:匿名点击]</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<NewBondTranscationInfo> GetNewBondTranscationInfo(string prodCode, string marketCode, string execType, Action<string, string, string, IList<NewBondTranscationInfo>> callback = null)
        {
            // Returns null, and the callback is never called.
            return null;
        }

        /// <summary>
        /// 订阅新债最新成交行情快照
        /// </summary>
        /// <param name="products">商品键列表</param>
        /// <param name="targetObj">订阅该商品键的目标对象（主要用于优化通知机制）</param>
        /// <param name="subType">订阅类型</param>
        /// <returns>返回影响行数 int</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int SubscribeNewBondTransHQ(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            // Like SubscribeNewBondMktOrderHQ, returns -1 instead of a row count.
            return -1;
        }

        /// <summary>
        /// 获取行情快照，市场包括：SH_PostQuote SZ_PostQuote SH_PrevQuote SZ_PrevQuote HK_Stk_PostQuote HK_Stk_PrevQuote US_Stk_PostQuote US_Stk_PrevQuote
        /// </summary>
        /// <param name="prodCode">需要查询的商品代码</param>
        /// <param name="marketCode">需要查询的交易市场代码</param> 
        /// <param name="returnFieldNames">返回的字段列表（默认返回所有字段）</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual QuotePrePostSnapshot GetPrePostSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames = null, Action<QuotePrePostSnapshot> callback = null)
        {
            // Returns null for any of the pre- and post-market codes.
            return null;
        }

        /// <summary>
        /// 获取行情快照，市场包括：SH_PostQuote SZ_PostQuote SH_PrevQuote SZ_PrevQuote HK_Stk_PostQuote HK_Stk_PrevQuote US_Stk_PostQuote US_Stk_PrevQuote
        /// </summary>
        /// <param name="productKeys">商品键列表</param>
        /// <param name="returnFieldNames">返回的字段列表（默认返回所有字段）</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<QuotePrePostSnapshot> GetPrePostSnapshot(IList<QuoteCode> productKeys, IList<string> returnFieldNames = null,
            Action<IList<QuotePrePostSnapshot>> callback = null)
        {
            // The list overload also returns null.
            return null;
        }

        /// <summary>
        /// 订阅盘前盘后股票信息
        /// </summary>
        /// <param name="prodCode">无</param>
        /// <param name="marketCode">需要查询的交易市场代码</param>
        /// <param name="targetObj">订阅绑定对象</param>
        /// <param name="subType">订阅类型（唯一或推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribePrePostHQ(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅盘前盘后股票信息
        /// </summary>
        /// <param name="productKeys">商品键列表</param>
        /// <param name="targetObj">订阅绑定对象</param>
        /// <param name="subType">订阅类型（唯一或推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribePrePostHQ(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅商品行情市场
        /// </summary>
        /// <param name="marketCode">市场代码</param>
        /// <param name="targetObj">订阅绑定对象</param>
        /// <param name="subType">订阅类型（唯一或推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeCommodityMarketHQ(string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅沪深收盘价后行情
        /// </summary>
        /// <param name="marketCode">市场代码</param>
        /// <param name="targetObj">订阅绑定对象</param>
        /// <param name="subType">订阅类型（唯一或推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeHSPostQuoteByMarket(string marketCode, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅港股VCM相关消息
        /// </summary>
        /// <param name="productKey">产品信息【HK.VCM】</param>
        /// <param name="targetObj">订阅绑定对象</param>
        /// <param name="subType">订阅类型（唯一或推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeHKVCM(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅港股VCM相关消息
        /// </summary>
        /// <param name="products">产品信息【HK.VCM】</param>
        /// <param name="targetObj">订阅绑定对象</param>
        /// <param name="subType">订阅类型（唯一或推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeHKVCM(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅港股CAS相关消息
        /// </summary>
        /// <param name="productKey">产品信息【HK.CAS】</param>
        /// <param name="targetObj">订阅绑定对象</param>
        /// <param name="subType">订阅类型（唯一或推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeHKCAS(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 订阅港股CAS相关消息
        /// </summary>
        /// <param name="products">产品信息【HK.CAS】</param>
        /// <param name="targetObj">订阅绑定对象</param>
        /// <param name="subType">订阅类型（唯一或推送）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SubscribeHKCAS(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
        }

        /// <summary>
        /// 获取港股VCM相关信息
        /// </summary>
        /// <param name="productKey">须查询的商品键</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual HkvcmSnap GetHKVCMSnapshot(QuoteCode productKey, Action<HkvcmSnap> callback = null)
        {
            // Returns null for a single key.
            return null;
        }

        /// <summary>
        /// 获取港股VCM相关信息
        /// </summary>
        /// <param name="productKeys">HK.VCM</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<HkvcmSnap> GetHKVCMSnapshot(IList<QuoteCode> productKeys, Action<IList<HkvcmSnap>> callback = null)
        {
            // Returns null for a list of keys.
            return null;
        }

        /// <summary>
        /// 获取港股CAS相关信息
        /// </summary>
        /// <param name="productKey">须查询的商品键</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual HkcasSnap GetHKCASSnapshot(QuoteCode productKey, Action<HkcasSnap> callback = null)
        {
            // Returns null for a single key.
            return null;
        }

        /// <summary>
        /// 获取港股CAS相关信息
        /// </summary>
        /// <param name="productKeys">须查询的商品键</param>
        /// <param name="callback">异步数据回调</param>
        /// <returns>返回数据</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IList<HkcasSnap> GetHKCASSnapshot(IList<QuoteCode> productKeys, Action<IList<HkcasSnap>> callback = null)
        {
            // Returns null for a list of keys.
            return null;
        }

        /// <summary>
        /// 根据指定的市场类型获取市场的标的物列表信息
        /// </summary>
        /// <param name="marketCode">市场代码</param>
        /// <param name="underlyingType">获取信息的类型</param> 
        /// <returns>标的物信息列表</returns> 
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<UnderlyingCodeGroup> GetUnderlyingCodesByMarket(string marketCode, UnderlyingType underlyingType)
        {
            // Returns null for every market and underlying type.
            return null;
        }
        #endregion
    }
}
