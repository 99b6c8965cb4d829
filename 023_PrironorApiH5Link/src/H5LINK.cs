/*
 * Wraps one market-data session of the SDK. Either constructor builds the adapter, fills session
 * options from a ServerConfig or an XML file, adds the server address and calls Start. Start
 * creates the session, hooks its events, starts it, and launches a background thread that resends
 * a 1003 heartbeat every five seconds. Each RequestNNNN method creates a message with that
 * function number, copies fields from its request model into numbered items and groups, and sends
 * it through SendMsg. Typed callbacks are first registered with the shared Answer object under a
 * generated id written into the message head, and every received message is handed to
 * Answer.dealList. Login data, server address and the start callback are static, so all instances
 * share and overwrite them.
 */
using System;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Common;
using Alnonex.H5.SDK;
using System.Xml;
using System.IO;
using Prironor.Log;

namespace Prironor.Api.H5Link
{

    /// <summary>
    /// 连接登录成功后的回调：在Start事件里调用。
    /// </summary>
    public delegate void OnH5Error();

    /// <summary>
    /// 行情服务器连接及请求封装
    /// </summary>
    public class CH5Link : IDisposable
    {
        /// <summary>
        /// 全局的H5Sdk全局适配器接口，主要用于创建session相关选项。
        /// </summary>
        private IH5SdkAdapter adapter;

        /// <summary>
        /// session选项，保存了用户信息、服务器地址等。
        /// </summary>
        private ISessionOptions sessionOptions;

        /// <summary>
        /// session，通过session可以发送行情请求、注册行情事件回调函数。
        /// </summary>
        private ISession session;

        /// <summary>
        /// 响应对象的处理工具类
        /// </summary>
        private Answer ans;

        /// <summary>
        /// 心跳发送线程
        /// </summary>
        private System.Threading.Thread heartSenderThread;

        /// <summary>
        /// 心跳的毫秒数时间间隔
        /// </summary>
        private int heartMsecs = 5000;
        /// <summary>
        /// 心跳发送线程的开关
        /// </summary>
        private bool heartSenderSwitch = true;

        /// <summary>
        /// 随机数
        /// </summary>
        private Random random = new Random();

        /// <summary>
        /// 操作员账号
        /// </summary>
        private static string hsUserName = "";
        /// <summary>
        /// 操作员密码
        /// </summary>
        private static string hsPassWord = "";
        /// <summary>
        /// 心跳超时时间
        /// </summary>
        private static int hsTimeOut = 30;
        /// <summary>
        /// 行情服务器地址
        /// </summary>
        private static string ip = "";
        /// <summary>
        /// 行情服务器端口
        /// </summary>
        private static ushort port = 0;

        /// <summary>
        /// 连接成功回调
        /// </summary>
        private static OnH5Error _errorCallBack;

        /// <summary>
        /// 连接成功回调
        /// </summary>
        public static OnH5Error ErrorCallBack
        {
            // ErrorCallBack is static, so setting it from any instance replaces the single
            // callback that handleStart invokes for every instance after a successful connect and
            // logon. Both constructors already call Start. A start event raised before this
            // assignment finds the field null and skips the call.
            set
            {
                _errorCallBack = value;
            }
            get
            {
                // Returns the shared callback. handleStart reads it twice, once to test for null
                // and once to invoke it.
                return _errorCallBack;
            }
        }


        /// <summary>
        /// 接口初始化，连接服务器配置中的行情服务器
        /// </summary>
        /// <param name="conf">服务器配置，IP格式为 地址:端口</param>
        public CH5Link(string appKey, string appSecret, ServerConfig conf)
        {
            // Every step runs inside one try, so a failure anywhere is only logged and the
            // constructor still returns normally. That covers SDK creation, a conf.IP without a
            // colon, or a port that does not parse. The caller sees no exception in these cases.
            try
            {
                // The adapter is created first because both the session options and the session
                // itself are obtained from it.
                this.adapter = H5SDK.CreateH5SdkAdapter(appKey, appSecret, "1.1", "1.0", false);
                adapter.SetH5SdkParamPath("../Param");

                // ans must exist before Start. hanleReceive forwards every received message to it,
                // and the Request methods register their callbacks and push handlers in it.
                this.ans = new Answer();
                // The heartbeat thread is only created here, and Start launches it once the
                // session exists, since runHeartSender's first action is session.CreateMessage.
                // Marking it as a background thread means it does not keep the process alive after
                // all foreground threads end.
                this.heartSenderThread = new System.Threading.Thread(new System.Threading.ThreadStart(runHeartSender));
                this.heartSenderThread.IsBackground = true;

                // Uses the static user name, password and timeout. In this constructor they keep
                // their defaults (empty strings and 30) unless an earlier run of the file-based
                // constructor in the same process already replaced them.
                this.setSessionOptions(hsUserName, hsPassWord, hsTimeOut);

                // conf.IP must have the form host:port. For "host:9100" the split gives ip "host"
                // and port 9100. Without a colon, ipandport[1] throws IndexOutOfRangeException,
                // which the catch below logs, and the session is never started.
                string[] ipandport = conf.IP.Split(':');
                ip = ipandport[0];
                // Convert.ToUInt16 throws FormatException for non-numeric text and
                // OverflowException for values outside 0 to 65535. The parsed values land in
                // static fields shared with every other instance, replacing anything read from a
                // file before.
                port = Convert.ToUInt16(ipandport[1]);

                // AddConnect must come after setSessionOptions, because it writes into the
                // sessionOptions object created there. It must come before Start, because Start
                // builds the session from those options.
                this.AddConnect(ip, port);
                this.Start();
            }
            catch (Exception e)
            {
                // Only the exception message is logged here, not its stack trace or type.
                LogError(e.Message);
            }
        }

        /// <summary>
        /// 接口初始化，连接配置文件中的行情服务器
        /// </summary>
        /// <param name="path">配置文件路径</param>
        public CH5Link(string appKey, string appSecret, string path)
        {
            // Setting XmlResolver to null keeps XmlDocument from resolving external resources such
            // as DTDs or external entities referenced by the file while it loads.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // A missing file is not treated as an error. The whole XML block is skipped, and the
            // static login and address fields keep their previous values: the defaults (empty
            // strings, 30, port 0) unless something set them earlier.
            if (File.Exists(path))
            {
                // doc.Load runs outside the try below. Malformed XML therefore throws XmlException
                // out of the constructor instead of being logged.
                doc.Load(path);
                // GetElementsByTagName searches all descendants, so LoginInfo may sit at any
                // depth. With several LoginInfo elements each iteration overwrites the same static
                // fields, and the last one wins. Tag names are matched case-sensitively, including
                // the lowercase port.
                foreach (XmlNode item in doc.DocumentElement.GetElementsByTagName("LoginInfo"))
                {
                    // Each lookup is scoped to the current LoginInfo element, but still finds
                    // nested descendants, and only the first match of each name is used.
                    XmlNodeList xlUserNameList = ((XmlElement)item).GetElementsByTagName("UserName");
                    XmlNodeList xlPasswordList = ((XmlElement)item).GetElementsByTagName("Password");
                    XmlNodeList xlTimeOutList = ((XmlElement)item).GetElementsByTagName("TimeOut");
                    XmlNodeList xlipList = ((XmlElement)item).GetElementsByTagName("IP");
                    XmlNodeList xlportList = ((XmlElement)item).GetElementsByTagName("port");
                    // UserName and Password are optional. When the element is absent the field
                    // becomes an empty string rather than keeping an older value.
                    if (xlUserNameList == null || xlUserNameList.Count == 0)
                    {
                        hsUserName = "";
                    }
                    else
                        hsUserName = xlUserNameList[0].InnerText;

                    if (xlPasswordList == null || xlPasswordList.Count == 0)
                    {
                        hsPassWord = "";
                    }
                    else
                        hsPassWord = xlPasswordList[0].InnerText;

                    // TimeOut, IP and port are required. The XmlNodeList indexer returns null for
                    // an index past the end, so a missing element throws NullReferenceException. A
                    // non-numeric value throws from Convert. None of this is inside a try, so the
                    // constructor throws.
                    hsTimeOut = Convert.ToInt32(xlTimeOutList[0].InnerText);

                    // The IP text is taken as it stands, with no trimming or validation.
                    // Surrounding whitespace in the element is therefore passed on to the session
                    // options.
                    ip = xlipList[0].InnerText;
                    // For example <port>9100</port> gives port 9100, while a value above 65535
                    // throws OverflowException out of the constructor.
                    port = Convert.ToUInt16(xlportList[0].InnerText);
                }
            }

            // From here the steps match the ServerConfig constructor. The difference is that ip
            // and port come straight from the static fields, so without a file they are whatever
            // those statics held.
            try
            {
                this.adapter = H5SDK.CreateH5SdkAdapter(appKey, appSecret, "1.1", "1.0", false);
                adapter.SetH5SdkParamPath("../Param");

                this.ans = new Answer();
                this.heartSenderThread = new System.Threading.Thread(new System.Threading.ThreadStart(runHeartSender));
                this.heartSenderThread.IsBackground = true;

                // The credentials read above go into the session options and also stay in the
                // static fields, where handleCore reuses them to log on again.
                this.setSessionOptions(hsUserName, hsPassWord, hsTimeOut);
                this.AddConnect(ip, port);
                // Start is the last step. After it returns, the session is running and the
                // heartbeat thread is already sending.
                this.Start();
            }
            catch (Exception e)
            {
                LogError(e.Message);
            }
        }


        /// <summary>
        /// 析构时调用Dispose方法
        /// </summary>
        ~CH5Link()
        {
            // The finalizer releases the same things that Dispose does.
            this.Dispose();
        }


        /// <summary>
        /// 心跳发送线程：按心跳间隔循环发送1003心跳请求。
        /// </summary>
        private void runHeartSender()
        {
            // Runs on the heartbeat thread started at the end of Start, so session is already set.
            // A single 1003 message is built once, nothing is filled into it here, and the same
            // object is sent on every pass.
            IHsCommMessage sender = this.session.CreateMessage(3, 1003);

            // heartSenderSwitch is tested before each send, and Dispose clears it. The thread then
            // ends within one sleep of heartMsecs (5000 ms by default). If the flag is cleared
            // between the test and the send, one further send can still happen.
            while (this.heartSenderSwitch)
            {
                // Request1003 routes through SendMsg, whose catch logs send failures. A broken
                // connection therefore does not end the loop, and heartbeats keep being attempted
                // at every interval.
                this.Request1003(sender);
                System.Threading.Thread.Sleep(this.heartMsecs);
            }
        }

        /// <summary>
        /// 设置行情服务器的session属性
        /// </summary>
        /// <param name="UserName">操作员账号</param>
        /// <param name="PassWord">操作员密码</param>
        /// <param name="TimeOut">行情服务器的timeout</param>
        public bool setSessionOptions(string UserName, string PassWord, int TimeOut)
        {
            // Each call replaces sessionOptions with a fresh object from the adapter. AddConnect
            // therefore has to run after it, and Start after both, or the session is built from
            // options without the intended server.
            try
            {
                this.sessionOptions = this.adapter.CreateSessionOptions();
                // UserName, Password and HeartbeatTimeout are copied from the arguments as given.
                // Empty strings are accepted and passed on unchanged.
                this.sessionOptions.UserName = UserName;
                this.sessionOptions.Password = PassWord;
                this.sessionOptions.HeartbeatTimeout = TimeOut;
            }
            catch (Exception e)
            {
                // Failures are logged with the full exception and reported as false. Both
                // constructors go on to AddConnect and Start whatever this returns.
                NLogger.LogSysError(e, "");

                return false;
            }

            return true;
        }

        /**
        @fn
        @brief
        	添加连接,设置服务器地址和端口
        @param string ip：服务器地址
        @param ushort port：服务器端口
        */
        public void AddConnect(string ip, ushort port)
        {
            // Address and port both go into index 0 of the options, which is the index
            // SwitchConnect refers to. There is no try here, so an exception reaches the caller;
            // in the constructors that is their catch.
            this.sessionOptions.SetServerIp(ip, 0);
            this.sessionOptions.SetServerPort(port, 0);
        }

        /**
        @fn
        @brief
        启动通信，该方法不会阻塞当前线程
        */
        public void Start()
        {
            // Builds the session from sessionOptions as they are at this moment. The new session
            // replaces any earlier one in the field without being disposed by this method.
            this.session = this.adapter.CreateSession(this.sessionOptions);

            // Handlers are attached before StartAllSessions, so start, core, error and close
            // events from the first connection attempt are received. All of them except
            // hanleReceive are static, and hanleReceive is an instance method because it needs
            // this object's Answer.
            this.session.OnCloseEvent += handleClose;
            this.session.OnStartEvent += handleStart;
            this.session.OnErrorEvent += handleError;
            this.session.OnCoreEvent += handleCore;
            this.session.OnReceivedEvent += hanleReceive;

            // Connection results do not come back from this call. They arrive later through
            // handleStart, handleCore, handleError and handleClose.
            this.adapter.StartAllSessions(false);

            // The heartbeat thread starts last, after session is assigned, because runHeartSender
            // begins with session.CreateMessage. Calling Start a second time throws
            // ThreadStateException here, since a thread object can only be started once.
            this.heartSenderThread.Start();
        }

        /**
        @fn
        @brief
        	切换连接，先断开原来连接后重新连接服务器，同一个时刻只有一个连接。
        @param int index：连接 id（连接列表索引）
        */
        public void SwitchConnect(int index)
        {
            try
            {
                // index refers to the server slots of the session options, and AddConnect fills
                // only slot 0. Any exception is logged with its stack trace and not rethrown, so
                // the caller gets no sign that the switch failed.
                this.session.SwitchConnectIndex(index);
            }
            catch (Exception ex)
            {
                NLogger.LogBusiError("超时请求！请查看网络设置" + ex.StackTrace, "");
            }

        }

        /**
        @fn
        @brief
        	发送行情请求，需要先创建请求消息，设置请求参数后调用此方法，进行发送。
        @param IHsCommMessage msg：行情请求
        */
        public void SendMsg(IHsCommMessage msg)
        {
            try
            {
                // Every Request method and the heartbeat send through this one call. Any
                // exception, including one from a null session, is logged here and not rethrown,
                // so the callers' own catch blocks never see send failures.
                this.session.AsyncSend(msg);
            }
            catch (Exception ex)
            {
                NLogger.LogBusiError("超时请求！请查看网络设置" + ex.Message, "");
            }
        }
        


        /**
        @fn
        @brief
        	连接建立事件回调，连接并登录成功时调用ErrorCallBack。
        @param ISession session：session句柄
        */
        private static void handleStart(ISession session, SessionExtra extra = null)
        {
            
            // Static, so it serves the sessions of all instances alike. Success requires both
            // Connected and Logon, and only then is the shared ErrorCallBack run, acting as the
            // connected-and-logged-on notification.
            if (session.Connected && session.Logon)
            {
                NLogger.LogBusiInfo("连接成功！", "");
                if (ErrorCallBack != null)
                    ErrorCallBack();

            }
            else
            {
                // Any other state is only logged. The callback is not called, and no reconnect is
                // triggered from here.
                NLogger.LogBusiError( "连接失败", "");
            }
        }

        //连接核心事件回调 
        private static void handleCore(ISession session)
        {

            // The message is logged on every core event, before the state is checked. If the
            // transport is still connected, only logon is retried, using the static hsUserName and
            // hsPassWord last read from a config file or the empty defaults. Otherwise
            // AsyncConnect starts a new connection attempt.
            NLogger.LogBusiError("连接出错，如果需要自动重连服务，请调用asyncConnect（），如果需要重新登录，请使用 LoginByUserID（），LoginByUser（）方法。", "");

            if (session.Connected)
            {
                session.LoginByUser(hsUserName, hsPassWord, null);
            }
            else
            {
                session.AsyncConnect();
            }
        }


        /// <summary>
        /// session出错回调，记录错误日志
        /// </summary>
        /// <param name="session">对应session</param>
        /// <param name="error">错误码</param>
        private static void handleError(ISession session, H5SDK.ErrorCode error)
        {
            // Only logs the error code. Reconnecting or logging on again is left to handleCore.
            NLogger.LogBusiError("连接出错！" + error, "");
        }

        //连接断开事件回调
        private static void handleClose(ISession session, H5SDK.ErrorCode error)
        {
            // Only logs the close with its error code. The heartbeat thread keeps running and its
            // sends go on being logged by SendMsg.
            NLogger.LogBusiError("连接已断开" + error.ToString(), "");
        }


        private void hanleReceive(ISession session, IHsCommMessage message)
        {
            // Every non-null message is handed to Answer.dealList, whether it answers a request or
            // is a pushed update. ans holds both the callbacks stored by AddResponseAction and the
            // respon300x push handlers set by the 400x subscriptions. Null messages are dropped
            // silently.
            if (message != null)
            {
                ans.dealList(message);
            }
        }

        /// <summary>
        /// 行情查询：请求0
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request0(Req0 ptr, Action<object> obj = null)
        {
            // Registers no callback and never reads obj, so no response handler is stored for this
            // request. Body item 7 carries user_key here, which is separate from head item 7,
            // where AddResponseAction writes its id in other requests.
            try
            {
                IHsCommMessage hh = session.CreateMessage(3, 0);
                // error_no and error_info go into items 19 and 20. Request1008 sends values with
                // the same names in items 20016 and 20017.
                hh.GetItem(19).SetInt32(ptr.error_no);
                hh.GetItem(20).SetString(ptr.error_info);
                hh.GetItem(7).SetString(ptr.user_key);
                SendMsg(hh);
                // The message is disposed as soon as SendMsg returns. Because SendMsg swallows its
                // own exceptions, this line runs even when sending failed.
                hh.Dispose();
                hh = null;
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            // Returns true on every path, including after an exception was caught and logged.
            return true;
        }


        /// <summary>
        /// 行情查询：请求1001，是请求行情服务器连接。此方法一般发往连接行情服务器。
        ///传入数据包括app_key,user_info,sdk_version
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request1001(Req1001 ptr, Action<Rsp1001, bool> obj = null)
        {
            try
            {
                // Without a callback nothing is built or sent and false is returned, which is the
                // only false result of this method. With a callback, true is returned even when
                // building or sending threw and the exception was only logged.
                if (obj == null)
                    return false;
                // Function number 1001. The first argument is the same for every message this
                // class creates.
                IHsCommMessage hh = session.CreateMessage(3, 1001);
                try
                {
                    // The wrapper converts the raw response with as. A response object of another
                    // type therefore reaches obj as null, and the caller must check for that.
                    // isEnd is passed on unchanged.
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp1001 model = input as Rsp1001;
                        obj(model, isEnd);
                    });
                    // The callback is registered before the fields are filled and before sending.
                    // It is already stored in Answer by the time any reply can arrive.
                    AddResponseAction(hh, rsp);
                    // user_info, sdk_version and app_key go into items 20123, 20005 and 20124.
                    // Request1005 and Request1007 fill the same three items the same way.
                    hh.GetItem(20123).SetString(ptr.user_info);
                    hh.GetItem(20005).SetInt32(ptr.sdk_version);
                    hh.GetItem(20124).SetString(ptr.app_key);
                    SendMsg(hh);
                    // Disposal happens inside the inner try. If any item setter throws, the
                    // message is neither sent nor disposed here, while its callback stays
                    // registered in Answer.
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求1002，是请求退出行情服务器。此方法一般用于退出行情服务器。
        ///可传入参数包括quit_reason，客户端退出原因(用于统计退出率高原因) 
        ///0：未知原因，1：网络原因（如：当前无网络)，2：用户主动按键，3：外部dll调用者主动退出等
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request1002(Req1002 ptr, Action<object, bool> obj = null)
        {
            try
            {
                // No callback is registered and obj is never read. Only quit_reason is sent, as a
                // string in item 20053.
                IHsCommMessage ll = session.CreateMessage(3, 1002);
                ll.GetItem(20053).SetString(ptr.quit_reason);
                SendMsg(ll);
                ll.Dispose();
                ll = null;
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求1003，是请求心跳请求。此方法一般用于发给行情服务器的心跳。
        /// </summary>
        /// <param name="mes">心跳消息</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        private bool Request1003(IHsCommMessage mes, Action<object> obj = null)
        {
            try
            {
                // obj is never read. The caller runHeartSender reuses one message for all
                // heartbeats, so unlike the other Request methods this one does not dispose what
                // it sends.
                this.SendMsg(mes);
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求1004，是请求行情服务器推送版本号差异，用户连到行情服务器上后，行情服务器会通知客户端执行哪些操作。此方法一般发往行情服务器。
        /// </summary>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request1004(Action<Rsp1004, bool> obj = null)
        {
            try
            {
                // Returns false only when no callback is given. Otherwise it returns true whether
                // or not building or sending threw.
                if (obj == null)
                    return false;
                // The body gets no fields. Only the head id written by AddResponseAction is set
                // before sending.
                IHsCommMessage hh = session.CreateMessage(3, 1004);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp1004 model = input as Rsp1004;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError( ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求1005，是拉取配置文件。此方法一般请求配置文件，如文章列表、市场列表等
        /// 
        /// 可传入参数包括app_key,user_info,sdk_version
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request1005(Req1005 ptr, Action<Rsp1005, bool> obj = null)
        {
            try
            {
                // Same layout as Request1001 under function 1005: a registered callback, then
                // items 20123, 20005 and 20124 from ptr.
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 1005);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp1005 model = input as Rsp1005;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    hh.GetItem(20123).SetString(ptr.user_info);
                    hh.GetItem(20005).SetInt32(ptr.sdk_version);
                    hh.GetItem(20124).SetString(ptr.app_key);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求1006，是行情服务器推送top10表用于载入icon。此方法一般推送载入图片表。
        /// 批量内包括sub_packet，子包，批量请求时的子包分组
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request1006(Req1006 ptr, Action<Rsp1006, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 1006);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp1006 model = input as Rsp1006;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // Group 20055 gets one record per batch_grp entry, with sub_packet in item
                    // 20056. An empty batch_grp sends the group with no records. A null list
                    // throws NullReferenceException, which the inner catch logs before anything is
                    // sent.
                    IGroup q_grp = hh.SetGroup(20055);
                    for (int i = 0; i < ptr.batch_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                    rec.GetItem(20056).SetString(ptr.batch_grp[i].sub_packet);
                    }
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求1007，登录(拉取url链接表)。此方法一般用于重连登陆服务器。
        /// 传入数据包括app_key,user_info,sdk_version
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request1007(Req1007 ptr, Action<Rsp1007, bool> obj = null)
        {
            try
            {
                // Identical body to Request1001 and Request1005. Only the function number 1007 and
                // the response type Rsp1007 differ.
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 1007);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp1007 model = input as Rsp1007;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    hh.GetItem(20123).SetString(ptr.user_info);
                    hh.GetItem(20005).SetInt32(ptr.sdk_version);
                    hh.GetItem(20124).SetString(ptr.app_key);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求1008，是推送1020的回包。此方法一般告诉行情服务器他收到了哪些1020请求包。
        ///可传入参数包括error_no 错误码,error_info 错误描述
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request1008(Req1008 ptr, Action<object> obj = null)
        {
            try
            {
                // Sent without a callback, and obj is never read. error_no and error_info go into
                // items 20016 and 20017.
                IHsCommMessage hh = session.CreateMessage(3, 1008);
                hh.GetItem(20016).SetInt32(ptr.error_no);
                hh.GetItem(20017).SetString(ptr.error_info);
                SendMsg(hh);
                hh.Dispose();
                hh = null;
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求1009，财经资讯订阅添加。
        ///可传入参数包括finance_mic 市场,auth_string 鉴权串
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request1009(Req1009 ptr, Action<object, bool> obj = null)
        {
            try
            {
                // No callback is registered even though obj is accepted. Each finance_mic_grp
                // entry becomes one record of group 30065 with finance_mic in item 20018, and
                // auth_string follows at message level in item 1095.
                IHsCommMessage hh = session.CreateMessage(3, 1009);
                IGroup fin_grp = hh.SetGroup(30065);
                for (int i = 0; i < ptr.finance_mic_grp.Count; i++)
                {
                    IRecord rec = fin_grp.AddRecord();
                rec.GetItem(20018).SetString(ptr.finance_mic_grp[i].finance_mic);
                }
                hh.GetItem(1095).SetString(ptr.auth_string);
                SendMsg(hh);
                hh.Dispose();
                hh = null;
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;

        }

        /// <summary>
        /// 行情查询：请求1010，清空用户与行情服务器连接前的信息。此方法一般当行情切换了行情服务器之后才会发送，之后我们就收到了只给这个行情服务器的推送。
        /// </summary>
        /// <param name="ptr">未使用</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request1010(int ptr, Action<Rsp1010, bool> obj = null)
        {
            try
            {
                // The int argument ptr is never read. Apart from the registered callback's head
                // id, the request carries no fields.
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 1010);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp1010 model = input as Rsp1010;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求2001，用户打开板块页面时候的请求，知道用户现在具体要从行情服务器里查询哪些东西。此方法一般用于查询。
        ///传入数据包括hq_file_type,hq_file_name,crc,file_offset,file_length
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request2001(Req2001 ptr, Action<Rsp2001, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                // Five scalar items come from ptr: file type in 20011, file name in 16001, crc in
                // 20015, offset in 20012 and length in 20013. The offset is written as a 64-bit
                // value and the length as 32-bit.
                IHsCommMessage hh = session.CreateMessage(3, 2001);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp2001 model = input as Rsp2001;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    hh.GetItem(20011).SetInt32(ptr.hq_file_type);
                    hh.GetItem(16001).SetString(ptr.hq_file_name);
                    hh.GetItem(20015).SetInt32(ptr.crc);
                    hh.GetItem(20012).SetInt64(ptr.file_offset);
                    hh.GetItem(20013).SetInt32(ptr.file_length);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求2002，根据市场获取服务器要更新的板块列表路径。此方法一般用于打开菜单。
        /// 
        /// 可传入参数包括finance_mic
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request2002(Req2002 ptr, Action<Rsp2002, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                // Uses group 30065 with finance_mic in item 20018 for each entry, the same layout
                // as Request1009, but here with a registered callback.
                IHsCommMessage hh = session.CreateMessage(3, 2002);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp2002 model = input as Rsp2002;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    IGroup q_grp = hh.SetGroup(30065);
                    for (int i = 0; i < ptr.finance_mic_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                    rec.GetItem(20018).SetString(ptr.finance_mic_grp[i].finance_mic);
                    }
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求2003，拉取板块单品列表。此方法一般用于打开板块拉取列表。
        /// 
        /// 可传入参数包括hq_type_code
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request2003(Req2003 ptr, Action<Rsp2003, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                // Only hq_type_code is sent, in item 167. Every request in this class that sends
                // hq_type_code uses that same item number.
                IHsCommMessage hh = session.CreateMessage(3, 2003);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp2003 model = input as Rsp2003;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求2004，获取产品最后更新时间，此方法一般在触发更新时或无缓冲时或定时时发送。
        /// 
        /// 可传入参数包括prod_code,hq_type_code
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request2004(Req2004 ptr, Action<Rsp2004, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                // Group 20030 gets one record per prod_grp entry, with prod_code in item 48 and
                // hq_type_code in item 167. The same product group appears in 2005, 2008, 3001,
                // 3003 to 3006, the 400x subscriptions and 7001.
                IHsCommMessage hh = session.CreateMessage(3, 2004);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp2004 model = input as Rsp2004;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    IGroup q_grp = hh.SetGroup(20030);
                    for (int i = 0; i < ptr.prod_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                    rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                    rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                }
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求2005，获取产品权限信息。此方法一般用于登录鉴权。
        /// 
        /// 可传入参数包括prod_code,hq_type_code
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request2005(Req2005 ptr, Action<Rsp2005, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                // Same product-group body as Request2004 under function 2005. One call can
                // therefore cover several products, each as its own record.
                IHsCommMessage hh = session.CreateMessage(3, 2005);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp2005 model = input as Rsp2005;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    IGroup q_grp = hh.SetGroup(20030);
                    for (int i = 0; i < ptr.prod_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                    rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                    rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                }
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求2006，获取单品F10文本信息。此方法一般用来拉f10内容。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,f10_type,crc
        /// (f10_type拉取的文件类型 0：公告列表 1：研报列表 2：指标列表 3: 公司简介 4：比较优势)
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request2006(Req2006 ptr, Action<Rsp2006, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                // Single product, sent as scalar items: prod_code in 48, hq_type_code in 167,
                // f10_type in 20149 and crc in 20015. crc uses the same item number as in
                // Request2001 and Request6001.
                IHsCommMessage hh = session.CreateMessage(3, 2006);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp2006 model = input as Rsp2006;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    hh.GetItem(20149).SetInt32(ptr.f10_type);
                    hh.GetItem(20015).SetInt32(ptr.crc);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求2007，批量获取单品F10文本信息。此方法一般用来拉f10内容。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,f10_type,f10_filepk
        /// (f10_type拉取的文件类型 0：公告列表 1：研报列表 2：指标列表 3: 公司简介 4：比较优势)
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request2007(Req2007 ptr, Action<Rsp2007, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                // Product and f10_type are sent as in Request2006, but crc is replaced by group
                // 20147. That group holds one record per f10_filepk_grp entry, with each key
                // written through SetDouble into item 20145.
                IHsCommMessage hh = session.CreateMessage(3, 2007);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp2007 model = input as Rsp2007;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    hh.GetItem(20149).SetInt32(ptr.f10_type);
                    IGroup q_grp = hh.SetGroup(20147);
                    for (int i = 0; i < ptr.f10_filepk_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                    rec.GetItem(20145).SetDouble(ptr.f10_filepk_grp[i].f10_filepk);
                    }
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError( ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求2008，获取产品token信息。此方法一般用于获取新的token。
        /// 
        /// 可传入参数包括prod_code,hq_type_code
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request2008(Req2008 ptr, Action<Rsp2008, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                // Same product-group body as Request2004 and Request2005, under function 2008 with
                // an Rsp2008 callback.
                IHsCommMessage hh = session.CreateMessage(3, 2008);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp2008 model = input as Rsp2008;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    IGroup q_grp = hh.SetGroup(20030);
                    for (int i = 0; i < ptr.prod_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                    rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                    rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                    }
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求3001，单品实时行情请求。此方法一般用于打开单品详情页。
        /// 
        /// 可传入参数包括hq_level,prod_code,hq_type_code
        /// (hq_level 行情档数 1：一档行情 3：三档行情 5：五档行情 10：十档行情)
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request3001(Req3001 ptr, Action<Rsp3001, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 3001);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp3001 model = input as Rsp3001;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // hq_level goes into item 61 as an 8-bit value, the same item and width
                    // Request4001 uses.
                    hh.GetItem(61).SetInt8(ptr.hq_level);
                    // Product records go into group 20030 first. The second group is built only
                    // after this loop has finished.
                    IGroup q_grp = hh.SetGroup(20030);
                    for (int i = 0; i < ptr.prod_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                    rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                    rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                }
                    // q_grp is reused for the second group, 20057, and the product records already
                    // added stay in group 20030. Each field_grp entry supplies field_id in 20069
                    // and field_name in 20058, the same field layout as Request5001 and
                    // Request8001.
                    q_grp = hh.SetGroup(20057);
                    for (int j = 0; j < ptr.field_grp.Count; j++)
                    {
                        IRecord rec = q_grp.AddRecord();
                    rec.GetItem(20069).SetInt32(ptr.field_grp[j].field_id);
                    rec.GetItem(20058).SetString(ptr.field_grp[j].field_name);
                }
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求3002，单品多分时快照请求。此方法一般用于请求盘口数据。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,maxvalue
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request3002(Req3002 ptr, Action<Rsp3002, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 3002);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp3002 model = input as Rsp3002;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // Here prod_code is a single item 48, and maxvalue goes into item 20062. The
                    // type codes go into group 20022 as one record per type_grp entry, unlike the
                    // 20030 product group used elsewhere.
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(20062).SetInt32(ptr.maxvalue);
                    IGroup q_grp = hh.SetGroup(20022);
                    for (int i = 0; i < ptr.type_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                    rec.GetItem(167).SetString(ptr.type_grp[i].hq_type_code);
                    }
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError( ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求3003，单品历史行情请求。此方法一般用于打开单品详情页。
        /// 
        /// 可传入参数包括hq_type_code,prod_code,date,start_pos,search_direction,data_count
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request3003(Req3003 ptr, Action<Rsp3003, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 3003);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp3003 model = input as Rsp3003;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // Each product record carries its own query window: date in 20041, start_pos
                    // in 50002, search_direction as 8 bits in 20046 and data_count in 20047.
                    // Products in one request can therefore ask for different ranges.
                    IGroup q_grp = hh.SetGroup(20030);
                    for (int i = 0; i < ptr.prod_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                    rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                    rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                    rec.GetItem(20041).SetInt32(ptr.prod_grp[i].date);
                    rec.GetItem(50002).SetInt32(ptr.prod_grp[i].start_pos);
                    rec.GetItem(20046).SetInt8(ptr.prod_grp[i].search_direction);
                    rec.GetItem(20047).SetInt32(ptr.prod_grp[i].data_count);
                }
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError( ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求3004，分时行情请求。此方法一般用于打开单品详情页。
        /// 
        /// 可传入参数包括hq_type_code,prod_code,date,start_pos,search_direction,data_count
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request3004(Req3004 ptr, Action<Rsp3004, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 3004);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp3004 model = input as Rsp3004;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // Same per-record layout as Request3003, sent under function 3004 with an
                    // Rsp3004 callback.
                    IGroup q_grp = hh.SetGroup(20030);
                    for (int i = 0; i < ptr.prod_grp.Count; i++)
                    {

                    IRecord rec = q_grp.AddRecord();
                    rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                    rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                    rec.GetItem(20041).SetInt32(ptr.prod_grp[i].date);
                    rec.GetItem(50002).SetInt32(ptr.prod_grp[i].start_pos);
                    rec.GetItem(20046).SetInt8(ptr.prod_grp[i].search_direction);
                    rec.GetItem(20047).SetInt32(ptr.prod_grp[i].data_count);
                }
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求3005，分价行情请求。此方法一般用于打开单品详情页及上下翻页。
        /// 
        /// 可传入参数包括hq_type_code,prod_code,data_timestamp
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request3005(Req3005 ptr, Action<Rsp3005, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 3005);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp3005 model = input as Rsp3005;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // Each product record adds data_timestamp in item 10178 to the type code and
                    // product code.
                    IGroup q_grp = hh.SetGroup(20030);
                    for (int i = 0; i < ptr.prod_grp.Count; i++)
                    {

                        IRecord rec = q_grp.AddRecord();
                        rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                        rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                        rec.GetItem(10178).SetInt32(ptr.prod_grp[i].data_timestamp);
                    }
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求3006，大单净流入请求。此方法一般用于打开单品详情页。
        /// 
        /// 可传入参数包括hq_type_code,prod_code
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request3006(Req3006 ptr, Action<Rsp3006, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 3006);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp3006 model = input as Rsp3006;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // Records carry only hq_type_code and prod_code. There are no window or paging
                    // fields.
                    IGroup q_grp = hh.SetGroup(20030);
                    for (int i = 0; i < ptr.prod_grp.Count; i++)
                    {

                        IRecord rec = q_grp.AddRecord();
                        rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                        rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                    }
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求4001，行情推送订阅1。此方法一般当订阅时发送，后续源源不断的收到该响应的推送。需要指明是第一次请求还是"鉴权成功/重新订阅"后的请求，第一次请求协议体是4001。
        ///鉴权推送后的协议体3001
        ///请求里第一次请求传4001，鉴权成功后设为3001
        ///鉴权失败后的不登录或无登录权限的协议体4001
        ///补充条件增加子类型
        ///行情子类型 （默认为0)
        ///- 固定值0: 表示默认订阅
        ///- 值1: 表示按市场订阅单品行情（此时订阅的品种必须传入finance_mic）
        ///- 值2: 表示按报价品种类别订阅单品行情（此时订阅的品种必须传入hq_type_code 【若是期权，则传入市场大类code】 ）
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request4001(Req4001 ptr, Action<Rsp4001, bool> obj = null, Action<Rsp3001, bool> pushobj = null)
        {
            try
            {
                // Answer has one respon3001 slot, so a later 4001 call with a new pushobj replaces
                // the handler set by an earlier one. The slot is only written when pushobj is
                // non-null, so omitting it keeps the previous handler.
                if (pushobj != null)
                    ans.respon3001 = pushobj;
                IHsCommMessage hh = session.CreateMessage(3, 4001);
                // Unlike the query requests, obj is optional here and its absence does not stop
                // the send. Without it, no response callback is stored, no head id is written by
                // this class, and true is still returned.
                if (obj != null)
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp4001 model = input as Rsp4001;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                }
                // hq_level goes into item 61 as 8 bits. Among the 400x subscriptions only 4001
                // sends it.
                hh.GetItem(61).SetInt8(ptr.hq_level);
                IGroup q_grp = hh.SetGroup(20030);
                for (int i = 0; i < ptr.prod_grp.Count; i++)
                {
                    IRecord rec = q_grp.AddRecord();
                    rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                    rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                }
                // sub_type goes into item 13 after the product group. The 4002 to 4005
                // subscriptions use the same item for it.
                hh.GetItem(13).SetInt32(ptr.sub_type);
                SendMsg(hh);
                hh.Dispose();
                hh = null;
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求4002，多分时快照推送订阅。此方法一般推送完3003以后，再发4002订阅后续的多分时更新。需要指明是第一次请求还是"鉴权成功/重新订阅"后的请求，第一次请求协议体是4002。
        ///鉴权推送后的协议体3003
        ///请求时第一次请求传4002，鉴权成功后设为3003
        ///鉴权失败后的不登录或无登录权限的协议体4002
        ///补充条件增加子类型
        ///行情子类型 （默认为0)
        ///- 固定值0: 表示默认订阅
        ///- 值1: 表示按市场订阅单品行情（此时订阅的品种必须传入finance_mic）
        ///- 值2: 表示按报价品种类别订阅单品行情（此时订阅的品种必须传入hq_type_code 【若是期权，则传入市场大类code】 ）
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request4002(Req4002 ptr, Action<Rsp4002, bool> obj = null, Action<Rsp3003, bool> pushobj = null)
        {
            try
            {
                // 4002 pairs with the respon3003 push slot, which is replaced only when pushobj is
                // non-null, as in Request4001.
                if (pushobj != null)
                    ans.respon3003 = pushobj;
                IHsCommMessage hh = session.CreateMessage(3, 4002);
                // obj is optional, as in Request4001. Without it only the subscription body is
                // sent and no response callback is stored.
                if (obj != null)
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp4002 model = input as Rsp4002;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                }
                IGroup q_grp = hh.SetGroup(20030);
                for (int i = 0; i < ptr.prod_grp.Count; i++)
                {
                    IRecord rec = q_grp.AddRecord();
                    rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                    rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                }
                hh.GetItem(13).SetInt32(ptr.sub_type);
                SendMsg(hh);
                hh.Dispose();
                hh = null;
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求4003，分时行情推送订阅。此方法一般推送完3004以后，再发4003订阅后续的分时更新。需要指明是第一次请求还是"鉴权成功/重新订阅"后的请求，第一次请求协议体是4003。
        ///鉴权推送后的协议体3004
        ///请求里第一次请求传4003，鉴权成功后设为3004
        ///鉴权失败后的不登录或无登录权限的协议体4003
        ///补充条件增加子类型
        ///行情子类型 （默认为0)
        ///- 固定值0: 表示默认订阅
        ///- 值1: 表示按市场订阅单品行情（此时订阅的品种必须传入finance_mic）
        ///- 值2: 表示按报价品种类别订阅单品行情（此时订阅的品种必须传入hq_type_code 【若是期权，则传入市场大类code】 ）
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request4003(Req4003 ptr, Action<Rsp4003, bool> obj = null, Action<Rsp3004, bool> pushobj = null)
        {
            try
            {
                // 4003 pairs with the respon3004 slot, overwritten only by a non-null pushobj. The
                // body is the product group plus sub_type, as in 4002.
                if (pushobj != null)
                    ans.respon3004 = pushobj;
                IHsCommMessage hh = session.CreateMessage(3, 4003);
                if (obj != null)
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp4003 model = input as Rsp4003;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                }
                IGroup q_grp = hh.SetGroup(20030);
                for (int i = 0; i < ptr.prod_grp.Count; i++)
                {
                    IRecord rec = q_grp.AddRecord();
                    rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                    rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                }
                hh.GetItem(13).SetInt32(ptr.sub_type);
                SendMsg(hh);
                hh.Dispose();
                hh = null;
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求4004，分价行情推送订阅。此方法一般推送完3005以后，再发4004订阅后续的分价更新。需要指明是第一次请求还是"鉴权成功/重新订阅"后的请求，第一次请求协议体是4004。
        ///鉴权推送后的协议体3005
        ///请求里第一次请求传4004，鉴权成功后设为3005
        ///鉴权失败后的不登录或无登录权限的协议体4004
        ///补充条件增加子类型
        ///行情子类型 （默认为0, 必须传值 有值区分老的协议 0xffff1020 和新的协议 0xffff1001协议支持有差异。其余值不支持）
        ///- 固定值0: 表示默认订阅
        ///- 值1: 表示按市场订阅单品行情（此时订阅的品种必须传入finance_mic）
        ///- 值2: 表示按报价品种类别订阅单品行情（此时订阅的品种必须传入hq_type_code 【若是期权，则传入市场大类code】 ）
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request4004(Req4004 ptr, Action<Rsp4004, bool> obj = null, Action<Rsp3005, bool> pushobj = null)
        {
            try
            {
                // 4004 pairs with the respon3005 slot, again replaced only by a non-null pushobj.
                // The request body matches 4002 and 4003.
                if (pushobj != null)
                    ans.respon3005 = pushobj;
                IHsCommMessage hh = session.CreateMessage(3, 4004);
                if (obj != null)
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp4004 model = input as Rsp4004;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                }
                IGroup q_grp = hh.SetGroup(20030);
                for (int i = 0; i < ptr.prod_grp.Count; i++)
                {
                    IRecord rec = q_grp.AddRecord();
                    rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                    rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                }
                hh.GetItem(13).SetInt32(ptr.sub_type);
                SendMsg(hh);
                hh.Dispose();
                hh = null;
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求4005，大单净流入推送订阅。此方法一般推送完3006以后，再发4005订阅后续的大单净流入更新。需要指明是第一次请求还是“鉴权成功/重新订阅”后的请求，第一次请求协议体是4005。补充条件增加子类型
        ///鉴权推送后的协议体3006
        ///请求里第一次请求传4005，鉴权成功后设为3006
        ///鉴权失败后的不登录或无登录权限的协议体4005
        ///行情子类型 （默认为0)
        ///- 固定值0: 表示默认订阅
        ///- 值1: 表示按市场订阅单品行情（此时订阅的品种必须传入finance_mic）
        ///- 值2: 表示按报价品种类别订阅单品行情（此时订阅的品种必须传入hq_type_code 【若是期权，则传入市场大类code】 ）
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request4005(Req4005 ptr, Action<Rsp4005, bool> obj = null, Action<Rsp3006, bool> pushobj = null)
        {
            try
            {
                // 4005 pairs with the respon3006 slot, overwritten only when pushobj is given. The
                // body is the same product group and sub_type item as the other subscriptions.
                if (pushobj != null)
                    ans.respon3006 = pushobj;
                IHsCommMessage hh = session.CreateMessage(3, 4005);
                if (obj != null)
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp4005 model = input as Rsp4005;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                }
                IGroup q_grp = hh.SetGroup(20030);
                for (int i = 0; i < ptr.prod_grp.Count; i++)
                {
                    IRecord rec = q_grp.AddRecord();
                    rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                    rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                }
                hh.GetItem(13).SetInt32(ptr.sub_type);
                SendMsg(hh);
                hh.Dispose();
                hh = null;
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求5001，获取行情列表数据。此方法一般用于板块列表页。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,sort_field_id,sort_field_name,special_marker,field_grp,start_pos,data_count,sort_type(0:降序,1:升序)
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request5001(Req5001 ptr, Action<Rsp5001, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 5001);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp5001 model = input as Rsp5001;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // Three groups are written in this order: 20070 for sort products (prod_code
                    // 48, hq_type_code 167), 20071 for sort types (167 only), then 20057 for
                    // requested fields. The sort key and special_marker sit at message level
                    // between the second and third group.
                    IGroup q_grp = hh.SetGroup(20070);
                    for (int i = 0; i < ptr.sort_prod_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                        rec.GetItem(48).SetString(ptr.sort_prod_grp[i].prod_code);
                        rec.GetItem(167).SetString(ptr.sort_prod_grp[i].hq_type_code);
                    }
                    q_grp = hh.SetGroup(20071);
                    for (int i = 0; i < ptr.sort_type_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                        rec.GetItem(167).SetString(ptr.sort_type_grp[i].hq_type_code);
                    }
                    // sort_field_id in 20068 and sort_field_name in 20066 both describe the sort
                    // column. special_marker is written as a double in 20100.
                    hh.GetItem(20068).SetInt32(ptr.sort_field_id);
                    hh.GetItem(20066).SetString(ptr.sort_field_name);
                    hh.GetItem(20100).SetDouble(ptr.special_marker);
                    q_grp = hh.SetGroup(20057);
                    for (int i = 0; i < ptr.field_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                        rec.GetItem(20069).SetInt32(ptr.field_grp[i].field_id);
                        rec.GetItem(20058).SetString(ptr.field_grp[i].field_name);
                    }
                    // start_pos in 50002 and data_count in 20047 page the result. sort_type is
                    // written as 8 bits into item 102.
                    hh.GetItem(50002).SetInt32(ptr.start_pos);
                    hh.GetItem(20047).SetInt32(ptr.data_count);
                    hh.GetItem(102).SetInt8(ptr.sort_type);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求6001，分时K线数据查询。此方法一般用于查询分时K线。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,date,date_offset,crc,min_time
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request6001(Req6001 ptr, Action<Rsp6001, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 6001);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp6001 model = input as Rsp6001;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // Single-product scalars: date in 20041, date_offset as a double in 20042, crc
                    // in 20015 and min_time in 10014.
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    hh.GetItem(20041).SetInt32(ptr.date);
                    hh.GetItem(20042).SetDouble(ptr.date_offset);
                    hh.GetItem(20015).SetInt32(ptr.crc);
                    hh.GetItem(10014).SetInt32(ptr.min_time);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求6002，普通K线数据查询。此方法一般用于查询蜡烛图K线。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,candle_period(蜡烛图K线周期 5：5分钟K线 15：15分钟K线 30：30分钟K线 60：60分钟K线 101：日K线 102：周K线 103：月K线 104：年K线),candle_mode(复权方式 1：前复权 2：后复权 3：不复权),date,min_time,search_direction（0向后取数，1向前取数）,data_count
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request6002(Req6002 ptr, Action<Rsp6002, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 6002);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp6002 model = input as Rsp6002;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // candle_period goes into 20044 and candle_mode as 8 bits into 20061. They are
                    // followed by date 20041, min_time 10014, search_direction 20046 and
                    // data_count 20047.
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    hh.GetItem(20044).SetInt32(ptr.candle_period);
                    hh.GetItem(20061).SetInt8(ptr.candle_mode);
                    hh.GetItem(20041).SetInt32(ptr.date);
                    hh.GetItem(10014).SetInt32(ptr.min_time);
                    hh.GetItem(20046).SetInt8(ptr.search_direction);
                    hh.GetItem(20047).SetInt32(ptr.data_count);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError( ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求6003，普通K线时间范围查询。此方法一般用于查询蜡烛图K线。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,candle_period(蜡烛图K线周期 5：5min K线 15：15min K线 30：30min K线 60：60min K线 101：日K线 102：周K线 103：月K线 104：年K线),candle_mode(复权方式 1：前复权 2：后复权 3：不复权),start_date,end_date
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request6003(Req6003 ptr, Action<Rsp6003, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 6003);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp6003 model = input as Rsp6003;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // Same period and mode items as 6002, but with a date range in start_date
                    // 20048 and end_date 20049 instead of a position and count. Request6006 sends
                    // this same body under 6006.
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    hh.GetItem(20044).SetInt32(ptr.candle_period);
                    hh.GetItem(20061).SetInt8(ptr.candle_mode);
                    hh.GetItem(20048).SetInt32(ptr.start_date);
                    hh.GetItem(20049).SetInt32(ptr.end_date);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError( ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求6004，成交数据查询。此方法一般用于查询实时成交。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,date,start_min,end_min,data_count
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request6004(Req6004 ptr, Action<Rsp6004, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 6004);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp6004 model = input as Rsp6004;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // start_min in 104 and end_min in 105 bound the minutes within date 20041, and
                    // data_count 20047 limits the rows. Request6008 sends the same two minute
                    // items without data_count.
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    hh.GetItem(20041).SetInt32(ptr.date);
                    hh.GetItem(104).SetInt32(ptr.start_min);
                    hh.GetItem(105).SetInt32(ptr.end_min);
                    hh.GetItem(20047).SetInt32(ptr.data_count);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求6005，成交数据快速查询。此方法一般用于查询成交。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,date,start_pos,search_direction（0向后取数，1向前取数）,data_count
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request6005(Req6005 ptr, Action<Rsp6005, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 6005);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp6005 model = input as Rsp6005;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // Position-based counterpart of 6004: start_pos 50002 and search_direction
                    // 20046 take the place of the start and end minute.
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    hh.GetItem(20041).SetInt32(ptr.date);
                    hh.GetItem(50002).SetInt32(ptr.start_pos);
                    hh.GetItem(20046).SetInt8(ptr.search_direction);
                    hh.GetItem(20047).SetInt32(ptr.data_count);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError( ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求6006，快速查询普通K线数据接口。此方法一般用于查询蜡烛图K线。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,candle_period(蜡烛图K线周期 5：5min K线(交易所不一定支持此周期) 15：15min K线(交易所不一定支持此周期) 30：30min K线(交易所不一定支持此周期) 60：60min K线(交易所不一定支持此周期) 101：日K线 102：周K线 103：月K线 104：年K线),candle_mode(复权方式 1：前复权 2：后复权 3：不复权),start_date,end_date
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request6006(Req6006 ptr, Action<Rsp6006, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 6006);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp6006 model = input as Rsp6006;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // Body identical to Request6003. Only the function number 6006 and the
                    // response type Rsp6006 differ.
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    hh.GetItem(20044).SetInt32(ptr.candle_period);
                    hh.GetItem(20061).SetInt8(ptr.candle_mode);
                    hh.GetItem(20048).SetInt32(ptr.start_date);
                    hh.GetItem(20049).SetInt32(ptr.end_date);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求6007，统计字段查询（活跃度值）。此方法一般用于查询活跃度統計。
        /// 
        /// 可传入参数包括prod_code,hq_type_code
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request6007(Req6007 ptr, Action<Rsp6007, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 6007);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp6007 model = input as Rsp6007;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // Only prod_code in 48 and hq_type_code in 167 are sent, with a registered
                    // Rsp6007 callback.
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError( ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求6008，冬夏令时分时折线接口。此方法一般用于冬夏令时问题。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,date,start_min,end_min
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request6008(Req6008 ptr, Action<Rsp6008, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 6008);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp6008 model = input as Rsp6008;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    // date 20041 with start_min 104 and end_min 105, the same items Request6004
                    // uses, but with no data_count.
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    hh.GetItem(20041).SetInt32(ptr.date);
                    hh.GetItem(104).SetInt32(ptr.start_min);
                    hh.GetItem(105).SetInt32(ptr.end_min);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError( ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求6009，秒级行情数据接口。此方法一般用于查询秒级行情。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,start_date_time,end_date_time,start_pos,data_count
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request6009(Req6009 ptr, Action<Rsp6009, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                IHsCommMessage hh = session.CreateMessage(3, 6009);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp6009 model = input as Rsp6009;
                        obj(model, isEnd);
                    });
                    AddResponseAction(hh, rsp);
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    // start_date_time in 20286 and end_date_time in 20287 are written as 64-bit
                    // values. start_pos 50002 and data_count 20047 then page within that span.
                    hh.GetItem(20286).SetInt64(ptr.start_date_time);
                    hh.GetItem(20287).SetInt64(ptr.end_date_time);
                    hh.GetItem(50002).SetInt32(ptr.start_pos);
                    hh.GetItem(20047).SetInt32(ptr.data_count);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError( ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求7001，维持连接发送值。
        /// 
        /// 可传入参数包括SubKind,MaintainReturnValue,prod_code,hq_type_code
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request7001(Req7001 ptr, Action<object> obj = null)
        {
            try
            {
                // obj is never read and no head id is set. SubKind goes into item 676 as 16 bits
                // and MaintainReturnValue into 767 as a double, followed by the usual 20030
                // product group.
                IHsCommMessage hh = session.CreateMessage(3, 7001);
                hh.GetItem(676).SetInt16(ptr.SubKind);
                hh.GetItem(767).SetDouble(ptr.MaintainReturnValue);
                IGroup q_grp = hh.SetGroup(20030);
                for (int i = 0; i < ptr.prod_grp.Count; i++)
                {
                    IRecord rec = q_grp.AddRecord();
                    rec.GetItem(48).SetString(ptr.prod_grp[i].prod_code);
                    rec.GetItem(167).SetString(ptr.prod_grp[i].hq_type_code);
                }
                SendMsg(hh);
                hh.Dispose();
                hh = null;
            }
            catch (Exception ex)
            {
                LogError(ex.StackTrace);
            }
            return true;

        }

        /// <summary>
        /// 行情查询：请求8001，板块榜单功能。此方法一般用于板块激烈更新时拉取数据。
        /// 
        /// 可传入参数包括prod_code,hq_type_code,sort_field_id,sort_field_name,special_marker,field_grp,start_pos,data_count,sort_type(0:降序,1:升序)
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request8001(Req8001 ptr, Action<Rsp8001, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                // Same sorting and field layout as Request5001, except that the product is a
                // single prod_code and hq_type_code at message level instead of the 20070 and
                // 20071 groups.
                IHsCommMessage hh = session.CreateMessage(3, 8001);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp8001 model = input as Rsp8001;
                        obj(model, isEnd);
                    });
                   AddResponseAction(hh, rsp);
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    hh.GetItem(20068).SetInt32(ptr.sort_field_id);
                    hh.GetItem(20066).SetString(ptr.sort_field_name);
                    hh.GetItem(20100).SetDouble(ptr.special_marker);
                    IGroup q_grp = hh.SetGroup(20057);
                    for (int i = 0; i < ptr.field_grp.Count; i++)
                    {
                        IRecord rec = q_grp.AddRecord();
                    rec.GetItem(20069).SetInt32(ptr.field_grp[i].field_id);
                    rec.GetItem(20058).SetString(ptr.field_grp[i].field_name);
                }
                    hh.GetItem(50002).SetInt32(ptr.start_pos);
                    hh.GetItem(20047).SetInt32(ptr.data_count);
                    hh.GetItem(102).SetInt8(ptr.sort_type);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError(ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 行情查询：请求8002，单品涨跌停行情值。此方法一般用于获取涨跌停价格。
        /// </summary>
        /// <param name="ptr">数据模型</param>
        ///<param name="obj">响应委托</param>
        /// <returns>返回布尔类型表示请求发送成功或失败</returns>
        public bool Request8002(Req8002 ptr, Action<Rsp8002, bool> obj = null)
        {
            try
            {
                if (obj == null)
                    return false;
                // Single product, sent only as items 48 and 167, with a registered Rsp8002
                // callback.
                IHsCommMessage hh = session.CreateMessage(3, 8002);
                try
                {
                    ResponseCallback rsp = new ResponseCallback(delegate (object input, bool isEnd)
                    {
                        Rsp8002 model = input as Rsp8002;
                        obj(model, isEnd);
                    });
                   AddResponseAction(hh, rsp);
                    hh.GetItem(48).SetString(ptr.prod_code);
                    hh.GetItem(167).SetString(ptr.hq_type_code);
                    SendMsg(hh);
                    hh.Dispose();
                    hh = null;
                }
                catch (Exception ex)
                {
                    LogError( ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                LogError( ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// 添加会话ID与委托处理方法对，并把会话ID写入消息头
        /// </summary>
        /// <param name="message">请求消息</param>
        /// <param name="rsp">委托处理方法</param>
        private void AddResponseAction(IHsCommMessage message, ResponseCallback rsp)
        {
            // The id starts as the current local time formatted HHmmss; for example 14:03:07 gives
            // "140307". Two registrations within the same second therefore start from the same
            // string.
            string actionId = DateTime.Now.ToString("HHmmss") + string.Empty;
            // Each time ans.AddAction rejects the id, a random number from 1 to 98 is appended,
            // since Next's upper bound is exclusive. For example "140307" becomes "14030742", and
            // the longer string is tried again.
            while (!ans.AddAction(actionId, rsp))
            {
                // Appending instead of replacing means every retry adds one or two digits, so each
                // new attempt uses a string not tried before.
                actionId += this.random.Next(1, 99).ToString() + string.Empty;
            }
            // The accepted id is written into head item 7. The request thus carries the same key
            // under which its callback was stored in ans.
            message.GetHead().GetItem(7).SetString(actionId);
        }

        /// <summary>
        /// 错误日志记录
        /// </summary>
        /// <param name="mes">错误日志对象</param>
        private void LogError(string mes)
        {
            // All request and constructor failures end up here as a plain string, without the
            // exception type.
            NLogger.LogBusiError(mes, "");
        }

        /// <summary>
        /// 释放对象
        /// </summary>
        public void Dispose()
        {
            // The heartbeat loop is stopped, the session's handlers are released and the session
            // itself is closed, so the server connection ends and no callback reaches this object.
            this.heartSenderSwitch = false;
            // session is null when construction failed before Start, and in that case only the
            // heartbeat flag is cleared.
            if (this.session != null)
            {
                // The same handler methods that Start attached are removed here. Removing them
                // before disposing the session stops further events from reaching this object.
                this.session.OnCloseEvent -= handleClose;
                this.session.OnStartEvent -= handleStart;
                this.session.OnErrorEvent -= handleError;
                this.session.OnCoreEvent -= handleCore;
                this.session.OnReceivedEvent -= hanleReceive;
                // Only the session is disposed. The adapter field and the static callback and
                // login fields are left as they are.
                this.session.Dispose();
            }
        }
    }
}
