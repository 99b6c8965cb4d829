using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CMDBridge;
using Google.Protobuf.Group;
using MarketDataBridge;
using Prironor.Business.Cmd.Services.Interface;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using TradeAdapterBridge;
using TradeCmdAdapters;
using TradeCmdBridge;

namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// 本地指令框架：没有指令服务器时在本机管理交易指令的创建、修改、运行、暂停和停止，
    /// 保存到本地库并通过CMDService通知结果。它代替产品中运行指令的原生指令框架（CSSTOOLFRM.dll，经CSCMDApi驱动）：
    /// 运行中的指令经TradeAdapter报出腿委托（本框架注册为其Spi，收委托和成交回报），指令要市价时取MarketDataAdapter的行情；
    /// 一次报完的指令一次报出全部数量，分批的指令（TWAP、冰山、批量）按其参数每批报出一批，直到报完或到结束时间；
    /// 暂停和停止后不再报单，停止时撤掉未成交的腿委托。腿委托及其成交经TradeCmdCallbackHandler记录和通知，
    /// 指令列表经TradeCmdDBAdapter从本地库查询。
    /// 请求有误（指令不存在、状态不允许、参数无效）时返回负数且不通知；受理的请求返回0。
    /// </summary>
    internal class LocalTradeCmdFrame : CCLRTradeAdapterSpi, ITradeGateway
    {
        public const int ErrorInvalid = -1;
        public const int ErrorStatus = -2;
        public const int ErrorNoLegOrder = -3;

        /// <summary>
        /// 指令要报的一个合约：账户、代码、方向、开平、投保、价格（0取市价）、总量和已报出的量
        /// </summary>
        private class Child
        {
            public string Account, Code, Exchange;
            public char Bs, Kp, Hedge;
            public double Price, Amount, Sent;
        }

        /// <summary>
        /// 指令的运行：要报的合约，每批的量（0为一次报完），批间秒数（0为一次报出所有批），起止时间，
        /// 是否等上一批结束再报下一批（冰山），报出的腿委托，各腿委托已收到成交回报的量和成交金额
        /// </summary>
        private class Job
        {
            public TradeCmd Cmd;
            public readonly List<Child> Children = new List<Child>();
            public double Slice;
            public int Interval;
            public bool AfterDone;
            public DateTime Start = DateTime.MinValue, End = DateTime.MaxValue, Next = DateTime.MinValue;
            public readonly List<CSSTCmdOrderField> Legs = new List<CSSTCmdOrderField>();
            public readonly Dictionary<string, double> Filled = new Dictionary<string, double>();
            public double FilledValue;
        }

        private class QuoteSpi : CCLRMdAdapterSpi
        {
            private readonly Dictionary<string, TALBERIAMarketSnapshot> quotes;

            public unsafe QuoteSpi(Dictionary<string, TALBERIAMarketSnapshot> quotes) : base(null)
            {
                this.quotes = quotes;
            }

            public override void OnRtnMarketData(TALBERIAMarketSnapshot pMarketSnapshot)
            {
                if (pMarketSnapshot.InstrumentID != null)
                {
                    lock (quotes)
                    {
                        quotes[pMarketSnapshot.InstrumentID] = pMarketSnapshot;
                    }
                }
            }
        }

        private readonly List<TradeCmd> cmds = new List<TradeCmd>();

        private readonly Dictionary<string, Job> jobs = new Dictionary<string, Job>();

        private readonly Dictionary<string, TALBERIAMarketSnapshot> quotes = new Dictionary<string, TALBERIAMarketSnapshot>();

        private readonly TradeAdapter tradeAdapter = new TradeAdapter();

        private readonly MarketDataAdapter marketData = new MarketDataAdapter();

        private readonly TradeCmdCallbackHandler callback = new TradeCmdCallbackHandler(null);

        private readonly TradeCmdDBAdapter db = new TradeCmdDBAdapter();

        private readonly Timer timer;

        private List<CSSTSetTradingTime> tradingTimes = new List<CSSTSetTradingTime>();

        private int tradingDay;

        private int sequence;

        private int nextRequestId;

        public unsafe LocalTradeCmdFrame() : base(null)
        {
            tradeAdapter.RegisterSpi(this);
            tradeAdapter.SubscribeNotifications();
            marketData.RegisterSpi(new QuoteSpi(quotes));
            marketData.SubscribeNotifications();
            timer = new Timer(state => Tick(), null, 500, 500);
        }

        /// <summary>
        /// 初始化交易日：建当日表，重启前未完成的指令置为停止，取当日最后的指令序号
        /// </summary>
        public int QueryStatus(int initDate)
        {
            LocalOverAdptDBImpl.GetInstance().InitDate(initDate);
            LocalOverAdptDBImpl.GetInstance().RestartDataReset();
            int lastSequence = LocalOverAdptDBImpl.GetInstance().GetLastCmdSequence(initDate);
            lock (cmds)
            {
                tradingDay = initDate;
                sequence = Math.Max(sequence, lastSequence);
            }
            return 0;
        }

        /// <summary>
        /// 创建指令，bRun为true时立即运行，否则暂停
        /// </summary>
        public int PlaceOrder(string account, TradeCmdParam param, bool bRun, int requestId)
        {
            if (param == null || string.IsNullOrEmpty(param.EntrustCode) || param.EntrustAmount <= 0)
            {
                return ErrorInvalid;
            }
            TradeCmd cmd = new TradeCmd();
            cmd.UserID = param.UserID;
            cmd.MTSystemID = param.MTSystemID;
            cmd.MTBrokerID = param.MTBrokerID;
            cmd.OperatorID = param.OperatorID;
            cmd.AccountID = param.AccountID;
            cmd.ProdAccount = param.ProdAccount;
            cmd.CombiNo = param.CombiNo;
            cmd.TraderId = param.TraderId;
            cmd.ExchangeType = param.ExchangeType;
            cmd.EntrustCode = param.EntrustCode;
            cmd.ProductID = param.ProductID;
            cmd.EntrustBs = param.EntrustBs;
            cmd.EntrustKp = param.EntrustKp;
            cmd.HedgeType = param.HedgeType;
            cmd.EntrustAmount = param.EntrustAmount;
            cmd.EntrustPrice = param.EntrustPrice;
            cmd.Remark = param.Remark;
            cmd.StrategyKey = param.StrategyKey;
            cmd.ExtraParamLen = param.ExtraParamLen;
            cmd.ExtraParam = param.ExtraParam;
            cmd.TriggerID = param.TriggerID;
            cmd.TriggerExtraParamLen = param.TriggerExtraParamLen;
            cmd.TriggerExtraParam = param.TriggerExtraParam;
            cmd.Key = param.Key;
            cmd.StrategyInfo = param.StrategyInfo;

            cmd.RequestID = requestId;
            cmd.IsServer = false;
            cmd.RunStatus = (char)(bRun ? CmdRunStatus.Running : CmdRunStatus.Pause);
            // 带触发条件的指令在条件满足前为未触发
            bool triggered = string.IsNullOrEmpty(param.TriggerID) || param.TriggerID == CmdBLL.TriggerIDDefine.TRIGGER_ENTRUST;
            cmd.StrategyStatus = (char)(triggered ? StrategyStatus.Reported : StrategyStatus.ST_SS_UnTrigger);
            cmd.Message = "";
            DateTime now = DateTime.Now;
            cmd.OrderDate = Util.DateToInt(now);
            cmd.OrderTime = Util.TimeToInt(now);
            cmd.UpdateTime = cmd.OrderTime;
            Job job;
            lock (cmds)
            {
                cmd.InitDate = tradingDay;
                cmd.Sequence = ++sequence;
                cmd.CmdId = "L" + tradingDay + cmd.Sequence.ToString("D6");
                cmd.PositionStr = cmd.CmdId;
                cmds.Add(cmd);
                jobs[cmd.CmdId] = job = Plan(cmd);
            }

            LocalOverAdptDBImpl.GetInstance().TradeCmdInsert(cmd);
            CMDService.GetInstance().NtfCreateTradeCmdRsp(cmd, requestId, true);
            Subscribe(job);
            Tick();
            return 0;
        }

        /// <summary>
        /// 修改指令的委托数量、价格及其策略参数；停止的指令不能修改
        /// </summary>
        public int SendTradeCommand(string account, string cmdId, TradeCmdParam param, int requestId)
        {
            TradeCmd cmd = Find(cmdId);
            if (cmd == null || param == null || param.EntrustAmount <= 0)
            {
                return ErrorInvalid;
            }
            RspActionTradeCmdFeild rsp = new RspActionTradeCmdFeild();
            lock (cmds)
            {
                if (cmd.RunStatus == (char)CmdRunStatus.Stoped)
                {
                    return ErrorStatus;
                }
                cmd.EntrustAmount = param.EntrustAmount;
                cmd.EntrustPrice = param.EntrustPrice;
                if (param.ExtraParamLen > 0)
                {
                    cmd.ExtraParamLen = param.ExtraParamLen;
                    cmd.ExtraParam = param.ExtraParam;
                }
                if (param.TriggerExtraParamLen > 0)
                {
                    cmd.TriggerExtraParamLen = param.TriggerExtraParamLen;
                    cmd.TriggerExtraParam = param.TriggerExtraParam;
                }
                if (param.Remark != null)
                {
                    cmd.Remark = param.Remark;
                }
                cmd.UpdateTime = Util.TimeToInt(DateTime.Now);
                // 未报出的部分按新的数量、价格和参数报
                Job job = jobs[cmdId], plan = Plan(cmd);
                for (int i = 0; i < Math.Min(job.Children.Count, plan.Children.Count); i++)
                {
                    job.Children[i].Amount = plan.Children[i].Amount;
                    job.Children[i].Price = plan.Children[i].Price;
                }
                job.Slice = plan.Slice;
                job.Interval = plan.Interval;
                job.Start = plan.Start;
                job.End = plan.End;

                rsp.RequestID = requestId;
                rsp.UserID = account;
                rsp.AccountID = cmd.AccountID;
                rsp.CmdID = cmd.CmdId;
                rsp.OrderVolume = cmd.EntrustAmount;
                rsp.OrderPrice = cmd.EntrustPrice;
                rsp.StrategyID = cmd.StrategyKey;
                rsp.ExtraParamLen = cmd.ExtraParamLen;
                rsp.ExtraParam = cmd.ExtraParam;
                rsp.TriggerID = cmd.TriggerID;
                rsp.TriggerExtraParamLen = cmd.TriggerExtraParamLen;
                rsp.TriggerExtraParam = cmd.TriggerExtraParam;
                rsp.CmdRunStatus = cmd.RunStatus;
                rsp.StrategyStatus = cmd.StrategyStatus;
                rsp.Remark = cmd.Remark;
                rsp.Key = cmd.Key;
                rsp.StrategyInfo = cmd.StrategyInfo;
            }

            LocalOverAdptDBImpl.GetInstance().TradeCmdUpdate(UpdateType.UpdateTradeCmd, cmd);
            CMDService.GetInstance().NtfActionTradeCmdRsp(rsp);
            return 0;
        }

        /// <summary>
        /// 改腿委托的价格（数量不为0时也改数量）；找不到未结束的腿委托时返回ErrorNoLegOrder
        /// </summary>
        public int ModifyLegOrder(string account, ModifyCmdLegOrder legOrder, int requestId)
        {
            if (legOrder == null || Find(legOrder.CmdId) == null)
            {
                return ErrorInvalid;
            }
            CSSTCmdOrderField leg;
            lock (cmds)
            {
                leg = jobs[legOrder.CmdId].Legs.FirstOrDefault(l => IsOpen(l) && (l.ChildCmdId == legOrder.ChildCmdId
                    || l.SessionNo == legOrder.SessionNo && l.EntrustReference == legOrder.EntrustRef));
            }
            if (leg == null)
            {
                return ErrorNoLegOrder;
            }
            TALBERIAReqWithdrawField req = WithdrawField(leg, TALBERIAActionFlag.afModify);
            req.EntrustPrice = legOrder.Price;
            req.EntrustAmount = legOrder.Amount > 0 ? legOrder.Amount : leg.EntrustAmount;
            return tradeAdapter.ReqOrderAction(req, requestId) == 0 ? 0 : ErrorStatus;
        }

        /// <summary>
        /// 查询指令：按定位串之后的顺序返回至多reqNum条；本次运行前保存在本地库的指令经TradeCmdDBAdapter查出
        /// </summary>
        public int CancelOrder(string account, string positionStr, int reqNum)
        {
            List<CSSTCmdField> stored = new List<CSSTCmdField>();
            db.QryTradeCmd(new CSSTCmdDBField { CmdID = "", PositionStr = positionStr }, reqNum, stored);
            foreach (CSSTCmdField field in stored.Where(f => Find(f.CmdID) == null))
            {
                callback.OnRspQryCmd(field, new TALBERIAAnsInfoField(), 0, false);
            }
            List<TradeCmd> page;
            lock (cmds)
            {
                page = cmds.Where(c => string.IsNullOrEmpty(positionStr) || string.CompareOrdinal(c.PositionStr, positionStr) > 0)
                    .Take(reqNum > 0 ? reqNum : int.MaxValue).ToList();
            }
            foreach (TradeCmd cmd in page)
            {
                CMDService.GetInstance().SetOnRspQryCmdNotify(cmd);
            }
            return 0;
        }

        /// <summary>
        /// 运行
        /// </summary>
        public int QueryOrders(string account, string cmdId, int requestId)
        {
            return ChangeRunStatus(cmdId, CmdRunStatus.Running);
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public int QueryPositions(string account, string cmdId, int requestId)
        {
            return ChangeRunStatus(cmdId, CmdRunStatus.Pause);
        }

        /// <summary>
        /// 停止
        /// </summary>
        public int QueryAccount(string account, string cmdId, int requestId)
        {
            return ChangeRunStatus(cmdId, CmdRunStatus.Stoped);
        }

        /// <summary>
        /// 撤销（强撤）：与停止相同，撤掉未成交的腿委托
        /// </summary>
        public int QueryHistory(string account, string cmdId, int requestId)
        {
            return ChangeRunStatus(cmdId, CmdRunStatus.Stoped);
        }

        /// <summary>
        /// 查询指令的腿委托（本地库中保存的委托）
        /// </summary>
        public int UpdateOrder(string account, string cmdId, string positionStr, int reqNum)
        {
            return LocalOverAdptDBImpl.GetInstance().QryTradeCmdOrder(cmdId, positionStr, reqNum);
        }

        public int SetTradingTimes(List<CSSTSetTradingTime> times)
        {
            if (times == null)
            {
                return ErrorInvalid;
            }
            lock (cmds)
            {
                tradingTimes = new List<CSSTSetTradingTime>(times);
            }
            return 0;
        }

        /// <summary>
        /// 改变运行状态；停止的指令不能再改变。停止时撤掉未成交的腿委托，未成交部分记为撤销，
        /// 策略状态按成交情况为全部成交、部成已撤或已撤；运行时即时报单
        /// </summary>
        private int ChangeRunStatus(string cmdId, CmdRunStatus status)
        {
            TradeCmd cmd = Find(cmdId);
            if (cmd == null)
            {
                return ErrorInvalid;
            }
            List<CSSTCmdOrderField> open;
            lock (cmds)
            {
                if (cmd.RunStatus == (char)CmdRunStatus.Stoped)
                {
                    return ErrorStatus;
                }
                cmd.RunStatus = (char)status;
                Settle(cmd);
                cmd.UpdateTime = Util.TimeToInt(DateTime.Now);
                open = status == CmdRunStatus.Stoped ? jobs[cmdId].Legs.Where(l => IsOpen(l) && l.EntrustNo > 0).ToList() : new List<CSSTCmdOrderField>();
            }

            LocalOverAdptDBImpl.GetInstance().TradeCmdUpdate(UpdateType.UpdateTradeCmdRunStatus, cmd);
            CMDService.GetInstance().NtfCmdRunStatusRsp(cmd, 0, "");
            foreach (CSSTCmdOrderField leg in open)
            {
                tradeAdapter.ReqOrderAction(WithdrawField(leg, TALBERIAActionFlag.afDelete), Interlocked.Increment(ref nextRequestId));
            }
            if (status == CmdRunStatus.Running)
            {
                Tick();
            }
            return 0;
        }

        /// <summary>
        /// 按成交量定策略状态：停止的指令未成交部分记为撤销，为全部成交、部成已撤或已撤；
        /// 运行中的为全部成交、部分成交，或有腿委托报出后的未成交
        /// </summary>
        private void Settle(TradeCmd cmd)
        {
            if (cmd.RunStatus == (char)CmdRunStatus.Stoped)
            {
                cmd.CancelAmount = (int)Math.Max(0, cmd.EntrustAmount - cmd.TradeAmount);
                if (cmd.CancelAmount == 0)
                {
                    cmd.StrategyStatus = (char)StrategyStatus.Traded;
                }
                else
                {
                    cmd.StrategyStatus = (char)(cmd.TradeAmount > 0 ? StrategyStatus.CanceledWithPartsTraded : StrategyStatus.Canceled);
                }
            }
            else if (cmd.TradeAmount > 0)
            {
                cmd.StrategyStatus = (char)(cmd.TradeAmount >= cmd.EntrustAmount ? StrategyStatus.Traded : StrategyStatus.PartsTraded);
            }
            else if (jobs[cmd.CmdId].Legs.Count > 0)
            {
                cmd.StrategyStatus = (char)StrategyStatus.Reported;
            }
        }

        /// <summary>
        /// 指令要报的合约和分批参数：TWAP每OrderInterval秒报OrderAmount（按比例时报总量的OrderPercent%），在起止时间内；
        /// 冰山每批报MaxAmount，上一批结束后报下一批；批量按SplitAmount拆开一次报出；账户组按各账户的倍数或权重报各自的量；
        /// 组合按各腿的方向（卖出组合时反向）和BaseSize倍的数量以市价报；其他指令一次报出其数量
        /// </summary>
        private Job Plan(TradeCmd cmd)
        {
            Job job = new Job { Cmd = cmd };
            Child main = new Child { Account = new[] { cmd.AccountID, cmd.TraderId, cmd.UserID }.FirstOrDefault(a => !string.IsNullOrEmpty(a)), Code = cmd.EntrustCode, Exchange = cmd.ExchangeType,
                Bs = cmd.EntrustBs, Kp = cmd.EntrustKp, Hedge = cmd.HedgeType, Price = cmd.EntrustPrice, Amount = cmd.EntrustAmount };
            try
            {
                if (cmd.StrategyKey == "TWAPORDER")
                {
                    TwapOrderModelProto twap = TwapOrderModelProto.Parser.ParseFrom(cmd.ExtraParam);
                    job.Slice = twap.Mode == OrderMode.Volume ? twap.OrderAmount : Math.Ceiling(cmd.EntrustAmount * twap.OrderPercent / 100);
                    job.Interval = (int)twap.OrderInterval;
                    job.Start = ToTime(twap.StartTime, DateTime.MinValue);
                    job.End = ToTime(twap.EndTime, DateTime.MaxValue);
                }
                else if (cmd.StrategyKey == CmdBLL.StrategyKeyDefine.USER_ICEBERG)
                {
                    UserIcebergOrderModelproto iceberg = UserIcebergOrderModelproto.Parser.ParseFrom(cmd.ExtraParam);
                    job.Slice = iceberg.MaxAmount;
                    job.AfterDone = true;
                    main.Account = iceberg.FundAccount;
                    main.Kp = Flag(iceberg.OCFlag, main.Kp);
                    main.Hedge = Flag(iceberg.HedgeFlag, main.Hedge);
                }
                else if (cmd.StrategyKey == CmdBLL.StrategyKeyDefine.USER_BATCH_ORDER)
                {
                    UserBatchOrderModelproto batch = UserBatchOrderModelproto.Parser.ParseFrom(cmd.ExtraParam);
                    job.Slice = batch.SplitAmount;
                    main.Account = batch.FundAccount;
                    main.Kp = Flag(batch.OCFlag, main.Kp);
                    main.Hedge = Flag(batch.HedgeFlag, main.Hedge);
                }
                else if (cmd.StrategyKey == "Group")
                {
                    GroupEntrustProto group = GroupEntrustProto.Parser.ParseFrom(cmd.ExtraParam);
                    foreach (User user in group.Users)
                    {
                        job.Children.Add(new Child { Account = user.FundAccount, Code = group.Code, Exchange = group.Exchange, Bs = Flag(group.Direction, main.Bs), Kp = Flag(group.Offset, main.Kp),
                            Hedge = Flag(group.Hedge, main.Hedge), Price = group.Price, Amount = Math.Floor(group.Volume * user.Multiply / (group.Totalweight > 0 ? group.Totalweight : 1)) });
                    }
                    return job;
                }
                else if (cmd.StrategyKey == CmdBLL.StrategyKeyDefine.USER_COMBINATION_STRATEGY)
                {
                    foreach (UserCombLegModelProto leg in UserCombContractModelProto.Parser.ParseFrom(cmd.ExtraParam).CombLegs)
                    {
                        char bs = Flag(leg.Direction, '1');
                        job.Children.Add(new Child { Account = string.IsNullOrEmpty(leg.FundAccount) ? main.Account : leg.FundAccount, Code = leg.Contract, Exchange = leg.ExchangeType,
                            Bs = cmd.EntrustBs == '2' ? (bs == '1' ? '2' : '1') : bs, Kp = Flag(leg.OCFlag, main.Kp), Hedge = Flag(leg.HedgeFlag, main.Hedge), Amount = cmd.EntrustAmount * leg.BaseSize });
                    }
                    return job;
                }
            }
            catch (Exception e)
            {
                NLogger.LogBusiError("指令" + cmd.CmdId + "的参数无法解析：" + e.Message, "");
            }
            job.Children.Add(main);
            return job;
        }

        private static char Flag(string value, char other)
        {
            return string.IsNullOrEmpty(value) ? other : value[0];
        }

        private static DateTime ToTime(long yyyyMMddHHmmss, DateTime none)
        {
            DateTime time = Util.IntToDateTime((int)(yyyyMMddHHmmss / 1000000), (int)(yyyyMMddHHmmss % 1000000));
            return yyyyMMddHHmmss > 0 && time.Year > 1 ? time : none;
        }

        /// <summary>
        /// 要市价的合约经MarketDataAdapter订阅行情，并先取客户端已有的最新行情
        /// </summary>
        private void Subscribe(Job job)
        {
            foreach (Child child in job.Children.Where(c => c.Price <= 0))
            {
                marketData.SubscribeQuote(new List<TALBERIASubscribeMarketField> { new TALBERIASubscribeMarketField { ExchangeID = child.Exchange, InstrumentID = child.Code } });
                var hq = PublicDataService.GetInstance().GetLastHQ(child.Code, child.Exchange);
                if (hq != null)
                {
                    marketData.HandleMarketSnapshot(hq);
                }
            }
        }

        /// <summary>
        /// 市价：买取卖一价、卖取买一价，没有时取最新价；没有行情时为0
        /// </summary>
        private double MarketPrice(Child child)
        {
            TALBERIAMarketSnapshot q;
            lock (quotes)
            {
                if (!quotes.TryGetValue(child.Code, out q))
                {
                    return 0;
                }
            }
            double opposite = child.Bs == '1' ? q.AskPrice1 : q.BidPrice1;
            return opposite > 0 ? opposite : q.LastPrice;
        }

        private static bool IsOpen(CSSTCmdOrderField leg)
        {
            return "5689".IndexOf((char)leg.EntrustStatus) < 0;
        }

        /// <summary>
        /// 报出运行中指令到时的批：每批间隔未到、未到开始时间、要市价而没有行情、冰山上一批未结束时不报；
        /// 到结束时间的指令停止，全部报出、腿委托都已结束且成交都已收到的指令完成（停止）
        /// </summary>
        private void Tick()
        {
            var sends = new List<KeyValuePair<CSSTCmdOrderField, TALBERIAReqEntrustField>>();
            var stops = new List<string>();
            DateTime now = DateTime.Now;
            lock (cmds)
            {
                foreach (Job job in jobs.Values.Where(j => j.Cmd.RunStatus == (char)CmdRunStatus.Running))
                {
                    if (now >= job.End || job.Children.All(c => c.Sent >= c.Amount) && !job.Legs.Any(l => IsOpen(l) || l.BusinessAmount > FilledOf(job, l)))
                    {
                        stops.Add(job.Cmd.CmdId);
                        continue;
                    }
                    if (now < job.Start || now < job.Next || job.AfterDone && job.Legs.Any(IsOpen))
                    {
                        continue;
                    }
                    foreach (Child child in job.Children)
                    {
                        double price = child.Price > 0 ? child.Price : MarketPrice(child);
                        while (price > 0 && child.Sent < child.Amount)
                        {
                            double amount = job.Slice > 0 ? Math.Min(job.Slice, child.Amount - child.Sent) : child.Amount - child.Sent;
                            child.Sent += amount;
                            sends.Add(NewLeg(job, child, price, amount, now));
                            job.Next = now.AddSeconds(job.Interval);
                            if (job.Interval > 0 || job.AfterDone)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            foreach (string cmdId in stops)
            {
                ChangeRunStatus(cmdId, CmdRunStatus.Stoped);
            }
            foreach (var send in sends)
            {
                string error;
                try
                {
                    error = tradeAdapter.ReqOrderInsert(send.Value, Interlocked.Increment(ref nextRequestId)) == 0 ? null : "报单失败：账户" + send.Key.FundAccount + "未登录或不能报单";
                }
                catch (Exception e)
                {
                    error = "报单失败：" + e.Message;
                }
                if (error != null)
                {
                    Reject(send.Key.ChildCmdId, error);
                }
            }
        }

        private KeyValuePair<CSSTCmdOrderField, TALBERIAReqEntrustField> NewLeg(Job job, Child child, double price, double amount, DateTime now)
        {
            TradeCmd cmd = job.Cmd;
            CSSTCmdOrderField leg = new CSSTCmdOrderField
            {
                CmdId = cmd.CmdId, ChildCmdId = cmd.CmdId + "_" + (job.Legs.Count + 1), FundAccount = child.Account, ExchangeType = child.Exchange, Code = child.Code,
                EntrustBs = (sbyte)child.Bs, FuturesDirection = (sbyte)child.Kp, HedgeType = (sbyte)child.Hedge, EntrustPrice = price, EntrustAmount = amount,
                EntrustStatus = (sbyte)EntrustStatus.Pending, InitDate = tradingDay, EntrustTime = Util.TimeToInt(now),
            };
            leg.PositionStr = leg.ChildCmdId;
            job.Legs.Add(leg);
            Settle(cmd);
            return new KeyValuePair<CSSTCmdOrderField, TALBERIAReqEntrustField>(leg, new TALBERIAReqEntrustField
            {
                OperatorNo = cmd.OperatorID, FundAccount = child.Account, ExchangeType = child.Exchange, EntrustCode = child.Code, EntrustBs = (sbyte)child.Bs,
                EntrustKp = (sbyte)child.Kp, Hedge = (sbyte)child.Hedge, EntrustPrice = price, EntrustAmount = amount, StpOrderRef = leg.ChildCmdId,
                TraderId = cmd.TraderId, ProdAccount = cmd.ProdAccount, CombiNo = cmd.CombiNo,
            });
        }

        /// <summary>
        /// 撤单或改单请求：按腿委托的账户、委托号、会话和委托引用
        /// </summary>
        private static TALBERIAReqWithdrawField WithdrawField(CSSTCmdOrderField leg, TALBERIAActionFlag flag)
        {
            return new TALBERIAReqWithdrawField
            {
                FundAccount = leg.FundAccount, EntrustNo = leg.EntrustNo, ExchangeType = leg.ExchangeType, EntrustCode = leg.Code, ConfirmId = leg.ConfirmNo,
                SessionNo = leg.SessionNo, EntrustReference = leg.EntrustReference, StpOrderRef = leg.ChildCmdId, InitDate = leg.InitDate, ActionFlag = (sbyte)flag,
            };
        }

        private static double FilledOf(Job job, CSSTCmdOrderField leg)
        {
            double filled;
            job.Filled.TryGetValue(leg.ChildCmdId, out filled);
            return filled;
        }

        /// <summary>
        /// 回报所属的腿委托：按报单时的StpOrderRef（腿委托号），或按账户和委托号
        /// </summary>
        private CSSTCmdOrderField FindLeg(string stpOrderRef, int entrustNo, string account, out Job job)
        {
            foreach (Job j in jobs.Values)
            {
                job = j;
                CSSTCmdOrderField leg = j.Legs.FirstOrDefault(l => stpOrderRef != null && l.ChildCmdId == stpOrderRef || entrustNo > 0 && l.EntrustNo == entrustNo && l.FundAccount == account);
                if (leg != null)
                {
                    return leg;
                }
            }
            job = null;
            return null;
        }

        /// <summary>
        /// 腿委托被拒（报不出或柜台拒绝）：记为废单，指令带上原因停止
        /// </summary>
        private void Reject(string childCmdId, string message)
        {
            Job job;
            CSSTCmdOrderField leg;
            lock (cmds)
            {
                leg = FindLeg(childCmdId, 0, null, out job);
                if (leg == null)
                {
                    return;
                }
                leg.EntrustStatus = (sbyte)EntrustStatus.Rejected;
                leg.ErrorMsg = message;
                job.Cmd.Message = message;
            }
            callback.OnRtnCmdOrder(leg);
            ChangeRunStatus(job.Cmd.CmdId, CmdRunStatus.Stoped);
        }

        /// <summary>
        /// 记下腿委托的变化并通知；指令已停止时撤掉仍未结束的腿委托
        /// </summary>
        private void Change(string stpOrderRef, int entrustNo, string account, Action<CSSTCmdOrderField> change)
        {
            Job job;
            CSSTCmdOrderField leg;
            bool withdraw;
            lock (cmds)
            {
                leg = FindLeg(stpOrderRef, entrustNo, account, out job);
                if (leg == null)
                {
                    return;
                }
                change(leg);
                withdraw = job.Cmd.RunStatus == (char)CmdRunStatus.Stoped && IsOpen(leg) && leg.EntrustNo > 0;
            }
            callback.OnRtnCmdOrder(leg);
            if (leg.EntrustStatus == (sbyte)EntrustStatus.Rejected)
            {
                Reject(leg.ChildCmdId, leg.ErrorMsg);
            }
            else if (withdraw)
            {
                tradeAdapter.ReqOrderAction(WithdrawField(leg, TALBERIAActionFlag.afDelete), Interlocked.Increment(ref nextRequestId));
            }
        }

        /// <summary>
        /// 报单应答：委托推送未先到时记下委托号、会话和委托引用；报单失败时腿委托为废单
        /// </summary>
        public override void OnRspOrderInsert(TALBERIAEntrustAns pEntrustAns, TALBERIAAnsInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            if (pRspInfo.ErrorID != 0)
            {
                Reject(pEntrustAns.StpOrderRef, pRspInfo.ErrorMsg);
                return;
            }
            Change(pEntrustAns.StpOrderRef, pEntrustAns.EntrustNo, pEntrustAns.FundAccount, leg =>
            {
                if (leg.EntrustNo == 0)
                {
                    leg.EntrustNo = pEntrustAns.EntrustNo;
                    leg.SessionNo = pEntrustAns.SessionID;
                    leg.EntrustReference = pEntrustAns.OrderRef;
                }
            });
        }

        /// <summary>
        /// 委托推送：腿委托的状态、成交量和撤单量
        /// </summary>
        public override void OnRtnOrder(TALBERIAEntrustRsp pEntrustRsp)
        {
            Change(pEntrustRsp.StpOrderRef, pEntrustRsp.EntrustNo, pEntrustRsp.FundAccount, leg =>
            {
                leg.EntrustNo = pEntrustRsp.EntrustNo;
                leg.SessionNo = pEntrustRsp.SessionID;
                leg.EntrustReference = pEntrustRsp.EntrustReference;
                leg.ConfirmNo = pEntrustRsp.ConfirmId;
                leg.EntrustStatus = pEntrustRsp.EntrustStatus;
                leg.BusinessAmount = Math.Max(leg.BusinessAmount, pEntrustRsp.TotalBusinessAmount);
                leg.WithdrawAmount = pEntrustRsp.WithdrawAmount;
                leg.ErrorMsg = pEntrustRsp.ErrorMessage;
            });
        }

        /// <summary>
        /// 成交推送：指令的成交量（多个合约时按报出总量折算为指令的量）和成交均价，保存并通知
        /// </summary>
        public override void OnRtnTrade(TALBERIAFillRsp pFillRsp)
        {
            TradeCmd cmd = null;
            Change(pFillRsp.StpOrderRef, pFillRsp.EntrustNo, pFillRsp.FundAccount, leg =>
            {
                Job job = jobs[leg.CmdId];
                double before = FilledOf(job, leg);
                double total = pFillRsp.TotalBusinessAmount > 0 ? pFillRsp.TotalBusinessAmount : before + pFillRsp.BusinessAmount;
                if (total <= before)
                {
                    return;
                }
                job.Filled[leg.ChildCmdId] = total;
                job.FilledValue += (total - before) * pFillRsp.FutuBusinessPrice;
                leg.BusinessAmount = Math.Max(leg.BusinessAmount, total);
                cmd = job.Cmd;
                double planned = job.Children.Sum(c => c.Amount);
                cmd.TradeAmount = (int)Math.Floor(job.Filled.Values.Sum() * cmd.EntrustAmount / planned);
                cmd.TradePrice = job.FilledValue / job.Filled.Values.Sum();
                cmd.UpdateTime = Util.TimeToInt(DateTime.Now);
                Settle(cmd);
            });
            if (cmd != null)
            {
                LocalOverAdptDBImpl.GetInstance().TradeCmdUpdate(UpdateType.UpdateTradeCmd, cmd);
                CMDService.GetInstance().NtfCmdRunStatusRsp(cmd, 0, "");
            }
        }

        private TradeCmd Find(string cmdId)
        {
            lock (cmds)
            {
                return cmds.FirstOrDefault(c => c.CmdId == cmdId);
            }
        }
    }
}
