using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;

namespace Prironor.Business.Calc.Services
{
    /// <summary>
    /// 本地交易计算: keeps, per operator and fund account, the positions, the volume frozen by
    /// orders not yet finished and the cancel counts, from the queried data and the order and
    /// trade pushes; works out open/close for automatic offsets and the positions and funds after
    /// each trade and quote.
    /// </summary>
    public class TradeCalcService
    {
        private const char OffsetOpen = '1';
        private const char OffsetClose = '2';
        private const char OffsetCloseToday = '4';
        private const char OffsetAuto = 'A';
        private const char OffsetAutoClose = 'B';
        private const char OffsetAutoCloseToday = 'C';
        private const char OffsetTodayFirst = 'D';
        private const char Buy = '1';
        private const char Sell = '2';

        /// <summary>
        /// 已报待撤, 部成待撤 ... : orders in these states can still trade; 5 部撤, 6 已撤, 8 已成, 9 废单 are final.
        /// </summary>
        private static readonly char[] FinalStatus = { '5', '6', '8', '9' };

        private static readonly char[] CancelledStatus = { '5', '6' };

        private class Frozen
        {
            public CalcOrderFrozen Order;
            public string PositionKey;
            public int Volume;
            public int YdVolume;
            public int TodayVolume;
            public bool Confirmed;
        }

        private class Account
        {
            public string BrokerID;
            public int BranchNo;
            public string OperatorNo;
            public string FundAccount;
            public bool Inited;
            public CalcTradingAccount Fund;
            public readonly Dictionary<string, CalcInvestorPosition> Positions = new Dictionary<string, CalcInvestorPosition>();
            public readonly Dictionary<string, Frozen> Frozens = new Dictionary<string, Frozen>();
            public readonly HashSet<string> Trades = new HashSet<string>();
            public readonly HashSet<string> CancelledOrders = new HashSet<string>();
            public readonly Dictionary<string, int> ActionCounts = new Dictionary<string, int>();
            public readonly List<RspFutuQryHoldDetail> Details = new List<RspFutuQryHoldDetail>();
        }

        private static readonly TradeCalcService _instance = new TradeCalcService();

        private readonly object _lock = new object();

        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();

        private readonly Dictionary<string, RspQryHQSnapshot> _instruments = new Dictionary<string, RspQryHQSnapshot>();

        private int _tradingDay;

        public static TradeCalcService GetInstance()
        {
            return _instance;
        }

        public event Action<CalcDepthMarketData> OnRtnCalcDepthMarketDataNotify;

        public event Action<RspEntrust> OnRtnOrderPreFrozenErrorNotify;

        public event Action<CalcTradingAccountRisk> OnRtnTradingAccountRiskNotify;

        public event Action<CalcInvestorPosition> OnRtnCalcInvestorPositionNotify;

        public event Action<CalcTradingAccount> OnRtnCalcTradingAccountNotify;

        #region keys

        private static string AccountKey(string operatorNo, string fundAccount)
        {
            return (operatorNo ?? "") + "|" + (fundAccount ?? "");
        }

        private static string InstrumentKey(string exchange, string code)
        {
            return (exchange ?? "") + "|" + (code ?? "");
        }

        private static string PositionKey(string exchange, string code, char direction, char hedge)
        {
            return InstrumentKey(exchange, code) + "|" + direction + "|" + hedge;
        }

        private static string OrderKey(int sessionId, string orderRef)
        {
            return sessionId + "|" + orderRef;
        }

        private static string OperatorOf(UserBase opUser, UserBase user)
        {
            return opUser?.OperatorNo ?? user?.OperatorNo;
        }

        private Account GetAccount(string operatorNo, string fundAccount, bool create)
        {
            Account acc;
            string key = AccountKey(operatorNo, fundAccount);
            if (!_accounts.TryGetValue(key, out acc) && create)
            {
                acc = new Account { OperatorNo = operatorNo, FundAccount = fundAccount };
                _accounts[key] = acc;
            }
            return acc;
        }

        private Account GetAccount(UserBase opUser, UserBase user, bool create = true)
        {
            if (user == null)
            {
                return null;
            }
            Account acc = GetAccount(OperatorOf(opUser, user), user.AccountID, create);
            if (acc != null)
            {
                acc.BrokerID = user.BrokerID;
                acc.BranchNo = user.BranchNo;
            }
            return acc;
        }

        /// <summary>
        /// The account of an order request: its fund account under the operator that sends it.
        /// </summary>
        private Account GetAccount(UserBase user, string fundAccount)
        {
            return user == null ? null : GetAccount(user.OperatorNo, string.IsNullOrEmpty(fundAccount) ? user.AccountID : fundAccount, true);
        }

        private int Multiple(string exchange, string code)
        {
            RspQryHQSnapshot hq;
            return _instruments.TryGetValue(InstrumentKey(exchange, code), out hq) && hq.ContractUnit > 0 ? (int)hq.ContractUnit : 1;
        }

        private CalcInvestorPosition GetPosition(Account acc, string exchange, string code, char direction, char hedge, bool create)
        {
            CalcInvestorPosition pos;
            string key = PositionKey(exchange, code, direction, hedge);
            if (!acc.Positions.TryGetValue(key, out pos) && create)
            {
                pos = new CalcInvestorPosition
                {
                    BrokerID = acc.BrokerID,
                    BranchNo = acc.BranchNo,
                    OperatorNo = acc.OperatorNo,
                    FundAccount = acc.FundAccount,
                    ExchangeID = exchange,
                    InstrumentID = code,
                    Direction = direction,
                    HedgeType = hedge,
                };
                acc.Positions[key] = pos;
            }
            return pos;
        }

        private static char Opposite(char direction)
        {
            return direction == Buy ? Sell : Buy;
        }

        private static int YdAvailable(CalcInvestorPosition pos)
        {
            return pos == null ? 0 : Math.Max(0, pos.YdPosition - pos.YdPositionFrozen);
        }

        private static int TodayAvailable(CalcInvestorPosition pos)
        {
            return pos == null ? 0 : Math.Max(0, pos.TodayPosition - pos.TodayPositionFrozen);
        }

        #endregion

        #region 初始化

        /// <summary>
        /// Starts a new trading day: every account and its data are dropped.
        /// </summary>
        public void Init(UserBase opUser, UserBase user, int initDate)
        {
            lock (_lock)
            {
                _tradingDay = initDate;
                _accounts.Clear();
            }
        }

        public void OnRtnInstrument(RspQryHQSnapshot instrument)
        {
            if (instrument == null)
            {
                return;
            }
            lock (_lock)
            {
                _instruments[InstrumentKey(instrument.ExchangeType, instrument.Code)] = instrument;
            }
        }

        public void ClearCalc(string operatorNo, string fundAccount)
        {
            lock (_lock)
            {
                _accounts.Remove(AccountKey(operatorNo, fundAccount));
            }
        }

        public void OnRtnQryAccount(UserBase opUser, UserBase user)
        {
            lock (_lock)
            {
                GetAccount(opUser, user);
            }
        }

        public void OnRtnTradingAccount(UserBase opUser, UserBase user, RspFutuQryFund fund)
        {
            if (fund == null)
            {
                return;
            }
            CalcTradingAccount result;
            lock (_lock)
            {
                Account acc = GetAccount(opUser, user);
                if (acc == null)
                {
                    return;
                }
                acc.Fund = new CalcTradingAccount
                {
                    BrokerID = acc.BrokerID,
                    BranchNo = acc.BranchNo,
                    OperatorNo = acc.OperatorNo,
                    FundAccount = acc.FundAccount,
                    YdBalance = fund.BeginBalance,
                    YdPositionMargin = fund.BeginHoldMargin,
                    YdFundEquity = fund.BeginEquityBalance,
                    FundEquity = fund.EquityBalance,
                    Equity = fund.EquityBalance,
                    AvailableBalance = fund.EnableBalance,
                    WithdrawBalance = fund.FetchBalance,
                    Margin = fund.HoldMargin,
                    FrozenBalance = fund.FrozenBalance,
                    UnFrozenBalance = fund.UnFrozenBalance,
                    Commission = fund.BusinessFare,
                    CloseProfit = fund.DropIncome,
                    PositionProfit = fund.HoldIncomeFloat,
                    Deposit = fund.InBalance,
                    Withdraw = fund.OutBalance,
                    CurrencyID = fund.MoneyType,
                    RiskDegree = fund.EquityBalance > 0 ? fund.HoldMargin / fund.EquityBalance : 0,
                };
                if (!acc.Inited)
                {
                    return;
                }
                result = acc.Fund;
            }
            OnRtnCalcTradingAccountNotify?.Invoke(result);
        }

        /// <summary>
        /// A queried position replaces the one held; the part opened before today is its begin amount.
        /// </summary>
        public void OnRtnInvestorPosition(UserBase opUser, UserBase user, RspQryHold hold)
        {
            if (hold == null)
            {
                return;
            }
            CalcInvestorPosition result = null;
            lock (_lock)
            {
                Account acc = GetAccount(opUser ?? hold.UserInfo, user ?? hold.UserInfo);
                if (acc == null)
                {
                    return;
                }
                CalcInvestorPosition pos = GetPosition(acc, hold.ExchangeType, hold.EntrustCode, hold.EntrustBs, hold.Hedge, true);
                pos.Position = hold.HoldAmount;
                pos.YdPosition = Math.Min(Math.Max(hold.BeginAmount, 0), hold.HoldAmount);
                pos.TodayPosition = pos.Position - pos.YdPosition;
                pos.OpenCost = hold.OpenCost;
                pos.PositionCost = hold.CostBalace;
                if (acc.Inited)
                {
                    result = pos;
                }
            }
            if (result != null)
            {
                OnRtnCalcInvestorPositionNotify?.Invoke(result);
            }
        }

        public void OnRtnInvestorPositionDetail(UserBase opUser, UserBase user, RspFutuQryHoldDetail detail)
        {
            if (detail == null)
            {
                return;
            }
            lock (_lock)
            {
                GetAccount(opUser, user)?.Details.Add(detail);
            }
        }

        /// <summary>
        /// The account's data is complete: the split of each position into today's and earlier
        /// lots is taken from the position details when there are any, and the positions and
        /// funds are published.
        /// </summary>
        public void InitCalc(string operatorNo, string fundAccount)
        {
            List<CalcInvestorPosition> positions;
            CalcTradingAccount fund;
            lock (_lock)
            {
                Account acc = GetAccount(operatorNo, fundAccount, true);
                foreach (var group in acc.Details.GroupBy(d => PositionKey(d.ExchangeType, d.FutuCode, d.EntrustBs, d.HedgeType)))
                {
                    CalcInvestorPosition pos;
                    if (!acc.Positions.TryGetValue(group.Key, out pos))
                    {
                        continue;
                    }
                    int today = group.Where(d => d.OpenDate == _tradingDay).Sum(d => d.CurrentAmount);
                    pos.TodayPosition = Math.Min(today, pos.Position);
                    pos.YdPosition = pos.Position - pos.TodayPosition;
                }
                acc.Details.Clear();
                acc.Inited = true;
                positions = acc.Positions.Values.ToList();
                fund = acc.Fund;
            }
            foreach (var pos in positions)
            {
                OnRtnCalcInvestorPositionNotify?.Invoke(pos);
            }
            if (fund != null)
            {
                OnRtnCalcTradingAccountNotify?.Invoke(fund);
            }
        }

        #endregion

        #region 开平

        /// <summary>
        /// Resolves an automatic offset into open, close or close-today from the opposite position
        /// still free to close; explicit offsets are kept. 0 on success, -1 without a user, -2 when
        /// a close is asked for and no position can take it.
        /// </summary>
        public int GetAutoClosePosition(UserBase user, ref CalcAutoPositionInfo req)
        {
            if (user == null || req == null)
            {
                return -1;
            }
            lock (_lock)
            {
                Account acc = GetAccount(user, req.FundAccount);
                CalcInvestorPosition pos = GetPosition(acc, req.ExchangeID, req.InstrumentID, Opposite(req.Direction), req.HedgeType, false);
                bool closeToday = req.ExchangeID.IsSupportCloseToday();
                int yd = YdAvailable(pos), today = TodayAvailable(pos);
                switch (req.OffsetFlag)
                {
                    case OffsetAuto:
                        if (!closeToday && yd + today >= req.OrderVolume)
                            req.OffsetFlag = OffsetClose;
                        else if (closeToday && yd >= req.OrderVolume)
                            req.OffsetFlag = OffsetClose;
                        else if (closeToday && today >= req.OrderVolume)
                            req.OffsetFlag = OffsetCloseToday;
                        else
                            req.OffsetFlag = OffsetOpen;
                        return 0;
                    case OffsetAutoClose:
                        if (closeToday && yd < req.OrderVolume && today >= req.OrderVolume)
                        {
                            req.OffsetFlag = OffsetCloseToday;
                            return 0;
                        }
                        req.OffsetFlag = OffsetClose;
                        return yd + today >= req.OrderVolume ? 0 : -2;
                    case OffsetAutoCloseToday:
                        req.OffsetFlag = closeToday ? OffsetCloseToday : OffsetClose;
                        return today >= req.OrderVolume ? 0 : -2;
                    case OffsetTodayFirst:
                        req.OffsetFlag = closeToday && today >= req.OrderVolume ? OffsetCloseToday : OffsetClose;
                        return yd + today >= req.OrderVolume ? 0 : -2;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Splits an order into the parts that close the opposite position (earlier lots first,
        /// then today's as close-today where the exchange tells them apart) and the rest that opens.
        /// </summary>
        public int GetAutoClosePosition(UserBase user, CalcAutoPositionInfo req, List<CalcAutoPositionInfo> autoPositionList)
        {
            if (user == null || req == null || autoPositionList == null)
            {
                return -1;
            }
            lock (_lock)
            {
                Account acc = GetAccount(user, req.FundAccount);
                CalcInvestorPosition pos = GetPosition(acc, req.ExchangeID, req.InstrumentID, Opposite(req.Direction), req.HedgeType, false);
                int left = req.OrderVolume;
                Action<char, int> add = (offset, volume) =>
                {
                    if (volume <= 0) return;
                    autoPositionList.Add(new CalcAutoPositionInfo
                    {
                        BrokerID = req.BrokerID, BranchNo = req.BranchNo, FundAccount = req.FundAccount, Operator = req.Operator,
                        ExchangeID = req.ExchangeID, InstrumentID = req.InstrumentID, Direction = req.Direction, HedgeType = req.HedgeType,
                        OffsetFlag = offset, OrderVolume = volume, AutoType = req.AutoType,
                    });
                    left -= volume;
                };
                if (req.ExchangeID.IsSupportCloseToday())
                {
                    add(OffsetClose, Math.Min(left, YdAvailable(pos)));
                    add(OffsetCloseToday, Math.Min(left, TodayAvailable(pos)));
                }
                else
                {
                    add(OffsetClose, Math.Min(left, YdAvailable(pos) + TodayAvailable(pos)));
                }
                add(OffsetOpen, left);
            }
            return 0;
        }

        #endregion

        #region 冻结

        /// <summary>
        /// A closing order freezes the volume it closes until it trades, is cancelled or refused.
        /// 0 when frozen, -1 without a user, -2 when the position cannot take the close.
        /// </summary>
        public int OrderPreFrozen(UserBase user, CalcOrderFrozen req)
        {
            if (user == null || req == null)
            {
                return -1;
            }
            lock (_lock)
            {
                Account acc = GetAccount(user, req.FundAccount);
                var frozen = new Frozen { Order = req };
                acc.Frozens[OrderKey(req.SessionID, req.OrderRef)] = frozen;
                if (req.OffsetFlag != OffsetClose && req.OffsetFlag != OffsetCloseToday)
                {
                    return 0;
                }
                CalcInvestorPosition pos = GetPosition(acc, req.ExchangeID, req.InstrumentID, Opposite(req.Direction), req.HedgeType, false);
                int yd = YdAvailable(pos), today = TodayAvailable(pos);
                bool closeToday = req.ExchangeID.IsSupportCloseToday();
                if (req.OffsetFlag == OffsetCloseToday && closeToday)
                {
                    frozen.TodayVolume = Math.Min(req.OrderVolume, today);
                }
                else if (closeToday)
                {
                    frozen.YdVolume = Math.Min(req.OrderVolume, yd);
                }
                else
                {
                    frozen.YdVolume = Math.Min(req.OrderVolume, yd);
                    frozen.TodayVolume = Math.Min(req.OrderVolume - frozen.YdVolume, today);
                }
                frozen.Volume = frozen.YdVolume + frozen.TodayVolume;
                if (pos != null)
                {
                    frozen.PositionKey = PositionKey(pos.ExchangeID, pos.InstrumentID, pos.Direction, pos.HedgeType);
                    pos.YdPositionFrozen += frozen.YdVolume;
                    pos.TodayPositionFrozen += frozen.TodayVolume;
                    pos.PositionFrozen += frozen.Volume;
                }
                return frozen.Volume >= req.OrderVolume ? 0 : -2;
            }
        }

        private static void Release(Account acc, Frozen frozen, int volume)
        {
            CalcInvestorPosition pos;
            if (frozen.PositionKey == null || !acc.Positions.TryGetValue(frozen.PositionKey, out pos))
            {
                return;
            }
            int today = Math.Min(volume, frozen.TodayVolume);
            int yd = Math.Min(volume - today, frozen.YdVolume);
            frozen.TodayVolume -= today;
            frozen.YdVolume -= yd;
            frozen.Volume -= today + yd;
            pos.TodayPositionFrozen = Math.Max(0, pos.TodayPositionFrozen - today);
            pos.YdPositionFrozen = Math.Max(0, pos.YdPositionFrozen - yd);
            pos.PositionFrozen = Math.Max(0, pos.PositionFrozen - today - yd);
        }

        private static void Unfreeze(Account acc, string key)
        {
            Frozen frozen;
            if (acc.Frozens.TryGetValue(key, out frozen))
            {
                Release(acc, frozen, frozen.Volume);
                acc.Frozens.Remove(key);
            }
        }

        /// <summary>
        /// A refused order gives back what it froze.
        /// </summary>
        public void OnRspOrderInsert(UserBase opUser, UserBase user, RspEntrust rsp)
        {
            if (rsp == null || user == null)
            {
                return;
            }
            lock (_lock)
            {
                Account acc = GetAccount(user.OperatorNo, user.AccountID, false) ?? GetAccount(opUser, user, false);
                if (acc == null)
                {
                    return;
                }
                string key = OrderKey(rsp.SessionNo, rsp.EntrustReference);
                Frozen frozen;
                if (rsp.ErrorNo != 0)
                {
                    Unfreeze(acc, key);
                }
                else if (acc.Frozens.TryGetValue(key, out frozen))
                {
                    frozen.Confirmed = true;
                }
            }
        }

        /// <summary>
        /// Frozen volume left by orders the counter never confirmed is given back, each order
        /// reported to the listeners as refused.
        /// </summary>
        public void CheckOrderPreFrozen(string operatorNo)
        {
            var refused = new List<RspEntrust>();
            lock (_lock)
            {
                foreach (Account acc in _accounts.Values.Where(a => a.OperatorNo == operatorNo))
                {
                    foreach (var pair in acc.Frozens.Where(f => !f.Value.Confirmed).ToList())
                    {
                        CalcOrderFrozen o = pair.Value.Order;
                        refused.Add(new RspEntrust
                        {
                            RequestID = o.RequestID,
                            ErrorNo = -1,
                            ErrorInfo = "委托未得到柜台确认",
                            FundAccount = o.FundAccount,
                            OperatorNo = o.Operator,
                            ExchangeType = o.ExchangeID,
                            EntrustCode = o.InstrumentID,
                            EntrustBs = o.Direction,
                            EntrustKp = o.OffsetFlag,
                            EntrustAmount = o.OrderVolume,
                            EntrustReference = o.OrderRef,
                            SessionNo = o.SessionID,
                        });
                        Unfreeze(acc, pair.Key);
                    }
                }
            }
            foreach (var rsp in refused)
            {
                OnRtnOrderPreFrozenErrorNotify?.Invoke(rsp);
            }
        }

        #endregion

        #region 回报

        /// <summary>
        /// An order in a final state gives back what it still froze; a cancelled one counts as one
        /// cancel of its contract.
        /// </summary>
        public void OnRtnOrder(UserBase opUser, UserBase user, PushOrderRtn order)
        {
            if (order == null || user == null)
            {
                return;
            }
            lock (_lock)
            {
                Account acc = GetAccount(opUser, user);
                string key = OrderKey(order.SessionNo, order.EntrustReference);
                Frozen frozen;
                if (acc.Frozens.TryGetValue(key, out frozen))
                {
                    frozen.Confirmed = true;
                }
                if (FinalStatus.Contains(order.EntrustStatus))
                {
                    Unfreeze(acc, key);
                }
                if (CancelledStatus.Contains(order.EntrustStatus) && acc.CancelledOrders.Add(order.EntrustNo + "|" + order.SessionNo + "|" + order.EntrustReference))
                {
                    string ik = InstrumentKey(order.ExchangeType, order.Code);
                    int count;
                    acc.ActionCounts.TryGetValue(ik, out count);
                    acc.ActionCounts[ik] = count + 1;
                }
            }
        }

        /// <summary>
        /// A trade opens or closes position (a close takes earlier lots first, a close-today only
        /// today's); each trade counts once.
        /// </summary>
        public void OnRtnTrade(UserBase opUser, UserBase user, PushTradeRtn trade)
        {
            if (trade == null || user == null || trade.BusinessAmount <= 0)
            {
                return;
            }
            CalcInvestorPosition changed;
            CalcTradingAccount fund = null;
            lock (_lock)
            {
                Account acc = GetAccount(opUser, user);
                if (!acc.Trades.Add(trade.BusinessId + "|" + trade.ExchangeType + "|" + trade.Code + "|" + trade.EntrustBs))
                {
                    return;
                }
                int volume = trade.BusinessAmount;
                int multiple = Multiple(trade.ExchangeType, trade.Code);
                if (trade.FuturesDirection == OffsetOpen || trade.FuturesDirection == '\0')
                {
                    changed = GetPosition(acc, trade.ExchangeType, trade.Code, trade.EntrustBs, trade.HedgeType, true);
                    changed.Position += volume;
                    changed.TodayPosition += volume;
                    changed.OpenCost += trade.BusinessPrice * volume * multiple;
                    changed.PositionCost += trade.BusinessPrice * volume * multiple;
                }
                else
                {
                    changed = GetPosition(acc, trade.ExchangeType, trade.Code, Opposite(trade.EntrustBs), trade.HedgeType, true);
                    Frozen frozen;
                    string key = OrderKey(trade.SessionNo, trade.EntrustReference);
                    if (acc.Frozens.TryGetValue(key, out frozen))
                    {
                        Release(acc, frozen, volume);
                    }
                    double costPerLot = changed.Position > 0 ? changed.PositionCost / changed.Position : 0;
                    double openPerLot = changed.Position > 0 ? changed.OpenCost / changed.Position : 0;
                    int today = trade.FuturesDirection == OffsetCloseToday ? Math.Min(volume, changed.TodayPosition) : Math.Max(0, volume - changed.YdPosition);
                    int yd = Math.Min(volume - today, changed.YdPosition);
                    changed.TodayPosition = Math.Max(0, changed.TodayPosition - today);
                    changed.YdPosition = Math.Max(0, changed.YdPosition - yd);
                    changed.Position = changed.TodayPosition + changed.YdPosition;
                    changed.PositionCost = costPerLot * changed.Position;
                    changed.OpenCost = openPerLot * changed.Position;
                }
                if (acc.Inited && acc.Fund != null)
                {
                    fund = acc.Fund;
                }
            }
            OnRtnCalcInvestorPositionNotify?.Invoke(changed);
            if (fund != null)
            {
                OnRtnCalcTradingAccountNotify?.Invoke(fund);
            }
        }

        /// <summary>
        /// The latest price of a contract; accounts holding it get their position profit worked
        /// out again (long: (price - cost) x volume x multiple, short the other way round).
        /// </summary>
        public void OnRtnDepthMarketData(RspQryHQSnapshot hq, bool isPush)
        {
            if (hq == null)
            {
                return;
            }
            var funds = new List<CalcTradingAccount>();
            lock (_lock)
            {
                RspQryHQSnapshot instrument;
                string ik = InstrumentKey(hq.ExchangeType, hq.Code);
                if (!_instruments.TryGetValue(ik, out instrument) || instrument.ContractUnit <= 0)
                {
                    _instruments[ik] = hq;
                }
                if (hq.LastPx > 0)
                {
                    foreach (Account acc in _accounts.Values.Where(a => a.Fund != null && a.Positions.Keys.Any(k => k.StartsWith(ik + "|"))))
                    {
                        double profit = 0;
                        foreach (CalcInvestorPosition pos in acc.Positions.Values)
                        {
                            RspQryHQSnapshot last;
                            if (pos.Position <= 0 || !_instruments.TryGetValue(InstrumentKey(pos.ExchangeID, pos.InstrumentID), out last) || last.LastPx <= 0)
                            {
                                continue;
                            }
                            double value = last.LastPx * pos.Position * Multiple(pos.ExchangeID, pos.InstrumentID);
                            profit += pos.Direction == Sell ? pos.PositionCost - value : value - pos.PositionCost;
                        }
                        acc.Fund.PositionProfit = profit;
                        if (acc.Inited)
                        {
                            funds.Add(acc.Fund);
                        }
                    }
                }
            }
            if (isPush)
            {
                OnRtnCalcDepthMarketDataNotify?.Invoke(new CalcDepthMarketData
                {
                    TradingDay = _tradingDay,
                    InstrumentID = hq.Code,
                    ExchangeID = hq.ExchangeType,
                    LastPrice = hq.LastPx,
                    PreSettlementPrice = hq.PrevSettlement,
                    PreClosePrice = hq.PreClosePx,
                    OpenPrice = hq.OpenPx,
                    HighestPrice = hq.HighPx,
                    LowestPrice = hq.LowPx,
                    Volume = (int)hq.BusinessAmount,
                    Turnover = hq.BusinessBalance,
                    OpenInterest = hq.OpenInterest,
                    UpperLimitPrice = hq.UpPx,
                    LowerLimitPrice = hq.DownPx,
                    VolumeMultiple = (int)hq.ContractUnit,
                    PriceTick = hq.PriceStep,
                });
            }
            foreach (var fund in funds)
            {
                OnRtnCalcTradingAccountNotify?.Invoke(fund);
            }
        }

        #endregion

        #region 查询

        public void GetCalcInvestorPosition(string operatorNo, string fundAccount, List<CalcInvestorPosition> positions)
        {
            if (positions == null)
            {
                return;
            }
            lock (_lock)
            {
                Account acc = GetAccount(operatorNo, fundAccount, false);
                if (acc != null)
                {
                    positions.AddRange(acc.Positions.Values);
                }
            }
        }

        /// <summary>
        /// Cancels made today in the contract of the request, by the request's fund account.
        /// </summary>
        public void GetActionCount(UserBase user, ref CalcActionOrderCount cac)
        {
            if (user == null || cac == null)
            {
                return;
            }
            lock (_lock)
            {
                string fundAccount = string.IsNullOrEmpty(cac.FundAccount) ? user.AccountID : cac.FundAccount;
                string ik = InstrumentKey(cac.ExchangeID, cac.InstrumentID);
                cac.ActionCount = _accounts.Values.Where(a => a.FundAccount == fundAccount)
                    .Sum(a => { int n; return a.ActionCounts.TryGetValue(ik, out n) ? n : 0; });
            }
        }

        /// <summary>
        /// Publishes the account's risk degree (margin over equity); the flag is raised once the
        /// margin reaches the equity.
        /// </summary>
        public void SetTradingRisk(UserBase opUser, UserBase user)
        {
            CalcTradingAccountRisk risk;
            lock (_lock)
            {
                Account acc = GetAccount(opUser, user, false);
                if (acc?.Fund == null)
                {
                    return;
                }
                CalcTradingAccount f = acc.Fund;
                f.RiskDegree = f.Equity > 0 ? f.Margin / f.Equity : 0;
                risk = new CalcTradingAccountRisk
                {
                    BrokerID = acc.BrokerID,
                    BranchNo = acc.BranchNo,
                    OperatorNo = acc.OperatorNo,
                    FundAccount = acc.FundAccount,
                    TradingRiskType = '0',
                    Threshold = f.RiskDegree,
                    RiskFlag = f.RiskDegree >= 1 ? '1' : '0',
                };
            }
            OnRtnTradingAccountRiskNotify?.Invoke(risk);
        }

        #endregion
    }
}
