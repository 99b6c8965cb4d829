using System;
using System.Threading.Tasks;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request.Cmd;
using Prironor.Api.Ufx.Response.Cmd;
using Prironor.Api.Ufx.T2Conn;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;

namespace Prironor.Api.CmdApi.Api
{
    /// <summary>
    /// 指令服务器连接: creates, changes and queries trade instructions on the command server over T2
    /// and receives the instructions it pushes.
    /// </summary>
    public class ClientCmdApi
    {
        private readonly ServerConfig _server;

        private CommunicationHelper _t2Comm;

        private SubscriberHelper _t2Suber;

        public ClientCmdApi(UserBase user, ServerConfig server)
        {
            User = user;
            _server = server;
        }

        public UserBase User { get; set; }

        public event Action<ConnectStatus> OnConnected;

        public event Action<ConnectStatus> OnDisconnected;

        private string ConnName => "Cmd_" + _server?.ServerKey;

        /// <summary>
        /// Connects on a background task; the outcome arrives through OnConnected.
        /// </summary>
        public int Init()
        {
            if (_t2Comm != null && _t2Comm.IsConnected())
            {
                return 0;
            }
            Task.Factory.StartNew(() =>
            {
                UfxServerConfig serverMap = new UfxServerConfig();
                foreach (var param in _server.Params)
                {
                    serverMap.AddParams(param.Key, param.Value);
                }
                _t2Comm = T2Factory.Instance().GetT2Comm(ConnName, serverMap);
                _t2Comm.OnT2Connect -= HandleConnect;
                _t2Comm.OnT2Connect += HandleConnect;
                _t2Comm.OnT2Disconnected -= HandleDisconnect;
                _t2Comm.OnT2Disconnected += HandleDisconnect;
                if (_t2Comm.IsConnected())
                {
                    _t2Suber = new SubscriberHelper(_t2Comm);
                    _t2Suber.InitSubscriber(_t2Comm.GetT2Name());
                    HandleConnect();
                }
                else
                {
                    NLogger.LogSysInfo("指令服务器连接失败:" + _t2Comm.LastErrorInfo, "ClientCmdApi");
                }
            });
            return 0;
        }

        public int Release()
        {
            T2Factory.Instance().Remove(ConnName);
            _t2Comm = null;
            _t2Suber = null;
            return 0;
        }

        public ApiStatus GetConnectStatus()
        {
            return (_t2Comm?.IsConnected() ?? false) ? ApiStatus.Connected : ApiStatus.Disconnected;
        }

        private ConnectStatus Status(ApiStatus status)
        {
            return new ConnectStatus { api = this, User = User, ApiStatus = status, SysEffect = Prironor.DataModel.Common.ConstDefine.SystemEffect.Cmd };
        }

        private void HandleConnect()
        {
            OnConnected?.Invoke(Status(ApiStatus.Connected));
        }

        private void HandleDisconnect(int reason)
        {
            OnDisconnected?.Invoke(Status(ApiStatus.Disconnected));
        }

        private int Send<TReq, TRsp>(TReq req, Action<TRsp, bool> reply) where TReq : IApiReq where TRsp : IApiRsp, new()
        {
            if (_t2Comm == null || !_t2Comm.IsConnected())
            {
                return -1;
            }
            return new RequestHelper<TReq, TRsp>(req, (obj, isEnd) => reply((TRsp)obj, isEnd)).Execute(_t2Comm);
        }

        /// <summary>
        /// 创建指令
        /// </summary>
        public int ReqCreateTradeCmd(TradeCmdParam req, Action<TradeCmd, bool> callback)
        {
            var treq = new Req338511
            {
                UserID = req.UserID ?? User?.OperatorNo,
                StrategyType = req.StrategyKey,
                ProdAccount = req.ProdAccount,
                CombiNo = req.CombiNo,
                TraderId = req.TraderId,
                ExchangeType = req.ExchangeType,
                EntrustCode = req.EntrustCode,
                EntrustBs = req.EntrustBs,
                EntrustAmount = req.EntrustAmount,
                EntrustPrice = req.EntrustPrice,
                ExtraParamLen = req.ExtraParamLen,
                ExtraParam = req.ExtraParam,
            };
            return Send<Req338511, Rsp338511>(treq, (rsp, isEnd) => callback?.Invoke(new TradeCmd
            {
                ErrorNo = rsp.ErrorNo,
                ErrorInfo = rsp.ErrorInfo,
                CmdId = rsp.CmdId,
                UserID = treq.UserID,
                StrategyKey = rsp.StrategyType,
                ProdAccount = rsp.ProdAccount,
                CombiNo = rsp.CombiNo,
                TraderId = rsp.TraderId,
                ExchangeType = rsp.ExchangeType,
                EntrustCode = rsp.EntrustCode,
                EntrustBs = rsp.EntrustBs,
                EntrustAmount = rsp.EntrustAmount,
                EntrustPrice = rsp.EntrustPrice,
                ExtraParamLen = rsp.ExtraParamLen,
                ExtraParam = rsp.ExtraParam,
                RunStatus = rsp.CmdStatus,
                Message = rsp.Message,
                InitDate = rsp.InitDate,
                Sequence = rsp.Sequence,
                OrderDate = rsp.OrderDate,
                OrderTime = rsp.OrderTime,
                TradeAmount = rsp.TradeAmount,
                TradePrice = rsp.TradePrice,
                CancelAmount = rsp.CancelAmount,
                IsServer = true,
            }, isEnd));
        }

        /// <summary>
        /// 修改指令的数量和价格
        /// </summary>
        public int ReqActionTradeCmd(ReqActionTradeCmdFeild req, Action<RspActionTradeCmdFeild, bool> callback)
        {
            var treq = new Req338512
            {
                UserID = req.UserID ?? User?.OperatorNo,
                StrategyType = req.StrategyID,
                CmdID = req.CmdID,
                OrderVolume = req.OrderVolume,
                OrderPrice = req.OrderPrice,
                ExtraParamLen = req.ExtraParamLen,
                ExtraParam = req.ExtraParam,
            };
            return Send<Req338512, Rsp338512>(treq, (rsp, isEnd) => callback?.Invoke(new RspActionTradeCmdFeild
            {
                ErrorNo = rsp.ErrorNo,
                ErrorInfo = rsp.ErrorInfo,
                UserID = rsp.UserID,
                StrategyID = rsp.StrategyType,
                CmdID = string.IsNullOrEmpty(rsp.CmdId) ? req.CmdID : rsp.CmdId,
                OperatorID = rsp.OperatorID,
                AccountID = rsp.AccountID,
                OrderVolume = rsp.OrderVolume,
                OrderPrice = rsp.OrderPrice,
                ExtraParamLen = rsp.ExtraParamLen,
                ExtraParam = rsp.ExtraParam,
                CmdRunStatus = rsp.CmdRunStatus,
                Remark = req.Remark,
                Key = req.Key,
                StrategyInfo = req.StrategyInfo,
            }, isEnd));
        }

        /// <summary>
        /// 指令状态变更(暂停、恢复、停止...)
        /// </summary>
        public int ReqCmdStatusAction(ReqCmdStatusActionField req, Action<RspCmdStatusActionField, bool> callback)
        {
            var treq = new Req338513
            {
                UserID = req.UserID ?? User?.OperatorNo,
                AccountID = req.FundAccount,
                CmdID = req.CmdID,
                CmdRunStatus = req.CmdRunStatus,
            };
            return Send<Req338513, Rsp338513>(treq, (rsp, isEnd) => callback?.Invoke(new RspCmdStatusActionField
            {
                ErrorNo = rsp.ErrorNo,
                ErrorInfo = rsp.ErrorInfo,
                UserID = rsp.UserID,
                Operator = rsp.OperatorID,
                BrokerId = req.BrokerId,
                AccessPlatType = req.AccessPlatType,
                FundAccount = string.IsNullOrEmpty(rsp.AccountID) ? req.FundAccount : rsp.AccountID,
                CmdID = string.IsNullOrEmpty(rsp.CmdId) ? req.CmdID : rsp.CmdId,
                CmdRunStatus = rsp.CmdStatus,
                StrategyStatus = req.StrategyStatus,
            }, isEnd));
        }

        private Req338514 QueryRequest(string userId, string strategyId, string cmdId, int reqNum, string positionStr)
        {
            return new Req338514
            {
                UserID = userId ?? User?.OperatorNo,
                StrategyType = strategyId,
                CmdID = cmdId,
                ReqNum = reqNum,
                PositionStr = positionStr,
            };
        }

        /// <summary>
        /// 查询指令: a reply without an instruction (the empty record that ends a reply) is no instruction.
        /// </summary>
        public int ReqQryTradeCmd(ReqQryTradeCmdFeild req, Action<TradeCmd, bool> callback)
        {
            return Send<Req338514, Rsp338514>(QueryRequest(req.UserID, req.StrategyID, req.CmdID, req.ReqNum, req.PositionStr), (rsp, isEnd) =>
            {
                if (rsp.ErrorNo == 0 && string.IsNullOrEmpty(rsp.CmdID))
                {
                    return;
                }
                callback?.Invoke(new TradeCmd
                {
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    CmdId = rsp.CmdID,
                    UserID = rsp.UserID,
                    StrategyKey = rsp.StrategyID,
                    ProdAccount = rsp.ProdAccount,
                    CombiNo = rsp.CombiNo,
                    TraderId = rsp.TraderId,
                    ExchangeType = rsp.ExchangeID,
                    EntrustCode = rsp.InstrumentID,
                    EntrustBs = rsp.Direction,
                    EntrustAmount = rsp.OrderVolume,
                    EntrustPrice = rsp.OrderPrice,
                    ExtraParamLen = rsp.ExtraParamLen,
                    ExtraParam = rsp.ExtraParam,
                    PositionStr = rsp.PositionStr,
                    RunStatus = rsp.CmdRunStatus,
                    OrderDate = rsp.OrderDate,
                    OrderTime = rsp.OrderTime,
                    TradeAmount = rsp.TradeAmount,
                    TradePrice = rsp.TradePrice,
                    CancelAmount = rsp.CancelAmount,
                    IsServer = true,
                }, isEnd);
            });
        }

        /// <summary>
        /// 查询指令委托: the orders the command server placed for the instruction (the empty record that ends a
        /// reply is no order).
        /// </summary>
        public int ReqQryTradeCmdOrder(ReqQryTradeCmdOrderFeild req, Action<TradeCmdOrder, bool> callback)
        {
            var treq = new Req338515 { UserID = req.UserID ?? User?.OperatorNo, CmdID = req.CmdID, ReqNum = req.ReqNum, PositionStr = req.PositionStr };
            return Send<Req338515, Rsp338515>(treq, (rsp, isEnd) =>
            {
                if (rsp.ErrorNo == 0 && rsp.EntrustNo == 0)
                {
                    return;
                }
                callback?.Invoke(new TradeCmdOrder
                {
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    CmdID = rsp.CmdID,
                    AccountID = string.IsNullOrEmpty(rsp.FundAccount) ? req.FundAccount : rsp.FundAccount,
                    OrderSysID = rsp.EntrustNo.ToString(),
                    BrokerOrderID = rsp.EntrustNo.ToString(),
                    ExchangeID = rsp.ExchangeType,
                    InstrumentID = rsp.Code,
                    Direction = rsp.EntrustBs,
                    OrderPrice = rsp.EntrustPrice,
                    OrderVolume = rsp.EntrustAmount,
                    OrderStatus = rsp.EntrustStatus,
                    TradeVolume = rsp.BusinessAmount,
                    TradePrice = rsp.BusinessPrice,
                    CancelVolume = rsp.WithdrawAmount,
                    InsertDate = rsp.InitDate,
                    InsertTime = rsp.EntrustTime,
                }, isEnd);
            });
        }

        /// <summary>
        /// Instruction changes the server pushes for this operator; each push also reports the
        /// instruction's order.
        /// </summary>
        public int Subscribe(Action<TradeCmd> cmdRtn, Action<TradeCmdOrder> cmdOrderRtn)
        {
            if (_t2Suber == null)
            {
                return -1;
            }
            var sub = new Sub33333 { OperatorNo = User?.OperatorNo, FundAccount = User?.AccountID, UserToken = User?.UserToken };
            return _t2Suber.Subscriber<Push33333>(sub, obj =>
            {
                var push = obj as Push33333;
                if (push == null)
                {
                    return;
                }
                cmdRtn?.Invoke(new TradeCmd
                {
                    CmdId = push.CmdID,
                    UserID = push.UserID,
                    StrategyKey = push.StrategyID,
                    ProdAccount = push.ProdAccount,
                    CombiNo = push.CombiNo,
                    TraderId = push.TraderId,
                    ExchangeType = push.ExchangeID,
                    EntrustCode = push.InstrumentID,
                    EntrustBs = push.Direction,
                    EntrustAmount = push.OrderVolume,
                    EntrustPrice = push.OrderPrice,
                    RunStatus = push.CmdRunStatus,
                    OrderDate = push.OrderDate,
                    OrderTime = push.OrderTime,
                    TradeAmount = push.TradeAmount,
                    TradePrice = push.TradePrice,
                    CancelAmount = push.CancelAmount,
                    IsServer = true,
                });
                cmdOrderRtn?.Invoke(new TradeCmdOrder
                {
                    CmdID = push.CmdID,
                    ExchangeID = push.ExchangeID,
                    InstrumentID = push.InstrumentID,
                    Direction = push.Direction,
                    OrderPrice = push.OrderPrice,
                    OrderVolume = push.OrderVolume,
                    OrderStatus = push.CmdRunStatus,
                    TradeVolume = push.TradeAmount,
                    TradePrice = push.TradePrice,
                    CancelVolume = push.CancelAmount,
                    InsertDate = push.OrderDate,
                    InsertTime = push.OrderTime,
                });
            }) > 0 ? 0 : -1;
        }
    }
}
