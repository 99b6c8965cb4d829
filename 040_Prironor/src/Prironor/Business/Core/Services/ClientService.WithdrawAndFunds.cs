/*
 * Builds outgoing trade requests (fund check, order cancel, order amendment, bank account query)
 * by filling trader, broker and account fields, then hands them to the user's trade API or to
 * EntrustMgr. It also forwards fund queries and cached fund lookups to the FundsService singleton.
 * Each event here stores its handlers in a backing delegate field, and the internal On… methods
 * (plus SetPushFundTransfer) invoke those delegates when responses arrive. Several methods call
 * GetOprUsers; when it returns a user, that user is used to reach the trade API or order
 * reference, while request fields stay filled from the passed user.
 */
using Prironor.Api.CmdApi;
using Prironor.Api.HQAPI;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Business.Core.Services
{
    public partial class ClientService
    {
        /// <summary>
        /// 验资通知
        /// </summary>
        public event Action<RspCheckAmount> RspCheckAmountNotice
        {
            // Handlers are combined into checkAmountDelegate; adding to a null delegate simply
            // yields the single handler, and removing the last one sets it back to null.
            add { checkAmountDelegate += value; }
            remove { checkAmountDelegate -= value; }
        }

        /// <summary>
        /// 验资
        /// </summary>
        /// <param name="req"></param>
        public void ReqCheckAmount(ReqCheckAmountField req, UserBase user)
        {
            #region 组装req
            // A TraderId supplied by the caller is kept; only a blank one falls back to
            // TraderInfo, and it stays null if TraderInfo is null.
            if (string.IsNullOrWhiteSpace(req.TraderId))
            {
                req.TraderId = this.TraderInfo?.TraderID;
            }
            // With a null user these fields become null and AccessPlatType becomes '\0' instead of
            // throwing.
            req.BrokerId = user?.BrokerID;
            req.FundAccount = user?.AccountID;
            req.AccessPlatType = user?.AccessPlatType ?? '\0';

            // The snapshot is fetched on every call, but only its ProductType is read, and only in
            // the zero-price branch below.
            RspQryHQSnapshot rspQryHQ = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
            //交易指令类型转换
            if (req.OrderCommand == OrderCommand.HSUFX_OC_NONE)
            {
                // Any price whose absolute value exceeds 0.000001 counts as explicit, so 10.5
                // gives Limit while 0 or 0.0000005 falls through to the market-style choice.
                if (Math.Abs(req.EntrustPrice) > 0.000001f)
                {
                    req.OrderCommand = OrderCommand.Limit;
                }
                else
                {
                    // For product type '7' the FAK variant depends on the exchange; any other
                    // exchange leaves OrderCommand at HSUFX_OC_NONE.
                    if (rspQryHQ.ProductType == '7')
                    {
                        if (req.ExchangeType == ExchangeType.ShangHaiQihuo.DefDesc())
                        {
                            req.OrderCommand = OrderCommand.Market1FAK;
                        }
                        else if (req.ExchangeType == ExchangeType.ZhongGuQiquan.DefDesc())
                        {
                            req.OrderCommand = OrderCommand.Market5FAK;
                        }
                    }
                    else if (req.EntrustCode.Contains("&"))
                    {
                        req.OrderCommand = OrderCommand.Limit;
                    }
                    else
                    {
                        req.OrderCommand = OrderCommand.Market;
                    }
                }
            }
            #endregion



            //主体信息
            var tmpUser = GetOprUsers();
            // The operator user only selects the trade API; the request fields above were already
            // taken from the passed user.
            if (tmpUser != null)
            {
                user = tmpUser;
            }
            // When no trade API exists for the user, the null-conditional call drops the request
            // without notice; results go to HandleCheckAmount.
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqCheckAmount(req, HandleCheckAmount);
        }

        /// <summary>
        /// 撤单请求
        /// </summary>
        /// <param name="req">撤单请求</param>
        /// <param name="user">账户信息</param>
        /// <returns>操作状态</returns>
        public bool Withdraw(ReqWithdrawField req, UserBase user)
        {
            #region 组装req
            // oldRef starts empty and is filled through the ref parameter, using the operator user
            // when present, otherwise the passed user; it becomes WithdrawReference.
            var oldRef = "";
            var useTmpUser = GetOprUsers();
            if (useTmpUser != null)
            {
                OrderRefMgr.GetInstance().GetOrderRef(useTmpUser, ref oldRef);
            }
            else
            {
                OrderRefMgr.GetInstance().GetOrderRef(user, ref oldRef);
            }
            if (string.IsNullOrWhiteSpace(req.TraderId))
            {
                req.TraderId = this.TraderInfo?.TraderID;
            }
            // Account fields come from the passed user even when an operator user supplied the
            // order reference; SubSysId becomes -1 for a null user.
            req.BrokerId = user?.BrokerID;
            req.FundAccount = user?.AccountID;
            req.AccessPlatType = user?.AccessPlatType ?? '\0';
            req.SubSysId = user?.SubsysId ?? -1;
            req.WithdrawReference = oldRef;
            #endregion



            // With an operator user, both users go to EntrustMgr; otherwise only the passed one
            // does.
            if (useTmpUser != null)
            {
                return EntrustMgr.GetInstance().Withdraw(req, user, useTmpUser);
            }

            return EntrustMgr.GetInstance().Withdraw(req, user);
        }
        /// <summary>
        /// 撤单通知
        /// </summary>
        public event Action<RspWithdraw> RspWithdrawNotice
        {
            add { withdrawDelegate += value; }
            remove { withdrawDelegate -= value; }
        }
        /// <summary>
        /// 撤单消息通知
        /// </summary>
        /// <param name="rspWithdraw">撤单响应</param>
        internal void OnRspWithDrawNotice(RspWithdraw rspWithdraw)
        {
            // Raises RspWithdrawNotice; with no subscribers nothing happens.
            withdrawDelegate?.Invoke(rspWithdraw);
        }
        /// <summary>
        /// 改单请求
        /// </summary>
        /// <param name="req">改单请求</param>
        /// <param name="user">账户信息</param>
        /// <returns>操作状态</returns>
        public bool EntrustChange(ReqEntrustField req, UserBase user)
        {
            #region 组装req
            if (string.IsNullOrWhiteSpace(req.TraderId))
            {
                req.TraderId = this.TraderInfo?.TraderID;
            }
            // Unlike ReqCheckAmount and Withdraw, user is read without null-conditional operators,
            // so the caller must pass a non-null user.
            req.BrokerId = user.BrokerID;
            req.FundAccount = user.AccountID;
            req.AccessPlatType = user.AccessPlatType;
            req.SubSysId = user.SubsysId;
            var useTmpUser = GetOprUsers();
            if (useTmpUser != null)
            {
                user = useTmpUser;
            }
            // The API is looked up after the swap, so an operator user decides which connection
            // sends the amendment.
            ClientTradeApi accrApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            // No trade API means the amendment is not sent and the method reports false.
            if (accrApi == null) return false;
            #endregion

            // True only when EntrustChange returns 0; the isMatch flag is ignored and every
            // response is routed to OnRspEntrustChange.
            return accrApi.EntrustChange(req, (rspEntrust, isMatch) =>
            {
                OnRspEntrustChange(rspEntrust);
            }) == 0;
        }
        /// <summary>
        /// 改单通知
        /// </summary>
        public event Action<RspEntrust> RspEntrustChangeNotice
        {
            add { entrustChangeNotice += value; }
            remove { entrustChangeNotice -= value; }
        }
        /// <summary>
        /// 改单消息通知
        /// </summary>
        /// <param name="rspEntrust">改单响应</param>
        internal void OnRspEntrustChange(RspEntrust rspEntrust)
        {
            // A non-zero ErrorNo is logged as a business error; the label uses ArbitCode when it
            // is non-blank, otherwise EntrustCode.
            if (rspEntrust.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format(ResourceUtility.LoadString("StringDefinition_ChangeOrder_Failed"), string.IsNullOrWhiteSpace(rspEntrust.ArbitCode) ? rspEntrust.EntrustCode : rspEntrust.ArbitCode, rspEntrust.ErrorInfo));
            }
            else
            {
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("StringDefinition_ChangeOrder_Succeeded"), string.IsNullOrWhiteSpace(rspEntrust.ArbitCode) ? rspEntrust.EntrustCode : rspEntrust.ArbitCode, rspEntrust.EntrustPrice, rspEntrust.EntrustAmount));
            }
            // Subscribers are notified after logging, for failed and successful amendments alike.
            entrustChangeNotice?.Invoke(rspEntrust);
        }

        /// <summary>
        /// 推送出入金通知
        /// </summary>
        public event Action<PushFundTransfer> PushFundTransfer
        {
            add { pushFundTransferDelegate += value; }
            remove { pushFundTransferDelegate -= value; }
        }
        #region 出入金
        /// <summary>
        /// Public entry point that raises PushFundTransfer with the given transfer; with no
        /// subscribers it does nothing.
        /// </summary>
        public void SetPushFundTransfer(PushFundTransfer fundTransfer)
        {
            pushFundTransferDelegate?.Invoke(fundTransfer);
        }
        #endregion
        #region 资金查询
        /// <summary>
        /// 所有帐户资金查询
        /// </summary>
        /// <param name="req"></param>
        public void QryFunds(ReqQryField req)
        {
            // The debug log is written after QueryAllFunds returns, so it follows the query call.
            FundsService.GetInstance().QueryAllFunds(req);
            NLogger.LogSysDebug("资金查询交易委托，上层系统同时调用");
        }
        /// <summary>
        /// 主账户资金查询
        /// </summary>
        /// <param name="req"></param>
        public void QryMainAccountFunds(ReqQryField req)
        {
            // Passes the request straight to FundsService for the main account query.
            FundsService.GetInstance().QueryMainAccountFunds(req);
        }

        /// <summary>
        /// 机构限额查询
        /// </summary>
        /// <param name="req"></param>
        public void QryOperratorLimit(ReqOperatorLimitQry req,UserBase user)
        {
            // Forwards both request and user to FundsService for the operator limit query.
            FundsService.GetInstance().QueryOperatorLimit(req,user);
        }
        /// <summary>
        /// 单个账户资金查询
        /// </summary>
        /// <param name="req"></param>
        /// <returns>操作状态,0显示查询状态 1未查询状态</returns>
        public int QryFunds(ReqQryField req, UserBase user)
        {
            // Returns whatever status QueryFundsForUser reports, unchanged.
            return FundsService.GetInstance().QueryFundsForUser(req,user);
        }
        /// <summary>
        /// 期货资金消息通知
        /// </summary>
        public event Action<RspFutuQryFund,UserBase> RspFutuQryFundNotify
        {
            add { futuQryFundDelegate += value; }
            remove { futuQryFundDelegate -= value; }
        }
        /// <summary>
        /// Raises RspFutuQryFundNotify with the fund and its user; with no subscribers nothing
        /// happens.
        /// </summary>
        internal void OnRspFutuQryFundNotice(RspFutuQryFund fund, UserBase ub)
        {
            futuQryFundDelegate?.Invoke(fund,ub);
        }
        /// <summary>
        /// 期货主账户资金消息通知
        /// </summary>
        public event Action<RspFutuQryFund, UserBase> RspFutuQryMainAccountFundNotify
        {
            add { futuMainAccountFundNotice += value; }
            remove { futuMainAccountFundNotice -= value; }
        }
        /// <summary>
        /// Raises RspFutuQryMainAccountFundNotify with the main account fund and its user.
        /// </summary>
        internal void OnRspFutuQryMainAccountFund(RspFutuQryFund fund,UserBase ub)
        {
            futuMainAccountFundNotice?.Invoke(fund,ub);
        }
        /// <summary>
        /// 证券资金消息通知
        /// </summary>
        public event Action<RspSecuQryFund, UserBase> RspSecuQryFundNotify
        {
            add { secuQryFundDelegate += value; }
            remove { secuQryFundDelegate -= value; }
        }
        /// <summary>
        /// Raises RspSecuQryFundNotify with the securities fund and its user.
        /// </summary>
        internal void OnRspSecuQryFund(RspSecuQryFund fund,UserBase ub)
        {
            secuQryFundDelegate?.Invoke(fund,ub);
        }
        /// <summary>
        /// 个股期权消息通知
        /// </summary>
        public event Action<SpeedRspQryTradingAccountField, UserBase> SoptFundNotify
        {
            add { soptFundNotice += value; }
            remove { soptFundNotice -= value; }
        }
        /// <summary>
        /// Raises SoptFundNotify with the trading account and its user.
        /// </summary>
        internal void OnSpeedRspQryTradingAccount(SpeedRspQryTradingAccountField fund, UserBase ub)
        {
            soptFundNotice?.Invoke(fund, ub);
        }
        /// <summary>
        /// 获取期货资金
        /// </summary>
        /// <returns></returns>
        public List<RspFutuQryFund> GetFutuFundInfo()
        {
            // Returns the list FundsService gives for all futures funds, with no filtering here.
            return FundsService.GetInstance().GetAllFutuFunds();
        }
        /// <summary>
        /// 通过UserBase获取期货资金
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        public List<RspFutuQryFund> GetFutuFundListByUserBase(UserBase ub)
        {
            // Returns FundsService's futures fund list for one user.
            return FundsService.GetInstance().GetFutuFundsByUser(ub);
        }
        /// <summary>
        /// 获取期货主账户资金
        /// </summary>
        /// <returns></returns>
        public List<RspFutuQryFund> GetFutuMainAccountFundInfo()
        {
            // Returns FundsService's main account futures funds.
            return FundsService.GetInstance().GetAllMainAccountFutuFunds();
        }
        /// <summary>
        /// 通过UserBase获取期货资金
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        public RspFutuQryFund GetFutuFundInfoByUserBase(UserBase ub, string moneyType = "0")
        {
            // moneyType defaults to "0" when the caller omits it and is passed on unchanged.
            return FundsService.GetInstance().GetFutuFund(ub, moneyType);
        }
        /// <summary>
        /// 通过UserBase获取证券资金
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        public RspSecuQryFund GetSecuFundInfoByUserBase(UserBase ub)
        {
            // Returns FundsService's securities fund for the user.
            return FundsService.GetInstance().GetSecuritiesFund(ub);
        }
        /// <summary>
        /// 通过UserBase获取个股期权资金
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        public SpeedRspQryTradingAccountField GetSoptFundInfoByUserBase(UserBase ub)
        {
            // Returns FundsService's trading account for the user.
            return FundsService.GetInstance().GetTradingAccount(ub);
        }
        /// <summary>
        /// 获取证券资金
        /// </summary>
        /// <returns></returns>
        public List<RspSecuQryFund> GetSecuFundInfo()
        {
            // Returns all securities funds from FundsService.
            return FundsService.GetInstance().GetAllSecuritiesFunds();
        }
        /// <summary>
        /// 获取个股期权资金
        /// </summary>
        /// <returns></returns>
        public List<SpeedRspQryTradingAccountField> GetSoptFundInfo()
        {
            // Returns all trading accounts from FundsService.
            return FundsService.GetInstance().GetAllTradingAccounts();
        }
        #endregion
        #region 资金账号关联银行账号查询

        /// <summary>
        /// 资金账户银行账户查询
        /// </summary>
        /// <param name="req"></param>
        public void ReqClientBankAccountQry(ReqClientBankacctQry req, UserBase user)
        {
            // Here the operator user replaces the passed user before the API lookup; with no trade
            // API the query is not sent.
            var tmpUser = GetOprUsers();
            if (tmpUser != null)
            {
                user = tmpUser;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqClientBankAccountQry(req, (rsp, isMatch) =>
            {
                if (rsp == null)
                {
                    return;
                }
            });
        }

        #endregion
    }
}
