/*
 * Acts as the client-facing entry point for trade records, holdings, holding details, custom quote
 * pages and order entry. Most methods pass the work to singleton managers, such as TradeOrderMgr,
 * HoldsMgr, HoldsDetailMgr, SelfHQMgr, TradeCalcService and EntrustMgr, and return their results
 * unchanged. Each public event stores its handlers in a delegate field, and the matching internal
 * On* method raises it. The order path runs inside Entrust under a lock. It gets an order
 * reference, clones the request, recalculates the open/close flag through GetAutoClosePosition,
 * pre-freezes funds through OrderPreFrozen, and then submits the clone. Whenever GetOprUsers
 * returns an account, that combined account replaces the passed user for reference numbering,
 * session, calculation and submission.
 */
using Prironor.Business.Calc.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Utilities;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.Log;
using Prironor.Persistence;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 客户端接口
    /// </summary>
    public partial class ClientService
    {
        /// <summary>
        /// 流水项刷新通知
        /// </summary>
        public event Action<RspQryBusiness> TradeNotify
        {
            // Subscriptions go into qryBusinessDelegate, so handlers added here are the ones
            // OnTradeNotify invokes.
            add { qryBusinessDelegate += value; }
            remove { qryBusinessDelegate -= value; }
        }

        /// <summary>
        /// 查询成交流水
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void QryBusiness(ReqQryField req, UserBase user)
        {
            // Nothing is returned to the caller; the query is handed to TradeOrderMgr with the
            // given request and user.
            TradeOrderMgr.GetInstance().QueryOrdersForUser(req, user);
        }

        /// <summary>
        /// 成交流水回调
        /// </summary>
        /// <param name="tradeOrder"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnTradeNotify(RspQryBusiness tradeOrder)
        {
            // With no subscribers the null-conditional call skips the invocation, so the record is
            // dropped without error.
            qryBusinessDelegate?.Invoke(tradeOrder);
        }

        /// <summary>
        /// 获取成交流水数组
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<RspQryBusiness> GetAllTrades(string traderID = "")
        {
            // A null, empty or whitespace-only traderID selects the unfiltered list; any other
            // value filters by that trader.
            if (string.IsNullOrWhiteSpace(traderID))
            {
                return TradeOrderMgr.GetInstance().GetTradeArray;
            }
            else
            {
                return TradeOrderMgr.GetInstance().GetTradeArrayByTraderID(traderID);
            }
        }

        /// <summary>
        /// 根据用户信息获取成交流水
        /// </summary>
        /// <param name="info"></param>
        /// <param name="tradeID"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<RspQryBusiness> GetBusByUserBase(UserBase info, string tradeID = "")
        {
            // Despite its name, tradeID is used as a trader filter here; when it is blank, only
            // the user's records are returned.
            if (string.IsNullOrWhiteSpace(tradeID))
            {
                return TradeOrderMgr.GetInstance().GetTradeArrayByUserInfo(info);
            }
            else
            {
                return TradeOrderMgr.GetInstance().GetTradeArrayByTraderIDFundAccunt(tradeID,info);
            }
        }

        /// <summary>
        /// 获取成交流水 订单编号集合
        /// </summary>
        /// <param name="info"></param>
        /// <param name="businessid"></param>
        /// <param name="entrustbs"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RspQryBusiness GetBusByUserBaseAndId(UserBase info, string businessid,char entrustbs)
        {
            // The lookup uses user, businessid and entrustbs together; TradeOrderMgr decides the
            // result when nothing matches.
            return TradeOrderMgr.GetInstance().GetTradeByUserInfoAndNO(info, businessid, entrustbs);
        }

        /// <summary>
        /// 查询持仓
        /// </summary>
        /// <param name="req"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void QryHold(ReqQryField req)
        {
            // fundaccunts only collects account IDs for the debug log at the end; it has no effect
            // on which queries are sent.
            string fundaccunts = string.Empty;
            // A non-null operating user limits the query to that one account; otherwise every user
            // from GetAllUsers is queried in turn.
            var user = GetOprUsers();
            if (user != null)
            {
                HoldsMgr.GetInstance().QueryHolds(req, user);
                if (string.IsNullOrWhiteSpace(fundaccunts))
                {
                    fundaccunts = user.AccountID;
                }
                else
                {
                    fundaccunts = fundaccunts + "," + user.AccountID;
                }
            }
            else
            {
                //全部查询
                var userlist = GetAllUsers();
                // An empty user list sends no query, and the log line then shows an empty account
                // list.
                foreach (var item in userlist)
                {
                    HoldsMgr.GetInstance().QueryHolds(req, item);
                    // Builds a comma-separated list, so users with accounts A1, B2 and C3 produce
                    // "A1,B2,C3".
                    if (string.IsNullOrWhiteSpace(fundaccunts))
                    {
                        fundaccunts = item.AccountID;
                    }
                    else
                    {
                        fundaccunts = fundaccunts + "," + item.AccountID;
                    }
                }
            }
            // Logging happens after every query has been handed to HoldsMgr, not after any results
            // have come back.
            NLogger.LogSysDebug("查询持仓,请求账号：" + fundaccunts);
        }

        /// <summary>
        /// 查询持仓
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QryHold(ReqQryField req, UserBase user)
        {
            // Unlike the overload without a user, this one returns the manager's integer result so
            // the caller can check it.
            return HoldsMgr.GetInstance().QueryHolds(req, user);
        }

        /// <summary>
        /// 持仓回调接口
        /// </summary>
        public event Action<RspQryHold> RspQryHoldNotify
        {
            // Handlers go into qryHoldDelegate, which OnRspQryHold invokes for each holding
            // record.
            add { qryHoldDelegate += value; }
            remove { qryHoldDelegate -= value; }
        }

        /// <summary>
        /// 持仓查询回调
        /// </summary>
        /// <param name="info"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnRspQryHold(RspQryHold info)
        {
            // Subscribers are notified before the code is added to the SelfHQMgr cache, so an
            // exception from a handler stops that cache step. The false argument is passed through
            // as given.
            qryHoldDelegate?.Invoke(info);
            //添加合约代码缓存库
            SelfHQMgr.GetInstance().AddCodeFromHold(info.EntrustCode, info.ExchangeType, false);
        }

        /// <summary>
        /// 策略持仓回调
        /// </summary>
        private Action<List<RspStrategyHold>> strategyHoldHandlers;
        /// <summary>
        /// Wraps the private strategyHoldHandlers field, which OnStrategyHold invokes with a whole
        /// list at once.
        /// </summary>
        public event Action<List<RspStrategyHold>> StrategyHoldNotify
        {
            add { strategyHoldHandlers += value; }
            remove { strategyHoldHandlers -= value; }
        }

        /// <summary>
        /// 策略持仓回调
        /// </summary>
        /// <param name="info"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnStrategyHold(List<RspStrategyHold> info)
        {
            // The list is passed to every handler as one object, so a handler that changes it
            // affects handlers that run later.
            strategyHoldHandlers?.Invoke(info);
        }

        /// <summary>
        /// 获取所有持仓合约信息
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<RspQryHold> GetAllHolds(string traderID = "")
        {
            // The same blank-means-all rule as GetAllTrades decides between all holdings and one
            // trader's holdings.
            if (string.IsNullOrWhiteSpace(traderID))
            {
                return HoldsMgr.GetInstance().GetAllHolds();
            }
            else
            {
                return HoldsMgr.GetInstance().GetHoldsByTrader(traderID);
            }
        }

        /// <summary>
        /// 根据订单信息返回持仓列表
        /// </summary>
        /// <param name="info"></param>
        /// <param name="traderID"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<RspQryHold> GetHoldByUserBase(UserBase info, string traderID = "")
        {
            // A blank traderID returns the user's holdings; otherwise the result is narrowed to
            // that trader within the user's account.
            if (string.IsNullOrWhiteSpace(traderID))
            {
                return HoldsMgr.GetInstance().GetHoldsByUser(info);
            }
            else
            {
                return HoldsMgr.GetInstance().GetHoldsByTraderAndUser(traderID,info);
            }
        }

        /// <summary>
        /// 根据订单信息返回内成持仓列表
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<RspQryHold> GetCoreHoldByUserBase(UserBase info)
        {
            // Unlike GetHoldByUserBase, this takes no trader filter and calls
            // HoldsMgr.GetUserHolds instead of GetHoldsByUser.
            return HoldsMgr.GetInstance().GetUserHolds(info);
        }

        /// <summary>
        /// 根据账号，合约代码，买卖方向获取持仓
        /// </summary>
        /// <param name="info"></param>
        /// <param name="code"></param>
        /// <param name="bs"></param>
        /// <param name="hedgetype">投保类型</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<RspQryHold> GetHoldByUserBaseAndCodeBs(UserBase info, string code, char bs, char hedgetype=' ')
        {
            // hedgetype defaults to a space character and is passed unchanged; HoldsMgr decides
            // how that default is matched.
            return HoldsMgr.GetInstance().GetHoldsByCode(info, code, bs, hedgetype);
        }

        /// <summary>
        /// 获取所有持仓明细
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<RspFutuQryHoldDetail> GetHoldDetailByUserBase(UserBase info, string traderID = "")
        {
            // A blank traderID selects all details for the user; otherwise details are filtered by
            // trader and fund account.
            if (string.IsNullOrWhiteSpace(traderID))
            {
                //通过用户账号获取持仓明细
                return HoldsDetailMgr.GetInstance().GetHoldDetailsByUser(info);
            }
            else
            {
                return HoldsDetailMgr.GetInstance().GetHoldDetailArrayByTraderIDFundAccout(traderID, info);
            }
        }

        #region 自选盒交互接口

        /// <summary>
        /// 获取自选盒自定义分页列表
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObservableCollection<UserCombPageModel> GetSelfHQPageList()
        {
            // The ObservableCollection type lets a bound view react to changes the manager makes
            // to the collection.
            return SelfHQMgr.GetInstance().GetSelfHQPageList();
        }

        /// <summary>
        /// 创建新的自选盒分页
        /// </summary>
        /// <param name="page"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateNewUserPage(UserCombPageModel page)
        {
            // Unlike AddSelfHQ, this does not raise SelfHqChanged.
            SelfHQMgr.GetInstance().CreateNewUserPage(page);
        }

        /// <summary>
        /// 删除用户DIY分页
        /// </summary>
        /// <param name="pageID"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteUserPage(long pageID)
        {
            // No SelfHqChanged notification is raised for a deleted page.
            SelfHQMgr.GetInstance().DeleteUserPage(pageID);
        }

        /// <summary>
        /// 添加自选行情
        /// </summary>
        /// <param name="hqinfo"></param>
        /// <param name="pageID"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddSelfHQ(SelfHqInfo hqinfo, long pageID)
        {
            // SelfHqChanged fires only when the manager reports success, and it carries the page
            // ID so listeners know which page to refresh.
            bool isAddSuccess = SelfHQMgr.GetInstance().AddSelfCode(hqinfo, pageID);
            if (isAddSuccess)
            {
                this.OnSelfHqChanged(pageID);
            }
            return isAddSuccess;
        }

        /// <summary>
        /// 导入自选盒代码
        /// </summary>
        /// <param name="hqinfos"></param>
        /// <param name="pageID"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddSelfHqList(List<SelfHqInfo> hqinfos, long pageID)
        {
            // The bulk import returns the manager's result but never raises SelfHqChanged, even on
            // success.
            bool isAddSuccess = SelfHQMgr.GetInstance().AddSelfHqList(hqinfos, pageID);
            return isAddSuccess;
        }

        /// <summary>
        /// 移除自选行情
        /// </summary>
        /// <param name="pageID"></param>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveSelfHQ(long pageID, string code, string exchange)
        {
            // A blank code or exchange returns at once without calling the manager, and the caller
            // gets no sign that nothing was removed.
            if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(exchange))
            {
                return;
            }
            // No SelfHqChanged event is raised after a removal.
            SelfHQMgr.GetInstance().RemoveCode(pageID, code, exchange);
        }
        
        /// <summary>
        /// 更新自选行情列表
        /// </summary>
        /// <param name="page"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateUserPageHQ(UserCombPageModel page)
        {
            SelfHQMgr.GetInstance().UpdateUserPageHQ(page);
        }

        /// <summary>
        /// 合约代码显示序号调整
        /// </summary>
        /// <param name="pageID"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateSelfHQDisplayIndex(long pageID, SelfHqInfo info)
        {
            // Returns the manager's success flag directly; no change event is raised.
            return SelfHQMgr.GetInstance().UpdateSelfHQDisplayIndex(pageID, info);
        }

        /// <summary>
        /// 更换合约代码
        /// </summary>
        /// <param name="pageID"></param>
        /// <param name="orgCode"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateCombPageHQCode(long pageID, string orgCode, SelfHqInfo info)
        {
            // orgCode identifies the entry being replaced on the page, and info supplies the new
            // one; no change event is raised.
            return SelfHQMgr.GetInstance().UpdateCombPageHQCode(pageID, orgCode, info);
        }

        /// <summary>
        /// 重命名当前自选盒名称
        /// </summary>
        /// <param name="newName"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateUserPageName(string newName, UserCombPageModel page)
        {
            // Returns the manager's result without raising SelfHqChanged.
            return SelfHQMgr.GetInstance().UpdateUserPageName(newName, page);
        }

        /// <summary>
        /// 自选盒修改回调
        /// </summary>
        public event Action<long> SelfHqChanged
        {
            // numberDelegate carries the affected page ID to subscribers.
            add { numberDelegate += value; }
            remove { numberDelegate -= value; }
        }

        /// <summary>
        /// 自选盒修改回调
        /// </summary>
        /// <param name="obj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnSelfHqChanged(long obj)
        {
            // Only AddSelfHQ in this code calls this, after a successful add.
            numberDelegate?.Invoke(obj);
        }


        #endregion

        /// <summary>
        /// 委托回报通知
        /// </summary>
        public event Action<RspEntrust> RspEntrustNotice
        {
            // entrustDelegate is shared by OnEntrustInserted and OnRspEntrustNotice, so
            // subscribers receive both kinds of report through one event.
            add { entrustDelegate += value; }
            remove { entrustDelegate -= value; }
        }

        /// <summary>
        /// 委托通知回调
        /// </summary>
        /// <param name="spRsp"></param>
        /// <param name="user"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnEntrustInserted(RspEntrust spRsp,UserBase user)
        {
            //冻结调整
            TradeCalcService.GetInstance().OnRspOrderInsert(GetOprUsers(), user, spRsp);
            // Subscribers are called only after TradeCalcService.OnRspOrderInsert has adjusted the
            // frozen amounts, so handlers see the adjusted state. The first argument passed to it
            // is GetOprUsers(), which may be null.
            entrustDelegate?.Invoke(spRsp);
        }

        /// <summary>
        /// 策略回报请求回调
        /// </summary>
        /// <param name="spRsp"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnRspEntrustNotice(RspEntrust spRsp)
        {
            // Unlike OnEntrustInserted, this only notifies and makes no frozen-amount adjustment.
            entrustDelegate?.Invoke(spRsp);
        }

        /// <summary>
        /// 预计算资金和计算保证金
        /// 报单 预冻结
        /// </summary>
        /// <param name="req"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int OrderPreFrozen(CalcOrderFrozen req, UserBase user=null)
        {
            //共享账户
            if (user==null)
            {
                // With no user given, the account is chosen from the instrument's business type
                // and the request's fund account.
                BusiType bustype = PublicDataService.GetInstance().GetCodeType(req.InstrumentID, req.ExchangeID);
                user = GetUserBaseByBusiType(bustype,req.FundAccount);
            }
            // -1 means no account could be resolved; any other return value comes from
            // TradeCalcService.
            if (user == null)
            {
                return -1;
            }
            //检测交易账户
            req.BrokerID = user.BrokerID;
            // The caller's request is changed in place: broker and fund account are overwritten
            // with the resolved user's values.
            req.FundAccount = user.AccountID;
            //合单
            var u = GetOprUsers();
            // When a combined account exists, the calculation runs against it even though the
            // request's account fields were just set from user.
            if (u!=null)
            {
                return TradeCalcService.GetInstance().OrderPreFrozen(u, req);
            }
            return TradeCalcService.GetInstance().OrderPreFrozen(user, req);
        }

        /// <summary>
        /// 预计算自动平仓
        /// </summary>
        /// <param name="req"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetAutoClosePosition(ref CalcAutoPositionInfo req, UserBase user = null)
        {
            //共享账户--合约可切换
            if (user == null)
            {
                // Uses the same account resolution as OrderPreFrozen, from business type and fund
                // account.
                BusiType bustype = PublicDataService.GetInstance().GetCodeType(req.InstrumentID, req.ExchangeID);
                user = GetUserBaseByBusiType(bustype, req.FundAccount);
            }
            if (user == null)
            {
                return -1;
            }
            // Overwrites whatever BrokerID and FundAccount the caller set; Entrust depends on this
            // behaviour when it passes a user.
            req.BrokerID = user.BrokerID;
            req.FundAccount = user.AccountID;

            //合单
            var u = GetOprUsers();
            if (u != null)
            {
                // The request is passed by ref so the calculation's changes reach the caller's
                // variable. Entrust reads OffsetFlag back from it afterwards.
                return TradeCalcService.GetInstance().GetAutoClosePosition(u, ref req);
            }
            return TradeCalcService.GetInstance().GetAutoClosePosition(user, ref req);
        }

        /// <summary>
        /// Resolves the account the same way as the ref overload, but takes the request by value
        /// and hands an extra list to TradeCalcService along with it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetAutoClosePosition(CalcAutoPositionInfo req, List<CalcAutoPositionInfo> autoPositionList, UserBase user = null)
        {
            //共享账户
            if (user == null)
            {
                BusiType bustype = PublicDataService.GetInstance().GetCodeType(req.InstrumentID, req.ExchangeID);
                user = GetUserBaseByBusiType(bustype, req.FundAccount);
            }
            if (user == null)
            {
                return -1;
            }
            //检测交易账户
            req.BrokerID = user.BrokerID;
            req.FundAccount = user.AccountID;

            // As in the other calculation paths, a combined account takes priority over the
            // resolved user.
            var u = GetOprUsers();
            if (u != null)
            {
                return TradeCalcService.GetInstance().GetAutoClosePosition(u, req, autoPositionList);
            }
            return TradeCalcService.GetInstance().GetAutoClosePosition(user, req, autoPositionList);
        }

        /// <summary>
        /// Sends the order through a named algorithm when PublicDataService finds one; otherwise it
        /// falls back to a plain Entrust.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool EntrustAlgo<T>(T reqEntrust, string algoName = null, UserBase user = null)
        {
            // algoName defaults to null; PublicDataService decides what it returns for that.
            IAlgoOrder algoOrder = PublicDataService.GetInstance().GetAlgo(algoName);
            if (algoOrder == null)
            {
                // The as-cast gives null when T is not a ReqEntrustField, and that null request is
                // then passed to Entrust.
                ReqEntrustField req = reqEntrust as ReqEntrustField;
                return Entrust(req, user);
            }
            // The algorithm receives the request and user unchanged, so none of Entrust's account
            // handling happens on this path.
            return algoOrder.Entrust<T>(reqEntrust, user);
        }

        /// <summary>
        /// 提交报单
        /// </summary>
        /// <param name="req"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Entrust(ReqEntrustField req, UserBase user = null, OrderRefSource refSource=OrderRefSource.MTOrderRef)
        {
            // entrustLock serializes the whole path, so one order's reference allocation,
            // calculations and submission never interleave with another's.
            lock (entrustLock)
            {
                int iEntrustResult = 0;

                // Unlike OrderPreFrozen, Entrust does not resolve an account itself. A null user
                // is logged and refused before any order reference is taken.
                if (user == null)
                {
                    NLogger.LogBusiInfo("当前账户为空", "没有可用账户！");
                    return false;
                }

                //合单账户--委托做账户替换
                var combinedAccount = GetOprUsers();
                // Order references are drawn from the combined account when one exists, otherwise
                // from user. refSource and req.StpOrderRef are forwarded.
                string strOrderRef = "";
                if (combinedAccount!=null)
                {
                    iEntrustResult = OrderRefMgr.GetInstance().GetOrderRef(combinedAccount, ref strOrderRef, refSource, req.StpOrderRef);
                }
                else
                {
                    iEntrustResult = OrderRefMgr.GetInstance().GetOrderRef(user, ref strOrderRef, refSource, req.StpOrderRef);
                }
                // The caller's request gets the reference before the result is checked, so after a
                // failure it holds whatever value strOrderRef ended with.
                req.EntrustReference = strOrderRef;
                // Any non-zero result from OrderRefMgr stops the order and returns false.
                if (iEntrustResult != 0)
                {
                    return false;
                }

                //复制引用类型值
                ReqEntrustField clone = req.Clone();
                // Every change below is made on the clone, so the reference is the only change the
                // caller's req sees.
                if (string.IsNullOrWhiteSpace(clone.TraderId))
                {
                    // A blank TraderId is filled from TraderInfo; if TraderInfo is null, the field
                    // becomes null.
                    clone.TraderId = TraderInfo?.TraderID;
                }
                // Broker and fund account come from user even for a combined account, while
                // SessionNo, set below, comes from the combined account when one exists.
                clone.BrokerId = user.BrokerID;
                clone.FundAccount = user.AccountID;
                clone.AccessPlatType = user.AccessPlatType;
                clone.SubSysId = user.SubsysId;
                clone.EntrustReference = strOrderRef;
                clone.SessionNo = combinedAccount != null ? combinedAccount.SessionID : user.SessionID;
                // Weave_type is copied explicitly from req, so the clone carries the caller's
                // value whatever Clone did with it.
                clone.Weave_type = req.Weave_type;

                bool isCombinedAccount = combinedAccount != null;
                //重新查询开平信息
                CalcAutoPositionInfo autoPosiotion = new CalcAutoPositionInfo();
                // Branch and operator come from the combined account when one exists; the fund
                // account always comes from the clone, and so from user.
                if (isCombinedAccount)
                {
                    autoPosiotion.BrokerID = combinedAccount.BrokerID;
                    autoPosiotion.BranchNo = combinedAccount.BranchNo;
                    autoPosiotion.Operator = combinedAccount.OperatorNo;
                }
                else
                {
                    autoPosiotion.BrokerID = user.BrokerID;
                    autoPosiotion.BranchNo = user.BranchNo;
                    autoPosiotion.Operator = user.OperatorNo;
                }
                autoPosiotion.FundAccount = clone.FundAccount;
                autoPosiotion.ExchangeID = clone.ExchangeType;
                autoPosiotion.InstrumentID = clone.EntrustCode;
                autoPosiotion.Direction = clone.EntrustBs;
                autoPosiotion.HedgeType = clone.Hedge;
                autoPosiotion.OffsetFlag = clone.EntrustKp;
                autoPosiotion.OrderVolume = clone.EntrustAmount;
                // Inside this call, BrokerID and FundAccount are reset to user's values, and the
                // calculation itself runs on the combined account when one exists.
                int iCloseCode = GetAutoClosePosition(ref autoPosiotion, user);
                // Only a result of 0 is accepted, and the calculated OffsetFlag then replaces the
                // requested one on the clone.
                if (iCloseCode == 0)
                {
                    clone.EntrustKp = autoPosiotion.OffsetFlag;
                }
                else
                {
                    // Any non-zero code is logged with the operator and order details, and the
                    // order is abandoned.
                    NLogger.LogSysInfo("开平信息检查异常，位置信息查询失败。" + iCloseCode + "，操作员：" + autoPosiotion.Operator + "," + autoPosiotion.FundAccount + "," + autoPosiotion.InstrumentID + "," + autoPosiotion.Direction.ToString() + "," + autoPosiotion.HedgeType.ToString() + "," + autoPosiotion.OrderVolume);
                    return false;
                }
                //重新组织预计算信息
                CalcOrderFrozen reqPreFro = new CalcOrderFrozen();
                // The pre-freeze request is built from the clone after the offset flag has been
                // updated, so the freeze uses the recalculated flag.
                if (isCombinedAccount)
                {
                    reqPreFro.BrokerID = combinedAccount.BrokerID;
                    reqPreFro.BranchNo = combinedAccount.BranchNo;
                    reqPreFro.Operator = combinedAccount.OperatorNo;
                }
                else
                {
                    reqPreFro.BrokerID = user.BrokerID;
                    reqPreFro.BranchNo = user.BranchNo;
                    reqPreFro.Operator = user.OperatorNo;
                }
                reqPreFro.FundAccount = clone.FundAccount;
                reqPreFro.ExchangeID = clone.ExchangeType;
                reqPreFro.InstrumentID = clone.EntrustCode;
                reqPreFro.Direction = clone.EntrustBs;
                reqPreFro.HedgeType = clone.Hedge;
                reqPreFro.OffsetFlag = clone.EntrustKp;
                reqPreFro.OrderVolume = clone.EntrustAmount;
                reqPreFro.OrderRef = clone.EntrustReference;
                reqPreFro.SessionID = clone.SessionNo;
                reqPreFro.RequestID = clone.RequestID;
                reqPreFro.OrderCommand = (ushort)clone.OrderCommand;
                reqPreFro.MinVolume = clone.Fex_min_volume;
                reqPreFro.SpringPrice = clone.SpringPrice;
                // Weave_type '6' maps to SwapOrderFlag '1'; every other value, including unset,
                // maps to '0'.
                if (clone.Weave_type == '6')
                {
                    reqPreFro.SwapOrderFlag = '1';
                }
                else
                {
                    reqPreFro.SwapOrderFlag = '0';
                }
                // The return code is not checked, so the order is still submitted if the
                // pre-freeze returns -1 or any other non-zero value.
                this.OrderPreFrozen(reqPreFro, user);

                //正式委托
                if (combinedAccount!=null)
                {
                    // A combined account submits the order under its own identity, though the
                    // clone still carries user's broker and fund account. EntrustMgr's boolean is
                    // returned as the method's result.
                    return EntrustMgr.GetInstance().Entrust(clone, combinedAccount);
                }
                else
                {
                    return EntrustMgr.GetInstance().Entrust(clone, user);
                }
            }
        }

    }
}
