/*
 * Handles trade-side queries and push notices for clients. Each public event's add and remove only
 * attach handlers to a delegate field. Query methods look up a per-user trade API through the
 * ClientTradeApiMgr singleton and send the request with a callback, and that callback raises the
 * matching event. The internal On… methods let other code raise push notices for order, fill,
 * connection, exchange status and data-ready events. Quote and market-login requests send their
 * results to the PublicDataService singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Api.HQAPI;
using Prironor.Api.TradeApi;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Persistence;
using Prironor.Log;
using Prironor.Common.Utilities;
using Prironor.Common.Extend;
using System.Windows;
using Prironor.Business.Calc;
using Prironor.Business.Core.Services.Detail;

namespace Prironor.Business.Core.Services
{
    public partial class ClientService
    {

        #region 成交历史查询
        /// <summary>
        /// 查询成交历史回报
        /// </summary>
        public event Action<RspHisEntrust, UserBase> RspHisEntrustNotify
        {
            add { hisEntrustDelegate += value; }
            remove { hisEntrustDelegate -= value; }
        }

        /// <summary>
        /// 查询成交历史请求
        /// </summary>
        /// <param name="req"></param>
        /// <returns>0成功</returns>
        public int ReqHisEntrustQry(ReqHisEntrust req, UserBase user)
        {
            if (null == user)
            {
                return -1;
            }

            //管理员操作下单，使用管理员账户
            var tempUser = this.GetOprUsers();
            if (tempUser != null)
            {
                user = tempUser;
            }

            // If an operator account is returned, it replaces the caller's user before the API
            // lookup. The lambda captures that replaced user, so subscribers receive the operator
            // account, not the one passed in. The callback ignores isLast, so the event fires once
            // for every response piece. A null API from TradeApi makes ret null, and the method
            // then returns -1.
            var ret = ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqHisEntrustQry(req, (rsp, isLast) =>
            {
                hisEntrustDelegate?.Invoke(rsp, user);
            });
            return ret ?? -1;
        }
        #endregion


        #region 成交汇总查询
        /// <summary>
        /// 查询成交汇总回报
        /// </summary>
        public event Action<RspHisRealtime, UserBase> RspHisRealtimeNotify
        {
            add { hisRealtimeDelegate += value; }
            remove { hisRealtimeDelegate -= value; }
        }

        /// <summary>
        /// 查询成交汇总请求
        /// </summary>
        /// <param name="req"></param>
        /// <returns>0成功</returns>
        public int ReqHisRealtimeQry(ReqHisRealtime req, UserBase user)
        {
            if (null == user)
            {
                return -1;
            }

            //管理员操作下单，使用管理员账户
            var tempUser = this.GetOprUsers();
            if (tempUser != null)
            {
                user = tempUser;
            }

            // Works like the history-entrust query: operator substitution, one event per response
            // piece whatever isLast is, and -1 when there is no trade API for the user.
            var ret = ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqHisRealtimeQry(req, (rsp, isLast) =>
            {
                hisRealtimeDelegate?.Invoke(rsp, user);
            });
            return ret ?? -1;
        }

        #endregion

        #region 中期账户查询
        public event Action<RspCFMMCTradingAccountKeyQry> RspCFMMCTradingAccountKeyQryNotify
        {
            add { CfmmcTradingAccountKeyQryHandler += value; }
            remove { CfmmcTradingAccountKeyQryHandler -= value; }
        }

        /// <summary>
        /// Unlike the other queries, this one does no null-user check and no operator-account
        /// substitution. The handler gets only the response, not the user.
        /// </summary>
        public void ReqCFMMCTradingAccountKey(ReqCFMMCTradingAccountKeyQry req, UserBase user)
        {
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqCFMMCTradingAccountKeyQry(new ReqCFMMCTradingAccountKeyQry(), (rspCFMMCTrading, isLast) =>
            {
                CfmmcTradingAccountKeyQryHandler?.Invoke(rspCFMMCTrading);
            });
        }
        #endregion

        #region 行情数据

        /// <summary>
        /// 增加需要请求的行情
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="ExchangType"></param>
        public void ReqQuoteQry(string Code, string ExchangType)
        {
            //若是峰值合约则需分拆请求
            if (ExchangType != ExchangeTypeEnum.Unknown &&
                Code.Contains('&') &&
                ExchangType != ExchangeTypeEnum.Unknown)
            {
                // When the code contains '&' and the exchange is known, the combined code is
                // split. If more than one code results, each leg is quoted on its own.
                string[] codes = Code.SplitCombCode();

                if (codes.Count() > 1)
                {
                    foreach (var item in codes)
                    {
                        PublicDataService.GetInstance().QueryCodeQuote(item, ExchangType);
                    }
                }
            }

            // Runs in every case, so a combined code such as "A&B" that splits into two legs leads
            // to three queries: A, B, then "A&B" itself.
            PublicDataService.GetInstance().QueryCodeQuote(Code, ExchangType);

        }

        public void ReqQuotaQry(List<RspQryHQSnapshot> codes)
        {
            // A null or empty list does nothing. Each snapshot is routed through ReqQuoteQry, so
            // combined codes are also split into legs here.
            if (codes?.Count > 0)
            {
                foreach (var item in codes)
                {
                    ReqQuoteQry(item.Code, item.ExchangeType);
                }
            }
        }

        #endregion

        #region 弹出窗口通知

        /// <summary>
        /// 是否修改完成秘钥后自动登陆
        /// </summary>
        public event Action<bool> PopWindowNotify
        {
            // Subscribers attach to ReconnectHandler. The bool carries whether to log in
            // automatically after the key has been changed.
            add { ReconnectHandler += value; }
            remove { ReconnectHandler -= value; }
        }
        #endregion

        #region 初始化行情

        public void QrySysLogin()
        {
            ReqSysLogin req = new ReqSysLogin();

            List<UserBase> userBaseList = new List<UserBase>();

            // Logs in with only the first user when one exists. Otherwise it uses the filtered
            // user list, which may be empty, and then no request is sent.
            UserBase user = UserLoginMgr.GetInstance().GetFirstUser();
            if (user != null)
            {
                userBaseList.Add(user);
            }
            else
            {
                userBaseList = UserLoginMgr.GetInstance().GetFilteredUsers();
            }

            foreach (var userBase in userBaseList)
            {
                // One login request is sent per user, and every response triggers a log entry. The
                // response also goes to AddHQAddress, because the server assigns the market-data
                // address that quote initialisation depends on.
                ClientTradeApiMgr.GetIntance().TradeApi(userBase)?.ReqSysLogin(req, (rsp, isLast) =>
                {
                    NLogger.LogBusiBasic(ResourceUtility.LoadString(StringResourceKeys.STR_SysLoginReq), userBase);

                    //服务端分配hq连接地址，进行行情初始化
                    PublicDataService.GetInstance().AddHQAddress(rsp);
                });
            }
        }
        #endregion

        #region 请求手续费
        /// <summary>
        /// 查询手续费
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public int QryQuoteCommission(ReqAccountFares req, UserBase user)
        {
            // There is no null check on user here. If there is no operator account and user is
            // null, the outcome depends on how TradeApi handles null.
            var tempUser = GetOprUsers();
            if (null != tempUser)
            {
                user = tempUser;
            }
            // The callback is empty, so fare responses are not forwarded from this method. The
            // return is the API's result, or -1 when no trade API is found.
            var ret = ClientTradeApiMgr.GetIntance().TradeApi(user)?.QryFutuAccountFares(req, (rsp, isLast) =>
            {
            });
            return ret ?? -1;
        }
        #endregion

        #region 品种合约类型初始化完成
        private Action<CodeInfoInit> codeInfoInitHandlers;
        public event Action<CodeInfoInit> CodeInfoInitNotify
        {
            add { codeInfoInitHandlers += value; }
            remove { codeInfoInitHandlers -= value; }
        }
        /// <summary>
        /// Lets other code raise CodeInfoInitNotify once a group of product/contract type data has
        /// been loaded.
        /// </summary>
        internal void CodeInfoInitInvoke(CodeInfoInit codeInfoInit)
        {
            codeInfoInitHandlers?.Invoke(codeInfoInit);
        }

        /// <summary>
        /// 检查品种合约类型信息是否全部初始化完成
        /// </summary>
        public bool IsCodeInfoInit
        {
            get
            {
                // Computed fresh on every read from the current state held by PublicDataService,
                // not cached.
                return CodeInfoInitEx.CodeInfoInitCheck(PublicDataService.GetInstance().CodeInfoState);
            }
        }
        #endregion

        #region 交易所状态信息
        /// <summary>
        /// 交易所状态改变
        /// </summary>
        public event Action<RspExchangeStatus> ExchangeStatusNotify
        {
            add { exchangeStatusDelegate += value; }
            remove { exchangeStatusDelegate -= value; }
        }
        internal void OnExchangeStatus(RspExchangeStatus rsp)
        {
            // A null response, or one without an exchange type, is logged as an error and not
            // raised. Subscribers can therefore rely on both being set.
            if (rsp == null)
            {
                NLogger.LogBusiError("RspExchangeStatus is Null", "OnRspExchangeStatusChangeNotify");
                return;
            }
            if (rsp.ExchangeType == null)
            {
                NLogger.LogBusiError("UserBase is Null || or RspExchange's ExchangeType is Null", "OnRspExchangeStatusChangeNotify");
                return;
            }
            // An EnTradeFlag of '1' selects the trade-channel text. Any other value selects the
            // no-trade-channel text.
            NLogger.LogBusiBasic(
                string.Format(
                "交易所状态发生改变通知:\r\n交易所:[{0}] 状态为:[{1}]\r\n行情类型为:[{2}] 接入途径:{3}",
                new string[] {
                    rsp.ExchangeType.GetExchangeTypeAbbrName(),
                    rsp.ExchStatus.GetExchangeStatus(),
                    rsp.ExchangeType.GetHqTypeName(rsp.CodeType),
                    rsp.EnTradeFlag=='1'? ResourceUtility.LoadString(StringResourceKeys.STR_sb_TradeThread): ResourceUtility.LoadString(StringResourceKeys.STR_sb_NoTradeThread)}
                ),
                "OnRspExchangeStatusChangeNotify"
            );

            exchangeStatusDelegate?.Invoke(rsp);
        }
        #endregion

        #region CMD通讯连接状态
        public event Action<ConnectStatus> CmdConnectStatusNotify
        {
            add { connectStatusDelegate += value; }
            remove { connectStatusDelegate -= value; }
        }
        internal void OnConnectStatus(ConnectStatus connectStatus)
        {
            // Passed straight through to CmdConnectStatusNotify subscribers with no filtering.
            connectStatusDelegate?.Invoke(connectStatus);
        }
        #endregion

        #region 数据初始化完成
        /// <summary>
        /// 数据初始化完成
        /// </summary>
        public event Action<UserBase> DataInitedNotify
        {
            add { dataInitedNotify += value; }
            remove { dataInitedNotify -= value; }
        }
        internal void OnDataInited(UserBase user)
        {
            // Raises DataInitedNotify for the given user, and null is passed on as is.
            dataInitedNotify?.Invoke(user);
        }

        #endregion

        #region 实时委托回报
        /// <summary>
        /// 实时委托回报
        /// </summary>
        public event Action<RspQryOrder> RspOrderNotify
        {
            add { orderNotify += value; }
            remove { orderNotify -= value; }
        }
        internal void OnOrder(RspQryOrder rspOrder)
        {
            // Forwards each live order response unchanged to RspOrderNotify subscribers.
            orderNotify?.Invoke(rspOrder);
        }
        #endregion

        #region 实时成交回报

        /// <summary>
        /// 实时成交回报
        /// </summary>
        public event Action<RspQryBusiness> RspFillNofity
        {
            add { fillNotify += value; }
            remove { fillNotify -= value; }
        }
        internal void OnFill(RspQryBusiness rspBusiness)
        {
            // Forwards each live fill response unchanged to RspFillNofity subscribers.
            fillNotify?.Invoke(rspBusiness);
        }
        #endregion

        #region 速行行权数据请求
        public int QryExercise(ReqExpireSerialQry req, UserBase user)
        {
            if (user != null)
            {
                // With a given user, one request is sent and the API's result is returned, or -1
                // when no API is found. No operator substitution is done here.
                var ret = ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryExercise(req, (rsp, isLast) =>
                {
                    SetSpeedExerciseField(rsp);
                });
                return ret ?? -1;
            }
            else
            {
                // With a null user, the request goes out to every user from GetAllUsers. The
                // per-user results are discarded and 0 is always returned.
                var etu = GetAllUsers();
                foreach (var item in etu)
                {
                    ClientTradeApiMgr.GetIntance().TradeApi(item)?.ReqQryExercise(req, (rsp, isLast) =>
                    {
                        SetSpeedExerciseField(rsp);
                    });
                }

                return 0;
            }

        }

        private Action<RspExpireSerialQry, bool, bool> expireSerialQryHandlers;
        /// <summary>
        /// The first bool marks data that came from the user's selection on the interface. The
        /// second marks a query started by a manual click.
        /// </summary>
        public event Action<RspExpireSerialQry, bool/*数据是否来自于界面上用户选择的*/, bool/*是否手动点击查询*/> SpeedExerciseFieldNotify
        {
            add { expireSerialQryHandlers += value; }
            remove { expireSerialQryHandlers -= value; }
        }
        public void SetSpeedExerciseField(RspExpireSerialQry qry)
        {
            // Every response reaching here is flagged as user-selected (true) and not manually
            // queried (false). This holds whichever path in QryExercise sent the request.
            expireSerialQryHandlers?.Invoke(qry, true, false);
        }
        #endregion
    }
}
