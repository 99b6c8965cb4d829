/*
 * Adapts the generic trading calls to numbered request and reply types sent over one shared T2Comm
 * connection: each method copies session fields from User and the caller's request into a request
 * object, and maps every reply row back into the platform response type for the caller's callback.
 * Init obtains the connection on a background task and signals WaitEvent, which ReqLogin and
 * ReqAuthenticate wait on before sending. A successful login writes the session token and related
 * values into User for all later calls. Paged queries requeue themselves through PagingData while
 * a reply still carries a PositionStr cursor.
 */
using Prironor.Common.Utilities;
using Prironor.Log;
using Prironor.DataModel.Common;
using ConstDefine = Prironor.DataModel.Common.ConstDefine;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.VELMENIA.Request;
using Prironor.Api.Ufx.VELMENIA.Response;
using Prironor.Api.Ufx.T2Conn;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Prironor.Api.TradeApi.Extend;
using Prironor.Common.Extend;
using ST = Prironor.Api.Ufx.VELMENIA.Response;
using HQRP = Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Api.TradeApi.FutuImpl
{
    public partial class ClientTradeApiUfxVELMENIAImpl : ClientTradeApi
    {
        /// <summary>
        /// Connection settings handed to the constructor. Init copies every entry of its Params
        /// into the server map used to build the connection, and ReqAuthenticate reads AppID and
        /// AuthCode from it, both as properties for the reply and through GetParams for the
        /// requests it sends.
        /// </summary>
        protected ServerConfig _server = null;

        /// <summary>
        /// The connection every request goes through: each RequestHelper ends with Execute(T2Comm),
        /// and every connection check reads IsConnected on it. It stays null until Init's
        /// background task assigns it, and Release sets it back to null, after which
        /// GetConnectStatus reports Disconnected.
        /// </summary>
        protected CommunicationHelper T2Comm = null;

        /// <summary>
        /// Push subscriber built on top of T2Comm. Init creates it only when the connection is
        /// already up at that moment, and Subscribe returns E_CONNECT while it is null, so push
        /// registration depends on Init having found a live connection.
        /// </summary>
        protected SubscriberHelper T2Suber = null;

        /// <summary>
        /// Auto-reset signal from Init to ReqLogin and ReqAuthenticate. Each Set releases one
        /// waiting call and then resets, so a Set with nobody waiting stays pending until the next
        /// WaitOne consumes it, and a waiter that never sees a Set gives up after 15 seconds and
        /// then checks the connection on its own.
        /// </summary>
        protected AutoResetEvent WaitEvent;

        protected Dictionary<int, string> _positionStrDictionary;                   // 功能号-最后一次出参中的 positionstr，用于换页时记录上一次查询的 positionstr

        /// <summary>
        /// Stores the user and the server settings only; no connection is attempted until Init
        /// runs, and the event starts unsignalled so an early ReqLogin waits for Init.
        /// </summary>
        public ClientTradeApiUfxVELMENIAImpl(UserBase user, ServerConfig server)
        {
            // Created here so QryBusiness can lock on it from its first call; a null dictionary
            // would make that lock throw.
            _positionStrDictionary = new Dictionary<int, string>();

            // User is shared, mutable state for the whole instance: ReqLogin writes the session
            // values into it, and every other request copies branch, entrust way, operator number,
            // password and token back out of it.
            User = user;
            _server = server;
            WaitEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Returns 0 at once in both branches; the real outcome arrives later through OnConnected,
        /// or is discovered by ReqLogin and ReqAuthenticate after they wait on WaitEvent. When a
        /// connected T2Comm already exists, nothing is rebuilt and only the event is signalled, so
        /// a second Init on a live connection does not create a new subscriber.
        /// </summary>
        public override int Init()
        {
            
            if (T2Comm!=null && T2Comm.IsConnected())
            {
                WaitEvent.Set();
            }
            else
            {
                Task.Factory.StartNew(() =>
                {
                    // Copies every key and value of the server settings into the map that
                    // T2Factory uses; the map is rebuilt from scratch on each Init that has no
                    // live connection.
                    UfxServerConfig serverMap = new UfxServerConfig();
                    foreach (var param in _server?.Params)
                    {
                        serverMap.AddParams(param.Key, param.Value);
                    }
                    // The connection is looked up through the factory with the user's ServerMapKey
                    // together with the freshly built map, and replaces whatever T2Comm held
                    // before.
                    T2Comm = T2Factory.Instance().GetT2Comm(User?.ServerMapKey, serverMap);
                    // Each handler is removed before it is added. Delegates built from the same
                    // instance method on the same object compare equal, so the removal drops a
                    // registration left by an earlier Init on the same connection object and
                    // repeated Init calls do not stack duplicate handlers.
                    T2Comm.OnT2Connect -= new Action(HandleT2Connect);
                    T2Comm.OnT2Connect += new Action(HandleT2Connect);

                    T2Comm.OnT2Disconnected -= new Action<int>(HandleT2Disconnected);
                    T2Comm.OnT2Disconnected += new Action<int>(HandleT2Disconnected);

                    T2Comm.OnT2HeartCalled -= new Action(HandleT2HeartCalled);
                    T2Comm.OnT2HeartCalled += new Action(HandleT2HeartCalled);

                    // Only a connection that is already up at this point raises OnConnected here
                    // and gets a subscriber. If the connection comes up later, HandleT2Connect
                    // raises OnConnected but does not create T2Suber, so Subscribe would keep
                    // returning E_CONNECT.
                    if (T2Comm.IsConnected())
                    {
                        OnConnected?.Invoke(new ConnectStatus()
                        {
                            api = this,
                            User = this.User,
                            ApiStatus = ApiStatus.Connected,
                            SysEffect = ConstDefine.SystemEffect.Trade,
                        });

                        // The subscriber wraps the same connection object that requests use, and
                        // is initialised with the connection's own name.
                        T2Suber = new SubscriberHelper(T2Comm);

                        T2Suber.InitSubscriber(T2Comm.GetT2Name());
                    }

                    // Signalled whether or not the connection came up, so a waiting ReqLogin or
                    // ReqAuthenticate moves on to its own connection check instead of sitting out
                    // the full 15 seconds.
                    WaitEvent.Set();
                });
            }
            return 0;
        }

        /// <summary>
        /// Releases the connection and drops both helpers. After this, Subscribe returns E_CONNECT
        /// because T2Suber is null, and Init has to run again before requests have a connection to
        /// execute on.
        /// </summary>
        public override int Release()
        {
            T2Comm?.Release();
            T2Comm = null;
            T2Suber = null;
            return 0;
        }

        #region OnConnected
        /// <summary>
        /// A null connection counts as disconnected through the ?? false fallback, so this is safe
        /// to call before Init's task has finished or after Release.
        /// </summary>
        public override ApiStatus GetConnectStatus()
        {
            if (T2Comm?.IsConnected() ?? false)
            {
                return ApiStatus.Connected;
            }
            else
            {
                return ApiStatus.Disconnected;
            }
        }

        /// <summary>
        /// Can be raised from two paths: by Init when the connection is already up, and by
        /// HandleT2Connect whenever the connection reports a connect, so listeners should tolerate
        /// receiving Connected more than once.
        /// </summary>
        public override event Action<ConnectStatus> OnConnected;

        public override event Action<ConnectStatus> OnDisconnected;

        public override event Action<ConnectStatus> OnHeartCalled;

        /// <summary>
        /// Forwards the connection's connect notification with the same Connected status and Trade
        /// system effect that Init reports, tagged with this api and its user.
        /// </summary>
        private void HandleT2Connect()
        {
            OnConnected?.Invoke(new ConnectStatus()
            {
                api = this,
                User = this.User,
                ApiStatus = ApiStatus.Connected,
                SysEffect = ConstDefine.SystemEffect.Trade,
            });
        }

        /// <summary>
        /// The integer supplied by the connection is not passed on; listeners only receive a
        /// Disconnected status for this api and user with the Trade system effect.
        /// </summary>
        private void HandleT2Disconnected(int o)
        {
            OnDisconnected?.Invoke(new ConnectStatus()
            {
                api = this,
                User = this.User,
                ApiStatus = ApiStatus.Disconnected,
                SysEffect = ConstDefine.SystemEffect.Trade,
            });
        }

        /// <summary>
        /// Heartbeat notifications carry only the api and the user; ApiStatus and SysEffect keep
        /// their default values, so listeners should not read the connection state from them.
        /// </summary>
        private void HandleT2HeartCalled()
        {
            OnHeartCalled?.Invoke(new ConnectStatus()
            {
                api = this,
                User = this.User,
            });
        }
        #endregion

        #region Login
        /// <summary>
        /// Returns SUCCESS as soon as the background task is queued; the result always reaches the
        /// caller through the callback, either as a locally built error when there is no connection
        /// or as the mapped login reply.
        /// </summary>
        public override int ReqLogin(ReqLoginField req, Action<RspLogin, bool> callback)
        {
            Task.Factory.StartNew(() =>
            {
                // Waits up to 15 seconds for Init to signal. A timeout is not treated as failure
                // by itself; the connection check that follows decides whether the login is sent.
                WaitEvent.WaitOne(15000);

                // Without a live connection no request is sent. The callback gets isEnd true with
                // the connection's last error number and text, or with -1 and the NoServerConfig
                // resource text when Init never produced a connection at all.
                if (T2Comm == null || !T2Comm.IsConnected())
                {
                    var rsp = new RspLogin
                    {
                        RequestID = req.RequestID,
                    };
                    if (T2Comm != null)
                    {
                        rsp.ErrorNo = T2Comm.LastErrorNo;
                        rsp.ErrorInfo = T2Comm.LastErrorInfo;
                    }
                    else
                    {
                        rsp.ErrorNo = -1;
                        rsp.ErrorInfo = Prironor.Common.Utilities.ResourceUtility.LoadString(Resource.Ufx.NoServerConfig);
                    }
                    callback?.Invoke(rsp, true);
                    return;
                }

                // Branch numbers and entrust way come from the stored User, while the login
                // identifiers, password and authentication fields come from the caller's request.
                var request = new Req8020000()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    InputContent = req.InputContent,
                    AccountContent = req.AccountContent,
                    Password = req.Password,
                    AuthKey = req.AuthKey,
                    AuthBindStation = req.AuthBindStation,
                    AuthProductType = req.AuthProductType,
                };
                // The reply mapping is bound to the request and sent with Execute over T2Comm; the
                // isEnd flag the lambda receives is passed through unchanged to the caller.
                new RequestHelper<Req8020000, Rsp8020000>(request, (obj, isEnd) =>
                {
                    var rsp = obj as Rsp8020000;
                    // The reply's operator fields double as the account fields and LastDate
                    // repeats InitDate, so the caller sees the operator as the logged-in account;
                    // TabconfirmFlag is always '0'.
                    RspLogin rspLogin = new RspLogin
                    {
                        RequestID = rsp.RequestID,
                        ErrorNo = rsp.ErrorNo,
                        ErrorInfo = rsp.ErrorInfo,
                        OpEntrustWay = User.OpEntrustWay,
                        InitDate = rsp.InitDate,
                        CurrTime = rsp.CurrTime,
                        SysStatus = rsp.SysStatus,

                        BranchNo = User.BranchNo,

                        OperatorName = rsp.OperatorName,
                        OperatorNo = rsp.OperatorNo,
                        OperStatus = rsp.OperStatus,

                        AccountContent = rsp.OperatorNo,
                        AccountName = rsp.OperatorName,
                        AccountStatus = rsp.OperStatus,
                        RoleType = rsp.RoleType,
                        SessionNo = rsp.PtSessionNo,
                        ActionIn = rsp.ActionIn,
                        LoginRemark = rsp.LoginRemark,
                        UserToken = rsp.UserToken,
                        TabconfirmFlag = '0',
                        LastDate = rsp.InitDate,
                    };
                    // Only a reply with ErrorNo 0 updates the shared User. Every later request
                    // copies UserToken, BranchNo and OpEntrustWay from there, so a failed login
                    // leaves the earlier values in place and the caller only gets the error in
                    // rspLogin.
                    if (rsp.ErrorNo == 0)
                    {
                        User.InitDate = rsp.InitDate;
                        User.CurrTime = rsp.CurrTime;
                        User.LastDate = rsp.InitDate;
                        // An entrust way already set on User is kept. When User holds '\0', the
                        // reply's value is taken, and when the reply also holds '\0' the literal
                        // '7' is stored instead.
                        if (User.OpEntrustWay == 0)
                        {
                            User.OpEntrustWay = rsp.OpEntrustWay == 0 ? '7' : rsp.OpEntrustWay;
                        }
                        User.AccountName = rsp.OperatorName;
                        User.RoleType = rsp.RoleType;
                        User.SysStatus = rsp.SysStatus;
                        User.UserToken = rsp.UserToken;
                        User.SessionID = rsp.PtSessionNo;
                        // BranchNo is replaced by the server's value only after rspLogin was
                        // built, so rspLogin still carries the branch that the request was sent
                        // with.
                        User.BranchNo = rsp.BranchNo;
                        // Runs after User holds all the login values, so the order-reference
                        // manager is initialised with the new session data rather than the
                        // pre-login state.
                        OrderRefMgr.GetInstance().Init(User);
                    }
                    callback?.Invoke(rspLogin, isEnd);
                }).Execute(T2Comm);
            });
            // Set right after queuing the task: when the connection is already up this releases
            // the task's wait at once, instead of leaving it to a pending signal from Init or to
            // the 15-second timeout.
            if (T2Comm != null && T2Comm.IsConnected())
            {
                WaitEvent.Set();
            }
            return (int)Status.SUCCESS;
        }
        #endregion

        #region ClientPwdMod
        /// <summary>
        /// Password change for the session operator. The old password comes from the request rather
        /// than User.Password, and User is not updated with the new password here, so later
        /// requests keep sending whatever User.Password holds.
        /// </summary>
        public override int ClientPwdMod(ReqClientPwdMod req, Action<RspClientPwdMod, bool> callback)
        {
            return new RequestHelper<Req8020001, Rsp8020001>(new Req8020001()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = req.Password,
                UserToken = User.UserToken,
                NewPassword = req.NewPassword,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8020001;
                var rspPwdMod = new RspClientPwdMod
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    InitDate = rsp.InitDate,
                    SerialNo = rsp.SerialNo,
                };
                callback?.Invoke(rspPwdMod, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region ReqQryOperatorLimit
        /// <summary>
        /// Reads the session operator's trading limits. The callback is invoked without a null
        /// check, so callers must pass one; the reply's EnableLimit is exposed under the name
        /// EnanbleLimit.
        /// </summary>
        public override int ReqQryOperatorLimit(ReqOperatorLimitQry req, Action<RspOperatorLimitQry, bool> callback)
        {
            return new RequestHelper<Req8106007, Rsp8106007>(new Req8106007()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8106007;
                var rspEnable = new RspOperatorLimitQry
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    TraderId = rsp.TraderId,
                    TradeLimit = rsp.TradeLimit,
                    EnanbleLimit = rsp.EnableLimit,
                };
                callback.Invoke(rspEnable, isEnd);
            }).Execute(T2Comm);

        }
        #endregion

        #region QryEnableAccount
        /// <summary>
        /// Lists the accounts available to the logged-in operator, one callback per reply row. The
        /// reply's TradeUnit is exposed as FundAccout, and BranchNo is taken from User rather than
        /// from the reply.
        /// </summary>
        public override int QryEnableAccount(ReqQryEnableAccount req, Action<RspQryEnableAccount, bool> callback)
        {
            return new RequestHelper<Req8020002, Rsp8020002>(new Req8020002()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8020002;
                var rspEnable = new RspQryEnableAccount
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    BranchNo = User.BranchNo,
                    ProdAccount = rsp.ProdAccount,
                    ProductName = rsp.ProductName,
                    PtinvestAccount = rsp.PtinvestAccount,
                    AccountName = rsp.AccountName,
                    FundAccout = rsp.TradeUnit,
                    AssetProp = rsp.AssetProp,
                    ClientName = rsp.ClientName,
                    TradeFlag = rsp.TradeFlag,
                    OpenDate = rsp.OpenDate,
                    ProdManager = rsp.ProdManager,

                    PtUnitStatus = rsp.PtunitStatus,
                    PtQuickFlag = rsp.PtQuickFlag,
                };
                callback.Invoke(rspEnable, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region QryTradeUnit
        /// <summary>
        /// Returns trade-unit details for the session operator. Several reply fields are renamed on
        /// the way out: PtriskLevel becomes WfriskLevel, UnitRights becomes UnitRight and
        /// PtbusinRights becomes PtbusinRight.
        /// </summary>
        public override int QryTradeUnit(ReqTradeUnit req, Action<RspTradeUnit, bool> callback)
        {
            return new RequestHelper<Req8020003, Rsp8020003>(new Req8020003()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8020003;
                var rspQryTradeUnit = new RspTradeUnit
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    TradeUnit = rsp.TradeUnit,
                    BranchNo = rsp.BranchNo,
                    ClientName = rsp.ClientName,
                    AssetProp = rsp.AssetProp,
                    IdKind = rsp.IdKind,
                    IdNo = rsp.IdNo,
                    Telephone = rsp.Telephone,
                    Address = rsp.Address,
                    PasswordUpdate = rsp.PasswordUpdate,
                    WfriskLevel = rsp.PtriskLevel,
                    UnitRight = rsp.UnitRights,
                    PtbusinRight = rsp.PtbusinRights,
                    PtunitStatus = rsp.PtunitStatus,
                    FareKindStr = rsp.FareKindStr,
                    OpenDate = rsp.OpenDate,
                    Remark = rsp.Remark
                };
                callback.Invoke(rspQryTradeUnit, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region ReqOrderOperatorNoQry
        /// <summary>
        /// Single-field query: each reply row carries one OrderOperatorNo, delivered with the
        /// reply's own end flag and no paging.
        /// </summary>
        public override int ReqOrderOperatorNoQry(ReqOrderOperatorQry req, Action<RspOrderOperatorQry, bool> callback)
        {
            return new RequestHelper<Req8020005, Rsp8020005>(new Req8020005
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8020005;
                var rspQry = new RspOrderOperatorQry
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    OrderOperatorNo = rsp.OrderOperatorNo,
                };
                callback.Invoke(rspQry, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region ReqAccInfoRelation
        /// <summary>
        /// Queries account relations in pages of 1000 rows, starting from req.PositionStr; the
        /// trader, product, broker, platform and fund account filters are passed through from the
        /// caller.
        /// </summary>
        public override int ReqAccInfoRelation(ReqAccInfoRelation req, Action<RspAccInfoRelation, bool> callback) {
            // Captures this method's MethodBase so the paging queue can be handed the method
            // together with the updated request and the same callback.
            MethodBase method = new StackFrame(0).GetMethod();

            return new RequestHelper<Req8020010, Rsp8020010>(new Req8020010
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,

                TraderId = req.TraderId,
                ProdAccount = req.ProdAccount,
                BrokerId = req.BrokerId,
                AccessPlatType = req.AccessPlatType,
                FundAccount = req.FundAccount,
                RequestNum = 1000,
                PositionStr = req.PositionStr
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8020010;
                var rspQry = new RspAccInfoRelation
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    TraderId = rsp.TraderId,
                    TraderName = rsp.TraderName,
                    BranchNo = rsp.BranchNo,
                    ProdAccount = rsp.ProdAccount,
                    ProductName = rsp.ProductName,
                    AccountName = rsp.AccountName,
                    AssetProp = rsp.AssetProp,
                    PtunitStatus = rsp.PtunitStatus,
                    PtcombiNo = rsp.PtcombiNo,
                    CombiName = rsp.CombiName,
                    BrokerId = rsp.BrokerId,
                    AccessPlatType = rsp.AccessPlatType,
                    FundAccount = rsp.FundAccount,
                    ClientName = rsp.ClientName,
                    CompanyName = rsp.CompanyName,
                    PositionStr = rsp.PositionStr
                };

                //换页查询
                bool IsEnd = isEnd;
                // Only the final row of a page is checked. When it still carries a cursor, the
                // caller's request is overwritten with that cursor and queued, and the row is
                // delivered with IsEnd false, so the caller sees one continuous result that ends
                // on the last row of the last page. Because req itself changes, reusing the same
                // request object later starts from the last cursor.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    IsEnd = false;
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }

                // 执行查询回调
                callback.Invoke(rspQry, IsEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region 账单短信
        #region ReqBillInfoQry
        /// <summary>
        /// Bill query for one account: the caller's FundAccount travels as TraderAccount together
        /// with the date range, money type, total type and language type.
        /// </summary>
        public override int ReqBillInfoQry(ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback)
        {
            return new RequestHelper<Req8020006, Rsp8020006>(new Req8020006
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,

                TraderAccount = req.FundAccount,
                BeginDate = req.BeginDate,
                EndDate = req.EndDate,
                MoneyType = req.MoneyType,
                TotalType = req.TotalType,
                LanguageType = req.LanguageType
                
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8020006;
                var rspQry = new RspBillInfoQry
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    Content = rsp.Content,
                    CheckTabData = rsp.CheckTabData
                };
                callback.Invoke(rspQry, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region ReqBillInfoConfirm
        /// <summary>
        /// Confirms a bill for the given account, which is sent as TradeUnit. The reply echoes the
        /// caller's FundAccount rather than any account value from the server, along with the
        /// reply's BillFlag.
        /// </summary>
        public override int ReqBillInfoConfirm(ReqBillInfoConfirm req, Action<RspBillInfoConfirm, bool> callback)
        {
            return new RequestHelper<Req8020007, Rsp8020007>(new Req8020007
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,

                TradeUnit = req.FundAccount
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8020007;
                var rspQry = new RspBillInfoConfirm
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    FundAccount = req.FundAccount,
                    BillFlag = rsp.BillFlag
                };
                callback.Invoke(rspQry, isEnd);
            }).Execute(T2Comm);
        }
        #endregion
        #endregion
        #region QryHisOrder
        /// <summary>
        /// History order query in pages of 500 rows over the requested date range. The request ID
        /// is read from req.RequestId, the casing this request type uses.
        /// </summary>
        public override int QryHisOrder(ReqHisOrderField req, Action<RspHisOrder, bool> callback)
        {
            MethodBase method = new StackFrame(0).GetMethod();

            return new RequestHelper<Req8020008, Rsp8020008>(new Req8020008
            {
                RequestID = req.RequestId,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                Password = User.Password,
                OperatorNo = User.OperatorNo,
                TraderId = req.TraderId,
                BrokerId = req.BrokerId,
                FundAccount = req.FundAccount,
                AccessPlatType = req.AccessPlatType,
                BeginDate = req.BeginDate,
                EndDate = req.EndDate,
                RequestNum = 500,
                PositionStr = req.PositionStr
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8020008;
                //换页查询
                bool IsEnd = isEnd;
                // At the end of a page, a remaining cursor is written into req and the next page
                // is queued, and this row is marked as not final; an empty cursor means the whole
                // history has been read, which is logged with the method name.
                if (isEnd)
                {
                    if (!string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        IsEnd = false;
                        req.PositionStr = rsp.PositionStr;
                        PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    }
                    else
                    {
                        IsEnd = true;
                        NLogger.LogSysInfo("历史委托分页查询完毕 " + method.ToString());
                    }
                }
                // The reply's ErrorInfo is exposed as ErrorMessage and TradeUnit as FundAccount;
                // prices and codes come from the Futu-prefixed reply fields.
                var rspOrder = new RspHisOrder
                {
                    RequestID = rsp.RequestID,
                    ExchageType = rsp.ExchangeType,
                    InitDate = rsp.InitDate,
                    ClearDate = rsp.ClearDate,
                    EntrustTime = rsp.EntrustTime,
                    EntrustNo = rsp.EntrustNo,
                    Code = rsp.FutuCode,
                    EntrustBs = rsp.EntrustBs,
                    FuturesDirection = rsp.FuturesDirection,
                    EntrustPrice = rsp.FutuEntrustPrice,
                    EntrustAmount = rsp.EntrustAmount,
                    BusinessAmount = rsp.BusinessAmount,
                    BusinessBalance = rsp.BusinessBalance,
                    EntrustStatus = rsp.EntrustStatus,
                    CurrEntrustMargin = rsp.CurrEntrustMargin,
                    HedgeType = rsp.HedgeType,
                    ForcedropReason = rsp.ForcedropReason,
                    ErrorMessage = rsp.ErrorInfo,
                    EntrustProp = rsp.PtEntrustProp,
                    EntrustType = rsp.EntrustType,
                    ArbitCode = rsp.ArbitCode,
                    FexMinVolume = rsp.FexMinVolume,
                    FundAccount = rsp.TradeUnit,
                    TraderId = rsp.TraderId,
                    BrokerId = rsp.BrokerId,
                    ProdAccount = rsp.ProdAccount,
                    AccessPlatType = rsp.AccessPlatType,
                    CombiNo = rsp.PtcombiNo,
                    WeaveType = rsp.WeaveType
                };

                // 执行查询回调
                callback?.Invoke(rspOrder, IsEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region QryHisTrade
        /// <summary>
        /// History trade query with the same 500-row paging and end-of-history logging as
        /// QryHisOrder.
        /// </summary>
        public override int QryHisTrade(ReqHisTradeField req, Action<RspHisTrade, bool> callback)
        {
            MethodBase method = new StackFrame(0).GetMethod();

            return new RequestHelper<Req8020009, Rsp8020009>(new Req8020009
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                Password = User.Password,
                OperatorNo = User.OperatorNo,
                TraderId = req.TraderId,
                BrokerId = req.BrokerId,
                FundAccount = req.FundAccount,
                AccessPlatType = req.AccessPlatType,
                BeginDate = req.BeginDate,
                EndDate = req.EndDate,
                RequestNum = 500,
                PositionStr = req.PositionStr
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8020009;
                //换页查询
                bool IsEnd = isEnd;
                if (isEnd)
                {
                    if (!string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        IsEnd = false;
                        req.PositionStr = rsp.PositionStr;
                        PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    }
                    else
                    {
                        IsEnd = true;
                        NLogger.LogSysInfo("历史成交分页查询完毕 " + method.ToString());
                    }
                }

                // The reply's TradeUnit becomes FundAccount and PtcombiNo becomes CombiNo;
                // BusinessPrice comes from FutuBusinessPrice.
                var rspTrade = new RspHisTrade
                {
                    RequestID = rsp.RequestID,
                    InitDate = rsp.InitDate,
                    ClearDate = rsp.ClearDate,
                    BusinessId = rsp.BusinessId,
                    BusinessTime = rsp.BusinessTime,
                    EntrustNo = rsp.EntrustNo,
                    Code = rsp.FutuCode,
                    EntrustBs = rsp.EntrustBs,
                    FuturesDirection = rsp.FuturesDirection,
                    BusinessPrice = rsp.FutuBusinessPrice,
                    BusinessAmount = rsp.BusinessAmount,
                    BusinessFare = rsp.BusinessFare,
                    TraderId = rsp.TraderId,
                    BrokerId = rsp.BrokerId,
                    FundAccount = rsp.TradeUnit,
                    ProdAccount = rsp.ProdAccount,
                    AccessPlatType = rsp.AccessPlatType,
                    CombiNo = rsp.PtcombiNo
                };

                // 执行查询回调
                callback?.Invoke(rspTrade, IsEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region ReqCheckAmount
        /// <summary>
        /// Asks how many lots can be entrusted for a code, side, open/close direction, hedge type
        /// and price. EntrustCode is sent as FutuCode and EntrustKp as FuturesDirection; only the
        /// error fields, EnableAmount and MaxEntrustAmount are mapped back.
        /// </summary>
        public override int ReqCheckAmount(ReqCheckAmountField req, Action<RspCheckAmount, bool> callback)
        {
            return new RequestHelper<Req8105001, Rsp8105001>(new Req8105001()
            {
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                TradeID = req.TraderId,
                OperatorNo = User.OperatorNo,
                FundAccount = req.FundAccount,
                Password = User.Password,
                UserToken = User.UserToken,

                ExchangeType = req.ExchangeType,
                FutuCode = req.EntrustCode,
                EntrustBs = req.EntrustBs,
                FuturesDirection = req.EntrustKp,
                HedgeType = req.HedgeType,
                FutuEntrustPrice = req.EntrustPrice,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8105001;
                var rspCheckAmount = new RspCheckAmount
                {
                    ErrorInfo = rsp.ErrorInfo,
                    ErrorNo = rsp.ErrorNo,
                    EnableAmount = rsp.EnableAmount,
                    MaxEntrustAmount = rsp.MaxEntrustAmount,
                };
                callback?.Invoke(rspCheckAmount, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region ReqEntrust
        /// <summary>
        /// Builds the order request field by field from User session data and the caller's order,
        /// then maps the reply; fields that the reply may leave blank are filled from the request
        /// before the callback.
        /// </summary>
        public override int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            var treq = new Req8105002();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.UserToken = User.UserToken;

            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;

            treq.ExchangeType = req.ExchangeType;
            treq.WeaveType = req.Weave_type;

            treq.ArbitCode = req.ArbitCode;
            treq.FutuCode = req.EntrustCode;
            treq.SecondCode = req.SecondCode;
            treq.EntrustBs = req.EntrustBs;
            treq.FuturesDirection = req.EntrustKp;
            treq.HedgeType = req.Hedge;

            treq.EntrustAmount = req.EntrustAmount;
            treq.FutuEntrustPrice = req.EntrustPrice;
            treq.SpringPrice = req.SpringPrice;
            treq.PtEntrustProp = req.EntrustProp;
            treq.TimeCondition = req.Time_condition;
            treq.VolumeCondition = req.Volume_condition;
            treq.FexMinVolume = req.Fex_min_volume;
            treq.ValidDate = req.ValidDate;
            treq.DirectNo = req.DirectNo;
            treq.PtcombiNo = req.CombiNo;
            treq.PtEntrustReference = req.EntrustReference;

            treq.TraderId = req.TraderId;
            // The caller's FundAccount is sent as TraderAccount.
            treq.TraderAccount = req.FundAccount;
            treq.ProdAccount = req.ProdAccount;

            return new RequestHelper<Req8105002, Rsp8105002>(treq, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8105002;
                // Account, trader, broker, product and combination fields are echoed from the
                // caller's request, not read from the reply.
                var rspEntrust = new RspEntrust
                {
                    RequestID = rsp.RequestID,
                    ErrorInfo = rsp.ErrorInfo,
                    ErrorNo = rsp.ErrorNo,
                    EntrustNo = rsp.EntrustNo,
                    EntrustReference = rsp.PtEntrustReference,
                    ExchangeType = rsp.ExchangeType,
                    EntrustCode = rsp.FutuCode,
                    EntrustBs = rsp.EntrustBs,
                    EntrustKp = rsp.FuturesDirection,
                    HedgeType = rsp.HedgeType,
                    EntrustAmount = rsp.EntrustAmount,
                    EntrustPrice = rsp.FutuEntrustPrice,
                    EntrustStatus = rsp.EntrustStatus,
                    EntrustTime = rsp.EntrustTime,

                    SecondCode = rsp.SecondCode,
                    ArbitCode = rsp.ArbitCode,

                    FundAccount = req.FundAccount,
                    TraderId = req.TraderId,
                    BrokerId = req.BrokerId,
                    ProdAccount = req.ProdAccount,
                    CombiNo = req.CombiNo,
                };
                // A blank reference or code in the reply falls back to the request's values, so
                // the caller can match the response to its order either way.
                if (string.IsNullOrWhiteSpace(rspEntrust.EntrustReference))
                {
                    rspEntrust.EntrustReference = req.EntrustReference;
                }
                if (string.IsNullOrWhiteSpace(rspEntrust.EntrustCode))
                {
                    rspEntrust.EntrustCode = req.EntrustCode;
                }

                // Risk details are copied into a new RiskEntrust only when the reply carries them;
                // otherwise RiskEntrust stays unset on the response.
                if (rsp.mRiskEntrust != null)
                {
                    rspEntrust.RiskEntrust = new Prironor.DataModel.Rsponse.RiskEntrust();
                    rsp.mRiskEntrust.AutoCopy(rspEntrust.RiskEntrust);
                }
                rspEntrust.WeaveType = rsp.WeaveType;
                callback?.Invoke(rspEntrust, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region ReqWithdraw
        /// <summary>
        /// Cancels an order identified by exchange, entrust number, reference and session number;
        /// the caller's TradeUnit is sent as TraderAccount, and the response carries the withdraw
        /// reference from the reply.
        /// </summary>
        public override int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
        {
            return new RequestHelper<Req8105003, Rsp8105003>(new Req8105003()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                TraderAccount = req.TradeUnit,

                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,

                ExchangeType = req.ExchangeType,
                EntrustNo = req.EntrustNo,
                PtEntrustReference = req.EntrustReference,
                PtSessionNo = req.SessionNo,

                ConfirmId = req.ConfirmId,
                InitDate = req.InitDate,

                TraderId = req.TraderId,
                ProdAccount = req.ProdAccount,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8105003;
                // A zero EntrustNo in the reply is replaced by the request's number, while
                // OldEntrustNo always holds the request's. Example: a request for 1203 answered
                // with 0 gives EntrustNo 1203; answered with 1350 it gives EntrustNo 1350 and
                // OldEntrustNo 1203. A blank code falls back to the request's EntrustCode.
                var rspWithdraw = new RspWithdraw
                {
                    RequestID = rsp.RequestID,
                    EntrustNo = rsp.EntrustNo == 0 ? req.EntrustNo : rsp.EntrustNo,
                    OldEntrustNo = req.EntrustNo,
                    EntrustReference = rsp.WithdrawReference,
                    ExchangeType = rsp.ExchangeType,
                    EntrustCode = string.IsNullOrWhiteSpace(rsp.FutuCode) ? req.EntrustCode : rsp.FutuCode,
                    WithdrawAmount = rsp.WithdrawAmount,
                    EntrustStatus = rsp.EntrustStatus,
                    EntrustTime = rsp.EntrustTime,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                };
                callback?.Invoke(rspWithdraw, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region ReqCombMaxOrderVolumeGet
        /// <summary>
        /// Maximum volume for an order that may carry ArbitCode and SecondCode as well as the main
        /// code; the callback is invoked directly, so callers must pass one.
        /// </summary>
        public override int ReqCombMaxOrderVolumeGet(ReqCombMaxOrderVolumeGet req, Action<RspFutuCombMaxOrderVolumeGet, bool> callback)
        {
            return new RequestHelper<Req8105005, Rsp8105005>(new Req8105005()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                TradeUnit = req.TradeUnit,

                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,

                ExchangeType = req.ExchangeType,
                WeaveType = req.WeaveType,
                ArbitCode = req.ArbitCode,

                FutuCode = req.Code,
                SecondCode = req.SecondCode,
                EntrustBs = req.EntrustBs,
                FuturesDirection = req.FuturesDirection,
                HedgeType = req.HedgeType,
                FutuEntrustPrice = req.EntrustPrice,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8105005;
                var rspCombMaxOrder = new RspFutuCombMaxOrderVolumeGet
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    CurrentAmount = rsp.CurrentAmount,
                    EnableAmount = rsp.EnableAmount,
                    MaxEntrustAmount = rsp.MaxEntrustAmount,
                    ArbitCode = rsp.ArbitCode,
                };
                callback.Invoke(rspCombMaxOrder, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region QryFund
        /// <summary>
        /// Fund query filtered by money type. User.FrontAddress is sent as OpStation, the reply's
        /// TraderAccount becomes FundAccount, and BranchNo is taken from User.
        /// </summary>
        public override int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            return new RequestHelper<Req8106000, Rsp8106000>(new Req8106000()
            {
                RequestID = req.RequestID,
                MoneyType = req.MoneyType,

                OperatorNo = User.OperatorNo,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OpStation = User.FrontAddress,
                BranchNo = User.BranchNo,

                Password = User.Password,
                UserToken = User.UserToken,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8106000;
                var rspQF = new RspFutuQryFund
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    FundAccount = rsp.TraderAccount,
                    MoneyType = rsp.MoneyType,
                    CurrentBalance = rsp.CurrentBalance,
                    EnableBalance = rsp.EnableBalance,
                    FrozenBalance = rsp.FrozenBalance,
                    UnFrozenBalance = rsp.UnfrozenBalance,
                    EntrustBalance = rsp.EntrustBalance,
                    HoldIncome = rsp.HoldIncome,
                    HoldIncomeFloat = rsp.HoldIncomeFloat,
                    BeginEquityBalance = rsp.BeginEquityBalance,
                    EquityBalance = rsp.EquityBalance,
                    DropIncome = rsp.DropIncome,
                    DropIncomeFloat = rsp.DropIncomeFloat,
                    BusinessFare = rsp.BusinessFare,
                    HoldMargin = rsp.HoldMargin,
                    ClientRiskRate = rsp.ClientRiskRate,

                    BranchNo = User.BranchNo,
                };
                callback.Invoke(rspQF, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region QryOrder
        /// <summary>
        /// Order query with many optional filters. A RequestNum of 0 is sent as 500 per page, any
        /// other value as given; paging follows PositionStr like the other queries here.
        /// </summary>
        public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            MethodBase method = new StackFrame(0).GetMethod();

            return new RequestHelper<Req8106001, Rsp8106001>(new Req8106001()
            {
                RequestID = req.RequestID,
                UserToken = User.UserToken,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,

                ExchangeType = req.ExchangeType,
                FutuCode = req.Code,
                EnEntrustStatus = req.EnEntrustStatus,
                SortDirection = req.QueryDirection,
                EntrustNo = req.EntrustNo,
                EntrustType = req.EntrustType,
                RequestNum = req.RequestNum == 0 ? 500 : req.RequestNum,
                PositionStr = req.PositionStr,
                DirectNo = req.DirectNo,
                EntrustSerialNo = req.SerialNo,
                RetransType = req.RetransType,
                ArbitCode = req.ArbitCode,
                PtcombiNo = req.CombiNo,
                WeaveType = req.WeaveType,

                InitDate = req.InitDate,


            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8106001;

                //换页查询
                bool IsEnd = isEnd;
                // The cursor check runs before the row is mapped, and rspQO still copies
                // rsp.PositionStr, so the caller can see the cursor on every row.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    IsEnd = false;
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }

                // EntrustCode prefers a non-blank ArbitCode over FutuCode. GuadanAmount is
                // entrusted minus traded minus withdrawn: 10 entrusted, 3 traded and 2 withdrawn
                // give 5. CodeName is always left empty, and the reply's ForcedropReason is
                // exposed as ForcecloseReason.
                var rspQO = new RspQryOrder
                {
                    UserInfo = User,
                    EntrustNo = rsp.EntrustNo,
                    EntrustTime = rsp.EntrustTime,
                    EntrustStatus = rsp.EntrustStatus,
                    EntrustCode = string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.FutuCode : rsp.ArbitCode,
                    CodeName = string.Empty,
                    ExchangeType = rsp.ExchangeType,

                    EntrustBs = rsp.EntrustBs,
                    EntrustKp = rsp.FuturesDirection,
                    EntrustPrice = rsp.FutuEntrustPrice,
                    BusinessAmount = rsp.BusinessAmount,
                    EntrustAmount = rsp.EntrustAmount,
                    GuadanAmount = rsp.EntrustAmount - rsp.BusinessAmount - rsp.WithdrawAmount,
                    WithdrawAmount = rsp.WithdrawAmount,
                    Hedge = rsp.HedgeType,
                    FundAccount = rsp.TraderAccount,
                    ErrorMessage = rsp.PtErrorMsg,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,

                    BatchNo = rsp.BatchNo,
                    EntrustType = rsp.EntrustType,
                    EntrustReference = rsp.PtEntrustReference,
                    SessionNo = rsp.PtSessionNo,
                    DirectNo = rsp.DirectNo,
                    InitDate = rsp.InitDate,
                    BrokerId = rsp.BrokerId,
                    TraderId = rsp.TraderId,
                    ProdAccount = rsp.ProdAccount,
                    CombiNo = rsp.PtcombiNo,

                    AccessPlatType = rsp.AccessPlatType,
                    PositionStr = rsp.PositionStr,
                    WeaveType = rsp.WeaveType,
                    CurrDate = rsp.CurrDate,
                    ForcecloseReason = rsp.ForcedropReason
                };
                // Times longer than six digits lose their last three digits by integer division:
                // 143025500 becomes 143025, while 93015 is below the limit and is kept.
                if (rspQO.EntrustTime > 999999)
                {
                    rspQO.EntrustTime = rspQO.EntrustTime / 1000;
                }

                // 执行查询回调
                callback?.Invoke(rspQO, IsEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region QryBusiness
        /// <summary>
        /// Trade query with the same 500-row default as QryOrder, but its paging cursor is also
        /// kept per function number in _positionStrDictionary.
        /// </summary>
        public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            MethodBase method = new StackFrame(0).GetMethod();

            Req8106002 treq = new Req8106002();
            treq.RequestID = req.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;

            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.SortDirection = req.QueryDirection;
            treq.RequestNum = req.RequestNum == 0 ? 500 : req.RequestNum;
            treq.PositionStr = req.PositionStr;
            treq.BusinessSerialNo = req.BusinessSerialNo;
            treq.RetransType = req.RetransType;
            treq.PtcombiNo = req.CombiNo;
            // A stored cursor for this function number replaces the caller's PositionStr. An entry
            // stays until it is overwritten by a later page or removed when the last page arrives.
            lock (_positionStrDictionary)
            {
                if (_positionStrDictionary.ContainsKey(treq.FunctionID))
                {
                    treq.PositionStr = _positionStrDictionary[treq.FunctionID];
                }
            }
            return new RequestHelper<Req8106002, Rsp8106002>(treq, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8106002;

                //换页查询
                bool IsEnd = isEnd;
                // A page that ends with a cursor stores it under the function number before
                // queuing the next page; a page that ends without one removes the entry, so the
                // next fresh call starts from the caller's own PositionStr. The lock serialises
                // this with the read in new calls.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    IsEnd = false;
                    lock (_positionStrDictionary)
                    {
                        if (_positionStrDictionary.ContainsKey(treq.FunctionID))
                        {
                            _positionStrDictionary[treq.FunctionID] = rsp.PositionStr;
                        }
                        else
                        {
                            _positionStrDictionary.Add(treq.FunctionID, rsp.PositionStr);
                        }
                    }
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                else if (isEnd)
                {
                    lock (_positionStrDictionary)
                    {
                        _positionStrDictionary.Remove(treq.FunctionID);
                    }
                }

                // CodeName is always empty, and the reference and session number come from the
                // Pt-prefixed reply fields.
                var rspQB = new RspQryBusiness
                {
                    UserInfo = User,
                    BusinessId = rsp.BusinessId,
                    BusinessTime = rsp.BusinessTime,
                    EntrustCode = rsp.FutuCode,
                    CodeName = string.Empty,
                    ExchangeType = rsp.ExchangeType,

                    EntrustBs = rsp.EntrustBs,
                    EntrustKp = rsp.FuturesDirection,
                    BusinessPrice = rsp.FutuBusinessPrice,
                    BusinessFare = rsp.BusinessFare,
                    BusinessAmount = rsp.BusinessAmount,
                    EntrustNo = rsp.EntrustNo,
                    HedgeType = rsp.HedgeType,
                    TraderId = rsp.TraderId,
                    BrokerId = rsp.BrokerId,
                    ProdAccount = rsp.ProdAccount,
                    FundAccount = rsp.FundAccount,
                    AccessPlatType = rsp.AccessPlatType,
                    CombiNo = rsp.PtcombiNo,
                    EntrustReference = rsp.PtEntrustReference,
                    SessionNo = rsp.PtSessionNo,

                    PositionStr = rsp.PositionStr,
                    CurrDate = rsp.CurrDate,
                };
                // Same six-digit rule as QryOrder: 93015500 becomes 93015.
                if (rspQB.BusinessTime > 999999)
                {
                    rspQB.BusinessTime = rspQB.BusinessTime / 1000;
                }

                // 执行查询回调
                callback?.Invoke(rspQB, IsEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region QryHold
        /// <summary>
        /// Position query. RequestNum is sent as given with no default, and a HedgeFlag of '\0' is
        /// sent as '1'.
        /// </summary>
        public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            MethodBase method = new StackFrame(0).GetMethod();

            Req8106003 treq = new Req8106003();
            treq.RequestID = req.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;

            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.EntrustBs = req.EntrustBs;
            treq.SortDirection = req.QueryDirection;
            treq.QueryMode = req.QueryMode;
            treq.RequestNum = req.RequestNum;
            treq.HedgeFlag = req.HedgeFlag == 0 ? '1' : req.HedgeFlag;
            treq.PositionStr = req.PositionStr;
            return new RequestHelper<Req8106003, Rsp8106003>(treq, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8106003;
                // An empty TradeUnit in the reply is filled from the request object built above.
                if (string.IsNullOrEmpty(rsp.TradeUnit))
                {
                    rsp.TradeUnit = treq.TradeUnit;
                }
                // Trimming first means a cursor made only of spaces becomes empty and ends paging
                // instead of queuing another page; a null cursor stays null.
                rsp.PositionStr = rsp.PositionStr?.Trim();
                //换页查询
                bool IsEnd = isEnd;
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    IsEnd = false;
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }

                // HoldAmount adds the real and old current amounts and truncates to int: 5 and 3
                // give 8. EntrustKp is always '1', CostPrice repeats AveragePrice, and a blank
                // HedgeType is reported as '0'.
                var rspQH = new RspQryHold
                {
                    UserInfo = User,
                    EntrustCode = rsp.FutuCode,
                    HoldAmount = (int)(rsp.RealCurrentAmount + rsp.OldCurrentAmount),
                    EnableAmount = rsp.EnableAmount,
                    CurrentAmount = (int)rsp.RealCurrentAmount,
                    RealEnableAmount = rsp.RealEnableAmount,
                    EntrustBs = rsp.EntrustBs,
                    EntrustKp = '1',
                    AveragePrice = rsp.AveragePrice,
                    CostPrice = rsp.AveragePrice,
                    HoldIncome = rsp.HoldIncome,
                    HoldIncomeFloat = rsp.HoldIncomeFloat,
                    LastPrice = rsp.FutuLastPrice,
                    HoldMargin = rsp.HoldMargin,
                    Hedge = rsp.HedgeType == ' ' ? '0' : rsp.HedgeType,
                    PositionStr = rsp.PositionStr,

                    RealOpenBalance = rsp.RealOpenBalance,
                    OldCurrentAmount = rsp.OldCurrentAmount,

                    ExchangeType = rsp.ExchangeType,

                    TraderId = rsp.TraderId,
                    BrokerId = rsp.BrokerId,
                    ProdAccount = rsp.ProdAccount,
                    FundAccount = rsp.FundAccount,
                    AccessPlatType = rsp.AccessPlatType,
                };
                callback?.Invoke(rspQH, IsEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region QryHoldDetail
        /// <summary>
        /// Position detail query with cursor paging. The paging check runs after the response row
        /// is built, which gives the same result as elsewhere because the mapping does not read
        /// IsEnd.
        /// </summary>
        public override int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback)
        {
            MethodBase method = new StackFrame(0).GetMethod();

            return new RequestHelper<Req8106004, Rsp8106004>(new Req8106004()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
                BranchNo = User.BranchNo,

                ExchangeType = req.ExchangeType,
                FutuCode = req.Code,
                EntrustBs = req.EntrustBs,
                RequestNum = req.RequestNum,
                PositionStr = req.PositionStr,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8106004;

                //换页查询
                bool IsEnd = isEnd;

                var rspQuaryHoldDetail = new RspFutuQryHoldDetail
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,

                    OpenDate = rsp.OpenDate,
                    SerialNo = rsp.SerialNo,
                    BranchNo = rsp.BranchNo,
                    ExchangeType = rsp.ExchangeType,
                    FutuCode = rsp.FutuCode,
                    EntrustBs = rsp.EntrustBs,
                    HedgeType = rsp.HedgeType,
                    MoneyType = rsp.MoneyType,
                    BeginAmount = rsp.BeginAmount,
                    CurrentAmount = rsp.CurrentAmount,
                    BusinessAmount = rsp.BusinessAmount,
                    FutuOpenPrice = rsp.FutuOpenPrice,
                    SquarePrice = rsp.SquarePrice,
                    HoldMargin = rsp.HoldMargin,
                    HoldIncome = rsp.HoldIncome,
                    HoldIncomeFloat = rsp.HoldIncomeFloat,
                    DropAmount = rsp.DropAmount,
                    DropBalance = rsp.DropBalance,
                    BusinessId = rsp.BusinessId,
                    AmountPerHand = rsp.AmountPerHand,
                    MarginPerHand = rsp.MarginPerHand,
                    ArbitholdId = rsp.ArbitholdId,
                    PositionStr = rsp.PositionStr,
                    TraderId = rsp.TraderId,
                    BrokerId = rsp.BrokerId,
                    FundAccount = rsp.FundAccount,
                    ProdAccount = rsp.ProdAccount,
                    AccessPlatType = rsp.AccessPlatType,
                    User = User,
                };
                //换页查询
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    // Marks this row as not final and queues the next page with the updated
                    // request.
                    IsEnd = false;
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                callback.Invoke(rspQuaryHoldDetail, IsEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region QryStrategyInfo
        /// <summary>
        /// Lists combinations with their combination number, name and product; each reply row is
        /// delivered with the reply's own end flag.
        /// </summary>
        public override int QryStrategyInfo(ReqStrategyInfo req, Action<RspStrategy, bool> callback)
        {
            MethodBase method = new StackFrame(0).GetMethod();

            return new RequestHelper<Req8021008, Rsp8021008>(new Req8021008
            {
                RequestID = req.RequestID,
                UserToken = User.UserToken,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8021008;
                var rspQC = new RspStrategy
                {
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,

                    BranchNo = rsp.BranchNo,
                    CombiName = rsp.CombiName,
                    CombiNo = rsp.PtcombiNo,
                    ProductAccount = rsp.ProdAccount,
                    ProductName = rsp.ProductName,
                };
                callback.Invoke(rspQC, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region QryStrategyHold
        /// <summary>
        /// Combination holdings for CombiNo. TraderId is set only when non-empty, leaving the
        /// request's default otherwise; RequestNum and PositionStr are copied after that check.
        /// </summary>
        public override int QryStrategyHold(ReqQryField req, Action<RspStrategyHold, bool> callback)
        {
            MethodBase method = new StackFrame(0).GetMethod();

            var request = new Req8021009
            {
                RequestID = req.RequestID,
                UserToken = User.UserToken,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                PtcombiNo = req.CombiNo,
            };
            if (!string.IsNullOrEmpty(req.TraderId))
            {
                request.TraderId = req.TraderId;
            }
            request.RequestNum = req.RequestNum;
            request.PositionStr = req.PositionStr;
            return new RequestHelper<Req8021009, Rsp8021009>(request, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8021009;
                // The reply's StockCodeReset field is exposed as StockCode, and the combination's
                // asset kind and hold type pass through unchanged.
                var rspQSH = new RspStrategyHold
                {
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,

                    BranchNo = rsp.BranchNo,
                    ProductAccount = rsp.ProdAccount,

                    CombiAssetKind = rsp.CombiAssetKind,
                    CombiNo = rsp.PtcombiNo,
                    TraderId = rsp.TraderId,
                    CombiName = rsp.CombiName,
                    StockCode = rsp.StockCodeReset,
                    CombiHoldType = rsp.CombiHoldType,
                    CostPrice = rsp.CostPrice,
                    ExchangeType = rsp.ExchangeType,
                    HoldAmount = rsp.HoldAmount,
                    IncomeBalance = rsp.IncomeBalance,
                    MoneyType = rsp.MoneyType,
                    PositionStr = rsp.PositionStr,
                };

                //换页查询
                bool IsEnd = isEnd;
                // Same last-row cursor check as the other paged queries, with req.PositionStr
                // overwritten before queuing.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    IsEnd = false;
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }

                callback.Invoke(rspQSH, IsEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region QryFutuAccountFares
        /// <summary>
        /// Fee-rate query. PositionStr is passed through in both directions but this method never
        /// queues further pages, so a caller wanting more rows calls again with the returned
        /// cursor.
        /// </summary>
        public override int QryFutuAccountFares(ReqAccountFares req, Action<RspFutuAccountFares, bool> callback)
        {
            return new RequestHelper<Req8106005, Rsp8106005>(new Req8106005
            {
                BranchNo = User.BranchNo,
                ExchangeType = req.ExchangeType,
                FutuCode = req.FutuCode,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                TradeUnit = req.TradeUnit,
                PositionStr = req.PositionStr,
                RequestID = req.RequestID,
                RequestNum = req.RequestNum,
                UserToken = User.UserToken,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8106005;
                var rspQFP = new RspFutuAccountFares
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,

                    FundAccount = rsp.TradeUnit,
                    ExchangeType = rsp.ExchangeType,
                    FutuCode = rsp.FutuCode,
                    OpenRatio = rsp.OpenRatio,
                    DropRatio = rsp.DropRatio,
                    DropTodayRatio = rsp.DropTodayRatio,
                    OpenFare = rsp.OpenFare,
                    DropFare = rsp.DropFare,
                    DropTodayFare = rsp.DropTodayFare,
                    PositionStr = rsp.PositionStr,
                    EntrustBs = rsp.EntrustBs,
                };
                callback.Invoke(rspQFP, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region QryFutuMarginInfo
        /// <summary>
        /// Margin-rate query with cursor paging; the cursor is read from the mapped response, which
        /// holds the same value as the reply.
        /// </summary>
        public override int QryFutuMarginInfo(ReqQryMarginInfo req, Action<RspFutuQryMarginInfo, bool> callback)
        {
            MethodBase method = new StackFrame(0).GetMethod();

            return new RequestHelper<Req8106006, Rsp8106006>(new Req8106006()
            {
                RequestID = req.RequestID,
                UserToken = User.UserToken,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                Password = User.Password,
                OperatorNo = User.OperatorNo,

                TradeUnit = req.TradeUnit,
                ExchangeType = req.ExchangeType,
                FutuCode = req.Code,
                RequestNum = req.RequestNum,
                PositionStr = req.PositionStr,
                HedgeType = req.HedgeType,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8106006;
                var rspMI = new RspFutuQryMarginInfo
                {
                    RequestID = rsp.RequestID,
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,

                    TradeUnit = rsp.TradeUnit,
                    ExchangeType = rsp.ExchangeType,
                    FutuCode = rsp.FutuCode,
                    EntrustBs = rsp.EntrustBs,
                    HedgeType = rsp.HedgeType,
                    OpenRatio = rsp.OpenRatio,
                    OpenMargin = rsp.OpenMargin,
                    PositionStr = rsp.PositionStr,
                };
                //换页查询
                bool IsEnd = isEnd;
                if (isEnd && !string.IsNullOrEmpty(rspMI.PositionStr))
                {
                    IsEnd = false;
                    req.PositionStr = rspMI.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                callback.Invoke(rspMI, IsEnd);
            }).Execute(T2Comm);
        }
        #endregion

        /// <summary>
        /// 查询期货代码
        /// </summary>
        /// <param name="o">期货代码请求</param>
        /// <param name="as">期货信息返回函数</param>
        /// <returns>提交成功返回0，否则返回-1</returns>
        public override int QryCodeInfo(ReqCodeInfoField o, Action<HQRP.RspQryHQSnapshot, bool> @as)
        {
            // The MethodBase of this method is handed to the paging queue together with the
            // updated request.
            var Method = new System.Diagnostics.StackTrace().GetFrame(0).GetMethod();
            //处理返回结果
            Action<object, bool> callback = (obj, isEnd) =>
            {
                // Every row received increments CodeCount, which the completion log line reports
                // as the total number of codes.
                ST.Rsp8106011 rsp = obj as ST.Rsp8106011;
                CodeCount++;

                //处理结束标记
                bool endpage = isEnd;

                // At the end of a page, a remaining cursor is written back into the caller's
                // request o before queuing; the final row of the last page logs the method and the
                // count.
                if (isEnd)
                {
                    if (!string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        endpage = false;
                        //PositionStr 有值则需要发出后续包
                        o.PositionStr = rsp.PositionStr;
                        PagingData.GetInstance().EnterQueue(this, Method, o, @as);
                    }
                    else
                    {
                        endpage = true;
                        NLogger.LogSysInfo("分页查询逻辑处理完毕" + Method.ToString() + "期货代码总量" + CodeCount, "");
                    }
                }

                // Each reply row is converted by TransformData into the market snapshot type the
                // callback expects.
                var r = TransformData.FutuCodeInfoToHQCode(rsp);

                @as?.Invoke(r, endpage);
            };

            // The request is built after the callback lambda, which captures o and Method, so
            // every later page refers to the caller's own request object.
            Req8106011 treq = new Req8106011();
            treq.RequestID = o.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = o.ExchangeType;
            treq.FutuCode = o.Code;
            treq.RequestNum = o.RequestNum;
            treq.PositionStr = o.PositionStr;


            return new RequestHelper<Req8106011, ST.Rsp8106011>(treq, callback, -1, -1).Execute(T2Comm);
        }

        #region QryCodeQuote
        /// <summary>
        /// Single-code quote converted into a snapshot; the reply's PreSquarePrice and SquarePrice
        /// become PrevSettlement and Settlement.
        /// </summary>
        public override int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            return new RequestHelper<Req8106008, Rsp8106008>(new Req8106008()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,

                ExchangeType = req.ExchangeType,
                FutuCode = req.Code,
                RequestNum = req.RequestNum,
                PositionStr = req.PositionStr,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8106008;
                // Consumers always get five bid and five ask levels. Only the first level holds a
                // price and amount, which are cast to ulong; levels two to five are empty objects.
                var rspHsQuota = new RspQryHQSnapshot
                {
                    Code = rsp.FutuCode,
                    ExchangeType = rsp.ExchangeType,
                    CodeName = rsp.FutuName,
                    PrevSettlement = rsp.PreSquarePrice,
                    Settlement = rsp.SquarePrice,
                    UpPx = rsp.UplimitedPrice,
                    DownPx = rsp.DownlimitedPrice,
                    LastPx = rsp.FutuLastPrice,
                    BuyPx = rsp.HighBuyPrice,
                    SalePx = rsp.LowSellPrice,
                    // The reply's best bid and ask are the first level of the five.
                    BidGrd = new List<FiveRangeHQ>
                    {
                        new FiveRangeHQ{ EntrustPx = rsp.HighBuyPrice, TotalEntrustAmount = (ulong)rsp.HighBuyAmount },
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                    },
                    OfferGrp = new List<FiveRangeHQ>
                    {
                        new FiveRangeHQ{ EntrustPx = rsp.LowSellPrice, TotalEntrustAmount = (ulong)rsp.LowSellAmount },
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                    },
                };


                callback?.Invoke(rspHsQuota, isEnd);
            }).Execute(T2Comm);

        }
        #endregion

        #region QryCombineCodeQuote
        /// <summary>
        /// Quote for a combination code. The caller's Code is sent as ArbitCode, and the same code
        /// is used as CodeName in the response.
        /// </summary>
        public override int QryCombineCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            return new RequestHelper<Req8106009, Rsp8106009>(new Req8106009()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,

                ExchangeType = req.ExchangeType,
                ArbitCode = req.Code,
                RequestNum = req.RequestNum,
                PositionStr = req.PositionStr,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8106009;
                // Best price and amount live in the flat BuyPx, BuyAmount, SalePx and SaleAmount
                // fields, while all ten depth levels are empty objects, so code reading BidGrd[0]
                // gets no price from this query.
                var rspHsQuota = new RspQryHQSnapshot
                {
                    Code = rsp.ArbitCode,
                    ExchangeType = rsp.ExchangeType,
                    CodeName = rsp.ArbitCode,

                    Settlement = rsp.SquarePrice,

                    HighPx = rsp.FutuHighPrice,
                    LowPx = rsp.FutuLowPrice,
                    UpPx = rsp.UplimitedPrice,
                    DownPx = rsp.DownlimitedPrice,
                    LastPx = rsp.FutuLastPrice,
                    BuyPx = rsp.HighBuyPrice,
                    BuyAmount = (double)rsp.BuyAmount,
                    SalePx = rsp.LowSellPrice,
                    SaleAmount = (double)rsp.SellAmount,
                    TotalBidqty = (long)rsp.TotalBuyAmount,
                    TotalOfferqty = (long)rsp.TotalSellAmount,

                    BidGrd = new List<FiveRangeHQ>
                    {
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                    },
                    OfferGrp = new List<FiveRangeHQ>
                    {
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                        new FiveRangeHQ{},
                    },
                };


                callback?.Invoke(rspHsQuota, isEnd);
            }).Execute(T2Comm);

        }
        #endregion
        #region EntrustChange
        /// <summary>
        /// Amends an existing order's amount and prices, identified by entrust number, reference,
        /// session number and withdraw reference.
        /// </summary>
        public override int EntrustChange(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            return new RequestHelper<Req8105008, Rsp8105008>(new Req8105008()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,

                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,

                ExchangeType = req.ExchangeType,
                EntrustNo = req.EntrustNo,
                PtEntrustReference = req.EntrustReference,
                PtSessionNo = req.SessionNo,
                WithdrawReference = req.WithdrawReference,

                InitDate = req.InitDate,

                EntrustAmount = req.EntrustAmount,
                FutuEntrustPrice = req.EntrustPrice,
                SpringPrice = req.SpringPrice,


                ConfirmId = req.ConfirmId,

                BrokerId = req.BrokerId,
                TraderId = req.TraderId,
                FundAccount = req.FundAccount,
                ProdAccount = req.ProdAccount,
                AccessPlatType = req.AccessPlatType,
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8105008;
                // EntrustNo keeps the original order number from the request and NewEntrustNo
                // holds the number the reply assigns; side, direction, hedge, amount and price
                // echo the request rather than the reply.
                var rspEntrust = new RspEntrust
                {
                    RequestID = rsp.RequestID,
                    ErrorInfo = rsp.ErrorInfo,
                    ErrorNo = rsp.ErrorNo,

                    EntrustNo = req.EntrustNo,
                    NewEntrustNo = rsp.EntrustNo,
                    EntrustReference = rsp.PtEntrustReference,
                    ExchangeType = rsp.ExchangeType,
                    EntrustCode = rsp.FutuCode,

                    EntrustBs = req.EntrustBs,
                    EntrustKp = req.EntrustKp,
                    HedgeType = req.Hedge,

                    EntrustAmount = req.EntrustAmount,
                    EntrustPrice = req.EntrustPrice,
                    EntrustStatus = rsp.EntrustStatus,
                    EntrustTime = rsp.EntrustTime,
                    SessionNo = rsp.PtSessionNo,
                    FundAccount = req.FundAccount,

                    BrokerId = req.BrokerId,
                    TraderId = req.TraderId,
                    ProdAccount = req.ProdAccount,
                    CombiNo = req.CombiNo,

                    InitDate = req.InitDate,
                };
                // Same fallback as ReqEntrust: a blank reference or code in the reply is taken
                // from the request.
                if (string.IsNullOrWhiteSpace(rspEntrust.EntrustReference))
                {
                    rspEntrust.EntrustReference = req.EntrustReference;
                }
                if (string.IsNullOrWhiteSpace(rspEntrust.EntrustCode))
                {
                    rspEntrust.EntrustCode = req.EntrustCode;
                }
                callback?.Invoke(rspEntrust, isEnd);
            }).Execute(T2Comm);
        }
        #endregion

        #region Subscribe
        /// <summary>
        /// Registers order and trade pushes through Mc10Mgr with a blank FundAccount and the
        /// session operator number. It returns SUCCESS without waiting for either acknowledgement,
        /// so a failed subscription only shows up in the log.
        /// </summary>
        public int Subscribe1(Action<PushOrderRtn> orderRtn, Action<PushTradeRtn> tradeRtn, Action<RspExchangeStatus> exchStatusRtn)
        {
            #region 委托回报
            //10000 
            var req10000 = new ReqSubcriber()
            {
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                Password = User.Password,
                UserToken = User.UserToken,

                FundAccount = "",
                OperatorNo = User.OperatorNo,
                IssueType = 10000,
            };
            // The first callback handles the subscription acknowledgement: a missing reply or a
            // non-zero error is logged as an error and stops there, and a non-empty ResultInfo is
            // logged as success. The second callback receives each push.
            Mc10Mgr.Instance().Subscribe<RspSubcriber, Push10000>(T2Comm, req10000, (o) =>
            {
                var rsp = o as RspSubcriber;
                if (rsp == null)
                {
                    NLogger.LogSysError(Resource.Ufx.ResponseIsEmpty);
                    return;
                }
                if (rsp.ErrorNo != Error.Ufx.NoError)
                {
                    NLogger.LogSysError(Resource.Ufx.PushError + rsp.ErrorNo + rsp.ErrorInfo);
                    return;
                }
                if (!string.IsNullOrEmpty(rsp.ResultInfo))
                {
                    NLogger.LogSysInfo(Resource.Ufx.PushSuccessResp + rsp.ResultInfo);
                }
            }, (rsppush) =>
            {
                // Pushes that do not cast to Push10000 are dropped without a log entry.
                var rsp = rsppush as Push10000;
                if (rsp != null)
                {
                    orderRtn?.Invoke(new PushOrderRtn
                    {
                        TopicName = rsp.TopicName,
                        IssueType = rsp.IssueType,
                        InitDate = rsp.InitDate,
                        TraderId = rsp.TraderId,
                        BrokerId = rsp.BrokerId,
                        ProdAccount = rsp.ProdAccount,
                        FundAccount = rsp.FundAccount,
                        AccessPlatType = rsp.AccessPlatType,
                        BranchNo = rsp.BranchNo,
                        EntrustNo = rsp.EntrustNo,
                        MoneyType = rsp.MoneyType,
                        FuturesDirection = rsp.FuturesDirection,
                        EntrustBs = rsp.EntrustBs,
                        HedgeType = rsp.HedgeType,
                        EntrustStatus = rsp.EntrustStatus,
                        EntrustType = rsp.EntrustType,
                        ForcedropReason = rsp.ForcedropReason,
                        VolumeCondition = rsp.VolumeCondition,
                        TimeCondition = rsp.TimeCondition,
                        BatchNo = rsp.BatchNo,
                        OrigEntrustNo = rsp.OrigEntrustNo,
                        EntrustTime = rsp.EntrustTime,
                        ReportTime = rsp.ReportTime,
                        FeedbackTime = rsp.FeedbackTime,
                        EntrustMargin = rsp.EntrustMargin,
                        EntrustFare = rsp.EntrustFare,
                        ExchEntrustMargin = rsp.ExchEntrustMargin,
                        CurrEntrustMargin = rsp.CurrEntrustMargin,
                        CurrEntrustFare = rsp.CurrEntrustFare,
                        CurrExchEntrustMargin = rsp.CurrExchEntrustMargin,
                        EntrustPrice = rsp.FutuEntrustPrice,
                        BusinessBalance = rsp.BusinessBalance,
                        EntrustPrice2 = rsp.EntrustPrice2,
                        EntrustAmount = rsp.EntrustAmount,
                        BusinessAmount = rsp.BusinessAmount,
                        WithdrawAmount = rsp.WithdrawAmount,
                        FexMinVolume = rsp.FexMinVolume,

                        OperatorNo = rsp.OperatorNo,
                        ExchangeType = rsp.ExchangeType,
                        PtinvestAccount = rsp.PtinvestAccount,
                        Code = rsp.FutuCode,
                        CodeName = rsp.FutuName,

                        EntrustProp = rsp.EntrustProp,
                        ConfirmId = rsp.ConfirmId,
                        ErrorMessage = rsp.ErrorMessage,
                        OrganProp = rsp.OrganProp,
                        DirectNo = rsp.DirectNo,
                        WeaveType = rsp.WeaveType,
                        ArbitCode = rsp.ArbitCode,
                        SecondCode = rsp.SecondCode,
                        SpringPrice = rsp.SpringPrice,
                        ValidData = rsp.ValidData,
                        RealMode = rsp.RealMode,

                        ErrorNo = rsp.ErrorNo,
                        ErrorInfo = rsp.ErrorInfo,
                        RequestID = rsp.RequestID,
                        EntrustReference = rsp.PtEntrustReference,
                        SessionNo = rsp.PtSessionNo,
                        SerialNo = rsp.EntrustSerialNo,
                        CombiNo = rsp.CombiNo,
                        CurrDate = rsp.CurrDate,
                    });
                }
            });
            #endregion

            #region 成交回报
            var req10001 = new ReqSubcriber()
            {
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,

                FundAccount = "",
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,

                IssueType = 10001,
            };
            // Same acknowledgement handling as the order subscription above.
            Mc10Mgr.Instance().Subscribe<RspSubcriber, Push10001>(T2Comm, req10001, (o) =>
            {
                var rsp = o as RspSubcriber;
                if (rsp == null)
                {
                    NLogger.LogSysError(Resource.Ufx.ResponseIsEmpty);
                    return;
                }
                if (rsp.ErrorNo != Error.Ufx.NoError)
                {
                    NLogger.LogSysError(Resource.Ufx.PushError + rsp.ErrorNo + rsp.ErrorInfo);
                    return;
                }
                if (!string.IsNullOrEmpty(rsp.ResultInfo))
                {
                    NLogger.LogSysInfo(Resource.Ufx.PushSuccessResp + rsp.ResultInfo);
                }
            }, (rsppush) =>
            {
                var rsp = rsppush as Push10001;
                var rspTrade = new PushTradeRtn
                {
                    TopicName = rsp.TopicName,
                    IssueType = rsp.IssueType,
                    InitDate = rsp.InitDate,
                    TraderId = rsp.TraderId,
                    BrokerId = rsp.BrokerId,
                    ProdAccount = rsp.ProdAccount,
                    FundAccount = rsp.FundAccount,
                    AccessPlatType = rsp.AccessPlatType,
                    BranchNo = rsp.BranchNo,
                    Code = rsp.FutuCode,
                    CodeName = rsp.FutuName,

                    EntrustStatus = rsp.EntrustStatus,
                    BusinessAmountTot = rsp.BusinessAmountTot,

                    EntrustBs = rsp.EntrustBs,
                    HedgeType = rsp.HedgeType,
                    FuturesDirection = rsp.FuturesDirection,

                    EntrustNo = rsp.EntrustNo,
                    BusinessId = rsp.BusinessId,
                    BusinessTime = rsp.BusinessTime,
                    CurrDate = rsp.CurrDate,
                    CurrTime = rsp.CurrTime,

                    BusinessPrice = rsp.FutuBusinessPrice,
                    BusinessAmount = rsp.BusinessAmount,
                    BusinessFare = rsp.BusinessFare,
                    BusinessMargin = rsp.BusinessMargin,

                    CodeType = rsp.FutucodeType,

                    SerialNo = rsp.SerialNo,
                    MoneyType = rsp.MoneyType,
                    BusinessBalance = rsp.BusinessBalance,

                    ExchangeType = rsp.ExchangeType,
                    PtinvestAccount = rsp.PtinvestAccount,

                    OperatorNo = rsp.OperatorNo,
                    OrganProp = rsp.OrganProp,

                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    RequestID = rsp.RequestID,
                    EntrustReference = rsp.PtEntrustReference,
                    BusinessSerialNo = rsp.BusinessSerialNo,
                    SessionNo = rsp.PtSessionNo,
                    EntrustSerialNo = rsp.EntrustSerialNo,
                    CombiNo = rsp.CombiNo,
                };

                tradeRtn?.Invoke(rspTrade);
            });
            #endregion

            return (int)Status.SUCCESS;
        }
        #endregion

        #region Subscribe
        /// <summary>
        /// Registers the same two pushes through T2Suber. Returns E_CONNECT when Init did not
        /// create the subscriber or when either registration returns 0 or less; if the order
        /// registration succeeds and the trade one fails, the order handler stays registered.
        /// </summary>
        public override int Subscribe(Action<PushOrderRtn> orderRtn, Action<PushTradeRtn> tradeRtn
            , Action<RspExchangeStatus> exchStatusRtn
            , Action<RspClientNotice> noticeRtn)
        {
            //10000 
            if (T2Suber == null)
            {
                return (int)Status.E_CONNECT;
            }

            #region orderpush10000
            var req10000 = new Sub10000()
            {
                BranchNo = User.BranchNo,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                UserToken = User.UserToken,
                 
                OperatorNo = User.OperatorNo,
            };
            NLogger.LogBusiDebug("注册的委托回报推送的操作员是：" + User.OperatorNo);
            // Each Push10000 is copied field by field into PushOrderRtn; EntrustSerialNo becomes
            // SerialNo, PtEntrustReference becomes EntrustReference and FutuCode becomes Code.
            if (T2Suber.Subscriber<Push10000>(req10000, (rsppush) =>
            {
                var rsp = rsppush as Push10000;
                if (rsp != null)
                {
                    orderRtn?.Invoke(new PushOrderRtn
                    {
                        TopicName = rsp.TopicName,
                        IssueType = rsp.IssueType,
                        InitDate = rsp.InitDate,
                        TraderId = rsp.TraderId,
                        BrokerId = rsp.BrokerId,
                        ProdAccount = rsp.ProdAccount,
                        FundAccount = rsp.FundAccount,
                        AccessPlatType = rsp.AccessPlatType,
                        BranchNo = rsp.BranchNo,
                        EntrustNo = rsp.EntrustNo,
                        MoneyType = rsp.MoneyType,
                        FuturesDirection = rsp.FuturesDirection,
                        EntrustBs = rsp.EntrustBs,
                        HedgeType = rsp.HedgeType,
                        EntrustStatus = rsp.EntrustStatus,
                        EntrustType = rsp.EntrustType,
                        ForcedropReason = rsp.ForcedropReason,
                        VolumeCondition = rsp.VolumeCondition,
                        TimeCondition = rsp.TimeCondition,
                        BatchNo = rsp.BatchNo,
                        OrigEntrustNo = rsp.OrigEntrustNo,
                        EntrustTime = rsp.EntrustTime,
                        ReportTime = rsp.ReportTime,
                        FeedbackTime = rsp.FeedbackTime,
                        EntrustMargin = rsp.EntrustMargin,
                        EntrustFare = rsp.EntrustFare,
                        ExchEntrustMargin = rsp.ExchEntrustMargin,
                        CurrEntrustMargin = rsp.CurrEntrustMargin,
                        CurrEntrustFare = rsp.CurrEntrustFare,
                        CurrExchEntrustMargin = rsp.CurrExchEntrustMargin,
                        EntrustPrice = rsp.FutuEntrustPrice,
                        BusinessBalance = rsp.BusinessBalance,
                        EntrustPrice2 = rsp.EntrustPrice2,
                        EntrustAmount = rsp.EntrustAmount,
                        BusinessAmount = rsp.BusinessAmount,
                        WithdrawAmount = rsp.WithdrawAmount,
                        FexMinVolume = rsp.FexMinVolume,

                        OperatorNo = rsp.OperatorNo,
                        ExchangeType = rsp.ExchangeType,
                        PtinvestAccount = rsp.PtinvestAccount,
                        Code = rsp.FutuCode,
                        CodeName = rsp.FutuName,

                        EntrustProp = rsp.EntrustProp,
                        ConfirmId = rsp.ConfirmId,
                        ErrorMessage = rsp.ErrorMessage,
                        OrganProp = rsp.OrganProp,
                        DirectNo = rsp.DirectNo,
                        WeaveType = rsp.WeaveType,
                        ArbitCode = rsp.ArbitCode,
                        SecondCode = rsp.SecondCode,
                        SpringPrice = rsp.SpringPrice,
                        ValidData = rsp.ValidData,
                        RealMode = rsp.RealMode,

                        ErrorNo = rsp.ErrorNo,
                        ErrorInfo = rsp.ErrorInfo,
                        RequestID = rsp.RequestID,
                        EntrustReference = rsp.PtEntrustReference,
                        SessionNo = rsp.PtSessionNo,
                        SerialNo = rsp.EntrustSerialNo,
                        CombiNo = rsp.CombiNo,
                        CurrDate = rsp.CurrDate,
                    });
                }
            }, true) <= 0)
            {
                return (int)Status.E_CONNECT;
            }
            #endregion

            #region tradepush10001
            var req10001 = new Sub10001()
            {
                BranchNo = User.BranchNo,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                UserToken = User.UserToken,

                OperatorNo = User.OperatorNo,
            };
            NLogger.LogBusiDebug("注册的成交回报推送的操作员是：" + User.OperatorNo);
            // Each Push10001 is copied into PushTradeRtn; this mapping also copies EntrustAmount,
            // which the Subscribe1 trade mapping leaves out.
            if (T2Suber.Subscriber<Push10001>(req10001, (rsppush) =>
            {
                var rsp = rsppush as Push10001;
                var rspTrade = new PushTradeRtn
                {
                    TopicName = rsp.TopicName,
                    IssueType = rsp.IssueType,
                    InitDate = rsp.InitDate,
                    TraderId = rsp.TraderId,
                    BrokerId = rsp.BrokerId,
                    ProdAccount = rsp.ProdAccount,
                    FundAccount = rsp.FundAccount,
                    AccessPlatType = rsp.AccessPlatType,
                    BranchNo = rsp.BranchNo,
                    Code = rsp.FutuCode,
                    CodeName = rsp.FutuName,

                    EntrustStatus = rsp.EntrustStatus,
                    BusinessAmountTot = rsp.BusinessAmountTot,

                    EntrustBs = rsp.EntrustBs,
                    HedgeType = rsp.HedgeType,
                    FuturesDirection = rsp.FuturesDirection,

                    EntrustNo = rsp.EntrustNo,
                    BusinessId = rsp.BusinessId,
                    BusinessTime = rsp.BusinessTime,
                    CurrDate = rsp.CurrDate,
                    CurrTime = rsp.CurrTime,

                    EntrustAmount = rsp.EntrustAmount,
                    BusinessPrice = rsp.FutuBusinessPrice,
                    BusinessAmount = rsp.BusinessAmount,
                    BusinessFare = rsp.BusinessFare,
                    BusinessMargin = rsp.BusinessMargin,

                    CodeType = rsp.FutucodeType,

                    SerialNo = rsp.SerialNo,
                    MoneyType = rsp.MoneyType,
                    BusinessBalance = rsp.BusinessBalance,

                    ExchangeType = rsp.ExchangeType,
                    PtinvestAccount = rsp.PtinvestAccount,

                    OperatorNo = rsp.OperatorNo,
                    OrganProp = rsp.OrganProp,

                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    RequestID = rsp.RequestID,
                    EntrustReference = rsp.PtEntrustReference,
                    BusinessSerialNo = rsp.BusinessSerialNo,
                    SessionNo = rsp.PtSessionNo,
                    EntrustSerialNo = rsp.EntrustSerialNo,
                    CombiNo = rsp.CombiNo,
                };


                tradeRtn?.Invoke(rspTrade);
            }, true) <= 0)
            {
                return (int)Status.E_CONNECT;
            }
            #endregion

            return (int)Status.SUCCESS;
        }
        #endregion

        #region ReqAuthenticate
        /// <summary>
        /// Runs a three-step authentication on a background task after waiting for Init, passing
        /// the session id from the first step into the later ones. The callback receives the error
        /// of the first step that fails, or the last step's result.
        /// </summary>
        public override int ReqAuthenticate(ReqAuthenticateField req, Action<RspAuthenticateField, bool> callback)
        {
            Task.Factory.StartNew(() =>
            {
                // Same wait as ReqLogin: up to 15 seconds for Init's signal, after which the
                // connection check decides.
                WaitEvent.WaitOne(15000);
                RspAuthenticateField rsp = new RspAuthenticateField();
                rsp.RequestID = req.RequestID;
                // The response echoes the user's AccountID and the AppID and AuthCode properties
                // of the server settings; the requests below use values read through GetParams
                // instead.
                rsp.AccountID = User.AccountID;
                rsp.AppID = _server.AppID;
                rsp.AuthCode = _server.AuthCode;
                // Without a live connection no request is sent; when a connection object exists,
                // its last error is logged before the callback.
                if (T2Comm == null || !T2Comm.IsConnected())
                {
                    if (T2Comm != null)
                    {
                        rsp.ErrorNo = T2Comm.LastErrorNo;
                        rsp.ErrorInfo = T2Comm.LastErrorInfo;
                        NLogger.LogSysError(string.Format("认知合规认证失败，错误号[{0}]，错误信息[{1}]", rsp.ErrorNo, rsp.ErrorInfo), "");
                    }
                    else
                    {
                        rsp.ErrorNo = -2;
                        rsp.ErrorInfo = Prironor.Common.Utilities.ResourceUtility.LoadString(Resource.Ufx.NoServerConfig);
                    }
                    rsp.ErrorNo = -2;
                    callback?.Invoke(rsp, true);
                    return;
                }
                var AppID = _server.GetParams("AppID");
                var AuthCode = _server.GetParams("AuthCode");
                // Step one sends only the user's password and expects a SessionId in return.
                new RequestHelper<Req331480, Rsp331480>(new Req331480
                {
                    Password = User.Password
                }, (obj1, isEnd1) =>
                {
                    var rsp1 = obj1 as Rsp331480;
                    if (rsp1.ErrorNo == 0)
                    {
                        //加密sessionid
                        StringBuilder encryptedSessionId = new StringBuilder(((rsp1.SessionId.Length + 16) / 3 + 1) * 4);
                        int iLen = 0;
                        int encRet = HsFutuSysInfo.alnonex_encrypt(rsp1.SessionId, rsp1.SessionId.Length, encryptedSessionId, ref iLen, AuthCode);
                        // A non-zero return is only logged; step two is still sent with whatever
                        // length the call reported.
                        if (encRet != 0)
                        {
                            NLogger.LogSysError(string.Format("sessionid加密失败:" + encRet), "");
                        }
                        // Step two sends the app id, the plain session id and its encrypted form;
                        // its reply carries the FutuSysType that selects what step three reports.
                        new RequestHelper<Req331481, Rsp331481>(new Req331481
                        {
                            AppId = AppID,
                            SessionId = rsp1.SessionId,
                            EncryptedSessionId = encryptedSessionId.ToString().Substring(0, iLen)
                        }, (obj2, isEnd2) =>
                        {
                            var rsp2 = obj2 as Rsp331481;
                            if (rsp2.ErrorNo == 0)
                            {
                                // Step three reports the operator, app id, system type and the
                                // connection's RealAddress, plus system information chosen by
                                // FutuSysType.
                                var req3 = new Req331482
                                {
                                    SessionId = rsp1.SessionId,
                                    OperatorNo = User.AccountID,
                                    AppId = AppID,
                                    FutuSysType = rsp2.FutuSysType,
                                    AppPublicAddr = T2Comm.RealAddress,
                                };
                                //系统类型0:恒生，1:ctp,2:快期
                                if (rsp2.FutuSysType == '0')
                                {

                                    StringBuilder sb = new StringBuilder(512);
                                    StringBuilder sbInteg = new StringBuilder(320);
                                    int iLenRet = 0;
                                    int iLenInteg = 0;

                                    // The call fills both buffers and their lengths, and the
                                    // strings sent are cut to exactly those lengths.
                                    int result = HsFutuSysInfo.alnonex_getsysteminfo(sb, ref iLenRet, sbInteg, ref iLenInteg);

                                    // AppAbnormalType is the first character of the return code's
                                    // decimal text: 0 gives '0', 12 gives '1', and -1 gives '-'.
                                    req3.AppAbnormalType = result.ToString()[0];
                                    req3.AppSysInfo = sb.ToString().Substring(0, iLenRet);
                                    req3.AppSysInfoIntegrity = sbInteg.ToString().Substring(0, iLenInteg);
                                }
                                else if (rsp2.FutuSysType == '1')
                                {
                                    req3.AppSysInfo = CtpFutuSysInfo.GetCtpSysInfo();
                                }
                                else if (rsp2.FutuSysType == '2')
                                {
                                    req3.AppSysInfo = KsFutuSysInfo.GetKsSysInfo();
                                }
                                else
                                {
                                    // Any other system type collects all three kinds of system
                                    // information, filling the primary fields as well as
                                    // CtpAppSysInfo and KsAppSysInfo.
                                    StringBuilder sb = new StringBuilder(512);
                                    StringBuilder sbInteg = new StringBuilder(320);
                                    int iLenRet = 0;
                                    int iLenInteg = 0;
                                    int result = HsFutuSysInfo.alnonex_getsysteminfo(sb, ref iLenRet, sbInteg, ref iLenInteg);
                                    req3.AppAbnormalType = result.ToString()[0];
                                    req3.AppSysInfo = sb.ToString().Substring(0, iLenRet);
                                    req3.AppSysInfoIntegrity = sbInteg.ToString().Substring(0, iLenInteg);
                                    req3.CtpAppSysInfo = CtpFutuSysInfo.GetCtpSysInfo();
                                    req3.KsAppSysInfo = KsFutuSysInfo.GetKsSysInfo();
                                }

                                new RequestHelper<Req331482, Rsp331482>(req3, (obj3, isEnd3) =>
                                {
                                    var rsp3 = obj3 as Rsp331482;
                                    rsp.ErrorNo = rsp3.ErrorNo;
                                    rsp.ErrorInfo = rsp3.ErrorInfo;
                                    // The final callback passes isEnd1 from step one, so the end
                                    // flag reflects the first reply rather than step three's.
                                    callback?.Invoke(rsp, isEnd1);
                                }).Execute(T2Comm);
                            }
                            else
                            {
                                rsp.ErrorNo = rsp2.ErrorNo;
                                rsp.ErrorInfo = rsp2.ErrorInfo;
                                callback?.Invoke(rsp, isEnd1);
                            }
                        }).Execute(T2Comm);
                    }
                    else
                    {
                        rsp.ErrorNo = rsp1.ErrorNo;
                        rsp.ErrorInfo = rsp1.ErrorInfo;
                        callback?.Invoke(rsp, isEnd1);
                    }
                }).Execute(T2Comm);
            });
            // As in ReqLogin, signalling here releases the task's wait at once when the connection
            // is already up.
            if (T2Comm != null && T2Comm.IsConnected())
            {
                WaitEvent.Set();
            }
            return (int)Status.SUCCESS;
        }
        #endregion
    }
}
