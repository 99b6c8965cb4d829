/*
 * Connects the trade calculation service to the client service and to outside listeners. On
 * construction it subscribes to the calculator's depth-market-data, pre-frozen-order-error and
 * account-risk notifications, and to the client's data-initialized notification. It forwards or
 * re-raises each of them. InitCalc replays the client's cached data into the calculator in a fixed
 * order: instruments, then per user the account, fund, positions, position details, orders and
 * trades, and last the per-account calculation. RiskService wraps a risk warning handler and
 * re-raises its warnings once Init has been called.
 */
using Prironor.DataModel.Common;
using System.Linq;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using Prironor.DataModel.Rsponse;
using Prironor.Business.Calc.Services;
using Prironor.DataModel.TradeCalc;
using Prironor.Business.Core.Services.Detail;
using RiskWarnning;
using System;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// v核心计算服务
    /// </summary>
    public class CoreCalcService
    {
        /// <summary>
        /// Built eagerly, so the event subscriptions in the constructor take effect as soon as the
        /// class is first used.
        /// </summary>
        private static CoreCalcService _instance = new CoreCalcService();
        public static CoreCalcService GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Each handler is removed before it is added, so it is attached to each event at most
        /// once.
        /// </summary>
        private CoreCalcService()
        {
            //初始化
            TradeCalcService.GetInstance().OnRtnCalcDepthMarketDataNotify -= OnCalcDepthMarketData;
            TradeCalcService.GetInstance().OnRtnCalcDepthMarketDataNotify += OnCalcDepthMarketData;

            TradeCalcService.GetInstance().OnRtnOrderPreFrozenErrorNotify -= HandleOrderPreFrozenError;
            TradeCalcService.GetInstance().OnRtnOrderPreFrozenErrorNotify += HandleOrderPreFrozenError;

            TradeCalcService.GetInstance().OnRtnTradingAccountRiskNotify -= TradingAccountRiskNotify;
            TradeCalcService.GetInstance().OnRtnTradingAccountRiskNotify += TradingAccountRiskNotify;

            //操作员登录，数据初始化完成时要立刻检测！
            ClientService.GetInstance().DataInitedNotify -= OnDataInited;
            // When an operator's data finish initializing, that operator's pre-frozen orders are
            // checked straight away.
            ClientService.GetInstance().DataInitedNotify += OnDataInited;
        }

        private void OnCalcDepthMarketData(CalcDepthMarketData a)
        {
            // Quotes computed by the calculator are passed unchanged to the client service for
            // dispatch.
            ClientService.GetInstance().DispatchDepthMarketData(a);
        }

        private void OnDataInited(UserBase a)
        {
            TradeCalcService.GetInstance().CheckOrderPreFrozen(a.OperatorNo);
        }

        /// <summary>
        /// 预冻结超过阈值之报单
        /// </summary>
        public event Action<RspEntrust> OnRtnOrderPreFrozenErrorNotify;
        /// <summary>
        /// Null notifications are dropped. A non-null one goes first to this service's own
        /// subscribers and then to the client service's entrust notice handling.
        /// </summary>
        private void HandleOrderPreFrozenError(RspEntrust a)
        {
            if (a != null)
            {
                OnRtnOrderPreFrozenErrorNotify?.Invoke(a);
                ClientService.GetInstance().OnRspEntrustNotice(a);
            }
        }

        public event Action<CalcTradingAccountRisk> OnRtnTradingAccountRiskNotify;
        /// <summary>
        /// Public, so it can be called directly as well as through the calculator's risk event; a
        /// null risk raises nothing.
        /// </summary>
        public void TradingAccountRiskNotify(CalcTradingAccountRisk risk)
        {
            if (risk != null)
            {
                OnRtnTradingAccountRiskNotify?.Invoke(risk);
            }
        }

        /// <summary>
        /// 计算初始化
        /// </summary>
        /// <param name="initDate"></param>
        public void InitCalc(int initDate)
        {
            

            var opUser = ClientService.GetInstance().GetOprUsers();
            var users = ClientService.GetInstance().GetAllUsers();

            // The calculator is initialized with the operator, the first user in the list (the
            // default value when the list is empty) and the given date.
            TradeCalcService.GetInstance().Init(opUser, users.FirstOrDefault(), initDate);

            // Instruments are loaded once, before the per-user loop, so every user's positions and
            // orders are replayed after the full instrument list is known.
            foreach (var item in Services.PublicDataService.GetInstance().GetAllMarketCode())
            {
                TradeCalcService.GetInstance().OnRtnInstrument(item);
            }

            NLogger.LogSysInfo("InitCalc开始-----1", "核心计算服务");
            foreach (var user in users)
            {
                // Each user's calculation state is cleared before that user's data is replayed
                // into it.
                TradeCalcService.GetInstance().ClearCalc(user.OperatorNo, user.AccountID);
                TradeCalcService.GetInstance().OnRtnQryAccount(opUser, user);

                var fund = ClientService.GetInstance().GetFutuFundInfoByUserBase(user, null);
                // A missing fund record only skips the account-funds step; positions, orders and
                // trades are still replayed.
                if (fund != null)
                {
                    TradeCalcService.GetInstance().OnRtnTradingAccount(opUser, user, fund);
                    NLogger.LogSysInfo("InitCalc开始-----1.5", "核心计算服务");
                }

                foreach (var hold in ClientService.GetInstance().GetCoreHoldByUserBase(user))
                {
                    TradeCalcService.GetInstance().OnRtnInvestorPosition(opUser, user, hold);
                }
                NLogger.LogSysInfo("InitCalc开始-----2", "核心计算服务");

                foreach (var detail in ClientService.GetInstance().GetHoldDetailByUserBase(user, ""))
                {
                    TradeCalcService.GetInstance().OnRtnInvestorPositionDetail(opUser, user, detail);
                }

                NLogger.LogSysInfo("InitCalc开始-----3", "核心计算服务");

                // One order object is reused for every entrust. Each pass overwrites its fields:
                // broker, branch and operator come from the user, and the rest from the entrust.
                var order = new PushOrderRtn();
                foreach (var entrust in ClientService.GetInstance().GetOrderByUserBase(user, ""))
                {
                    order.BrokerId = user.BrokerID;
                    order.BranchNo = user.BranchNo;
                    order.OperatorNo = user.OperatorNo;
                    order.FundAccount = entrust.FundAccount;
                    order.EntrustNo = entrust.EntrustNo;
                    order.ExchangeType = entrust.ExchangeType;
                    order.Code = entrust.EntrustCode;
                    order.EntrustBs = entrust.EntrustBs;
                    // The entrust's open/close flag is carried as the futures direction, and its
                    // force-close reason as the order's force-drop reason.
                    order.FuturesDirection = entrust.EntrustKp;
                    order.HedgeType = entrust.Hedge;
                    order.EntrustAmount = entrust.EntrustAmount;
                    order.BusinessAmount = entrust.BusinessAmount;
                    order.WithdrawAmount = entrust.WithdrawAmount;
                    order.EntrustPrice = entrust.EntrustPrice;
                    order.EntrustStatus = entrust.EntrustStatus;
                    order.ForcedropReason = entrust.ForcecloseReason;
                    order.EntrustTime = entrust.EntrustTime;
                    order.ConfirmId = entrust.ConfirmId;
                    order.EntrustProp = entrust.EntrustProp;
                    order.EntrustReference = entrust.EntrustReference;
                    order.SessionNo = entrust.SessionNo;
                    order.ErrorMessage = entrust.ErrorMessage;
                    order.OrderCommand = entrust.OrderCommand;
                    order.FexMinVolume = entrust.FexMinVolume;
                    order.SpringPrice = entrust.SpringPrice;
                    order.WeaveType = entrust.WeaveType;

                    TradeCalcService.GetInstance().OnRtnOrder(opUser, user, order);
                }

                NLogger.LogSysInfo("InitCalc开始-----4", "核心计算服务");

                // One trade object is reused the same way, with broker, branch and operator from
                // the user and the trade details from each business record.
                var trade = new PushTradeRtn();
                foreach (var businesss in ClientService.GetInstance().GetBusByUserBase(user, ""))
                {
                    trade.BrokerId = user.BrokerID;
                    trade.BranchNo = user.BranchNo;
                    trade.OperatorNo = user.OperatorNo;
                    trade.FundAccount = businesss.FundAccount;
                    trade.EntrustNo = businesss.EntrustNo;
                    trade.BusinessId = businesss.BusinessId;
                    trade.ExchangeType = businesss.ExchangeType;
                    trade.Code = businesss.EntrustCode;
                    trade.EntrustBs = businesss.EntrustBs;
                    trade.FuturesDirection = businesss.EntrustKp;
                    trade.HedgeType = businesss.HedgeType;
                    trade.EntrustAmount = businesss.EntrustAmount;
                    trade.EntrustPrice = businesss.EntrustPrice;
                    trade.EntrustStatus = businesss.EntrustStatus;
                    trade.BusinessPrice = businesss.BusinessPrice;
                    trade.BusinessAmount = businesss.BusinessAmount;
                    trade.BusinessTime = businesss.BusinessTime;
                    trade.EntrustReference = businesss.EntrustReference;
                    trade.SessionNo = businesss.SessionNo;

                    TradeCalcService.GetInstance().OnRtnTrade(opUser, user, trade);
                }

                NLogger.LogSysInfo("InitCalc开始-----5", "核心计算服务");

                // Run last for each user, after funds, positions, details, orders and trades have
                // all been fed in.
                TradeCalcService.GetInstance().InitCalc(user.OperatorNo, user.AccountID);

                NLogger.LogSysInfo("核心计算服务", "核心计算服务");

            }
        }

       

        /// <summary>
        /// Sets trading risk for every user, pairing each one with the same operator record.
        /// </summary>
        public void InitCalcTradingRisk()
        {
            var opUser = ClientService.GetInstance().GetOprUsers();
            var users = ClientService.GetInstance().GetAllUsers();
            foreach (var user in users)
            {
                TradeCalcService.GetInstance().SetTradingRisk(opUser, user);
            }
        }


        public void SetOnRtnDepthMarketData(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot value, bool isPush)
        {
            // Passes the quote snapshot and its push flag straight to the calculator.
            TradeCalcService.GetInstance().OnRtnDepthMarketData(value, isPush);
        }
    }

    /// <summary>
    /// 风控管理服务
    /// </summary>
    public class RiskService
    {
        /// <summary>
        /// Built eagerly; the warning handler is created in the constructor but not initialized
        /// until Init is called.
        /// </summary>
        private static RiskService _instance = new RiskService();
        private RiskWarnningHandler _riskManager;

        public static RiskService GetInstance()
        {
            return _instance;
        }

        private RiskService()
        {
            _riskManager = new RiskWarnningHandler();
        }

        /// <summary>
        /// The handler is initialized before the warning event is subscribed; no warnings are
        /// forwarded before Init. Repeat calls re-initialize the handler but keep a single
        /// subscription.
        /// </summary>
        public void Init()
        {
            _riskManager.Initialize();

            _riskManager.WarningRaised -= OnRiskWarnningNotify;
            _riskManager.WarningRaised += OnRiskWarnningNotify;
        }

        public event Action<LocalRiskWarnningInfo> RiskWarnningNotify;
        private void OnRiskWarnningNotify(LocalRiskWarnningInfo a)
        {
            // Forwarded only when there are subscribers; otherwise the warning is ignored.
            RiskWarnningNotify?.Invoke(a);
        }

    }

}
