/*
 * Wraps a T2 SDK connection with configuration loading, request sending, subscriber creation and
 * reuse pools. Construction only allocates locks, the delegate container and the static pools
 * shared by every instance. Init then loads or accepts a configuration, builds the CT2Connection
 * and wires the T2Callback and MessageDispatcher, and Connect registers that callback and opens
 * the link. Replies from the callback or dispatcher flow through OnT2Received: one function ID
 * goes to OnPublish, and the rest go to the callback that AsyncSend stored under the message's
 * packet ID. Disconnect tears all of this down, so a handler must be re-initialised before reuse.
 */
using alnonex.t2sdk;

using Prironor.Api.Ufx.Comm;
using Prironor.Log;
using System;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// T2 API连接管理
    /// </summary>
    public class T2DataHandler : IT2DataHandler, IDisposable
    {
        #region 变量域

        /// <summary>
        /// T2连接
        /// </summary>
        private CT2Connection Connection;

        /// <summary>
        /// T2回调
        /// </summary>
        private T2Callback callback;

        /// <summary>
        /// 消息分发回调
        /// </summary>
        internal MessageDispatcher snCallback;

        /// <summary>
        /// 委托容器
        /// </summary>
        private DelegateContainer delegateContainer;

        /// <summary>
        /// 订阅者
        /// </summary>
        private MC2Subscriber subscriber;

        /// <summary>
        /// 发送锁
        /// </summary>
        private object ConfigLock;

        /// <summary>
        /// 是否已经初始化
        /// </summary>
        private bool initialed;

        /// <summary>
        /// T2连接关闭
        /// </summary>
        private OnCloseEventHandler onCloseHandler;

        /// <summary>
        /// 数据处理器
        /// </summary>
        private OnReceivedEventHandler onReceivedHandler;

        /// <summary>
        /// 发布数据回调
        /// </summary>
        private OnRegisterEventHandler onRegisterHandler;

        /// <summary>
        /// 心跳回调函数
        /// </summary>
        private OnHeartCallEventHandler onHeartCallHandler;

        /// <summary>
        /// 连接互斥锁
        /// </summary>
        private System.Threading.Mutex connectMutex;

        /// <summary>
        /// 订阅者互斥锁
        /// </summary>
        private System.Threading.Mutex subscriberMutex;

        #endregion 变量域

        #region 字存域

        /// <summary>
        /// T2配置文件路径
        /// </summary>
        public string ConfigFile { get; private set; }

        /// <summary>
        /// T2配置对象
        /// </summary>
        public T2Configuration Configuration
        {
            // Reads the backing property, which LoadConfig, Init(config) and Disconnect replace or
            // clear.
            get { return _Configuration; }
        }

        /// <summary>
        /// T2配置对象
        /// </summary>
        public T2Configuration _Configuration { get; set; }

        /// <summary>
        /// T2远程地址
        /// </summary>
        public string RealAddress
        {
            get
            {
                // Before Init, or after Disconnect has cleared the connection, this reports an
                // empty string rather than calling into the SDK.
                if (Connection == null) { return string.Empty; }
                return Connection.GetRealAddress();
            }
        }

        /// <summary>
        /// T2本地地址
        /// </summary>
        public string SelfAddress
        {
            get
            {
                if (Connection == null) { return string.Empty; }
                return Connection.GetSelfAddress();
            }
        }

        /// <summary>
        /// T2本地物理MAC地址
        /// </summary>
        public string SelfMac
        {
            get
            {
                if (Connection == null) { return string.Empty; }
                return Connection.GetSelfMac();
            }
        }

        /// <summary>
        /// T2是否已经连接成功
        /// </summary>
        public bool IsConnected
        {
            // Tests bit value 32 of the SDK status: a status of 34 gives 34 & 32 = 32, so true,
            // while 16 gives 0, so false. With no connection the status is 0, so this is false.
            get { return (ConnectStatus & 32) != 0; }
        }

        /// <summary>
        /// T2当前连接状态
        /// </summary>
        public int ConnectStatus
        {
            get
            {
                // Returns 0 when no connection exists, so IsConnected is false in that case as
                // well.
                if (Connection == null) { return 0; }
                return Connection.GetStatus();
            }
        }

        /// <summary>
        /// T2是否已经初始化
        /// </summary>
        public bool Initialed
        {
            get { return initialed; }
        }

        /// <summary>
        ///T2连接关闭
        /// </summary>
        public event OnCloseEventHandler OnClose
        {
            // Lock-free subscribe: it combines the new handler with a snapshot of the field and
            // swaps it in only if the field still holds that snapshot. If another thread changed
            // the field in between, CompareExchange returns the newer value, which differs from
            // the snapshot, so the loop retries with it and no registration is lost.
            add
            {
                OnCloseEventHandler handler;
                OnCloseEventHandler oCloseEvent = onCloseHandler;

                do
                {
                    handler = oCloseEvent;
                    OnCloseEventHandler newHandler = (OnCloseEventHandler)Delegate.Combine(handler, value);
                    oCloseEvent = System.Threading.Interlocked
                        .CompareExchange<OnCloseEventHandler>(ref onCloseHandler, newHandler, handler);

                } while (oCloseEvent != handler);
            }
            // Same compare-and-swap retry as add, but builds the new list with Delegate.Remove;
            // removing a handler that is not present leaves the list unchanged.
            remove
            {
                OnCloseEventHandler handler;
                OnCloseEventHandler oCloseEvent = onCloseHandler;

                do
                {
                    handler = oCloseEvent;
                    OnCloseEventHandler newHandler = (OnCloseEventHandler)Delegate.Remove(handler, value);
                    oCloseEvent = System.Threading.Interlocked
                        .CompareExchange<OnCloseEventHandler>(ref onCloseHandler, newHandler, handler);

                } while (oCloseEvent != handler);
            }
        }

        /// <summary>
        /// 数据处理器
        /// </summary>
        public event OnReceivedEventHandler OnReceived
        {
            // Same compare-and-swap pattern as OnClose; these handlers are stored here, while
            // OnT2Received routes replies to per-packet callbacks or OnPublish instead.
            add
            {
                OnReceivedEventHandler handler;
                OnReceivedEventHandler oReceivedEvent = onReceivedHandler;

                do
                {
                    handler = oReceivedEvent;
                    OnReceivedEventHandler newHandler = (OnReceivedEventHandler)Delegate.Combine(handler, value);
                    oReceivedEvent = System.Threading.Interlocked
                        .CompareExchange<OnReceivedEventHandler>(ref onReceivedHandler, newHandler, handler);

                } while (oReceivedEvent != handler);
            }
            remove
            {
                OnReceivedEventHandler handler;
                OnReceivedEventHandler oReceivedEvent = onReceivedHandler;

                do
                {
                    handler = oReceivedEvent;
                    OnReceivedEventHandler newHandler = (OnReceivedEventHandler)Delegate.Remove(handler, value);
                    oReceivedEvent = System.Threading.Interlocked
                        .CompareExchange<OnReceivedEventHandler>(ref onReceivedHandler, newHandler, handler);

                } while (oReceivedEvent != handler);
            }
        }

        /// <summary>
        /// 发布数据回调
        /// </summary>
        public event OnRegisterEventHandler OnRegister
        {
            // Same compare-and-swap pattern; GetSubscriber attaches the subscriber's register
            // handler here, so the subscriber hears about registration events relayed by
            // OnT2Register.
            add
            {
                OnRegisterEventHandler handler;
                OnRegisterEventHandler oRegisterEvent = onRegisterHandler;

                do
                {
                    handler = oRegisterEvent;
                    OnRegisterEventHandler newHandler = (OnRegisterEventHandler)Delegate.Combine(handler, value);
                    oRegisterEvent = System.Threading.Interlocked
                        .CompareExchange<OnRegisterEventHandler>(ref onRegisterHandler, newHandler, handler);

                } while (oRegisterEvent != handler);
            }
            remove
            {
                OnRegisterEventHandler handler;
                OnRegisterEventHandler oRegisterEvent = onRegisterHandler;

                do
                {
                    handler = oRegisterEvent;
                    OnRegisterEventHandler newHandler = (OnRegisterEventHandler)Delegate.Remove(handler, value);
                    oRegisterEvent = System.Threading.Interlocked
                        .CompareExchange<OnRegisterEventHandler>(ref onRegisterHandler, newHandler, handler);

                } while (oRegisterEvent != handler);
            }
        }

        /// <summary>
        /// 心跳回调函数
        /// </summary>
        public event OnHeartCallEventHandler OnHeartCalled
        {
            // Same compare-and-swap pattern; GetSubscriber attaches the subscriber's heartbeat
            // handler here.
            add
            {
                OnHeartCallEventHandler handler;
                OnHeartCallEventHandler oHeartCallEvent = onHeartCallHandler;

                do
                {
                    handler = oHeartCallEvent;
                    OnHeartCallEventHandler newHandler = (OnHeartCallEventHandler)Delegate.Combine(handler, value);
                    oHeartCallEvent = System.Threading.Interlocked
                        .CompareExchange<OnHeartCallEventHandler>(ref onHeartCallHandler, newHandler, handler);

                } while (oHeartCallEvent != handler);
            }
            remove
            {
                OnHeartCallEventHandler handler;
                OnHeartCallEventHandler oHeartCallEvent = onHeartCallHandler;

                do
                {
                    handler = oHeartCallEvent;
                    OnHeartCallEventHandler newHandler = (OnHeartCallEventHandler)Delegate.Remove(handler, value);
                    oHeartCallEvent = System.Threading.Interlocked
                        .CompareExchange<OnHeartCallEventHandler>(ref onHeartCallHandler, newHandler, handler);

                } while (oHeartCallEvent != handler);
            }
        }


        /// <summary>
        /// 订阅数据推动
        /// </summary>
        public System.Action<object, IT2ESBMessage> OnPublish { get; set; }

        #endregion 字存域

        /// <summary>
        /// 构造函数
        /// </summary>
        public T2DataHandler() : base()
        {
            ConfigLock = new object();
            connectMutex = new System.Threading.Mutex();
            subscriberMutex = new System.Threading.Mutex();

            // The pools are static, so the first constructed handler creates them and every later
            // handler shares the same instances.
            if (t2HandlerPool == null) { t2HandlerPool = new ObjectPool<T2DataHandler>(); }
            if (msgPool == null) { msgPool = new ObjectPool<T2ESBMessage>(); }
            if (packerPool == null) { packerPool = new ObjectPool<T2Packer>(); }
            if (unpackerPool == null) { unpackerPool = new ObjectPool<T2UnPacker>(); }

            delegateContainer = new DelegateContainer();
            // Sets the container's MaxDelegateID before any AsyncSend draws packet IDs from it.
            delegateContainer.MaxDelegateID = 2147483646;
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~T2DataHandler()
        {
            // Finalisation goes through the same teardown as Dispose, which is Disconnect.
            Dispose();
        }

        /// <summary>
        /// 与T2服务器建立连接
        /// </summary>
        /// <exception cref="Prironor.Api.Ufx.Comm.T2Exception">
        /// 返回码小于0，调用失败,需要根据返回码分析错误原因
        /// </exception> 
        public void Connect(uint timeout = 10000)
        {
            // Holds connectMutex so Connect cannot interleave with Disconnect, which disposes the
            // connection under the same mutex.
            connectMutex.WaitOne();
            try
            {
                // Needs Init to have run first: Init builds Connection and CreateCallbackInstance
                // builds the callback registered here.
                int ret = Connection.Create2BizMsg(callback);
                if (ret != 0)
                {
                    string errorMsg = Connection.GetErrorMsg(ret);
                    throw new T2Exception(ret, errorMsg);
                }

                // Runs only if registering the callback returned 0. Any nonzero code is turned
                // into a T2Exception carrying the SDK's own error text.
                ret = Connection.Connect(timeout);
                if (ret != 0)
                {
                    string errorMsg = Connection.GetErrorMsg(ret);
                    throw new T2Exception(ret, errorMsg);
                }
            }
            finally
            {
                // Released in finally, so a thrown T2Exception does not leave the mutex held.
                connectMutex.ReleaseMutex();
            }
        }



        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Disconnect()
        {
            // The dispatcher is stopped and disposed first, before the subscriber and then the
            // connection are torn down in that order.
            if(snCallback!= null)
            {
                snCallback.Stop();
                snCallback.Dispose();
                snCallback = null;
            }

            // Disposes the subscriber under subscriberMutex so it cannot race with GetSubscriber
            // creating or using it.
            subscriberMutex.WaitOne();
            if (subscriber != null)
            {
                subscriber.Dispose();
                subscriber = null;
            }
            subscriberMutex.ReleaseMutex();

            connectMutex.WaitOne();
            // The configuration is disposed and cleared together with the connection, so a later
            // Connect or Clone needs a fresh Init.
            if (Connection != null)
            {
                Connection.Dispose();
                Configuration.Dispose();

                Connection = null;
                _Configuration = null;
            }
            connectMutex.ReleaseMutex();
        }

        /// <summary>
        /// 释放t2资源
        /// </summary>
        public void Dispose()
        {
            // Dispose does no more than Disconnect, so disposing twice finds every resource
            // already null and skips it.
            Disconnect();
        }

        /// <summary>
        /// 连接到指定的T2服务器
        /// </summary>
        /// <param name="configFile">配置文件路径</param>
        /// <param name="saveToFile">是否保存配置到新文件</param>
        public void Init(string configFile = "", bool saveToFile = false)
        {
            // Sets the flag read by Initialed before loading anything.
            initialed = true;
            // With a blank path nothing is loaded, so Configuration must already have been set or
            // the next read of mgrConfig has no object.
            if (!string.IsNullOrWhiteSpace(configFile))
            {
                LoadConfig(configFile);
                // Writes the configuration back to the same path it was just loaded from.
                if (saveToFile){SaveConfig(configFile);}
            }
            // Replaces any existing connection, then wires the callbacks; CreateCallbackInstance
            // keeps earlier callback objects if they already exist.
            CreateConnection(Configuration.mgrConfig);
            CreateCallbackInstance();
        }

        /// <summary>
        /// 连接到指定的T2服务器
        /// </summary>
        /// <param name="config">T2配置对象</param>
        /// <param name="saveFile">保存配置的文件路径</param>
        public void Init(T2Configuration config, string saveFile= "")
        {
            // Uses the given configuration object as it is, without loading a file, so ConfigFile
            // keeps whatever value it had before.
            _Configuration = config;
            if (!string.IsNullOrWhiteSpace(saveFile))
            {
                SaveConfig(saveFile);
            }
            CreateConnection(Configuration.mgrConfig);
            CreateCallbackInstance();
        }

        /// <summary>
        /// 加载T2配置文件
        /// <param name="configFile">配置文件路径</param>
        /// </summary>
        private void LoadConfig(string configFile)
        {
            string tipError = string.Empty;
            // Disposes any previous configuration before creating a new one, so repeated loads do
            // not leave an old SDK configuration open.
            if (Configuration != null)
            {
                Configuration.Dispose();
                _Configuration = null;
            }
            _Configuration = new T2Configuration();

            try
            {
                // A nonzero result from Load is logged, not thrown. Init then continues with the
                // configuration as Load left it.
                int code = Configuration.Load(configFile);
                if (code != 0)
                {
                    tipError = "配置文件加载失败";
                    NLogger.LogSysError(string.Format("系统配置文件丢失或无法找到,文件路径:{0}", code, tipError), "ApiT2");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from loading are logged as fatal and swallowed.
                NLogger.LogSysFatal(ex, "ApiT2");
            }
            // ConfigFile is recorded even when loading failed, and Clone later re-initialises
            // copies from this path.
            ConfigFile = configFile;
        }

        /// <summary>
        /// 保存T2配置，当需要T2配置时，使用此方法新弄个自己的T2令牌文件
        /// </summary>
        /// <param name="configFile">配置文件路径</param>
        private void SaveConfig(string configFile)
        {
            // An empty path writes nothing.
            if (!string.IsNullOrEmpty(configFile)) { Configuration.Save(configFile); }
        }

        #region T2连接

        /// <summary>
        /// 创建连接
        /// </summary>
        /// <param name="config">连接配置对象</param>
        public void CreateConnection(alnonex.t2sdk.CT2Configinterface config)
        {
            // Closes and disposes the old connection before building the new one, so only one
            // connection per handler is ever live.
            if (Connection != null)
            {
                Connection.Close();
                Connection.Dispose();
                Connection = null;
            }
            Connection = new CT2Connection(config);
        }

        /// <summary>
        /// 创建回调实例
        /// </summary>
        public void CreateCallbackInstance()
        {
            // The dispatcher is created once, named with the configuration's LoginName, and
            // started before its handlers are set.
            if (snCallback == null)
            {
                snCallback = new MessageDispatcher(_Configuration.LoginName);
                snCallback.Start();

                snCallback.SetReceivedHandler(OnT2Received);
                // The release handler returns each dispatched message to the shared message pool
                // once it has been handled.
                snCallback.SetReleaseHandler(OnMessageRelease);
            }

            if (callback == null)
            {
                callback = new T2Callback();
                // Gives the callback a reference back to this handler.
                callback.DataProcess = this;

                // Each handler is removed before it is added, so it is attached exactly once per
                // callback object.
                callback.OnCloseEvents -= OnT2Close;
                callback.OnCloseEvents += OnT2Close;

                callback.OnRegisterEvents -= OnT2Register;
                callback.OnRegisterEvents += OnT2Register;

                callback.OnReceivedEvents -= OnT2Received;
                callback.OnReceivedEvents += OnT2Received;

                callback.OnHeartCallEvents -= OnT2HeartCall;
                callback.OnHeartCallEvents += OnT2HeartCall;
            }
        }

        /// <summary>
        /// T2连接关闭
        /// </summary>
        private void OnT2Close(object sender, EventArgs e)
        {
            // Re-raises to subscribers with this handler, not the SDK callback, as the sender.
            onCloseHandler?.Invoke(this, e);
        }

        /// <summary>
        /// 数据处理器
        /// </summary>
        private void OnT2Register(object sender, EventArgs e)
        {
            // Re-raises to OnRegister subscribers with this handler as the sender.
            onRegisterHandler?.Invoke(this, e);
        }

        /// <summary>
        /// 发布数据推动
        /// </summary>
        private void OnT2Received(object sender, IT2ESBMessage e)
        {
            // Messages with function ID 620003 go only to OnPublish and never reach packet-ID
            // routing.
            if (e.FunctionID == 620003)
            {
                OnPublish?.Invoke(this, e);
                return;
            }

            string packetID = e.PacketID.ToString();
            if (packetID.Length == 0)
            {
                return;
            }
            // Looks up the callback that AsyncSend stored under this packet ID, passing the flag
            // true to the container.
            var handle = delegateContainer.GetOnReceivedCallbackHandler(packetID, true);
            if (handle != null)
            {
                var ev = handle as OnReceivedEventHandler;
                // Exceptions thrown by the caller's reply callback are logged and swallowed, so
                // they do not propagate back to whoever delivered the message.
                try
                {
                    ev(this, e);
                }
                catch (Exception ex)
                {
                    NLogger.LogSysFatal(ex, "T2DataHandler-OnReceived");
                }
            }
        }


        /// <summary>
        /// 心跳回调
        /// </summary>
        private void OnT2HeartCall(object sender)
        {
            // Unlike the other relays, this passes the original sender through unchanged.
            onHeartCallHandler?.Invoke(sender);
        }

        #endregion  T2连接

        #region 数据请求

        /// <summary>
        /// 连接到指定的T2服务器
        /// </summary>
        /// <param name="timeout">超时时间</param>
        public void ReConnect(uint timeout = 10000)
        {
            // With no connection, ret is null and nothing is attempted or logged.
            int? ret = Connection?.Connect(timeout);
            // Failures are logged, not thrown, unlike Connect; the existing connection and
            // callback registration are reused.
            if (ret != 0 && Connection !=null)
            {
                // The null fallback of -1 only matters if ret is null, which this branch excludes
                // because Connection is non-null.
                var err  = Connection.GetErrorMsg(ret??-1);
                NLogger.LogSysError(string.Format("连接到指定的T2服务器失败,errockCode:{0},err:{1}", ret, err), "T2DataHandler-ReConnect");
            }
        }

        /// <summary>
        /// 同步数据请求
        /// </summary>
        /// <param name="esbmsg">请求ESBMsg</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        /// <param name="timeout">超时时间(接收方处理超时时间)</param>
        /// <exception cref="Prironor.Api.Ufx.Comm.T2Exception">
        /// 返回码小于0，调用失败,需要根据返回码分析错误原因
        /// </exception> 
        public void SyncSend(ref IT2ESBMessage esbmsg, uint timeout = 10000)
        {
            CT2BizMessage bizMessage = esbmsg.BizMsg;
            int revout;
            // Only the send is done under ConfigLock, so concurrent senders on one handler are
            // serialised while the blocking receive is not.
            lock (ConfigLock)
            {
                // A non-negative return is the handle for this request. For example, a return of 5
                // is passed as the first argument to RecvBizMsg so it waits for the matching
                // reply.
                revout = Connection.SendBizMsg(bizMessage, 0);
            }
            if (revout < 0)
            {
                throw new T2Exception(revout, "发送业务报文失败");
            }

            // The receive waits up to the caller's timeout.
            revout = Connection.RecvBizMsg(revout, out bizMessage, (int)timeout, 0);
            if (revout < 0)
            {
                throw new T2Exception(revout, "接收业务报文失败");
            }
            // The caller's reference is replaced with a new message wrapping the reply, so the
            // request object passed in is no longer what esbmsg points to.
            esbmsg = new T2ESBMessage(bizMessage);
        }

        /// <summary>
        /// 异步发送数据
        /// </summary>
        /// <param name="esbmsg">数据esbmsg</param>
        /// <param name="callback">应答回调</param>
        /// <exception cref="Prironor.Api.Ufx.Comm.T2Exception">
        /// 返回码小于0时，调用失败,需要根据返回码分析错误原因
        /// </exception>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        public void AsyncSend(IT2ESBMessage esbmsg, OnReceivedEventHandler callback)
        {
            CT2BizMessage bizMessage = esbmsg.BizMsg;
            // A packet ID is drawn and the callback stored only when a callback is given, and this
            // happens before sending so OnT2Received can find it when the reply arrives.
            if (callback != null)
            {
                int packetId = delegateContainer.GetDlgID();
                esbmsg.PacketID = packetId;
                delegateContainer.AddOnReceivedCallbackHandler(packetId.ToString(), callback);
            }

            int ret = 0;
            lock (ConfigLock)
            {
                // Sends with flag 1, where SyncSend uses 0, and does not wait for a reply.
                ret = Connection.SendBizMsg(bizMessage, 1);
            }
            if (ret < 0)
            {
                // The exception text carries the function and packet IDs, so a failed send can be
                // matched to the stored callback.
                throw new T2Exception(ret, "Function" + esbmsg.FunctionID + "_PacketID" + esbmsg.PacketID);
            }
        }
        #endregion  数据请求

        #region 订阅数据

        /// <summary>
        /// Creates this handler's single subscriber wrapper on first call and, when the wrapper
        /// reports IsTicked, binds a new SDK subscriber to it through the connection.
        /// </summary>
        public IMC2Subscriber GetSubscriber(string name, int iTimeOut, int iInitRecvQLen, int iStepRecvQLen)
        {
            subscriberMutex.WaitOne();
            try
            {
                // The wrapper name is the given name plus the current tick count, and it is
                // created only once per handler. Later calls reuse it whatever name they pass.
                if (subscriber == null)
                {
                    DateTime dtNow = DateTime.Now;
                    string random = name + dtNow.Ticks.ToString();
                    T2SubCallback subCb = new T2SubCallback();
                    subscriber = new MC2Subscriber(random, subCb);

                    // Hooks the wrapper to this handler's register and heartbeat events so it
                    // receives what OnT2Register and OnT2HeartCall relay.
                    OnRegister += subscriber.OnT2RegisterEventHandler;
                    OnHeartCalled += subscriber.OnT2HeartCallEventHandler;
                }

                if (subscriber.IsTicked)
                {
                    Connection.GetStatus();
                    // Uses the caller's name, timeout and queue lengths, not the tick-suffixed
                    // wrapper name.
                    alnonex.mcapi.CT2SubscribeInterface sub = Connection.NewSubscriber(subscriber.SubCallback, name, iTimeOut, iInitRecvQLen, iStepRecvQLen);
                    // A null result becomes a T2Exception with code 10803 and the SDK's last
                    // subscription error.
                    if (sub == null)
                    {
                        var errorCode = 10803;
                        var errMsg = Connection.GetMCLastError();
                        var strErrMsg = string.Format("[{0}]'订阅者创建失败.错误信息:{1},{2}", "调用接口:CMCAPI->NewSubscriber", errorCode, errMsg);
                        throw new T2Exception(errorCode, strErrMsg);
                    }
                    subscriber.SetSubscribe(sub);
                }
            }
            finally
            {
                // The mutex is released before returning, so the returned wrapper is used outside
                // the lock.
                subscriberMutex.ReleaseMutex();
            }
            return subscriber;
        }
        #endregion 订阅数据
        #region ErrorMsg
        /// <summary>
        /// 获取报错
        /// </summary>
        /// <param name="ErrorCode">错误码</param>
        /// <returns></returns>
        public string GetErrorMsg(int ErrorCode)
        {
            // Delegates to the live connection, so it needs Init to have created one.
            return Connection.GetErrorMsg(ErrorCode);
        }

        /// <summary>
        /// 获取订阅最后一次错误信息
        /// </summary>
        public string GetMCLastError()
        {
            // Also reads from the live connection, which must exist.
            return Connection.GetMCLastError();
        }
        #endregion ErrorMsg
        #region Clone
        /// <summary>
        /// 复制当前T2DataHandler
        /// </summary>
        /// <param name="timeout">复制超时时间</param> 
        /// <exception cref="Prironor.Api.Ufx.Comm.T2Exception">
        /// 当返回码小于0时，调用失败,需要根据返回码分析错误原因
        /// </exception>
        public IT2DataHandler Clone(uint timeout = 10000)
        {
            string note = "T2DataHandler-Clone方法";
            NLogger.LogSysInfo(string.Format("复制新的T2DataHandler连接,超时时间(ms):{0}", timeout), note);

            // The copy is built with the parameterless constructor and then initialised from the
            // same configuration file, which creates its Connection and callback before Connect.
            T2DataHandler newDataHandler = new T2DataHandler();
            try
            {
                // The copy reads ConfigFile, which only LoadConfig sets. Connect runs only after
                // Init has built the copy's connection and callback.
                newDataHandler.Init(ConfigFile);
                newDataHandler.Connect(timeout);
            }
            catch (Exception ex)
            {
                // On any failure the half-built copy is disposed, closing its connection, before
                // the exception is rethrown.
                newDataHandler.Dispose();
                throw ex;
            }
            return newDataHandler;
        }
        #endregion Clone
        #region  对象池及清理函数

        #region  对象池

        /// <summary>
        /// T2DataHandler对象池
        /// </summary>
        private static ObjectPool<T2DataHandler> t2HandlerPool = null;

        /// <summary>
        /// 消息处理完成后回收消息对象
        /// </summary>
        private void OnMessageRelease(object objActiveX, IT2ESBMessage esbmsg)
        {
            // Called by the dispatcher through SetReleaseHandler; null messages are ignored.
            if (esbmsg != null)
            {
                ReleaseT2Esbmsg(esbmsg);
            }
        }


        /// <summary>
        /// 获取T2DataHandler对象
        /// </summary>
        /// <returns>T2DataHandler对象</returns>
        public IT2DataHandler GetT2DataHandler(uint timeout = 10000)
        {
            // Prefers a pooled handler; only when the pool returns null is a new, connected copy
            // built through Clone.
            T2DataHandler dataHandler = t2HandlerPool.Get(0);
            if (dataHandler != null) { return dataHandler; }
            return Clone(timeout);
        }


        /// <summary>
        /// 释放T2DataHandler对象
        /// </summary>
        /// <param name="t2"></param>
        public void ReleaseT2DataHandler(IT2DataHandler t2)
        {
            // The cast requires the concrete T2DataHandler type; returned handlers stay connected
            // in the shared pool for the next GetT2DataHandler.
            t2HandlerPool.Put((T2DataHandler)t2);
        }
        #endregion 对象池

        #region Esbmsg管理

        /// <summary>
        /// 消息对象池
        /// </summary>
        private static ObjectPool<T2ESBMessage> msgPool = null;

        /// <summary>
        /// 获取IT2ESBMessage对象
        /// </summary>
        /// <returns></returns>
        public IT2ESBMessage GetT2Esbmsg(int functionNo = 0, int systemNo = -1,
                    int subSystemNo = -1, int branchNo = -1, int companyNo = -1)
        {
            // Reuses a pooled message, which ReleaseT2Esbmsg reset before pooling, or creates a
            // new one.
            T2ESBMessage msg = msgPool.Get(0);
            if (msg == null) { msg = new T2ESBMessage(); }

            // Only the function ID is always set. For example, GetT2Esbmsg(100) leaves SystemNo
            // and the other numbers as the message already holds them, because their -1 defaults
            // fail the >= 0 tests.
            msg.FunctionID = functionNo;
            if (systemNo >= 0) { msg.SystemNo = systemNo; }
            if (subSystemNo >= 0) { msg.SubSystemNo = subSystemNo; }
            if (branchNo >= 0) { msg.BranchNo = branchNo; }
            if (companyNo >= 0) { msg.CompanyNo = companyNo; }

            return msg;
        }
        /// <summary>
        /// 释放IT2ESBMessage对象
        /// </summary>
        /// <param name="esbmsg"></param>
        public void ReleaseT2Esbmsg(IT2ESBMessage esbmsg)
        {
            if (esbmsg != null)
            {
                // Resets the message before pooling so the next GetT2Esbmsg does not see this
                // message's contents; the cast requires a concrete T2ESBMessage.
                esbmsg.ReSet();
                msgPool.Put((T2ESBMessage)esbmsg);
            }
        }
        #endregion Esbmsg管理

        #region Pack管理

        /// <summary>
        /// IT2Packer对应IBizMessage对象池
        /// </summary>
        private static ObjectPool<T2Packer> packerPool = null;

        /// <summary>
        /// 获取IT2Packer对象
        /// </summary>
        /// <returns></returns>
        public IT2Packer GetT2Packer()
        {
            T2Packer packer = packerPool.Get(0);
            if (packer != null) { return packer; }
            // A new packer is created only when the shared pool returns none.
            return new T2Packer(2);
        }

        /// <summary>
        /// 获取IT2Packer对象
        /// </summary>
        /// <returns></returns>
        public IT2Packer GetT2Packer(int packerVersion)
        {
            // The version argument is ignored and the parameterless overload's pool-or-new path is
            // used.
            return GetT2Packer();
        }

        /// <summary>
        /// 释放IT2Packer对象
        /// </summary>
        /// <param name="packer"></param>
        public void ReleaseT2Packer(IT2Packer packer)
        {
            if (packer != null)
            {
                // Null is ignored; anything else must be a concrete T2Packer for the cast.
                packerPool.Put((T2Packer)packer);
            }
        }
        #endregion Pack管理

        #region UnPack管理

        /// <summary>
        /// IT2UnPacker对应IBizMessage对象池
        /// </summary>
        private static ObjectPool<T2UnPacker> unpackerPool = null;

        /// <summary>
        /// 获取IT2UnPacker对象
        /// </summary>
        public IT2UnPacker GetT2UnPacker()
        {
            // Forwards through the versioned overload, which in turn asks for an unpacker with a
            // null buffer.
            return GetT2UnPacker(2);
        }

        /// <summary>
        /// 获取IT2UnPacker对象
        /// </summary>
        public IT2UnPacker GetT2UnPacker(int packerVersion)
        {
            // The version argument is ignored; a null buffer is passed to the buffer overload.
            return GetT2UnPacker((byte[])null);
        }

        /// <summary>
        /// 获取IT2UnPacker对象
        /// </summary>
        public IT2UnPacker GetT2UnPacker(byte[] buffer)
        {
            T2UnPacker unpacker = null;
            unpacker = unpackerPool.Get(0);
            // A pooled unpacker is reopened on the given buffer before reuse; otherwise a new one
            // is built on it.
            if (unpacker != null) { unpacker.Open(buffer); return unpacker; }
            return new T2UnPacker(buffer);
        }
        /// <summary>
        /// 释放IT2UnPacker对象
        /// </summary>
        /// <param name="unpacker"></param>
        public void ReleaseT2UnPacker(IT2UnPacker unpacker)
        {
            // Null is ignored; anything else must be a concrete T2UnPacker for the cast.
            if (unpacker != null) { unpackerPool.Put((T2UnPacker)unpacker); }
        }
        #endregion 释放IT2UnPacker管理

        #endregion  对象池及清理函数
    }
}
