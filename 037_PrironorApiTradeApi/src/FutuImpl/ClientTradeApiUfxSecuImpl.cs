/*
 * Adapts the account-level trading interface of Api.ClientTradeApi to a T2 connection. Each
 * request method copies caller fields plus the logged-in User's identity (branch, entrust way,
 * account, password, token) into a numbered Req type. It sends that through RequestHelper or
 * RequestHelper2 on currSendRecvManager and maps every Rsp record back into the shared response
 * model for the caller's callback. Init opens the channel on a background task and signals
 * trigger; ReqAuthenticate and ReqLogin wait on that signal, and a successful ReqLogin fills the
 * User fields later requests read. Paged queries re-queue themselves through PagingData with the
 * returned PositionStr, and Subscribe registers order and trade push handlers on the
 * SubscriberHelper that Init creates.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Response;
using Prironor.Api.TradeApi.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using ConstDefine = Prironor.DataModel.Common.ConstDefine;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Prironor.Api.TradeApi.FutuImpl
{
    /// <summary>
    /// One instance serves one User: the constructor stores it, ReqLogin rewrites its account,
    /// token and node fields on success, and every other request reads those fields when it builds
    /// its message.
    /// </summary>
    public class ClientTradeApiUfxSecuImpl : Api.ClientTradeApi
    {
        /// <summary>
        /// Connection settings. Init copies its Params into the T2 config, and ReqAuthenticate
        /// reads both its AppID/AuthCode properties and its app_id/auth_code params.
        /// </summary>
        private ServerConfig server;
        /// <summary>
        /// The T2 channel every request executes on. It is null until Init's background task
        /// assigns it and again after Release, and it is replaced whenever Init runs without a live
        /// channel.
        /// </summary>
        private CommunicationHelper currSendRecvManager;
        /// <summary>
        /// Each Set releases one pending WaitOne in ReqAuthenticate or ReqLogin. With no waiter,
        /// the event stays signaled until the next WaitOne consumes it, so a Set that comes before
        /// the wait is not lost.
        /// </summary>
        private AutoResetEvent trigger;
        /// <summary>
        /// Created only inside Init's task, and only when the channel is connected at that moment.
        /// Subscribe returns -1 while it is null, and Release clears it.
        /// </summary>
        private SubscriberHelper subscriberHelper;
        /// <summary>
        /// Last PositionStr per request FunctionID. Only QryBusiness uses it: it writes the map
        /// when a page ends with a non-empty position string and reads it back at the start of
        /// later calls.
        /// </summary>
        private Dictionary<int, string> client_query_position_dic;

        /// <summary>
        /// Opens no connection and sends nothing; Init has to run before any request can reach the
        /// channel.
        /// </summary>
        public ClientTradeApiUfxSecuImpl(UserBase user, ServerConfig server)
        {
            this.client_query_position_dic = new Dictionary<int, string>();
            // Created unsignaled, so the first WaitOne blocks until Init or a request method calls
            // Set, or until its 15 second timeout runs out.
            this.trigger = new AutoResetEvent(false);
            this.User = user;
            this.server = server;
        }

        /// <summary>
        /// Returns 0 at once in both branches because the connection work runs on a task. Callers
        /// learn the outcome from OnConnected or from the authenticate/login callbacks, not from
        /// this value.
        /// </summary>
        public override int Init()
        {
            // With a live channel nothing is rebuilt and no events are raised; the Set only
            // releases a waiting ReqAuthenticate or ReqLogin.
            if (this.currSendRecvManager?.IsConnected() ?? false)
            {
                this.trigger.Set();
            }
            else
            {
                var t = Task.Factory.StartNew(() =>
                {
                    UfxServerConfig config = new UfxServerConfig();
                    // Every key/value pair in the server's Params is copied unchanged into a fresh
                    // UfxServerConfig for the factory.
                    foreach (var item in this.server?.Params)
                    {
                        config.AddParams(item.Key, item.Value);
                    }
                    // The channel comes from the T2Factory singleton, looked up with the user's
                    // ServerMapKey and the config just built.
                    this.currSendRecvManager = T2Factory.Instance().GetT2Comm(this.User?.ServerMapKey, config);

                    // If the channel connects only later, subscriberHelper stays null for it and
                    // Subscribe keeps returning -1. A later Init with a live channel takes the
                    // branch above and does not create a helper.
                    if ((currSendRecvManager.IsConnected()))
                    {
                        this.subscriberHelper = new SubscriberHelper(currSendRecvManager);
                        this.subscriberHelper.InitSubscriber(currSendRecvManager.GetT2Name());
                    }
                    // Removing each handler before adding it keeps exactly one subscription per
                    // handler when Init runs again on a channel object the factory hands back, so
                    // events are not raised twice.
                    this.currSendRecvManager.OnT2Connect -= OnT2Connect;
                    this.currSendRecvManager.OnT2Connect += OnT2Connect;
                    this.currSendRecvManager.OnT2Disconnected -= OnT2Disconnect;
                    this.currSendRecvManager.OnT2Disconnected += OnT2Disconnect;
                    this.currSendRecvManager.OnT2HeartCalled -= OnT2HeartCalled;
                    this.currSendRecvManager.OnT2HeartCalled += OnT2HeartCalled;
                    // Handlers attached after the channel had already connected would miss that
                    // connection, so OnT2Connect is called directly here to raise OnConnected
                    // once.
                    if (this.currSendRecvManager.IsConnected())
                    {
                        OnT2Connect();
                    }
                    // Set comes last, so a waiting ReqAuthenticate or ReqLogin wakes only after
                    // the channel, helper and handlers are in place. It also runs when the channel
                    // did not connect, so the waiter reports the channel's error without sitting
                    // out the full 15 seconds.
                    this.trigger?.Set();
                });
            }
            return 0;
        }

        /// <summary>
        /// Releases the channel and drops both references. GetConnectStatus then reports
        /// Disconnected, and a new Init builds a fresh channel through the factory.
        /// client_query_position_dic is kept across a Release.
        /// </summary>
        public override int Release()
        {
            this.currSendRecvManager?.Release();
            this.currSendRecvManager = null;
            this.subscriberHelper = null;
            return 0;
        }

        public override ApiStatus GetConnectStatus()
        {
            // A missing channel counts as Disconnected through the ?? false fallback.
            if (this.currSendRecvManager?.IsConnected() ?? false)
            {
                return ApiStatus.Connected;
            }
            return ApiStatus.Disconnected;
        }

        #region Init Callback
        /// <summary>
        /// Raised from OnT2Connect with ApiStatus Connected and SysEffect Trade, either by the
        /// channel's own event or directly by Init.
        /// </summary>
        public override event Action<ConnectStatus> OnConnected;

        /// <summary>
        /// Raised from OnT2Disconnect with ApiStatus Disconnected and SysEffect Trade.
        /// </summary>
        public override event Action<ConnectStatus> OnDisconnected;

        /// <summary>
        /// Forwarded from the channel's heartbeat; the status it carries holds only the api
        /// instance and the User.
        /// </summary>
        public override event Action<ConnectStatus> OnHeartCalled;

        /// <summary>
        /// Bridges the channel's parameterless connect event to OnConnected, tagging the status
        /// with this instance, its User and the trade system effect.
        /// </summary>
        private void OnT2Connect()
        {
            this.OnConnected?.Invoke(
                new ConnectStatus()
                {
                    api = this,
                    User = this.User,
                    ApiStatus = ApiStatus.Connected,
                    SysEffect = ConstDefine.SystemEffect.Trade
                });
        }

        /// <summary>
        /// The int the channel passes with the disconnect is not forwarded, so listeners see only
        /// the Disconnected status.
        /// </summary>
        private void OnT2Disconnect(int o)
        {
            this.OnDisconnected?.Invoke(
                new ConnectStatus()
                {
                    api = this,
                    User = this.User,
                    ApiStatus = ApiStatus.Disconnected,
                    SysEffect = ConstDefine.SystemEffect.Trade
                });
        }

        /// <summary>
        /// Heartbeat statuses leave ApiStatus and SysEffect at their defaults, so listeners cannot
        /// read connection state from them.
        /// </summary>
        private void OnT2HeartCalled()
        {
            this.OnHeartCalled?.Invoke(
                new ConnectStatus()
                {
                    api = this,
                    User = this.User
                });
        }

        /// <summary>
        /// Runs a chain of up to four requests on a task. 331480 with password and account returns
        /// a SessionId, which is encrypted with the auth_code param and sent as 331481. On success,
        /// 331482 carries system info and its reply completes the callback, while 331506 follows at
        /// once with extra native system info and its reply ignored. A failing step reports its
        /// error and stops the chain; the method returns 0 immediately.
        /// </summary>
        public override int ReqAuthenticate(ReqAuthenticateField req, Action<RspAuthenticateField, bool> callback)
        {
            Task.Factory.StartNew(() =>
            {
                // Waits at most 15 seconds for trigger. After a timeout it carries on, and the
                // connection check below decides the result.
                this.trigger.WaitOne(15000);
                // Prefilled with the request ID, the User's account and the server's
                // AppID/AuthCode properties; every later path overwrites only ErrorNo and
                // ErrorInfo.
                var rsp = new RspAuthenticateField()
                {
                    RequestID = req.RequestID,
                    AccountID = this.User.AccountID,
                    AppID = this.server.AppID,
                    AuthCode = this.server.AuthCode
                };

                // Without a live channel no request is sent at all.
                if (this.currSendRecvManager == null || !this.currSendRecvManager.IsConnected())
                {
                    if (this.currSendRecvManager != null)
                    {
                        rsp.ErrorNo = this.currSendRecvManager.LastErrorNo;
                        rsp.ErrorInfo = this.currSendRecvManager.LastErrorInfo;
                        // Only this branch logs, with the channel's own error number and text,
                        // before the code below replaces the number.
                        NLogger.LogSysError($"Login 操作返回错误 ErrorNo={rsp.ErrorNo} ErrorInfo={rsp.ErrorInfo}", "T2");
                    }
                    else
                    {
                        rsp.ErrorNo = -2;
                        rsp.ErrorInfo = ResourceUtility.LoadString("IDS_NOT_INIT");
                    }
                    // ErrorNo ends as -2 in both branches. ErrorInfo keeps the channel's last
                    // error text or the IDS_NOT_INIT resource, and takes "Authenticate fail" only
                    // when it is still null.
                    rsp.ErrorNo = -2;
                    rsp.ErrorInfo ??= "Authenticate fail";

                    // isEnd true tells the caller that no further callback follows for this
                    // request.
                    callback?.Invoke(rsp, true);
                    return;
                }

                // These two values come from the params dictionary, not from the AppID/AuthCode
                // properties copied into rsp. They are the encryption key and the AppId that
                // 331481, 331482 and 331506 carry.
                string AppID = this.server.GetParams("app_id");
                string AuthCode = this.server.GetParams("auth_code");
                //开通安全认证特权，1-用户认证
                new RequestHelper<Req331480, Rsp331480>(new Req331480()
                {
                    Password = this.User.Password,
                    FundAccount = this.User.AccountID,
                }, (obj1, isEnd1) =>
                {
                    var rsp1 = obj1 as Rsp331480;
                    // Success continues with the SessionId from 331480; any non-zero ErrorNo skips
                    // to the last else branch and ends the chain.
                    if (rsp1.ErrorNo == 0)
                    {
                        //存放加密后会话编码，需要预留 n/3 * 4 + 1 个字节(原字符串长度)
                        var endcrypt_session_id = new StringBuilder(((rsp1.SessionId.Length + 16) / 3 + 1) * 4);
                        // Starts at 0; the native call writes the length of the encrypted session
                        // ID into it, and that length later trims the buffer.
                        int out_len = 0;

                        //对会话编号进行加密
                        var hs_result = HsFutuSysInfo.alnonex_encrypt(rsp1.SessionId, rsp1.SessionId.Length, endcrypt_session_id, ref out_len, AuthCode);
                        // A non-zero result is only logged. 331481 is still sent, with the first
                        // out_len characters of the buffer as EncryptedSessionId.
                        if (hs_result != 0)
                        {
                            NLogger.LogSysError($"alnonex_encrypt fail {hs_result}", "T2");
                        }

                        //把加密后报文编码发送给期权柜台
                        new RequestHelper<Req331481, Rsp331481>(new Req331481()
                        {
                            AppId = AppID,   //认证的APP_ID
                            SessionId = rsp1.SessionId,   //会话编号，用于 会话编号加密
                            FundAccount = this.User.AccountID,
                            EncryptedSessionId = endcrypt_session_id.ToString().Substring(0, out_len)   //加密后会话编号
                        }, (obj2, isEnd2) =>
                        {
                            var rsp2 = obj2 as Rsp331481;
                            // Only when 331481 succeeds do the system-info requests follow.
                            // Otherwise its error goes to the caller, with isEnd1 from the first
                            // reply.
                            if (rsp2.ErrorNo == 0)
                            {
                                //获取系统信息，HSU添加的方法
                                /*
                                认证模式为客户端认证2，必须获取；  认证模式为所有三端的，非必须获取
                                如果APP_ABNORMAL_TYPE为0，则下面三个必须有值
                                如果APP_ABNORMAL_TYPE为1， CTP_APP_SYS_INFO和KS_APP_SYS_INFO不用获取，都默认为空
                                IF CTP_APP_SYS_INFO 为空 THEN CTP_APP_SYS_INFO_LENGTH = 0
                                IF KS_APP_SYS_INFO 为空 THEN KS_APP_SYS_INFO_LENGTH = 0
                                */
                                var req2 = new Req331482()
                                {
                                    SessionId = rsp1.SessionId,
                                    FundAccount = this.User.AccountID,
                                    AppId = AppID,
                                };
                                // Fixed buffers of 512 and 320 characters receive the system info
                                // and the integrity string; the lengths the native call writes
                                // back decide how much of each is sent.
                                StringBuilder app_sys_info = new StringBuilder(512);
                                StringBuilder app_hardwareserialnoley = new StringBuilder(320);
                                int length_app_sys_info = 0;
                                int length_hardwareserialnoley = 0;

                                //只有客户端认证模式为模式2且厂商软件有特殊要求的需要调用，可以到[Ufx Helper] 的 831640（1-客户端认证模式2） 中查询
                                //处理API错误(401)，需要处理3个参数（HardwareSerialNoLey，LengthHardwareSerialnoley，AppSysInfo）
                                int result = HsFutuSysInfo.alnonex_getsysteminfo(app_sys_info, ref length_app_sys_info, app_hardwareserialnoley, ref length_hardwareserialnoley);
                                // The native return code becomes a single char, its first decimal
                                // character: 0 gives '0', 1 gives '1', 12 gives '1', and any
                                // negative code gives '-'.
                                req2.AppAbnormalType = result.ToString().FirstOrDefault();
                                // Both strings are cut to the reported lengths, so unused buffer
                                // capacity is not sent. With a length of 0 they become empty
                                // strings.
                                req2.AppSysInfo = app_sys_info.ToString().Substring(0, length_app_sys_info);
                                req2.AppSysInfoIntegrity = app_hardwareserialnoley.ToString().Substring(0, length_hardwareserialnoley);
                                // The channel's RealAddress is sent as the public address of this
                                // client.
                                req2.AppPublicAddr = this.currSendRecvManager.RealAddress;
                                new RequestHelper<Req331482, Rsp331482>(req2, (obj3, isEnd3) =>
                                {
                                    var rsp3 = obj3 as Rsp331482;

                                    // Only this reply ends the authentication for the caller. Its
                                    // ErrorNo/ErrorInfo replace the prefilled ones, and isEnd1
                                    // from the 331480 reply is passed on.
                                    rsp.ErrorNo = rsp3.ErrorNo;
                                    rsp.ErrorInfo = rsp3.ErrorInfo;
                                    callback?.Invoke(rsp, isEnd1);
                                }).Execute(this.currSendRecvManager);
                                //厂商提交会话验证信息
                                var req6 = new Req331506()
                                {
                                    SessionId = rsp1.SessionId,
                                    FundAccount = this.User.AccountID,
                                    AppId = AppID,
                                    AppAbnormalType = req2.AppAbnormalType,
                                    AppSysInfo = req2.AppSysInfo,
                                    AppSysInfoIntegrity = req2.AppSysInfoIntegrity,
                                };
                                // 331506 reuses the session, account, app ID and the system-info
                                // fields already placed in req2, and adds the two native blobs
                                // gathered below.
                                int CTP_AppSysInfoLength = 0;
                                int KS_AppSysInfoLength = 0;
                                // Each native call writes into its own 1024-byte unmanaged buffer.
                                // The length it reports decides how many bytes Marshal.Copy moves
                                // into the managed array.
                                IntPtr CTP_AppSysInfo = Marshal.AllocHGlobal(1024);
                                IntPtr KS_AppSysInfo = Marshal.AllocHGlobal(1024);
                                try
                                {
                                    CtpFutuSysInfo.CTP_GetSystemInfo(CTP_AppSysInfo, ref CTP_AppSysInfoLength);
                                    // The managed array is sized to the reported length, and the
                                    // same number is stored as CtpAppSysInfoLength, so the blob
                                    // and its length field agree.
                                    req6.CtpAppSysInfo = new byte[CTP_AppSysInfoLength];
                                    req6.CtpAppSysInfoLength = CTP_AppSysInfoLength;
                                    Marshal.Copy(CTP_AppSysInfo, req6.CtpAppSysInfo, 0, CTP_AppSysInfoLength);
                                }
                                catch (Exception ex)
                                {
                                    // If the native call or the copy throws, the error is logged
                                    // and the length field is reset to 0, so 331506 still goes out
                                    // without this blob.
                                    NLogger.LogSysError(ex, "CTP_GetSystemInfo");
                                    req6.CtpAppSysInfoLength = 0;
                                }
                                // Freed after the try/catch, so the buffer is released whether or
                                // not the call threw.
                                Marshal.FreeHGlobal(CTP_AppSysInfo);
                                try
                                {
                                    // Same pattern as the block above, for the second system-info
                                    // source and its own buffer and length fields.
                                    KsFutuSysInfo.KingStar_GetSystemInfo(KS_AppSysInfo, ref KS_AppSysInfoLength);
                                    req6.KsAppSysInfo = new byte[KS_AppSysInfoLength];
                                    req6.KsAppSysInfoLength = KS_AppSysInfoLength;
                                    Marshal.Copy(KS_AppSysInfo, req6.KsAppSysInfo, 0, KS_AppSysInfoLength);
                                }
                                catch (Exception ex)
                                {
                                    NLogger.LogSysError(ex, "KingStar_GetSystemInfo");
                                    req6.KsAppSysInfoLength = 0;
                                }
                                // Freed after its own try/catch in the same way as the first
                                // buffer.
                                Marshal.FreeHGlobal(KS_AppSysInfo);
                                // Sent without waiting for 331482's reply. The empty handler means
                                // its outcome never reaches the caller.
                                new RequestHelper<Req331506, Rsp331506>(req6, (obj4, isEnd4) =>
                                {
                                }).Execute(this.currSendRecvManager);
                            }
                            else
                            {
                                // A failed 331481 ends the chain here with its error and isEnd1.
                                rsp.ErrorNo = rsp2.ErrorNo;
                                rsp.ErrorInfo = rsp2.ErrorInfo;
                                callback?.Invoke(rsp, isEnd1);
                            }
                        }).Execute(this.currSendRecvManager);
                    }
                    else
                    {
                        // A failed 331480 ends the chain before any encryption or system-info
                        // gathering.
                        rsp.ErrorNo = rsp1.ErrorNo;
                        rsp.ErrorInfo = rsp1.ErrorInfo;
                        callback?.Invoke(rsp, isEnd1);
                    }
                }).Execute(this.currSendRecvManager);
            });
            // Signals trigger so the task above does not wait out the full 15 seconds when the
            // channel is already up. The task may already be waiting, or it may consume the signal
            // when it reaches WaitOne.
            if (this.currSendRecvManager != null && this.currSendRecvManager.IsConnected())
            {
                this.trigger.Set();
            }
            return 0;
        }

        /// <summary>
        /// 登录
        /// </summary>
        public override int ReqLogin(ReqLoginField req, Action<RspLogin, bool> callback)
        {
            // Like ReqAuthenticate, the login runs on a task that first waits up to 15 seconds on
            // trigger, so Init must have run. The method itself returns 0 at once.
            Task.Factory.StartNew(() =>
            {
                this.trigger.WaitOne(15000);
                // Without a live channel the caller gets the channel's LastErrorNo/LastErrorInfo,
                // or -1 with IDS_NOT_INIT when Init never created a channel, always with isEnd
                // true.
                if (this.currSendRecvManager == null || !this.currSendRecvManager.IsConnected())
                {
                    RspLogin rsp = new RspLogin();
                    rsp.RequestID = req.RequestID;
                    if (this.currSendRecvManager != null)
                    {
                        rsp.ErrorNo = this.currSendRecvManager.LastErrorNo;
                        rsp.ErrorInfo = this.currSendRecvManager.LastErrorInfo;
                    }
                    else
                    {
                        rsp.ErrorNo = -1;
                        rsp.ErrorInfo = ResourceUtility.LoadString("IDS_NOT_INIT");
                    }

                    callback?.Invoke(rsp, true);
                    return;
                }

                //请求期货柜台登录信息
                new RequestHelper<Req331100, Rsp331100>(new Req331100()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = this.User.OpBranchNo,
                    OpEntrustWay = this.User.OpEntrustWay,
                    BranchNo = this.User.BranchNo,
                    InputContent = req.InputContent,
                    AuthKey = req.AuthKey,
                    AuthBindStation = req.AuthBindStation,
                    AuthProductType = req.AuthProductType,
                    ContentType = req.ContentType,
                    AssetProp = req.AssetProp,
                    AccountContent = req.AccountContent,
                    Password = req.Password,
                    ServerKey = req.ServerKey,
                }, (obj, isEnd) =>
                {
                    var rsp = obj as Rsp331100;
                    RspLogin rspLogin = new RspLogin();
                    // The reply's error number and text are passed on in every case; the User is
                    // changed only when ErrorNo is 0.
                    rspLogin.ErrorNo = rsp.ErrorNo;
                    rspLogin.ErrorInfo = rsp.ErrorInfo;
                    //登录成功记录token，并初始化报单编号管理
                    if (rsp.ErrorNo == 0)
                    {
                        // A successful login rewrites the shared User: dates, account details,
                        // token, branch and node id. Every later request reads these, so requests
                        // built before this point carry whatever the User held earlier.
                        this.User.InitDate = rsp.InitDate;
                        this.User.CurrTime = rsp.CurrTime;
                        this.User.LastDate = rsp.LastDate;
                        // An unset entrust way (char 0) is taken from the reply, or becomes '7'
                        // when the reply's is 0 too. User 0 with reply 0 gives '7', User 0 with
                        // reply '5' gives '5', and a value the User already had is kept.
                        if (this.User.OpEntrustWay == 0)
                        {
                            this.User.OpEntrustWay = rsp.OpEntrustWay == 0 ? '7' : rsp.OpEntrustWay;
                        }
                        this.User.AccountName = rsp.AccountName;
                        this.User.AccountID = rsp.AccountID;
                        this.User.AccountStatus = rsp.AccountStatus;
                        this.User.RoleType = rsp.RoleType;
                        this.User.SysStatus = rsp.SysStatus;
                        this.User.UserToken = rsp.UserToken;
                        this.User.BranchNo = rsp.BranchNo;
                        this.User.SysnodeId = rsp.SysnodeId;
                        // Order-reference numbering is initialised from the updated User, and only
                        // after a successful login.
                        OrderRefMgr.GetInstance().Init(this.User);
                    }
                    // Called once per reply record with the helper's isEnd, on success and on
                    // failure alike.
                    callback?.Invoke(rspLogin, isEnd);
                }).Execute(this.currSendRecvManager);
            });
            // Same early release of trigger as in ReqAuthenticate, for a channel that is already
            // connected.
            if (this.currSendRecvManager != null && this.currSendRecvManager.IsConnected())
            {
                this.trigger.Set();
            }
            return 0;
        }

        /// <summary>
        /// 客户口令修改
        /// 与期货不同 SpecialFlag 返回的字段含义不同
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ClientPwdMod(ReqClientPwdMod req, Action<RspClientPwdMod, bool> callback)
        {
            // Returns whatever Execute returns and sends the User's SysnodeId, like the other
            // account requests. SpecialFlag in the reply is passed through unchanged.
            return new RequestHelper<Req331101, Rsp331101>(
                new Req331101()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = this.User.OpBranchNo,
                    OpEntrustWay = this.User.OpEntrustWay,
                    BranchNo = this.User.BranchNo,
                    FundAccount = this.User.AccountID,
                    Password = req.Password,
                    PasswordType = req.PasswordType,
                    UserToken = this.User.UserToken,
                    NewPassword = req.NewPassword,
                }, (obj, isEnd) =>
                {
                    var rsp = obj as Rsp331101;
                    RspClientPwdMod tmprsp = new RspClientPwdMod();
                    tmprsp.RequestID = rsp.RequestID;
                    tmprsp.ErrorNo = rsp.ErrorNo;
                    tmprsp.ErrorInfo = rsp.ErrorInfo;
                    tmprsp.SpecialFlag = rsp.SpecialFlag;
                    callback?.Invoke(tmprsp, isEnd);
                }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }

        /// <summary>
        ///  期权 预检合约最大委托数
        /// </summary>
        public override int ReqCheckAmount(ReqCheckAmountField req, Action<RspCheckAmount, bool> callback)
        {
            // Builds 333001 from the logged-in User plus the order's exchange, code, side, price
            // and property, then returns Execute's result.
            Req333001 treq = new Req333001();
            treq.RequestID = req.RequestID;

            treq.UserToken = this.User.UserToken;
            // OpBranchNo is filled from BranchNo rather than OpBranchNo, the same choice
            // ReqCheckCode makes.
            treq.OpBranchNo = this.User.BranchNo;
            treq.OpEntrustWay = this.User.OpEntrustWay;
            treq.BranchNo = this.User.BranchNo;
            treq.TradeUnit = this.User.AccountID;
            treq.Password = this.User.Password;

            treq.ExchangeType = req.ExchangeType;
            treq.StockCode = req.EntrustCode;
            treq.EntrustBs = req.EntrustBs;
            treq.EntrustPrice = req.EntrustPrice;
            treq.EntrustProp = req.EntrustProp;
            return new RequestHelper<Req333001, Rsp333001>(
                treq, (obj, isEnd) =>
                {
                    var rsp = obj as Rsp333001;
                    RspCheckAmount tmprsp = new RspCheckAmount();
                    // The response takes its RequestID from the request object, not from the
                    // reply.
                    tmprsp.RequestID = treq.RequestID;
                    tmprsp.ErrorInfo = rsp.ErrorInfo;
                    tmprsp.ErrorNo = rsp.ErrorNo;
                    tmprsp.EnableAmount = rsp.EnableAmount;
                    // The reply's HighAmount is reported as MaxEntrustAmount, next to
                    // EnableAmount.
                    tmprsp.MaxEntrustAmount = rsp.HighAmount;
                    callback?.Invoke(tmprsp, isEnd);
                }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }

        /// <summary>
        /// 2017-07-14 期权业务增加 333000合约交易信息查询 接口
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqCheckCode(ReqCheckCodeField req, Action<RspCheckCode, bool> callback)
        {
            // Asks 333000 about one contract. The callback receives its price limits, last price,
            // minimum and maximum amounts and the enable balance.
            return new RequestHelper<Req333000, Rsp333000>(
                new Req333000()
                {
                    RequestID = req.RequestID,
                    UserToken = this.User.UserToken,
                    OpBranchNo = this.User.BranchNo,// 代码表里写的是this.User.OpBranchNo ，但token为空，说用this.User.BranchNo         
                    OpEntrustWay = this.User.OpEntrustWay,// 代码表里写的是this.User.OpEntrustWay，见验证，奇怪
                    BranchNo = this.User.BranchNo,
                    TradeUnit = this.User.AccountID,
                    Password = this.User.Password,
                    ExchangeType = req.ExchangeType,
                    StockCode = req.EntrustCode,
                }, (obj, isEnd) =>
                {
                    var rsp = obj as Rsp333000;
                    RspCheckCode tmprsp = new RspCheckCode();
                    tmprsp.ErrorInfo = rsp.ErrorInfo;
                    tmprsp.ErrorNo = rsp.ErrorNo;
                    tmprsp.RequestID = rsp.RequestID;
                    tmprsp.ExchangeType = rsp.ExchangeType;
                    tmprsp.EntrustCode = rsp.StockCode;
                    tmprsp.EnableBalance = rsp.EnableBalance;
                    tmprsp.UpPrice = rsp.UpPrice;
                    tmprsp.DownPrice = rsp.DownPrice;
                    tmprsp.LastPrice = rsp.LastPrice;
                    tmprsp.LowAmount = rsp.LowAmount;
                    tmprsp.HighAmount = rsp.HighAmount;
                    callback?.Invoke(tmprsp, isEnd);
                }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }

        /// <summary>
        /// 期权 合约资产查询 当前资金情况  对应期货 请求客户资金
        /// 查询返回资金和合规视图 字段差异较大，一般只用这些个字段
        ///    SecuQryFund.RealBuyBalance =  123;//设置实时买入轧差
        ///    SecuQryFund.FetchBalance = 123;  //设置可提轧差
        /// </summary>
        public override int QryFund(ReqQryField req, Action<RspSecuQryFund, bool> callback)
        {
            // A single-page request. The caller's PositionStr and RequestNum are sent, and the
            // returned PositionStr is handed back, but no follow-up page is queued here.
            Req332254 nreq = new Req332254();
            nreq.RequestID = req.RequestID;
            nreq.OpBranchNo = this.User.OpBranchNo;
            nreq.OpEntrustWay = this.User.OpEntrustWay;
            nreq.OperatorNo = this.User.OperatorNo;
            nreq.Password = this.User.Password;
            nreq.UserToken = this.User.UserToken;
            nreq.BranchNo = this.User.BranchNo;
            nreq.PtinvestAccount = req.PtinvestAccount;
            nreq.TradeUnit = this.User.AccountID;
            nreq.MoneyType = req.MoneyType;
            nreq.PositionStr = req.PositionStr;
            nreq.RequestNum = req.RequestNum;
            return new RequestHelper<Req332254, Rsp332254>(nreq, (obj, isend) =>
            {
                Rsp332254 rsp = obj as Rsp332254;
                RspSecuQryFund _rspf = new RspSecuQryFund();
                _rspf.RequestID = rsp.RequestID;
                _rspf.ErrorNo = rsp.ErrorNo;
                _rspf.ErrorInfo = rsp.ErrorInfo;
                // BranchNo and TradeUnit are filled from the User, not from the reply.
                _rspf.BranchNo = this.User.BranchNo;
                _rspf.PtinvestAccount = rsp.PtinvestAccount;
                _rspf.TradeUnit = this.User.AccountID;//账户代码
                _rspf.MoneyType = rsp.MoneyType;
                _rspf.TotalAsset = rsp.TotalAsset;
                _rspf.SumIncome = rsp.SumIncome;
                _rspf.MarketValue = rsp.MarketValue;
                _rspf.CurrentBalance = rsp.CurrentBalance;;
                _rspf.EnableBalance = rsp.EnableBalance;
                _rspf.FrozenBalance = rsp.FrozenBalance;
                _rspf.UnFrozenBalance = rsp.UnfrozenBalance;
                _rspf.FundBalance = rsp.FundBalance;
                _rspf.PositionStr = rsp.PositionStr;

                //期权合规视图
                _rspf.EntrustBuyBalance = rsp.EntrustBuyBalance;
                _rspf.FetchBalance = rsp.FetchBalance;
                _rspf.RealBuyBalance = rsp.RealBuyBalance;

                callback.Invoke(_rspf, isend);
            }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }


        /// <summary>
        /// 2016-12-30 查询持仓
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            // The request carries the caller's exchange, code, query mode, position string and
            // request count; further pages go through PagingData.
            Req333104 nreq = new Req333104();
            nreq = new Req333104()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                OperatorNo = this.User.OperatorNo,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                PtinvestAccount = req.PtinvestAccount,
                BranchNo = this.User.BranchNo,
                TradeUnit = this.User.AccountID,
                ExchangeType = req.ExchangeType,
                StockCode = req.Code,
                QueryMode = req.QueryMode,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum,
                EnExchangeType = req.EnExchangeType
            };
            // Reflection info for this method, captured outside the callback, tells PagingData
            // which method to call again for the next page.
            var now = new StackFrame(0).GetMethod();
            return new RequestHelper<Req333104, Rsp333104>(nreq, (obj, isend) =>
             {
                 Rsp333104 rsp = obj as Rsp333104;
                 // On a page's last record with a non-empty PositionStr, req is updated and queued
                 // for another call before this record is delivered. The callback still receives
                 // isend true, so a caller sees true once per page.
                 if (isend && !string.IsNullOrEmpty(rsp.PositionStr))
                 {
                     req.PositionStr = rsp.PositionStr;
                     PagingData.GetInstance().EnterQueue(this, now, req, callback);
                 }
                 RspQryHold RspHold = new RspQryHold();
                 RspHold.ErrorNo = rsp.ErrorNo;
                 RspHold.ErrorInfo = rsp.ErrorInfo;
                 // Hedge '-', EntrustBs '1' and EntrustKp '\0' are fixed values set on every
                 // position record.
                 RspHold.Hedge = '-';
                 RspHold.EntrustBs = '1';
                 RspHold.EntrustKp = '\0';
                 RspHold.FundAccount = rsp.TradeUnit;
                 RspHold.ExchangeType = rsp.ExchangeType;
                 RspHold.EntrustCode = rsp.StockCode;
                 RspHold.CodeName = rsp.StockName;
                 // CurrentAmount fills both HoldAmount and CurrentAmount, and EnableAmount also
                 // fills RealEnableAmount below.
                 RspHold.HoldAmount = rsp.CurrentAmount;
                 RspHold.CurrentAmount = rsp.CurrentAmount;
                 RspHold.EnableAmount = rsp.EnableAmount;
                 // The real buy and sell amounts are converted to double for the shared model.
                 RspHold.RealBuyAmount = (double)rsp.RealBuyAmount;
                 RspHold.RealSellAmount = (double)rsp.RealSellAmount;
                 RspHold.UncomeBuyAmount = rsp.UncomeBuyAmount;
                 RspHold.UncomeSellAmount = rsp.UncomeSellAmount;
                 RspHold.EntrustSellAmount = rsp.EntrustSellAmount;
                 RspHold.LastPrice = rsp.LastPrice;
                 RspHold.CostPrice = rsp.CostPrice;
                 RspHold.KeepCostPrice = rsp.KeepCostPrice;
                 RspHold.IncomeBalance = rsp.IncomeBalance;
                 RspHold.RealEnableAmount = rsp.EnableAmount;
                 RspHold.MarketValue = rsp.MarketValue;
                 RspHold.AveragePrice = rsp.AvBuyPrice;
                 // IncomeBalance was set from IncomeBalance above; this later AvIncomeBalance
                 // value is the one delivered.
                 RspHold.IncomeBalance = rsp.AvIncomeBalance;
                 RspHold.CostBalace = rsp.CostBalance;
                 //期权增加的字段
                 RspHold.FrozenAmount = rsp.FrozenAmount;
                 //查询结果集
                 RspHold.PositionStr = rsp.PositionStr;
                 callback.Invoke(RspHold, isend);
             }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }


        public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            // Built field by field from the caller's filters and paging values plus the User's
            // identity.
            Req333101 nreq = new Req333101();
            var now = new StackFrame(0).GetMethod();
            nreq.RequestID = req.RequestID;
            nreq.OpBranchNo = this.User.OpBranchNo;
            nreq.OpEntrustWay = this.User.OpEntrustWay;
            nreq.Password = this.User.Password;
            nreq.UserToken = this.User.UserToken;
            nreq.PtinvestAccount = req.PtinvestAccount;
            nreq.BranchNo = this.User.BranchNo;
            nreq.TradeUnit = this.User.AccountID;
            nreq.ExchangeType = req.ExchangeType;
            nreq.StockCode = req.Code;
            nreq.SortDirection = req.QueryDirection;
            nreq.ActionIn = req.ActionIn;
            nreq.LocateEntrustNo = req.LocateEntrustNo;
            // QueryType is converted to char, and QueryMode is always '0' whatever the caller
            // passed.
            nreq.QueryType = (char)req.QueryType;
            nreq.QueryMode = '0';
            nreq.EtfFlag = req.EtfFlag;
            nreq.PositionStr = req.PositionStr;
            nreq.RequestNum = req.RequestNum;
            nreq.ReportNo = req.ReportNo;
            nreq.OrderId = req.OrderId;
            nreq.OrigOrderId = req.OrigOrderId;
            nreq.EnExchangeType = req.EnExchangeType;
            nreq.EnEntrustProp = req.EnEntrustProp;
            return new RequestHelper<Req333101, Rsp333101>(nreq, (obj, isend) =>
            {
                Rsp333101 rsp = obj as Rsp333101;
                //根据后台查询输入的查询标志和定义的选择字符 PositionStr(设置为1) PostQueryMode(设置为Y), 业务系统按页按顺序返回查询结果 
                //（pageend字段：该分页接口最后一页标志，1:是）,同时返回上送的查询标志和定义的选择字符
                if (isend && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    // Same paging as QryHold: the next page is queued, and this record still
                    // carries isend true.
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, now, req, callback);
                }

                RspQryOrder rspOrder = new RspQryOrder();
                rspOrder.ErrorNo = rsp.ErrorNo;
                //Hedge （限价冻结） EntrustKp(开平标志 ) EntrustCode（合约代码）
                rspOrder.ErrorInfo = rsp.ErrorInfo;
                rspOrder.InitDate = rsp.InitDate;
                // Hedge '\0' and EntrustKp '-' are fixed on every order record.
                rspOrder.Hedge = '\0';
                rspOrder.EntrustKp = '-';
                rspOrder.FundAccount = rsp.TradeUnit;
                rspOrder.BatchNo = rsp.BatchNo;
                rspOrder.EntrustNo = rsp.EntrustNo;
                rspOrder.ExchangeType = rsp.ExchangeType;
                rspOrder.EntrustCode = rsp.StockCode;
                rspOrder.EntrustBs = rsp.EntrustBs;
                rspOrder.EntrustPrice = rsp.EntrustPrice;
                rspOrder.EntrustAmount = rsp.EntrustAmount;
                rspOrder.BusinessAmount = rsp.BusinessAmount;
                rspOrder.BusinessPrice = rsp.BusinessPrice;
                rspOrder.EntrustType = rsp.EntrustType;
                rspOrder.EntrustStatus = rsp.EntrustStatus;
                rspOrder.EntrustTime = rsp.EntrustTime;
                rspOrder.EntrustProp = rsp.EntrustProp;
                rspOrder.CodeName = rsp.StockName;
                // The reply's CancelInfo is exposed as ErrorMessage.
                rspOrder.ErrorMessage = rsp.CancelInfo;
                rspOrder.WithdrawAmount = rsp.WithdrawAmount;
                rspOrder.DirectNo = rsp.DirectNo;
                rspOrder.BusinessBalance = rsp.BusinessBalance;
                // Replaces the value set above. A zero EntrustTime falls back to ReportTime, so
                // EntrustTime 0 with ReportTime 93015 gives 93015, while a non-zero EntrustTime is
                // kept.
                rspOrder.EntrustTime = rsp.EntrustTime == 0 ? rsp.ReportTime : rsp.EntrustTime;

                //复合投资形式 期权需要增加的字段
                rspOrder.AssetProp = rsp.AssetProp;
                //操作备注
                rspOrder.EntrustReference = rsp.EntrustReference;
                rspOrder.SessionNo = rsp.SessionNo;
                rspOrder.SerialNo = rsp.SerialNo;
                rspOrder.PositionStr = rsp.PositionStr;
                // ReportNo in its string form becomes ConfirmId.
                rspOrder.ConfirmId = rsp.ReportNo.ToString();
                callback.Invoke(rspOrder, isend);
            }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }
        public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            Req333102 nreq = new Req333102();
            nreq.RequestID = req.RequestID;
            nreq.OpBranchNo = this.User.OpBranchNo;
            nreq.OpEntrustWay = this.User.OpEntrustWay;
            nreq.OperatorNo = this.User.OperatorNo;
            nreq.Password = this.User.Password;
            nreq.UserToken = this.User.UserToken;
            nreq.PtinvestAccount = req.PtinvestAccount;
            nreq.BranchNo = this.User.BranchNo;
            nreq.TradeUnit = this.User.AccountID;
            nreq.ExchangeType = req.ExchangeType;
            nreq.StockCode = req.Code;
            nreq.SerialNo = req.SerialNo;
            nreq.QueryDirection = req.QueryDirection;
            // QueryMode '0' and QueryType '1' are fixed for trade queries.
            nreq.QueryMode = '0';
            nreq.QueryType = '1';
            nreq.EtfFlag = req.EtfFlag;
            nreq.DirectNo = req.DirectNo;
            nreq.PositionStr = req.PositionStr;
            nreq.RequestNum = req.RequestNum;
            nreq.EnPtEntrustProp = req.EnPtEntrustProp;
            nreq.OfFlag = req.OfFlag;
            nreq.RetransType = req.RetransType;

            nreq.CombiNo = req.CombiNo;
            nreq.BusinessSerialNo = req.BusinessSerialNo;
            nreq.ReportNo = req.ReportNo;
            nreq.OrderId = req.OrderId;
            nreq.OrigOrderId = req.OrigOrderId;
            nreq.EnExchangeType = req.EnExchangeType;
            // A position string stored by an earlier QryBusiness call overrides the caller's
            // PositionStr. A new call therefore resumes after the last page a previous call
            // reached, not at req's position.
            if (this.client_query_position_dic.ContainsKey(nreq.FunctionID))
            {
                nreq.PositionStr = this.client_query_position_dic[nreq.FunctionID];
            }
            var now = new StackFrame(0).GetMethod();
            return new RequestHelper<Req333102, Rsp333102>(nreq, (obj, isend) =>
             {
                 Rsp333102 rsp = obj as Rsp333102;
                 // At a page end with more data, the new position is stored under this FunctionID
                 // for later calls and req is queued for the next page. isend still passes through
                 // as true.
                 if (isend && !string.IsNullOrEmpty(rsp.PositionStr))
                 {
                     if (this.client_query_position_dic.ContainsKey(nreq.FunctionID))
                     {
                         this.client_query_position_dic[nreq.FunctionID] = rsp.PositionStr;
                     }
                     else
                     {
                         this.client_query_position_dic.Add(nreq.FunctionID, rsp.PositionStr);
                     }
                     req.PositionStr = rsp.PositionStr;
                     PagingData.GetInstance().EnterQueue(this, now, req, callback);
                 }
                 RspQryBusiness rspbus = new RspQryBusiness();
                 rspbus.RequestID = rsp.RequestID;
                 rspbus.ErrorNo = rsp.ErrorNo;
                 rspbus.ErrorInfo = rsp.ErrorInfo;
                 rspbus.HedgeType = '-';
                 rspbus.EntrustKp = '\0';
                 rspbus.InitDate = rsp.InitDate;
                 rspbus.SerialNo = rsp.SerialNo;
                 rspbus.FundAccount = rsp.TradeUnit;
                 rspbus.ExchangeType = rsp.ExchangeType;
                 rspbus.EntrustCode = rsp.StockCode;
                 rspbus.EntrustBs = rsp.EntrustBs;
                 rspbus.BusinessPrice = rsp.BusinessPrice;
                 rspbus.BusinessAmount = rsp.BusinessAmount;
                 rspbus.BusinessTime = rsp.BusinessTime;
                 rspbus.RealType = rsp.RealType;
                 rspbus.RealStatus = rsp.RealStatus;
                 rspbus.EntrustNo = rsp.EntrustNo;
                 rspbus.BusinessBalance = rsp.BusinessBalance;
                 rspbus.CodeName = rsp.StockName;
                 rspbus.EntrustProp = rsp.EntrustProp;
                 // BusinessId falls back to BusinessNo's string form when the text id is blank or
                 // whitespace.
                 if (!string.IsNullOrWhiteSpace(rsp.BusinessId))
                 {
                     rspbus.BusinessId = rsp.BusinessId;
                 }
                 else
                 {
                     rspbus.BusinessId = rsp.BusinessNo.ToString();
                 }
                 rspbus.PositionStr = rsp.PositionStr;
                 rspbus.EntrustReference = rsp.EntrustReference;
                 rspbus.SessionNo = rsp.SessionNo;
                 rspbus.BusinessSerialNo = rsp.BusinessSerialNo;
                 rspbus.CombiNo = rsp.CombiNo;
                 rspbus.ReportNo = rsp.ReportNo;
                 rspbus.OrderId = rsp.OrderId;
                 rspbus.OrigOrderId = rsp.OrigOrderId;
                 rspbus.CurrTime = rsp.CurrTime;
                 rspbus.CurrDate = rsp.CurrDate;
                 callback.Invoke(rspbus, isend);
             }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }
        public override int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Queries option contracts only (StockType OPTIONS, QueryType '1') page by page, and
            // turns each record into a quote snapshot.
            Req330300 nreq = new Req330300()
            {
                RequestID = req.RequestID,
                ExchangeType = req.ExchangeType,
                StockCode = req.Code,
                ActionIn = req.ActionIn,//期权需要更改属性
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum,
                QueryType = '1',
                StockType = StockTypeDefine.OPTIONS
            };
            var now = new StackFrame(0).GetMethod();
            return new RequestHelper<Req330300, Rsp330300>(nreq, (obj, isend) =>
             {
                 Rsp330300 rsp = obj as Rsp330300;
                 RspQryHQSnapshot hx = new RspQryHQSnapshot();
                 bool isEndFlag = isend;
                 // Counts one per delivered record across all pages and is logged when the final
                 // page ends. It is not reset here, so repeated queries keep adding to it.
                 this.CodeCount++;
                 if (isend)
                 {
                     // Unlike QryHold, a page end with more data is reported with isEndFlag false,
                     // so only the final page's last record carries true.
                     if (!string.IsNullOrEmpty(rsp.PositionStr))
                     {
                         isEndFlag = false;
                         req.PositionStr = rsp.PositionStr;
                         PagingData.GetInstance().EnterQueue(this, now, req, callback);
                     }
                     else
                     {
                         isEndFlag = true;
                         NLogger.LogSysInfo($"Ufx330300 QryCodeInfo 数据量：{now.ToString()}: {this.CodeCount}");
                     }
                 }
                 // Replaces the empty snapshot created above with the converted record.
                 hx = TransformData.SecuCodeInfoToHQCode(rsp);
                 callback?.Invoke(hx, isEndFlag);
             }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }
        /// <summary>
        /// 期权委托下单
        /// </summary>       
        public override int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            // Places an order for the logged-in User's account, operator and password.
            // ReqOrderInsert sends the same 333002 but takes account, operator and password from
            // the request.
            Req333002 nreq = new Req333002()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                BranchNo = this.User.BranchNo,
                TradeUnit = this.User.AccountID,
                OperatorNo = this.User.OperatorNo,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                ExchangeType = req.ExchangeType,
                StockCode = req.EntrustCode,
                EntrustAmount = req.EntrustAmount,
                EntrustPrice = req.EntrustPrice,
                EntrustBs = req.EntrustBs,
                EntrustProp = req.EntrustProp,
                DirectNo = req.DirectNo,
                BatchNo = req.BatchNo,
                EntrustReference = req.EntrustReference
            };
            return new RequestHelper<Req333002, Rsp333002>(nreq, (obj, isend) =>
             {
                 Rsp333002 rsp = obj as Rsp333002;
                 RspEntrust RE = new RspEntrust();
                 RE.RequestID = rsp.RequestID;
                 RE.ErrorNo = rsp.ErrorNo;
                 RE.ErrorInfo = rsp.ErrorInfo;
                 RE.InitDate = rsp.InitDate;
                 RE.DirectNo = rsp.DirectNo;
                 RE.EntrustNo = rsp.EntrustNo;
                 RE.EntrustReference = rsp.EntrustReference;
                 // A blank EntrustReference in the reply is replaced by the one the caller sent,
                 // so the caller can match the reply to its own reference.
                 if (string.IsNullOrWhiteSpace(RE.EntrustReference))
                 {
                     RE.EntrustReference = req.EntrustReference;
                 }
                 RE.SessionNo = rsp.SessionNo;
                 RE.BatchNo = rsp.BatchNo;
                 RE.EntrustTime = rsp.EntrustTime;
                 RE.CombiNo = rsp.CombiNo;
                 RE.ReportNo = rsp.ReportNo;
                 RE.SeatNo = rsp.SeatNo;
                 RE.OrderId = rsp.OrderId;
                 RE.OrigOrderId = rsp.OrigOrderId;
                 callback.Invoke(RE, isend);
             }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }

        /// <summary>
        /// 期权下单
        /// </summary>
        public override int ReqOrderInsert(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            // TradeUnit, OperatorNo and Password come from req; the token, branches and entrust
            // way still come from the User.
            Req333002 nreq = new Req333002()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                BranchNo = this.User.BranchNo,
                TradeUnit = req.FundAccount,
                OperatorNo = req.OperatorNo,
                Password = req.Password,
                UserToken = this.User.UserToken,
                ExchangeType = req.ExchangeType,
                StockCode = req.EntrustCode,
                EntrustAmount = req.EntrustAmount,
                EntrustPrice = req.EntrustPrice,
                EntrustBs = req.EntrustBs,
                EntrustProp = req.EntrustProp,
                DirectNo = req.DirectNo,
                BatchNo = req.BatchNo,
                EntrustReference = req.EntrustReference
            };
            return new RequestHelper<Req333002, Rsp333002>(nreq, (obj, isend) =>
             {
                 Rsp333002 rsp = obj as Rsp333002;
                 RspEntrust RE = new RspEntrust();
                 RE.RequestID = rsp.RequestID;
                 RE.ErrorNo = rsp.ErrorNo;
                 RE.ErrorInfo = rsp.ErrorInfo;
                 RE.InitDate = rsp.InitDate;
                 RE.DirectNo = rsp.DirectNo;
                 RE.EntrustNo = rsp.EntrustNo;
                 RE.EntrustReference = rsp.EntrustReference;
                 RE.SessionNo = rsp.SessionNo;
                 RE.BatchNo = rsp.BatchNo;
                 RE.EntrustTime = rsp.EntrustTime;
                 RE.CombiNo = rsp.CombiNo;
                 RE.ReportNo = rsp.ReportNo;
                 RE.SeatNo = rsp.SeatNo;
                 RE.OrderId = rsp.OrderId;
                 RE.OrigOrderId = rsp.OrigOrderId;
                 // EntrustCode is not copied from the reply above, so it is filled from the
                 // request whenever it is still blank.
                 if (string.IsNullOrWhiteSpace(RE.EntrustCode))
                 {
                     RE.EntrustCode = req.EntrustCode;
                 }
                 // Same fallback as ReqEntrust: the caller's reference stands in when the reply's
                 // is blank.
                 if (string.IsNullOrWhiteSpace(rsp.EntrustReference))
                 {
                     RE.EntrustReference = req.EntrustReference;
                 }
                 callback.Invoke(RE, isend);
             }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }
        /// <summary>
        /// 2016-12-30 期权撤单
        /// </summary>
        public override int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
        {
            // Cancels by exchange, EntrustNo and reference using the User's identity. The reply's
            // old-order fields (EntrustNoOld, EntrustStatusOld, ReportNoOld) are passed through.
            Req333017 nreq = new Req333017()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                PtinvestAccount = req.PtinvestAccount,
                BranchNo = this.User.BranchNo,
                TradeUnit = this.User.AccountID,
                OperatorNo = this.User.OperatorNo,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                BatchFlag = req.BatchFlag,
                ExchangeType = req.ExchangeType,
                EntrustNo = req.EntrustNo,
                EntrustReference = req.EntrustReference,
                PropAuditOperatorNo = req.PropAuditOperatorNo,
                PropAuditOpStation = req.PropAuditOpStation
            };
            return new RequestHelper<Req333017, Rsp333017>(nreq, (obj, isend) =>
             {
                 Rsp333017 rsp = obj as Rsp333017;
                 RspWithdraw RW = new RspWithdraw();
                 RW.RequestID = rsp.RequestID;
                 RW.ErrorNo = rsp.ErrorNo;
                 RW.ErrorInfo = rsp.ErrorInfo;
                 RW.InitDate = rsp.InitDate;
                 RW.DirectNo = rsp.DirectNo;
                 RW.EntrustNo = rsp.EntrustNo;
                 RW.EntrustReference = rsp.EntrustReference;
                 RW.SessionNo = rsp.SessionNo;
                 RW.EntrustNoOld = rsp.EntrustNoOld;
                 RW.ExchangeType = rsp.ExchangeType;
                 RW.StockCode = rsp.StockCode;
                 RW.MoneyType = rsp.MoneyType;
                 RW.EntrustStatusOld = rsp.EntrustStatusOld;
                 RW.ReportNoOld = rsp.ReportNoOld;
                 RW.OrderId = rsp.OrderId;
                 RW.OrigOrderId = rsp.OrigOrderId;
                 RW.SeatNo = rsp.SeatNo;
                 callback.Invoke(RW, isend);
             }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }

        /// <summary>
        /// 2017-05-25 期权业务增加 客户银行账户查询 接口
        /// </summary>
        public override int ReqClientBankAccountQry(ReqClientBankacctQry req, Action<RspClientBankacctQry, bool> callback)
        {
            // One request with money type and bank number; each reply record is mapped field for
            // field.
            Req331157 nreq = new Req331157()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                BranchNo = this.User.BranchNo,
                FundAccount = this.User.AccountID,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                MoneyType = req.MoneyType,
                BankNo = req.BankNo,
            };
            return new RequestHelper<Req331157, Rsp331157>(nreq, (obj, isend) =>
              {
                  Rsp331157 rsp = obj as Rsp331157;
                  RspClientBankacctQry RPCBAQry = new RspClientBankacctQry();
                  RPCBAQry.RequestID = rsp.RequestID;
                  RPCBAQry.ErrorNo = rsp.ErrorNo;
                  RPCBAQry.ErrorInfo = rsp.ErrorInfo;
                  RPCBAQry.OpenDate = rsp.OpenDate;
                  RPCBAQry.FundAccount = rsp.FundAccount;
                  RPCBAQry.MoneyType = rsp.MoneyType;
                  RPCBAQry.BankNo = rsp.BankNo;
                  RPCBAQry.BankName = rsp.BankName;
                  RPCBAQry.BankAccount = rsp.BankAccount;
                  RPCBAQry.BkaccountStatus = rsp.BkaccountStatus;
                  callback.Invoke(RPCBAQry, isend);
              }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }

        /// <summary>
        /// 2017-05-25 期权业务增加 期权银行转账请求 接口
        /// </summary>
        public override int ReqBankTransfer(ReqBankTransfer req, Action<RspBankTransfer, bool> callback)
        {
            // Carries both the fund and the bank password from req. The reply gives the EntrustNo,
            // and echoes bank, currency and amount.
            Req332200 nreq = new Req332200()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                BranchNo = this.User.BranchNo,
                FundAccount = this.User.AccountID,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                MoneyType = req.MoneyType,
                BankNo = req.BankNo,
                TransferDirection = req.TransferDirection,
                OccurBalance = req.OccurBalance,
                FundPassword = req.FundPassword,
                BankPassword = req.BankPassword,
                remark = req.remark
            };
            return new RequestHelper<Req332200, Rsp332200>(nreq, (obj, isend) =>
            {
                Rsp332200 rsp = obj as Rsp332200;
                RspBankTransfer rspBankTransfer = new RspBankTransfer();
                rspBankTransfer.RequestID = rsp.RequestID;
                rspBankTransfer.ErrorNo = rsp.ErrorNo;
                rspBankTransfer.ErrorInfo = rsp.ErrorInfo;
                rspBankTransfer.EntrustNo = rsp.EntrustNo;
                rspBankTransfer.BankNo = rsp.BankNo;
                rspBankTransfer.MoneyType = rsp.MoneyType;
                rspBankTransfer.OccurBalance = rsp.OccurBalance;
                callback?.Invoke(rspBankTransfer, isend);
            }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }

        /// <summary>
        /// 2017-05-25 期权业务增加 期权银行转账请求流水查询 接口
        /// </summary>
        public override int ReqBanktransferQry(ReqBanktransferQry req, Action<RspBanktransferQry, bool> callback)
        {
            // Transfer history with the caller's paging fields. As in QryFund, the returned
            // PositionStr is passed back but no next page is queued.
            Req332250 nreq = new Req332250()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                BranchNo = this.User.BranchNo,
                FundAccount = this.User.AccountID,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                BankNo = req.BankNo,
                EntrustNo = req.EntrustNo,
                QueryType = req.QueryType,
                ActionIn = req.ActionIn,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum,
                SortDirection = req.SortDirection
            };
            return new RequestHelper<Req332250, Rsp332250>(nreq, (obj, isend) =>
            {
                Rsp332250 rsp = obj as Rsp332250;
                RspBanktransferQry rspBankTransferQry = new RspBanktransferQry();
                rspBankTransferQry.RequestID = rsp.RequestID;
                rspBankTransferQry.ErrorNo = rsp.ErrorNo;
                rspBankTransferQry.ErrorInfo = rsp.ErrorInfo;

                // BranchNo comes from the User, not from the reply.
                rspBankTransferQry.BranchNo = this.User.BranchNo;

                rspBankTransferQry.FundAccount = rsp.FundAccount;
                rspBankTransferQry.BankNo = rsp.BankNo;
                rspBankTransferQry.BankName = rsp.BankName;
                rspBankTransferQry.TransName = rsp.TransName;
                rspBankTransferQry.EntrustNo = rsp.EntrustNo;
                rspBankTransferQry.BusinessType = rsp.BusinessType;
                rspBankTransferQry.SourceFlag = rsp.SourceFlag;
                rspBankTransferQry.MoneyType = rsp.MoneyType;
                rspBankTransferQry.OccurBalance = rsp.OccurBalance;
                rspBankTransferQry.EntrustTime = rsp.EntrustTime;
                rspBankTransferQry.EntrustStatus = rsp.EntrustStatus;
                rspBankTransferQry.BktransStatus = rsp.BktransStatus;
                rspBankTransferQry.CancelInfo = rsp.CancelInfo;
                rspBankTransferQry.BankErrorInfo = rsp.BankErrorInfo;
                rspBankTransferQry.Remark = rsp.Remark;
                //复合投资形式 期权需要增加的字段
                rspBankTransferQry.AssetProp = rsp.AssetProp;
                rspBankTransferQry.PositionStr = rsp.PositionStr;
                callback.Invoke(rspBankTransferQry, isend);
            }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }
        /// <summary>
        /// 期权业务增加 流水查询 接口
        /// </summary>
        public override int ReqJourQry(ReqjourQry req, Action<RspjourQry, bool> callback)
        {
            Req332252 nreq = new Req332252()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                BranchNo = this.User.BranchNo,
                FundAccount = this.User.AccountID,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                MoneyType = req.MoneyType,
                QueryDirection = req.QueryDirection,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum
            };
            var now = new StackFrame(0).GetMethod();
            // RequestHelper2 hands over the error info, the record and the request ID separately.
            // obj is null when there is no record, and then only RequestID, the error fields and
            // isend reach the caller.
            return new RequestHelper2<Req332252, Rsp332252>(nreq, (rspInfo, obj, requestId, isend) =>
             {
                 RspjourQry o = new RspjourQry();
                 o.RequestID = requestId;
                 o.ErrorNo = rspInfo.ErrorNo;
                 o.ErrorInfo = rspInfo.ErrorInfo;
                 bool isendflag = isend;
                 if (obj != null)
                 {
                     var rsp = obj as Rsp332252;
                     o.BusinessDate = rsp.BusinessDate;
                     o.SerialNo = rsp.SerialNo;
                     o.BusinessFlag = rsp.BusinessFlag;
                     o.BusinessName = rsp.BusinessName;
                     o.OccurBalance = rsp.OccurBalance;
                     o.PostBalance = rsp.PostBalance;
                     o.MoneyType = rsp.MoneyType;
                     o.Remark = rsp.Remark;
                     o.EntrustBs = rsp.EntrustBs;
                     o.OccurAmount = rsp.OccurAmount;
                     o.ExchangeType = rsp.ExchangeType;
                     o.StockAccount = rsp.StockAccount;
                     // StockCode takes StockAccount, or the User's AccountID when StockAccount is
                     // blank; the reply's StockCode is not read.
                     o.StockCode = string.IsNullOrWhiteSpace(rsp.StockAccount) ? this.User.AccountID : rsp.StockAccount;
                     o.StockName = rsp.StockName;
                     o.BusinessPrice = rsp.BusinessPrice;
                     o.BusinessTime = rsp.BusinessTime;

                     //复合投资形式 期权需要增加的字段
                     o.AssetProp = rsp.AssetProp;
                     //PositionStr(查询漂移串, 返回后台漂移串, 当主⼦帐户的账户下列表数⽬超出⽤户每次请求个数时
                     //， 返回字符串表示定位此次查询的定位串，应答数据包返回此定位串，客户端 下次请求带上以便定位下⼀次查询。
                     //输⼊ 20字节输出20字节)
                     o.PositionStr = rsp.PositionStr;
                     o.BankNo = rsp.BankNo;
                     o.BeforBalance = rsp.BeforBalance;

                     // When more data remains, the page's last record is reported with isend false
                     // and the next page is queued, as in QryCodeInfo.
                     if (isend)
                     {
                         if (!string.IsNullOrEmpty(rsp.PositionStr))
                         {
                             isendflag = false;
                             req.PositionStr = rsp.PositionStr;
                             PagingData.GetInstance().EnterQueue(this, now, req, callback);
                         }
                         else
                         {
                             isendflag = true;
                         }
                     }
                 }

                 callback.Invoke(o, isendflag);
             }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }
        /// <summary>
        /// 2017-05-25 期权客户登陆
        /// </summary>
        public override int ReqSysLogin(ReqSysLogin req, Action<RspSysLogin, bool> callback)
        {
            // Sends 330000 with only the request ID and the User's branch and entrust way, without
            // SysnodeId or token, so it does not depend on ReqLogin having filled the User.
            Req330000 nreq = new Req330000() { RequestID = req.RequestID, OpBranchNo = this.User.OpBranchNo, OpEntrustWay = this.User.OpEntrustWay };
            return new RequestHelper<Req330000, Rsp330000>(nreq, (obj, isend) =>
            {
                Rsp330000 rsp = obj as Rsp330000;
                RspSysLogin rspLogin = new RspSysLogin();
                rspLogin.RequestID = rsp.RequestID;
                rspLogin.ErrorNo = rsp.ErrorNo;
                rspLogin.ErrorInfo = rsp.ErrorInfo;
                rspLogin.InitDate = rsp.InitDate;
                rspLogin.SysStatus = rsp.SysStatus;
                rspLogin.CurrDate = rsp.CurrDate;
                rspLogin.CurrTime = rsp.CurrTime;
                callback.Invoke(rspLogin, isend);
            }).Execute(this.currSendRecvManager);
        }
        public override int ReqBillInfoQry(ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback)
        {
            // Returns -1 and never calls the callback.
            return -1;
        }

        public override int ReqExchangeStatusQry(ReqExchangeStatusQry req, Action<RspFutuExchangeStatusQry, bool> callback)
        {
            // The callback runs on a separate task with ErrorNo 0 and empty type strings, a fixed
            // answer. The -1 return comes back at once and may arrive before or after that
            // callback.
            Task task = new Task(() =>
            {
                callback.Invoke(new RspFutuExchangeStatusQry
                {
                    ErrorNo = 0,
                    FutuExchType = string.Empty,
                    FutuCodeType = string.Empty
                }, true);
            });

            task.Start();

            return -1;
        }

        public override int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // The 400 request takes only code and exchange, with no user fields or SysnodeId.
            Req400 nreq = new Req400()
            {
                StockCode = req.Code,
                ExchangeType = req.ExchangeType
            };
            return new RequestHelper<Req400, Rsp400>(nreq, (obj, isend) =>
            {
                Rsp400 Ufxrsp400 = obj as Rsp400;
                RspQryHQSnapshot item = HQTool.HQTranstfer(Ufxrsp400);
                // Only successful replies reach the caller. On failure the error is logged and the
                // callback is not invoked, so a caller gets no answer for that code.
                if (Ufxrsp400.ErrorNo == 0)
                {
                    item.BusiType = BusiType.BusiSecu;
                    
                    // ExchangeType falls back to the requested one when the converted snapshot has
                    // none.
                    if(string.IsNullOrWhiteSpace(item.ExchangeType))
                    {
                        item.ExchangeType = req.ExchangeType;
                    }

                    callback.Invoke(item, isend);
                }
                else
                {
                    NLogger.LogSysError($"Ufx400 HQ code {req.ExchangeType}_{req.Code} is error error_no={Ufxrsp400.ErrorNo} " +
                        $"ErrorInfo={Ufxrsp400.ErrorInfo??""}", "QryCodeQuote");
                }
                
            }).Execute(this.currSendRecvManager);
        }
        /// <summary>
        /// 期权历史资金股份
        /// </summary>
        public override int ReqHisFundStockAllQry(ReqHisFundStockAllQry req, Action<RspHisFundStockAllQry, bool> callback)
        {
            Req339306 nreq = new Req339306()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                FundAccount = this.User.AccountID,
                BranchNo = this.User.BranchNo,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                StartDate = req.StartDate,
                EndDate = req.EndDate,
                MoneyType = req.MoneyType,
                QueryMode = req.QueryMode,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum
            };
            // Captured for PagingData so the same method is called again for the next page.
            var now = new StackFrame(0).GetMethod();
            return new RequestHelper<Req339306, Rsp339306>(nreq, (obj, isend) =>
                 {
                     Rsp339306 rsp = obj as Rsp339306;
                     RspHisFundStockAllQry HFSAQ = new RspHisFundStockAllQry();
                     HFSAQ.RequestID = rsp.RequestID;
                     HFSAQ.ErrorNo = rsp.ErrorNo;
                     HFSAQ.ErrorInfo = rsp.ErrorInfo;
                     HFSAQ.DateBack = rsp.DateBack;
                     HFSAQ.SerialNo = rsp.SerialNo;
                     HFSAQ.StockCode = rsp.StockCode;
                     HFSAQ.StockName = rsp.StockName;
                     HFSAQ.StockAccount = rsp.StockAccount;
                     HFSAQ.BusinessBalance = rsp.BusinessBalance;
                     HFSAQ.StandardFare0 = rsp.StandardFare0;
                     HFSAQ.Fare0 = rsp.Fare0;
                     HFSAQ.Fare1 = rsp.Fare1;
                     HFSAQ.Fare2 = rsp.Fare2;
                     HFSAQ.Fare3 = rsp.Fare3;
                     HFSAQ.Farex = rsp.Farex;
                     HFSAQ.BusinessFlag = rsp.BusinessFlag;
                     HFSAQ.BusinessName = rsp.BusinessName;
                     HFSAQ.BusinessPrice = rsp.BusinessPrice;
                     HFSAQ.PostBalance = rsp.PostBalance;
                     HFSAQ.ExchangeType = rsp.ExchangeType;
                     HFSAQ.OccurAmount = rsp.OccurAmount;
                     HFSAQ.OccurBalance = rsp.OccurBalance;
                     HFSAQ.MoneyType = rsp.MoneyType;
                     HFSAQ.BankNo = rsp.BankNo;
                     HFSAQ.EntrustBs = rsp.EntrustBs;
                     HFSAQ.EntrustNo = rsp.EntrustNo;
                     HFSAQ.BusinessNo = rsp.BusinessNo;
                     HFSAQ.ReportTime = rsp.ReportTime;
                     HFSAQ.BusinessTime = rsp.BusinessTime;
                     HFSAQ.Remark = rsp.Remark;
                     HFSAQ.PositionStr = rsp.PositionStr;
                     HFSAQ.BusinessId = rsp.BusinessId;
                     bool isendResult = isend;
                     // When more data remains, the page's last record goes out with isendResult
                     // false and the next page is queued, so only the final record carries true.
                     if (isend && !string.IsNullOrEmpty(rsp.PositionStr))
                     {
                         isendResult = false;
                         req.PositionStr = rsp.PositionStr;
                         PagingData.GetInstance().EnterQueue(this, now, req, callback);
                     }
                     callback.Invoke(HFSAQ, isendResult);
                 }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }

        public override int ReqHisDeliverQry(ReqHisDeliver req, Action<RspHisDeliver, bool> callback)
        {
            // Like QryFund, the history delivery query passes PositionStr back without queuing
            // further pages.
            Req339300 nreq = new Req339300()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                BranchNo = this.User.BranchNo,
                FundAccount = this.User.AccountID,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                StartDate = req.StartDate,
                EndDate = req.EndDate,
                DeliverType = req.DeliverType,
                ExchangeType = req.ExchangeType,
                StockAccount = req.StockAccount,
                StockCode = req.StockCode,
                MoneyType = req.MoneyType,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum
            };
            return new RequestHelper<Req339300, Rsp339300>(nreq, (obj, isend) =>
                 {
                     Rsp339300 rsp = obj as Rsp339300;
                     RspHisDeliver RHD = new RspHisDeliver();
                     RHD.RequestID = rsp.RequestID;
                     RHD.ErrorNo = rsp.ErrorNo;
                     RHD.ErrorInfo = rsp.ErrorInfo;
                     RHD.InitDate = rsp.InitDate;
                     RHD.EntrustDate = rsp.EntrustDate;
                     RHD.DateBack = rsp.DateBack;
                     RHD.BusinessFlag = rsp.BusinessFlag;
                     RHD.BusinessType = rsp.BusinessType;
                     RHD.ExchangeType = rsp.ExchangeType;

                     RHD.FundAccount = rsp.FundAccount;//客户代码
                     RHD.ClientName = rsp.ClientName;
                     RHD.MoneyType = rsp.MoneyType;
                     RHD.StockAccount = rsp.StockAccount;
                     RHD.SeatNo = rsp.SeatNo;
                     RHD.StockCode = rsp.StockCode;
                     RHD.StockName = rsp.StockName;
                     RHD.EntrustBs = rsp.EntrustBs;
                     RHD.UncomeFlag = rsp.UncomeFlag;
                     RHD.BusinessPrice = rsp.BusinessPrice;
                     RHD.OccurAmount = rsp.OccurAmount;
                     RHD.BusinessBalance = rsp.BusinessBalance;
                     RHD.BusinessAmount = rsp.BusinessAmount;
                     RHD.OccurBalance = rsp.OccurBalance;
                     RHD.ClearBalance = rsp.ClearBalance;
                     RHD.PostBalance = rsp.PostBalance;
                     RHD.PostAmount = rsp.PostAmount;
                     RHD.EntrustNo = rsp.EntrustNo;
                     RHD.EntrustWay = rsp.EntrustWay;
                     RHD.BusinessNo = rsp.BusinessNo;
                     RHD.ReportTime = rsp.ReportTime;
                     RHD.BusinessTime = rsp.BusinessTime;
                     RHD.BusinessName = rsp.BusinessName;
                     RHD.Fare0 = rsp.Fare0;
                     RHD.Fare1 = rsp.Fare1;
                     RHD.Fare2 = rsp.Fare2;
                     RHD.Fare3 = rsp.Fare3;
                     RHD.Farex = rsp.Farex;
                     RHD.Brokerage = rsp.Brokerage;
                     RHD.Remark = rsp.Remark;
                     RHD.ReportNo = rsp.ReportNo;
                     RHD.ExchangeRate = rsp.ExchangeRate;
                     RHD.PositionStr = rsp.PositionStr;
                     RHD.OrderId = rsp.OrderId;
                     RHD.BusinessId = rsp.BusinessId;
                     RHD.ExchangeFare = rsp.ExchangeFare;
                     RHD.ExchangeFare0 = rsp.ExchangeFare0;
                     RHD.ExchangeFare1 = rsp.ExchangeFare1;
                     RHD.ExchangeFare2 = rsp.ExchangeFare2;
                     RHD.ExchangeFare3 = rsp.ExchangeFare3;
                     RHD.ExchangeFare4 = rsp.ExchangeFare4;
                     RHD.ExchangeFare5 = rsp.ExchangeFare5;
                     RHD.ExchangeFare6 = rsp.ExchangeFare6;
                     RHD.ExchangeFarex = rsp.ExchangeFarex;
                     RHD.ClearFare0 = rsp.ClearFare0;
                     RHD.StandardFare0 = rsp.StandardFare0;
                     callback.Invoke(RHD, isend);
                 }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }
        /// <summary>
        /// Historical orders are paged as in QryHold: a page end with a non-empty PositionStr
        /// queues the next page, while the current record still carries isend true.
        /// </summary>
        public override int ReqHisEntrustQry(ReqHisEntrust req, Action<RspHisEntrust, bool> callback)
        {
            Req339303 nreq = new Req339303()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                BranchNo = this.User.BranchNo,
                FundAccount = this.User.AccountID,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                StartDate = req.StartDate,
                EndDate = req.EndDate,
                QueryType = req.QueryType,
                ExchangeType = req.ExchangeType,
                StockAccount = req.StockAccount,
                StockCode = req.StockCode,
                SortDirection = req.SortDirection,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum
            };
            var method = new StackFrame(0).GetMethod();
            return new RequestHelper<Req339303, Rsp339303>(nreq, (obj, isend) =>
                 {
                     Rsp339303 rsp = obj as Rsp339303;
                     //根据后台查询输入的查询标志和定义的乙，业务系统按页按顺序返回查询结果（pageend字段：该分页接口最后一页标志，1:是）,同时返回上送的查询标志和定义的选择字符
                     if (isend && !string.IsNullOrEmpty(rsp.PositionStr))
                     {
                         req.PositionStr = rsp.PositionStr;
                         PagingData.GetInstance().EnterQueue(this, method, req, callback);
                     }

                     RspHisEntrust RHE = new RspHisEntrust();
                     RHE.RequestID = rsp.RequestID;
                     RHE.ErrorNo = rsp.ErrorNo;
                     RHE.ErrorInfo = rsp.ErrorInfo;
                     RHE.EntrustDate = rsp.EntrustDate;
                     RHE.EntrustTime = rsp.EntrustTime;
                     RHE.EntrustNo = rsp.EntrustNo;
                     RHE.ExchangeType = rsp.ExchangeType;
                     RHE.StockAccount = rsp.StockAccount;
                     RHE.StockCode = rsp.StockCode;
                     RHE.StockName = rsp.StockName;
                     RHE.EntrustBs = rsp.EntrustBs;
                     RHE.EntrustPrice = rsp.EntrustPrice;
                     RHE.BusinessPrice = rsp.BusinessPrice;
                     RHE.EntrustAmount = rsp.EntrustAmount;
                     RHE.BusinessBalance = rsp.BusinessBalance;
                     RHE.BusinessAmount = rsp.BusinessAmount;
                     RHE.WithdrawAmount = rsp.WithdrawAmount;
                     RHE.EntrustType = rsp.EntrustType;
                     RHE.EntrustProp = rsp.EntrustProp;
                     RHE.EntrustStatus = rsp.EntrustStatus;
                     RHE.CancelInfo = rsp.CancelInfo;
                     RHE.PositionStr = rsp.PositionStr;
                     callback.Invoke(RHE, isend);
                 }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }
        /// <summary>
        /// Historical executions are paged the same way as ReqHisEntrustQry. ReportNo and
        /// BusinessTime are written twice below with the same reply value.
        /// </summary>
        public override int ReqHisRealtimeQry(ReqHisRealtime req, Action<RspHisRealtime, bool> callback)
        {
            Req339304 nreq = new Req339304()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                BranchNo = this.User.BranchNo,
                FundAccount = this.User.AccountID,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                StartDate = req.StartDate,
                EndDate = req.EndDate,
                ExchangeType = req.ExchangeType,
                StockAccount = req.StockAccount,
                StockCode = req.StockCode,
                SortDirection = req.SortDirection,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum
            };
            var method = new StackFrame(0).GetMethod();
            return new RequestHelper<Req339304, Rsp339304>(nreq, (obj, isend) =>
                 {
                     Rsp339304 rsp = obj as Rsp339304;
                     if (isend && !string.IsNullOrEmpty(rsp.PositionStr))
                     {
                         req.PositionStr = rsp.PositionStr;
                         PagingData.GetInstance().EnterQueue(this, method, req, callback);
                     }
                     RspHisRealtime RHR = new RspHisRealtime();
                     RHR.RequestID = rsp.RequestID;
                     RHR.ErrorNo = rsp.ErrorNo;
                     RHR.ErrorInfo = rsp.ErrorInfo;
                     RHR.InitDate = rsp.InitDate;
                     RHR.SerialNo = rsp.SerialNo;
                     RHR.ExchangeType = rsp.ExchangeType;
                     RHR.StockAccount = rsp.StockAccount;
                     RHR.StockCode = rsp.StockCode;
                     RHR.StockName = rsp.StockName;
                     RHR.EntrustBs = rsp.EntrustBs;
                     RHR.BusinessPrice = rsp.BusinessPrice;
                     RHR.OccurAmount = rsp.OccurAmount;
                     RHR.BusinessBalance = rsp.BusinessBalance;
                     RHR.BusinessAmount = rsp.BusinessAmount;
                     RHR.OccurBalance = rsp.OccurBalance;
                     RHR.BusinessTime = rsp.BusinessTime;
                     RHR.PostBalance = rsp.PostBalance;
                     RHR.PostAmount = rsp.PostAmount;
                     RHR.EntrustNo = rsp.EntrustNo;
                     RHR.BusinessStatus = rsp.BusinessStatus;
                     RHR.BusinessTimes = rsp.BusinessTimes;
                     RHR.ReportNo = rsp.ReportNo;
                     RHR.BusinessTime = rsp.BusinessTime;
                     RHR.CurrTime = rsp.CurrTime;
                     RHR.Fare0 = rsp.Fare0;
                     RHR.Fare1 = rsp.Fare1;
                     RHR.Fare2 = rsp.Fare2;
                     RHR.Fare3 = rsp.Fare3;
                     RHR.Farex = rsp.Farex;
                     RHR.Remark = rsp.Remark;
                     RHR.ReportNo = rsp.ReportNo;
                     RHR.ExchangeRate = rsp.ExchangeRate;
                     RHR.PositionStr = rsp.PositionStr;
                     RHR.OrderId = rsp.OrderId;
                     RHR.BusinessId = rsp.BusinessId;
                     RHR.ExchangeFare = rsp.ExchangeFare;
                     RHR.ExchangeFare0 = rsp.ExchangeFare0;
                     RHR.ExchangeFare1 = rsp.ExchangeFare1;
                     RHR.ExchangeFare2 = rsp.ExchangeFare2;
                     RHR.ExchangeFare3 = rsp.ExchangeFare3;
                     RHR.ExchangeFare4 = rsp.ExchangeFare4;
                     RHR.ExchangeFare5 = rsp.ExchangeFare5;
                     RHR.ExchangeFare6 = rsp.ExchangeFare6;
                     RHR.ExchangeFarex = rsp.ExchangeFarex;
                     RHR.ClearFare0 = rsp.ClearFare0;
                     RHR.StandardFare0 = rsp.StandardFare0;
                     callback.Invoke(RHR, isend);
                 }, this.User.SysnodeId).Execute(this.currSendRecvManager);
        }

        /// <summary>
        /// Registers two pushes on the subscriber helper: order returns (Push23 to orderRtn), then
        /// trade returns (Push12 to tradeRtn). Each subscription is built from the User, so Init
        /// must have created the helper and ReqLogin should have filled the token.
        /// </summary>
        public override int Subscribe(Action<PushOrderRtn> orderRtn, Action<PushTradeRtn> tradeRtn, Action<RspExchangeStatus> exchStatusRtn, Action<RspClientNotice> noticeRtn)
        {
            // -1 when Init never created the helper, for example when the channel was not
            // connected while Init's task ran.
            if ((object)this.subscriberHelper == null)
            {
                return -1;
            }

            #region 上送23号消息订阅
            Sub23 sub23 = new Sub23
            {
                //向消息柜台发起的订阅交易
                BranchNo = this.User.BranchNo,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                Password = this.User.Password,
                FundAccount = this.User.AccountID,
                UserToken = this.User.UserToken
            };
            // A result of 0 or less counts as failure and returns -1 before the trade subscription
            // is attempted.
            if (this.subscriberHelper.Subscriber<Push23>(sub23, (rsppush) =>
            {
                var nrsppush = rsppush as Push23;
                // Pushes of another type are dropped. Each converted order return is stamped with
                // the User's AccountID before it goes to orderRtn.
                if (nrsppush != null)
                {
                    var rsp = TransformData.TransformUfx(nrsppush);
                    rsp.FundAccount = this.User.AccountID;
                    orderRtn.Invoke(rsp);
                }
            }, true) <= 0)
            {
                return -1;
            }
            #endregion

            #region  上送12消息订阅
            Sub12 nsub12 = new Sub12
            {
                BranchNo = this.User.BranchNo,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                Password = this.User.Password,
                FundAccount = this.User.AccountID,
                UserToken = this.User.UserToken
            };
            // If this fails after the order subscription succeeded, -1 is returned while the order
            // subscription stays registered.
            if (this.subscriberHelper.Subscriber<Push12>(nsub12, (rsppush) =>
            {
                var nrsppush = rsppush as Push12;
                if (nrsppush != null)
                {
                    // Converted trade returns are stamped with the User's AccountID in the same
                    // way before reaching tradeRtn.
                    var rsp = TransformData.TransformUfx(nrsppush);
                    rsp.FundAccount = this.User.AccountID;
                    tradeRtn.Invoke(rsp);
                }
            }, true) <= 0)
            {
                return -1;
            }
            #endregion

            // Reached only when both subscriptions returned a positive result.
            return 0;
        }


        #endregion
    }
}
