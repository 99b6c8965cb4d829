/*
 * Adapts a native trading library, loaded through a CLR wrapper, to the ClientTradeApi contract
 * for one user and one server configuration. The constructor builds a per-process log folder and
 * an SPI handler whose push events reach private relay methods, which forward them to delegates
 * that callers install with the Subscribe methods. Init picks a native library and optional extra
 * config bytes by system type, registers the SPI and the front address, and starts the native
 * side; the connect and disconnect callbacks update isConnected and signal an AutoResetEvent that
 * the authentication and login tasks wait on. Most request methods share one shape: register the
 * caller's callback in the DelegateContainer under a fresh ID, fill a native request structure,
 * send it, and on a non-zero send code call the callback at once with a built error reply. Init
 * has to run first, because most request methods call m_Api without a null check.
 */
using System;
using System.Threading.Tasks;
using Prironor.Api.TradeApi.Api;
using Prironor.DataModel.Common;
using Prironor.Log;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System.Threading;
using Prironor.Api.TradeApi.Extend;
using CLRHSInsTraderApi;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using System.Runtime.CompilerServices;
using static Prironor.DataModel.Common.ConstDefine;
using System.IO;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Common;

namespace Prironor.Api.TradeApi.FutuImpl
{
  /// <summary>
  /// One instance serves one user. The DelegateContainer, the SPI handler and m_Api are shared by
  /// every request method, and the ID that GetDlgID hands out is the key under which each caller's
  /// callback is stored before its request is sent.
  /// </summary>
  public class ClientTradeApiHSInsImpl : ClientTradeApi
  {
        /// <summary>
        /// Native wrapper; null until Init and again after Release. Init releases any earlier
        /// instance before it creates a new one, so one object holds at most one wrapper.
        /// </summary>
        private CCLRHSInsTraderApi m_Api;
        /// <summary>
        /// Maps string IDs to pending callbacks. The same instance is passed to the SPI handler in
        /// the constructor, so what the request methods register here is visible to that handler.
        /// </summary>
        private DelegateContainer m_DelegateContainer;
        /// <summary>
        /// Starts unsignalled. OnTradeFrontConnected signals it, and the authentication and login
        /// tasks wait on it for up to 5000 ms while not connected. Being auto-reset, one signal
        /// releases one waiting thread and then resets.
        /// </summary>
        private AutoResetEvent m_AutoResetEvent;
        /// <summary>
        /// Set true by the connected callback and false by the disconnected callback and by
        /// Release. The request tasks and GetConnectStatus read it without any lock.
        /// </summary>
        internal bool isConnected;

        /// <summary>
        /// Source of the system type, front IP, register type, AppID, AuthCode, BrokerID, file
        /// settings and the named parameters read with GetParams.
        /// </summary>
        private ServerConfig m_ServerConfig;
        /// <summary>
        /// Created in the constructor with the shared container; its events are wired to this
        /// class's handlers there, and Init registers it with the native wrapper.
        /// </summary>
        private HSInsTraderSpi_Impl m_HSInsTraderSpi_Impl;
        /// <summary>
        /// Native log folder, fixed once in the constructor; Init creates it when absent, before
        /// the wrapper is built.
        /// </summary>
        private string m_HSInsTraderSpi_Impl_ApiPath;
        /// <summary>
        /// Last reason code passed to OnTradeFrontDisconnected; it stays 0 until a disconnect
        /// arrives. The auth and login tasks use its sign to choose a short or a detailed failure
        /// text.
        /// </summary>
        private int m_disconnectReason;
        /// <summary>
        /// Text for m_disconnectReason from the wrapper. It is refreshed only when a non-zero
        /// reason arrives, so a later reason of 0 keeps the earlier text.
        /// </summary>
        private string m_dis_message;

        /// <summary>
        /// Backing delegates for the OnConnected and OnDisconnected events; the custom accessors
        /// below combine into and remove from them.
        /// </summary>
        private Action<ConnectStatus> m_cOnConnected;
        private Action<ConnectStatus> m_cOnDisconnected;

        /// <summary>
        /// Caller delegates for push data. The Subscribe methods assign them and the relay methods
        /// at the end of the class invoke them; while one is null, its kind of push goes nowhere.
        /// </summary>
        private Action<PushErrOrderActionRtn> m_fcCancelRtn;
        private Action<PushOrderRtn> m_fcOrderRtn;
        private Action<PushTradeRtn> m_fcTradeRtn;
        private Action<RspExchangeStatus> m_fcExchStatusRtn;

        /// <summary>
        /// Assigned together by SubscribeEx for exercise, combination and lock pushes.
        /// </summary>
        private Action<RspExpireSerialQry> m_fcExerciseFieldRtn;
        private Action<RspCombActionField> m_fcCombFieldRtn;
        private Action<RspQryLockField> m_fcLockFieldRtn;

        /// <summary>
        /// The offset delegate is assigned by SubscribeOpt, the quote delegate by SubscribeEx.
        /// </summary>
        private Action<RspOptOffsetSerialQry> m_fcOPtOffsetRtnField;
        private Action<PushQuoteField> m_fcQryQuoteField;

        /// <summary>
        /// Assigned by SubscribeRisk and SubscribeFundTransfer.
        /// </summary>
        private Action<PushRiskRtn> m_fcRiskRtn;
        private Action<PushFundTransfer> m_fcFundTransferRtn;

        /// <summary>
        /// Assigned by Subscribe along with the order, trade and exchange-status delegates.
        /// </summary>
        private Action<RspClientNotice> m_fcClientNoticeRtn;
        /// <summary>
        /// NoInlining, placed on every method here, stops the JIT from inlining the method into its
        /// callers. The constructor only prepares state: it builds the log path, creates the SPI
        /// handler with the shared container, hooks each SPI event to a handler and creates the
        /// unsignalled event. No native library is loaded before Init.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClientTradeApiHSInsImpl(UserBase user, ServerConfig config)
            : base()
        {
            // Created first because the SPI handler built below receives this same container.
            m_DelegateContainer = new DelegateContainer();
            User = user;
            // The log folder is named after the last segment of the working directory. For a
            // working directory ending in \Apps\Trader, UrlId points at the last backslash and
            // DllName becomes Trader. With no backslash, LastIndexOf gives -1 and Substring(0)
            // keeps the whole string.
            string Url = System.Environment.CurrentDirectory.ToString();
            int UrlId = Url.LastIndexOf('\\');
            // The path below is ApplicationData\HSZxFutuApi_Log\DllName\AccountID\short
            // date\process id, so each account, day and process gets its own folder.
            // ToShortDateString follows the current culture, and a format whose separator is a
            // slash adds further folder levels.
            string DllName =  Url.Substring(UrlId + 1);
            //以上是以当前启动程序名命名
            m_HSInsTraderSpi_Impl_ApiPath = string.Format(@"{0}\HSZxFutuApi_Log\{1}\{2}\{3}\{4}", System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), DllName, user.AccountID, System.DateTime.Today.ToShortDateString(), System.Diagnostics.Process.GetCurrentProcess().Id);
            // Stored before the SPI handler is built because the handler takes it as a constructor
            // argument.
            m_ServerConfig = config;
            // The handler receives the container, the user and the config; the native wrapper
            // learns of it only through RegisterSpi in Init.
            m_HSInsTraderSpi_Impl = new HSInsTraderSpi_Impl(m_DelegateContainer, User, m_ServerConfig);
            // Connection events go to private handlers that update isConnected, signal the event
            // and raise OnConnected or OnDisconnected.
            m_HSInsTraderSpi_Impl.OnTradeFrontConnected += new Action(OnTradeFrontConnected);
            m_HSInsTraderSpi_Impl.OnTradeFrontDisconnected += new Action<int>(OnTradeFrontDisconnected);
            // Push events go to relay methods rather than straight to caller delegates, so callers
            // can replace their delegates through the Subscribe methods without the SPI events
            // being rewired.
            m_HSInsTraderSpi_Impl.OrderRtn += new Action<PushOrderRtn>(OrderRtn);
            m_HSInsTraderSpi_Impl.TradeRtn += new Action<PushTradeRtn>(TradeRtn);
            m_HSInsTraderSpi_Impl.ExchStatusRtn += new Action<RspExchangeStatus>(ExchStatusRtn);
            // Exercise pushes carry the same reply type that ReqQryExercise registers for.
            m_HSInsTraderSpi_Impl.ExerciseRtn += new Action<RspExpireSerialQry>(m_HSInsTraderSpi_Impl_ExerciseRtn);

            // Lock and combination pushes, forwarded to the delegates set by SubscribeEx.
            m_HSInsTraderSpi_Impl.LockRtn += new Action<RspQryLockField>(m_HSInsTraderSpi_Impl_LockRtn);
            m_HSInsTraderSpi_Impl.CombRtn += new Action<RspCombActionField>(m_HSInsTraderSpi_Impl_CombRtn);
            // Offset pushes use the reply type of ReqOptOffsetSerialQry; quote pushes go to the
            // delegate SubscribeEx takes as its optional last argument.
            m_HSInsTraderSpi_Impl.OPtOffsetRtn += new Action<RspOptOffsetSerialQry>(m_HSInsTraderSpi_Impl_OPtOffsetRtn);
            m_HSInsTraderSpi_Impl.QryQuoteRtn += new Action<PushQuoteField>(m_HSInsTraderSpi_Impl_QryQuoteRtn);

            // Risk and fund-transfer pushes, each with its own Subscribe method.
            m_HSInsTraderSpi_Impl.RiskRtn += new Action<PushRiskRtn>(m_HSInsTraderSpi_Impl_RiskRtn);
            m_HSInsTraderSpi_Impl.FundTransferRtn += new Action<PushFundTransfer>(m_HSInsTraderSpi_Impl_FundTransferRtn);

            // Notice pushes share the RspClientNotice type with the QryClientNotice reply.
            m_HSInsTraderSpi_Impl.ClientNoticeRtn += new Action<RspClientNotice>(m_HSInsTraderSpi_Impl_ClientNoticeRtn);

            // Unsignalled at first, so an auth or login task started before the first connect
            // blocks until the connect callback or its 5000 ms timeout.
            m_AutoResetEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Returns whatever the wrapper's Init returns. Calling it again rebuilds everything from
        /// the current config after releasing the earlier wrapper. isConnected is not touched here;
        /// only the front callbacks and Release change it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Init()
        {
            // Releasing first keeps one native instance per object even when Init runs again.
            if (m_Api != null) { m_Api.ReleaseApi(); m_Api = null; }
            // Defaults for system types that match no branch below: an empty library name, no
            // extra config bytes and native logging off.
            string apiDllName = "";
            byte[] ddpdata = new byte[0];
            bool isSupportLog = false;
            // Each branch picks a native library build. The SKS, SKSTOC, three exchange SKS types
            // and three Alpha types also serialize a GM config struct into ddpdata, UFT and HF
            // serialize a UFT4 struct, and the rest send no extra bytes.
            if (m_ServerConfig.SysType == SystemType.SKS)
            {
                // Several SKS-family branches serialize the same TALBERIAInsGMConfigField. It holds
                // the auth-center address, the account, the decrypted password and the
                // keyboard-code parameter, with empty strings where a parameter is missing.
                apiDllName = "CLRHSInsTraderApiWiner.dll";//快速版 金证
                //SKSApi(金证快速易用版)
                ddpdata = Converter.StructToBytes(new TALBERIAInsGMConfigField()
                {
                    SksServer = m_ServerConfig.GetParams("AuthCenter") ?? "",
                    SksUser = User.AccountID,
                    SksPassword = Util.Decrypt(User.Password),
                    SksPin = m_ServerConfig.GetParams("KeyBoardCode") ?? ""
                });
            }
            else if (m_ServerConfig.SysType == SystemType.SKSTOC)
            {
                // Same GM struct as the SKS branch, paired with an options build.
                apiDllName = "CLRHSInsTraderApiSksopt.dll";//期权
                //SKSApi(金证快速易用版)
                ddpdata = Converter.StructToBytes(new TALBERIAInsGMConfigField()
                {
                    SksServer = m_ServerConfig.GetParams("AuthCenter") ?? "",
                    SksUser = User.AccountID,
                    SksPassword = Util.Decrypt(User.Password),
                    SksPin = m_ServerConfig.GetParams("KeyBoardCode") ?? ""
                });
            }
            else if (m_ServerConfig.SysType == SystemType.SKSTOF)
            {
                // Unlike the other SKS-family branches, this one leaves ddpdata empty, so the
                // native Init receives a null data pointer.
                apiDllName = "CLRHSInsTraderApiSksfut.dll";//期货
            }
            else if (m_ServerConfig.SysType == SystemType.HTS)
            {
                // No extra config bytes, as the comment after the name states.
                apiDllName = "ecltrade.dll";//极速版 恒生
                //恒生 不需要传参数
            }
            else if (m_ServerConfig.SysType == SystemType.GTJAFutures || m_ServerConfig.SysType == SystemType.HT)
            {
                // These two types share one build and no extra bytes; the front-registration step
                // below also adds an http prefix for them.
                apiDllName = "CLRHSInsTraderApiiFtGtjaShanghai.dll";//恒生独立版
            }
            else if (m_ServerConfig.SysType == SystemType.FutuHK)
            {
                // FutuHK gets the same http prefix rule at front registration.
                apiDllName = "CLRHSInsTraderApiFtHkHtsEnhanceHK.dll";//HKHT(香港恒生)
            }
            else if (m_ServerConfig.SysType == SystemType.GTYX)
            {
                // One build, no extra config bytes.
                apiDllName = "CLRHSInsTraderApiGtjaPrd.dll";//易讯独立版
            }
            else if (m_ServerConfig.SysType == SystemType.SKSCFFEX || m_ServerConfig.SysType == SystemType.SKSCZCE || m_ServerConfig.SysType == SystemType.SKSDCE)
            {
                // CFFEX, CZCE and DCE variants share one build and the same GM struct as SKS.
                apiDllName = "CLRHSInsTraderApiSksmidpatch2.dll";//金证中期 大连 郑州 中金
                //SKSApi(金证快速易用版)
                ddpdata = Converter.StructToBytes(new TALBERIAInsGMConfigField()
                {
                    SksServer = m_ServerConfig.GetParams("AuthCenter") ?? "",
                    SksUser = User.AccountID,
                    SksPassword = Util.Decrypt(User.Password),
                    SksPin = m_ServerConfig.GetParams("KeyBoardCode") ?? ""
                });
            }
            else if (m_ServerConfig.SysType == SystemType.AlphaFP || m_ServerConfig.SysType == SystemType.AlphaSO || m_ServerConfig.SysType == SystemType.AlphaSF)
            {
                // The three Alpha types share one build and the GM struct.
                apiDllName = "CLRHSInsTraderApiTzhKsyfutpatch2.dll";//金证 上交所、深交所、华东（上期所、大商所、郑商所、中金所）
                //SKSApi(金证快速易用版)
                ddpdata = Converter.StructToBytes(new TALBERIAInsGMConfigField()
                {
                    SksServer = m_ServerConfig.GetParams("AuthCenter") ?? "",
                    SksUser = User.AccountID,
                    SksPassword = Util.Decrypt(User.Password),
                    SksPin = m_ServerConfig.GetParams("KeyBoardCode") ?? ""
                });
            }
            else if (m_ServerConfig.SysType == SystemType.UFT || m_ServerConfig.SysType == SystemType.HF)
            {
                // UFT and HF share one build and serialize a TALBERIAInsUFT4ConfigField. It carries
                // the operator, the decrypted password, the AppID and AuthCode, the exchange
                // parameter and the user's SessionID.
                apiDllName = "CLRHSInsTraderApiUft4.dll";//UFT4.0
                //需要传特殊参数
                ddpdata = Converter.StructToBytes(new TALBERIAInsUFT4ConfigField()
                {
                    OperatorID = User.AccountID,
                    Password = Util.Decrypt(User.Password),
                    AppID = m_ServerConfig.AppID,
                    AuthCode = m_ServerConfig.AuthCode,
                    ExchangeID = m_ServerConfig.GetParams("ExchangeID") ?? "",
                    SessionID = User.SessionID
                });
            }
            else if (m_ServerConfig.SysType == SystemType.Core)
            {
                // Core sends no extra config bytes.
                apiDllName = "CLRHSInsTraderApiCore.dll";//Core
            }
            else if (m_ServerConfig.SysType == SystemType.Guangfa)
            {
                // Guangfa also sends no extra config bytes.
                apiDllName = "CLRHSInsTraderApiGf.dll";
            }

            // Native logging is driven by the CommunicationPassword parameter: only the exact
            // string "1" turns it on, while null or any other value leaves it off. The same
            // parameter is also copied into CommPwd below, so "1" both enables logging and is sent
            // as that field.
            string decCommPwd = m_ServerConfig.GetParams("CommunicationPassword");
            if (decCommPwd == "1")
            {
                isSupportLog = true;
            }

            // The wrapper is created with this folder, so it must exist first; CreateDirectory
            // also creates any missing parent folders, such as the date level on a new day.
            if (!Directory.Exists(m_HSInsTraderSpi_Impl_ApiPath))
            { Directory.CreateDirectory(m_HSInsTraderSpi_Impl_ApiPath); }
            // Library name, log folder and logging switch are fixed for this wrapper's lifetime; a
            // different system type needs another Init.
            m_Api = new CCLRHSInsTraderApi(apiDllName, m_HSInsTraderSpi_Impl_ApiPath, isSupportLog);
            // 创建Api实例
            if (m_Api != null)
            {
                // 创建Spi实例
                m_Api.RegisterSpi(m_HSInsTraderSpi_Impl);
                //注册前置机
                if (m_ServerConfig.RegisterType == RegisterType.RegisterFens)
                {
                    // Fens registration passes the configured IP together with the account ID
                    // instead of a single front address.
                    m_Api.RegisterFensServer(m_ServerConfig.IP, User.AccountID);
                }
                else
                {
                    string IsIndexIp = m_ServerConfig.IP;//专门处理恒生易赢推送地址
                    if (m_ServerConfig.SysType == SystemType.GTJAFutures || m_ServerConfig.SysType == SystemType.HT || m_ServerConfig.SysType == SystemType.FutuHK)
                    {
                        if (IsIndexIp.IndexOf("http") < 0)
                        {
                            IsIndexIp = "http://" + m_ServerConfig.IP;
                        }
                    }
                    // All other system types register the configured IP unchanged.
                    m_Api.RegisterFront(IsIndexIp);
                }
                // 初始化配置数据
                TALBERIAInsConfigField field = new TALBERIAInsConfigField();
                // Each config value that is null becomes an empty string, so none of the base
                // struct's string fields is null when handed to the native Init.
                field.ConfigPath = m_ServerConfig.ConfigPath ?? "";
                field.LicenseFile = m_ServerConfig.LicenseFile ?? "";
                field.LicenseNo = m_ServerConfig.LicenseNo ?? "";
                field.SafeLevel = m_ServerConfig.GetParams("SafeLevel") ?? "";
                // Same parameter that set the logging switch above.
                field.CommPwd = m_ServerConfig.GetParams("CommunicationPassword") ?? "";
                field.SslVersion = m_ServerConfig.GetParams("SslVersion") ?? "";
                field.CertFile = m_ServerConfig.GetParams("CommunicationCertFile") ?? "";
                field.CertPwd = m_ServerConfig.GetParams("CommunicationCertFilePassword") ?? "";

                /*
                 * AddressType = 7:
                 * __in     void*			pData  大小=[TALBERIAInsGMConfigField]
                 * AddressType = 16
                 * __in     void*			pData  大小=[TALBERIAInsUFT4ConfigField]
                 * 其它的都填NULL
                 */
                unsafe
                {
                    // fixed pins ddpdata while the native Init reads it through the pointer. For
                    // an empty array C# gives a null pointer, which is how the branches without
                    // extra bytes send the NULL that the block comment asks for.
                    fixed (byte* dataPtr = ddpdata)
                    {
                        // The call sits inside the fixed block so the array stays pinned for the
                        // whole native call.
                        return m_Api.Init(field, dataPtr);
                    }
                }
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Frees the native wrapper and marks the object disconnected. A second call only clears
        /// the flag again, since m_Api is already null. OnDisconnected is not raised here, and the
        /// result is always 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Release()
        {
            if (m_Api != null)
            {
                m_Api.ReleaseApi();
                m_Api = null;
            }
            // Cleared even when no wrapper existed, so GetConnectStatus reports Disconnected after
            // any Release.
            isConnected = false;
            return 0;
        }

        /// <summary>
        /// Reads only the cached flag; no native call is made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ApiStatus GetConnectStatus()
        {
            return isConnected ? ApiStatus.Connected : ApiStatus.Disconnected;
        }
        /// <summary>
        /// Subscribers are kept in m_cOnConnected, which OnTradeFrontConnected invokes with a
        /// Connected status.
        /// </summary>
        public override event Action<ConnectStatus> OnConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { m_cOnConnected += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { m_cOnConnected -= value; }
        }
        /// <summary>
        /// Subscribers are kept in m_cOnDisconnected, which OnTradeFrontDisconnected invokes with
        /// the disconnect text.
        /// </summary>
        public override event Action<ConnectStatus> OnDisconnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { m_cOnDisconnected += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { m_cOnDisconnected -= value; }
        }

        /// <summary>
        /// Called through the SPI handler's OnTradeFrontConnected event when the native side
        /// reports the front connected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTradeFrontConnected()
        {
            NLogger.LogSysInfo("前置机连接成功", "ClientTradeApiHSInsImpl");
            // The flag is set before the event is signalled. A waiting auth or login task checks
            // isConnected again right after WaitOne returns, so the reverse order could let it
            // wake, still see false and report a connection failure.
            isConnected = true;
            m_AutoResetEvent.Set();
            // The status carries this instance, the user, Connected and the Trade effect, so a
            // shared handler can tell which API and user it concerns.
            var status = new ConnectStatus()
            {
                api = this,
                User = User,
                ApiStatus = ApiStatus.Connected,
                SysEffect = SystemEffect.Trade
            };
            // With no subscribers nothing is raised, but the flag and the event have already been
            // updated.
            if (m_cOnConnected != null)
                m_cOnConnected(status);
        }
        /// <summary>
        /// Records the reason and its text, logs them, clears isConnected and raises
        /// OnDisconnected. The AutoResetEvent is not touched, so a task already waiting keeps
        /// waiting until its timeout and then fails on the flag check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTradeFrontDisconnected(int reason)
        {
            m_disconnectReason = reason;
            // A reason of 0 skips the text lookup, so the log shows errCode:0 with any text left
            // by an earlier disconnect, or nothing if there was none.
            if(reason != 0)
            {
                // With m_Api already null, for example after Release, the ?. leaves the text null,
                // and string.Format prints a null argument as empty.
                m_dis_message = m_Api?.GetApiErrorMsg(reason);
            }
            // Example: reason 4097 with wrapper text T gives 前置机连接断开 errCode:4097 errmsg:T, which
            // is both logged and sent to subscribers as Message.
            string msg = string.Format("前置机连接断开 errCode:{0} errmsg:{1}",m_disconnectReason,m_dis_message);
            NLogger.LogSysInfo(msg, "ClientTradeApiHSInsImpl");
            isConnected = false;           

            var status = new ConnectStatus()
            {
                api = this,
                User = User,
                ApiStatus = ApiStatus.Disconnected,
                SysEffect = SystemEffect.Trade,
                Message = msg
            };

            if (m_cOnDisconnected != null)
                m_cOnDisconnected(status);
        }

        /// <summary>
        /// Makes no request to the server: it answers at once, on the calling thread, with a
        /// success reply whose InitDate is the wrapper's trading day. Returns -1 without calling
        /// the callback when Init has not run or Release has cleared m_Api.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqSysLogin(ReqSysLogin req, Action<RspSysLogin, bool> callback)
        {
            //空实现成功
            if(m_Api == null)
            {
                return -1;
            }
            RspSysLogin rsp = new RspSysLogin();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = 0;
            rsp.ErrorInfo = "";
            rsp.InitDate = m_Api.GetTradingDay();
            // The callback is invoked without a null check, so callers must pass one.
            callback(rsp, true);
            return 0;
        }

        /// <summary>
        /// Returns 0 as soon as the task is started; the outcome reaches the caller only through
        /// the callback. The task waits up to 5000 ms for a connection, replies with ErrorNo -2 if
        /// still disconnected, and otherwise registers the callback and sends the native
        /// authenticate request.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqAuthenticate(ReqAuthenticateField req, Action<RspAuthenticateField, bool> callback)
        {
            var task = new Task(() =>
            {
                // The wait is skipped when already connected. WaitOne's bool result is ignored;
                // the next isConnected check decides whether the wait ended by signal or by
                // timeout.
                if (!isConnected)
                    m_AutoResetEvent.WaitOne(5000);
                RspAuthenticateField rsp = new RspAuthenticateField();
                rsp.RequestID = req.RequestID;
                rsp.AccountID = User.AccountID;
                // AppID and AuthCode are copied before the connection check, so a failure reply
                // carries them as well.
                rsp.AppID = m_ServerConfig.AppID;
                rsp.AuthCode = m_ServerConfig.AuthCode;
                if (!isConnected)
                {
                    rsp.ErrorNo = -2;
                    // Non-negative reasons, including the starting 0 when no disconnect has been
                    // seen, give the short text. A negative reason, for example -3 with text T,
                    // gives [-3]前置机连接失败:T.
                    if (m_disconnectReason >= 0)
                    {
                        rsp.ErrorInfo = "前置机连接失败";
                    }
                    else
                    {
                        rsp.ErrorInfo = string.Format("[{0}]前置机连接失败:{1}", m_disconnectReason, m_dis_message);
                    }
                    if (callback != null)
                        callback(rsp, true);
                    return;
                }
                // The callback is registered only after the connection check passes, so a
                // connection failure leaves no entry in the container.
                var ServerId = m_DelegateContainer.GetDlgID();
                m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                    new DelegateInfo(callback, req.RequestID));

                TALBERIAInsReqAuthenticateField qryReq = new TALBERIAInsReqAuthenticateField();
                // BrokerID comes from the server config here, while ReqLogin takes it from the
                // user.
                qryReq.BrokerID = m_ServerConfig.BrokerID;
                qryReq.OperatorID = User.AccountID;
                // The password is stored encrypted on the user and decrypted only to fill this
                // request.
                qryReq.Password = Util.Decrypt(User.Password);
                qryReq.AppID = m_ServerConfig.AppID;
                qryReq.AuthCode = m_ServerConfig.AuthCode;
                // Application info is taken from the request, while ReqLogin sends a fixed string.
                qryReq.UserApplicationInfo = req.ApplicationInfo;
                // A null result means m_Api is null; then only a debug line is written and the
                // callback is never called.
                int? reqQryRst = m_Api?.ReqAuthenticate(qryReq, ServerId);
                if (reqQryRst == null)
                {
                    NLogger.LogSysDebug("((CLRApiWrapper)m_Api).BeginReqQryNgtAcctInfrm失败", ""); return;
                }
                else if (reqQryRst != 0)
                {
                    // A non-zero send code becomes an immediate error reply with the wrapper's
                    // text for that code, prefixed with the native call name. The registration
                    // made above is left in the container.
                    rsp.ErrorNo = reqQryRst.Value;
                    rsp.ErrorInfo = "ReqAuthenticate:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                    if (callback != null)
                        callback(rsp, true);
                }
            });
            task.Start();
            return 0;
        }

        /// <summary>
        /// Same connection gate as ReqAuthenticate, then an operator login. The reply's FundAccount
        /// is the user's account, and a failure before sending reports ErrorNo -2 with the same
        /// short or detailed text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqLogin(ReqLoginField req, Action<RspLogin, bool> callback)
        {
            var task = new Task(() =>
            {
                // Because the event is auto-reset, when an auth task and a login task both wait,
                // one connect signal wakes only one of them; the other returns at its 5000 ms
                // timeout and then proceeds because isConnected is true by then.
                if (!isConnected)
                    m_AutoResetEvent.WaitOne(5000);
                RspLogin rsp = new RspLogin();
                rsp.RequestID = req.RequestID;
                rsp.FundAccount = User.AccountID;
                if (!isConnected)
                {
                    rsp.RequestID = req.RequestID;
                    rsp.ErrorNo = -2;
                    if (m_disconnectReason >= 0)
                    {
                        rsp.ErrorInfo = "前置机连接失败";
                    }
                    else
                    {
                        rsp.ErrorInfo = string.Format("[{0}]前置机连接失败:{1}", m_disconnectReason, m_dis_message);
                    }
                    if (callback != null)
                        callback(rsp, true);
                    return;
                }
                var ServerId = m_DelegateContainer.GetDlgID();
                m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                    new DelegateInfo(callback, req.RequestID));

                TALBERIAInsReqOperLoginField qryReq = new TALBERIAInsReqOperLoginField();
                // BrokerID comes from the user, unlike ReqAuthenticate which takes it from the
                // config.
                qryReq.BrokerID = User.BrokerID;
                qryReq.OperatorID = User.AccountID;
                qryReq.Password = Util.Decrypt(User.Password);
                // The user's entrust way enum is cast to the native one-byte application type.
                qryReq.UserApplicationType = (sbyte)User.OpEntrustWay;
                // Application info is a fixed string; the request supplies only the version.
                qryReq.UserApplicationInfo = "welvetro";
                qryReq.UserApplicationVersion = req.AppVersion;

                // A null result (no wrapper) ends the task with no callback and no log line.
                int? reqQryRst = m_Api?.ReqOperLogin(qryReq, ServerId);
                if (reqQryRst == null)
                {
                    return;
                }
                else if (reqQryRst != 0)
                {
                    // Send failures are reported at once with the wrapper's text, prefixed with
                    // ReqOperLogin.
                    rsp.RequestID = req.RequestID;
                    rsp.ErrorNo = reqQryRst.Value;
                    rsp.ErrorInfo = "ReqOperLogin:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                    if (callback != null)
                        callback(rsp, true);
                }
            });
            task.Start();
            return 0;
        }

        /// <summary>
        /// Sends an operator password change synchronously. Both passwords arrive reversibly
        /// encrypted; each is decrypted, and when decryption yields null, empty or whitespace the
        /// value is sent exactly as received. OperatorID comes from the request's FundAccount
        /// rather than from User.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ClientPwdMod(ReqClientPwdMod req, Action<RspClientPwdMod, bool> callback)
        {

            // Registration comes before the send so the callback is already stored when any reply
            // is delivered.
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            TALBERIAInsReqOperPasswordUpdateField qryReq = new TALBERIAInsReqOperPasswordUpdateField();

            // Example: a value that decrypts to abc sends abc; a value for which Decrypt returns
            // an empty string is sent as given.
            string oldpassword = Util.Decrypt(req.Password);//传过来的都是可逆加密过的还原即可
            if (!string.IsNullOrWhiteSpace(oldpassword))
            {
                qryReq.Password = oldpassword;
            }
            else
            {
                qryReq.Password = req.Password;
            }
            // The password type enum is cast to the native one-byte field.
            qryReq.PasswordType = (sbyte)req.PasswordType;

            string newpassword = Util.Decrypt(req.NewPassword);//传过来的都是可逆加密过的还原即可
            if (!string.IsNullOrWhiteSpace(newpassword))
            {
                qryReq.NewPassword = newpassword;
            }
            else
            {
                qryReq.NewPassword = req.NewPassword;
            }
            qryReq.OperatorID = req.FundAccount;

            // Unlike the login paths this call has no ?., so m_Api must already exist from Init.
            int? reqQryRst = m_Api.ReqOperPasswordUpdate(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspClientPwdMod rsp = new RspClientPwdMod();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqOperPasswordUpdate:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            // Returns the native send code: 0 when the request was accepted, otherwise the error
            // code, after the error callback has already run.
            return reqQryRst.Value;
        }

        /// <summary>
        /// Sends an account query with an empty structure; from req only RequestID is used, for
        /// registration and for the error reply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryEnableAccount(ReqQryEnableAccount req, Action<RspQryEnableAccount, bool> callback)
        {

            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryAccountField qryReq = new TALBERIAInsReqQryAccountField();
            // With ?., a missing wrapper makes this return -1 without calling the callback,
            // although the callback has already been registered.
            int? reqQryRst = m_Api?.ReqQryAccount(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryEnableAccount rsp = new RspQryEnableAccount();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryAccount:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Places an order: copies account, code, direction, offset, exchange, hedge, reference,
        /// price, volume, order command, minimum volume and spring price into the native insert
        /// structure and sends it. When the send itself fails, the caller gets an immediate error
        /// reply with the code and text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //委托

            TALBERIAInsReqOrderInsertField qryReq = new TALBERIAInsReqOrderInsertField();
            qryReq.AccountID = req.FundAccount;
            // An arbitrage code, when present, replaces the single-leg code: a null or empty
            // ArbitCode sends EntrustCode.
            qryReq.InstrumentID = string.IsNullOrEmpty(req.ArbitCode) ? req.EntrustCode : req.ArbitCode;
            // Direction, offset and hedge enums are cast to the native one-byte fields.
            qryReq.Direction = (sbyte)req.EntrustBs;
            qryReq.OffsetFlag = (sbyte)req.EntrustKp;
            // Util.ExchangeIdToServer converts the client exchange type to the server's exchange
            // ID, as most requests here do; the option-offset and quote requests send their
            // exchange text without this conversion.
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            qryReq.HedgeType = (sbyte)req.Hedge;
            qryReq.OrderRef = req.EntrustReference;
            qryReq.OrderPrice = req.EntrustPrice;
            qryReq.OrderVolume = req.EntrustAmount;
            qryReq.OrderCommand = (int)req.OrderCommand;//常规委托->DEALING_TYPE_NORMAL' = $30岛式委托->DEALING_TYPE_LADDER' = $31
            qryReq.MinVolume = req.Fex_min_volume;
            qryReq.SpringPrice = req.SpringPrice;
            // Only Weave_type '6' sets SwapOrderFlag; any other value leaves the field at the
            // structure's default.
            if (req.Weave_type == '6')//互换单开仓
            {
                qryReq.SwapOrderFlag = 49;//互换单岛式委托参数
            }

            // The combination position ID is forwarded as received.
            qryReq.CombPositionID = req.CombPositionID;

            // Called without ?., so Init must have run.
            int? reqQryRst = m_Api.ReqOrderInsert(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspEntrust rsp = new RspEntrust();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqOrderInsert:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Cancels an order identified by exchange, instrument, system order ID, order reference
        /// and session number, with the caller's cancel reference. Unlike the other requests, it
        /// stores the whole request object in DelegateInfo instead of its RequestID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req));
            //委托撤单
            TALBERIAInsReqOrderActionField qryReq = new TALBERIAInsReqOrderActionField();
            qryReq.AccountID = req.FundAccount;
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            qryReq.InstrumentID = req.EntrustCode;
            // ConfirmId is turned into text with ?., so a null ConfirmId sends a null system order
            // ID.
            qryReq.OrderSysID = req.ConfirmId?.ToString();
            qryReq.OrderRef = req.EntrustReference;
            // The session number pairs with the order reference to name the order on the native
            // side.
            qryReq.SessionID = req.SessionNo;
            qryReq.OrderActionRef = req.WithdrawReference;

            int? reqQryRst = m_Api.ReqOrderAction(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspWithdraw rsp = new RspWithdraw();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqOrderAction:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Submits an option exercise with the code, amount, hedge type and apply flag, plus the
        /// position side the exercise applies to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqExecOrderInsert(ReqExecOrderInsert req, Action<RspExerciseOrderInsertField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqExerciseOrderInsertField qryReq = new TALBERIAInsReqExerciseOrderInsertField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            qryReq.InstrumentID = req.Code;
            qryReq.OrderVolume = req.ApplyAmount;
            qryReq.HedgeType = (sbyte)req.HedgeType;
            qryReq.ExerciseType = (sbyte)req.ApplyFlag;
            // The position direction fills OffsetFlag, as the comment on this line states.
            qryReq.OffsetFlag = (sbyte)req.FuturesDirection;//行权持仓方向

            int? reqQryRst = m_Api.ReqExerciseOrderInsert(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspExerciseOrderInsertField rsp = new RspExerciseOrderInsertField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqExerciseOrderInsert:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Cancels an exercise order identified by broker order ID, exercise system ID, exercise
        /// reference and session number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqExecOrderAction(ReqExerciseOrderActionField req, Action<RspExerciseOrderActionField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //委托撤单
            TALBERIAInsReqExerciseOrderActionField qryReq = new TALBERIAInsReqExerciseOrderActionField();
            qryReq.BrokerOrderID = req.BrokerOrderID;
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            qryReq.ExerciseOrderSysID = req.ExerciseOrderSysID;
            qryReq.ExerciseRef = req.ExerciseReference;
            qryReq.SessionID = req.SessionNo;


            int? reqQryRst = m_Api.ReqExerciseOrderAction(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspExerciseOrderActionField rsp = new RspExerciseOrderActionField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqExerciseOrderAction:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Sends a lock request for an underlying. The exchange comes from the request's ExchangeID
        /// field, converted by Util.ExchangeIdToServer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqLockInsert(ReqLockInsertField req, Action<RspLockInsertField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqLockInsertField qryReq = new TALBERIAInsReqLockInsertField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeID);
            qryReq.LockType = (sbyte)req.LockType;
            qryReq.OrderVolume = req.OrderVolume;
            qryReq.UnderlyingInstrID = req.UnderlyingInstrID;

            int? reqQryRst = m_Api.ReqLockInsert(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspLockInsertField rsp = new RspLockInsertField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqLockInsert:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Sends a combination action; the fields copied below follow the parameter list in the
        /// block comment one to one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqCombActionInsert(ReqCombActionInsertField req, Action<RspCombActionInsertField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            /*委托组合交易请求
            __in		char*       pExchangeID         交易所代码
            __in		char*       pInstrumentID       合约代码
            __in		char*       pCombStrategyID     策略代码
            __in	    char*       pCombPositionID     组合持仓编号
            __in		int         CombDirection       组合方向
            __in		double      OrderVolume         委托数量
            __in		int         HedgeType           投机保值类型
            __in		int         Direction           买卖
            __in		int         SecondHedgeType     第二腿投机保值类型
            */

            TALBERIAInsReqCombActionInsertField qryReq = new TALBERIAInsReqCombActionInsertField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeID);
            qryReq.InstrumentID = req.InstrumentID;
            qryReq.CombStrategyID = req.CombStrategyID;
            qryReq.CombPositionID = req.CombPositionID;
            // Direction, hedge and second-leg hedge enums are all cast to native one-byte fields.
            qryReq.CombDirection = (sbyte)req.CombDirection;
            qryReq.OrderVolume = req.OrderVolume;
            qryReq.HedgeType = (sbyte)req.HedgeType;
            qryReq.Direction = (sbyte)req.Direction;
            qryReq.SecondHedgeType = (sbyte)req.SecondHedgeType;
            int? reqQryRst = m_Api.ReqCombActionInsert(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspCombActionInsertField rsp = new RspCombActionInsertField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqCombActionInsert:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Not supported by this implementation: returns -1 at once and never calls the callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqCheckCode(ReqCheckCodeField req, Action<RspCheckCode, bool> callback)
        {
            return -1;
        }

        /// <summary>
        /// Asks for the maximum order volume at a price for a direction, offset, hedge type and
        /// order command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqCheckAmount(ReqCheckAmountField req, Action<RspCheckAmount, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            // The callback is stored with 0 rather than req.RequestID, while the immediate error
            // reply below still carries req.RequestID.
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, 0));

            TALBERIAInsReqQueryMaxOrderVolumeField qryReq = new TALBERIAInsReqQueryMaxOrderVolumeField();
            // The account comes from User, not from the request.
            qryReq.AccountID = User.AccountID;
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            qryReq.InstrumentID = req.EntrustCode;
            qryReq.Direction = (sbyte)req.EntrustBs;
            qryReq.OffsetFlag = (sbyte)req.EntrustKp;
            qryReq.HedgeType = (sbyte)req.HedgeType;
            qryReq.OrderPrice = req.EntrustPrice;
            qryReq.OrderCommand = (int)req.OrderCommand;

            qryReq.CombPositionID = req.CombPositionID;

            int? reqQryRst = m_Api.ReqQueryMaxOrderVolume(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspCheckAmount rsp = new RspCheckAmount();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQueryMaxOrderVolume:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Asks how much of an underlying can be locked for a lock type on one exchange; the block
        /// comment lists the three native inputs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryLockVolume(ReqQryLockVolumeField req, Action<RspQryLockVolumeField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            /*查询锁定物请求
            * __in		char*       pExchangeID         交易所代码
            * __in		int         LockType            锁定类型
            * __in		char*       pUnderlyingInstrID  物理锁定标的物
            */
            TALBERIAInsReqQueryLockVolumeField qryReq = new TALBERIAInsReqQueryLockVolumeField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeID);
            qryReq.LockType = (sbyte)req.LockType;
            qryReq.UnderlyingInstrID = req.UnderlyingInstrID;

            int? reqQryRst = m_Api.ReqQueryLockVolume(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryLockVolumeField rsp = new RspQryLockVolumeField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQueryLockVolume:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Asks the exercisable volume of one instrument on one exchange.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQueryExerciseVolume(ReqQueryExerciseVolumeField req, Action<RspQueryExerciseVolumeField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQueryExerciseVolumeField qryReq = new TALBERIAInsReqQueryExerciseVolumeField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeID);
            qryReq.InstrumentID = req.InstrumentID;
            int? reqQryRst = m_Api.ReqQueryExerciseVolume(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQueryExerciseVolumeField rsp = new RspQueryExerciseVolumeField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQueryExerciseVolume:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Position query filtered by exchange and instrument code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryPositionField qryReq = new TALBERIAInsReqQryPositionField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            qryReq.InstrumentID = req.Code;
            int? reqQryRst = m_Api.ReqQryPosition(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryHold rsp = new RspQryHold();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryPosition:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Position detail query sent with an empty structure; no filter field from req is copied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryPositionDetailField qryReq = new TALBERIAInsReqQryPositionDetailField();

            int? reqQryRst = m_Api.ReqQryPositionDetail(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspFutuQryHoldDetail rsp = new RspFutuQryHoldDetail();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryPositionDetail:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// The three QryFund overloads send the same trading-account query with an empty structure;
        /// only the callback type stored in the container and the type of the immediate error reply
        /// differ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryTradingAccountField qryReq = new TALBERIAInsReqQryTradingAccountField();

            int? reqQryRst = m_Api.ReqQryTradingAccount(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspFutuQryFund rsp = new RspFutuQryFund();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryTradingAccount:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// 简化版 个人没用
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryFund(ReqQryField req, Action<SpeedRspQryTradingAccountField, bool> callback)
        {
            // In this overload the error text is prefixed with the response type name rather than
            // the native call name.
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryTradingAccountField qryReq = new TALBERIAInsReqQryTradingAccountField();

            int? reqQryRst = m_Api.ReqQryTradingAccount(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                SpeedRspQryTradingAccountField rsp = new SpeedRspQryTradingAccountField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "SpeedRspQryTradingAccountField:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Third overload, with a securities fund reply type and the usual ReqQryTradingAccount
        /// prefix on errors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryFund(ReqQryField req, Action<RspSecuQryFund, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryTradingAccountField qryReq = new TALBERIAInsReqQryTradingAccountField();

            int? reqQryRst = m_Api.ReqQryTradingAccount(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspSecuQryFund rsp = new RspSecuQryFund();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryTradingAccount:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Order query filtered by exchange, code, system order number and query type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryOrderField qryReq = new TALBERIAInsReqQryOrderField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            qryReq.InstrumentID = req.Code;
            // EntrustNo 0 sends an empty OrderSysID; any other number is sent as its decimal text,
            // so 12345 becomes "12345".
            qryReq.OrderSysID = (req.EntrustNo!=0)?req.EntrustNo.ToString():string.Empty;
            // The query type enum is cast to one byte.
            qryReq.QueryType = (sbyte)req.QueryType;

            int? reqQryRst = m_Api.ReqQryOrder(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryOrder rsp = new RspQryOrder();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryOrder:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Trade query filtered by exchange and instrument code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryTradeField qryReq = new TALBERIAInsReqQryTradeField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            qryReq.InstrumentID = req.Code;

            int? reqQryRst = m_Api.ReqQryTrade(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryBusiness rsp = new RspQryBusiness();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryTrade:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Exercise-order query for one exchange; the reply type is the same one the exercise push
        /// relay forwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryExercise(ReqExpireSerialQry req, Action<RspExpireSerialQry, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryExerciseField qryReq = new TALBERIAInsReqQryExerciseField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            int? reqQryRst = m_Api.ReqQryExercise(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspExpireSerialQry rsp = new RspExpireSerialQry();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryExercise:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Lock query; per the comment it serves queries without a set exchange, and it also
        /// filters by lock system ID and underlying.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryLock(ReqQryLockField req, Action<RspQryLockField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //锁定物查询 用于不指定交易所查询
            TALBERIAInsReqQryLockField qryReq = new TALBERIAInsReqQryLockField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeID);
            qryReq.LockOrderSysID = req.LockOrderSysID;
            qryReq.UnderlyingInstrID = req.UnderlyingInstrID;

            int? reqQryRst = m_Api.ReqQryLock(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryLockField rsp = new RspQryLockField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryLock:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Query of combination-action instruments; AccountID comes from the request rather than
        /// from User.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqCombActionInstrument(ReqCombActionInstrumentField req, Action<RspQryCombActionInstrumentField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryCombActionInstrumentField qryReq = new TALBERIAInsReqQryCombActionInstrumentField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeID);
            qryReq.InstrumentID = req.InstrumentID;
            qryReq.AccountID = req.AccountID;

            int? reqQryRst = m_Api.ReqQryCombActionInstrument(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryCombActionInstrumentField rsp = new RspQryCombActionInstrumentField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryCombActionInstrument:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Combination-action query filtered by exchange, instrument and combination system ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryCombAction(ReqQryCombActionField req, Action<RspQryCombActionField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryCombActionField qryReq = new TALBERIAInsReqQryCombActionField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeID);
            qryReq.InstrumentID = req.InstrumentID;
            qryReq.CombOrderSysID = req.CombOrderSysID;

            int? reqQryRst = m_Api.ReqQryCombAction(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryCombActionField rsp = new RspQryCombActionField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryCombAction:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// 查询持仓明细
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryPositionCombineDetail(ReqQryPositionCombineDetailField req, Action<RspQryPositionCombineDetailField, bool> callback)
        {
            // Sends a combination-position query with an empty structure; from req only RequestID
            // is used.
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryCombActionPositionField qryReq = new TALBERIAInsReqQryCombActionPositionField();

            int? reqQryRst = m_Api.ReqQryCombActionPosition(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryPositionCombineDetailField rsp = new RspQryPositionCombineDetailField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryCombActionPosition:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Covered-position query for one exchange.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryCoveredShort(ReqQryCoveredShortField req, Action<RspQryCoveredShortField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //指定交易所查询备兑信息
            TALBERIAInsReqQryCoveredShortField qryReq = new TALBERIAInsReqQryCoveredShortField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeID);

            int? reqQryRst = m_Api.ReqQryCoveredShort(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryCoveredShortField rsp = new RspQryCoveredShortField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryCoveredShort:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Exercise-assignment query by exchange, instrument and position type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryExerciseAssign(ReqQryExerciseAssignField req, Action<RspQryExerciseAssignField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryExerciseAssignField qryReq = new TALBERIAInsReqQryExerciseAssignField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeID);
            qryReq.InstrumentID = req.InstrumentID;
            qryReq.PositionType = (sbyte)req.PositionType;
            int? reqQryRst = m_Api.ReqQryExerciseAssign(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryExerciseAssignField rsp = new RspQryExerciseAssignField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryExerciseAssign:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Bank transfer: account, bank, direction, amount and both passwords are sent as received,
        /// without the Decrypt step used by the login and password-change paths.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqBankTransfer(ReqBankTransfer req, Action<RspBankTransfer, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqTransferField qryReq = new TALBERIAInsReqTransferField();
            qryReq.AccountID = req.FundAccount;
            qryReq.BankID = req.BankNo;
            qryReq.TransferType = (sbyte)req.TransferDirection;
            qryReq.OccurBalance = req.OccurBalance;
            qryReq.FundPassword = req.FundPassword;
            qryReq.BankPassword = req.BankPassword;
            // Only the first character of MoneyType becomes the currency byte, so MoneyType needs
            // at least one character; "0" sends the code of the character '0'.
            qryReq.CurrencyID = (sbyte)req.MoneyType[0];

            int? reqQryRst = m_Api.ReqTransfer(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspBankTransfer rsp = new RspBankTransfer();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqTransfer:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Transfer record query by bank ID and the request's EntrustNo as the serial number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqBanktransferQry(ReqBanktransferQry req, Action<RspBanktransferQry, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryTransferField qryReq = new TALBERIAInsReqQryTransferField();
            qryReq.BankID = req.BankNo;
            qryReq.TransferSerialID = req.EntrustNo;
            int? reqQryRst = m_Api.ReqQryTransfer(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspBanktransferQry rsp = new RspBanktransferQry();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryTransfer:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Bank balance query; both passwords are forwarded as received.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqAmtQry(ReqamtQry req, Action<RspamtQry, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQueryBankBalanceField qryReq = new TALBERIAInsReqQueryBankBalanceField();
            qryReq.BankID = req.BankNo;
            qryReq.BankPassword = req.BankPassword;
            qryReq.FundPassword = req.FundPassword;
            int? reqQryRst = m_Api.ReqQueryBankBalance(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspamtQry rsp = new RspamtQry();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQueryBankBalance:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Bank account query by bank ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqClientBankAccountQry(ReqClientBankacctQry req, Action<RspClientBankacctQry, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQueryBankAccountField qryReq = new TALBERIAInsReqQueryBankAccountField();
            qryReq.BankID = req.BankNo;
            int? reqQryRst = m_Api.ReqQueryBankAccount(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspClientBankacctQry rsp = new RspClientBankacctQry();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQueryBankAccount:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// From req only RequestID is used; the fund-flow structure is sent empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqJourQry(ReqjourQry req, Action<RspjourQry, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //无需输入账号
            TALBERIAInsReqQryFundFlowField qryReq = new TALBERIAInsReqQryFundFlowField();

            int? reqQryRst = m_Api.ReqQryFundFlow(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspjourQry rsp = new RspjourQry();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryFundFlow:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Settlement bill query for a date range. MoneyType must be non-empty because its first
        /// character becomes the currency byte, and TotalType becomes the bill type byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqBillInfoQry(ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryBillContentField qryReq = new TALBERIAInsReqQryBillContentField();
            qryReq.BeginDate = req.BeginDate;
            qryReq.EndDate = req.EndDate;
            qryReq.CurrencyID = (sbyte)req.MoneyType[0];
            qryReq.BillType = (sbyte)req.TotalType;
            int? reqQryRst = m_Api.ReqQryBillContent(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspBillInfoQry rsp = new RspBillInfoQry();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryBillContent:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Bill confirmation sent with an empty structure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqBillInfoConfirm(ReqBillInfoConfirm req, Action<RspBillInfoConfirm, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqBillConfirmField qryReq = new TALBERIAInsReqBillConfirmField();


            int? reqQryRst = m_Api.ReqBillConfirm(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspBillInfoConfirm rsp = new RspBillInfoConfirm();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqBillConfirm:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// 目前的用处是 查询合约是否有效 合约乘数 品种类型 到期日
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Instrument query by exchange and code; its reply type is the market snapshot type
            // that the two quote queries below also use.
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryInstrumentField qryReq = new TALBERIAInsReqQryInstrumentField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            qryReq.InstrumentID = req.Code;

            int? reqQryRst = m_Api.ReqQryInstrument(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryHQSnapshot rsp = new RspQryHQSnapshot();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryInstrument:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// 一次只查询一个合约的行情信息
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryCombineCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Same native call and fields as QryCodeQuote; only the error text differs, starting
            // with the instrument ID, for example ABC ReqQryDepthMarketData: followed by the
            // wrapper's text.
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryDepthMarketDataField qryReq = new TALBERIAInsReqQryDepthMarketDataField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            qryReq.InstrumentID = req.Code;

            int? reqQryRst = m_Api.ReqQryDepthMarketData(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryHQSnapshot rsp = new RspQryHQSnapshot();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = qryReq.InstrumentID + " ReqQryDepthMarketData:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Depth market data query for one instrument on one exchange.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryDepthMarketDataField qryReq = new TALBERIAInsReqQryDepthMarketDataField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            qryReq.InstrumentID = req.Code;

            int? reqQryRst = m_Api.ReqQryDepthMarketData(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryHQSnapshot rsp = new RspQryHQSnapshot();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryDepthMarketData:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Internal fund transfer with a direction and an amount; the currency is fixed below
        /// regardless of the request.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqFundTrans(ReqFundTransField req, Action<RspFundTransField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //无需输入账号
            TALBERIAInsReqFundTransField qryReq = new TALBERIAInsReqFundTransField();
            qryReq.TransDirection = (sbyte)req.TransDirection;
            // Convert.ToChar("0") gives the character '0', whose code 48 is kept by the cast to
            // sbyte.
            qryReq.CurrencyID = ((sbyte)Convert.ToChar("0"));//目前默认是人民币处理
            qryReq.OccurBalance = req.OccurBalance;
            int? reqQryRst = m_Api.ReqFundTrans(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspFundTransField rsp = new RspFundTransField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqFundTrans:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Combination volume query by exchange, instrument, strategy, position ID and direction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryCombVolume(ReqQryCombVolumeField req, Action<RspQryCombVolumeField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));

            TALBERIAInsReqQryCombVolumeField qryReq = new TALBERIAInsReqQryCombVolumeField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeID);
            qryReq.InstrumentID = req.InstrumentID;
            qryReq.CombStrategyID = req.CombStrategyID;
            qryReq.CombPositionID = req.CombPositionID;
            qryReq.CombDirection = (sbyte)req.CombDirection;

            int? reqQryRst = m_Api.ReqQryCombVolume(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryCombVolumeField rsp = new RspQryCombVolumeField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryCombVolume:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Not supported: returns -1 and never calls the callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqExchangeQry(ReqExchangeQry req, Action<RspFutuExchangeQry, bool> callback)
        {
            return -1;
        }

        /// <summary>
        /// Instrument status query for one exchange; its reply type differs from the
        /// RspExchangeStatus used by the exchange-status push.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqExchangeStatusQry(ReqExchangeStatusQry req, Action<RspFutuExchangeStatusQry, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //查询
            TALBERIAInsReqQryInstrumentStatusField qryReq = new TALBERIAInsReqQryInstrumentStatusField();
            qryReq.ExchangeID = Util.ExchangeIdToServer(req.ExchangeType);
            int? reqQryRst = m_Api.ReqQryInstrumentStatus(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspFutuExchangeStatusQry rsp = new RspFutuExchangeStatusQry();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryInstrumentStatus:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Exchange time query sent with an empty structure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqExchangeTimeQry(ReqExchangeTimeQry req, Action<RspFutuExchangeTimeQry, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //查询
            TALBERIAInsReqQryExchangeTimeField qryReq = new TALBERIAInsReqQryExchangeTimeField();
            int? reqQryRst = m_Api.ReqQryExchangeTime(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspFutuExchangeTimeQry rsp = new RspFutuExchangeTimeQry();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryExchangeTime:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Historical order query for a date range. This request type spells its ID RequestId, used
        /// both to register the callback and in the error reply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryHisOrder(ReqHisOrderField req, Action<RspHisOrder, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestId));
            //历史委托查询
            TALBERIAInsReqQryHisOrderField qryReq = new TALBERIAInsReqQryHisOrderField();
            qryReq.BeginDate = req.BeginDate;
            qryReq.EndDate = req.EndDate;
            // With ?., a missing wrapper returns -1 instead of throwing, and the callback stays
            // registered.
            int? reqQryRst = m_Api?.ReqQryHisOrder(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspHisOrder rsp = new RspHisOrder();
                rsp.RequestID = req.RequestId;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryHisOrder:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Historical trade query for a date range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryHisTrade(ReqHisTradeField req, Action<RspHisTrade, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //历史成交查询
            TALBERIAInsReqQryHisTradeField qryReq = new TALBERIAInsReqQryHisTradeField();
            qryReq.BeginDate = req.BeginDate;
            qryReq.EndDate = req.EndDate;
            int? reqQryRst = m_Api?.ReqQryHisTrade(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspHisTrade rsp = new RspHisTrade();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryHisTrade:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Historical transfer query; the request's StartDate fills BeginDate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryHisTransfer(ReqHisTransferQry req, Action<RspHisTransfer, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //历史流水查询
            TALBERIAInsReqQryHisTransferField qryReq = new TALBERIAInsReqQryHisTransferField();
            qryReq.BeginDate = req.StartDate;
            qryReq.EndDate = req.EndDate;
            int? reqQryRst = m_Api?.ReqQryHisTransfer(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspHisTransfer rsp = new RspHisTransfer();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryHisTransfer:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Historical delivery query; StartDate fills BeginDate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqHisDeliverQry(ReqHisDeliver req, Action<RspHisDeliver, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //历史交割查询
            TALBERIAInsReqQryHisDeliverField qryReq = new TALBERIAInsReqQryHisDeliverField();
            qryReq.BeginDate = req.StartDate;
            qryReq.EndDate = req.EndDate;
            int? reqQryRst = m_Api?.ReqQryHisDeliver(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspHisDeliver rsp = new RspHisDeliver();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryHisDeliver:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Sets option self-offset for an instrument and volume. FutuExchType is copied straight
        /// into ExchangeID, without Util.ExchangeIdToServer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqOptOffsetSet(ReqOptOffsetSet req, Action<RspOptOffsetSet, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //设置
            TALBERIAInsReqOptOffsetSetField qryReq = new TALBERIAInsReqOptOffsetSetField();
            qryReq.ExchangeID = req.FutuExchType;
            qryReq.InstrumentID = req.FutuCode;
            qryReq.OrderVolume = req.EntrustAmount;
            qryReq.SelfCloseType = (sbyte)req.OffsetType;

            int? reqQryRst = m_Api?.ReqOptOffsetSet(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspOptOffsetSet rsp = new RspOptOffsetSet();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqOptOffsetSet:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Cancels an option self-offset setting identified by exchange, instrument and offset
        /// type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqOptOffsetAction(ReqOptOffsetAction req, Action<RspOptOffsetAction, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //委托撤单
            TALBERIAInsReqOptOffsetActionField qryReq = new TALBERIAInsReqOptOffsetActionField();
            qryReq.ExchangeID = req.FutuExchType;
            qryReq.InstrumentID = req.FutuCode;
            qryReq.SelfCloseType = (sbyte)req.OffsetType;


            int? reqQryRst = m_Api?.ReqOptOffsetAction(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspOptOffsetAction rsp = new RspOptOffsetAction();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqOptOffsetAction:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Self-offset result query; exchange text is sent without conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqOptOffsetResultQry(ReqOptOffsetResultQry req, Action<RspOptOffsetResultQry, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //查询
            TALBERIAInsReqQryOptOffsetResultField qryReq = new TALBERIAInsReqQryOptOffsetResultField();
            qryReq.ExchangeID = req.FutuExchType;
            qryReq.InstrumentID = req.FutuCode;

            int? reqQryRst = m_Api?.ReqQryOptOffsetResult(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspOptOffsetResultQry rsp = new RspOptOffsetResultQry();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryOptOffsetResult:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Self-offset serial query; the reply type is the same one the offset push relay forwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqOptOffsetSerialQry(ReqOptOffsetSerialQry req, Action<RspOptOffsetSerialQry, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //查询
            TALBERIAInsReqQryOptOffsetSerialField qryReq = new TALBERIAInsReqQryOptOffsetSerialField();
            qryReq.ExchangeID = req.FutuExchType;
            qryReq.InstrumentID = req.FutuCode;

            int? reqQryRst = m_Api?.ReqQryOptOffsetSerial(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspOptOffsetSerialQry rsp = new RspOptOffsetSerialQry();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryOptOffsetSerial:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Two-sided quote entry: each side has its own hedge, offset, price, reference and volume.
        /// The account comes from User, and ExchangeID is sent as received.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQuoteInsert(ReqQuoteInsert req, Action<RspQuoteInsert, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //报价录入
            TALBERIAInsReqQuoteInsertField qryReq = new TALBERIAInsReqQuoteInsertField();
            qryReq.AccountID = User.AccountID;
            qryReq.AskHedgeType = (sbyte)req.AskHedgeType;
            qryReq.AskOffsetFlag = (sbyte)req.AskOffsetFlag;
            qryReq.AskOrderPrice = req.AskOrderPrice;
            qryReq.AskOrderRef = req.AskOrderRef;
            qryReq.AskOrderVolume = req.AskOrderVolume;
            qryReq.BidHedgeType = (sbyte)req.BidHedgeType;
            qryReq.BidOffsetFlag = (sbyte)req.BidOffsetFlag;
            qryReq.BidOrderPrice = req.BidOrderPrice;
            qryReq.BidOrderRef = req.BidOrderRef;
            qryReq.BidOrderVolume = req.BidOrderVolume;
            qryReq.ExchangeID = req.ExchangeID;
            qryReq.ForQuoteSysID = req.ForQuoteSysID;
            qryReq.InstrumentID = req.Code;

            int? reqQryRst = m_Api?.ReqQuoteInsert(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQuoteInsert rsp = new RspQuoteInsert();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQuoteInsert:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Quote cancel identified by quote system ID, quote reference and session ID, for the
        /// user's account.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQuoteAction(ReqQuoteAction req, Action<RspQuoteAction, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //报价撤单
            TALBERIAInsReqQuoteActionField qryReq = new TALBERIAInsReqQuoteActionField();
            qryReq.AccountID = User.AccountID;
            qryReq.ExchangeID = req.ExchangeID;
            qryReq.InstrumentID = req.InstrumentID;
            qryReq.QuoteActionRef = req.QuoteActionRef;
            qryReq.QuoteRef = req.QuoteRef;
            qryReq.QuoteSysID = req.QuoteSysID;
            qryReq.SessionID = req.SessionID;


            int? reqQryRst = m_Api?.ReqQuoteAction(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQuoteAction rsp = new RspQuoteAction();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQuoteAction:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Quote query through the extended call ReqQryQuoteEx, with the query type cast to one
        /// byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryQuote(ReqQryQuoteField req, Action<RspQryQuoteField, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            //查询
            TALBERIAInsReqQryQuoteExField qryReq = new TALBERIAInsReqQryQuoteExField();
            qryReq.AccountID = User.AccountID;
            qryReq.ExchangeID = req.ExchangeID;
            qryReq.InstrumentID = req.InstrumentID;
            qryReq.QuoteQueryType = (sbyte)req.QuoteQueryType;
            int? reqQryRst = m_Api?.ReqQryQuoteEx(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspQryQuoteField rsp = new RspQryQuoteField();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryQuoteEx:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Account risk query for the current user; from req only RequestID is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqQryRiskWarnningInfo(ReqRiskWarnningInfo req, Action<RspRiskWarnningInfo, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            TALBERIAInsReqQryTradingAccountRiskField qryReq = new TALBERIAInsReqQryTradingAccountRiskField();
            qryReq.AccountID = User.AccountID;
            int? reqQryRst = m_Api?.ReqQryTradingAccountRisk(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspRiskWarnningInfo rsp = new RspRiskWarnningInfo();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryTradingAccountRisk:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }

        /// <summary>
        /// Client notice query for the current user; replies share their type with the notice push.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryClientNotice(ReqClientNotice req, Action<RspClientNotice, bool> callback)
        {
            var ServerId = m_DelegateContainer.GetDlgID();
            m_DelegateContainer.AddOnReceivedCallbackHandler(ServerId.ToString(),
                new DelegateInfo(callback, req.RequestID));
            TALBERIAInsReqQryClientNoticeField qryReq = new TALBERIAInsReqQryClientNoticeField();
            qryReq.AccountID = User.AccountID;
            int? reqQryRst = m_Api?.ReqQryClientNotice(qryReq, ServerId);
            if (reqQryRst == null)
            {
                return -1;
            }
            else if (reqQryRst != 0)
            {
                RspClientNotice rsp = new RspClientNotice();
                rsp.RequestID = req.RequestID;
                rsp.ErrorNo = reqQryRst.Value;
                rsp.ErrorInfo = "ReqQryClientNotice:" + m_Api?.GetApiErrorMsg(reqQryRst.Value);
                if (callback != null)
                    callback(rsp, true);
            }
            return reqQryRst.Value;
        }
        /// <summary>
        /// Replaces rather than adds: each call overwrites the four stored delegates, and null for
        /// any one stops that kind of push reaching the caller. Pushes that arrive before the first
        /// call are dropped by the relay methods. Always returns 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Subscribe(Action<PushOrderRtn> orderRtn, Action<PushTradeRtn> tradeRtn, Action<RspExchangeStatus> exchStatusRtn, Action<RspClientNotice> noticeRtn)
        {
            this.m_fcOrderRtn = orderRtn;
            this.m_fcTradeRtn = tradeRtn;
            this.m_fcExchStatusRtn = exchStatusRtn;
            this.m_fcClientNoticeRtn = noticeRtn;
            return 0;
        }

        /// <summary>
        /// RtnQryQuote defaults to null, so a call that omits it clears any quote delegate set
        /// earlier.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int SubscribeEx(
            Action<RspCombActionField> RtnCombActionField,
            Action<RspExpireSerialQry> RtnExerciseField,
            Action<RspQryLockField> RtnLockField,
            Action<PushQuoteField> RtnQryQuote = null)
        {
            this.m_fcCombFieldRtn = RtnCombActionField;
            this.m_fcExerciseFieldRtn = RtnExerciseField;
            this.m_fcLockFieldRtn = RtnLockField;
            this.m_fcQryQuoteField = RtnQryQuote;
            return 0;
        }

        /// <summary>
        /// Overwrites the risk delegate; null stops risk pushes from being forwarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int SubscribeRisk(Action<PushRiskRtn> riskRtn)
        {
            m_fcRiskRtn = riskRtn;
            return 0;
        }

        /// <summary>
        /// Overwrites the fund-transfer delegate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int SubscribeFundTransfer(Action<PushFundTransfer> fundTransferRtn)
        {
            m_fcFundTransferRtn = fundTransferRtn;
            return 0;
        }

        /// <summary>
        /// Overwrites the self-offset delegate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int SubscribeOpt(Action<RspOptOffsetSerialQry> OPtOffsetRtnField)
        {
            this.m_fcOPtOffsetRtnField = OPtOffsetRtnField;
            return 0;
        }
        /// <summary>
        /// Relay for order pushes from the SPI handler; forwards to the delegate set by Subscribe,
        /// or drops the push when none is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OrderRtn(PushOrderRtn o)
        {
            if (m_fcOrderRtn != null)
                m_fcOrderRtn(o);
        }
        /// <summary>
        /// Relay for trade pushes, forwarded to the delegate set by Subscribe.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TradeRtn(PushTradeRtn o)
        {
            if (m_fcTradeRtn != null)
                m_fcTradeRtn(o);
        }
        /// <summary>
        /// Relay for exchange-status pushes, forwarded to the delegate set by Subscribe.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExchStatusRtn(RspExchangeStatus o)
        {
            if (m_fcExchStatusRtn != null)
                m_fcExchStatusRtn(o);
        }

        /// <summary>
        /// Relay for exercise pushes, forwarded to the delegate set by SubscribeEx.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_HSInsTraderSpi_Impl_ExerciseRtn(RspExpireSerialQry o)
        {
            if (m_fcExerciseFieldRtn != null)
                m_fcExerciseFieldRtn(o);
        }
        /// <summary>
        /// Relay for lock pushes, forwarded to the delegate set by SubscribeEx.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_HSInsTraderSpi_Impl_LockRtn(RspQryLockField o)
        {
            if (m_fcLockFieldRtn != null)
                m_fcLockFieldRtn(o);
        }
        /// <summary>
        /// Relay for combination pushes, forwarded to the delegate set by SubscribeEx.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_HSInsTraderSpi_Impl_CombRtn(RspCombActionField o)
        {
            if (m_fcCombFieldRtn != null)
                m_fcCombFieldRtn(o);
        }

        /// <summary>
        /// Relay for self-offset pushes, forwarded to the delegate set by SubscribeOpt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_HSInsTraderSpi_Impl_OPtOffsetRtn(RspOptOffsetSerialQry o)
        {
            if (m_fcOPtOffsetRtnField != null)
                m_fcOPtOffsetRtnField(o);
        }

        /// <summary>
        /// Relay for quote pushes, forwarded to the optional delegate set by SubscribeEx.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_HSInsTraderSpi_Impl_QryQuoteRtn(PushQuoteField o)
        {
            if (m_fcQryQuoteField != null)
                m_fcQryQuoteField(o);
        }

    


        /// <summary>
        /// Relay for risk pushes, forwarded to the delegate set by SubscribeRisk.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_HSInsTraderSpi_Impl_RiskRtn(PushRiskRtn o)
        {
            if (m_fcRiskRtn != null)
                m_fcRiskRtn(o);
        }

        /// <summary>
        /// Relay for fund-transfer pushes, forwarded to the delegate set by SubscribeFundTransfer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_HSInsTraderSpi_Impl_FundTransferRtn(PushFundTransfer o)
        {
            if (m_fcFundTransferRtn != null)
                m_fcFundTransferRtn(o);
        }

        /// <summary>
        /// Relay for notice pushes, forwarded to the delegate set by Subscribe.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_HSInsTraderSpi_Impl_ClientNoticeRtn(RspClientNotice o)
        {
            if (m_fcClientNoticeRtn != null)
                m_fcClientNoticeRtn(o);
        }
    }
}
