/*
 * Wraps a native CH5Session so callers get a connected, logged-in quote session with events and
 * exceptions instead of raw SDK return codes. The sequence runs as follows: Start registers this
 * object as the SDK callback, and AsyncConnect opens the link. OnConnect then asks the SDK to log
 * in, and OnSdkLogin runs the business login on a background task that sets Logon and raises
 * OnStartEvent. OnClose and OnCore reset the state flags and reconnect unless Disconnect was
 * called. SyncCall counts consecutive SDK timeouts in TimeOutCount, which pauses further
 * synchronous requests for a while after three in a row.
 */
using Alnonex.H5.SDK;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using h5sdkCSharp;
using HSUCF.Log;
using QUABERIX.Adapter.Quote;

namespace Alnonex.H5.SDK
{
    /// <summary>
    /// Session维护了一个与Alnonex服务器的连接
    /// </summary>
    internal partial class Session : CH5ISdkCallbackInterface, ISession
    {
        /// <summary>
        /// Native SDK session that every operation forwards to. Dispose sets it to null, after
        /// which most methods throw ArgumentNullException; Start and CreateMessage dereference it
        /// without that check.
        /// </summary>
        private CH5Session _mgrSession;
        /// <summary>
        /// Cancels the background login task started by the newest OnSdkLogin. CancelLoginTask
        /// replaces or clears it, so at most one source is tracked at a time.
        /// </summary>
        private CancellationTokenSource _sdkLoginTokenSource;

        #region ISession 属性

        /// <summary>
        /// 连接状态
        /// </summary>
        public bool Connected { get; internal set; }

        /// <summary>
        /// 业务登录状态
        /// </summary>
        public bool Logon { get; internal set; }

        /// <summary>
        /// 对端IP
        /// </summary>
        public String PeerIP { get; internal set; }

        /// <summary>
        /// 对端端口
        /// </summary>
        public UInt16 PeerPort { get; internal set; }

        /// <summary>
        /// 连接参数
        /// </summary>
        public ISessionOptions Options { get; private set; }

        /// <summary>
        /// 是否在忙
        /// </summary>
        public bool IsBusy { get; private set; }
        /// <summary>
        /// Holds the address index requested through SwitchConnectIndex before Start has run. The
        /// constructor sets it to -1.
        /// </summary>
        public int FirstSwitchIndex { get; set; }

        /// <summary>
        /// Set only by Start. Until it is true, SwitchConnectIndex records the index instead of
        /// calling the SDK.
        /// </summary>
        public bool IsStartFlag { get; private set; }
        /// <summary>
        /// Set by Disconnect and cleared by both public AsyncConnect overloads. When set,
        /// InnerAsyncConnect does nothing, so a deliberate disconnect is not undone by the
        /// automatic reconnect in OnClose and OnCore.
        /// </summary>
        bool IsDisconnectFlag { get; set; }

        /// <summary>
        /// Plain settable value that nothing in this class reads or writes.
        /// </summary>
        public int QuoteLevelTag { get; set; }

        /// <summary>
        /// Override for the SyncCall timeout; -1 means the caller's value is kept.
        /// </summary>
        public int CustomerTimerOut { get; set; }

        /// <summary>
        /// 等待时间
        /// </summary>
        public int WaitTime { get; set; }

        /// <summary>
        /// Backing field read directly by the setter below, so it can tell whether there were
        /// earlier timeouts before storing the new value.
        /// </summary>
        private int _timeOutCount;

        /// <summary>
        /// 连续超时次数
        /// </summary>
        public int TimeOutCount {
            // Counts consecutive SDK timeouts (code -3) seen by SyncCall.
            get { return _timeOutCount; }
            // The setter has side effects: reaching 3 or more starts a pause window, and dropping
            // back to 0 after at least one timeout announces recovery.
            set
            {
                // Every assignment of 3 or more restarts the window and raises the event again. A
                // fourth timeout after an earlier pause therefore starts a new pause.
                if (value >= 3)
                {
                    // A WaitTime of -1 falls back to 10 seconds. For example, with WaitTime 5 the
                    // third timeout in a row blocks SyncCall for 5 seconds from now.
                    if (WaitTime == -1)
                        StopRequestEndTime = DateTime.Now.AddSeconds(10);
                    else
                        StopRequestEndTime = DateTime.Now.AddSeconds(WaitTime);
                    // Subscribers learn that requests are now being refused for the duration of
                    // the window.
                    if (OnRequestTimeOutEvent != null)
                        OnRequestTimeOutEvent(this, H5SDK.ErrorCode.Timeout);
                }
                else if (value == 0)
                {
                    // Only a real recovery (non-zero to zero) triggers anything. Each successful
                    // SyncCall assigns 0, but OnStartEvent fires just once after a run of
                    // timeouts, and the constructor's initial 0 raises nothing.
                    if (_timeOutCount > 0)
                    {
                        // The field is stored before raising OnStartEvent, so handlers that read
                        // TimeOutCount already see 0.
                        _timeOutCount = value;
                        if (OnStartEvent != null)
                            OnStartEvent(this);
                        // Ends any pause window immediately.
                        StopRequestEndTime = System.DateTime.Now;
                    }
                }
                // Stored in all cases, including when the count is 1 or 2, which only counts.
                _timeOutCount = value;
            }
        }

        /// <summary>
        /// 连续超时停止请求时间
        /// </summary>
        public System.DateTime StopRequestEndTime { get; set; }

        #endregion

        #region ISession 事件

        /// <summary>
        /// 建立连接后回调通知
        /// </summary>
        public event OnStartEventHandler OnStartEvent;

        /// <summary>
        /// 推送数据回调通知
        /// </summary>
        public event OnReceivedEventHandler OnReceivedEvent;

        /// <summary>
        /// 关闭通知
        /// </summary>
        public event OnCloseEventHandler OnCloseEvent;

        /// <summary>
        /// 错误通知
        /// </summary>
        public event OnErrorEventHandler OnErrorEvent;

        /// <summary>
        /// 错误通知
        /// </summary>
        public event OnCoreEventHandler OnCoreEvent;

        /// <summary>
        /// 请求超时通知
        /// </summary>
        public event OnRequestTimeOutEventHandler OnRequestTimeOutEvent;
        #endregion
        /// <summary>
        /// Prefix for the module name passed to the logger; each method appends its own signature.
        /// </summary>
        private String module = "QUABERIX.QuoteAdapter.H5SdkImpl.Session";
        /// <summary>
        /// Assigned in the constructor from QuoteAdapterLogger.Logger.
        /// </summary>
        private QUABERIX.Common.Models.IQuoteLogger logger;
        #region ISession
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Releases the native session. Setting the field to null makes later guarded calls
            // throw instead of using a disposed object.
            if (_mgrSession != null)
                _mgrSession.Dispose();

            _mgrSession = null;
        }

        /// <summary>
        /// 启动连接
        /// </summary>
        public void Start()
        {
            // Registers this object to receive OnConnect, OnSdkLogin, OnReceived, OnClose, OnError
            // and OnCore. A non-zero return is not acted on.
            int rst = _mgrSession.SetCallback(this);
            if (rst != 0)
            {
            }

            // Resets state for a fresh run. IsBusy stays true until the login handler completes,
            // and IsStartFlag lets SwitchConnectIndex pass indexes straight to the SDK.
            Connected = false;
            Logon = false;
            IsBusy = true;
            IsStartFlag = true;
        }

        /// <summary>
        /// 根据BusinessID，FunctionID创建一个CommMessage，CommMessage在Release时进行该请求的校验
        /// 若校验不通过，对应的函数返回-1。调用者应依照协议要求设置CommMessage对应的字段。
        /// </summary>
        /// <param name="businessId">Business ID</param>
        /// <param name="functionId">Function ID</param>
        /// <param name="packetType">业务消息类型，取值参见：<see cref="CH5PacketType"/>。</param>
        /// <returns>返回创建的Request，请调用者维护其生命周期。</returns>
        public IHsCommMessage CreateMessage(int businessId, int functionId, int packetType)
        {
            // The SDK returns null when it cannot create the message; that null is passed on to
            // the caller instead of a wrapper.
            CH5IHsCommMessage msg = _mgrSession.CreateMessage(businessId, functionId, packetType);
            if (msg != null)
            {
                return new HsCommMessage(msg);
            }

            return null;
        }

        /// <summary>
        /// 同步调用: 阻塞等待收取应答报文
        /// </summary>
        /// <param name="request"></param>
        /// <returns>返回请求的响应</returns>
        /// <param name="timeout">超时时间,单位:毫秒ms. 0代表采用配置文件中的超时时间配置</param>
        public IHsCommMessage SyncCall(IHsCommMessage request, int timeout = 10000)
        {
            // The response object is allocated before the checks below, and the exceptions those
            // checks throw do not dispose it.
            CH5IHsCommMessage rsp = new CH5IHsCommMessage();
            // Error codes -999999 (not connected) and -999998 (not logged in) are produced here,
            // not by the SDK, so callers can tell local state failures from SDK codes.
            if (!Connected)
                throw new H5SessionException((int)request.FunctionID, -999999, "连接未建立");
            if (!Logon)
                throw new H5SessionException((int)request.FunctionID, -999998, "未登录行情服务器");

            // Inside the pause window the request is refused without reaching the network, with
            // error code 0. Once the window has passed the call goes ahead even though the count
            // is still 3 or more.
            if (TimeOutCount >= 3 && DateTime.Now < StopRequestEndTime)
            {
                throw new H5SessionException((int)request.FunctionID, 0, "连续请求超时，暂停网络请求。");
            }
            // A configured CustomerTimerOut wins over the argument. For example, CustomerTimerOut
            // 5000 with the default 10000 sends 5000; CustomerTimerOut -1 keeps 10000.
            if (CustomerTimerOut != -1 && CustomerTimerOut != timeout)
                timeout = CustomerTimerOut;
            // The request must wrap a native message through HsCommMessage, because its
            // MgrHsCommMessage is what the SDK receives.
            int rst = _mgrSession.SyncCall((request as HsCommMessage).MgrHsCommMessage, rsp, timeout);
            if (rst != 0)
            {
                // On failure the unused response is released here, because no wrapper will own it.
                rsp.Dispose();
                string err = H5SdkAdapter.GetErrorString(rst);
                string module = this.module + ".SyncCall(request, timeout)";
                string strErr = string.Format("同步调用发生错误 [{0}]{1}", rst, err);
                logger.LogError(strErr, module);
                // Only -3 counts toward the pause; other errors leave the counter unchanged, so
                // they neither interrupt nor extend a run of timeouts.
                if (rst == -3)
                    TimeOutCount++;
                throw new H5SessionException(rst, err);
            }
            // Success resets the streak. This may raise OnStartEvent and end the pause through the
            // TimeOutCount setter.
            TimeOutCount = 0;
            return new HsCommMessage(rsp);
        }

        /// <summary>
        /// A SyncCall variant that serializes callers on lockObj. It skips the Connected and Logon
        /// checks, the CustomerTimerOut override and the timeout counting, and passes the SDK code
        /// straight into the exception without logging.
        /// </summary>
        public IHsCommMessage SyncCallWithLock(IHsCommMessage request, int timeout = 10000)
        {
            lock (lockObj)
            {
                CH5IHsCommMessage rsp = new CH5IHsCommMessage();
                int rst = _mgrSession.SyncCall((request as HsCommMessage).MgrHsCommMessage, rsp, timeout);
                if (rst != 0)
                {
                    rsp.Dispose();
                    throw new H5SessionException(rst, H5SdkAdapter.GetErrorString(rst));
                }
                return new HsCommMessage(rsp);
            }
        }

        /// <summary>
        /// Used only by SyncCallWithLock. The login handler locks on the session itself instead, so
        /// the two do not block each other.
        /// </summary>
        private object lockObj = new Object();

        /// <summary>
        /// 异步调用
        /// </summary>
        /// <param name="request">请求报文对象</param>
        /// <exception cref="H5SessionException">内部错误</exception>
        public void AsyncSend(IHsCommMessage request)
        {
            // Uses the same connection and login checks and local codes as SyncCall. No reply is
            // returned, and failures here leave TimeOutCount untouched.
            if (!Connected)
                throw new H5SessionException((int)request.FunctionID, -999999, "连接未建立");
            if (!Logon)
                throw new H5SessionException((int)request.FunctionID, -999998, "未登录行情服务器");
            int rst = _mgrSession.AsyncSend((request as HsCommMessage).MgrHsCommMessage);
            if (rst != 0)
            {
                string err = H5SdkAdapter.GetErrorString(rst);
                string module = this.module + ".AsyncSend(request)";
                string strErr = string.Format("异步调用发生错误 [{0}]{1}", rst, err);
                logger.LogError(strErr, module);
                throw new H5SessionException(rst, err);
            }
        }

        /// <summary>
        /// 返回报文工厂
        /// </summary>
        /// <returns>返回报文工厂,请调用者维护其生命周期</returns>
        public IHsComMessageFactory GetMessageFactory()
        {
            // A null factory from the SDK is returned as null rather than wrapped.
            CH5IHsComMessageFactory factory = _mgrSession.GetMessageFactory();
            if (factory != null)
            {
                return new HsComMessageFactory(factory);
            }

            return null;
        }

        /// <summary>
        /// 建立一个异步连接(不阻塞)
        /// </summary>
        public void AsyncConnect()
        {
            // Clearing the flag first re-enables automatic reconnects in OnClose and OnCore after
            // an earlier Disconnect.
            IsDisconnectFlag = false;
            int rst;
            if (_mgrSession == null)
            {
                string module = this.module + ".AsyncConnect()";
                string rstErr = string.Format("异步连接发生错误,_mgrSession为null");
                logger.LogError(rstErr, module);
                throw new H5SessionException(-1, rstErr);
            }
            // A zero return only means the attempt started; success arrives later through
            // OnConnect.
            rst = _mgrSession.AsyncConnect();
            if (rst != 0)
            {
                string err = H5SdkAdapter.GetErrorString(rst);
                string module = this.module + ".AsyncConnect()";
                string strErr = string.Format("异步连接发生错误 [{0}]{1}", rst, err);
                logger.LogError(strErr, module);
                throw new H5SessionException(rst, err);
            }
        }

        /// <summary>
        /// 建立一个异步连接(不阻塞)(服务器代码使用)
        /// </summary>
        public void InnerAsyncConnect()
        {
            // Called from OnClose and OnCore. It returns silently after a deliberate Disconnect,
            // so the session stays down until a public AsyncConnect is called.
            if (IsDisconnectFlag)
                return;
            int rst = _mgrSession.AsyncConnect();
            if (rst != 0)
            {
                string err = H5SdkAdapter.GetErrorString(rst);
                string module = this.module + ".InnerAsyncConnect()";
                string strErr = string.Format("内部异步连接发生错误 [{0}]{1}", rst, err);
                logger.LogError(strErr, module);
                throw new H5SessionException(rst, err);
            }
        }

        /// <summary>
        /// 建立一个异步连接(不阻塞)
        /// </summary>
        /// <param name="ip">IP地址</param>
        /// <param name="port">端口</param>
        public void AsyncConnect(String ip, UInt16 port)
        {
            // Like the parameterless overload, this clears the disconnect flag, but it connects to
            // the given address through AsyncConnectEx and does not check for a null session
            // first.
            IsDisconnectFlag = false;
            int rst = _mgrSession.AsyncConnectEx(ip, port);
            if (rst != 0)
            {
                string err = H5SdkAdapter.GetErrorString(rst);
                string module = this.module + ".AsyncConnect(ip, port)";
                string strErr = string.Format("异步连接发生错误 [{0}]{1}", rst, err);
                logger.LogError(strErr, module);
                throw new H5SessionException(rst, err);
            }
        }
        #endregion ISession

        #region 批量相关接口
        /// <summary>
        /// 批量合并会话接口：获取模版特征
        /// </summary>
        /// <param name="businessId">businessId</param>
        /// <param name="functionId">functionId</param>
        /// <param name="packetType">packetType</param>
        public long GetTemplateFeature(int businessId, int functionId, int packetType)
        {
            // Returns the SDK's value unchanged; no null check is made on the session here.
            return _mgrSession.GetTemplateFeature(businessId, functionId, packetType);
        }

        /// <summary>
        /// 批量接口：创建批量请求
        /// </summary>
        public IHsCommMessage CreateBatchMessage()
        {
            // A null batch from the SDK stays null; otherwise ownership passes to the returned
            // wrapper.
            CH5IHsCommMessage batchMsg = _mgrSession.CreateBatchMessage();

            return batchMsg == null ? null : new HsCommMessage(batchMsg);
        }

        /// <summary>
        /// 批量接口：请求加入批量请求
        /// </summary>
        /// <param name="request">request</param>
        /// <param name="batchMsg">batchMsg/param>
        public int AddMessagetoBatch(IHsCommMessage request, IHsCommMessage batchMsg)
        {
            // Both arguments must wrap native messages. The SDK return code is handed back without
            // being turned into an exception.
            return _mgrSession.AddMessagetoBatch((request as HsCommMessage).MgrHsCommMessage, (batchMsg as HsCommMessage).MgrHsCommMessage);
        }

        /// <summary>
        /// 获取批量应答结果
        /// </summary>
        /// <param name="batchRsp">返回报文</param>
        public IAnsBatch GetBatchInfo(IHsCommMessage batchMsg)
        {
            // The result holds the per-request answers of a batch; a null answer from the SDK is
            // returned as null.
            if (_mgrSession == null)
            {
                throw new ArgumentNullException();
            }

            CH5AnsBatch ansBatch = _mgrSession.GetBatchInfo((batchMsg as HsCommMessage).MgrHsCommMessage);

            return ansBatch == null ? null : new AnsBatch(ansBatch);

        }
        #endregion

        #region BIZFramework功能接口

        /// <summary>
        /// Passes the application credentials to the SDK unchanged and returns its code.
        /// </summary>
        internal int SetAppInfo(string app_key, string app_secret)
        {
            if (_mgrSession == null)
            {
                throw new ArgumentNullException();
            }
            return this._mgrSession.SetAppInfo(app_key, app_secret);
        }

        /// <summary>
        /// 座席用户注册接口，调用好返回的对象有可能为null。用户需要先进行判空校验，再通过HasErr()方法判断HTTP请求是否异常
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="phone">手机号</param>
        /// <param name="email">邮箱</param>
        /// <returns>CH5RegisterAnsInfo 注册应答信息</returns>
        public IRegisterAnsInfo RegisterUser(string userName, string password, string phone, string email)
        {
            // The null check guards only the session. A null answer from the SDK is returned as
            // null, and an error inside the answer is left for the caller to inspect.
            if (_mgrSession == null)
            {
                throw new ArgumentNullException();
            }
            CH5RegisterAnsInfo obj = this._mgrSession.RegisterUser(userName, password, phone, email);

            return obj == null ? null : new RegisterAnsInfo(obj);
        }

        /// <summary>
        /// 座席用户名密码登录接口，调用好返回的对象有可能为null。用户需要先进行判空校验，再通过HasError()方法判断HTTP请求是否异常
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="imei">设备号</param>
        /// <returns>CH5LoginAnsInfo对象。通过HasErr()可以判断登录操作是否成功</returns>
        public ILoginAnsInfo LoginByUser(string userName, string password, string imei = null)
        {
            // Also used by the background login with values from Options; any of the strings may
            // be empty there.
            if (_mgrSession == null)
            {
                throw new ArgumentNullException();
            }
            CH5LoginAnsInfo obj = null;

            obj = this._mgrSession.LoginByUser(userName, password, imei);

            return obj == null ? null : new LoginAnsInfo(obj);
        }

        /// <summary>
        /// 座席Token登录接口，调用好返回的对象有可能为null。用户需要先进行判空校验，再通过HasErr()方法判断HTTP请求是否异常
        /// </summary>
        /// <param name="token">token信息，结合auth_id使用</param>
        /// <param name="auth_id">授权标识，用于登录与查询</param>
        /// <param name="imei">设备号</param>
        /// <returns>CH5LoginAnsInfo对象。通过HasErr()可以判断登录操作是否成功</returns>
        public ILoginAnsInfo LoginByToken(string token, string auth_id, string imei = null)
        {
            // The token and auth_id pair is what a successful login stores into Options.UserToken
            // and Options.AuthId.
            if (_mgrSession == null)
            {
                throw new ArgumentNullException();
            }
            CH5LoginAnsInfo obj = this._mgrSession.LoginByToken(token, auth_id, imei);

            return obj == null ? null : new LoginAnsInfo(obj);
        }
        #endregion

        #region 连接服务器后，调用

        /// <summary>
        /// 切换不同的ip端口
        /// </summary>
        /// <param name="index">index</param>
        public int SwitchConnectIndex(int index)
        {
            // Before Start there is no live connection to switch, so the index is only remembered
            // in FirstSwitchIndex and 0 is reported as success.
            if (!IsStartFlag)
            {
                FirstSwitchIndex = index;
                return 0;
            }

            if (_mgrSession == null)
            {
                throw new ArgumentNullException();
            }
            return this._mgrSession.SwitchConnectIndex(index);
        }

        /// <summary>
        /// 动态添加ip端口
        /// </summary>
        /// <param name="ipaddr">ip</param>
        /// <param name="port">端口</param>
        public int AddIpAndPort(string ipaddr, UInt16 port)
        {
            // Appends an address to the SDK's list. The return code comes from the SDK, and
            // GetAddressCount reflects the new total.
            if (_mgrSession == null)
            {
                throw new ArgumentNullException();
            }

            return this._mgrSession.AddIpAndPort(ipaddr, port);
        }

        /// <summary>
        /// 切换ip端口
        /// </summary>
        /// <param name="index">index下标</param>
        /// <param name="ipaddr">ip</param>
        /// <param name="port">端口</param>
        public int ChangeIpAndPort(int index, string ipaddr, UInt16 port)
        {
            // Replaces the address at an existing index and returns the SDK's result unchanged.
            if (_mgrSession == null)
            {
                throw new ArgumentNullException();
            }

            return this._mgrSession.ChangeIpAndPort(index, ipaddr, port);
        }

        /// <summary>
        /// 获取指定index处的ip，端口
        /// </summary>
        /// <param name="index">index下标</param>
        /// <param name="ipaddr">ip</param>
        /// <param name="port">端口</param>
        public int GetIpAndPort(int index, ref string ipaddr, ref UInt16 port)
        {
            // Both ref parameters are filled by the SDK; check the return code before using them.
            if (_mgrSession == null)
            {
                throw new ArgumentNullException();
            }

            return this._mgrSession.GetIpAndPort(index, ref ipaddr, ref port);
        }

        /// <summary>
        /// 获得ip port个数
        /// </summary>
        public int GetAddressCount()
        {
            if (_mgrSession == null)
            {
                throw new ArgumentNullException();
            }

            return this._mgrSession.GetAddressCount();
        }

        /// <summary>
        /// 退出
        /// </summary>
        public int Logout()
        {
            // Ends the business login through the SDK. Logon is not changed here.
            if (_mgrSession == null)
            {
                throw new ArgumentNullException();
            }

            return this._mgrSession.Logout();
        }

        /// <summary>
        /// 断开服务器
        /// </summary>
        public int Disconnect()
        {
            if (_mgrSession == null)
            {
                throw new ArgumentNullException();
            }
            // Set before disconnecting so the OnClose that follows does not reconnect through
            // InnerAsyncConnect.
            IsDisconnectFlag = true;
            return this._mgrSession.Disconnect();
        }
        #endregion

        #region 构造函数，Session工厂调用

        /// <summary>
        /// Built by the session factory around an existing native session. Assigning TimeOutCount 0
        /// raises no event, because the backing field is already 0.
        /// </summary>
        internal Session(CH5Session mgrSession, SessionOptions options, int customerTimerOut, int waitTime)
        {
            _mgrSession = mgrSession;
            Options = options;
            FirstSwitchIndex = -1;
            IsStartFlag = false;
            IsDisconnectFlag = false;
            logger = QuoteAdapterLogger.Logger;
            CustomerTimerOut = customerTimerOut;
            WaitTime = waitTime;
            TimeOutCount = 0;
        }
        #endregion

        #region H5登录流程，模拟成登录回调
        /// <summary>
        /// Runs on a thread-pool task started by OnSdkLogin. It retries the login, publishes Logon
        /// and raises the start or error event.
        /// </summary>
        private void SdkCallback_OnLogin(CancellationToken token)
        {

            // Local module name used for this method's log entries and reassigned in the catch
            // block.
            String module = this.module + "._sdkCallback_OnLogin()";
            // 处理登录成功事件进入同步
            lock (this)
            {
                // Holding the session's lock means a login task started after a reconnect waits
                // until any earlier one has left this block.
                try
                {
                    ISessionOptions options = Options;
                    ILoginAnsInfo rsp = null;
                    while (!token.IsCancellationRequested)
                    {
                        // Both the name and the password must be non-empty to be sent; otherwise
                        // an anonymous login with empty strings is attempted, still passing the
                        // device id.
                        if (!string.IsNullOrEmpty(options.UserName) && !string.IsNullOrEmpty(options.Password))
                        {
                            rsp = this.LoginByUser(options.UserName, options.Password, options.Imei);
                        }
                        else
                        {
                            rsp = this.LoginByUser(string.Empty, string.Empty, options.Imei);
                        }
                        // Only an answer whose error text is exactly "login time out" is retried,
                        // once per second, until the token is cancelled. Any other answer,
                        // including null, ends the loop.
                        if (rsp != null && rsp.HasError && rsp.Error == "login time out")
                        {
                            Thread.Sleep(1000);
                            continue;
                        }
                        break;
                    }

                    // A cancelled task leaves Logon, IsBusy and the events untouched, because a
                    // newer login or a close or error handler has taken over.
                    if (token.IsCancellationRequested)
                        return;

                    // A null answer counts as failure, just like an answer with HasError set.
                    Logon = rsp != null && !rsp.HasError;
                    string strErr;
                    if (Logon)
                    {
                        strErr = string.Format("业务登陆成功");
                        logger.LogInfo(strErr, module);
                        // Keeps the token and auth id from a successful login in the shared
                        // options.
                        Options.UserToken = rsp.Token;
                        Options.AuthId = rsp.AuthId;

                        if (OnStartEvent != null)
                        {
                            OnStartEvent(this);
                        }
                    }
                    else
                    {
                        // A null answer is logged with an empty reason; subscribers receive
                        // ErrorCode.Unauthorized in either case.
                        strErr = string.Format("业务登陆失败 {0}", rsp != null ? rsp.Error : "");
                        logger.LogError(strErr, module);
                        if (OnErrorEvent != null)
                            OnErrorEvent(this, H5SDK.ErrorCode.Unauthorized);
                    }

                    // IsBusy is cleared on success and on login failure, but not when an exception
                    // ends the block early.
                    IsBusy = false;
                }
                catch (Exception e)
                {
                    // The exception is only logged, so the task never faults; the error is written
                    // with code 0.
                    string err = e.ToString();
                    module = this.module + "._sdkCallback_OnLogin()";
                    string strErr = string.Format("登陆成功处理逻辑发生错误 [{0}]{1}", 0, err);
                    logger.LogError(strErr, module);
                }

            }
        }

        #endregion

        #region H5Session回调

        /// <summary>
        /// SDK callback for a finished connection. It records the peer address and starts the
        /// SDK-level login, whose completion comes back through OnSdkLogin.
        /// </summary>
        public override void OnConnect(CH5Session mgrSession, string peerIp, int peerPort, string localIp, int localPort)
        {
            try
            {
                //连接成功处理登录流程
                Connected = true;
                PeerIP = peerIp;
                // The int port from the SDK is narrowed to ushort to match PeerPort.
                PeerPort = (ushort)peerPort;

                //连接成功后，发起登录请求
                _mgrSession.AsyncSdkLogin(Options.ReconnInterval * 1000);

            }
            catch (Exception e)
            {
                // Exceptions must not escape into the native callback, so they go only to Trace
                // output. This pattern repeats in every callback below.
                Trace.WriteLine("An exception occurs in Alnonex.H5.SDK.Session.OnConnect  ", e.ToString());
            }
        }

        /// <summary>
        /// SDK callback after its own login succeeds. The business login is moved to a background
        /// task so this callback returns without waiting for the HTTP login.
        /// </summary>
        public override void OnSdkLogin(CH5Session mgrSession)
        {
            try
            {

                // Any earlier login task is cancelled first, so it will not overwrite Logon or
                // raise events after this one starts.
                CancelLoginTask();
                _sdkLoginTokenSource = new CancellationTokenSource();
                var token = _sdkLoginTokenSource.Token;
                // The token is also passed to StartNew, so a task cancelled before it begins never
                // runs at all.
                var task = Task.Factory.StartNew(() => SdkCallback_OnLogin(token), token, TaskCreationOptions.None, TaskScheduler.Default);
            }
            catch (Exception e)
            {
                Trace.WriteLine("An exception occurs in Alnonex.H5.SDK.Session.OnSdkLogin   ", e.ToString());
            }
        }

        /// <summary>
        /// Pushed data arrives here. When nobody is subscribed, the native message is not wrapped.
        /// </summary>
        public override void OnReceived(CH5Session mgrSession, CH5IHsCommMessage mgrResponse)
        {
            try
            {
                if (OnReceivedEvent != null)
                {
                    HsCommMessage msg = new HsCommMessage(mgrResponse);

                    OnReceivedEvent(this, msg);

                    // With AutoRelease on, the wrapper is disposed as soon as the handlers return,
                    // so a handler must copy what it needs rather than keep the message.
                    if (H5SDK.AutoRelease)
                    {
                        msg.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("An exception occurs in Alnonex.H5.SDK.Session.OnReceived    ", e.ToString());
            }
        }

        /// <summary>
        /// Connection-lost callback. It clears all state flags before notifying, so handlers
        /// already see the session as down.
        /// </summary>
        public override void OnClose(CH5Session mgrSession, int reason)
        {
            try
            {
                Connected = false;
                Logon = false;
                IsBusy = false;

                if (OnCloseEvent != null)
                {
                    // Handlers run on a separate thread through BeginInvoke, and the reason code
                    // is first converted to an ErrorCode.
                    OnCloseEvent.BeginInvoke(this, Convert(reason), null, null);
                }
                // Automatic reconnect, which InnerAsyncConnect skips after Disconnect. An error
                // from it is caught below and only traced.
                InnerAsyncConnect();
            }
            catch (Exception e)
            {
                Trace.WriteLine("An exception occurs in Alnonex.H5.SDK.Session.OnClose     ", e.ToString());
            }
        }

        /// <summary>
        /// Error callback. It stops any pending business login but leaves Connected and Logon as
        /// they are.
        /// </summary>
        public override void OnError(CH5Session mgrSession, int errorNo)
        {
            try
            {
                CancelLoginTask();
                if (OnErrorEvent != null)
                {
                    OnErrorEvent.BeginInvoke(this, Convert(errorNo), null, null);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("An exception occurs in Alnonex.H5.SDK.Session.OnError     ", e.ToString());
            }
        }

        /// <summary>
        /// Handles the SDK's core event like a close: flags are cleared, login is cancelled,
        /// subscribers are notified without a reason code, and a reconnect is attempted.
        /// </summary>
        public override void OnCore(CH5Session mgrSession)
        {
            try
            {
                Connected = false;
                Logon = false;
                IsBusy = false;

                CancelLoginTask();

                //添加服务器中使用的OnCore事件
                if (OnCoreEvent != null)
                {
                    OnCoreEvent.BeginInvoke(this, null, null);
                }
                InnerAsyncConnect();
            }
            catch (Exception e)
            {
                Trace.WriteLine("An exception occurs in Alnonex.H5.SDK.Session.OnCore     ", e.ToString());
            }
        }

        /// <summary>
        /// Cancelling makes the login loop stop before its next attempt and skip publishing its
        /// result. Setting the field to null keeps a second call from disposing the source twice.
        /// </summary>
        void CancelLoginTask()
        {
            _sdkLoginTokenSource?.Cancel();
            _sdkLoginTokenSource?.Dispose();
            _sdkLoginTokenSource = null;
        }

        /// <summary>
        /// Maps SDK reason or error numbers to ErrorCode for event handlers. For example, -3 and
        /// 1005 both become Timeout, 1010 becomes Unauthorized, and -2 or any unlisted number stays
        /// Unkown.
        /// </summary>
        H5SDK.ErrorCode Convert(int reason)
        {
            H5SDK.ErrorCode err = H5SDK.ErrorCode.Unkown;
            switch (reason)
            {
                case 0:
                    err = H5SDK.ErrorCode.Successed;
                    break;
                case -1:
                    err = H5SDK.ErrorCode.Disconnected;
                    break;
                //业务超时(CTP超时，服务器超时)
                case -3:
                    err = H5SDK.ErrorCode.Timeout;
                    break;
                //base::net::H5ConstError::SECURITY_CONNECTION_TIMEDOUT = 1005)
                case 1005:
                    err = H5SDK.ErrorCode.Timeout;
                    break;
                //base::net::H5ConstError::SECURITY_VERIFY_FAIL = 1010
                case 1010:
                    err = H5SDK.ErrorCode.Unauthorized;
                    break;
                //SDK_EVENT_UKNOW = -2
                case -2:
                    break;
            }

            return err;
        }

        #endregion
    }
}
