/*
 * Keeps in-memory tables of orders and fills for the logged-in trading accounts. These tables are
 * fed by pushed returns (OnOrderPush, OnTradePush) and by paged query callbacks. Every insert or
 * update runs as an action on the shared scheduller queue, while readers copy the tables under one
 * of two spin locks. A fill that arrives before its order is parked in _businessPrePushList under
 * its MatchKey and merged into the order when that order is first cached. Fills carrying an
 * ArbitCode are split into left and right legs and matched on equal cumulative quantity. They are
 * then published as one combined fill once the pushed order for the same entrust number and fund
 * account has been recorded in _mRspEntrustAgreement. Latest quote data fills in names, exchange,
 * trade balance and the KP flag, both on arrival and when code info or quotes refresh.
 */
using Prironor.Api.CmdApi.Mgr;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Calc;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// TradeOrderMgr
    /// </summary>
    public class TradeOrderMgr
    {
        /// <summary>
        /// Lazily built process-wide instance, returned by GetInstance; CombBusiness.Calc also
        /// reaches the agreement map through it.
        /// </summary>
        private static readonly System.Lazy<TradeOrderMgr> mClient = new System.Lazy<TradeOrderMgr>(() =>
            new TradeOrderMgr()
        );

        /// <summary>
        /// Queue that receives every table-mutating action (UpdateTradeInfo, the order
        /// UpdateOrderInfo overloads, code-info and quote refreshes), so these actions are applied
        /// in the order they were queued.
        /// </summary>
        private SingleThreadQueueSchedueller scheduller = new SingleThreadQueueSchedueller();

        /// <summary>
        /// Fill table keyed by (BusinessTime, BusinessId, EntrustNo); every access that takes a
        /// lock uses _mRspOrderTradeLock.
        /// </summary>
        private SortedDictionary<BusinessTradeKey, RspQryBusiness> mRspQryBusiness = new SortedDictionary<BusinessTradeKey, RspQryBusiness>();
        /// <summary>
        /// Fills whose order is not cached yet, grouped by MatchKey; an entry is removed and folded
        /// into the order when that order is first inserted by a push or with a non-zero
        /// BusinessAmount.
        /// </summary>
        private ConcurrentDictionary<string, List<RspQryBusiness>> _businessPrePushList = new ConcurrentDictionary<string, List<RspQryBusiness>>();
        /// <summary>
        /// Spin lock for mRspQryBusiness; it is taken on its own and never while _mRspOrderLock is
        /// held.
        /// </summary>
        private SpinLock _mRspOrderTradeLock = new SpinLock();
        /// <summary>
        /// Pushed order per "EntrustNo + FundAccount" string; only the first pushed order object
        /// for a key is stored, and CombBusiness.Calc needs it before it can price a combined fill.
        /// </summary>
        private ConcurrentDictionary<string, RspQryOrder> _mRspEntrustAgreement = new ConcurrentDictionary<string, RspQryOrder>();
        /// <summary>
        /// Combination-leg state per "EntrustNo + FundAccount" string, filled by AddToCombBusiness
        /// and drained by PublishCombBusiness.
        /// </summary>
        private ConcurrentDictionary<string, CombBusiness> _mBusConbBusinessDic = new ConcurrentDictionary<string, CombBusiness>();
        /// <summary>
        /// Holds the leg fills of one combination order, pairs left and right groups of equal total
        /// quantity, and prices the pair as one combined fill.
        /// </summary>
        public class CombBusiness
        {
            /// <summary>
            /// Left and right hold leg fills not yet matched; the two output lists hold matched
            /// groups waiting for Calc.
            /// </summary>
            private List<RspQryBusiness> _combBusinessLeft = null;
            private List<RspQryBusiness> _combBusinessRight = null;
            private List<RspQryBusiness> _combBusinessLeftOutput = null;
            private List<RspQryBusiness> _combBusinessRightOutput = null;

            /// <summary>
            /// Copy of the most recently received leg fill; Calc overwrites price, amount, code and
            /// reference on it and returns it as the combined fill.
            /// </summary>
            private RspQryBusiness _rspBusi = null;

            /// <summary>
            /// Combined quantity published so far; it grows by each Calc result and is copied into
            /// BusinessAmountTot by PublishCombBusiness.
            /// </summary>
            public int BusinessAmountTotal = 0;

            public CombBusiness()
            {
                _rspBusi = new RspQryBusiness();
                CombBusinessLeft = new List<RspQryBusiness>();
                CombBusinessRight = new List<RspQryBusiness>();
                CombBusinessLeftOutput = new List<RspQryBusiness>();
                CombBusinessRightOutput = new List<RspQryBusiness>();
            }

            public List<RspQryBusiness> CombBusinessLeft { get => _combBusinessLeft; set => _combBusinessLeft = value; }
            public List<RspQryBusiness> CombBusinessRight { get => _combBusinessRight; set => _combBusinessRight = value; }

            /// <summary>
            /// Kept private because only DealRealPushComb fills the output lists and only Calc
            /// drains them.
            /// </summary>
            private List<RspQryBusiness> CombBusinessLeftOutput { get => _combBusinessLeftOutput; set => _combBusinessLeftOutput = value; }
            private List<RspQryBusiness> CombBusinessRightOutput { get => _combBusinessRightOutput; set => _combBusinessRightOutput = value; }

            public RspQryBusiness rspBusi { get => _rspBusi; set => _rspBusi = value; }

            /// <summary>
            /// Stores a clone of the new fill, then looks for the shortest left prefix and right
            /// prefix with equal summed quantity and moves both prefixes to the output lists.
            /// Example: left [2,3], right [1,4]: a=2 stops on b=5&gt;2, a=5 matches b=1+4=5, so
            /// both full lists move and aNum=bNum=2.
            /// </summary>
            public void DealRealPushComb(RspQryBusiness rsp)
            {
                RspQryBusiness rspBusi = new RspQryBusiness(rsp);
                this.rspBusi = rspBusi; //clone

                if (CombBusinessLeft.Count > 0 && CombBusinessRight.Count > 0) // 如果腿都收到回报后,遍历回报中份数相同的回报,计算价格,并移出数组
                {
                    // a and b are running sums over the left and right prefixes; aNum and bNum
                    // count the entries in each prefix; iFound is set to 1 on an exact match.
                    int a = 0, b = 0, iFound = 0, aNum = 0, bNum = 0;
                    for (int i = 0; i < CombBusinessLeft.Count; i++)
                    {
                        aNum++;
                        a += CombBusinessLeft[i].BusinessAmount;
                        b = 0;
                        bNum = 0;

                        // The right sum restarts from the first right fill for every new left
                        // prefix, so only prefixes that start at index 0 on both sides can pair.
                        for (int j = 0; j < CombBusinessRight.Count; j++)
                        {
                            bNum++;
                            b += CombBusinessRight[j].BusinessAmount;
                            if (b > a)
                            {
                                //若腿数目不一致了,则退出,因为对腿可能不是从0开始匹配
                                break;
                            }

                            if (a == b)
                            {
                                iFound = 1;
                                break;
                            }
                        }

                        if (iFound == 1)
                        {
                            break; //退出
                        }
                    }

                    // With no equal-sum pair, nothing moves and all fills wait in the leg lists
                    // for the next fill.
                    if (iFound == 1)
                    {
                        //按成交数量相同,进行匹配后,将左右两腿的成交回报放入输出数组
                        for (int i = 0; i < aNum; i++)
                        {
                            CombBusinessLeftOutput.Add(CombBusinessLeft[i]);
                        }

                        for (int j = 0; j < bNum; j++)
                        {
                            CombBusinessRightOutput.Add(CombBusinessRight[j]);
                        }

                        // Removing from index aNum-1 down to 0 deletes exactly the matched prefix
                        // without shifting entries still to be removed.
                        while (aNum > 0)
                        {
                            CombBusinessLeft.RemoveAt(--aNum);
                        }

                        while (bNum > 0)
                        {
                            CombBusinessRight.RemoveAt(--bNum);
                        }
                    }
                }
            }

            /// <summary>
            /// Returns null, leaving the output lists intact, when no matched group exists or the
            /// order for this entrust number and fund account is not yet in the agreement map;
            /// PublishCombBusiness is called again when that order is pushed.
            /// </summary>
            public RspQryBusiness Calc()
            {
                if (CombBusinessLeftOutput.Count == 0 || CombBusinessRightOutput.Count == 0)
                {
                    return null;
                }

                //计算组合回报
                RspQryOrder order = null;
                // Key built the same way as in AddToCombBusiness and UpdateOrderInfo, e.g. entrust
                // 123 with account "A01" gives "123A01".
                string strKey = rspBusi.EntrustNo.ToString() + rspBusi.FundAccount;

                if (TradeOrderMgr.GetInstance()._mRspEntrustAgreement.ContainsKey(strKey))
                {
                    order = TradeOrderMgr.GetInstance()._mRspEntrustAgreement[strKey];
                }
                else
                {
                    return null;
                }

                // Price totals are quantity-weighted; the combined amount counts only the left
                // leg. Example: left 2@10 and 3@12 give 56, right 5@8 gives 40, amount 5.
                double sumLeft = CombBusinessLeftOutput.Sum(x => x.BusinessPrice * x.BusinessAmount);
                double sumRight = CombBusinessRightOutput.Sum(x => x.BusinessPrice * x.BusinessAmount);
                int sumamount = CombBusinessLeftOutput.Sum(x => x.BusinessAmount);

                BusinessAmountTotal += sumamount;

                // Continuing the example: WeaveType 'D' or 'E' gives (56+40)/5 = 19.2, any other
                // type gives (56-40)/5 = 3.2.
                if (order.WeaveType == 'D' || order.WeaveType == 'E') // 'D'/'E'=>左腿+右腿
                {
                    rspBusi.BusinessPrice = (sumLeft + sumRight) / sumamount;
                }
                else
                {
                    rspBusi.BusinessPrice = (sumLeft - sumRight) / sumamount;
                }

                rspBusi.StpOrderRef = order.StpOrderRef;

                rspBusi.EntrustCode = order.ArbitCode;
                rspBusi.BusinessAmount = sumamount;

                // Clearing the outputs keeps a matched group from being priced twice; the same
                // rspBusi object is returned, so a later Calc overwrites it.
                CombBusinessLeftOutput.Clear();
                CombBusinessRightOutput.Clear();

                return rspBusi;
            }
        }

        /// <summary>
        /// Per-account paging state for QueryUserOrders: the position to resume from, a held-back
        /// position, and a flag set once a non-final order was seen.
        /// </summary>
        private Dictionary<Prironor.DataModel.Common.UserBase, Prironor.DataModel.Common.StrtoInt> mPositionStrDic = new Dictionary<Prironor.DataModel.Common.UserBase, Prironor.DataModel.Common.StrtoInt>();
        /// <summary>
        /// Status values QueryUserOrders treats as final when deciding where the next paged query
        /// resumes.
        /// </summary>
        private char[] LastStatus = new char[] { '5', '6', '8', '9' };

        /// <summary>
        /// Order table keyed by (FundAccount, EntrustTime, EntrustNo, InitDate); Copy_mRspOrder
        /// holds the same objects under the GetOrderKey string for direct lookup, and both are
        /// guarded by _mRspOrderLock.
        /// </summary>
        private SortedDictionary<BusinessOrderKey, RspQryOrder> mRspOrder = new SortedDictionary<BusinessOrderKey, RspQryOrder>();
        private Dictionary<string, RspQryOrder> Copy_mRspOrder = new Dictionary<string, RspQryOrder>();

        private SpinLock _mRspOrderLock = new SpinLock();
        /// <summary>
        /// Only key presence matters: an account is added after its first order query finishes, and
        /// from then on QueryUserOrders no longer filters final-state orders for it.
        /// </summary>
        private ConcurrentDictionary<UserBase, bool> mUserBooLast = new ConcurrentDictionary<UserBase, bool>();

        /// <summary>
        /// Prevents a default instance of the <see cref="TradeOrderMgr"/> class from being created.
        /// </summary>
        private TradeOrderMgr()
        {
            // Ties the quote refresh to code-info initialisation for the life of the singleton.
            ClientService.GetInstance().CodeInfoInitNotify += CodeInfoInfoInitRecv;
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns></returns>
        public static TradeOrderMgr GetInstance()
        {
            return mClient.Value;
        }

        /// <summary>
        /// Only the fill table is cleared; parked fills, combination state and the agreement map
        /// are left as they are.
        /// </summary>
        internal void ClearBusinessTable()
        {
            var lockFlag = false;
            try
            {
                _mRspOrderTradeLock.Enter(ref lockFlag);
                mRspQryBusiness.Clear();
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderTradeLock.Exit();
                }
            }
        }
        /// <summary>
        /// Gets the get trade array.
        /// </summary>
        /// <value>
        /// The get trade array.
        /// </value>
        public List<RspQryBusiness> GetTradeArray
        {
            get
            {
                var lockFlag = false;
                try
                {
                    _mRspOrderTradeLock.Enter(ref lockFlag);
                    // The returned list is new, but its elements are the stored fill objects
                    // themselves.
                    return mRspQryBusiness.Values.ToList<RspQryBusiness>();
                }
                finally
                {
                    if (lockFlag)
                    {
                        _mRspOrderTradeLock.Exit();
                    }
                }
            }
        }

        #region 信息查询
        public List<RspQryBusiness> GetTradeArrayByUserInfo(Prironor.DataModel.Common.UserBase info)
        {
            var lockFlag = false;
            try
            {
                _mRspOrderTradeLock.Enter(ref lockFlag);
                // Matches on GetUserKey rather than object identity, so a different UserBase
                // instance with the same key matches.
                return mRspQryBusiness.Values.Where(x => x.GetUserKey() == info.GetUserKey()).ToList<RspQryBusiness>();
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderTradeLock.Exit();
                }
            }
        }

        /// <summary>
        /// Returns the first fill, in key order, with this BusinessId, buy/sell flag and account,
        /// or null.
        /// </summary>
        public RspQryBusiness GetTradeByUserInfoAndNO(Prironor.DataModel.Common.UserBase info, string id, char bs)
        {
            var lockFlag = false;
            try
            {
                _mRspOrderTradeLock.Enter(ref lockFlag);
                return mRspQryBusiness.Values.Where(x => x.BusinessId == id && x.EntrustBs == bs && x.GetUserKey() == info.GetUserKey()).FirstOrDefault<RspQryBusiness>();
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderTradeLock.Exit();
                }
            }
        }

        public List<RspQryBusiness> GetTradeArrayByEntrustNo(int entrustNo)
        {
            var lockFlag = false;
            try
            {
                _mRspOrderTradeLock.Enter(ref lockFlag);
                return mRspQryBusiness.Values.Where(x => x.EntrustNo == entrustNo).ToList<RspQryBusiness>();
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderTradeLock.Exit();
                }
            }
        }

        /// <summary>
        /// Filter on TraderId only, across all accounts, built before the lock so the locked
        /// section just runs the query.
        /// </summary>
        public List<RspQryBusiness> GetTradeArrayByTraderID(string traderID)
        {
            Func<RspQryBusiness, bool> filter = p => p.TraderId == traderID;
            var lockFlag = false;
            try
            {
                _mRspOrderTradeLock.Enter(ref lockFlag);
                return mRspQryBusiness.Values.Where(filter).ToList<RspQryBusiness>();
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderTradeLock.Exit();
                }
            }
        }

        /// <summary>
        /// 按交易员ID和资金帐号分类获取
        /// </summary>
        /// <param name="traderID"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public List<RspQryBusiness> GetTradeArrayByTraderIDFundAccunt(string traderID, UserBase user)
        {
            Func<RspQryBusiness, bool> filter = p => p.TraderId == traderID && p.GetUserKey() == user.GetUserKey();
            var lockFlag = false;
            try
            {
                _mRspOrderTradeLock.Enter(ref lockFlag);
                return mRspQryBusiness.Values.Where(filter).ToList<RspQryBusiness>();
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderTradeLock.Exit();
                }
            }
        }

        #endregion

        #region 成交查询
        /// <summary>
        /// Pushed fill entry point. For non-spot-league accounts with one of the listed statuses,
        /// the push is turned into an order update; otherwise it is enriched and queued as a fill,
        /// a sound is played and the account's queued tasks run.
        /// </summary>
        internal void OnTradePush(UserBase user, PushTradeRtn rtn)
        {
            if (rtn == null)
            {
                return;
            }

            // Spot-league and spot-league-bond accounts always take the fill path, whatever the
            // status.
            if ((user.BusiType != BusiType.SpotLeague)
                && (user.BusiType != BusiType.SpotLeagueBond)
                && (rtn.EntrustStatus == '6' || rtn.EntrustStatus == '5' || rtn.EntrustStatus == '9' || rtn.EntrustStatus == 'D'))
            {
                PushOrderRtn outrtn = new PushOrderRtn();
                outrtn.InitDate = rtn.InitDate;
                outrtn.EntrustNo = rtn.EntrustNo;
                outrtn.FundAccount = rtn.FundAccount;
                outrtn.ExchangeType = rtn.ExchangeType;
                outrtn.Code = rtn.Code;
                outrtn.EntrustBs = rtn.EntrustBs;
                outrtn.EntrustStatus = rtn.EntrustStatus;
                outrtn.EntrustAmount = rtn.EntrustAmount;
                outrtn.EntrustPrice = rtn.EntrustPrice;
                outrtn.EntrustTime = rtn.ReportTime;
                // The withdrawn quantity is taken as the negation of the pushed BusinessAmount.
                // Example: EntrustAmount 10 with BusinessAmount -4 gives WithdrawAmount 4 and
                // BusinessAmount 10-4 = 6.
                outrtn.WithdrawAmount = -rtn.BusinessAmount;
                outrtn.BusinessAmount = rtn.EntrustAmount - outrtn.WithdrawAmount;

                OnOrderPush(user, outrtn);
                return;
            }

            // Quote enrichment runs here, before queuing, so UpdateTradeInfo is told isPush=true
            // and skips it.
            var newItem = new RspQryBusiness(user, rtn);
            QryTradeHelper(newItem);
            UpdateTradeInfo(newItem, true);

            SoundUtility.GetInstance().PlayTradeSound();

            CoreDataService.GetCoreDataInstance().QueueUserTasks(user);
        }

        /// <summary>
        /// Routes a leg fill by comparing its EntrustCode with the first and second codes parsed
        /// from ArbitCode; a code matching neither is not stored, but an existing entry is still
        /// re-matched and its rspBusi replaced.
        /// </summary>
        internal void AddToCombBusiness(RspQryBusiness CombOrder)
        {
            string strKey = CombOrder.EntrustNo.ToString() + CombOrder.FundAccount; // 用委托号和资金账号标识此回报属于哪一笔委托
            DataModel.Hq.Rsponse.CombCodeComposition combComp = DataModel.Hq.Rsponse.CodeParseHelper.Parse(CombOrder.ArbitCode);
            if (CombOrder.EntrustCode == combComp.First)
            {
                if (_mBusConbBusinessDic.TryGetValue(strKey, out CombBusiness comb))
                {
                    comb.CombBusinessLeft.Add(CombOrder);
                }
                else
                {
                    CombBusiness comb1 = new CombBusiness();
                    comb1.CombBusinessLeft.Add(CombOrder);
                    _mBusConbBusinessDic.TryAdd(strKey, comb1);
                }
            }
            else if (CombOrder.EntrustCode == combComp.Second)
            {
                if (_mBusConbBusinessDic.TryGetValue(strKey, out CombBusiness comb))
                {
                    comb.CombBusinessRight.Add(CombOrder);
                }
                else
                {
                    CombBusiness comb1 = new CombBusiness();
                    comb1.CombBusinessRight.Add(CombOrder);
                    _mBusConbBusinessDic.TryAdd(strKey, comb1);
                }
            }

            // Matching runs after every routed leg fill, so a pair can form as soon as the missing
            // quantity arrives on either side.
            if (_mBusConbBusinessDic.TryGetValue(strKey, out CombBusiness combIns))
            {
                combIns.DealRealPushComb(CombOrder);
            }
        }

        /// <summary>
        /// Called after each combination leg fill and when an order is first pushed; whichever of
        /// the two arrives last causes Calc to release the waiting matched group.
        /// </summary>
        internal void PublishCombBusiness(string strKey)
        {
            if (_mBusConbBusinessDic.TryGetValue(strKey, out CombBusiness combIns))
            {
                RspQryBusiness rspBusi = combIns.Calc(); // 计算
                if (rspBusi != null)
                {
                    rspBusi.BusinessAmountTot = combIns.BusinessAmountTotal;
                    // The combined fill gets its own id by prefixing SysAction.Combination to the
                    // id of the last leg fill received.
                    rspBusi.BusinessId = DataModel.Common.SysAction.Combination + rspBusi.BusinessId;
                    NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("LogBusiComb"), rspBusi.BusinessId, rspBusi.EntrustNo, rspBusi.EntrustCode, rspBusi.BusinessPrice, rspBusi.EntrustAmount, 
                        rspBusi.BusinessAmount, rspBusi.BusinessAmountTot, EntrustConverter.GetBs(rspBusi.EntrustBs),
                        EntrustConverter.GetKp(rspBusi.EntrustKp),rspBusi.FundAccount), "");
                    ClientService.GetInstance().OnFill(rspBusi);
                }
            }
        }

        /// <summary>
        /// Query-path fill entry point; the fill is queued without the push side effects (logging,
        /// combination handling, OnFill).
        /// </summary>
        internal void QueueBusinessRefresh(UserBase user, RspQryBusiness newItem)
        {
            if (newItem == null)
            {
                return;
            }

            UpdateTradeInfo(newItem, false);
        }

        /// <summary>
        /// Queries fills for every account allowed to trade the code's product type, falling back
        /// to all filtered accounts when none is found.
        /// </summary>
        internal void QueryOrdersForCode(Prironor.DataModel.Request.ReqQryField field)
        {
            DataModel.Common.BusiType codeType = PublicDataService.GetInstance().GetCodeType(field.Code, field.ExchangeType); // 根据行情信息,确定品种类型
            List<UserBase> users = UserLoginMgr.GetInstance().GetUsersByBusiType(codeType);  //  获取指定品种类型可下单的用户交易帐号
            if ((users == null) || (users.Count == 0)) // 用户数为空,遍历交易帐号信息
            {
                foreach (var user in UserLoginMgr.GetInstance().GetFilteredUsers())
                {
                    QueryOrdersForUser(field, user);
                }

                return;
            }

            foreach (var user in users)
            {
                QueryOrdersForUser(field, user);
            }
        }

        /// <summary>
        /// Each account gets its own copy of the request, so settings on one query do not leak into
        /// another.
        /// </summary>
        internal void QueryOrdersForUser(DataModel.Request.ReqQryField field, UserBase user)
        {
            var qryfield = field.AutoCopy();

            // 交易帐号的查询成交
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.QryBusiness(qryfield, (rsp, isEnd) =>
            {
                // The response is dispatched for every callback, including a null record, so the
                // caller can see errors and the end of the query.
                UserLoginMgr.GetInstance().DispatchResponse("QryTrade", user,
                new ResponseInfo() { ErrorNo = rsp?.ErrorNo ?? 0, ErrorInfo = rsp?.ErrorInfo, isFinish = isEnd }, false);

                // Null records, empty ids and the id "0" carry no fill and are not stored.
                if (rsp == null || string.IsNullOrWhiteSpace(rsp.BusinessId) || rsp.BusinessId == "0")
                {
                    return;
                }

                rsp.UserInfo = user;
                UpdateTradeInfo(rsp, false);
            });
        }
        #endregion

        #region base method
        /// <summary>
        /// Queued work for one fill. A fill already stored under its key is refreshed in place; a
        /// new fill is inserted, announced and merged into its order. Push-only side effects run in
        /// both cases.
        /// </summary>
        private void UpdateTradeInfo(RspQryBusiness newItem, bool isPush = false)
        {
            scheduller.AddAction(() =>
            {
                // Pushed fills were enriched by the caller; query fills are enriched here, on the
                // queue.
                if (!isPush)
                {
                    QryTradeHelper(newItem);   //查询回报发来的单子成交确认
                }
                if (mRspQryBusiness.TryGetValue(new BusinessTradeKey { BusinessTime = newItem.BusinessTime, BusinessId = newItem.BusinessId, EntrustNo = newItem.EntrustNo }, out RspQryBusiness oldItem))
                {
                    // The fill is already stored, so the sum over stored fills of this entrust,
                    // code and date already includes it. Example: stored 3 and 2 on an order of 10
                    // give 5, below 10, so status '7'.
                    newItem.BusinessAmountTot = mRspQryBusiness.Where(x => x.Value.EntrustNo == newItem.EntrustNo && x.Value.EntrustCode == newItem.EntrustCode && x.Value.InitDate == newItem.InitDate).Sum(x => x.Value.BusinessAmount);
                    newItem.EntrustStatus = newItem.BusinessAmountTot < newItem.EntrustAmount ? '7' : '8';
                    if (isPush)
                    {
                        NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("LogBusiChange"), newItem.BusinessId, newItem.EntrustCode, EntrustConverter.GetBs(newItem.EntrustBs), EntrustConverter.GetKp(newItem.EntrustKp), newItem.EntrustAmount, newItem.BusinessAmount,
                            newItem.BusinessPrice, newItem.EntrustNo, EntrustConverter.GetStatus(newItem.EntrustStatus),
                            newItem.BusinessTime, EntrustConverter.GetHedge(newItem.HedgeType),newItem.FundAccount), "");

                        if (!string.IsNullOrWhiteSpace(newItem.ArbitCode))
                        {
                            AddToCombBusiness(newItem);
                            PublishCombBusiness(newItem.EntrustNo.ToString() + newItem.FundAccount);
                        }

                        ClientService.GetInstance().OnFill(newItem);
                    }

                    // UpdateValue returns whether anything changed; the trade notification is
                    // raised only then.
                    if (oldItem.UpdateValue(newItem))
                    {
                        ClientService.GetInstance().OnTradeNotify(newItem);
                    }
                }
                else
                {
                    // A new fill is not yet stored, so its own quantity is added. Example: new 5
                    // plus stored 3 and 2 on an order of 10 gives 10, so status '8'.
                    newItem.BusinessAmountTot = newItem.BusinessAmount + mRspQryBusiness.Where(x => x.Value.EntrustNo == newItem.EntrustNo && x.Value.EntrustCode == newItem.EntrustCode && x.Value.InitDate == newItem.InitDate).Sum(x => x.Value.BusinessAmount);
                    newItem.EntrustStatus = newItem.BusinessAmountTot < newItem.EntrustAmount ? '7' : '8';
                    // The reference is matched on the operator number, or on the fund account when
                    // that is empty, together with the session and entrust reference.
                    newItem.StpOrderRef = OrderRefMgr.GetInstance().MatchStpOrderRef(string.IsNullOrEmpty(newItem.OperatorNo) ? newItem.FundAccount : newItem.OperatorNo, newItem.SessionNo, newItem.EntrustReference);
                    if (isPush)
                    {
                        NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("LogBusiChange"), newItem.BusinessId, newItem.EntrustCode, EntrustConverter.GetBs(newItem.EntrustBs), EntrustConverter.GetKp(newItem.EntrustKp), newItem.EntrustAmount, newItem.BusinessAmount,
                            newItem.BusinessPrice, newItem.EntrustNo, EntrustConverter.GetStatus(newItem.EntrustStatus),
                            newItem.BusinessTime, EntrustConverter.GetHedge(newItem.HedgeType), newItem.FundAccount), "");

                        if (!string.IsNullOrWhiteSpace(newItem.ArbitCode))
                        {
                            AddToCombBusiness(newItem);
                            PublishCombBusiness(newItem.EntrustNo.ToString() + newItem.FundAccount);
                        }

                        ClientService.GetInstance().OnFill(newItem);
                    }
                    // CmdId matching and the insert run under the trade lock so readers never see
                    // a stored fill without its command id.
                    var lockFlag = false;
                    try
                    {
                        _mRspOrderTradeLock.Enter(ref lockFlag);
                        CmdTradeOrderData.GetInstance().MatchCmdId(newItem);
                        mRspQryBusiness.Add(new BusinessTradeKey { BusinessTime = newItem.BusinessTime, BusinessId = newItem.BusinessId, EntrustNo = newItem.EntrustNo }, newItem);
                    }
                    finally
                    {
                        if (lockFlag)
                        {
                            _mRspOrderTradeLock.Exit();
                        }
                    }

                    ClientService.GetInstance().OnTradeNotify(newItem);
                    // Runs inside the queued action, so merging into or parking under the order is
                    // ordered with the order inserts that are queued on the same scheduler.
                    UpdateOrderInfo(newItem, isPush);
                }
            });
        }

        /// <summary>
        /// Enriches a fill from the latest quote; when no quote exists yet, nothing changes, and
        /// QueueQuoteRefresh or CodeInfoInfoInitRecv can retry later.
        /// </summary>
        private void QryTradeHelper(RspQryBusiness newBusiness)
        {
            var pri = PublicDataService.GetInstance().GetLastHQ(newBusiness.EntrustCode, newBusiness.ExchangeType);
            if (pri != null)
            {
                // Exchange type is replaced only together with an empty name, so a fill that
                // already has a name keeps its exchange.
                if (string.IsNullOrEmpty(newBusiness.CodeName)) // 若成交名称为空
                {
                    newBusiness.CodeName = pri.CodeName;  // 名称
                    newBusiness.ExchangeType = pri.ExchangeType; // 交易所
                }

                // Only a zero balance is computed. Example: price 3500, amount 2, ContractUnit 10
                // gives 70000, rounded to Digits places, or to 4 when Digits is 0.
                if (newBusiness.BusinessBalance == 0d)
                {
                    newBusiness.BusinessBalance = Math.Round(newBusiness.BusinessPrice * newBusiness.BusinessAmount * pri.ContractUnit, pri.Digits == 0 ? 4 : pri.Digits);
                }

                // When the quote says open/close does not apply, the KP flag is cleared to '\0'.
                if (!BusinessUtility.HQIsKpEnable(pri))
                {
                    newBusiness.EntrustKp = '\0';
                }
            }
        }
        #endregion
        #region 委托查询

        #region 查询
        /// <summary>
        /// Both order dictionaries are cleared together under one lock so they stay in step; parked
        /// fills and the agreement map are left as they are.
        /// </summary>
        internal void ClearOrderTable()
        {
            var lockFlag = false;
            try
            {
                _mRspOrderLock.Enter(ref lockFlag);
                mRspOrder.Clear();
                Copy_mRspOrder.Clear();
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderLock.Exit();
                }
            }
        }

        /// <summary>
        /// Paged order query. It resumes from the stored position, tracks where the next query
        /// should start, and on an account's first run can skip final-state orders for exact-quote
        /// and spot-fix accounts.
        /// </summary>
        internal void QueryUserOrders(DataModel.Request.ReqQryField field, UserBase user)
        {
            var qryfield = field.AutoCopy();
            ClientTradeApi tradeapi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            // A new account starts with empty paging state, so its first query uses the position
            // from the caller's request.
            if (mPositionStrDic.ContainsKey(user))
            {
                qryfield.PositionStr = mPositionStrDic[user].PStrNext;
            }
            else
            {
                Prironor.DataModel.Common.StrtoInt picInfo = new Prironor.DataModel.Common.StrtoInt();
                mPositionStrDic.Add(user, picInfo);
            }

            // isFirst is captured when the query is sent, so every record of this response run
            // sees the same value even after isEnd adds the account.
            bool isFirst = !mUserBooLast.TryGetValue(user, out bool lastFlag);

            NLogger.LogSysDebug("MY" + user.AccountID + " qryfield.PositionStr:" + qryfield.PositionStr, "");

            // 交易帐号的查询委托
            if (tradeapi == null)
            {
                return;
            }

            tradeapi.QryOrder(qryfield, (rsp, isEnd) =>
            {
                UserLoginMgr.GetInstance().DispatchResponse("QryOrder", user,
                new ResponseInfo() { ErrorNo = rsp?.ErrorNo ?? 0, ErrorInfo = rsp?.ErrorInfo, isFinish = isEnd }, false);

                // An empty record ends the page. If a non-final order was seen, the next query
                // resumes from the held-back position; otherwise it resumes after the last record.
                if (rsp == null || string.IsNullOrWhiteSpace(rsp.EntrustCode))
                {
                    NLogger.LogSysDebug("MY" + user.AccountID + " mPositionStrDic[user].PStrNext:" + mPositionStrDic[user].PStrNext + " mPositionStrDic[user].PStrover:" + mPositionStrDic[user].PStrover, "");
                    // Example: A final at pos1, B final at pos2, C non-final at pos3, D at pos4.
                    // PStrNext ends at pos4 and PStrover at pos2, so the next query restarts at
                    // pos2 and fetches C again.
                    if (mPositionStrDic[user].iGetOver)
                    {
                        mPositionStrDic[user].PStrNext = mPositionStrDic[user].PStrover;
                        mPositionStrDic[user].PStrover = "";
                        mPositionStrDic[user].iGetOver = false;
                        return;
                    }

                    mPositionStrDic[user].PStrover = "";
                    return;
                }

                if (rsp.ErrorNo != 0)
                {
                    return;
                }

                // Every record advances the resume position to itself.
                mPositionStrDic[user].PStrNext = rsp.PositionStr;
                if (!LastStatus.Contains(rsp.EntrustStatus))//判断至少过来一次不为最终状态
                {
                    mPositionStrDic[user].iGetOver = true;
                }

                // PStrover stops moving at the first non-final order, keeping the position of the
                // last record before it.
                if (!mPositionStrDic[user].iGetOver)
                {
                    mPositionStrDic[user].PStrover = rsp.PositionStr;
                }

                rsp.UserInfo = user;
                // Records are stored unless this is the account's first run, the account is
                // exact-quote or spot-fix, and the order is already final.
                if (!isFirst || ((user.SysAction != SysAction.ExactQuote) && (user.SysAction != SysAction.SpotFix)) || !rsp.IsFinalState)
                {
                    UpdateOrderInfo(rsp, true, false); // 更新委托信息
                }

                if (isEnd)
                {
                    mUserBooLast.TryAdd(user, false);
                }
            });
        }

        /// <summary>
        /// Single-record order refresh for one account; error and null responses are dropped.
        /// </summary>
        internal void QueryOrderByEntrustNo(int entrustNo, UserBase user)
        {
            var qryfield = new ReqQryField { EntrustNo = entrustNo, RequestNum = 1 };

            // 交易帐号的查询委托
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.QryOrder(qryfield, (rsp, isEnd) =>
            {
                if (rsp == null || rsp.ErrorNo != 0)
                {
                    return;
                }

                rsp.UserInfo = user;
                UpdateOrderInfo(rsp, true, false);
            });
        }

        /// <summary>
        /// Retries command-id matching for every stored order and fill that has no CmdId yet; the
        /// two locks are taken one after the other, never nested.
        /// </summary>
        public void NotifyCmdLegEntrustReset()
        {
            var lockFlag = false;
            try
            {
                _mRspOrderLock.Enter(ref lockFlag);
                foreach (KeyValuePair<Prironor.DataModel.Rsponse.BusinessOrderKey, Prironor.DataModel.Rsponse.RspQryOrder> pair in mRspOrder)
                {
                    if (string.IsNullOrWhiteSpace(pair.Value.CmdId)) {
                        CmdTradeOrderData.GetInstance().MatchCmdId(pair.Value);
                    }
                }
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderLock.Exit();
                }
            }
            lockFlag = false;
            try
            {
                _mRspOrderTradeLock.Enter(ref lockFlag);
                foreach (KeyValuePair<Prironor.DataModel.Rsponse.BusinessTradeKey, Prironor.DataModel.Rsponse.RspQryBusiness> pair in mRspQryBusiness)
                {
                    if (string.IsNullOrWhiteSpace(pair.Value.CmdId)) {
                        CmdTradeOrderData.GetInstance().MatchCmdId(pair.Value);
                    }
                }
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderTradeLock.Exit();
                }
            }
        }

        /// <summary>
        /// Stamps the command ids on the first stored order and the first stored fill, in key
        /// order, that match entrust number, session and entrust reference.
        /// </summary>
        public void NotifyCmdLegEntrustAdd(CmdEntrustInfo cmdEntrust)
        {
            var lockFlag = false;
            try
            {
                _mRspOrderLock.Enter(ref lockFlag);
                Prironor.DataModel.Rsponse.RspQryOrder rspOrder = mRspOrder.Values.Where(x => x.EntrustNo == cmdEntrust.EntrustNo && x.SessionNo == cmdEntrust.SessionNo && x.EntrustReference == cmdEntrust.EntrustReference).FirstOrDefault<Prironor.DataModel.Rsponse.RspQryOrder>();
                if (rspOrder != null)
                {
                    rspOrder.CmdId = cmdEntrust.CmdId;
                    rspOrder.ChildCmdId = cmdEntrust.ChildCmdId;
                }
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderLock.Exit();
                }
            }

            lockFlag = false;
            try
            {
                _mRspOrderTradeLock.Enter(ref lockFlag);
                Prironor.DataModel.Rsponse.RspQryBusiness rspBusiness = mRspQryBusiness.Values.Where(x => x.EntrustNo == cmdEntrust.EntrustNo && x.SessionNo == cmdEntrust.SessionNo && x.EntrustReference == cmdEntrust.EntrustReference).FirstOrDefault<Prironor.DataModel.Rsponse.RspQryBusiness>();
                if (rspBusiness != null)
                {
                    rspBusiness.CmdId = cmdEntrust.CmdId;
                    rspBusiness.ChildCmdId = cmdEntrust.ChildCmdId;
                }
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderTradeLock.Exit();
                }
            }
        }

        #endregion
        #region 信息查询
        public List<RspQryOrder> GetOrderArray
        {
            get
            {
                var lockFlag = false;
                try
                {
                    _mRspOrderLock.Enter(ref lockFlag);
                    return mRspOrder.Values.ToList<RspQryOrder>();
                }
                finally
                {
                    if (lockFlag)
                    {
                        _mRspOrderLock.Exit();
                    }
                }
            }
        }

        public List<RspQryOrder> GetOrderArrayByUserInfo(Prironor.DataModel.Common.UserBase info)
        {
            var lockFlag = false;
            try
            {
                _mRspOrderLock.Enter(ref lockFlag);
                return mRspOrder.Values.Where(x => x.GetUserKey() == info.GetUserKey()).ToList<RspQryOrder>();
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderLock.Exit();
                }
            }
        }

        public List<RspQryOrder> GetOrderArrayByTraderID(string traderID)
        {
            var lockFlag = false;
            try
            {
                _mRspOrderLock.Enter(ref lockFlag);
                return mRspOrder.Values.Where(x => x.TraderId == traderID).ToList<RspQryOrder>();
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderLock.Exit();
                }
            }
        }

        public List<RspQryOrder> GetOrderArrayByTraderIDFundAccout(string traderID, Prironor.DataModel.Common.UserBase user)
        {
            var lockFlag = false;
            try
            {
                _mRspOrderLock.Enter(ref lockFlag);
                return mRspOrder.Values.Where(x => x.TraderId == traderID && x.GetUserKey() == user.GetUserKey()).ToList<RspQryOrder>();
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderLock.Exit();
                }
            }
        }


        /// <summary>
        /// Looks up by the string key in Copy_mRspOrder instead of the sorted table; returns null
        /// when absent.
        /// </summary>
        public RspQryOrder GetOrder(BusinessOrderKey key)
        {
            var lockFlag = false;
            try
            {
                _mRspOrderLock.Enter(ref lockFlag);
                string strKey = key.GetOrderKey();
                Copy_mRspOrder.TryGetValue(strKey, out RspQryOrder Order);
                return Order;
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderLock.Exit();
                }
            }
        }

        public RspQryOrder GetOrderByUserInfoAndNO(Prironor.DataModel.Common.UserBase info, int entrustNo)
        {
            var lockFlag = false;
            try
            {
                _mRspOrderLock.Enter(ref lockFlag);
                return mRspOrder.Values.Where(x => x.EntrustNo == entrustNo && x.GetUserKey() == info.GetUserKey()).FirstOrDefault<RspQryOrder>();
            }
            finally
            {
                if (lockFlag)
                {
                    _mRspOrderLock.Exit();
                }
            }
        }

        #endregion
        #region 委托回报
        /// <summary>
        /// Pushed order entry point, also reached from OnTradePush. It rejects errors and
        /// EntrustType '2', recomputes the filled quantity from the withdrawn quantity, queues the
        /// update, logs withdraw reasons, plays a status sound and runs the account's queued tasks.
        /// </summary>
        internal void OnOrderPush(UserBase user, PushOrderRtn rtn)
        {
            if (rtn == null)
            {
                return;
            }

            if (rtn.ErrorNo != 0)
            {
                NLogger.LogBusiInfo(string.Format("LogBusi_i1", rtn.ErrorNo), "");
                return;
            }

            if (rtn.EntrustType == '2')
            {
                return;
            }

            // Example: EntrustAmount 10 and WithdrawAmount 3 give BusinessAmount 7; a zero
            // WithdrawAmount keeps the pushed BusinessAmount.
            if (rtn.WithdrawAmount > 0)     //NET的回报中，不会出现这种情况按照之前的逻辑已成交数量=委托总量-已撤单数
            {
                rtn.BusinessAmount = rtn.EntrustAmount - rtn.WithdrawAmount;
            }

            var newItem = new RspQryOrder(user, rtn);
            QryOrderHelper(newItem);
            // Enrichment has just run, so forceCheck is false; bPush true turns on logging,
            // agreement registration and OnOrder.
            UpdateOrderInfo(newItem, false, true);
            // Only withdraw reasons '2', '3' and '4' are logged, each with its own cause text;
            // other reasons are silent.
            if (newItem.EntrustStatus == '5' || newItem.EntrustStatus == '6')
            {
                switch (newItem.WithdrawReason)
                {
                    case '2':
                        NLogger.LogBusiWarn(string.Format(ResourceUtility.LoadString("LogBusiWithdrawReason"), newItem.EntrustNo, newItem.EntrustCode, "LogBusiStrCause3"), "");
                        break;
                    case '3':
                        NLogger.LogBusiWarn(string.Format(ResourceUtility.LoadString("LogBusiWithdrawReason"), newItem.EntrustNo, newItem.EntrustCode, "LogBusiStrCause4"), "");
                        break;
                    case '4':
                        NLogger.LogBusiWarn(string.Format(ResourceUtility.LoadString("LogBusiWithdrawReason"), newItem.EntrustNo, newItem.EntrustCode, "LogBusiStrCause5"), "");
                        break;
                    default:
                        break;
                }
            }

            // Sounds follow the pushed status, not the status after queued merging; a status in
            // none of the listed sets plays no sound.
            if (rtn.EntrustStatus == '2')
            {
                SoundUtility.GetInstance().PlayEntrustSucceed();
            }
            else if (rtn.EntrustStatus == '9' || rtn.EntrustStatus == 'D')
            {
                SoundUtility.GetInstance().PlayEntrustFailed();
            }
            else if (rtn.EntrustStatus == '4' || rtn.EntrustStatus == '6')
            {
                SoundUtility.GetInstance().PlayCancelSucceedSound();
            }

            CoreDataService.GetCoreDataInstance().QueueUserTasks(user);
        }
        #endregion

        #region base method
        /// <summary>
        /// Applies a fill to its cached order, raising an order notification when the order
        /// changes; without a cached order the fill is appended to the MatchKey list to wait. It
        /// runs only inside UpdateTradeInfo's queued action.
        /// </summary>
        private void UpdateOrderInfo(RspQryBusiness busi, bool isPush = false)
        {
            Prironor.DataModel.Rsponse.RspQryOrder Order = null;
            Copy_mRspOrder.TryGetValue(busi.GetOrderKey(), out Order);
            if (Order != null)
            {
                if (Order.UpdateValue(busi))
                {
                    ClientService.GetInstance().RaiseOrderNotify(Order);
                }
            }
            else
            {
                List<RspQryBusiness> tempbussitArray;
                // An existing list is extended; a new list is created and added only when no list
                // exists for the key.
                if (_businessPrePushList.TryGetValue(busi.MatchKey, out tempbussitArray))
                {
                    tempbussitArray.Add(busi);
                    return;
                }
                tempbussitArray = new List<RspQryBusiness>();
                tempbussitArray.Add(busi);
                _businessPrePushList.TryAdd(busi.MatchKey, tempbussitArray);
            }
        }

        /// <summary>
        /// Queued change-only update of a cached order through UpdateChange; an order not in the
        /// table is only logged and never inserted.
        /// </summary>
        private void UpdateOrderInfo(RspQryOrder newItem)    //缓存更新到界面
        {
            scheduller.AddAction(() =>
            {
                QryOrderHelper(newItem);
                Prironor.DataModel.Rsponse.RspQryOrder Order = GetOrder(new BusinessOrderKey()
                {
                    FundAccount = newItem.FundAccount,
                    EntrustTime = newItem.EntrustTime,
                    EntrustNo = newItem.EntrustNo,
                    InitDate = newItem.InitDate
                });
                if (Order != null)
                {
                    if (Order.UpdateChange(newItem))
                    {
                        ClientService.GetInstance().RaiseOrderNotify(Order);
                    }
                }
                else
                {
                    NLogger.LogBusiDebug(string.Format("LogBusiCancel", newItem.EntrustNo), "");
                }
            });
        }

        /// <summary>
        /// Queued insert-or-update of an order. A known order is updated and notified; a new one
        /// gets its command id, stop reference and parked fills and is added to both tables. With
        /// bPush, the order is also logged, registered for combination pricing and sent through
        /// OnOrder.
        /// </summary>
        private void UpdateOrderInfo(RspQryOrder newItem, bool forceCheck = true, bool bPush = false)   //把自己缓存起来
        {
            scheduller.AddAction(() =>
            {
                if (forceCheck)
                {
                    QryOrderHelper(newItem);
                }
                // GetOrder takes and releases _mRspOrderLock, so the new-order branch below can
                // take it again without nesting.
                Prironor.DataModel.Rsponse.RspQryOrder Order = GetOrder(new BusinessOrderKey()
                {
                    FundAccount = newItem.FundAccount,
                    EntrustTime = newItem.EntrustTime,
                    EntrustNo = newItem.EntrustNo,
                    InitDate = newItem.InitDate
                });

                if (Order != null)
                {
                    // UpdateValue returns whether anything changed; the notification is raised
                    // only then.
                    if (Order.UpdateValue(newItem))
                    {
                        ClientService.GetInstance().RaiseOrderNotify(Order);
                    }

                    if (bPush)
                    {
                        NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("LogBusiUpdate"), Order.EntrustNo, Order.EntrustCode, EntrustConverter.GetBs(Order.EntrustBs), EntrustConverter.GetKp(Order.EntrustKp),
                            Order.EntrustAmount, Order.BusinessAmount, Order.WithdrawAmount,
                            EntrustConverter.GetStatus(Order.EntrustStatus), Order.EntrustTime, EntrustConverter.GetHedge(Order.Hedge),Order.FundAccount), "");

                        string strKey = Order.EntrustNo.ToString() + Order.FundAccount;

                        // Only the first pushed order for a key is stored; each later push for the
                        // same key skips both the store and PublishCombBusiness.
                        if (!_mRspEntrustAgreement.ContainsKey(strKey))
                        {
                            _mRspEntrustAgreement[strKey] = Order;
                            PublishCombBusiness(strKey);
                        }

                        ClientService.GetInstance().OnOrder(Order);
                    }
                }
                else
                {
                    // Command-id match, reference match, fill merge and both inserts happen under
                    // one lock hold, so readers see the order complete in both tables.
                    var lockFlag = false;
                    try
                    {
                        _mRspOrderLock.Enter(ref lockFlag);
                        CmdTradeOrderData.GetInstance().MatchCmdId(newItem);
                        newItem.StpOrderRef = OrderRefMgr.GetInstance().MatchStpOrderRef(string.IsNullOrEmpty(newItem.OperatorNo) ? newItem.FundAccount : newItem.OperatorNo, newItem.SessionNo, newItem.EntrustReference);
                        // A query order with zero filled quantity leaves its parked fills in the
                        // list, where a later push or filled query result can still collect them.
                        if (bPush || newItem.BusinessAmount > 0)    //如果是推送委托，或者委托中的成交量大于0，需要把数据更新到委托UI
                        {
                            List<RspQryBusiness> tempbussitArray;
                            if (_businessPrePushList.TryRemove(newItem.MatchKey, out tempbussitArray))
                            {
                                foreach (RspQryBusiness busi in tempbussitArray)
                                {
                                    newItem.UpdateValue(busi);
                                }
                            }
                        }
                        // Both Add calls come after GetOrder found no order for this key on this
                        // queued action.
                        mRspOrder.Add(new BusinessOrderKey()
                        {
                            FundAccount = newItem.FundAccount,
                            EntrustTime = newItem.EntrustTime,
                            EntrustNo = newItem.EntrustNo,
                            InitDate = newItem.InitDate
                        }, newItem);

                        Copy_mRspOrder.Add(newItem.GetOrderKey(), newItem);

                    }
                    finally
                    {
                        if (lockFlag)
                        {
                            _mRspOrderLock.Exit();
                        }
                    }
                    // Raised after the lock is released, so handlers that read the tables do not
                    // contend with this action for the lock.
                    ClientService.GetInstance().RaiseOrderNotify(newItem);

                    if (bPush)
                    {
                        NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("LogBusiUpdate"), newItem.EntrustNo, newItem.EntrustCode, EntrustConverter.GetBs(newItem.EntrustBs), EntrustConverter.GetKp(newItem.EntrustKp),
                            newItem.EntrustAmount, newItem.BusinessAmount, newItem.WithdrawAmount,
                            EntrustConverter.GetStatus(newItem.EntrustStatus), newItem.EntrustTime, EntrustConverter.GetHedge(newItem.Hedge),newItem.FundAccount), "");

                        string strKey = newItem.EntrustNo.ToString() + newItem.FundAccount;

                        if (!_mRspEntrustAgreement.ContainsKey(strKey))
                        {
                            _mRspEntrustAgreement[strKey] = newItem;
                            PublishCombBusiness(strKey);
                        }

                        ClientService.GetInstance().OnOrder(newItem);
                    }
                }
            });
        }

        /// <summary>
        /// Order counterpart of QryTradeHelper: fills name and exchange only when the name is
        /// empty, and clears KP when the quote disables it; it never computes a balance.
        /// </summary>
        private void QryOrderHelper(DataModel.Rsponse.RspQryOrder newOrder)
        {
            var pri = PublicDataService.GetInstance().GetLastHQ(newOrder.EntrustCode, newOrder.ExchangeType);
            if (pri != null)
            {
                if (string.IsNullOrEmpty(newOrder.CodeName)) // 若委托名称为空
                {
                    newOrder.CodeName = pri.CodeName;  // 名称
                    newOrder.ExchangeType = pri.ExchangeType; // 交易所
                }

                if (!BusinessUtility.HQIsKpEnable(pri))
                {
                    newOrder.EntrustKp = '\0';
                }
            }
        }
        #endregion
        #region Rtn
        // 处理初春组合行情返回
        public void CodeInfoInfoInitRecv(CodeInfoInit value)
        {
            //check
            if (CodeInfoInitEx.CodeInfoInitCheck(value) == false)
            {
                // Code-info messages that fail CodeInfoInitCheck change nothing.
                return;
            }

            // Queued so the re-enrichment does not interleave with fill and order updates; both
            // tables are copied to lists first and then every entry is re-enriched from the latest
            // quotes.
            scheduller.AddAction(() =>
            {
                NLogger.LogSysDebug("[TradeOrderMgr]-> Update Entrust", "");
                List<RspQryOrder> OrderTmpArr = mRspOrder.Values.ToList<RspQryOrder>(); // 获取委托查询回报信息
                List<RspQryBusiness> BusiTmpArr = mRspQryBusiness.Values.ToList<RspQryBusiness>(); // 成交查询回报信息

                foreach (RspQryBusiness BusiOne in BusiTmpArr) // 遍历成交查询回报数组
                {
                    QryTradeHelper(BusiOne); // 更新成交列表信息
                }

                foreach (RspQryOrder OrderOne in OrderTmpArr) // 遍历委托查询回报数组
                {
                    QryOrderHelper(OrderOne); // 更新委托列表信息
                }
            });
        }
        #endregion

        /// <summary>
        /// Same re-enrichment as the code-info path, but queued on demand and iterating the stored
        /// tables directly instead of copies.
        /// </summary>
        internal void QueueQuoteRefresh()
        {
            scheduller.AddAction(() =>
            {
                foreach (RspQryBusiness one in mRspQryBusiness.Values)
                {
                    QryTradeHelper(one);
                }

                foreach (RspQryOrder one in mRspOrder.Values)
                {
                    QryOrderHelper(one);
                }
            });
        }
        #endregion
    }
}
