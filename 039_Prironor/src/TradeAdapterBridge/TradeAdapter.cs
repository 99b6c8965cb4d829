/*
 * Bridges a trade adapter interface to the client and calculation services. Requests that arrive
 * through the CCLRTradeAdapterApi methods are copied into the services' request types and sent.
 * Notices raised by those services come back through handlers, which copy them into the adapter's
 * answer types and pass them to the registered Spi. Callers must register the Spi before
 * SubscribeNotifications lets notices through, because every handler except the connection-status
 * one calls Spi directly. The order methods return 0 when the service accepted the request and 1
 * otherwise, and their results arrive later through the handlers.
 */
using System.Runtime.CompilerServices;
using CMDBridge;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;

namespace TradeAdapterBridge
{
    class TradeAdapter : CCLRTradeAdapterApi
    {
        /// <summary>
        /// Receives every answer and push built below. RegisterSpi sets it and the handlers call it
        /// directly, so it must be set before the first notice arrives.
        /// </summary>
        public CCLRTradeAdapterSpi Spi;

        /**
            订阅业务通知
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeNotifications()
        {
            // Each handler is removed before it is added, so calling this method more than once
            // still leaves one subscription per event, and no notice reaches the Spi twice.
            ClientService.GetInstance().CmdConnectStatusNotify -= OnCmdConnectStatus;
            ClientService.GetInstance().CmdConnectStatusNotify += OnCmdConnectStatus;

            ClientService.GetInstance().RspEntrustNotice -= OnRspEntrust;
            ClientService.GetInstance().RspEntrustNotice += OnRspEntrust;

            ClientService.GetInstance().RspWithdrawNotice -= OnRspWithdraw;
            ClientService.GetInstance().RspWithdrawNotice += OnRspWithdraw;

            ClientService.GetInstance().RspEntrustChangeNotice -= OnRspEntrustChange;
            ClientService.GetInstance().RspEntrustChangeNotice += OnRspEntrustChange;

            ClientService.GetInstance().RspOrderNotify -= OnOrderNotify;
            ClientService.GetInstance().RspOrderNotify += OnOrderNotify;

            ClientService.GetInstance().RspFillNofity -= OnFillNotify;
            ClientService.GetInstance().RspFillNofity += OnFillNotify;

            // Margin pre-freeze failures come from the calculation service, not the client
            // service, but they are reported to the Spi as order-insert answers in
            // OnOrderPreFrozenError.
            CoreCalcService.GetInstance().OnRtnOrderPreFrozenErrorNotify -= OnOrderPreFrozenError;
            CoreCalcService.GetInstance().OnRtnOrderPreFrozenErrorNotify += OnOrderPreFrozenError;
        }

        /**
         * 注册Spi
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterSpi(CCLRTradeAdapterSpi spi)
        {
            // Replaces any earlier receiver; handlers that are already subscribed use whichever
            // Spi is set when a notice arrives.
            Spi = spi;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public int UserConnection(TALBERIAUserInfoField userInfo)
        {
            return 0;
        }

        /// <summary>
        /// 得到登录交易开通系统返回的用户唯一标识
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetUserConnectionSessionID(TALBERIAUserInfoField userInfo)
        {
            // Prefers the session of the current operating user. Only when there is none is the
            // user looked up by the caller's operator ID, with an empty second argument. For
            // example, with no operating user and no match for the operator ID, the caller gets 0.
            UserBase user = ClientService.GetInstance().GetOprUsers();
            if (user != null)
                return user.SessionID;

            user = ClientService.GetInstance().GetUserBaseByStrAcount(userInfo.OperatorID, "");
            if (user != null)
                return user.SessionID;

            return 0;
        }

        /// <summary>
        /// 登录交易开通系统
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int LoginUser(TALBERIAReqUserLoginField loginField, int requestID)
        {
            // Only the operator ID, password and request ID are carried over from the adapter's
            // login field.
            ReqLoginField login = new ReqLoginField();
            login.RequestID = requestID;
            login.AccountContent = loginField.OperatorID;
            login.Password = loginField.Password;
            // The field names no server, so the login goes to the server of the command frame's
            // user.
            UserBase cmdUser = ClientService.GetInstance().GetCmdUsers();
            if (cmdUser != null)
                login.ServerKey = cmdUser.ServerKey;
            try
            {
                ClientService.GetInstance().Login(login);
            }
            catch (System.Exception)
            {
                // A login that cannot be started is reported as 1, like a request not sent.
                return 1;
            }
            // 0 means the login was sent. Its answer comes later through the client service's
            // login notice.
            return 0;
        }

        /// <summary>
        /// 合约行情信息查询
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReqQryMarketData(TALBERIAReqMarketSnapshotField snapshotField)
        {
            // Returns 0 whatever the service does, so a caller cannot learn from the return value
            // whether the quote query was sent.
            ClientService.GetInstance().ReqQuoteQry(snapshotField.InstrumentID, snapshotField.ExchangeID);
            return 0;
        }

        /**
         * 报盘 委托下单
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReqOrderInsert(TALBERIAReqEntrustField entrustField, int requestID)
        {
            // Copies the adapter entrust field into the service request. Direction, offset and
            // hedge are narrowed to char and the order command is cast to the service's enum, so
            // both sides must use the same codes for these values.
            var r = new ReqEntrustField
            {
                RequestID = requestID,
                OperatorNo = entrustField.OperatorNo,
                FundAccount = entrustField.FundAccount,
                EntrustCode = entrustField.EntrustCode,
                ExchangeType = entrustField.ExchangeType,
                EntrustAmount = (int)entrustField.EntrustAmount,
                EntrustBs = (char)entrustField.EntrustBs,
                EntrustKp = (char)entrustField.EntrustKp,
                EntrustPrice = entrustField.EntrustPrice,
                Hedge = (char)entrustField.Hedge,
                EntrustReference = entrustField.EntrustReference,
                StpOrderRef = entrustField.StpOrderRef,
                OrderCommand = (OrderCommand)entrustField.OrderCommand,
                TraderId = entrustField.TraderId,
                ProdAccount = entrustField.ProdAccount,
                CombiNo = entrustField.CombiNo
            };

            // A SwapOrderFlag of 49 sets the weave type to '6'; any other value leaves it at its
            // default.
            if (entrustField.SwapOrderFlag == 49)
            {
                r.Weave_type = '6';
            }
            // For the exchange type that the string table returns at index 7120, the order also
            // carries a fixed manual-order indicator, algorithm ID and algorithm ID type. The same
            // three values are set on the cancel and modify requests below.
            if (entrustField.ExchangeType == StringLookup.StringTable.KHaOy7hMPs(7120))
            {
                r.ManualOrderIndicator = LMEManualOrderIndicator.NormalOrder;
                r.MifidAlgorithmId = LMEStrategyId.MarketSpread;
                r.MifidAlgorithmIdType = LMEMifidAlgorithmIdType.InternalAlgo;
            }
            // The sending user is found by fund account only, whereas the cancel and modify paths
            // also match broker ID and access platform type.
            UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(r.FundAccount, "");

            // Passes AdptOrderRef as the order reference source; a false result from Entrust
            // becomes 1.
            if (ClientService.GetInstance().Entrust(r, user, OrderRefSource.AdptOrderRef))
                return 0;
            else
                return 1;
        }

        /**
         * 报盘 委托撤单
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReqOrderAction(TALBERIAReqWithdrawField withdrawField, int requestID)
        {
            // ActionFlag chooses the path. afDelete sends a cancel through Withdraw, afModify
            // sends a new amount and price through EntrustChange, and any other flag returns 1
            // without sending anything.
            if ((int)TALBERIAActionFlag.afDelete == withdrawField.ActionFlag)
            {
                // A cancel identifies the order by entrust number, confirm ID, session, reference
                // and date; it needs no amount or price.
                var r = new ReqWithdrawField
                {
                    RequestID = requestID,
                    EntrustNo = withdrawField.EntrustNo,
                    ProdAccount = withdrawField.ProdAccount,
                    ExchangeType = withdrawField.ExchangeType,
                    EntrustCode = withdrawField.EntrustCode,
                    ConfirmId = withdrawField.ConfirmId,
                    SessionNo = withdrawField.SessionNo,
                    EntrustReference = withdrawField.EntrustReference,
                    InitDate = withdrawField.InitDate
                };
                if (withdrawField.ExchangeType == StringLookup.StringTable.KHaOy7hMPs(7120))
                {
                    r.ManualOrderIndicator = LMEManualOrderIndicator.NormalOrder;
                    r.MifidAlgorithmId = LMEStrategyId.MarketSpread;
                    r.MifidAlgorithmIdType = LMEMifidAlgorithmIdType.InternalAlgo;
                }
                UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(
                    withdrawField.FundAccount, withdrawField.BrokerId, (char)withdrawField.AccessPlatType);//获取付款user信息
                // The answer to this cancel arrives in OnRspWithdraw; the return value only tells
                // whether Withdraw accepted the request.
                if (ClientService.GetInstance().Withdraw(r, user))
                    return 0;
                else
                    return 1;
            }
            else if ((int)TALBERIAActionFlag.afModify == withdrawField.ActionFlag)
            {
                // A modify reuses the entrust request type, filled with the same identifying
                // fields as a cancel plus the new amount and price.
                var r = new ReqEntrustField
                {
                    RequestID = requestID,
                    EntrustNo = withdrawField.EntrustNo,
                    ProdAccount = withdrawField.ProdAccount,
                    ExchangeType = withdrawField.ExchangeType,
                    EntrustCode = withdrawField.EntrustCode,
                    ConfirmId = withdrawField.ConfirmId,
                    SessionNo = withdrawField.SessionNo,
                    EntrustReference = withdrawField.EntrustReference,
                    EntrustAmount = (int)withdrawField.EntrustAmount,
                    EntrustPrice = withdrawField.EntrustPrice,
                    InitDate = withdrawField.InitDate
                };
                if (withdrawField.ExchangeType == StringLookup.StringTable.KHaOy7hMPs(7120))
                {
                    r.ManualOrderIndicator = LMEManualOrderIndicator.NormalOrder;
                    r.MifidAlgorithmId = LMEStrategyId.MarketSpread;
                    r.MifidAlgorithmIdType = LMEMifidAlgorithmIdType.InternalAlgo;
                }
                var user = ClientService.GetInstance().GetUserBaseByStrAcount(
                    withdrawField.FundAccount, withdrawField.BrokerId, (char)withdrawField.AccessPlatType);//获取付款user信息
                // Its answer arrives in OnRspEntrustChange and is reported to the Spi with
                // afModify.
                if (ClientService.GetInstance().EntrustChange(r, user))
                    return 0;
                else
                    return 1;
            }
            // Reached for any ActionFlag other than delete or modify.
            return 1;
        }


        /**
             * 客户端连接状态报警信息
             */
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnCmdConnectStatus(ConnectStatus status)
        {
        }

        /**
         * 响应 委托反馈
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnRspEntrust(RspEntrust rsp)
        {
            // The service's error number and text go into the info part, and the request ID ties
            // the answer back to the ReqOrderInsert call that sent it.
            var info = new TALBERIAAnsInfoField();
            info.RequestID = rsp.RequestID;
            info.ErrorID = rsp.ErrorNo;
            info.ErrorMsg = rsp.ErrorInfo;

            var ans = new TALBERIAEntrustAns();
            ans.Bs = (sbyte)rsp.EntrustBs;
            ans.EntrustCode = rsp.EntrustCode;
            ans.EntrustNo = rsp.EntrustNo;
            ans.ExchangeID = rsp.ExchangeType;
            ans.FundAccount = rsp.FundAccount;
            ans.Hedge = (sbyte)rsp.HedgeType;
            ans.InsertTime = rsp.EntrustTime;
            ans.OffsetFlag = (sbyte)rsp.EntrustKp;
            ans.OrderRef = rsp.EntrustReference;
            ans.StpOrderRef = rsp.StpOrderRef;
            ans.OrderStatus = (sbyte)rsp.EntrustStatus;
            ans.Price = rsp.EntrustPrice;
            ans.Volume = rsp.EntrustAmount;
            ans.SessionID = rsp.SessionNo;
            // A nonzero error number marks the answer SendFailed and zero marks it Normal; for
            // example, ErrorNo 0 gives Normal even if ErrorInfo holds text.
            ans.OrderErrorType = (sbyte)
                (info.ErrorID != 0
                    ? OrderErrorType.SendFailed
                    : OrderErrorType.Normal);

            Spi.OnRspOrderInsert(ans, info, info.RequestID, true);
        }

        /**
             * 响应 委托撤单反馈
             */
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnRspWithdraw(RspWithdraw rsp)
        {
            var info = new TALBERIAAnsInfoField();
            info.RequestID = rsp.RequestID;
            info.ErrorID = rsp.ErrorNo;
            info.ErrorMsg = rsp.ErrorInfo;

            var ans = new TALBERIAWithdrawAns();

            // Fund account, futures account and withdraw reference are sent empty. The order is
            // identified by entrust number, reference, session, exchange, code and confirm ID.
            ans.FundAccount = string.Empty;
            ans.FuturesAccount = string.Empty;
            ans.EntrustNo = rsp.EntrustNo;
            ans.EntrustReference = rsp.EntrustReference;
            ans.WithdrawReference = string.Empty;
            ans.SessionNo = rsp.SessionNo;
            ans.FutuExchType = rsp.ExchangeType;
            ans.ConfirmId = rsp.ConfirmId;
            ans.FutuCode = rsp.EntrustCode;

            // Cancel and modify answers both arrive through OnRspOrderAction, so afDelete is what
            // lets the Spi tell this cancel answer apart.
            ans.ActionFlag = (sbyte)TALBERIAActionFlag.afDelete;
            ans.WithdrawAmount = rsp.WithdrawAmount;
            ans.EntrustStatus = (sbyte)rsp.EntrustStatus;
            ans.EntrustTime = rsp.EntrustTime;

            Spi.OnRspOrderAction(ans, info, info.RequestID, true);
        }

        /**
             * 响应 委托改单反馈
             */
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnRspEntrustChange(RspEntrust rsp)
        {
            var info = new TALBERIAAnsInfoField();
            info.RequestID = rsp.RequestID;
            info.ErrorID = rsp.ErrorNo;
            info.ErrorMsg = rsp.ErrorInfo;

            var ans = new TALBERIAWithdrawAns();
            ans.FundAccount = string.Empty;
            ans.FuturesAccount = string.Empty;
            ans.EntrustNo = rsp.EntrustNo;
            ans.EntrustReference = rsp.EntrustReference;
            ans.WithdrawReference = string.Empty;
            ans.SessionNo = rsp.SessionNo;
            ans.FutuExchType = rsp.ExchangeType;
            ans.FutuCode = rsp.EntrustCode;

            // Reported as afModify with the order's amount and price and a withdraw amount of 0,
            // so the Spi sees a change rather than a cancel.
            ans.ActionFlag = (sbyte)TALBERIAActionFlag.afModify;
            ans.EntrustAmount = rsp.EntrustAmount;
            ans.EntrustPrice = rsp.EntrustPrice;
            ans.WithdrawAmount = 0;
            ans.EntrustStatus = (sbyte)rsp.EntrustStatus;
            ans.EntrustTime = rsp.EntrustTime;

            Spi.OnRspOrderAction(ans, info, info.RequestID, true);
        }

        /**
         * 响应 委托状态推送(查询委托)
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnOrderNotify(RspQryOrder order)
        {
            // Order pushes are copied field by field into the adapter's order record and passed to
            // OnRtnOrder without a request ID or error info.
            var ans = new TALBERIAEntrustRsp();
            ans.EntrustNo = order.EntrustNo;
            ans.AccessPlatType = (sbyte)order.AccessPlatType;
            ans.BrokerId = order.BrokerId;
            ans.ProdAccount = order.ProdAccount;
            // The service's fund account fills both FuturesAccount and FundAccount.
            ans.FuturesAccount = order.FundAccount;
            ans.FutuExchType = order.ExchangeType;
            ans.FutuCode = order.EntrustCode;
            ans.EntrustBs = (sbyte)order.EntrustBs;
            ans.FuturesDirection = (sbyte)order.EntrustKp;
            ans.HedgeType = (sbyte)order.Hedge;
            ans.FundAccount = order.FundAccount;
            ans.OperatorNo = order.OperatorNo;
            ans.EntrustAmount = order.EntrustAmount;
            ans.TotalBusinessAmount = order.BusinessAmount; //获取成交量
            ans.WithdrawAmount = order.WithdrawAmount; //获取撤单量
            ans.FutuEntrustPrice = order.EntrustPrice;
            ans.EntrustStatus = (sbyte)order.EntrustStatus;
            ans.ForcedropReason = (sbyte)order.ForcecloseReason;
            ans.InitDate = order.InitDate;
            ans.EntrustTime = order.EntrustTime;
            ans.ConfirmId = order.ConfirmId;
            ans.EntrustReference = order.EntrustReference;
            ans.StpOrderRef = order.StpOrderRef;
            ans.ErrorMessage = order.ErrorMessage;
            ans.PositionStr = order.PositionStr;
            ans.SessionID = order.SessionNo;
            ans.WeaveType = (sbyte)order.WeaveType;
            ans.OrderCommand = order.OrderCommand;

            Spi.OnRtnOrder(ans);
        }

        /**
         * 响应 成交反馈
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnFillNotify(RspQryBusiness fill)
        {
            // Fills are copied into the adapter's fill record and passed to OnRtnTrade, again
            // without a request ID or error info.
            var ans = new TALBERIAFillRsp();
            ans.EntrustNo = fill.EntrustNo;
            // As with orders, the fund account fills both FuturesAccount and FundAccount.
            ans.FuturesAccount = fill.FundAccount;
            ans.FutuExchType = fill.ExchangeType;
            ans.BusinessId = fill.BusinessId;
            ans.FutuCode = fill.EntrustCode;
            ans.EntrustBs = (sbyte)fill.EntrustBs;
            ans.FuturesDirection = (sbyte)fill.EntrustKp;
            ans.FutuBusinessPrice = fill.BusinessPrice;
            ans.BusinessAmount = fill.BusinessAmount; //获取成交量
            ans.HedgeType = (sbyte)fill.HedgeType;
            ans.BrokerId = fill.BrokerId;
            ans.AccessPlatType = (sbyte)fill.AccessPlatType;
            ans.FundAccount = fill.FundAccount;
            ans.OperatorNo = fill.OperatorNo;
            ans.EntrustAmount = fill.EntrustAmount;
            // BusinessAmount carries this fill's amount and TotalBusinessAmount carries
            // BusinessAmountTot, so the Spi receives both values.
            ans.TotalBusinessAmount = fill.BusinessAmountTot;
            ans.EntrustStatus = (sbyte)fill.EntrustStatus;
            ans.InitDate = fill.InitDate;
            ans.BusinessTime = fill.BusinessTime;
            ans.SessionID = fill.SessionNo;
            ans.EntrustReference = fill.EntrustReference;
            ans.StpOrderRef = fill.StpOrderRef;
            ans.PositionStr = fill.PositionStr;

            Spi.OnRtnTrade(ans);
        }

        /**
             * 响应 冻结保证金不足
             */
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnOrderPreFrozenError(RspEntrust rsp)
        {
            // A margin pre-freeze failure is reported back as a rejected order insert, using the
            // same error and order fields as OnRspEntrust.
            var info = new TALBERIAAnsInfoField();
            info.RequestID = rsp.RequestID;
            info.ErrorID = rsp.ErrorNo;
            info.ErrorMsg = rsp.ErrorInfo;

            var ans = new TALBERIAEntrustAns();
            ans.Bs = (sbyte)rsp.EntrustBs;
            ans.EntrustCode = rsp.EntrustCode;
            ans.EntrustNo = rsp.EntrustNo;
            ans.ExchangeID = rsp.ExchangeType;
            ans.FundAccount = rsp.FundAccount;
            ans.Hedge = (sbyte)rsp.HedgeType;
            ans.InsertTime = rsp.EntrustTime;
            ans.OffsetFlag = (sbyte)rsp.EntrustKp;
            ans.OrderStatus = (sbyte)rsp.EntrustStatus;
            ans.Price = rsp.EntrustPrice;
            ans.Volume = rsp.EntrustAmount;
            ans.SessionID = rsp.SessionNo;
            ans.OrderRef = rsp.EntrustReference;
            // The STP reference is not taken from the notice. It is matched in OrderRefMgr by key,
            // session and entrust reference, where the key is the operator number, or the fund
            // account when the operator number is null or empty. For example, OperatorNo "" and
            // FundAccount "A1" are looked up under "A1".
            ans.StpOrderRef = OrderRefMgr.GetInstance().MatchStpOrderRef(string.IsNullOrEmpty(rsp.OperatorNo) ? rsp.FundAccount : rsp.OperatorNo, rsp.SessionNo, rsp.EntrustReference);
            // The error type is SystemError here whatever the error number, unlike OnRspEntrust,
            // which chooses between SendFailed and Normal.
            ans.OrderErrorType = (sbyte)OrderErrorType.SystemError;

            Spi.OnRspOrderInsert(ans, info, info.RequestID, true);
        }

    }
}
