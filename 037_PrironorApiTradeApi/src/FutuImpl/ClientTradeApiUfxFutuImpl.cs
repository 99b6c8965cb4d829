/*
 * Adapts the generic trade client to the Ufx futures counter. It turns each request call into a
 * numbered Ufx request and sends it through a shared communication helper. Connection work happens
 * on background tasks: Init starts Connect unless the helper already reports connected.
 * Authenticate and login requests run on their own tasks and nudge an auto-reset signal when a
 * link already exists. Every other request copies the stored user's identity and session fields
 * into the request and passes a per-call context's handler as the response target, so the caller's
 * callback is reached only through that context. Connection events go to subscriber delegates held
 * in private fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.T2Conn;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Req338300 = Prironor.Api.Ufx.Request.Req338300;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Api.Ufx.Response;
using Rsp338200 = Prironor.Api.Ufx.Response.Rsp338200;

namespace Prironor.Api.TradeApi.FutuImpl
{
    public partial class ClientTradeApiUfxFutuImpl : ClientTradeApi
    {
        private ServerConfig connectionConfig;
        /// <summary>
        /// Shared by every request below and passed straight to Execute. Release sets it to null,
        /// and the status checks then read it as disconnected through the null-conditional calls.
        /// </summary>
        private CommunicationHelper communicationHelper;
        /// <summary>
        /// Created unsignaled. As an auto-reset event, each Set releases one waiting thread and
        /// then resets itself. A Set with no waiter stays pending until the next wait consumes it,
        /// and further Sets before that wait are not counted.
        /// </summary>
        private readonly AutoResetEvent connectedSignal;
        /// <summary>
        /// Maps a request function ID to a paging position string. QryBusiness reads it to resume a
        /// query from a stored position.
        /// </summary>
        private readonly Dictionary<int, string> positionStrings;
        /// <summary>
        /// Subscriber delegates behind the custom event accessors. A null value means nobody is
        /// subscribed, and the Raise methods check for that before invoking.
        /// </summary>
        private Action<ConnectStatus> connectedHandler;
        private Action<ConnectStatus> disconnectedHandler;
        private Action<ConnectStatus> heartCalledHandler;
        private static Dictionary<string, string> _dictMapping;

        /// <summary>
        /// Only stores the user and server settings and creates the empty map and unsignaled event.
        /// No connection is attempted until Init runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClientTradeApiUfxFutuImpl(UserBase user, ServerConfig server)
        {
            User = user;
            connectionConfig = server;
            positionStrings = new Dictionary<int, string>();
            connectedSignal = new AutoResetEvent(false);
        }

        /// <summary>
        /// Returns 0 in both branches, before any connection finishes, so the result does not
        /// report connection success. Callers learn of the outcome through OnConnected or
        /// OnDisconnected, or by polling GetConnectStatus.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Init()
        {
            // A null helper makes the expression false through the null-coalescing default. That
            // happens before the first connect and after Release, and then a new Connect is
            // started.
            if (communicationHelper?.IsConnected() ?? false)
            {
                // When already connected there is no reconnect; the event is signaled so a waiting
                // thread can go ahead.
                connectedSignal.Set();
            }
            else
            {
                // Connect runs on a thread-pool task, so this call does not block the caller.
                System.Threading.Tasks.Task.Factory.StartNew(Connect);
            }
            return 0;
        }

        /// <summary>
        /// Clearing the field after releasing it makes GetConnectStatus report DISCONNECTED. A
        /// later Init then starts Connect again rather than signaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Release()
        {
            communicationHelper?.Release();
            communicationHelper = null;
            return 0;
        }

        /// <summary>
        /// Maps the helper's state to two values only: connected, or disconnected for every other
        /// case, including a null helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ApiStatus GetConnectStatus()
        {
            if (communicationHelper?.IsConnected() ?? false)
            {
                return ApiStatus.CONNECTED;
            }
            return ApiStatus.DISCONNECTED;
        }

        /// <summary>
        /// The custom accessors combine delegates into the private field and remove them from it.
        /// Removing a handler that was never added leaves the field unchanged.
        /// </summary>
        public override event Action<ConnectStatus> OnConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { connectedHandler += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { connectedHandler -= value; }
        }

        public override event Action<ConnectStatus> OnDisconnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { disconnectedHandler += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { disconnectedHandler -= value; }
        }

        public override event Action<ConnectStatus> OnHeartCalled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { heartCalledHandler += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { heartCalledHandler -= value; }
        }

        /// <summary>
        /// Builds a fresh status object per raise, tagged with this instance, the user, CONNECTED
        /// and the trade system effect, so handlers can tell which API and user it came from.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseConnected()
        {
            if (connectedHandler != null)
            {
                connectedHandler(new ConnectStatus
                {
                    api = this,
                    User = User,
                    ApiStatus = ApiStatus.CONNECTED,
                    SysEffect = ConstDefine.SystemEffect.Trade
                });
            }
        }

        /// <summary>
        /// Reports DISCONNECTED with the same identity fields as RaiseConnected. The reason
        /// argument is not copied into the status object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseDisconnected(int reason)
        {
            if (disconnectedHandler != null)
            {
                disconnectedHandler(new ConnectStatus
                {
                    api = this,
                    User = User,
                    ApiStatus = ApiStatus.DISCONNECTED,
                    SysEffect = ConstDefine.SystemEffect.Trade
                });
            }
        }

        /// <summary>
        /// Sets only the API and user. ApiStatus and SysEffect keep their default values, so
        /// handlers should not read connection state from a heartbeat.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseHeartCalled()
        {
            if (heartCalledHandler != null)
            {
                heartCalledHandler(new ConnectStatus
                {
                    api = this,
                    User = User
                });
            }
        }

        /// <summary>
        /// Returns 0 at once. The authentication itself runs in the context on a background task
        /// and reports through the callback stored on that context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqAuthenticate(ReqAuthenticateField req, Action<RspAuthenticateField, bool> callback)
        {
            AuthenticateContext context = new AuthenticateContext();
            context.Owner = this;
            context.req = req;
            context.callback = callback;
            // The task starts before the event is set. Because an auto-reset event stays set until
            // one wait takes it, a Set that comes first is still seen by a later wait.
            System.Threading.Tasks.Task.Factory.StartNew(context.Authenticate);

            // The event is signaled only when a live connection already exists. Otherwise this
            // method leaves the event alone.
            if (communicationHelper?.IsConnected() ?? false)
            {
                connectedSignal.Set();
            }
            return 0;
        }

        /// <summary>
        /// Follows the same pattern as ReqAuthenticate: a context on a background task holds the
        /// request and callback, the method returns 0 at once, and the event is set only if already
        /// connected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqLogin(ReqLoginField req, Action<RspLogin, bool> callback)
        {
            LoginContext context = new LoginContext();
            context.Owner = this;
            context.req = req;
            context.callback = callback;
            System.Threading.Tasks.Task.Factory.StartNew(context.Login);

            if (communicationHelper?.IsConnected() ?? false)
            {
                connectedSignal.Set();
            }
            return 0;
        }


        /// <summary>
        /// Unlike the query methods, the context gets only the callback. The return value is
        /// whatever Execute returns for this password-change request, built from the stored user
        /// session plus the old and new passwords in req.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ClientPwdMod(ReqClientPwdMod req, Action<RspClientPwdMod, bool> callback)
        {
            ClientPwdModContext context = new ClientPwdModContext();
            context.callback = callback;
            return
                new RequestHelper<Req331101, Rsp331101>(
                    new Req331101()
                    {
                        RequestID = req.RequestID,
                        OpBranchNo = User.OpBranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        BranchNo = User.BranchNo,
                        FundAccount = User.AccountID,
                        Password = req.Password,
                        PasswordType = req.PasswordType,
                        UserToken = User.UserToken,
                        NewPassword = req.NewPassword
                    },
                    context.OnClientPwdModReceived, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// The operator branch field is filled from User.BranchNo, whereas most other requests here
        /// use User.OpBranchNo. Execute's result is returned to the caller unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqCheckAmount(ReqCheckAmountField req, Action<RspCheckAmount, bool> callback)
        {
            CheckAmountContext context = new CheckAmountContext();
            context.callback = callback;
            return
                new RequestHelper<Req338201, Rsp338201>(
                    new Req338201()
                    {
                        UserToken = User.UserToken,
                        OpBranchNo = User.BranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        BranchNo = User.BranchNo,
                        FundAccount = User.AccountID,
                        Password = User.Password,
                        ExchangeType = req.ExchangeType,
                        FutuCode = req.EntrustCode,
                        EntrustBs = req.EntrustBs,
                        FuturesDirection = req.EntrustKp,
                        HedgeType = req.HedgeType,
                        FutuEntrustPrice = req.EntrustPrice
                    },
                    context.OnCheckAmountReceived, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// Sends only the exchange, code and hedge type from req, together with the session fields.
        /// The result arrives later through the context's handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqCheckCode(ReqCheckCodeField req, Action<RspCheckCode, bool> callback)
        {
            CheckCodeContext context = new CheckCodeContext();
            context.callback = callback;
            return
                new RequestHelper<Req338200, Rsp338200>(
                    new Req338200()
                    {
                        RequestID = req.RequestID,
                        UserToken = User.UserToken,
                        OpBranchNo = User.BranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        BranchNo = User.BranchNo,
                        FundAccount = User.AccountID,
                        Password = User.Password,
                        ExchangeType = req.ExchangeType,
                        FutuCode = req.EntrustCode,
                        HedgeType = req.HedgeType,
                    },
                    context.OnCheckCodeReceived, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// The user's front address is sent as the operator station, which only this request and
        /// none of the other requests here do. The money type from req selects which currency's
        /// funds are queried.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            QryFundContext context = new QryFundContext();
            context.Owner = this;
            context.callback = callback;
            return
                new RequestHelper<Req338300, Rsp338300>(
                    new Req338300
                    {
                        RequestID = req.RequestID,
                        MoneyType = req.MoneyType,
                        OpBranchNo = User.OpBranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        OpStation = User.FrontAddress,
                        BranchNo = User.BranchNo,
                        FundAccount = User.AccountID,
                        Password = User.Password,
                        UserToken = User.UserToken,
                    },
                    context.OnQryFundReceived, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// The context keeps the request and this instance alongside the callback, which lets its
        /// handler see the original query. A HedgeFlag of zero, meaning an unset char, is sent as
        /// '1'; any other value, for example '3', is passed through. RequestNum is sent as given,
        /// with no default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            QryHoldContext context = new QryHoldContext();
            context.Owner = this;
            context.req = req;
            context.callback = callback;
            // StackFrame(0) yields the running method, here QryHold. The no-inlining attribute
            // keeps that frame from being folded into the caller, which would make it report a
            // different method.
            context.method = new StackFrame(0).GetMethod();
            return
                new RequestHelper<Req338303, Rsp338303>(
                    new Req338303()
                    {
                        RequestID = req.RequestID,
                        UserToken = User.UserToken,
                        OpBranchNo = User.OpBranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        BranchNo = User.BranchNo,
                        FundAccount = User.AccountID,
                        Password = User.Password,
                        FutuExchType = req.ExchangeType,
                        FutuCode = req.Code,
                        EntrustBs = req.EntrustBs,
                        SortDirection = req.QueryDirection,
                        QueryMode = req.QueryMode,
                        RequestNum = req.RequestNum,
                        HedgeFlag = (req.HedgeFlag == 0 ? '1' : req.HedgeFlag),
                        FutuProductType = req.FutuProductType,
                        PositionStr = req.PositionStr,
                    },
                    context.OnQryHoldReceived, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// A RequestNum of 0 is sent as 500, so a caller who leaves it unset gets up to 500 records
        /// per page. A value of 20, for example, is sent as 20. The position string from req is
        /// passed through for paging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            QryOrderContext context = new QryOrderContext();
            context.Owner = this;
            context.req = req;
            context.callback = callback;
            // Captures the current method for the context, as QryHold does; no-inlining keeps this
            // frame pointing at QryOrder.
            context.method = new StackFrame(0).GetMethod();
            return
                new RequestHelper<Req338301, Rsp338301>(
                    new Req338301()
                    {
                        RequestID = req.RequestID,
                        UserToken = User.UserToken,
                        OpBranchNo = User.OpBranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        BranchNo = User.BranchNo,
                        FundAccount = User.AccountID,
                        Password = User.Password,
                        FutuExchType = req.ExchangeType,
                        FutuCode = req.Code,
                        EnEntrustStatus = req.EnEntrustStatus,
                        SortDirection = req.QueryDirection,
                        EntrustNo = req.EntrustNo,
                        EntrustType = req.EntrustType,
                        FutuProductType = req.FutuProductType,
                        RequestNum = ((req.RequestNum == 0) ? 500 : req.RequestNum),
                        PositionStr = req.PositionStr,
                    },
                    context.OnQryOrderReceived, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// Unlike the other queries, the request object is kept on the context as treq before it is
        /// sent, so the context can reach it when the response arrives. QueryMode is fixed at '0'
        /// and a RequestNum of 0 becomes 500.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            BusinessQueryState context = new BusinessQueryState();
            context.Owner = this;
            context.req = req;
            context.callback = callback;
            context.method = new StackFrame(0).GetMethod();
            // PositionStr is not copied from req here. The only source for it is the
            // positionStrings entry under this request's function ID, read below.
            context.treq = new Req338302()
            {
                RequestID = req.RequestID,
                UserToken = User.UserToken,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                FutuExchType = req.ExchangeType,
                FutuCode = req.Code,
                EntrustNo = req.OrderNo,
                QueryMode = '0',
                SortDirection = req.QueryDirection,
                RequestNum = ((req.RequestNum == 0) ? 500 : req.RequestNum),
            };
            // The lookup uses the function ID of the request just built. Without an entry,
            // PositionStr keeps the request type's default and the query is sent with no stored
            // position.
            if (positionStrings.ContainsKey(context.treq.FunctionID))
            {
                context.treq.PositionStr = positionStrings[context.treq.FunctionID];
            }
            return
                new RequestHelper<Req338302, Rsp338302>(
                    context.treq,
                    context.OnBusinessResponse, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// Unlike the other requests, this one sends the user's operator number. It asks for code
        /// information by code and exchange, paged by RequestNum and PositionStr passed through
        /// from req.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback)
        {
            HqCodeInfoQueryState context = new HqCodeInfoQueryState();
            context.Owner = this;
            context.req = req;
            context.callback = callback;
            context.method = new StackFrame(0).GetMethod();

            return
                new RequestHelper<Req330851, Rsp330851>(
                    new Req330851()
                    {
                        OpBranchNo = User.OpBranchNo,
                        BranchNo = User.BranchNo,
                        OperatorNo = User.OperatorNo,
                        OpEntrustWay = User.OpEntrustWay,
                        FundAccount = User.AccountID,
                        Password = User.Password,
                        UserToken = User.UserToken,
                        FutuCode = req.Code,
                        ExchangeType = req.ExchangeType,
                        RequestNum = req.RequestNum,
                        PositionStr = req.PositionStr,
                    },
                    context.OnCodeInfoResponse, -1, -1).Execute(communicationHelper);
        }


        /// <summary>
        /// Maps the entrust fields one to one, including trigger price, time and volume conditions,
        /// combination and arbitrage codes, and the minimum volume, with no defaults applied. The
        /// context keeps the request and this instance for its handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            EntrustState context = new EntrustState();
            context.Owner = this;
            context.req = req;
            context.callback = callback;
            return
                new RequestHelper<Req338204, Rsp338204>(
                    new Req338204()
                    {
                        RequestID = req.RequestID,
                        UserToken = User.UserToken,
                        OpBranchNo = User.OpBranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        BranchNo = User.BranchNo,
                        FundAccount = User.AccountID,
                        Password = User.Password,
                        ExchangeType = req.ExchangeType,
                        FutuCode = req.EntrustCode,
                        EntrustBs = req.EntrustBs,
                        FuturesDirection = req.EntrustKp,
                        HedgeType = req.Hedge,
                        EntrustPrice = req.EntrustPrice,
                        EntrustAmount = req.EntrustAmount,
                        SpringPrice = req.SpringPrice,
                        TimeCondition = req.Time_condition,
                        ValidDate = req.ValidDate,
                        VolumeCondition = req.Volume_condition,
                        WeaveType = req.Weave_type,
                        PtEntrustProp = req.EntrustProp,
                        SecondCode = req.SecondCode,
                        ArbitCode = req.ArbitCode,
                        EntrustOccasion = req.EntrustOccasion,
                        EntrustReference = req.EntrustReference,
                        FexMinVolume = req.Fex_min_volume,
                    },
                    context.OnEntrustResponse, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// Sends a narrower order-insert request than ReqEntrust, with exchange, code, direction,
        /// hedge, amount, price, property, occasion and reference only. The order price goes into
        /// the futures price field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqOrderInsert(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            EntrustOrderState context = new EntrustOrderState();
            context.Owner = this;
            context.req = req;
            context.callback = callback;
            return
                new RequestHelper<Req338202, Rsp338202>(
                    new Req338202()
                    {
                        RequestID = req.RequestID,
                        UserToken = User.UserToken,
                        OpBranchNo = User.OpBranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        BranchNo = User.BranchNo,
                        FundAccount = User.AccountID,
                        Password = User.Password,
                        FutuExchType = req.ExchangeType,
                        FutuCode = req.EntrustCode,
                        EntrustBs = req.EntrustBs,
                        FuturesDirection = req.EntrustKp,
                        HedgeType = req.Hedge,
                        EntrustAmount = req.EntrustAmount,
                        FutuEntrustPrice = req.EntrustPrice,
                        EntrustProp = req.EntrustProp,
                        EntrustOccasion = req.EntrustOccasion,
                        EntrustReference = req.EntrustReference
                    },
                    context.OnEntrustOrderResponse, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// Identifies the order to cancel by entrust number, confirm ID and session number from
        /// req. The context holds only the callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
        {
            WithdrawState context = new WithdrawState();
            context.callback = callback;
            return
                new RequestHelper<Req338217, Rsp338217>(
                    new Req338217()
                    {
                        RequestID = req.RequestID,
                        UserToken = User.UserToken,
                        OpBranchNo = User.OpBranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        BranchNo = User.BranchNo,
                        FundAccount = User.AccountID,
                        Password = User.Password,
                        ExchangeType = req.ExchangeType,
                        EntrustNo = req.EntrustNo,
                        ConfirmId = req.ConfirmId,
                        SessionNo = req.SessionNo,
                        EntrustOccasion = req.EntrustOccasion,
                        EntrustReference = req.EntrustReference,
                    },
                    context.OnWithdrawResponse, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// The history query takes its request ID from req.RequestId. Date range, directions, page
        /// size and position string are passed through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryHisOrder(ReqHisOrderField req, Action<RspHisOrder, bool> callback)
        {
            HisOrderQueryState context = new HisOrderQueryState();
            context.Owner = this;
            context.req = req;
            context.callback = callback;
            context.method = new StackFrame(0).GetMethod();
            // The qualified name selects the Ufx request type explicitly.
            return
                new RequestHelper<Ufx.Request.Req339852, Rsp339852>(
                    new Ufx.Request.Req339852()
                    {
                        RequestID = req.RequestId,
                        UserToken = User.UserToken,
                        OpBranchNo = User.OpBranchNo,
                        BranchNo = User.BranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        Password = User.Password,
                        FundAccount = User.AccountID,
                        BeginDate = req.BeginDate,
                        EndDate = req.EndDate,
                        QueryDirection = req.QueryDirection,
                        SortDirection = req.SortDirection,
                        RequestNum = req.RequestNum,
                        PositionStr = req.PositionStr,
                    },
                    context.OnHisOrderResponse, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// Sends only the date range and paging fields besides the session, and the context records
        /// QryHisTrade as its method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryHisTrade(ReqHisTradeField req, Action<RspHisTrade, bool> callback)
        {
            HisTradeQueryState context = new HisTradeQueryState();
            context.Owner = this;
            context.req = req;
            context.callback = callback;
            context.method = new StackFrame(0).GetMethod();
            return
                new RequestHelper<Ufx.Request.Req339853, Rsp339853>(
                    new Ufx.Request.Req339853()
                    {
                        RequestID = req.RequestID,
                        UserToken = User.UserToken,
                        OpBranchNo = User.OpBranchNo,
                        BranchNo = User.BranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        Password = User.Password,
                        FundAccount = User.AccountID,
                        BeginDate = req.BeginDate,
                        EndDate = req.EndDate,
                        RequestNum = req.RequestNum,
                        PositionStr = req.PositionStr
                    },
                    context.OnHisTradeResponse, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// Passes bank number, bank account, query type, money type and sort direction from req,
        /// together with the date range and paging fields. The context records QryHisTransfer as
        /// its method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryHisTransfer(ReqHisTransferQry req, Action<RspHisTransfer, bool> callback)
        {
            HisTransferQueryState context = new HisTransferQueryState();
            context.Owner = this;
            context.req = req;
            context.callback = callback;
            context.method = new StackFrame(0).GetMethod();
            return
                new RequestHelper<Ufx.Request.Req339204, Rsp339204>(
                    new Ufx.Request.Req339204()
                    {
                        RequestID = req.RequestID,
                        OpBranchNo = User.OpBranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        BranchNo = User.BranchNo,
                        Password = User.Password,
                        UserToken = User.UserToken,
                        FundAccount = User.AccountID,
                        StartDate = req.StartDate,
                        EndDate = req.EndDate,
                        BankNo = req.BankNo,
                        PositionStr = req.PositionStr,
                        RequestNum = req.RequestNum,
                        QueryType = req.QueryType,
                        SortDirection = req.SortDirection,
                        BankAccount = req.BankAccount,
                        MoneyType = req.MoneyType,
                    },
                    context.OnHisTransferResponse, -1, -1).Execute(communicationHelper);
        }

        /// <summary>
        /// Returns the same response type as QryCodeInfo, but the context holds only the callback,
        /// with no owner, request or method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            HqSnapshotState context = new HqSnapshotState();
            context.callback = callback;
            return
                new RequestHelper<Req330850, Rsp330850>(
                    new Req330850()
                    {
                        UserToken = User.UserToken,
                        OpBranchNo = User.OpBranchNo,
                        BranchNo = User.BranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        Password = User.Password,
                        FundAccount = User.AccountID,
                        FutuCode = req.Code,
                        FutuExchType = req.ExchangeType
                    },
                    context.OnHqSnapshotResponse, -1, -1).Execute(communicationHelper);
        }
    }
}
