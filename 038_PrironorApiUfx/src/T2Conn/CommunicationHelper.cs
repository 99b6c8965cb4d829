/*
 * Creates, caches and wraps T2 connections for the UFX API. T2Factory is a single shared factory
 * that builds one CommunicationHelper per name, keeps it in a static concurrent dictionary only if
 * it connected during construction, and returns cached helpers on later lookups. Each
 * CommunicationHelper owns one IT2DataHandler, configures and connects it in its constructor, and
 * forwards its connect, close, heartbeat and publish callbacks to its own events. When the handler
 * reports a close, the helper starts a 3-second reconnect timer. Callers get packers, unpackers
 * and ESB messages through the helper, send synchronously or asynchronously, and give those
 * objects back through the matching Release methods.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prironor.Api.Ufx.Comm;
using System.Timers;
using Prironor.Log;

namespace Prironor.Api.Ufx.T2Conn
{
    /// <summary>
    /// Keeps a process-wide registry of CommunicationHelper objects keyed by connection name; the
    /// dictionary is static, so every reference to the factory sees the same cache.
    /// </summary>
    public class T2Factory
    {
        /// <summary>
        /// 变量,默认T2通道的名称
        /// </summary>
        private static String DEFT2 = "_default_";
        /// <summary>
        /// 本地login.ini路径
        /// </summary>
        private static String CFG = "cfg/ufx/login.ini";
        /// <summary>
        /// 配置类的实例
        /// </summary>
        private UfxServerConfig sConfig = null;
        /// <summary>
        /// 工厂单例
        /// </summary>
        private static T2Factory instance = null;
        /// <summary>
        /// 缓存已经创建的连接实例
        /// </summary>
        private static ConcurrentDictionary<String, CommunicationHelper> helpers = new ConcurrentDictionary<String, CommunicationHelper>();
        /// <summary>
        /// 单例,防止多个对象并发
        /// </summary>
        private static object locker = new object();

        /// <summary>
        /// 私有构造方法
        /// </summary>
        private T2Factory()
        {
        }

        /// <summary>
        /// 获得单例
        /// </summary>
        /// <returns></returns>
        public static T2Factory Instance()
        {
            // The factory is created lazily on first call and reused afterwards; the constructor
            // is private, so this is the only way to get one.
            if (instance == null)
            {
                instance = new T2Factory();
            }

            return instance;
        }

        /// <summary>
        /// 获得一个T2实例
        /// </summary>
        /// <returns></returns>
        public CommunicationHelper GetT2Comm()
        {
            // Uses the fixed name held in DEFT2, so callers that never pass a name all share one
            // cached helper.
            return GetT2Comm(DEFT2);
        }

        /// <summary>
        /// 获取T2通讯，如果没有连接上T2，会随机找其他连上的T2连接，如果没有连上任何T2，会构建名称为DEFT2的T2
        /// </summary>
        /// <returns></returns>
        public CommunicationHelper FirstT2Comm()
        {
            // Any cached helper is returned, not necessarily one that is still connected: helpers
            // are cached only when connected at creation, and nothing here evicts them after a
            // later close.
            if (helpers.Count > 0)
            {
                foreach (KeyValuePair<string, CommunicationHelper> kv in helpers)
                {
                    // Returns on the first enumerated entry; ConcurrentDictionary gives no
                    // ordering guarantee, so with several helpers cached, which one comes back is
                    // unspecified.
                    return kv.Value;
                }
            }

            // Reached only when the cache is empty, so this builds a new default-named helper and
            // tries to connect it.
            return GetT2Comm(DEFT2);
        }

        /// <summary>
        /// 获得一个T2实例
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public CommunicationHelper GetT2Comm(String name)
        {
            // Delegates with the factory's sConfig field as the server configuration; that
            // configuration is used only when no helper with this name is cached yet.
            return GetT2Comm(name, this.sConfig);
        }

        /// <summary>
        /// 获得一个T2实例
        /// </summary>
        /// <param name="name"></param>
        /// <param name="sever"></param>
        /// <returns></returns>
        public CommunicationHelper GetT2Comm(String name, UfxServerConfig sever)
        {
            CommunicationHelper cm = null;
            // A cache hit returns the existing helper as is, even if it has since disconnected,
            // and the passed configuration is ignored.
            if (helpers.TryGetValue(name, out cm))
            {
                return cm;
            }
            else
            {
                // Construction connects synchronously inside T2Init, waiting up to 10000 ms, so a
                // cache miss can block the caller for that long.
                cm = new CommunicationHelper(name, sever);
                // Only a connected helper is cached. A failed one is still returned but not
                // stored, so the next lookup for the same name builds and tries a fresh helper.
                if (cm.IsConnected())
                {
                    // TryAdd fails when another thread cached the same name between the lookup and
                    // here; this call then returns its own newly built helper, while the
                    // dictionary keeps the other one.
                    if (!helpers.TryAdd(name, cm))
                    {
                        string.Format("Repeat add instance {0}", name);
                        NLogger.LogSysDebug(name, "Repeat add instance ");
                        return cm;
                    }
                    return cm;
                }
                return cm;
            }
        }

        /// <summary>
        /// 从对象池中移除一个对象,并释放通讯资源
        /// </summary>
        /// <param name="name"></param>
        public void Remove(String name)
        {
            CommunicationHelper cm = null;
            // Release disconnects the handler and stops the reconnect timer; a removed helper keeps
            // its reconnect timer object.
            if (helpers.TryRemove(name, out cm))
            {
                // The helper is released only when this call actually removed it, so two
                // concurrent Remove calls for one name release it once.
                cm?.Release();
                cm = null;
            }
            else
            {
                // An unknown name is only logged; nothing is thrown and nothing else changes.
                string.Format("Remove instance[{0}] faile", name);
                NLogger.LogSysDebug(name, "Repeat add instance ");
            }
        }
    }

    /// <summary>
    /// Wraps a single T2 data handler: the constructor builds and connects it, handler callbacks
    /// are forwarded to this class's events, and the send methods pack requests and give messages
    /// and packers back to the handler after use.
    /// </summary>
    public class CommunicationHelper
    {
        /// <summary>
        /// T2连接成功时回调
        /// </summary>
        public event Action OnT2Connect;

        /// <summary>
        /// T2连接中断时回调
        /// </summary>
        public event Action<int> OnT2Disconnected;

        /// <summary> 
        /// Esb消息响应后回调
        /// </summary>
        public Action<CommunicationHelper, IT2ESBMessage> OnT2Publish = null;
        /// <summary>
        /// T2心跳回调
        /// </summary>
        public event Action OnT2HeartCalled;

        /// <summary>
        /// 连接句柄
        /// </summary>
        private IT2DataHandler m_T2Handler;
        /// <summary>
        /// T2连接名
        /// </summary>
        private String m_Name;
        /// <summary>
        /// 帮助类配置实例
        /// </summary>
        private UfxServerConfig m_Server;
        /// <summary>
        /// 最后一次错误码
        /// </summary>
        private int m_LastErrorNo;
        /// <summary>
        /// 最后一次错误信息
        /// </summary>
        private String m_LastErrorInfo;
        /// <summary>
        /// 用于重连的定时器
        /// </summary>
        private Timer m_ReConnTimer;
        /// <summary>
        /// 重连进行中标志
        /// </summary>
        private int m_Reconnecting = 0;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="name"></param>
        /// <param name="server"></param>
        public CommunicationHelper(String name, UfxServerConfig server)
        {
            this.m_Name = name;
            this.m_Server = server;
            // The timer is created disabled with a 3000 ms interval and starts only from the close
            // callback. System.Timers.Timer repeats by default, so once started it fires every 3 s
            // until the register callback, Release or the finalizer stops it.
            this.m_ReConnTimer = new Timer();
            m_ReConnTimer.Enabled = false;
            m_ReConnTimer.Interval = 3000;
            m_ReConnTimer.Elapsed += m_ReConnTimer_Elapsed;
            // The register and close callbacks wired in T2Init read m_ReConnTimer, so the timer is
            // set up before T2Init connects.
            T2Init();
        }

        /// <summary>
        /// 析构方法
        /// </summary>
        ~CommunicationHelper()
        {
            // Stops the repeating timer so it does not keep firing for a helper that is being
            // collected.
            if (m_ReConnTimer != null)
            {
                m_ReConnTimer.Stop();
            }
            m_ReConnTimer = null;
        }
        /// <summary>
        /// 初始化T2
        /// </summary>
        private void T2Init()
        {
            try
            {
                // The -= before each += keeps every callback subscribed exactly once, even if the
                // handler already carried that subscription.
                m_T2Handler = new T2DataHandler();
                m_T2Handler.OnRegister -= m_T2Handler_OnRegister;
                m_T2Handler.OnRegister += m_T2Handler_OnRegister;
                m_T2Handler.OnClose -= m_T2Handler_OnClose;
                m_T2Handler.OnClose += m_T2Handler_OnClose;
                m_T2Handler.OnHeartCalled -= m_T2Handler_OnHeartCalled;
                m_T2Handler.OnHeartCalled += m_T2Handler_OnHeartCalled;
                // OnPublish is set by plain assignment, not subscription, so it replaces any
                // previous publish callback on the handler.
                m_T2Handler.OnPublish = OnPublished;
                NLogger.LogSysInfo("MT2InitConnect begin T2Name = " + this.m_Name, "");
                ///配置T2参数
                T2Configuration config = new T2Configuration();
                // Security and certificate settings come from named keys in the server
                // configuration; the server list and license file come from its IP and LicenseFile
                // properties.
                config.SafeLevel = this.m_Server.GetParams("safe_level");
                config.CertFile = this.m_Server.GetParams("cert_file");
                config.CertPwd = this.m_Server.GetParams("cert_pwd");
                config.ErrorLog = this.m_Server.GetCharParam("error_log");
                // The handler's own reconnect is switched off; reconnection after a close is
                // driven by m_ReConnTimer, which m_T2Handler_OnClose starts.
                config.AutoReconnect = 0;
                config.Servers = this.m_Server.IP;
                config.LicenseFile = this.m_Server.LicenseFile;
                // The helper's name is sent as the login name.
                config.LoginName = m_Name;
                config.CommPwd = this.m_Server.GetParams("comm_pwd");
                m_T2Handler.Init(config, "");
                // Connect waits up to 10000 ms; on success the handler's OnRegister callback
                // raises OnT2Connect.
                m_T2Handler.Connect(10000);
            }
            catch (T2Exception tex)
            {
                // On a T2Exception the error is kept for LastErrorNo and LastErrorInfo and the
                // handler is dropped. IsConnected is then false, and every handler-based method
                // returns null, an empty result or nothing. Other exception types are not caught
                // here and propagate out of the constructor.
                m_LastErrorNo = tex.ErrorNo;
                m_LastErrorInfo = tex.ErrorInfo;
                m_T2Handler.Disconnect();
                m_T2Handler = null;
                NLogger.LogSysError(tex, "T2InitConnect");
            }
        }
        /// <summary>
        /// 连接成功回调
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void m_T2Handler_OnRegister(object e, EventArgs o)
        {
            NLogger.LogSysInfo(String.Format("T2 Connect Successfully[Name={0}] !!", this.m_Name), "");
            if (OnT2Connect != null)
            {
                OnT2Connect();
            }
            // A successful registration or re-registration stops the reconnect timer, so ticks end
            // once the link is back.
            if (this.m_ReConnTimer != null && m_ReConnTimer.Enabled)
            {
                m_ReConnTimer.Stop();
            }
        }

        /// <summary>
        /// 连接中断回调
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void m_T2Handler_OnClose(object e, EventArgs o)
        {
            NLogger.LogSysInfo(String.Format("T2 Closed[Name={0}] !!", this.m_Name), "");
            // Subscribers receive the handler's ConnectStatus at the moment of the close.
            if (OnT2Disconnected != null)
                OnT2Disconnected(m_T2Handler.ConnectStatus);
            // The timer is started only if it is not already running; it then fires every 3000 ms
            // until m_T2Handler_OnRegister or Release stops it.
            if (this.m_ReConnTimer != null && m_ReConnTimer.Enabled == false)
            {
                m_ReConnTimer.Start();
            }
        }

        /// <summary>
        /// 心跳回调
        /// </summary>
        /// <param name="e"></param>
        private void m_T2Handler_OnHeartCalled(object e)
        {
            if (OnT2HeartCalled != null)
                OnT2HeartCalled();
        }

        /// <summary>
        /// T2的推送回调方法
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="esb"></param>
        public void OnPublished(Object obj, IT2ESBMessage esb)
        {
            // The helper passes itself as the sender, so a subscriber can tell which named
            // connection published; nothing happens when OnT2Publish is unset.
            if (OnT2Publish != null)
            {
                //接收到推送消息回调，交给下一层回调处理
                OnT2Publish(this, esb);
            }
        }
        /// <summary>
        /// 判断T2连接状态
        /// </summary>
        /// <returns></returns>
        public bool IsConnected()
        {
            // m_T2Handler is null after a failed T2Init or after Release.
            if (m_T2Handler == null)
                return false;
            return m_T2Handler.IsConnected;
        }

        /// <summary>
        /// 释放T2连接
        /// </summary>
        public void Release()
        {
            if (m_T2Handler != null)
            {
                m_T2Handler.Disconnect();
                // The handler is nulled and the reconnect timer stopped whether or not it was
                // connected, so a released helper is not reconnected by the timer.
                m_T2Handler = null;
            }
            m_ReConnTimer?.Stop();
        }

        /// <summary>
        /// 获得一个T2连接句柄
        /// </summary>
        /// <returns></returns>
        public IT2DataHandler GetT2()
        {
            // Callers get the raw handler only while it is connected and otherwise get null, so
            // they must check the result.
            if (IsConnected())
            {
                return this.m_T2Handler;
            }
            return null;
        }

        /// <summary>
        /// 获得T2连接名
        /// </summary>
        /// <returns></returns>
        public String GetT2Name()
        {
            return m_Name;
        }
        public String RealAddress
        {
            get
            {
                // These three address properties return an empty string instead of throwing when
                // there is no handler.
                if (m_T2Handler == null)
                {
                    return String.Empty;
                }
                return m_T2Handler.RealAddress;
            }
        }
        public String SelfAddress
        {
            get
            {
                if (m_T2Handler == null)
                {
                    return String.Empty;
                }
                return m_T2Handler.SelfAddress;
            }
        }
        public String SelfMac
        {
            get
            {
                if (m_T2Handler == null)
                {
                    return String.Empty;
                }
                return m_T2Handler.SelfMac;
            }
        }
        public int LastErrorNo
        {
            get { return m_LastErrorNo; }
        }
        public String LastErrorInfo
        {
            get { return m_LastErrorInfo; }
        }

        /// <summary>
        /// 获得一个打包器
        /// </summary>
        /// <param name="packerVersion"></param>
        /// <returns></returns>
        public IT2Packer GetT2Packer(int packerVersion = 2)
        {
            // When the handler is gone, these accessors and their Release counterparts return null
            // or do nothing. Objects taken from the handler are given back through the matching
            // Release method, as the send methods below do.
            return m_T2Handler?.GetT2Packer(packerVersion);
        }

        /// <summary>
        /// 获得一个解包器
        /// </summary>
        /// <param name="packerVersion"></param>
        /// <returns></returns>
        public IT2UnPacker GetT2UnPacker(int packerVersion = 2)
        {
            return  m_T2Handler?.GetT2UnPacker(packerVersion);
        }

        /// <summary>
        /// 获得一个解包器
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public IT2UnPacker GetT2UnPacker(Byte[] data)
        {
            return m_T2Handler?.GetT2UnPacker(data);
        }

        /// <summary>
        /// 获得一个Esb消息
        /// </summary>
        /// <returns></returns>
        public IT2ESBMessage GetT2Esbmsg()
        {
            return m_T2Handler?.GetT2Esbmsg();
        }

        /// <summary>
        /// 释放一个Esb消息
        /// </summary>
        /// <param name="esbmsg"></param>
        public void ReleaseT2Esbmsg(IT2ESBMessage esbmsg)
        {
            m_T2Handler?.ReleaseT2Esbmsg(esbmsg);
        }

        /// <summary>
        /// 释放一个打包器
        /// </summary>
        /// <param name="packer"></param>
        public void ReleaseT2Packer(IT2Packer packer)
        {
            m_T2Handler?.ReleaseT2Packer(packer);
        }

        /// <summary>
        /// 释放一个解包器
        /// </summary>
        /// <param name="unpacker"></param>
        public void ReleaseT2UnPacker(IT2UnPacker unpacker)
        {
            m_T2Handler?.ReleaseT2UnPacker(unpacker);
        }

        /// <summary>
        /// 同步发送数据
        /// </summary>
        /// <typeparam name="Rsp"></typeparam>
        /// <param name="req"></param>
        /// <param name="timeout"></param>
        /// <param name="systemNo"></param>
        /// <param name="subSystemNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="companyNo"></param>
        /// <returns></returns>
        public Rsp SyncSend<Rsp>(IApiReq req, uint timeout, int systemNo = -1, int subSystemNo = -1, int branchNo = -1, int companyNo = -1) where Rsp: IApiRsp , new()
        {
            // Without a live connection nothing is sent and default(Rsp) is returned, which is
            // null when Rsp is a reference type.
            if (m_T2Handler == null || m_T2Handler.IsConnected == false)
            {
                return default(Rsp);
            }

            // Routing numbers stay at -1 unless the caller passes them; only FunctionID always
            // comes from the request.
            IT2ESBMessage esbmsg = m_T2Handler.GetT2Esbmsg();
            esbmsg.SystemNo = systemNo;
            esbmsg.SubSystemNo = subSystemNo;
            esbmsg.BranchNo = branchNo;
            esbmsg.CompanyNo = companyNo;
            esbmsg.FunctionID = req.FunctionID;

            // The request writes its parameters between BeginPack and EndPack, and only then is
            // the finished PackerBuffer set as the message content.
            IT2Packer packer = GetT2Packer();
            packer.BeginPack();
            req.InitParams(packer, m_T2Handler);
            packer.EndPack();
            esbmsg.SetContent(packer.PackerBuffer);

            //发送
            m_T2Handler.SyncSend(ref esbmsg, timeout);

            // esbmsg is passed by ref to the handler's SyncSend, which waits up to timeout ms. The
            // content and ReturnCode read below therefore come from whatever message the handler
            // leaves in esbmsg.
            Rsp rsp = new Rsp();
            IT2UnPacker unpacker = GetT2UnPacker(esbmsg.GetContent());
            // The response is parsed only when a content unpacker exists, ReturnCode is 0 and
            // IsEOF is false; otherwise the caller gets a freshly constructed Rsp with default
            // fields rather than null.
            if (unpacker != null && esbmsg.ReturnCode == 0 && !unpacker.IsEOF)
                rsp.Parser(unpacker, m_T2Handler);

            // The message, unpacker and packer go back to the handler only after Parser has
            // finished reading the unpacker.
            ReleaseT2Esbmsg(esbmsg);
            ReleaseT2UnPacker(unpacker);
            ReleaseT2Packer(packer);
            return rsp;
        }
        /// <summary>
        /// 异步发送数据
        /// </summary>
        /// <param name="esbmsg"></param>
        /// <param name="callback"></param>
        public void AsyncSend(IT2ESBMessage esbmsg, OnT2ReceivedEventHandler callback)
        {
            // Unlike AsyncSendEx, this method reports nothing to the caller: it returns silently
            // when disconnected and only logs send exceptions.
            if (m_T2Handler == null || m_T2Handler.IsConnected == false)
            {
                return;
            }
            try
            {
                // The wrapper replaces the handler's sender with this helper before calling the
                // caller's callback; a null callback is skipped.
                m_T2Handler.AsyncSend(esbmsg, (object sender, IT2ESBMessage esb) =>
                {
                    callback?.Invoke(this, esb);
                });
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "AsyncSend Failed!");
            }
        }

        /// <summary>
        /// 异步发送信息
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cb"></param>
        /// <param name="systemNo"></param>
        /// <param name="subSystemNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="companyNo"></param>
        /// <returns></returns>
        public int AsyncSendEx(IApiReq req, OnT2ReceivedEventHandler cb, int systemNo = -1, int subSystemNo = -1, int branchNo = -1, int companyNo = -1)
        {
            // Return values are -1 when not connected, -2 when no packer could be obtained, the
            // T2Exception error number when the send throws, and 0 otherwise.
            int ret = 0;
            if (m_T2Handler == null || m_T2Handler.IsConnected == false)
            {
                return -1;
            }
            IT2ESBMessage reqesbmsg = GetT2Esbmsg();
            reqesbmsg.SystemNo = systemNo;
            reqesbmsg.SubSystemNo = subSystemNo;
            reqesbmsg.BranchNo = branchNo;
            reqesbmsg.CompanyNo = companyNo;
            reqesbmsg.SenderID = req.RequestID;
            reqesbmsg.FunctionID = req.FunctionID;
            IT2Packer packer = GetT2Packer();
            // Without a packer, the request message gets -123 in ErrorNo and ReturnCode and is
            // passed to the callback on the caller's thread before -2 is returned.
            if (packer == null)
            {
                reqesbmsg.ErrorNo = -123;
                reqesbmsg.ReturnCode = -123;
                reqesbmsg.ErrorInfo = "GetT2Packer Failed!";
                NLogger.LogSysError(reqesbmsg.ErrorInfo, "");
                cb(this, reqesbmsg);
                return -2;
            }
            packer.BeginPack();
            req.InitParams(packer, m_T2Handler);
            packer.EndPack();
            // The packed parameters travel as the message content, and SenderID carries the
            // request's RequestID.
            reqesbmsg.SetContent(packer.PackerBuffer);

            try
            {
                m_T2Handler.AsyncSend(reqesbmsg, (object sender, IT2ESBMessage esbmsg) =>
                {
                    cb?.Invoke(this, esbmsg);
                });
            }
            catch (T2Exception tex)
            {
                // A send failure is reported twice: as this method's return value, and through the
                // callback, which is invoked synchronously with the exception's error number and
                // text on the request message.
                ret = tex.ErrorNo;
                NLogger.LogSysFatal(tex, "commmessage_JsonStr_cb T2 AsyncSend Error");
                reqesbmsg.ErrorNo = tex.ErrorNo;
               reqesbmsg.ErrorInfo = tex.ErrorInfo;
               cb(this, reqesbmsg);
            }
            finally
            {
                // The finally block gives the request message and packer back to the handler as
                // soon as AsyncSend returns or throws, before any response arrives; the callback
                // works with the message the handler passes to the lambda.
                ReleaseT2Esbmsg(reqesbmsg);
                ReleaseT2Packer(packer);
            }
           return ret;
        }

        public int AsyncSendEx(IApiMcReq req, OnT2ReceivedEventHandler cb, int systemNo = -1, int subSystemNo = -1, int branchNo = -1, int companyNo = -1)
        {
            // This overload follows the one above but also sets IssueType, and it stores the
            // packed parameters with SetKeyInfo instead of SetContent.
            if (m_T2Handler == null || m_T2Handler.IsConnected == false)
            {
                return -1;
            }
            IT2ESBMessage reqesbmsg = m_T2Handler.GetT2Esbmsg();
            reqesbmsg.SystemNo = systemNo;
            reqesbmsg.SubSystemNo = subSystemNo;
            reqesbmsg.BranchNo = branchNo;
            reqesbmsg.CompanyNo = companyNo;
            reqesbmsg.SenderID = req.RequestID;
            reqesbmsg.IssueType = req.IssueType;
            reqesbmsg.FunctionID = req.FunctionID;
            IT2Packer packer = GetT2Packer();
            if (packer == null)
            {
                reqesbmsg.ErrorNo = -123;
                reqesbmsg.ReturnCode = -123;
                reqesbmsg.ErrorInfo = "GetT2Packer Failed!";
                NLogger.LogSysError(reqesbmsg.ErrorInfo, "");
                cb(this,reqesbmsg);
                return -2;
            }
            packer.BeginPack();
            req.InitParams(packer, m_T2Handler);
            packer.EndPack();
            reqesbmsg.SetKeyInfo(packer.PackerBuffer);
            try
            {
                m_T2Handler.AsyncSend(reqesbmsg, (object sender, IT2ESBMessage esbmsg) =>
                {
                    cb?.Invoke(this, esbmsg);
                });
            }
            catch (T2Exception tex)
            {
                // Here a send failure reaches the caller only through the callback; the method
                // still returns 0.
                NLogger.LogSysError(tex, "T2InitConnect");
                reqesbmsg.ErrorNo = tex.ErrorNo;
                reqesbmsg.ErrorInfo = tex.ErrorInfo;
                cb(this, reqesbmsg);
            }
            // The request message and packer are released after the try block rather than in a
            // finally, once the send has returned or a T2Exception has been handled.
            ReleaseT2Esbmsg(reqesbmsg);
            ReleaseT2Packer(packer);
            return 0;
        }
        /// <summary>
        /// 订阅
        /// </summary>
        /// <param name="name"></param>
        /// <param name="timeout"></param>
        /// <param name="initRecvQLen"></param>
        /// <param name="stepRecvQLen"></param>
        /// <returns></returns>
        public IMC2Subscriber GetSubscriber(String name, int timeout = 5000, int initRecvQLen = 256, int stepRecvQLen = 512)
        {
            // Null is returned both when not connected and when the handler throws a T2Exception,
            // so a null result does not say which case occurred.
            if (m_T2Handler == null || m_T2Handler.IsConnected == false)
            {
                return null;
            }

            IMC2Subscriber Subscriber = null;
            try
            {
                // The timeout and the initial and step receive-queue lengths (5000, 256 and 512 by
                // default) are passed straight to the handler.
                Subscriber = m_T2Handler.GetSubscriber(name, timeout, initRecvQLen, stepRecvQLen);
               
            }
            catch (T2Exception tex)
            {
                NLogger.LogSysError(tex, "T2InitConnect");
            }

            return Subscriber;
        }

        /// <summary>
        /// 通过返回码获取错误码对应的描述
        /// </summary>
        /// <returns></returns>
        public String GetErrorMsg(int RetCode)
        {
            // Without a handler, an empty string is returned and no lookup is made.
            if (m_T2Handler != null)
            {
                return m_T2Handler.GetErrorMsg(RetCode);
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取发送消息出错原因
        /// </summary>
        /// <returns></returns>
        public String GetMCLastErrorMsg()
        {
            if (m_T2Handler != null)
            {
                return m_T2Handler.GetMCLastError();
            }
            return string.Empty;
        }

        /// <summary>
        /// 定时重连机制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_ReConnTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The work runs on a separate task so the timer thread is not blocked by ReConnect,
            // which waits up to 10000 ms; ticks that arrive while a reconnect is still in
            // progress are skipped.
            if (System.Threading.Interlocked.CompareExchange(ref m_Reconnecting, 1, 0) != 0)
            {
                return;
            }
            // The continuation resets m_Reconnecting whether the task completed, returned early or
            // faulted, so the next tick can start a new attempt.
            Task.Factory.StartNew(() =>
            {
                // Only a handler that exists and reports itself disconnected is reconnected;
                // otherwise the tick does nothing.
                if (m_T2Handler != null && m_T2Handler.IsConnected == false)
                {
                    NLogger.LogSysInfo(String.Format("T2 Connetct Again [Name={0}]", this.m_Name), "");
                    try
                    {
                        // Checked again just before ReConnect because Release can set m_T2Handler
                        // to null from another thread after the check above.
                        if (m_T2Handler != null)
                        {
                            // ReConnect waits up to 10000 ms; a successful reconnect raises
                            // OnRegister, which stops the timer.
                            m_T2Handler.ReConnect(10000);
                        }
                        else
                        {
                            return;
                        }
                    }
                    catch (T2Exception tex)
                    {
                        // A failed attempt is only logged; the timer keeps running, so the next
                        // tick, 3000 ms later, tries again.
                        String tStr = String.Format("m_T2Handler.ReConnect(10000) error T2name = {0}", this.m_Name);
                        NLogger.LogSysError(tex, tStr);
                    }
                }
            }).ContinueWith(t => System.Threading.Interlocked.Exchange(ref m_Reconnecting, 0));
        }
    }
}
