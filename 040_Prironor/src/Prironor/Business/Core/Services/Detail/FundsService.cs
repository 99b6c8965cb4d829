/*
 * Caches the latest fund records per user for futures (one record per currency), futures main
 * accounts, securities and credit accounts, and shows totals for the current user. A timer polls
 * every second but only sends queries on every 15th tick. Server responses and locally calculated
 * pushes from TradeCalcService both enter through UpdateSecuritiesFund, UpdateFutuFund and
 * UpdateTradingAccount. Each update fills derived totals, merges the record into its dictionary
 * under a lock on that dictionary, notifies ClientService and rebuilds the summary. Summaries go
 * to Update, which formats the configured fund fields by reflection on the UI dispatcher.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Common.Extend;
using Prironor.DataModel.TradeCalc;
using System.Windows;
using Prironor.Business.Calc.Services;
using Prironor.Log;
using Prironor.Common.Config;
using Prironor.Api.TradeApi.Mgr;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// 资金
    /// </summary>
    public class FundsService
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode runs the private constructor once, even
        /// under concurrent first calls. Because the constructor subscribes to TradeCalcService and
        /// starts the polling timer, the first GetInstance call is what starts fund polling.
        /// </summary>
        private static readonly Lazy<FundsService> _instance =
            new Lazy<FundsService>(() => new FundsService());

        /// <summary>
        /// 期货-实时资金信息
        /// </summary>
        private ConcurrentDictionary<UserBase, List<RspFutuQryFund>> futufundDic = null;

        /// <summary>
        /// 主账户下各资金账户的实时资金信息
        /// </summary>
        private ConcurrentDictionary<UserBase, List<RspFutuQryFund>> optionfundDic = null;

        /// <summary>
        /// 股票-实时资金信息
        /// </summary>
        private ConcurrentDictionary<UserBase, RspSecuQryFund> securityfundDic = null;

        /// <summary>
        /// 信用-实时资金信息
        /// </summary>
        private ConcurrentDictionary<UserBase, SpeedRspQryTradingAccountField> creditfundDic = null;

        /// <summary>
        /// 资金查询定时器
        /// </summary>
        private Timer mQueryTimer;

        /// <summary>
        /// 用于降低资金查询频率
        /// </summary>
        private int dicIndex = 0;

        /// <summary>
        /// Futures summary last handed to Update. In all-accounts mode it is a freshly summed
        /// object. For a single account it is the very RspFutuQryFund stored in futufundDic, so
        /// later merges into that record also change what this field holds. When the current user
        /// has no record with MoneyType FUNDS_MAIN_MondyType_RMB, it keeps its previous object.
        /// </summary>
        private RspFutuQryFund CurrentRspFutuQryFund = new RspFutuQryFund();

        /// <summary>
        /// CalcService计算推送掉用OnRtnCalcTradingAccountNotify标识
        /// </summary>
        private bool isCalcInvoke = false;


        public static FundsService GetInstance()
        {
            return _instance.Value;
        }

        private FundsService()
        {
            // All four caches are keyed by UserBase, so lookups depend on how UserBase implements
            // equality. The futures and main-account caches hold a list per user: one entry per
            // currency, or per fund account and currency. The securities and credit caches hold
            // one record per user.
            futufundDic = new ConcurrentDictionary<UserBase, List<RspFutuQryFund>>();
            optionfundDic = new ConcurrentDictionary<UserBase, List<RspFutuQryFund>>();
            securityfundDic = new ConcurrentDictionary<UserBase, RspSecuQryFund>();
            creditfundDic = new ConcurrentDictionary<UserBase, SpeedRspQryTradingAccountField>();

            // Removing the handler before adding it keeps at most one copy attached to the shared
            // TradeCalcService event, so each calculated push is processed once.
            TradeCalcService.GetInstance().OnRtnCalcTradingAccountNotify -= FundsService_OnRtnCalcTradingAccountNotify;
            TradeCalcService.GetInstance().OnRtnCalcTradingAccountNotify += FundsService_OnRtnCalcTradingAccountNotify;

            // The timer starts last, so all four caches exist before the first tick can reach
            // them.
            InitTimer();
        }

        private void InitTimer()
        {
            ReqQryField reqQuery = new ReqQryField();
            
            // The first tick comes after 5000 ms, then one every 1000 ms, on thread-pool threads.
            // Holding the timer in mQueryTimer keeps it referenced; an unreferenced
            // System.Threading.Timer can be collected and stop firing.
            mQueryTimer = new Timer(new TimerCallback(QueryTimerCallback), reqQuery, 5000, 1000);
        }

        private void QueryTimerCallback(object state)
        {
            QryFunds();
        }

        /// <summary>
        /// 查询资金
        /// </summary>
        public void QryFunds()
        {
            // Nothing is queried until the operator is logged in. Ticks before login return before
            // dicIndex is incremented, so the 15-tick count starts with the first logged-in tick.
            var CurUser = ClientService.GetInstance().CurUserMgrBase;
            if (CurUser == null || CurUser.OprStatus != UserStatus.StatusLogined)
            {
                return;
            }

            ReqQryField reqQuery = new ReqQryField();
            // Counts logged-in ticks. With the 1-second timer, ticks 15, 30, 45 and so on send
            // queries, roughly one round every 15 seconds. The other 14 ticks return without
            // sending anything.
            dicIndex++;

            reqQuery.QueryMode = '1';
            //dicIndex从1开始，除15余0则查询
            reqQuery.RequestNum = 500;
            if (dicIndex % 15 == 0)
            {
                // The first logged-in user is the main account. Only it gets the operator-limit
                // query and the main-account fund query, and its per-user work is queued through
                // CoreDataService.
                var userBase = UserLoginMgr.GetInstance().GetFirstUser();
                if (userBase != null)
                {
                    ReqOperatorLimitQry reqOperatorLimit = new ReqOperatorLimitQry();
                    //查询有限资金账户可用量
                    QueryOperatorLimit(reqOperatorLimit, userBase);
                    //主账户下所有资金账户
                    QueryMainAccountFunds(reqQuery);
                    CoreDataService.GetCoreDataInstance().QueueUserTasks(userBase);
                }

                //查询从账户数据
                foreach (UserBase user in UserLoginMgr.GetInstance().GetFilteredUsers())
                {
                    CoreDataService.GetCoreDataInstance().QueueUserTasks(user);
                }
            }
        }

        /// <summary>
        /// Merges one securities fund response into securityfundDic. Responses with null arguments,
        /// a nonzero ErrorNo or an empty TradeUnit are dropped without notice. For a new user, the
        /// response object becomes the cached record itself. For a known user, the cached record
        /// stays in place and rsp is passed to Util.AutoCopy with it. ClientService is then
        /// notified and the securities summary rebuilt, all inside the dictionary lock.
        /// </summary>
        internal void UpdateSecuritiesFund(UserBase userInfo, RspSecuQryFund rsp, bool isEnd)
        {
            if (rsp == null || userInfo == null)
            {
                return;
            }

            if (rsp.ErrorNo != 0)
            {
                return;
            }

            if (!string.IsNullOrEmpty(rsp.TradeUnit))
            {
                // The lock makes the ContainsKey/TryAdd pair, the notification and the summary one
                // step per update. Readers such as GetSecuritiesFund do not take it.
                lock (this.securityfundDic)
                {
                    if (!this.securityfundDic.ContainsKey(userInfo))
                    {
                        this.securityfundDic.TryAdd(userInfo, rsp);
                    }
                    else
                    {
                        RspSecuQryFund cacheRspSecuQryFund = this.securityfundDic[userInfo];

                        List<RspQryHold> holds = ClientService.GetInstance().GetHoldByUserBase(userInfo);

                        double marketValue = 0.0;

                        // On a repeat response for a user without local trade calculation, market
                        // value comes from the user's holdings, not from the server. Example:
                        // holdings worth 3000 and 7000 with FundBalance 5000 give MarketValue
                        // 10000 and TotalAsset 15000.
                        if (!userInfo.IsTradeCalc)
                        {
                            marketValue = holds.Sum(x => x.MarketValue);
                            rsp.MarketValue = marketValue;
                            rsp.TotalAsset = marketValue + rsp.FundBalance;
                        }

                        Util.AutoCopy<RspSecuQryFund>(rsp, cacheRspSecuQryFund);
                    }

                    // Recomputed for every accepted response, so the TotalAsset sent to
                    // ClientService is always MarketValue + FundBalance. For a new user rsp is the
                    // cached record, so the cache receives this value as well.
                    rsp.TotalAsset = rsp.MarketValue + rsp.FundBalance;

                    // In the repeat case ClientService receives rsp, not the cached record.
                    ClientService.GetInstance().OnRspSecuQryFund(rsp, userInfo);

                    AggregateSecuFunds();
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Builds what the securities summary shows for the current user. When the current
        /// AccountID, lowercased, equals RefConstant.Account_AllAccount, nine amount fields are
        /// summed over every cached account; for example, EnableBalance 100 and 250 give 350.
        /// Otherwise the user's own cached record is used, or an all-zero record if none is cached
        /// yet.
        /// </summary>
        private void AggregateSecuFunds()
        {
            RspSecuQryFund sumRspSecuQryFund = new RspSecuQryFund();
            var curUserBase = ClientService.GetInstance().CurUserBase;
            if (curUserBase == null)
            {
                return;
            }

            if (curUserBase.AccountID.ToLower() == RefConstant.Account_AllAccount)
            {
                foreach (var item in this.securityfundDic.Values)
                {
                    sumRspSecuQryFund.EnableBalance += item.EnableBalance;
                    sumRspSecuQryFund.SumIncome += item.SumIncome;
                    sumRspSecuQryFund.MarketValue += item.MarketValue;
                    sumRspSecuQryFund.CurrentBalance += item.CurrentBalance;
                    sumRspSecuQryFund.TotalAsset += item.TotalAsset;
                    sumRspSecuQryFund.FundBalance += item.FundBalance;
                    sumRspSecuQryFund.FrozenBalance += item.FrozenBalance;
                    sumRspSecuQryFund.UnFrozenBalance += item.UnFrozenBalance;
                    sumRspSecuQryFund.FetchBalance += item.FetchBalance;
                }
            }
            else
            {
                if (this.securityfundDic.ContainsKey(curUserBase))
                {
                    // The cached object itself is passed on, so the formatting queued on the UI
                    // dispatcher reads whatever values it holds when it runs.
                    sumRspSecuQryFund = this.securityfundDic[curUserBase];
                }
            }

            Update(sumRspSecuQryFund, BusiType.BusiSecu);
        }

        /// <summary>
        /// Merges one futures fund response into futufundDic after filling derived fields. The
        /// cache key is the UserBase found from rsp.FundAccount. The userInfo argument only has to
        /// be non-null, and a response whose FundAccount matches no known user is dropped. Entries
        /// are kept one per MoneyType, so a user with two currencies has two records.
        /// </summary>
        internal void UpdateFutuFund(UserBase userInfo, RspFutuQryFund rsp, bool isEnd)
        {
            if (rsp == null || userInfo == null || rsp.ErrorNo != 0)
            {
                return;
            }
            
            var UserInfo = ClientService.GetInstance().GetUserBaseByStrAcount(rsp.FundAccount);
            if (UserInfo == null)
            {
                return;
            }

            lock (this.futufundDic)
            {
                // Static balance from the day's opening equity and movements. Example:
                // BeginEquityBalance 1000, BeginFutuImpawnBalance 100, FutuImpawnBalance 150,
                // InImpawnBalance 50, InBalance 200 and OutBalance 30 give 1000 - 100 + 150 - 50 +
                // 200 - 30 = 1170.
                rsp.StaticBalance = rsp.BeginEquityBalance - rsp.BeginFutuImpawnBalance
                    + rsp.FutuImpawnBalance - rsp.InImpawnBalance
                    + rsp.InBalance - rsp.OutBalance;

                rsp.TotalIncome = rsp.HoldIncome + rsp.DropIncome;
                rsp.TotalIncomeFloat = rsp.HoldIncomeFloat + rsp.DropIncomeFloat;

                // Rebuilds equity from its parts and replaces the server value only if the two
                // differ by more than 0.01. Continuing the example with TotalIncome 80,
                // BusinessFare 5 and Premium 0: 1170 + 50 + 80 - 5 + 0 = 1295. A server
                // EquityBalance of 1295.004 is kept; 1300 is replaced by 1295.
                double calcEquityBalance = rsp.StaticBalance + rsp.InImpawnBalance + rsp.TotalIncome - rsp.BusinessFare + rsp.Premium;
                if (Math.Abs(calcEquityBalance - rsp.EquityBalance) > 0.01)
                {
                    rsp.EquityBalance = calcEquityBalance;
                }

                // Uses the equity chosen just above, so MarketBalance always matches it.
                rsp.MarketBalance = rsp.EquityBalance + rsp.DynaMarketValue;

                var dicCache = this.futufundDic;
                List<RspFutuQryFund> rspFutuQryFunds;
                if (dicCache.TryGetValue(UserInfo, out rspFutuQryFunds))
                {
                    // Records are matched by currency only.
                    RspFutuQryFund cacheRspFutuQryFund = rspFutuQryFunds.FirstOrDefault(x => x.MoneyType == rsp.MoneyType);
                    if (cacheRspFutuQryFund == null)
                    {
                        rspFutuQryFunds.Add(rsp);
                    }
                    else
                    {
                        Util.AutoCopy<RspFutuQryFund>(rsp, cacheRspFutuQryFund);
                    }
                }
                else
                {
                    rspFutuQryFunds = new List<RspFutuQryFund>
                    {
                        rsp
                    };
                    dicCache.TryAdd(UserInfo, rspFutuQryFunds);
                }

                //管理资金账户
                ClientService.GetInstance().OnRspFutuQryFundNotice(rsp, UserInfo);

                // Runs inside the futufundDic lock, so the summary is rebuilt while no other
                // UpdateFutuFund call is changing the cache.
                RefreshFutuSummary();
            }
        }

        /// <summary>
        /// 修正席位账户的资金
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private double ModifyPtFundEnableFund(UserBase userInfo, double value)
        {
            // Decides how much of the position profit counts toward EnableBalance for the user's
            // trade server. The server is found by ServerKey in the trade-server config; if the
            // list is null or no entry matches, value comes back unchanged. ProfitInAvailable "2"
            // always yields 0. "1" yields 0 for value >= 0 and keeps a negative value, so 500
            // becomes 0 while -200 stays -200. Any other setting keeps value.
            string ServerProfitInAvailable = RefConstant.FUNDS_ProfitInAvailable_YES;
            ObservableCollection<ServerConfig> servers = ConfigManager.GetInstance().ServerXmlConfig.TradeServer;
            if (servers != null)
            {
                ServerConfig server = servers.FirstOrDefault(p => p.ServerKey == userInfo.ServerKey);
                if (server!=null)
                {
                    ServerProfitInAvailable = server.ProfitInAvailable;
                    if(ServerProfitInAvailable == 2.ToString() ||
                        (ServerProfitInAvailable == 1.ToString() && value >= 0)
                        )
                    {
                        value = 0;
                        return value;
                    }
                    return value;
                }
            }
            return value;
        }

        /// <summary>
        /// Recomputes a user's fund record from current holdings and republishes it; cs is the
        /// MoneyType of the futures record to update. The user is found from FundAccount, and
        /// unknown accounts are ignored. isCalcInvoke is set for the run, so a call arriving while
        /// another is in progress returns at once and is not retried. Futures and futures-master
        /// records get their income fields from holdings, credit records get option market value
        /// and equity, and securities records get market value and total asset. Each branch ends by
        /// rebuilding the matching summary.
        /// </summary>
        internal void CalcFundsByBusiType(BusiType BusiType, string FundAccount, string cs)
        {
            var UserInfo = ClientService.GetInstance().GetUserBaseByStrAcount(FundAccount);
            if (UserInfo == null)
            {
                return;
            }

            if (!isCalcInvoke)
            {
                isCalcInvoke = true;

                switch (BusiType)
                {
                    case BusiType.BusiFutu:
                    case BusiType.FutuMaster:
                        List<RspFutuQryFund> rspFutuQryFunds = null;
                        if (this.futufundDic.TryGetValue(UserInfo, out rspFutuQryFunds))
                        {
                            double dblPosiProfit = 0;

                            //持仓收益
                            double dblTradePosiProfit = 0;
                            //动态持仓市值
                            double dblTradePosiValue = 0;

                            RspFutuQryFund cacheRspFutuQryFund = rspFutuQryFunds.FirstOrDefault(x => x.MoneyType == cs);
                            if (cacheRspFutuQryFund != null)
                            {
                                // Only holdings in the same currency as the record are used.
                                List<RspQryHold> holds = ClientService.GetInstance().GetHoldByUserBase(UserInfo).Where(x => x.MoneyType == cs).ToList();

                                foreach (RspQryHold hold in holds)
                                {
                                    // Holdings whose ProductType is neither '1' nor '2' are left
                                    // out of all three sums.
                                    if (hold.ProductType == '1' || hold.ProductType == '2')
                                    {
                                        dblPosiProfit += hold.HoldIncome;
                                        dblTradePosiProfit += hold.HoldIncomeFloat;
                                        dblTradePosiValue += hold.MarketValue;
                                    }
                                }
                                // Income totals are rebuilt from the fresh hold income plus the
                                // unchanged drop income; for example, HoldIncome 200 and
                                // DropIncome 50 give TotalIncome 250.
                                cacheRspFutuQryFund.HoldIncome = dblPosiProfit;
                                cacheRspFutuQryFund.HoldIncomeFloat = dblTradePosiProfit;
                                cacheRspFutuQryFund.DynaMarketValue = dblTradePosiValue;
                                cacheRspFutuQryFund.TotalIncome = dblPosiProfit + cacheRspFutuQryFund.DropIncome;
                                cacheRspFutuQryFund.TotalIncomeFloat = dblTradePosiProfit + cacheRspFutuQryFund.DropIncomeFloat;

                                // Only BusiFutu users get equity, available balance, market
                                // balance and risk rate rebuilt here. FutuMaster records keep
                                // those fields as last received.
                                if (BusiType == BusiType.BusiFutu)
                                {
                                    // Same equity formula as in UpdateFutuFund, but applied every
                                    // time, with no 0.01 tolerance.
                                    cacheRspFutuQryFund.EquityBalance = cacheRspFutuQryFund.StaticBalance + cacheRspFutuQryFund.InImpawnBalance
                                    + cacheRspFutuQryFund.TotalIncome - cacheRspFutuQryFund.BusinessFare + cacheRspFutuQryFund.Premium;
                                    
                                    double processDblTradePosiProfit = ModifyPtFundEnableFund(UserInfo, dblPosiProfit);
                                    // f is the equity with hold income replaced by its
                                    // ModifyPtFundEnableFund result. Example: StaticBalance 1000,
                                    // InImpawnBalance 0, HoldIncome 200, DropIncome 50,
                                    // BusinessFare 10 and Premium 0 give EquityBalance 1240. With
                                    // ProfitInAvailable "1", the 200 becomes 0 and f is 1040.
                                    double f = cacheRspFutuQryFund.StaticBalance + cacheRspFutuQryFund.InImpawnBalance
                                        + processDblTradePosiProfit + cacheRspFutuQryFund.DropIncome
                                        - cacheRspFutuQryFund.BusinessFare + cacheRspFutuQryFund.Premium;

                                    // Available balance is f minus margin and frozen amounts, plus
                                    // the unfrozen balance. Continuing the example: HoldMargin
                                    // 300, FrozenMargin 40 and all other frozen fields 0 give 1040
                                    // - 300 - 40 = 700.
                                    cacheRspFutuQryFund.EnableBalance = f - cacheRspFutuQryFund.HoldMargin - cacheRspFutuQryFund.FrozenMargin
                                        - cacheRspFutuQryFund.FrozenPremium - cacheRspFutuQryFund.FrozenCommission - cacheRspFutuQryFund.FrozenBalance
                                        + cacheRspFutuQryFund.UnFrozenBalance;

                                    cacheRspFutuQryFund.MarketBalance = cacheRspFutuQryFund.EquityBalance + cacheRspFutuQryFund.DynaMarketValue;

                                    // Risk rate as a percentage of equity, for example 300 / 1240
                                    // * 100 ≈ 24.19. Equity below 0.00001, including zero and
                                    // negative values, gives 0 and avoids dividing by zero.
                                    cacheRspFutuQryFund.ClientRiskRate = cacheRspFutuQryFund.EquityBalance < 0.00001 ?
                                        0.0 : 100 * cacheRspFutuQryFund.HoldMargin / cacheRspFutuQryFund.EquityBalance;
                                }

                                // Sent even for FutuMaster records, whose only changes here are
                                // the holding-based fields.
                                ClientService.GetInstance().OnRspFutuQryFundNotice(cacheRspFutuQryFund, UserInfo);
                            }
                        }

                        // Runs even when the user has no cached futures record, refreshing the
                        // summary from the cache as it stands.
                        RefreshFutuSummary();
                        break;
                    case BusiType.Credit:
                        // Scans the keys for one equal to UserInfo, so nothing happens if the user
                        // has no credit record yet.
                        foreach (var key in this.creditfundDic.Keys)
                        {
                            if (key.Equals(UserInfo))
                            {
                                List<RspQryHold> holds = ClientService.GetInstance().GetHoldByUserBase(key);
                                double positionProfit = 0.0;
                                double optionsMarketValue = 0.0;

                                SpeedRspQryTradingAccountField cacheTradingAccount = this.creditfundDic[key];
                                // All of the user's holdings count here, without the currency or
                                // ProductType filter used for futures; for example,
                                // HoldIncomeFloat 30 and -10 give PositionProfit 20.
                                foreach (RspQryHold hold in holds)
                                {
                                    positionProfit += hold.HoldIncomeFloat;
                                    optionsMarketValue += hold.MarketValue;
                                }

                                cacheTradingAccount.OptionsMarketValue = optionsMarketValue;
                                cacheTradingAccount.PositionProfit = positionProfit;
                                // Equity is FundEquity plus the option market value just summed,
                                // for example 5000 + 1200 = 6200.
                                cacheTradingAccount.Equity = cacheTradingAccount.FundEquity + optionsMarketValue;
                                ClientService.GetInstance().OnSpeedRspQryTradingAccount(cacheTradingAccount, key);
                            }
                        }

                        AggregateCreditFunds();
                        break;
                    case BusiType.BusiSecu:
                        foreach (var key in this.securityfundDic.Keys)
                        {
                            if (key.Equals(UserInfo))
                            {
                                List<RspQryHold> holds = ClientService.GetInstance().GetHoldByUserBase(key);
                                double tmp = 0.0;

                                foreach (RspQryHold hold in holds)
                                {
                                    tmp += hold.MarketValue;
                                }

                                RspSecuQryFund cacheRspSecuQryFund = this.securityfundDic[key];
                                // Market value becomes the sum over all holdings, and TotalAsset
                                // adds FundBalance. For example, holdings of 4000 and 2000 with
                                // FundBalance 1000 give 6000 and 7000.
                                cacheRspSecuQryFund.MarketValue = tmp;
                                cacheRspSecuQryFund.TotalAsset = tmp + cacheRspSecuQryFund.FundBalance;
                                ClientService.GetInstance().OnRspSecuQryFund(cacheRspSecuQryFund, key);
                            }
                        }

                        AggregateSecuFunds();
                        break;
                    default:
                        break;
                }
                // Cleared only after the branch finishes, including the summary refresh, so calls
                // arriving during that time are skipped.
                isCalcInvoke = false;
            }            
        }

        /// <summary>
        /// 一个账户的权益，可用金额，出入金等
        /// </summary>
        internal void RefreshFutuSummary()
        {
            // Builds the futures summary for the current user and hands it to Update. Returns
            // without updating when no current user is set.
            if (ClientService.GetInstance().CurUserBase == null)
            {
                return;
            }

            // This check compares AccountID without lowercasing, unlike the securities and credit
            // summaries.
            if (ClientService.GetInstance().CurUserBase.AccountID == RefConstant.Account_AllAccount)
            {
                // In all-accounts mode a new object is summed each time. Only each user's record
                // whose MoneyType equals RefConstant.FUNDS_MAIN_MondyType_RMB is used, so other
                // currencies are not included. For example, two users with EnableBalance 1000 and
                // 500 in that currency give 1500.
                this.CurrentRspFutuQryFund = new RspFutuQryFund();
                foreach (KeyValuePair<UserBase, List<RspFutuQryFund>> kuPair in this.futufundDic)
                {
                    RspFutuQryFund cache = kuPair.Value.FirstOrDefault(x => x.MoneyType ==  RefConstant.FUNDS_MAIN_MondyType_RMB);
                    if (cache != null)
                    {
                        this.CurrentRspFutuQryFund.EnableBalance += cache.EnableBalance;
                        this.CurrentRspFutuQryFund.HoldIncomeFloat += cache.HoldIncomeFloat;
                        this.CurrentRspFutuQryFund.HoldIncome += cache.HoldIncome;
                        this.CurrentRspFutuQryFund.MarketBalance += cache.MarketBalance;
                        this.CurrentRspFutuQryFund.BeginEquityBalance += cache.BeginEquityBalance;
                        this.CurrentRspFutuQryFund.EquityBalance += cache.EquityBalance;
                        this.CurrentRspFutuQryFund.FutuImpawnBalance += cache.FutuImpawnBalance;
                        this.CurrentRspFutuQryFund.PreEntrustBalance += cache.PreEntrustBalance;
                        this.CurrentRspFutuQryFund.FrozenBalance += cache.FrozenBalance;
                        this.CurrentRspFutuQryFund.UnFrozenBalance += cache.UnFrozenBalance;
                        this.CurrentRspFutuQryFund.BusinessFare += cache.BusinessFare;
                        this.CurrentRspFutuQryFund.HoldMargin += cache.HoldMargin;
                        this.CurrentRspFutuQryFund.DropIncomeFloat += cache.DropIncomeFloat;
                        this.CurrentRspFutuQryFund.DropIncome += cache.DropIncome;

                        this.CurrentRspFutuQryFund.InBalance += cache.InBalance;
                        this.CurrentRspFutuQryFund.OutBalance += cache.OutBalance;
                        this.CurrentRspFutuQryFund.TotalIncome += cache.TotalIncome;
                        this.CurrentRspFutuQryFund.TotalIncomeFloat += cache.TotalIncomeFloat;
                        this.CurrentRspFutuQryFund.StaticBalance += cache.StaticBalance;
                        this.CurrentRspFutuQryFund.FetchBalance += cache.FetchBalance;

                        this.CurrentRspFutuQryFund.DynaMarketValue += cache.DynaMarketValue;
                        this.CurrentRspFutuQryFund.FrozenPremium += cache.FrozenPremium;
                        this.CurrentRspFutuQryFund.InPremium += cache.InPremium;
                        this.CurrentRspFutuQryFund.OutPremium += cache.OutPremium;
                        this.CurrentRspFutuQryFund.Premium += cache.Premium;
                    }
                }

                // isAllSumed true makes FormatFunds show fixed text for one configured field
                // instead of a summed value.
                Update(this.CurrentRspFutuQryFund, BusiType.BusiFutu, true);
            }
            else
            {
                List<RspFutuQryFund> rspFutuQryFunds;
                if (this.futufundDic.TryGetValue(ClientService.GetInstance().CurUserBase, out rspFutuQryFunds))
                {
                    // For one account the cached record itself is used. If it is missing, whatever
                    // CurrentRspFutuQryFund held before is shown again.
                    RspFutuQryFund rspFutuCache = rspFutuQryFunds.Find(x => x.MoneyType == RefConstant.FUNDS_MAIN_MondyType_RMB);
                    if (rspFutuCache != null)
                    {
                        this.CurrentRspFutuQryFund = rspFutuCache;
                    }
                }
                Update(this.CurrentRspFutuQryFund, BusiType.BusiFutu, false);
            }
        }

        /// <summary>
        /// Merges one credit trading-account response into creditfundDic under its lock. Null
        /// arguments, a nonzero ErrorNo or an empty AccountID drop the response. TotalMargin is
        /// derived first; for example, FundEquity 5000, FrozenBalance 300 and UnFrozenBalance 100
        /// give 4800. A new user's response then becomes the cached record, or an existing record
        /// is passed with it to Util.AutoCopy. Afterwards ClientService is notified with res and
        /// the credit summary is rebuilt.
        /// </summary>
        internal void UpdateTradingAccount(UserBase a, SpeedRspQryTradingAccountField res, bool isEnd)
        {
            if (a == null || res == null)
            {
                return;
            }
            
            if (res.ErrorNo != 0)
            {
                return;
            }

            if (!string.IsNullOrEmpty(res.AccountID))
            {
                lock (this.creditfundDic)
                {
                    res.TotalMargin = res.FundEquity - res.FrozenBalance + res.UnFrozenBalance;
                    if (!this.creditfundDic.ContainsKey(a))
                    {
                        this.creditfundDic.TryAdd(a, res);
                    }
                    else
                    {
                        Util.AutoCopy<SpeedRspQryTradingAccountField>(res, this.creditfundDic[a]);
                    }

                    ClientService.GetInstance().OnSpeedRspQryTradingAccount(res, a);

                    AggregateCreditFunds();
                }
            }
        }

        /// <summary>
        /// Credit counterpart of AggregateSecuFunds. In all-accounts mode fifteen fields are summed
        /// over every cached record; for example, AvailableBalance 800 and 200 give 1000. Otherwise
        /// the current user's cached record is shown, or an all-zero record when none is cached.
        /// </summary>
        private void AggregateCreditFunds()
        {
            SpeedRspQryTradingAccountField sumInfo = new SpeedRspQryTradingAccountField();
            var curUserBase = ClientService.GetInstance().CurUserBase;
            if (curUserBase == null)
            {
                return;
            }

            if (curUserBase.AccountID.ToLower() == RefConstant.Account_AllAccount)
            {
                foreach (var item in this.creditfundDic.Values)
                {
                    sumInfo.Equity += item.Equity;
                    sumInfo.YdFundEquity += item.YdFundEquity;
                    sumInfo.AvailableBalance += item.AvailableBalance;
                    sumInfo.Commission += item.Commission;
                    sumInfo.Margin += item.Margin;
                    sumInfo.Premium += item.Premium;
                    sumInfo.CloseProfit += item.CloseProfit;
                    sumInfo.PositionProfit += item.PositionProfit;
                    sumInfo.PositionProfitByDate += item.PositionProfitByDate;
                    sumInfo.Deposit += item.Deposit;
                    sumInfo.Withdraw += item.Withdraw;
                    sumInfo.FundEquity += item.FundEquity;
                    sumInfo.OptionsMarketValue += item.OptionsMarketValue;
                    sumInfo.WithdrawBalance += item.WithdrawBalance;
                    sumInfo.TotalMargin += item.TotalMargin;
                }
            }
            else
            {
                if (this.creditfundDic.ContainsKey(curUserBase))
                {
                    sumInfo = this.creditfundDic[curUserBase];
                }
            }

            Update(sumInfo, BusiType.Credit);
        }

        /// <summary>
        /// 当前用户下多个账户的期货资金信息,
        /// 汇总界面用
        /// </summary>
        /// <returns></returns>
        internal List<RspFutuQryFund> GetAllFutuFunds()
        {
            // Flattens every user's futures records into a new list. The list is new, but its
            // elements are the cached objects, so they keep changing with later merges.
            List<RspFutuQryFund> result = new List<RspFutuQryFund>();
            foreach (var entry in this.futufundDic)
            {
                result.AddRange(entry.Value);
            }
            return result;
        }

        /// <summary>
        /// 用户下资金
        /// </summary>
        /// <param name="userBase"></param>
        /// <returns></returns>
        internal List<RspFutuQryFund> GetFutuFundsByUser(UserBase userBase)
        {
            // Returns the cached list instance itself when present, so a caller sees later
            // additions. An unknown user gets a new empty list. A null userBase makes
            // ConcurrentDictionary.TryGetValue throw ArgumentNullException.
            if (this.futufundDic.TryGetValue(userBase, out var value))
            {
                return value;
            }
            return new List<RspFutuQryFund>();
        }

        /// <summary>
        /// 当前用户下多个账户的主账户资金信息,
        /// 汇总界面用
        /// </summary>
        /// <returns></returns>
        internal List<RspFutuQryFund> GetAllMainAccountFutuFunds()
        {
            // Reads optionfundDic, which only QueryMainAccountFunds fills; the elements are the
            // cached objects.
            List<RspFutuQryFund> result = new List<RspFutuQryFund>();
            foreach (var entry in this.optionfundDic)
            {
                result.AddRange(entry.Value);
            }
            return result;
        }

        internal List<RspSecuQryFund> GetAllSecuritiesFunds()
        {
            // Snapshot of the cached records at the time of the call.
            return this.securityfundDic.Values.ToList();
        }

        internal List<SpeedRspQryTradingAccountField> GetAllTradingAccounts()
        {
            return this.creditfundDic.Values.ToList();
        }

        /// <summary>
        /// 某账户的资金，考虑多币种
        /// </summary>
        /// <param name="userBase"></param>
        /// <returns></returns>
        internal RspFutuQryFund GetFutuFund(UserBase userBase, string moneyType = "0")
        {
            // Returns null for a null user, an unknown user or a currency with no record;
            // moneyType defaults to "0".
            RspFutuQryFund result = null;
            if (userBase == null)
            {
                return result;
            }

            var dicCache = this.futufundDic;
            List<RspFutuQryFund> rspFutuQryFunds;
            if (dicCache.TryGetValue(userBase, out rspFutuQryFunds))
            {
                result = rspFutuQryFunds.FirstOrDefault(x => x.MoneyType == moneyType);
            }
            return result;
        }

        internal RspSecuQryFund GetSecuritiesFund(UserBase userBase)
        {
            RspSecuQryFund result = null;
            // A null userBase makes ContainsKey throw ArgumentNullException; a missing user
            // returns null.
            if (this.securityfundDic.ContainsKey(userBase))
            {
                result = this.securityfundDic[userBase];
            }

            return result;
        }

        internal SpeedRspQryTradingAccountField GetTradingAccount(UserBase userBase)
        {
            SpeedRspQryTradingAccountField result = null;
            if (this.creditfundDic.ContainsKey(userBase))
            {
                result = this.creditfundDic[userBase];
            }

            return result;
        }

        /// <summary>
        /// 清除所有配资金信息
        /// </summary>
        internal void ClearFunds()
        {
            // Empties the futures, securities and credit caches. Nothing is sent to Update here,
            // so the formatted fund items keep their values until the next update.
            this.futufundDic.Clear();
            this.securityfundDic.Clear();
            this.creditfundDic.Clear();
        }

        /// <summary>
        /// Reads the configured field list for busiType on the calling thread, then queues the
        /// formatting on the UI dispatcher with BeginInvoke, which returns without waiting. The
        /// fund object is read when the queued action runs, so a cached record changed in between
        /// shows its newer values. valueType is the runtime type of fund, so reflection sees its
        /// actual properties.
        /// </summary>
        private static void Update<T>(T fund, BusiType busiType, bool isAllSumed = false)
        {
            List<Funds> fundItems = ConfigManager.GetInstance().FundConfig.GetFundsParm(busiType);
            Type valueType = fund.GetType();
            UiDispatcher.BeginInvoke(new Action(() =>
            {
                FormatFunds(fundItems, fund, valueType, isAllSumed);
            }), false);
        }

        /// <summary>
        /// Writes each configured Funds item's Value from the property of the same name on target.
        /// Two fields named by StringTable entries are skipped entirely, and in summed mode one
        /// more gets fixed text instead. A name with no matching property gives null, which leaves
        /// the item's Value as it was; a getter that throws gives an empty string. Fields whose
        /// lowercased name contains either of two StringTable substrings also get an UpDownFlag
        /// from the sign of the formatted value.
        /// </summary>
        private static void FormatFunds<T>(List<Funds> fundItems, T target, Type valueType, bool isAllSumed)
        {
            foreach (Funds item in fundItems)
            {
                if (item.Field == StringTable.StringLookup.GetString(9374) || item.Field == StringTable.StringLookup.GetString(9398))
                {
                    continue;
                }

                if (isAllSumed && item.Field == StringTable.StringLookup.GetString(9424))
                {
                    item.Value = StringTable.StringLookup.GetString(9456);
                    continue;
                }

                object value = string.Empty;
                try
                {
                    // Type.GetProperty returns null for an unknown name, and the null-conditional
                    // operator then yields null instead of throwing.
                    value = valueType.GetProperty(item.Field)?.GetValue(target, null);
                }
                catch
                {
                    value = string.Empty;
                }

                try
                {
                    if (value != null)
                    {
                        item.Value = string.Format(StringTable.StringLookup.GetString(9464), value);
                    }

                    if (item.Field.ToLower().Contains(StringTable.StringLookup.GetString(9478))
                        || item.Field.ToLower().Contains(StringTable.StringLookup.GetString(9494)))
                    {
                        double number;
                        // The sign check runs on the formatted text. For example, "12.50" sets Up,
                        // "-3" sets Down and "0" sets None; text that does not parse as a double
                        // leaves the flag unchanged.
                        if (double.TryParse(item.Value, out number))
                        {
                            if (number > 0)
                            {
                                item.UpDownFlag = UpDownFlag.Up;
                            }
                            else if (number < 0)
                            {
                                item.UpDownFlag = UpDownFlag.Down;
                            }
                            else
                            {
                                item.UpDownFlag = UpDownFlag.None;
                            }
                        }
                    }
                }
                catch
                {
                    item.Value = value.ToString();
                }
            }
        }

        /// <summary>
        /// Turns a locally calculated trading-account push into the record type for the user's
        /// business type. It then sends that record through the same update path as a server
        /// response, with isEnd true. Pushes for unknown users, or users with IsTradeCalc false,
        /// are ignored.
        /// </summary>
        private void FundsService_OnRtnCalcTradingAccountNotify(CalcTradingAccount account)
        {
            var userBase = ClientService.GetInstance().GetUserBaseByStrAcount(account.FundAccount);
            if (userBase == null || !userBase.IsTradeCalc)
            {
                return;
            }

            switch (userBase.BusiType)
            {
                case BusiType.BusiFutu:
                case BusiType.FutuMaster:
                case BusiType.BusiVelmeNia:
                    // The Yd values become the Begin fields. PreEntrustBalance adds the three
                    // frozen amounts, for example 100 + 20 + 5 = 125. UpdateFutuFund will then
                    // recompute StaticBalance and TotalIncome from these fields, and replaces
                    // EquityBalance if it differs from the rebuilt value by more than 0.01.
                    RspFutuQryFund futuFund = new RspFutuQryFund
                    {
                        FundAccount = account.FundAccount,
                        BeginBalance = account.YdBalance,
                        BeginHoldMargin = account.YdPositionMargin,
                        BeginEquityBalance = account.YdFundEquity,
                        BeginFutuImpawnBalance = account.YdWarrantMortgage,
                        EquityBalance = account.FundEquity,
                        DynaMarketValue = account.OptionsMarketValue,
                        MarketBalance = account.Equity,
                        EnableBalance = account.AvailableBalance,
                        FetchBalance = account.WithdrawBalance,
                        HoldMargin = account.Margin,
                        PreEntrustBalance = account.FrozenMargin + account.FrozenPremium + account.FrozenCommission,
                        FrozenMargin = account.FrozenMargin,
                        FrozenPremium = account.FrozenPremium,
                        FrozenCommission = account.FrozenCommission,
                        ClientRiskRate = account.RiskDegree,
                        Premium = account.Premium,
                        BusinessFare = account.Commission,
                        DropIncome = account.CloseProfitByDate,
                        HoldIncome = account.PositionProfitByDate,
                        DropIncomeFloat = account.CloseProfit,
                        HoldIncomeFloat = account.PositionProfit,
                        InBalance = account.Deposit,
                        OutBalance = account.Withdraw,
                        InImpawnBalance = account.FundMortgage,
                        FutuImpawnBalance = account.WarrantMortgage,
                        FrozenBalance = account.FrozenBalance,
                        UnFrozenBalance = account.UnFrozenBalance,
                        MoneyType = account.CurrencyID
                    };
                    UpdateFutuFund(userBase, futuFund, true);
                    break;
                case BusiType.Credit:
                    // MoneyType takes only the first character of CurrencyID.
                    SpeedRspQryTradingAccountField tradingAccount = new SpeedRspQryTradingAccountField
                    {
                        AccountID = account.FundAccount,
                        YdFundEquity = account.YdFundEquity,
                        FundEquity = account.FundEquity,
                        OptionsMarketValue = account.OptionsMarketValue,
                        Equity = account.Equity,
                        AvailableBalance = account.AvailableBalance,
                        WithdrawBalance = account.WithdrawBalance,
                        Margin = account.Margin,
                        RiskDegree = account.RiskDegree,
                        Premium = account.Premium,
                        Commission = account.Commission,
                        FrozenMargin = account.FrozenMargin,
                        FrozenPremium = account.FrozenPremium,
                        FrozenCommission = account.FrozenCommission,
                        CloseProfit = account.CloseProfit,
                        PositionProfit = account.PositionProfit,
                        CloseProfitByDate = account.CloseProfitByDate,
                        PositionProfitByDate = account.PositionProfitByDate,
                        Deposit = account.Deposit,
                        Withdraw = account.Withdraw,
                        FundMortgage = account.FundMortgage,
                        WarrantMortgage = account.WarrantMortgage,
                        FrozenBalance = account.FrozenBalance,
                        UnFrozenBalance = account.UnFrozenBalance,
                        MoneyType = account.CurrencyID[0],
                        HedgeRiskDegree = account.HedgeRiskDegree
                    };
                    UpdateTradingAccount(userBase, tradingAccount, true);
                    break;
                case BusiType.BusiSecu:
                    // TradeUnit is set to the fund account so that UpdateSecuritiesFund's
                    // non-empty TradeUnit check passes when FundAccount is non-empty. TotalAsset
                    // starts at 0, but UpdateSecuritiesFund sets it to MarketValue + FundBalance,
                    // which here is FundEquity + 0. Because IsTradeCalc is true, the
                    // holdings-based market-value branch there is skipped.
                    RspSecuQryFund secuFund = new RspSecuQryFund
                    {
                        BranchNo = 0,
                        PtinvestAccount = account.FundAccount,
                        TradeUnit = account.FundAccount,
                        MoneyType = account.CurrencyID,
                        TotalAsset = 0.0,
                        SumIncome = 0.0,
                        MarketValue = account.FundEquity,
                        CurrentBalance = account.Equity,
                        EnableBalance = account.AvailableBalance,
                        FrozenBalance = 0.0,
                        UnFrozenBalance = 0.0,
                        FundBalance = 0.0,
                        PositionStr = "",
                        EntrustBuyBalance = 0.0,
                        FetchBalance = account.WithdrawBalance,
                        RealBuyBalance = 0.0
                    };
                    UpdateSecuritiesFund(userBase, secuFund, true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 查询主账户、从账户下的全部资金
        /// </summary>
        internal void QueryAllFunds(ReqQryField req)
        {
            // Unlike the timer path, this queries the first user's own funds directly with
            // QueryFundsForUser, alongside its operator limit and main-account funds. Every
            // filtered user is then queried the same way. Nothing waits for responses; each
            // arrives later through its callback.
            var userBase = UserLoginMgr.GetInstance().GetFirstUser();
            if (userBase != null)
            {
                QueryOperatorLimit(new ReqOperatorLimitQry(), userBase);
                QueryFundsForUser(req, userBase);
                QueryMainAccountFunds(req);
            }

            foreach (UserBase user in UserLoginMgr.GetInstance().GetFilteredUsers())
            {
                QueryFundsForUser(req, user);
            }
        }

        /// <summary>
        /// 查询交易账户下的资金
        /// </summary>
        internal int QueryFundsForUser(ReqQryField req, UserBase userBase)
        {
            // Sends one fund query for userBase and routes the answer by business type. Returns -1
            // when the user has no trade API or its BusiType is not listed; otherwise it returns
            // the value from QryFund. Every callback first reports ErrorNo, ErrorInfo and the end
            // flag to UserLoginMgr under the QryAccount query type, then merges the record.
            NLogger.LogSysDebug("==QryFund.", "");
            var clientTradeApi = ClientTradeApiMgr.GetIntance().TradeApi(userBase);
            if (clientTradeApi == null)
            {
                return -1;
            }

            int reqNo = -1;
            // Only the futures branch sends this copy; the credit and securities branches pass req
            // itself.
            ReqQryField reqField = req.CopyNew();
            switch (userBase.BusiType)
            {
                case BusiType.BusiFutu:
                case BusiType.FutuMaster:
                case BusiType.FutuSimulator:
                case BusiType.BusiVelmeNia:
                // The option accounts' UFX connector answers with the futures fund record.
                case BusiType.BusiSopt:
                    reqNo = clientTradeApi.QryFund(reqField, (obj, isEnd) =>
                    {
                        UserLoginMgr.GetInstance().DispatchResponse(RefConstant.tradeQueryType.QryAccount, userBase, new ResponseInfo
                        {
                            ErrorNo = obj.ErrorNo,
                            ErrorInfo = obj.ErrorInfo,
                            isFinish = isEnd
                        }, false);

                        // Runs before TradeCalcService sees obj. When UpdateFutuFund accepts the
                        // record, the calculator receives it with StaticBalance, TotalIncome and
                        // the checked EquityBalance already filled in.
                        UpdateFutuFund(userBase, obj, isEnd);

                        TradeCalcService.GetInstance().OnRtnTradingAccount(ClientService.GetInstance().GetOprUsers(), userBase, obj);
                    });
                    break;
                case BusiType.Credit:
                    reqNo = clientTradeApi.QryFund(req, (obj, isEnd) =>
                    {
                        UserLoginMgr.GetInstance().DispatchResponse(RefConstant.tradeQueryType.QryAccount, userBase, new ResponseInfo
                        {
                            ErrorNo = obj.ErrorNo,
                            ErrorInfo = obj.ErrorInfo,
                            isFinish = isEnd
                        }, false);

                        // A MoneyType of char 0 is replaced by RefConstant.FUNDS_MondyType_RMB;
                        // Convert.ToChar on a string needs exactly one character.
                        if (obj.MoneyType == 0)
                        {
                            obj.MoneyType = System.Convert.ToChar(RefConstant.FUNDS_MondyType_RMB);
                        }
                        UpdateTradingAccount(userBase, obj, isEnd);
                    });
                    break;
                case BusiType.BusiSecu:
                    reqNo = clientTradeApi.QryFund(req, (obj, isEnd) =>
                    {
                        UserLoginMgr.GetInstance().DispatchResponse(RefConstant.tradeQueryType.QryAccount, userBase, new ResponseInfo
                        {
                            ErrorNo = obj.ErrorNo,
                            ErrorInfo = obj.ErrorInfo,
                            isFinish = isEnd
                        }, false);

                        UpdateSecuritiesFund(userBase, obj, isEnd);
                    });
                    break;
            }

            return reqNo;
        }

        /// <summary>
        /// 查询主账户(有限资金账户内期货账户总资金字段)
        /// </summary>
        internal void QueryMainAccountFunds(ReqQryField req)
        {
            // Queries the main account's futures fund records for the first user and caches them
            // in optionfundDic. With no first user or no trade API, the null-conditional call
            // sends nothing. Responses with an error or an empty FundAccount are dropped after
            // being reported to UserLoginMgr. StaticBalance and income totals are derived as in
            // UpdateFutuFund, but EquityBalance is kept as received and no summary is rebuilt.
            var userBase = UserLoginMgr.GetInstance().GetFirstUser();
            var clientTradeApi = ClientTradeApiMgr.GetIntance().TradeApi(userBase);
            clientTradeApi?.QryMainAccountFund(req, (rsp, isEnd) =>
            {
                UserLoginMgr.GetInstance().DispatchResponse(RefConstant.tradeQueryType.QryAccount, userBase, new ResponseInfo
                {
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    isFinish = isEnd
                }, false);

                if (rsp == null || rsp.ErrorNo != 0)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(rsp.FundAccount))
                {
                    lock (this.optionfundDic)
                    {
                        rsp.StaticBalance = rsp.BeginEquityBalance - rsp.BeginFutuImpawnBalance
                            + rsp.FutuImpawnBalance - rsp.InImpawnBalance
                            + rsp.InBalance - rsp.OutBalance;

                        rsp.TotalIncome = rsp.HoldIncome + rsp.DropIncome;
                        rsp.TotalIncomeFloat = rsp.HoldIncomeFloat + rsp.DropIncomeFloat;

                        var dicCache = this.optionfundDic;
                        List<RspFutuQryFund> rspFutuQryFunds;
                        if (dicCache.TryGetValue(userBase, out rspFutuQryFunds))
                        {
                            // Matched by both FundAccount and MoneyType, so one user's list holds
                            // a record per fund account and currency.
                            RspFutuQryFund cacheRspFutuQryFund = rspFutuQryFunds.FirstOrDefault(x => x.FundAccount == rsp.FundAccount && x.MoneyType == rsp.MoneyType);
                            if (cacheRspFutuQryFund == null)
                            {
                                rspFutuQryFunds.Add(rsp);
                            }
                            else
                            {
                                Util.AutoCopy<RspFutuQryFund>(rsp, cacheRspFutuQryFund);
                            }
                        }
                        else
                        {
                            rspFutuQryFunds = new List<RspFutuQryFund>
                            {
                                rsp
                            };
                            dicCache.TryAdd(userBase, rspFutuQryFunds);
                        }

                        //管理资金账户
                        ClientService.GetInstance().OnRspFutuQryMainAccountFund(rsp, userBase);
                    }
                }
            });
        }

        /// <summary>
        /// Requests the operator's limit figures and writes each one into the matching TraderInfo
        /// on the UI dispatcher. bFirst is captured once per call and shared by all callbacks of
        /// that request. The first queued UI action resets every trader's Value to one fixed text,
        /// so traders missing from this answer do not keep old figures; later actions only set
        /// their own trader.
        /// </summary>
        internal void QueryOperatorLimit(ReqOperatorLimitQry req, UserBase userBase)
        {
            bool bFirst = true;
            var clientTradeApi = ClientTradeApiMgr.GetIntance().TradeApi(userBase);
            clientTradeApi?.ReqQryOperatorLimit(req, (rsp, isEnd) =>
            {
                UserLoginMgr.GetInstance().DispatchResponse(RefConstant.tradeQueryType.QryAccountLimitFund, userBase, new ResponseInfo
                {
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    isFinish = isEnd
                }, false);

                UiDispatcher.BeginInvoke(new Action(() =>
                {
                    List<TraderInfo> infos = ClientService.GetInstance().AllTraderInfos;
                    if (bFirst)
                    {
                        foreach (TraderInfo trader in infos)
                        {
                            trader.Value = StringTable.StringLookup.GetString(9456);
                        }
                        bFirst = false;
                    }

                    TraderInfo info = infos.FirstOrDefault(p => p.TraderID.Equals(rsp.TraderId));
                    if (info != null)
                    {
                        // Two decimals with group separators; for example, 1234567.891 becomes
                        // "1,234,567.89" under en-US formatting.
                        info.Value = string.Format("{0:N2}", rsp.EnanbleLimit);
                    }
                }));
            });
        }
    }
}
