/*
 * Sends client requests (command-order queries, swap actions, swap queries, swap cancels and
 * combined-instrument actions) to either a command API or a per-user trade API, both taken from
 * singleton managers. Each request hands the API a Raise callback, so responses come back through
 * this class. When GetOprUsers returns an operator user, that user replaces the one passed in.
 * Command-channel callbacks and client notices reach subscribers through custom event accessors
 * over delegate fields. Notices are also stored in, read from and refreshed through the shared
 * ClientNoticeCache.
 */
using Prironor.Api.CmdApi.Api;
using Prironor.Api.CmdApi.Mgr;
using Prironor.Api.TradeApi.Mgr;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using System;
using System.Runtime.CompilerServices;
using Prironor.DataModel.Request;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 客户端服务
    /// </summary>
    public partial class ClientService
    {
        #region 行情、交易服务
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReqQryTradeCmdOrder(ReqQryTradeCmdOrderFeild req)
        {
            ClientCmdApi api = ClientCmdApiMgr.GetIntance().GetCmdApi();
            // Returns -1 when the manager has no command API. Otherwise it returns the API's own
            // result, with RaiseTradeCmdOrder passed as the callback for the query results.
            return api?.ReqQryTradeCmdOrder(req, RaiseTradeCmdOrder) ?? -1;
        }
        #endregion


        #region  汇率

        /// <summary>
        /// Subscribing or unsubscribing only combines into or removes from SwapActionHandler.
        /// Removing a handler that was never added leaves the delegate unchanged.
        /// </summary>
        public event Action<RspSwapAction> RspSwapActionNotify
        {
            add { SwapActionHandler += value; }
            remove { SwapActionHandler -= value; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReqSwapAction(ReqSwapAction req, UserBase user)
        {
            // A null caller user ends the request before any lookup, even when an operator user
            // exists that would have replaced it below.
            if (user is null) return;
            var _user = this.GetOprUsers();
            // An operator user takes precedence, so the trade API is chosen for the operator
            // rather than for the caller.
            if (_user != null) user = _user;
            var tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            // If no trade API exists for the resolved user, the request is dropped and the caller
            // gets no indication.
            tradeApi?.ReqSwapAction(req, RaiseSwapAction);
        }

        public event Action<RspSwapQry> RspSwapQryNotify
        {
            add { SwapQryHandler += value; }
            remove { SwapQryHandler -= value; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReqSwapQry(ReqSwapQry req, UserBase user)
        {
            if (user is null) return;
            var _user = this.GetOprUsers();
            if (_user != null) user = _user;
            var tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            tradeApi?.ReqSwapQry(req, RaiseSwapQry);
        }

        public event Action<RspSwapCancel> RspSwapCancelNotify
        {
            add { SwapCancelHandler += value; }
            remove { SwapCancelHandler -= value; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReqSwapCancel(RspSwapCancel req, UserBase user)
        {
            if (user is null) return;
            var _user = this.GetOprUsers();
            if (_user != null) user = _user;
            var tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            // As with the other swap requests, responses are delivered only through the callback,
            // because this method returns nothing.
            tradeApi?.ReqSwapCancel(req, RaiseSwapCancel);
        }
        #endregion



        #region 命令通道回调
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnCmd(TradeCmd pCmd)
        {
            // The null-conditional call reads the delegate once. With no subscribers the command
            // is discarded without error; otherwise subscribers run in the order they were added.
            rtnCmdHandler?.Invoke(pCmd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnCmdConnected(ConnectStatus info)
        {
            cmdConnectedHandler?.Invoke(info);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRtnCmdOrder(TradeCmdOrder pCmdOrder)
        {
            rtnCmdOrderHandler?.Invoke(pCmdOrder);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClientCmdApi GetCmdApi()
        {
            // Looks the API up from the singleton on every call instead of keeping a reference, so
            // callers see whatever API the manager currently holds.
            return ClientCmdApiMgr.GetIntance().GetCmdApi();
        }

        /// <summary>
        /// Backing delegate for RspTradeCmdInsertNotify. Each subscriber receives a TradeCmd
        /// together with an int and a bool.
        /// </summary>
        private Action<TradeCmd, int, bool> tradeCmdInsertHandlers;
        public event Action<TradeCmd, int, bool> RspTradeCmdInsertNotify
        {
            add { tradeCmdInsertHandlers += value; }
            remove { tradeCmdInsertHandlers -= value; }
        }
        public event Action<RspActionTradeCmdFeild> RspActionTradeCmdNotify
        {
            add { ActionTradeCmdHandler += value; }
            remove { ActionTradeCmdHandler -= value; }
        }
        public event Action<RspCmdStatusActionField> RspCmdStatusActionNotify
        {
            add { CmdStatusActionHandler += value; }
            remove { CmdStatusActionHandler -= value; }
        }
        public event Action<TradeCmd> RspQryTradeCmdNotify
        {
            add { TradeCmdHandler += value; }
            remove { TradeCmdHandler -= value; }
        }
        public event Action<TradeCmdOrder> RspQryTradeCmdOrderNotify
        {
            add { TradeCmdOrderHandler += value; }
            remove { TradeCmdOrderHandler -= value; }
        }
        public event Action<TradeCmd> RtnCmdNotify
        {
            add { rtnCmdHandler += value; }
            remove { rtnCmdHandler -= value; }
        }
        public event Action<TradeCmdOrder> RtnCmdOrderNotify
        {
            add { rtnCmdOrderHandler += value; }
            remove { rtnCmdOrderHandler -= value; }
        }
        public event Action<ConnectStatus> CmdConnected
        {
            add { cmdConnectedHandler += value; }
            remove { cmdConnectedHandler -= value; }
        }
        #endregion

        #region 客户端通知
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Collections.Generic.List<RspClientNotice> GetClientNotice(UserBase user)
        {
            // Only reads the shared cache. QryClientNotice is what refreshes it, so data may be
            // stale if no refresh has happened for this user.
            var data = ClientNotices.ClientNoticeCache.GetInstance()
                .GetNotices(user);
            return data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void QryClientNotice(ReqClientNotice req)
        {
            var _user = this.GetOprUsers();
            // With an operator user, only that user's notices are refreshed, and the early return
            // skips the loop over all users.
            if (_user != null)
            {
                ClientNotices.ClientNoticeCache.GetInstance().RefreshNotices(_user);
                return;
            }
            var users = this.GetAllUsers();
            // Without an operator user, each user from GetAllUsers is refreshed in turn through
            // the same singleton cache.
            foreach (var item in users)
            {
                ClientNotices.ClientNoticeCache.GetInstance().RefreshNotices(item);
            }

        }


        public event Action<RspClientNotice> RspClientNoticeNotify
        {
            add { clientNoticeDelegate += value; }
            remove { clientNoticeDelegate -= value; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseClientNotice(RspClientNotice notice)
        {
            // Raises only RspClientNoticeNotify and leaves the cache untouched, unlike
            // StoreAndRaiseNotice.
            clientNoticeDelegate?.Invoke(notice);
        }



        public event System.Action<RspClientNotice> RtnNoticeNotify
        {
            add { clientNoticeAltDelegate += value; }
            remove { clientNoticeAltDelegate -= value; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StoreAndRaiseNotice(RspClientNotice notice, UserBase user)
        {
            // The notice is cached before subscribers run, so a RtnNoticeNotify handler that calls
            // GetClientNotice does so after the add has completed.
            ClientNotices.ClientNoticeCache.GetInstance().AddNotice(user, notice);
            clientNoticeAltDelegate?.Invoke(notice);
        }
        #endregion



        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReqCombActionInstrument(ReqCombActionInstrumentField req, UserBase user)
        {
            var _user = this.GetOprUsers();
            if (_user != null) user = _user;
            var tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            // Unlike the swap requests, there is no null check on the user here. A -1 result means
            // no trade API was found for the resolved user, and RaiseQryCombActionInstrument
            // receives the response.
            return tradeApi?.ReqCombActionInstrument(req, RaiseQryCombActionInstrument) ?? -1;
        }



    }//end class
}//end namespace
