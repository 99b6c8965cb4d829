/*
 * Forwards history queries (trader info, fund transfers, orders, trades, journal), bill queries
 * and confirmations, and current order and trade queries to per-user trade API objects or
 * singleton managers, and relays their responses to subscribers through multicast delegates
 * exposed as events. Most request methods replace the passed user with the operating user from
 * UserLoginMgr when one exists, then ask ClientTradeApiMgr for that user's trade API, returning -1
 * when none is found. Response handlers and the internal Raise methods invoke the backing
 * delegates. The user-lookup helpers choose between sub-users, filtered users or a trader's fund
 * accounts based on the login manager's BusiType.
 */
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core.Services.Detail;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 客户端业务服务类
    /// </summary>
    public partial class ClientService
    {
        #region Public属性

        #region 移除登录信息
        /// <summary>
        /// 移除登录信息
        /// </summary>
        public void RemoveLoginInfo()
        {
            // Clears the login manager's users and the cached funds; after this, GetOprUsers and
            // the lookup helpers see only what UserLoginMgr still holds.
            UserLoginMgr.GetInstance().ClearAllData();
            FundsService.GetInstance().ClearFunds();
        }
        #endregion
        #region 查询交易员信息
        public int ReqQryDictaterInfo(ReqDictaterInfo req, UserBase user, Action<RspDictaterInfo> callBack)
        {
            // A null user ends the request with -1 before any trade API lookup.
            if (user == null)
            {
                return -1;
            }
            // When an operating user is logged in, it overrides the passed user, so the request
            // goes through that user's trade API.
            var oprUser = GetOprUsers();
            if (oprUser != null)
            {
                user = oprUser;
            }
            var tI = ClientTradeApiMgr.GetIntance().TradeApi(user);
            // Returns -1 when no trade API exists for the user; otherwise returns the API's own
            // result, and a null callBack simply drops the response.
            return tI == null ? -1 : tI.ReqQryDictaterInfo(req, (rsp) =>
            {
                callBack?.Invoke(rsp);
            });
        }
        public int ReqQryDictaterInfo(ReqDictaterInfo req, UserBase user)
        {
            // The delegate value is passed at call time, so handlers added to
            // RspDictaterInfoNotify after this call do not receive this response, because +=
            // creates a new delegate.
            return ReqQryDictaterInfo(req, user, dictaterInfoCallback);
        }
        /// <summary>
        /// 查询交易员返回
        /// </summary>
        public event Action<RspDictaterInfo> RspDictaterInfoNotify
        {
            // The accessors only combine handlers into the backing field that ReqQryDictaterInfo
            // passes as its callback.
            add { dictaterInfoCallback += value; }
            remove { dictaterInfoCallback -= value; }
        }
        #endregion
        /// <summary>
        /// 历史资金查询
        /// </summary>
        public int ReqHisTransfer(ReqHisTransferQry req, UserBase user)
        {
            // Uses the passed user as given, without the operating-user substitution applied by
            // the other history queries.
            var tI = ClientTradeApiMgr.GetIntance().TradeApi(user);
            // Responses go to HandleHisTransfer, and RaiseHisTransferNotify is what reaches
            // RspHisTransferNotify subscribers.
            return tI == null ? -1 : tI.QryHisTransfer(req, HandleHisTransfer);
        }
        public event Action<RspHisTransfer> RspHisTransferNotify
        {
            add { hisTransferCallback += value; }
            remove { hisTransferCallback -= value; }
        }
        internal void RaiseHisTransferNotify(RspHisTransfer obj)
        {
            hisTransferCallback?.Invoke(obj);
        }
        /// <summary>
        /// 历史委托查询
        /// </summary>
        public int ReqHisOrder(ReqHisOrderField req, UserBase user)
        {
            // Fields are filled from the passed user before substitution, so the fund account and
            // broker describe that user even when the API belongs to the operating user; TraderId
            // is null when TraderInfo is null.
            req.TraderId = this.TraderInfo?.TraderID;
            req.AccessPlatType = user.AccessPlatType;
            req.FundAccount = user.AccountID;
            req.BrokerId = user.BrokerID;

            var oprUser = GetOprUsers();
            if (oprUser != null)
            {
                user = oprUser;
            }
            var tI = ClientTradeApiMgr.GetIntance().TradeApi(user);
            // Returns -1 when no API is found; responses go to HandleHisOrder.
            return tI == null ? -1 : tI.QryHisOrder(req, HandleHisOrder);
        }
        /// <summary>
        /// 历史委托回调
        /// </summary>
        public event Action<RspHisOrder> RspHisOrderNotify
        {
            add { hisOrderCallback += value; }
            remove { hisOrderCallback -= value; }
        }
        internal void RaiseHisOrderNotify(RspHisOrder arg1)
        {
            // Raised from outside the subscription path; a null delegate means no subscribers, so
            // nothing happens.
            hisOrderCallback?.Invoke(arg1);
        }
        /// <summary>
        /// 历史成交查询
        /// </summary>
        public int ReqHisTrade(ReqHisTradeField req, UserBase user)
        {
            // Unlike ReqHisOrder, this query checks for a null user before reading its fields.
            if (user == null)
            {
                return -1;
            }
            // As in ReqHisOrder, the request carries the passed user's account, platform and
            // broker, while the API is chosen for the operating user if one exists.
            req.TraderId = this.TraderInfo?.TraderID;
            req.AccessPlatType = user.AccessPlatType;
            req.FundAccount = user.AccountID;
            req.BrokerId = user.BrokerID;

            var oprUser = GetOprUsers();
            if (oprUser != null)
            {
                user = oprUser;
            }
            var tI = ClientTradeApiMgr.GetIntance().TradeApi(user);
            return tI == null ? -1 : tI.QryHisTrade(req, HandleHisTrade);
        }
        public event Action<RspHisTrade> RspHisTradeNotify
        {
            add { hisTradeCallback += value; }
            remove { hisTradeCallback -= value; }
        }
        internal void RaiseHisTradeNotify(RspHisTrade arg1)
        {
            hisTradeCallback?.Invoke(arg1);
        }
        /// <summary>
        /// Every response is forwarded regardless of isLast, so subscribers receive each partial
        /// response without being told which one is final.
        /// </summary>
        private void HandleHisTrade(RspHisTrade rsp, bool isLast)
        {
            RaiseHisTradeNotify(rsp);
        }

        public event Action<RspFutuHisjourQry> QryFutuHisjourNotify
        {
            add { futuHisjourQryCallback += value; }
            remove { futuHisjourQryCallback -= value; }
        }
        public int ReqFutuHisjourQry(ReqHisjourQry req, UserBase user)
        {
            // The fund account comes from the passed user, while the ?? picks the operating user's
            // API when one exists, the same substitution written in one line.
            req.FundAccount = user.AccountID;
            var tI = ClientTradeApiMgr.GetIntance().TradeApi(GetOprUsers() ?? user);
            return tI == null ? -1 : tI.ReqHisjourQry(req, HandleFutuHisjourQry);
        }

        #endregion

        #region Public 账单确认

        /// <summary>
        /// 账单确认-查询账单
        /// </summary>
        public void ReqBillInfoQry(ReqBillInfoQry req, UserBase user)
        {
            // Bill text responses are not returned here; they reach RspStrBillInfoNotify
            // subscribers when SetRspStrBillInfoNotify is called.
            BillQryMgr.GetInstace().ReqBillInfoQry(req, user);
        }

        /// <summary>
        /// 账单回复(字符串数据)
        /// </summary>
        public event Action<string> RspStrBillInfoNotify
        {
            add { billInfoTextCallback += value; }
            remove { billInfoTextCallback -= value; }
        }
        public void SetRspStrBillInfoNotify(string info)
        {
            // Pushes raw bill text to subscribers; with no subscribers the text is discarded.
            billInfoTextCallback?.Invoke(info);
        }


        /// <summary>
        /// 账户确认
        /// </summary>
        public void ReqBillInfoConfirm(ReqBillInfoConfirm req, UserBase user)
        {
            // A null user ends the confirmation silently, since this method returns nothing.
            if (user == null)
            {
                return;
            }
            var tI = ClientTradeApiMgr.GetIntance().TradeApi(user);
            // Without a trade API nothing is sent and no notification follows; the callback
            // ignores isOver and pairs each response with the passed user, so subscribers can tell
            // which account confirmed.
            tI?.ReqBillInfoConfirm(req, (rsp, isOver) =>
            {
                billInfoConfirmCallback?.Invoke(rsp, user);
            });
        }
        /// <summary>
        /// 返回账户确认
        /// </summary>
        public event Action<RspBillInfoConfirm, UserBase> RspBillInfoConfirmNotify
        {
            add { billInfoConfirmCallback += value; }
            remove { billInfoConfirmCallback -= value; }
        }



        /// <summary>
        /// 获取账单集合
        /// </summary>
        public List<RspBillInfoQry> GetBillInfos()
        {
            // Returns whatever list the bill manager creates; it does not read bill responses.
            return BillQryMgr.GetInstace().CreateEmptyBillList();
        }

        #endregion

        #region 系统登录信息
        /// <summary>
        /// 查询当前操作的用户
        /// </summary>
        public UserBase GetOprUsers()
        {
            // The presence of this user decides whether queries run for one account or, in
            // QryOrder and QryBusiness, for every account from GetAllUsers.
            return UserLoginMgr.GetInstance().GetFirstUser();
        }
        /// <summary>
        /// 专门查询Cmd的用户信息
        /// </summary>
        public UserBase GetCmdUsers()
        {
            // Returns the login manager's primary user, which may differ from the operating user
            // returned by GetOprUsers.
            return UserLoginMgr.GetInstance().GetPrimaryUser();
        }
        /// <summary>
        /// 获取所有登录的信息
        /// </summary>
        public List<UserBase> GetAllLoginUser()
        {
            return UserLoginMgr.GetInstance().GetAllUsers();
        }
        /// <summary>
        /// 获取账户信息
        /// </summary>
        public List<UserBase> GetAllUsers()
        {
            // For HKMarket with a trader ID such as "T01", only that trader's fund accounts are
            // returned; a null or blank trader ID falls back to all sub-users; any other BusiType
            // returns the filtered users.
            if (UserLoginMgr.GetInstance().BusiType == BusiType.HKMarket)
            {
                if (TraderInfo != null && !string.IsNullOrWhiteSpace(TraderInfo.TraderID))
                {
                    return UserLoginMgr.GetInstance().GetFundAccountsByTraderID(TraderInfo.TraderID);
                }
                return UserLoginMgr.GetInstance().GetSubUsers();
            }

            return UserLoginMgr.GetInstance().GetFilteredUsers();
        }
        /// <summary>
        /// 获取账户信息
        /// </summary>
        public List<UserBase> GetSysAllUsers()
        {
            // Same split as GetAllUsers but without the trader filter, so HKMarket always yields
            // all sub-users.
            if (UserLoginMgr.GetInstance().BusiType == BusiType.HKMarket)
            {
                return UserLoginMgr.GetInstance().GetSubUsers();
            }
            else
            {
                return UserLoginMgr.GetInstance().GetFilteredUsers();
            }
        }
        public List<UserBase> GetUserBasesByBusiType(BusiType type)
        {
            // Passing null as the account returns every user of the given BusiType.
            return UserLoginMgr.GetInstance().GetUsersByBusiTypeAndAccount(type, null);
        }
        /// <summary>
        /// 根据通道获取指定账户
        /// </summary>
        public UserBase GetUserBaseByBusiType(BusiType type, string user = "")
        {
            // When a user is given, the first check returns CurUserBase only if both account and
            // type match. Without a user, the second check returns CurUserBase for any matching
            // type.
            if (!string.IsNullOrWhiteSpace(user) && CurUserBase != null && user == CurUserBase.AccountID && CurUserBase.BusiType == type)
            {
                return CurUserBase;
            }
            if (string.IsNullOrWhiteSpace(user) && CurUserBase != null && CurUserBase.BusiType == type)
            {
                return CurUserBase;
            }
            // Falls back to the login manager, returning null when no user matches the type and
            // account.
            return UserLoginMgr.GetInstance().GetUsersByBusiTypeAndAccount(type, user).FirstOrDefault();
        }
        public UserBase GetUserBaseByStrAcount(string fundAccount, string brokerID = "", char accessPlatType = '\0')
        {
            // Formatting turns a null account into an empty string; the match is made by AccountID
            // only, against GetSysAllUsers.
            string act = string.Format("{0}", fundAccount);
            return GetSysAllUsers().FirstOrDefault(p => p.AccountID == act);
        }
        /// <summary>
        /// 单个账户专用
        /// </summary>
        public UserBase GetUserBase()
        {
            // Returns the first filtered user, or null when there is none.
            return UserLoginMgr.GetInstance().GetFilteredUsers().FirstOrDefault();
        }
        #endregion
        #region Public 委托单
        /// <summary>
        /// 查询委托单
        /// </summary>
        public void QryOrder(ReqQryField req, UserBase user)
        {
            TradeOrderMgr.GetInstance().QueryUserOrders(req, user);
        }

        /// <summary>
        /// 查询委托单
        /// </summary>
        public void QryOrder(ReqQryField req)
        {
            // userInfo collects the queried account IDs for the debug log; in the operating-user
            // branch it is still empty, so it becomes that single ID.
            string userInfo = string.Empty;
            var oprUser = GetOprUsers();
            if (oprUser != null)
            {
                TradeOrderMgr.GetInstance().QueryUserOrders(req, oprUser);
                if (string.IsNullOrWhiteSpace(userInfo))
                {
                    userInfo = oprUser.AccountID;
                }
                else
                {
                    userInfo += "," + oprUser.AccountID;
                }
            }
            else
            {
                // With no operating user, each account from GetAllUsers is queried in turn;
                // accounts A and B give the log text "A,B", and an empty list gives an empty log
                // suffix.
                var users = GetAllUsers();
                foreach (var item in users)
                {
                    TradeOrderMgr.GetInstance().QueryUserOrders(req, item);
                    if (string.IsNullOrWhiteSpace(userInfo))
                    {
                        userInfo = item.AccountID;
                    }
                    else
                    {
                        userInfo += "," + item.AccountID;
                    }
                }
            }
            NLogger.LogSysDebug("查询委托：" + userInfo, "");
        }


        /// <summary>
        /// 委托单更新
        /// </summary>
        public event Action<RspQryOrder> OrderNotify
        {
            add { orderCallback += value; }
            remove { orderCallback -= value; }
        }
        internal void RaiseOrderNotify(RspQryOrder req)
        {
            orderCallback?.Invoke(req);
        }

        /// <summary>
        /// 获取所有委托单
        /// </summary>
        public List<RspQryOrder> GetAllOrders(string traderID = "")
        {
            if (string.IsNullOrWhiteSpace(traderID))
            {
                // A null or blank traderID returns the manager's full order list.
                return TradeOrderMgr.GetInstance().GetOrderArray;
            }
            return TradeOrderMgr.GetInstance().GetOrderArrayByTraderID(traderID);
        }
        /// <summary>
        /// 获取指用户名下的委托列表
        /// </summary>
        public List<RspQryOrder> GetOrderByUserBase(UserBase info, string traderID = "")
        {
            if (string.IsNullOrWhiteSpace(traderID))
            {
                return TradeOrderMgr.GetInstance().GetOrderArrayByUserInfo(info);
            }
            // With a trader ID, orders are narrowed to both that trader and the given account.
            return TradeOrderMgr.GetInstance().GetOrderArrayByTraderIDFundAccout(traderID, info);
        }
        /// <summary>
        /// 委托单号和账户查询
        /// </summary>
        public RspQryOrder GetOrderByUserBaseAndNo(UserBase info, string entrustno)
        {
            // int.Parse throws on a null, non-numeric or out-of-range entrust number instead of
            // returning null.
            return TradeOrderMgr.GetInstance().GetOrderByUserInfoAndNO(info, int.Parse(entrustno));
        }

        #endregion


        #region Public 成交单 
        /// <summary>
        /// 查询成交单
        /// </summary>
        public void QryBusiness(ReqQryField req)
        {
            // Mirrors QryOrder but calls QueryOrdersForUser for each account and logs under the
            // trade query label.
            string userInfo = string.Empty;
            var oprUser = GetOprUsers();
            if (oprUser != null)
            {
                TradeOrderMgr.GetInstance().QueryOrdersForUser(req, oprUser);
                if (string.IsNullOrWhiteSpace(userInfo))
                {
                    userInfo = oprUser.AccountID;
                }
                else
                {
                    userInfo += "," + oprUser.AccountID;
                }
            }
            else
            {
                // As in QryOrder, every account from GetAllUsers is queried only when no operating
                // user is logged in.
                var users = GetAllUsers();
                foreach (var item in users)
                {
                    TradeOrderMgr.GetInstance().QueryOrdersForUser(req, item);
                    if (string.IsNullOrWhiteSpace(userInfo))
                    {
                        userInfo = item.AccountID;
                    }
                    else
                    {
                        userInfo += "," + item.AccountID;
                    }
                }
            }
            NLogger.LogSysDebug("查询成交：" + userInfo, "");
        }
        #endregion


    }


}
