/*
 * Keeps the position records of logged-in users and recomputes their market value and floating
 * income as quotes arrive. QueryHolds sends a hold query whose responses go through UpdateHold,
 * which adds quote data and derives missing prices, updates a per-user HoldTracker, and passes the
 * record to PushHoldChange. PushHoldChange stores a copy per user and hold key, adds it to the
 * flat list, subscribes to the code's quotes and notifies ClientService. Users marked IsTradeCalc
 * are fed instead by OnCalcInvestorPosition, which builds records from position events. Each quote
 * then reaches CalcHoldProfit, which edits the stored records in place and forwards each affected
 * fund account to the funds service.
 */
namespace Prironor.Business.Core.Services.Detail
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using HoldTracking;
    using Prironor.Api.CmdApi;
    using Prironor.Api.TradeApi.Mgr;
    using Prironor.Business.Calc.Services;
    using Prironor.DataModel.Common;
    using Prironor.DataModel.Hq;
    using Prironor.DataModel.Hq.Rsponse;
    using Prironor.DataModel.Request;
    using Prironor.DataModel.Rsponse;
    using Prironor.DataModel.TradeCalc;

    public class HoldsMgr : IQuoteSubscriber
    {
        /// <summary>
        /// Created by the static constructor; Lazy builds the single instance on the first
        /// GetInstance call.
        /// </summary>
        private static Lazy<HoldsMgr> _instance;
        /// <summary>
        /// Per-user trackers that UpdateHold upserts into and GetUserHolds reads from. ClearHolds
        /// leaves them untouched.
        /// </summary>
        private ConcurrentDictionary<UserBase, HoldTracker> holdTrackers;

        /// <summary>
        /// Flat list of every stored record across users, and the object locked around every read
        /// or write of it. It has no duplicate check of its own: entries are added only when the
        /// hold key is new in userHolds.
        /// </summary>
        private List<RspQryHold> allHolds;

        /// <summary>
        /// Per-user map from RspQryHoldEx.GetHoldKey to the stored record. The same objects are
        /// also in allHolds, so edits made through either one show in both.
        /// </summary>
        private ConcurrentDictionary<UserBase, ConcurrentDictionary<string, RspQryHold>> userHolds;

        private QuoteSubscriber _QuoteSubscriber;

        /// <summary>
        /// While true, any quote that reaches CalcHoldProfit is dropped, not queued.
        /// </summary>
        private bool isCalculating = false;

        public static HoldsMgr GetInstance()
        {
            return _instance.Value;
        }

        public QuoteSubscriber QuoteSubscriber
        {
            get { return _QuoteSubscriber; }
            set { _QuoteSubscriber = value; }
        }

        private HoldsMgr()
        {
            holdTrackers = new ConcurrentDictionary<UserBase, HoldTracker>();
            allHolds = new List<RspQryHold>();
            userHolds = new ConcurrentDictionary<UserBase, ConcurrentDictionary<string, RspQryHold>>();
            // Removing the handler before adding it keeps this instance's handler attached at most
            // once.
            ClientService.GetInstance().CodeInfoInitNotify -= OnCodeInfoInit;
            ClientService.GetInstance().CodeInfoInitNotify += OnCodeInfoInit;

            TradeCalcService.GetInstance().OnRtnCalcInvestorPositionNotify -= OnCalcInvestorPosition;
            TradeCalcService.GetInstance().OnRtnCalcInvestorPositionNotify += OnCalcInvestorPosition;

            // The subscriber is tagged with the class name. Its QuoteReceived event drives
            // CalcHoldProfit.
            QuoteSubscriber = new QuoteSubscriber();
            QuoteSubscriber.Subscriber = this.GetType().Name;
            QuoteSubscriber.QuoteReceived += OnQuoteReceived;
        }

        private void OnQuoteReceived(RspQryHQSnapshot obj)
        {
            CalcHoldProfit(obj);
        }

        /// <summary>
        /// Records that have a nonzero ErrorNo or an empty EntrustCode are ignored. With a null
        /// user, nothing is stored or pushed.
        /// </summary>
        internal void UpdateHold(UserBase info, RspQryHold hold, bool isEnd)
        {
            if (hold.ErrorNo != 0)
                return;
            if (string.IsNullOrEmpty(hold.EntrustCode))
                return;
            if (info != null)
            {
                // Gets or creates the user's tracker. TryAdd runs only after a failed lookup.
                HoldTracker tracker = null;
                holdTrackers.TryGetValue(info, out tracker);
                if (tracker == null)
                {
                    tracker = new HoldTracker();
                    holdTrackers.TryAdd(info, tracker);
                }

                // The latest quote supplies the display name and option type. Without a quote,
                // those fields and the price derivation below are skipped.
                RspQryHQSnapshot hqSnap = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                if (hqSnap != null)
                {
                    hold.CodeName = hqSnap.CodeName;
                    hold.OptionType = hqSnap.OptionsType;
                }

                // A missing price is derived per contract unit. For example, OpenCost 68000 with
                // HoldAmount 2 and ContractUnit 10 gives CostPrice 3400. AveragePrice is derived
                // the same way from CostBalace. Nothing is derived when HoldAmount is zero or
                // negative.
                if (hold.AveragePrice == 0 || hold.CostPrice == 0)
                {
                    if (hold.HoldAmount > 0 && hqSnap != null)
                    {
                        if (hold.CostPrice == 0)
                        {
                            hold.CostPrice = hold.OpenCost / hold.HoldAmount / hqSnap.ContractUnit;
                        }
                        if (hold.AveragePrice == 0)
                        {
                            hold.AveragePrice = hold.CostBalace / hold.HoldAmount / hqSnap.ContractUnit;
                        }
                        // For product type '7', the cost price is replaced by the average price,
                        // even when the query supplied a cost price.
                        if (hqSnap.ProductType == '7')
                        {
                            hold.CostPrice = hold.AveragePrice;
                        }
                    }
                }
                // A record with no product type takes both the exchange and the product type from
                // the quote.
                if (hold.ProductType == 0 && hqSnap != null)
                {
                    hold.ExchangeType = hqSnap.ExchangeType;
                    hold.ProductType = hqSnap.ProductType;
                }
                // The tracker receives the record before PushHoldChange copies it into the stored
                // collections.
                tracker.UpsertHold(hold);
                PushHoldChange(info, hold, isEnd);
            }

        }

        /// <summary>
        /// Merges one record into the stored collections and notifies ClientService when something
        /// changed.
        /// </summary>
        internal void PushHoldChange(UserBase info, RspQryHold hold, bool isEnd)
        {
            // Trade-calc users are skipped here because OnCalcInvestorPosition fills their
            // records.
            if (info.IsTradeCalc)
                return;
            if (hold.ErrorNo != 0)
                return;
            if (string.IsNullOrEmpty(hold.EntrustCode))
                return;

            if (info != null)
            {
                ConcurrentDictionary<string, RspQryHold> list = null;
                userHolds.TryGetValue(info, out list);
                if (list == null)
                {
                    list = new ConcurrentDictionary<string, RspQryHold>();
                    userHolds.TryAdd(info, list);
                }
                // Records with the same hold key belong to one stored entry, and later records
                // update that entry.
                var key = RspQryHoldEx.GetHoldKey(hold);
                RspQryHold old = null;
                list.TryGetValue(key, out old);
                bool isChanged = false;

                // On first sight, a copy is stored with the owning user attached. Later callers
                // that keep the incoming object do not share the stored one.
                if (old == null)
                {
                    isChanged = true;
                    old = hold.Copy();
                    old.UserInfo = info;
                    list.TryAdd(key, old);
                    AddHold(old);
                    // Quotes for the new code now reach CalcHoldProfit.
                    ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber,hold.EntrustCode,hold.ExchangeType);
                }

                // RealEnableAmount, HoldIncome and HoldIncomeFloat are copied but not compared: a
                // change in them alone does not trigger an update. When a compared field does
                // change, the incomes are overwritten with the incoming values until the next
                // quote recomputes them.
                if (old.EnableAmount != hold.EnableAmount || old.CurrentAmount != hold.CurrentAmount
                    || old.HoldAmount != hold.HoldAmount || old.CostPrice != hold.CostPrice
                    || old.AveragePrice != hold.AveragePrice || old.HoldMargin != hold.HoldMargin
                    || old.TASPositionVolumn != hold.TASPositionVolumn
                    || old.TASPositionPrice != hold.TASPositionPrice
                    || old.CanCombAmount != hold.CanCombAmount)
                {
                    isChanged = true;
                    old.HoldAmount = hold.HoldAmount;
                    old.EnableAmount = hold.EnableAmount;
                    old.RealEnableAmount = hold.RealEnableAmount;
                    old.CurrentAmount = hold.CurrentAmount;
                    old.AveragePrice = hold.AveragePrice;
                    old.CostPrice = hold.CostPrice;
                    old.HoldIncome = hold.HoldIncome;
                    old.HoldIncomeFloat = hold.HoldIncomeFloat;
                    old.HoldMargin = hold.HoldMargin;
                    old.TASPositionPrice = hold.TASPositionPrice;
                    old.TASPositionVolumn = hold.TASPositionVolumn;
                    old.CanCombAmount = hold.CanCombAmount;
                }
                if (isChanged)
                {
                    // The stored record is sent, not the incoming one.
                    ClientService.GetInstance().OnRspQryHold(old);
                }
            }
        }

        internal void ClearHolds()
        {
            lock (allHolds)
            {
                // The flat list and userHolds are both cleared, so PushHoldChange or
                // OnCalcInvestorPosition add each key to allHolds again. The trackers keep their
                // entries.
                allHolds.Clear();
                userHolds.Clear();
            }
        }

        /// <summary>
        /// Returns a new list, but its items are the stored records themselves.
        /// </summary>
        internal List<RspQryHold> GetAllHolds()
        {
            List<RspQryHold> holds = new List<RspQryHold>();
            lock (allHolds)
            {
                holds = allHolds.ToList();
            }
            return holds;
        }

        internal List<RspQryHold> GetHoldsByUser(UserBase info)
        {
            List<RspQryHold> holds = new List<RspQryHold>();
            lock (allHolds)
            {
                // Users are matched by GetUserKey, not by object identity.
                holds = allHolds.Where(x => x.GetUserKey() == info.GetUserKey()).ToList();
            }
            return holds;
        }

        /// <summary>
        /// Reads from the tracker, not from allHolds. A user without a tracker gets an empty list.
        /// </summary>
        internal List<RspQryHold> GetUserHolds(UserBase info)
        {
            List<RspQryHold> holds = new List<RspQryHold>();
            HoldTracker tracker = null;
            if (holdTrackers.TryGetValue(info, out tracker) && tracker != null)
            {
                return tracker.GetNewHolds();
            }
            return holds;
        }

        internal List<RspQryHold> GetHoldsByTrader(string traderID)
        {
            List<RspQryHold> holds = new List<RspQryHold>();
            lock (allHolds)
            {
                holds = allHolds.Where(x => x.TraderId == traderID).ToList();
            }
            return holds;
        }

        internal List<RspQryHold> GetHoldsByTraderAndUser(string traderID, UserBase user)
        {
            List<RspQryHold> holds = new List<RspQryHold>();
            lock (allHolds)
            {
                holds = allHolds.Where(x => x.TraderId == traderID && x.GetUserKey() == user.GetUserKey()).ToList();
            }
            return holds;
        }

        /// <summary>
        /// A whitespace hedgetype, which is the default, matches every hedge value. Otherwise only
        /// holds with that exact Hedge match. A null user or an empty code returns an empty list.
        /// </summary>
        internal List<RspQryHold> GetHoldsByCode(UserBase info, string code, char bs, char hedgetype = ' ')
        {
            var ret = new List<RspQryHold>();
            if (info == null || string.IsNullOrEmpty(code))
                return ret;

            List<RspQryHold> holds = new List<RspQryHold>();
            lock (allHolds)
            {
                holds = allHolds.Where(
                    x => x.GetUserKey() == info.GetUserKey() && x.EntrustCode == code && x.EntrustBs == bs && (char.IsWhiteSpace(hedgetype)||x.Hedge==hedgetype)).ToList();
            }

            return holds;
        }

        /// <summary>
        /// Prices every stored hold whose code matches the snapshot, writing LastPrice, MarketValue
        /// and incomes on the shared records.
        /// </summary>
        public void CalcHoldProfit(RspQryHQSnapshot value)
        {
            // The flag is cleared on every early return and at the end, so a dropped snapshot
            // never blocks later ones.
            if (!isCalculating)
            {
                isCalculating = true;
                if (value == null)
                {
                    isCalculating = false;
                    return;
                }
                // Prices below 0.000001 count as missing. The order tried is the last price, then
                // the previous settlement, then the previous close. If all three are missing,
                // nothing is changed.
                double newPrice = value.LastPx;
                if (newPrice < 0.000001)
                {
                    newPrice = value.PrevSettlement;
                }
                if (newPrice < 0.000001)
                {
                    newPrice = value.PreClosePx;
                }
                if (newPrice < 0.000001)
                {
                    isCalculating = false;
                    return;
                }
                BusiType busiType = 0;
                List<RspQryHold> holds = new List<RspQryHold>();
                lock (allHolds)
                {
                    // Holds are matched by code alone. Holds with that code on any exchange take
                    // this price.
                    holds = allHolds.Where(p => p.EntrustCode == value.Code).ToList();
                }
                // Keeps one entry per fund account. When accounts repeat, the last hold's
                // MoneyType wins.
                Dictionary<string, string> moneyTypeDic = new Dictionary<string, string>();
                foreach (var item in holds)
                {
                    moneyTypeDic[item.FundAccount] = item.MoneyType;
                    item.LastPrice = newPrice;
                    switch (value.ProductType)
                    {
                        // Here HoldAmount × price is used with no contract unit. When CostPrice is
                        // not positive, the earlier floating income is kept and also copied into
                        // HoldIncome.
                        case '6':
                            if (item.CostPrice > 0)
                                item.HoldIncomeFloat = (newPrice - item.CostPrice) * item.HoldAmount;
                            item.HoldIncome = item.HoldIncomeFloat;
                            item.MarketValue = item.HoldAmount * newPrice;
                            busiType = BusiType.BusiSecu;
                            break;
                        case '7':
                            item.HoldIncome = 0;
                            // A snapshot with zero digits rounds to 4 places.
                            double mMarketValue = Math.Round(newPrice * item.HoldAmount * value.ContractUnit,
                                value.Digits == 0 ? 4 : value.Digits);
                            if (item.EntrustBs == EntrustBS.Buy)
                            {
                                item.MarketValue = mMarketValue;
                            }
                            else
                            {
                                item.MarketValue = -mMarketValue;
                            }
                            // For a buy with cost price 3400, this is 70000 − 3400×2×10 = 2000.
                            // For short positions the sign is reversed, so a falling price shows
                            // a gain.
                            item.HoldIncomeFloat = Math.Round((item.EntrustBs == EntrustBS.Buy ? 1 : -1) * (mMarketValue - item.CostPrice * item.HoldAmount * value.ContractUnit), value.Digits == 0 ? 4 : value.Digits);
                            busiType = BusiType.BusiFutu;
                            break;
                        // Sells get a negative market value and a reversed income sign. A
                        // direction that is neither buy nor sell keeps a positive market value and
                        // leaves the floating income unchanged.
                        case '2':
                            item.HoldIncome = 0;
                            item.MarketValue = newPrice*item.HoldAmount*value.ContractUnit;
                            if (item.EntrustBs == EntrustBS.Buy)
                            {
                                if (item.CostPrice > 0)
                                    item.HoldIncomeFloat = (newPrice - item.CostPrice)*item.HoldAmount*
                                                           value.ContractUnit;
                            }
                            else if (item.EntrustBs == EntrustBS.Sell)
                            {
                                item.MarketValue = item.MarketValue * -1;
                                if (item.CostPrice > 0)
                                    item.HoldIncomeFloat = (item.CostPrice - newPrice)*item.HoldAmount*
                                                           value.ContractUnit;
                            }
                            busiType = BusiType.BusiSopt;
                            break;
                        // Product type 'g' and every other type fall back to CalcTasPosi. They
                        // differ only in the business type that is forwarded.
                        case 'g':
                            CalcTasPosi(item, newPrice, value.ContractUnit);
                            busiType = BusiType.ExIndex;
                            break;
                        default:
                            CalcTasPosi(item, newPrice, value.ContractUnit);
                            busiType = BusiType.BusiSopt;
                            break;
                    }
               }

                // busiType comes from the snapshot's product type, so it is the same for every
                // account. With no matching holds, nothing is forwarded.
                foreach (var item in moneyTypeDic)
                {
                     ClientService.GetInstance().ForwardToFundsService(busiType,item.Key, item.Value);
                }
                isCalculating = false;
            }
        }

        /// <summary>
        /// Computes income with the profit of the TAS part removed. For example, a buy at 3500 with
        /// TASPositionPrice 3450 and TASPositionVolumn 1 gives tasProfit 50. With CostPrice 3400,
        /// HoldAmount 2 and unit 10, the floating income is (100×2 − 50)×10 = 1500.
        /// </summary>
        private void CalcTasPosi(RspQryHold item, double newPrice, double contractUnit)
        {
            if (item.EntrustBs == EntrustBS.Buy)
            {
                var tasProfit = (newPrice - item.TASPositionPrice) * item.TASPositionVolumn;
                if (item.CostPrice > 0)
                    item.HoldIncomeFloat = ((newPrice - item.CostPrice) * item.HoldAmount - tasProfit) *
                                           contractUnit;
                // For buys, HoldIncome is computed even when AveragePrice is zero.
                item.HoldIncome = ((newPrice - item.AveragePrice) * item.HoldAmount - tasProfit) * contractUnit;
            }
            else if (item.EntrustBs == EntrustBS.Sell)
            {
                var tasProfit = (item.TASPositionPrice - newPrice) * item.TASPositionVolumn;
                if (item.CostPrice > 0)
                    item.HoldIncomeFloat = ((item.CostPrice - newPrice) * item.HoldAmount - tasProfit) *
                                           contractUnit;
                // For sells, HoldIncome is left as it was unless AveragePrice is positive.
                if (item.AveragePrice > 0)
                    item.HoldIncome = ((item.AveragePrice - newPrice) * item.HoldAmount - tasProfit) *
                                      contractUnit;
            }

        }

        /// <summary>
        /// Works on a snapshot list whose items are the stored records, so the changes apply to
        /// them. Only nonzero SHFE and DCE holds that have a quote are touched. Exchanges are
        /// compared by their DefDesc strings.
        /// </summary>
        private void OnCodeInfoInit(CodeInfoInit obj)
        {
            foreach (var item in GetAllHolds())
            {
                if (item.HoldAmount != 0)
                {
                    if (ExchangeType.SHFE.DefDesc() == item.ExchangeType ||ExchangeType.DCE.DefDesc() == item.ExchangeType )
                    {
                        var hqSnap = PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, item.ExchangeType);
                        if (hqSnap != null)
                        {
                            item.LastPrice = hqSnap.LastPx;
                            // For SHFE and DCE, the per-unit average price is rounded to the
                            // contract's digits.
                            item.AveragePrice = Math.Round(item.AveragePrice,
                                hqSnap.Digits == 0 ? 4 : hqSnap.Digits);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds and stores records for trade-calc users from position events, alongside
        /// PushHoldChange, which skips these users.
        /// </summary>
        private void OnCalcInvestorPosition(CalcInvestorPosition value)
        {
            // The account is looked up by the contract's code type and the fund account first,
            // then by the fund account alone (a futures code's type need not be the account's).
            // Only when there is none is the first logged-in user tried.
            var ct = PublicDataService.GetInstance().GetCodeType(value.InstrumentID, value.ExchangeID);
            UserBase info = ClientService.GetInstance().GetUserBaseByBusiType(ct,value.FundAccount) ?? UserLoginMgr.GetInstance().GetUserByAccount(value.FundAccount);
            if (info == null)
            {
                info = UserLoginMgr.GetInstance().GetFirstUser();
            }
            // Only trade-calc users are handled here. Other users' records come from QueryHolds.
            if (info == null || !info.IsTradeCalc)
                return;
            if (info != null)
            {
                RspQryHold hold = new RspQryHold();
                hold.BrokerId = value.BrokerID;
                hold.FundAccount = value.FundAccount;
                hold.ExchangeType = value.ExchangeID;
                hold.EntrustCode = value.InstrumentID;
                hold.EntrustBs = value.Direction;
                hold.Hedge = value.HedgeType;
                hold.HoldAmount = value.Position;
                // Available amounts exclude frozen volume. For example, Position 5 with
                // PositionFrozen 2 gives EnableAmount 3. The today-amounts are computed the same
                // way.
                hold.EnableAmount = value.Position - value.PositionFrozen;
                hold.CurrentAmount = value.TodayPosition;
                hold.RealEnableAmount = value.TodayPosition - value.TodayPositionFrozen;
                hold.OpenCost = value.OpenCost;
                hold.CostBalace = value.PositionCost;
                // Money type is fixed to "RMB" for every record built here.
                hold.MoneyType = "RMB";
                RspQryHQSnapshot hqSnap = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                if (hqSnap != null)
                {
                    hold.CodeName = hqSnap.CodeName;
                    hold.OptionType = hqSnap.OptionsType;
                }

                // Same derivation as in UpdateHold. The new record starts with both prices at
                // zero, so both are derived whenever a quote exists and HoldAmount is positive.
                if (hold.AveragePrice == 0 || hold.CostPrice == 0)
                {
                    if (hold.HoldAmount > 0 && hqSnap != null)
                    {
                        if (hold.CostPrice == 0)
                        {
                            hold.CostPrice = hold.OpenCost / hold.HoldAmount / hqSnap.ContractUnit;
                        }
                        if (hold.AveragePrice == 0)
                        {
                            hold.AveragePrice = hold.CostBalace / hold.HoldAmount / hqSnap.ContractUnit;
                        }
                        if (hqSnap.ProductType == '7')
                        {
                            hold.CostPrice = hold.AveragePrice;
                        }
                    }
                }
                
                ConcurrentDictionary<string, RspQryHold> list = null;
                userHolds.TryGetValue(info, out list);
                if (list == null)
                {
                    list = new ConcurrentDictionary<string, RspQryHold>();
                    userHolds.TryAdd(info, list);
                }
                var key = RspQryHoldEx.GetHoldKey(hold);
                RspQryHold old = null;
                list.TryGetValue(key, out old);
                bool isChanged = false;

                // Unlike PushHoldChange, the new object itself is stored, not a copy. Records from
                // here are not passed to any HoldTracker.
                if (old == null)
                {
                    isChanged = true;
                    old = hold;
                    hold.UserInfo = info;
                    list.TryAdd(key, hold);
                    AddHold(hold);
                    ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber,hold.EntrustCode, hold.ExchangeType);
                }

                // The product type is filled on the stored record. On a first sight this is the
                // new object itself.
                if (old.ProductType == 0 && hqSnap != null)
                {
                    old.ExchangeType = hqSnap.ExchangeType;
                    old.ProductType = hqSnap.ProductType;
                }
                if (old.EnableAmount != hold.EnableAmount || old.CurrentAmount != hold.CurrentAmount
                    || old.HoldAmount != hold.HoldAmount || old.CostPrice != hold.CostPrice
                    || old.AveragePrice != hold.AveragePrice || old.HoldMargin != hold.HoldMargin
                    || old.TASPositionVolumn != hold.TASPositionVolumn
                    || old.TASPositionPrice != hold.TASPositionPrice
                    || old.CanCombAmount != hold.CanCombAmount)
                {
                    isChanged = true;
                    old.HoldAmount = hold.HoldAmount;
                    old.EnableAmount = hold.EnableAmount;
                    old.RealEnableAmount = hold.RealEnableAmount;
                    old.CurrentAmount = hold.CurrentAmount;
                    old.AveragePrice = hold.AveragePrice;
                    old.CostPrice = hold.CostPrice;
                    old.HoldIncome = hold.HoldIncome;
                    old.HoldIncomeFloat = hold.HoldIncomeFloat;
                    old.HoldMargin = hold.HoldMargin;
                    old.TASPositionPrice = hold.TASPositionPrice;
                    old.TASPositionVolumn = hold.TASPositionVolumn;
                    old.CanCombAmount = hold.CanCombAmount;
                }
                if (isChanged)
                {
                    ClientService.GetInstance().OnRspQryHold(old);
                }
            }
        }

        /// <summary>
        /// Callers check the hold key in userHolds first, so each key is added once until
        /// ClearHolds.
        /// </summary>
        private void AddHold(RspQryHold hold)
        {
            lock (allHolds)
            {
                allHolds.Add(hold);
            }
        }

        /// <summary>
        /// Returns -1 when the user has no trade API. Otherwise it returns the API's QryHold
        /// result, while the responses arrive later through the callback.
        /// </summary>
        internal int QueryHolds(ReqQryField field, UserBase info)
        {
            // The query runs on a copy of the request field.
            ReqQryField reqQuery = field.CopyNew();
            var api = ClientTradeApiMgr.GetIntance().TradeApi(info);
            if (api == null)
                return -1;
            HoldZeroDeal holdZeroDeal = null;
            // For the two futures system types, a HoldZeroDeal is built only when the user already
            // has stored holds.
            if (info.SysType == SystemType.SysUfxFutu || info.SysType == SystemType.SysUFT4Futu)
            {
                ConcurrentDictionary<string, RspQryHold> list = null;
                if (userHolds.TryGetValue(info, out list))
                {
                    if (list != null)
                    {
                        // Holds that HoldZeroDeal passes back go through the same path as query
                        // responses: UpdateHold, then TradeCalcService.
                        holdZeroDeal = new HoldZeroDeal(list, delHold =>
                      {
                          this.UpdateHold(info, delHold, false);
                          if (ClientService.GetInstance().GetOprUsers() == info)
                          {
                              TradeCalcService.GetInstance().OnRtnInvestorPosition(info, null, delHold);
                          }
                          else
                          {
                              TradeCalcService.GetInstance().OnRtnInvestorPosition(null, info, delHold);
                          }
                      });
                    }
                }
            }
            return api.QryHold(reqQuery, (rsp, isEnd) =>
          {
              // Every response, including errors, is reported under "QryOptionStateFlag" with its
              // end flag.
              UserLoginMgr.GetInstance().DispatchResponse("QryOptionStateFlag", info, new ResponseInfo()
              {
                  ErrorNo = rsp.ErrorNo,
                  ErrorInfo = rsp.ErrorInfo,
                  isFinish = isEnd,
              }, false);

              // HoldZeroDeal receives each response before UpdateHold processes it.
              if (holdZeroDeal != null)
              {
                  holdZeroDeal.SetHold(rsp, isEnd);
              }
              this.UpdateHold(info, rsp, isEnd);
              // The user goes in the first argument when it is the one GetOprUsers returns, and in
              // the second otherwise.
              if (ClientService.GetInstance().GetOprUsers() == info)
              {
                  TradeCalcService.GetInstance().OnRtnInvestorPosition(info, null, rsp);
              }
              else
              {
                  TradeCalcService.GetInstance().OnRtnInvestorPosition(null, info, rsp);
              }
          });
        }

        /// <summary>
        /// Wraps construction in Lazy so that the private constructor, with its event wiring, runs
        /// once.
        /// </summary>
        static HoldsMgr()
        {
            _instance = new Lazy<HoldsMgr>(() => new HoldsMgr());
        }

    }
}
