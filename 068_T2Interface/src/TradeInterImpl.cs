/*
 * Connects UI modules to the trading and quote services for listed options. The constructor
 * subscribes to order, deal, hold, fund, commission and command-order callbacks. Push updates are
 * filtered to the logged-in operator and fanned out, under one lock per kind, to the filter
 * objects that modules register through the Get...List methods. K-line queries use two local
 * caches first and otherwise block on the asynchronous quote adapter. Hold updates reconcile
 * strategy records in the database against live positions, and orders go out as command orders
 * whose relation rows are later updated from command responses.
 */
using GALRONOR.DBAccess;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using CommonDataInterfaceCenter;
using Prironor.DataModel.Hq;
using KLineInfo = QUABERIX.Common.Models.KLineInfo;

namespace T2Interface
{
    /// <summary>
    /// Stateful adapter: one instance keeps the registered filters, subscriber list, K-line caches,
    /// fee and underlying quote caches, and the EventList of module ids used as publish targets.
    /// </summary>
    public class TradeInterImpl : ITradeInterface
    {
        /// <summary>
        /// Created lazily by GetHqSuber and holds one QuoteSubscriber per source id, so a later
        /// subscription with the same id reuses the same object and replaces its callback.
        /// </summary>
        public List<QuoteSubscriber> SuberList;
        #region ITradeInterface 成员


        /// <summary>
        /// GetAllOptionMarketByFilter and GetAllSecMarket queue their subscription work here
        /// instead of running it on the caller's thread.
        /// </summary>
        private Prironor.Business.Core.Services.SingleThreadQueueSchedueller _subThreadQueueSchedueller =
            new Prironor.Business.Core.Services.SingleThreadQueueSchedueller();
        /// <summary>
        /// Fee replies keyed first by fund account and then by contract code, filled by
        /// TradeInterImpl_QuoteCommissionReceived after QryQuoteCommissionByUser has sent the
        /// requests.
        /// </summary>
        public Dictionary<string, Dictionary<string, RspFutuAccountFares>> OptionDealFeeData = new Dictionary<string, Dictionary<string, RspFutuAccountFares>>();

        /// <summary>
        /// etf期权的日K数据
        /// </summary>
        public Dictionary<string, List<KLineInfo>> etfDailyHistoryDataDic = new Dictionary<string, List<KLineInfo>>();
        /// <summary>
        /// etf期权的分钟K数据
        /// </summary>
        public Dictionary<string, List<KLineInfo>> etfMinitueHistoryDataDic = new Dictionary<string, List<KLineInfo>>();

        /// <summary>
        /// Turns the quote adapter's callback into a blocking call in GetKlineListDic; both fetch
        /// branches reset it before a request and wait on it afterwards, and every call shares this
        /// one instance.
        /// </summary>
        private AutoResetEvent WaitEvent = new AutoResetEvent(false);

        /// <summary>
        /// 获取只读的标的物数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, CommonSecMarketInfo> MarketSecData = new Dictionary<string, CommonSecMarketInfo>();
        /// <summary>
        /// 主要用于加锁
        /// </summary>
        private object _entrustLock = new object();
        /// <summary>
        /// Filters registered by GetOptionTradeEntrustList, at most one per Id, each invoked by
        /// HsResearchAdapter_OrderReceieved with every converted order of the current operator.
        /// </summary>
        List<CommonOptionEnturstTableFilter> _entrustTableFilters = new List<CommonOptionEnturstTableFilter>();
        private object _dealLock = new object();
        /// <summary>
        /// Filters registered by GetOptionTradeDealList, at most one per Id, each invoked by
        /// HsResearchAdapter_BusinessReceieved.
        /// </summary>
        List<CommonOptionDealTableFilter> _dealTableFilters = new List<CommonOptionDealTableFilter>();
        private object _holdLock = new object();
        /// <summary>
        /// Filters registered by GetOptionTradeHoldList, at most one per Id, each invoked by
        /// HsResearchAdapter_HoldReceieved with a non-null converted hold.
        /// </summary>
        List<CommonOptionHoldTableFilter> _holdTableFilters = new List<CommonOptionHoldTableFilter>();
        private object _assertLock = new object();
        /// <summary>
        /// Filters registered by GetOptionAsset, invoked by TradeInterImpl_SoptFundNotify with a
        /// freshly converted asset object.
        /// </summary>
        List<CommonOptionAssetFilter> _assertTablefilters = new List<CommonOptionAssetFilter>();

        /// <summary>
        /// Subscribes the push handlers on the client service singleton; the command-order handlers
        /// are attached now only when a trade date is already known, and otherwise after the login
        /// response arrives.
        /// </summary>
        public TradeInterImpl()
        {
            Prironor.Business.Core.Services.ClientService.GetInstance().OrderNotify += HsResearchAdapter_OrderReceieved;
            Prironor.Business.Core.Services.ClientService.GetInstance().TradeNotify += HsResearchAdapter_BusinessReceieved;
            Prironor.Business.Core.Services.ClientService.GetInstance().RspQryHoldNotify += HsResearchAdapter_HoldReceieved;
            Prironor.Business.Core.Services.ClientService.GetInstance().RspEntrustNotice += TradeInterImpl_RspEntrustNotice;

            Prironor.Business.Core.Services.ClientService.GetInstance().RspWithdrawNotice += TradeInterImpl_RspWithdrawNotice;

            Prironor.Business.Core.Services.ClientService.GetInstance().SoptFundNotify += TradeInterImpl_SoptFundNotify;
            Prironor.Business.Core.Services.ClientService.GetInstance().QuoteCommissionReceived += TradeInterImpl_QuoteCommissionReceived;
            // A trade date of 0 defers the command-service subscriptions to
            // TradeInterImpl_RspLoginNotify, which attaches the same five handlers.
            if (PBoxContext.TradeDate == 0)
            {
                Prironor.Business.Core.Services.ClientService.GetInstance().RspLoginNotify+= TradeInterImpl_RspLoginNotify;
            }
            else
            {
                // Each handler is removed before it is added; removing a delegate that is not
                // attached does nothing in C#, so the pair leaves exactly one copy attached even
                // if this code runs more than once.
                CMDService.GetInstance().OnRspQryCmdNotify -= OnRspQryCmd;
                CMDService.GetInstance().OnRspQryCmdNotify += OnRspQryCmd;
                CMDService.GetInstance().RspCreateTradeCmdNotify -= OnCreateTradeCmdRsp;
                CMDService.GetInstance().RspCreateTradeCmdNotify += OnCreateTradeCmdRsp;
                CMDService.GetInstance().RspActionTradeCmdNotify -= OnActionTradeCmdRsp;
                CMDService.GetInstance().RspActionTradeCmdNotify += OnActionTradeCmdRsp;
                CMDService.GetInstance().RspCmdRiskNotify -= OnCmdCmdRiskRsp;
                CMDService.GetInstance().RspCmdRiskNotify += OnCmdCmdRiskRsp;
                CMDService.GetInstance().RspCmdRunStautsNotify -= OnCmdRunStatusRsp;
                CMDService.GetInstance().RspCmdRunStautsNotify += OnCmdRunStatusRsp;
            }

        }

        /// <summary>
        /// Overwritten with the current underlying codes on each GetOptionType call.
        /// </summary>
        private List<string> ETFTypes = new List<string>();
        /// <summary>
        /// Per underlying code, the expiry-date to remaining-days map most recently built by
        /// GetRemainingDate.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> remainingDate = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Module ids added by GetEvent and removed by T2Uint; they are used as target names when
        /// publishing strategy refresh and fill events, and callers iterate over a copy of this
        /// list.
        /// </summary>
        private List<string> EventList = new List<string>();

        #region Commission
        /// <summary>
        /// Runs on each login response and re-attaches the five command-service handlers with the
        /// same remove-then-add pairing used in the constructor.
        /// </summary>
        private void TradeInterImpl_RspLoginNotify(Prironor.DataModel.Rsponse.RspLogin obj)
        {
            CMDService.GetInstance().OnRspQryCmdNotify -= OnRspQryCmd;
            CMDService.GetInstance().OnRspQryCmdNotify += OnRspQryCmd;
            CMDService.GetInstance().RspCreateTradeCmdNotify -= OnCreateTradeCmdRsp;
            CMDService.GetInstance().RspCreateTradeCmdNotify += OnCreateTradeCmdRsp;
            CMDService.GetInstance().RspActionTradeCmdNotify -= OnActionTradeCmdRsp;
            CMDService.GetInstance().RspActionTradeCmdNotify += OnActionTradeCmdRsp;
            CMDService.GetInstance().RspCmdRiskNotify -= OnCmdCmdRiskRsp;
            CMDService.GetInstance().RspCmdRiskNotify += OnCmdCmdRiskRsp;
            CMDService.GetInstance().RspCmdRunStautsNotify -= OnCmdRunStatusRsp;
            CMDService.GetInstance().RspCmdRunStautsNotify += OnCmdRunStatusRsp;
        }
        /// <summary>
        /// Loads 360 units of minute and daily bars for every underlying into the two caches; a
        /// code already cached keeps its entry, because GetKlineListDic then answers from that
        /// cache and the Add is skipped.
        /// </summary>
        public void SubAllHistoryEtfData()
        {
            foreach (var item in PublicDataService.GetInstance().GetUnderlyingCodes())
            {

                // With minitueOrDay 0 this asks for 360*240+1 = 86401 minute bars, which takes the
                // chunked path in GetKlineListDic.
                var minitueKline = GetKlineListDic(item.SubjectCode, item.ExchangeType, 360, 0);
                if (!etfMinitueHistoryDataDic.ContainsKey(item.SubjectCode))
                {
                    etfMinitueHistoryDataDic.Add(item.SubjectCode, minitueKline);
                }

                // The daily request becomes 361 bars, below 1440, so it is served by one blocking
                // request.
                var dailyKline = GetKlineListDic(item.SubjectCode, item.ExchangeType, 360, 1);
                if (!etfDailyHistoryDataDic.ContainsKey(item.SubjectCode))
                {
                    etfDailyHistoryDataDic.Add(item.SubjectCode, dailyKline);
                }
            }
        }


        /// <summary>
        /// Ignores replies with a nonzero error or no fund account, then inserts or overwrites the
        /// entry for the account and contract code, so the newest reply for a code wins.
        /// </summary>
        private void TradeInterImpl_QuoteCommissionReceived(RspFutuAccountFares obj)
        {
            if (obj.ErrorNo != 0 || obj.FundAccount == null)
            {
                return;
            }
            if (OptionDealFeeData.ContainsKey(obj.FundAccount))
            {
                if (OptionDealFeeData[obj.FundAccount].ContainsKey(obj.FutuCode))
                {
                    OptionDealFeeData[obj.FundAccount][obj.FutuCode] = obj;
                }
                else
                {
                    OptionDealFeeData[obj.FundAccount].Add(obj.FutuCode, obj);
                }
            }
            else
            {
                Dictionary<string, RspFutuAccountFares> dic = new Dictionary<string, RspFutuAccountFares>();
                dic.Add(obj.FutuCode, obj);
                OptionDealFeeData.Add(obj.FundAccount, dic);
            }
        }

        #endregion

        #region 止盈止损撤单回报监听
        /// <summary>
        /// Only failed withdraw replies are published, addressed to the main window by name;
        /// successful ones are dropped here.
        /// </summary>
        private void TradeInterImpl_RspWithdrawNotice(RspWithdraw obj)
        {
            if (obj.ErrorNo != 0)
            {
                UcfContext.EventAggregator.Publish<RspWithdraw>(obj, true, "", "MainWndForHorizontalMenus");
            }
        }
        #endregion

        #region 止盈止损报单监听

        /// <summary>
        /// Same as the withdraw handler: only entrust replies with a nonzero ErrorNo reach the main
        /// window.
        /// </summary>
        private void TradeInterImpl_RspEntrustNotice(RspEntrust obj)
        {
            if (obj.ErrorNo != 0)
            {
                UcfContext.EventAggregator.Publish<RspEntrust>(obj, true, "", "MainWndForHorizontalMenus");
            }

        }

        #endregion



        #region K线接口
        /// <summary>
        /// Projects the bars returned by GetKlineListDic onto close-price records, keeping the
        /// order of that list and returning an empty list when no bars come back.
        /// </summary>
        public List<StockClosePriceInfo> GetStockCloseList(string code, string exchange,int count, int minitueOrDay)
        {
            List<StockClosePriceInfo> closeList = new List<StockClosePriceInfo>();
            List<KLineInfo> kLines = GetKlineListDic(code,exchange, count, minitueOrDay);
            if (kLines.Count > 0)
            {
                foreach (KLineInfo line in kLines)
                {
                    closeList.Add(new StockClosePriceInfo()
                    {
                        Time = line.Time,
                        Date = line.Date,
                        DateTime = line.DateTime,
                        close_price = line.ClosePrice
                    });
                }
            }
            return closeList;
        }
        /// <summary>
        /// Returns bars for a code, preferring the local caches; otherwise it blocks on the quote
        /// adapter, in one request up to 1440 bars and in chunks above that, and sorts the result
        /// by DateTime.
        /// </summary>
        public List<KLineInfo> GetKlineListDic(string code, string exchange,int Count, int minitueOrDay)
        {
            List<KLineInfo> results = new List<KLineInfo>();
            // Any value other than 0 selects daily bars.
            KLinePeriod period = (minitueOrDay == 0) ? KLinePeriod.Minute1 : KLinePeriod.Day;
            //minitueOrDay 0 分钟 其他 日线
            Count = minitueOrDay == 0 ? Count * 240 : Count;
            // Example: minitueOrDay 0 and count 5 give 5*240 = 1200, plus one = 1201 bars;
            // minitueOrDay 1 and count 5 give 6 bars.
            Count += 1;
            #region 优先来源本地的
            //一分钟k线
            if (period == KLinePeriod.Minute1)
            {
                // A cached code is answered only from the cache, even when the cache holds fewer
                // bars than asked for.
                if (etfMinitueHistoryDataDic.ContainsKey(code))
                {
                    List<KLineInfo> LocalType = etfMinitueHistoryDataDic[code];
                    // Local cache hits return at most Count entries from the end of the cached
                    // list, and the backend is not queried. A cached list shorter than Count is
                    // returned as it is.
                    results = LocalType.GetRange(Count > LocalType.Count ? 0 : LocalType.Count - Count, Count > LocalType.Count ? LocalType.Count : Count);
                    return results;
                }

            }
            else
            {
                //日线
                if (etfDailyHistoryDataDic.ContainsKey(code))
                {
                    List<KLineInfo> LocalType = etfDailyHistoryDataDic[code];
                    // Example: 100 cached bars and Count 6 give GetRange(94, 6), the last six;
                    // Count 1201 with 500 cached gives GetRange(0, 500), the whole list.
                    results = LocalType.GetRange(Count > LocalType.Count ? 0 : LocalType.Count - Count, Count > LocalType.Count ? LocalType.Count : Count);
                    return results;
                }
            }
            #endregion
            #region 在从系统里面获取剩余部分
            // Requests of up to 1440 bars go out once, starting from offset 0 and 0.
            if (Count <= 1440)
            {
                ////一次性获取
                WaitEvent.Reset();
                ((IQuoteBase)QuaberixContext.QuoteAdapter)
                    .GetKLineByOffset(code.ToUpper(), Util.SelfTypeToH5(exchange), period, 0, 0, Count, SearchDirection.Forward,
                    RightRecoveryMode.Original, (quoteCode, exchangeID, klineList) =>
                    {
                        // An empty reply neither sets results nor signals the event, so the caller
                        // waits out the full timeout and gets an empty list.
                        if (klineList.Count > 0)
                        {
                            results = klineList.ToList();
                            WaitEvent.Set();
                        }
                    });

                // WaitOne returns after 10 seconds even without a signal; the method then goes on
                // with whatever results holds at that moment.
                WaitEvent.WaitOne(10000);

            }
            else
            {

                // The cursor starts at the current local date and time as integers such as
                // yyyyMMdd and HHmm, and each reply moves it to the earliest bar received.
                int currentDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                int currentTime = int.Parse(DateTime.Now.ToString("HHmm"));
                int currentCount = 1440;
                // Example: Count 86401 gives ceil(86401/1440) = 61 requests; at i = 59 the
                // callback sets currentCount to 86401 - 1440*60 = 1, so the last request asks for
                // a single bar.
                int times = (int)Math.Ceiling(Count / (1440 * 1.0));
                for (int i = 0; i < times; i++)
                {
                    WaitEvent.Reset();
                    ((IQuoteBase)QuaberixContext.QuoteAdapter)
                   .GetKLineByOffset(code.ToUpper(), Util.SelfTypeToH5(exchange), period, currentDate, currentTime, currentCount, SearchDirection.Forward,
                   RightRecoveryMode.Original, (quoteCode, exchangeID, klineList) =>
                   {
                       // If a chunk's reply is empty or times out, the cursor is not moved and the
                       // next iteration sends the same request again.
                       if (klineList.Count > 0)
                       {
                           List<KLineInfo> _results = klineList.ToList();
                           // Each chunk is sorted so that _results[0] is its earliest bar, which
                           // becomes the cursor for the next request.
                           _results.Sort((l, r) => { return l.DateTime.CompareTo(r.DateTime); });
                           results.AddRange(_results);
                           currentDate = _results[0].Date;
                           currentTime = _results[0].Time;
                           // The lambda captures the loop variable itself, so this check reads i
                           // as it is when the callback runs.
                           if (i == times - 2)
                           {
                               currentCount = Count - (1440 * (i + 1));
                           }
                           WaitEvent.Set();
                       }
                   });
                    WaitEvent.WaitOne(10000);
                }
            }

            #endregion
            // Chunks are appended in fetch order, so this sort gives one ascending list; the cache
            // branches return earlier and skip it.
            results.Sort((l, r) => { return l.DateTime.CompareTo(r.DateTime); });
            return results;
        }
        #endregion

        #region 历史接口

        /// <summary>
        /// Static locks shared by every instance: signSingle serialises UpdateStrategyDBListSingle
        /// and sign serialises UpdateStrategyDBList.
        /// </summary>
        private static object signSingle = new object();
        static object sign = new object();
        /// <summary>
        /// Drops orders whose user key differs from the current operator number, using an empty
        /// string when no operator is logged in, then converts the order and passes it to each
        /// registered entrust filter.
        /// </summary>
        private void HsResearchAdapter_OrderReceieved(RspQryOrder obj)
        {

            string currentUserID = CommonFields.currentTradeLoginOperator() == null ?
                     "" : CommonFields.currentTradeLoginOperator().OperatorNo;
            if (RspQryOrderEx.GetUserKey(obj) != currentUserID)
                return;

            lock (_entrustLock)
            {
                CommonEntrustTable table = ResearchConvert.ConvertToEntrustTable(obj);

                foreach (CommonOptionEnturstTableFilter enturstTableFilter in _entrustTableFilters)
                {
                    enturstTableFilter.EventName?.Invoke(table);
                }
            }
        }
        /// <summary>
        /// Same operator check as for orders; each registered deal filter receives the converted
        /// deal.
        /// </summary>
        private void HsResearchAdapter_BusinessReceieved(RspQryBusiness obj)
        {

            string currentUserID = CommonFields.currentTradeLoginOperator() == null ?
                   "" : CommonFields.currentTradeLoginOperator().OperatorNo;
            if (RspQryBusinessEx.GetUserKey(obj) != currentUserID)
                return;

            lock (_dealLock)
            {
                CommonDealTable table = ResearchConvert.ConvertToDealTable(obj);

                foreach (CommonOptionDealTableFilter dealTableFilter in _dealTableFilters)
                {
                    dealTableFilter.EventName?.Invoke(table);
                }
            }
        }
        /// <summary>
        /// After the operator check, a null conversion is dropped; otherwise every hold filter gets
        /// the table, and a hold whose enable amount equals its hold amount also triggers the
        /// single-contract strategy reconciliation.
        /// </summary>
        private void HsResearchAdapter_HoldReceieved(RspQryHold obj)
        {

            string currentUserID = CommonFields.currentTradeLoginOperator() == null ?
                   "" : CommonFields.currentTradeLoginOperator().OperatorNo;
            if (RspQryHoldEx.GetUserKey(obj) != currentUserID)
                return;

            lock (_holdLock)
            {
                CommonHoldTable table = ResearchConvert.ConvertToHoldTable(obj);
                if (table == null)
                    return;
                foreach (CommonOptionHoldTableFilter holdTableFilter in _holdTableFilters)
                {
                    holdTableFilter.EventName?.Invoke(table);
                }
                // The reconciliation runs inside _holdLock and also takes signSingle, so hold
                // callbacks wait until it finishes.
                if (table.EnableAmount == table.HoldAmount)
                {
                    UpdateStrategyDBListSingle(table);
                }
            }
        }

        /// <summary>
        /// 持仓回调 处理策略持仓
        /// </summary>
        /// <param name="hold"></param>
        private void UpdateStrategyDBListSingle(CommonHoldTable hold)
        {
            lock (signSingle)
            {

                Dictionary<string, int> CHDic = new Dictionary<string, int>();// 当前期权的持仓数量 Dictionary<option_code-entrust_bs,mount>//'O'开仓 'C'平仓 '1'airsell（卖空）'2'airbuy（买回）'B'买'S'卖
                Dictionary<string, List<StrategyRecord>> priorityStrictDic = new Dictionary<string, List<StrategyRecord>>();//买卖方向相同的策略集
                Dictionary<string, int> PCSdic = new Dictionary<string, int>();
                Dictionary<string, List<StrategyRecord>> priorityLooseDic = new Dictionary<string, List<StrategyRecord>>();//买卖方向转换的策略集
                Dictionary<string, int> PCSLooseDic = new Dictionary<string, int>();

                // A short hold ('0') is keyed with direction 1 and its own enable amount; any
                // other hold type is keyed with direction 2.
                if (hold.OptholdType == '0')
                {//空头
                    string key1 = hold.OptionCode + "-" + 1.ToString();
                    CHDic.Add(key1, hold.EnableAmount);
                }
                else
                {//多头
                    int mountForBuyToOpen = 0;
                    int mountForSellTOpen = 0;
                    // For the long side the live amount is the sum of the enable amounts queried
                    // fresh for hold types '1' and '2'; a missing hold counts as 0.
                    CommonHoldTable optHold_SellToOpen = GetOptionTradeHoldSingle(hold.OptionCode, '1');
                    if (optHold_SellToOpen != null)
                        mountForBuyToOpen = optHold_SellToOpen.EnableAmount;
                    CommonHoldTable optHold_BuyToOpen = GetOptionTradeHoldSingle(hold.OptionCode, '2');
                    if (optHold_BuyToOpen != null)
                        mountForSellTOpen = optHold_BuyToOpen.EnableAmount;
                    string key2 = hold.OptionCode + "-" + 2.ToString();
                    CHDic.Add(key2, (mountForBuyToOpen + mountForSellTOpen));
                }
                //【记录当前优先级{AirBATS_OPS}的策略】筛选需要更新的策略
                priorityStrictDic = new Dictionary<string, List<StrategyRecord>>();
                PCSdic = new Dictionary<string, int>();
                //【记录当前优先级{动态对冲bs}的策略】筛选需要更新的策略
                priorityLooseDic = new Dictionary<string, List<StrategyRecord>>();
                PCSLooseDic = new Dictionary<string, int>();

                //筛选优先级条件
                foreach (Strategy item in ClientStrategyCRUD.LoadStrategyListByCreateTimeAsc(CommonFields.currentTradeLoginOperator().OperatorNo))
                {
                    List<StrategyRecord> strategyRecords = ClientStrategyCRUD.SelectStrategyRecordsByStrategyIdAndOptionCode(item.strategy_id, hold.OptionCode);
                    List<StrategyRecordHedge> strategyRecordHedges =
                        ClientStrategyCRUD.SelectStrategyRecordHedgesByStrategyIdAndOptionCode(item.strategy_id, hold.OptionCode);
                    Dictionary<string, StrategyRecordHedge> strategyRecordHedgesDic = new Dictionary<string, StrategyRecordHedge>();
                    foreach (var item_StrategyRecordHedge in strategyRecordHedges)
                    {
                        // Two hedge records of one strategy with the same code and direction make
                        // Dictionary.Add throw, which aborts the reconciliation.
                        strategyRecordHedgesDic.Add(item_StrategyRecordHedge.option_code + "-" + item_StrategyRecordHedge.entrust_bs, item_StrategyRecordHedge);
                    }
                    foreach (StrategyRecord strategyRecord in strategyRecords)
                    {
                        // Real amount is the record's chosen amount minus the chosen amount of the
                        // hedge record on the opposite direction; example: chosen 10 and mirror
                        // hedge 3 give 7.
                        int mount = strategyRecord.choose_hold_amount;
                        int bsMirror = 1;
                        // Direction 1 mirrors to 2, and any other direction mirrors to 1.
                        if (strategyRecord.entrust_bs == 1)
                        {
                            bsMirror = 2;
                        }
                        if (strategyRecordHedgesDic.ContainsKey(strategyRecord.option_code + "-" + bsMirror))
                        {
                            mount = strategyRecord.choose_hold_amount - strategyRecordHedgesDic[strategyRecord.option_code + "-" + bsMirror].choose_hold_amount;
                        }
                        strategyRecord.real_hold_amount = mount;

                        #region priorityLooseDic && PCSLooseDic
                        string keyLoose = strategyRecord.option_code + "-" + strategyRecord.entrust_bs;
                        // Keys of records with no matching live position are added with amount 0,
                        // so those records are still reconciled and can be trimmed down to
                        // nothing.
                        if (!CHDic.ContainsKey(keyLoose))
                        {
                            CHDic.Add(keyLoose, 0);
                        }

                        List<StrategyRecord> strategyRecords_Loose = new List<StrategyRecord>();
                        int mountTotal_Loose = 0;

                        // is_priority 0 puts the record in the non-priority (loose) group; any
                        // other value puts it in the priority (strict) group, and each group keeps
                        // a running total per key.
                        if (strategyRecord.is_priority == 0)
                        {
                            //非优先
                            if (priorityLooseDic.ContainsKey(keyLoose))
                            {
                                mountTotal_Loose = PCSLooseDic[keyLoose];
                                strategyRecords_Loose = priorityLooseDic[keyLoose];
                                strategyRecords_Loose.Add(strategyRecord);
                                mountTotal_Loose += mount;
                                priorityLooseDic[keyLoose] = strategyRecords_Loose;
                                PCSLooseDic[keyLoose] = mountTotal_Loose;
                            }
                            else
                            {
                                strategyRecords_Loose.Add(strategyRecord);
                                mountTotal_Loose += mount;
                                priorityLooseDic.Add(keyLoose, strategyRecords_Loose);
                                PCSLooseDic.Add(keyLoose, mountTotal_Loose);
                            }

                        }
                        else
                        { //非常优先
                            if (priorityStrictDic.ContainsKey(keyLoose))
                            {
                                mountTotal_Loose = PCSdic[keyLoose];
                                strategyRecords_Loose = priorityStrictDic[keyLoose];
                                strategyRecords_Loose.Add(strategyRecord);
                                mountTotal_Loose += mount;
                                priorityStrictDic[keyLoose] = strategyRecords_Loose;
                                PCSdic[keyLoose] = mountTotal_Loose;
                            }
                            else
                            {
                                strategyRecords_Loose.Add(strategyRecord);
                                mountTotal_Loose += mount;
                                priorityStrictDic.Add(keyLoose, strategyRecords_Loose);
                                PCSdic.Add(keyLoose, mountTotal_Loose);
                            }

                        }


                        #endregion
                    }

                }

                // Collects every record whose chosen amount is reduced; a record can be added
                // twice if it is cut in more than one step.
                List<StrategyRecord> strategyRecordsResult = new List<StrategyRecord>();
                //CHDic是当前的真实期权仓位
                foreach (var item in CHDic)
                {
                    //合约当前(多空)持仓>0
                    //因为很多操作导致持仓与数据库不一致，chmount返回值代表到底是大于还是小于数据库
                    //策略集那里肯定包含该op的d多空master 开平的两种情况
                    //允许无总对冲记录的情况
                    if (priorityStrictDic.ContainsKey(item.Key) || priorityLooseDic.ContainsKey(item.Key))
                    {
                        int chmount = item.Value;
                        #region Strict
                        //策略的期权sum大于0，优先对冲需要为买空的情况特殊处理
                        if (priorityStrictDic.ContainsKey(item.Key))
                        {

                            //此处取到的是key = 期权代码+-+买卖方向 买卖方向的sum
                            int mountTotal = PCSdic[item.Key];
                            // When the strict total fits the live amount, the strict records stay
                            // as they are and only what is left of the live amount is compared
                            // with the loose total below.
                            if (mountTotal <= chmount)
                            {
                                //机制保证嵌入一致性
                                chmount -= mountTotal;
                            }
                            else
                            {
                                //应优先后被开平的数量
                                int mountResidue = mountTotal - chmount;
                                //先处理优先级而且无身份的 直接全部都要扣掉 
                                //省空余=省空余-已经对冲的
                                //查询条件也包含方向
                                if (PCSLooseDic.ContainsKey(item.Key) && PCSLooseDic[item.Key] > 0)
                                {
                                    // When the strict total exceeds the live amount, every loose
                                    // record on this key with a positive real amount is cut by its
                                    // whole real amount first.
                                    List<StrategyRecord> strategyRecords_PCS = priorityLooseDic[item.Key];
                                    for (int i = strategyRecords_PCS.Count - 1; i >= 0; i--)
                                    {
                                        var looseRecord = strategyRecords_PCS[i];
                                        if (looseRecord.real_hold_amount <= 0) continue;
                                        //这里是总数量-仓
                                        looseRecord.choose_hold_amount -= looseRecord.real_hold_amount;
                                        strategyRecordsResult.Add(looseRecord);
                                    }
                                }
                                mountResidue = mountTotal - chmount;//优先级里面的期权总数

                                List<StrategyRecord> strategyRecords_BATS = priorityStrictDic[item.Key];//一个期权对应的期权总列表
                                // Example: live 5 and strict total 8 leave 3 to cut; from the
                                // newest record, one with real 2 loses 2 (1 left), then one with
                                // real 4 loses 1 and the loop stops.
                                for (int i = strategyRecords_BATS.Count - 1; i >= 0; i--)
                                {
                                    if (mountResidue == 0) break; //list扣完
                                    var strictRecord = strategyRecords_BATS[i];
                                    //索引单个期权 6+对应的数量大于期权总数
                                    if (strictRecord.real_hold_amount <= mountResidue)
                                    {
                                        strictRecord.choose_hold_amount -= strictRecord.real_hold_amount;
                                        strategyRecordsResult.Add(strictRecord);
                                        mountResidue -= strictRecord.real_hold_amount;
                                    }
                                    else
                                    {
                                        strictRecord.choose_hold_amount -= mountResidue;
                                        strategyRecordsResult.Add(strictRecord);
                                        break; //list扣完
                                    }
                                }
                                // Skips the loose section for this key, since its loose records
                                // were already cut in full.
                                continue;
                            }
                        }
                        #endregion

                        #region Loose
                        //不能直接写else因为可能(strictDic少于looseStrict)
                        if (priorityLooseDic.ContainsKey(item.Key))
                        {
                            int mountTotal = PCSLooseDic[item.Key];
                            // Example: live 5, strict total 3 leaves 2; a loose total of 6 then
                            // gives 4 to cut, taken newest first as in the strict loop.
                            if (chmount < mountTotal)
                            {
                                int mountResidue = mountTotal - chmount;
                                for (int i = priorityLooseDic[item.Key].Count - 1; i >= 0; i--)
                                {
                                    if (mountResidue == 0) break;

                                    var looseRecord = priorityLooseDic[item.Key][i];
                                    if (looseRecord.real_hold_amount <= mountResidue)
                                    {
                                        looseRecord.choose_hold_amount -= looseRecord.real_hold_amount;
                                        strategyRecordsResult.Add(looseRecord);
                                        mountResidue -= looseRecord.real_hold_amount;
                                    }
                                    else
                                    {
                                        looseRecord.choose_hold_amount -= mountResidue;
                                        strategyRecordsResult.Add(looseRecord);
                                        break; //list扣完
                                    }
                                }
                            }
                        }

                        #endregion
                    }
                }
                // All changed records are saved in one batch call; without changes nothing is
                // written.
                if (strategyRecordsResult.Count > 0)
                {
                    //批量修改
                    ClientStrategyCRUD.updateStrategyRecordsChooseAmount(strategyRecordsResult);
                }
                #region 单元格冲突刷新策略持仓
                // The loop runs over a copy of EventList, because a handler that calls GetEvent or
                // T2Uint during the publish would otherwise change the list being enumerated and
                // make the loop throw.
                var EventList_Single = new List<string>(EventList);
                foreach (var item in EventList_Single)
                {
                    UcfContext.EventAggregator.Publish<string>("", true, "needUpdateStrategyHold", item);
                }
                #endregion
            }
        }

        /// <summary>
        /// 持仓回调 处理策略持仓
        /// </summary>
        private void UpdateStrategyDBList()
        {
            lock (sign)
            {
                var holds = GetOptionHold();

                //上一次持仓信息 持仓数量 持仓方向 0空1多
                Dictionary<string, int> CHDic = new Dictionary<string, int>();// 当前期权的持仓数量 Dictionary<option_code-entrust_bs,mount>//'O'开仓 'C'平仓 '1'airsell（卖空）'2'airbuy（买回）'B'买'S'卖

                //【记录当前优先级{AirBATS_OPS}的策略】筛选需要更新的策略
                Dictionary<string, List<GALRONOR.DBAccess.StrategyRecord>> priorityStrictDic = new Dictionary<string, List<GALRONOR.DBAccess.StrategyRecord>>();
                //【记录当前优先级{动态对冲bs}的策略】筛选需要更新的策略
                Dictionary<string, List<GALRONOR.DBAccess.StrategyRecord>> priorityLooseDic = new Dictionary<string, List<GALRONOR.DBAccess.StrategyRecord>>();

                //A：此合约此持仓方向的策略累计数//B如果此合约此持仓方向的策略量策>此合约此持仓方向的持仓量，需要更新策略方向选定数量
                //key option_code+entrust_bs 
                //合约变化变量 priorityStrictDic PCSdic priorityLooseDic PCSLooseDic

                Dictionary<string, int> PCSdic = new Dictionary<string, int>();
                Dictionary<string, int> PCSLooseDic = new Dictionary<string, int>();
                // Several holds on the same code and side add up; example: two long holds of 3 and
                // 4 on one code give key code-2 with 7.
                foreach (var item in holds)
                {
                    if (item.OptholdType == '0')
                    {//空头
                        string key1 = item.OptionCode + "-" + 1.ToString();
                        int mount1 = 0;
                        if (CHDic.ContainsKey(key1))
                        {
                            mount1 = CHDic[key1];
                            mount1 += item.HoldAmount;
                            CHDic[key1] = mount1;
                        }
                        else
                        {
                            mount1 += item.HoldAmount;
                            CHDic.Add(key1, mount1);
                        }
                    }
                    else
                    {//多头
                        string key2 = item.OptionCode + "-" + 2.ToString();
                        int mount2 = 0;
                        if (CHDic.ContainsKey(key2))
                        {
                            mount2 = CHDic[key2];
                            mount2 += item.HoldAmount;
                            CHDic[key2] = mount2;
                        }
                        else
                        {
                            mount2 += item.HoldAmount;
                            CHDic.Add(key2, mount2);
                        }
                    }

                }



                //【记录当前优先级{AirBATS_OPS}的策略】筛选需要更新的策略
                priorityStrictDic = new Dictionary<string, List<GALRONOR.DBAccess.StrategyRecord>>();
                PCSdic = new Dictionary<string, int>();
                //【记录当前优先级{动态对冲bs}的策略】筛选需要更新的策略
                priorityLooseDic = new Dictionary<string, List<GALRONOR.DBAccess.StrategyRecord>>();
                PCSLooseDic = new Dictionary<string, int>();

                //筛选优先级条件
                foreach (GALRONOR.DBAccess.Strategy item in ClientStrategyCRUD.LoadStrategyListByCreateTimeAsc(CommonFields.currentTradeLoginOperator().OperatorNo))
                {
                    // Records are loaded per strategy without a code filter, so CHDic gains a zero
                    // entry for each code and direction that exists only in the database.
                    List<GALRONOR.DBAccess.StrategyRecord> strategyRecords = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(item.strategy_id);
                    List<StrategyRecordHedge> strategyRecordHedges = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(item.strategy_id);
                    Dictionary<string, StrategyRecordHedge> strategyRecordHedgesDic = new Dictionary<string, StrategyRecordHedge>();
                    foreach (var item_StrategyRecordHedge in strategyRecordHedges)
                    {
                        strategyRecordHedgesDic.Add(item_StrategyRecordHedge.option_code + "-" + item_StrategyRecordHedge.entrust_bs, item_StrategyRecordHedge);
                    }
                    foreach (GALRONOR.DBAccess.StrategyRecord strategyRecord in strategyRecords)
                    {
                        int mount = strategyRecord.choose_hold_amount;
                        int bsMirror = 1;
                        if (strategyRecord.entrust_bs == 1)
                        {
                            bsMirror = 2;
                        }
                        if (strategyRecordHedgesDic.ContainsKey(strategyRecord.option_code + "-" + bsMirror))
                        {
                            mount = strategyRecord.choose_hold_amount - strategyRecordHedgesDic[strategyRecord.option_code + "-" + bsMirror].choose_hold_amount;
                        }
                        strategyRecord.real_hold_amount = mount;

                        #region priorityLooseDic && PCSLooseDic
                        string keyLoose = strategyRecord.option_code + "-" + strategyRecord.entrust_bs;
                        if (!CHDic.ContainsKey(keyLoose))
                        {
                            CHDic.Add(keyLoose, 0);
                        }

                        List<GALRONOR.DBAccess.StrategyRecord> strategyRecords_Loose = new List<GALRONOR.DBAccess.StrategyRecord>();
                        int mountTotal_Loose = 0;

                        if (strategyRecord.is_priority == 0)
                        {
                            //非优先
                            if (priorityLooseDic.ContainsKey(keyLoose))
                            {
                                mountTotal_Loose = PCSLooseDic[keyLoose];
                                strategyRecords_Loose = priorityLooseDic[keyLoose];
                                strategyRecords_Loose.Add(strategyRecord);
                                mountTotal_Loose += mount;
                                priorityLooseDic[keyLoose] = strategyRecords_Loose;
                                PCSLooseDic[keyLoose] = mountTotal_Loose;
                            }
                            else
                            {
                                strategyRecords_Loose.Add(strategyRecord);
                                mountTotal_Loose += mount;
                                priorityLooseDic.Add(keyLoose, strategyRecords_Loose);
                                PCSLooseDic.Add(keyLoose, mountTotal_Loose);
                            }

                        }
                        else
                        { //非常优先
                            if (priorityStrictDic.ContainsKey(keyLoose))
                            {
                                mountTotal_Loose = PCSdic[keyLoose];
                                strategyRecords_Loose = priorityStrictDic[keyLoose];
                                strategyRecords_Loose.Add(strategyRecord);
                                mountTotal_Loose += mount;
                                priorityStrictDic[keyLoose] = strategyRecords_Loose;
                                PCSdic[keyLoose] = mountTotal_Loose;
                            }
                            else
                            {
                                strategyRecords_Loose.Add(strategyRecord);
                                mountTotal_Loose += mount;
                                priorityStrictDic.Add(keyLoose, strategyRecords_Loose);
                                PCSdic.Add(keyLoose, mountTotal_Loose);
                            }

                        }


                        #endregion
                    }

                }

                List<GALRONOR.DBAccess.StrategyRecord> strategyRecordsResult = new List<GALRONOR.DBAccess.StrategyRecord>();
                //CHDic是当前的真实期权仓位
                foreach (var item in CHDic)
                {
                    //合约当前(多空)持仓>0
                    //因为很多操作导致持仓与数据库不一致，chmount返回值代表到底是大于还是小于数据库
                    //策略集那里肯定包含该op的d多空master 开平的两种情况
                    if (priorityStrictDic.ContainsKey(item.Key) || priorityLooseDic.ContainsKey(item.Key))
                    {
                        int chmount = item.Value;

                        #region Strict
                        //策略的期权sum大于0，优先对冲需要为买空的情况特殊处理
                        if (priorityStrictDic.ContainsKey(item.Key))
                        {
                            //此处取到的是key = 期权代码+-+买卖方向 买卖方向的sum
                            int mountTotal = PCSdic[item.Key];
                            // Same strict-then-loose cutting rules as the single-contract version,
                            // applied to each key in CHDic.
                            if (mountTotal <= chmount)
                            {
                                //机制保证嵌入一致性
                                chmount -= mountTotal;
                            }
                            else
                            {
                                //应优先后被开平的数量
                                int mountResidue = mountTotal - chmount;
                                //先处理优先级而且无身份的 直接全部都要扣掉 
                                //省空余=省空余-已经对冲的
                                //查询条件也包含方向
                                if (PCSLooseDic.ContainsKey(item.Key) && PCSLooseDic[item.Key] > 0)
                                {
                                    List<GALRONOR.DBAccess.StrategyRecord> strategyRecords_PCS = priorityLooseDic[item.Key];
                                    for (int i = strategyRecords_PCS.Count - 1; i >= 0; i--)
                                    {
                                        var looseRecord = strategyRecords_PCS[i];
                                        if (looseRecord.real_hold_amount <= 0) continue;
                                        looseRecord.choose_hold_amount -= looseRecord.real_hold_amount;
                                        strategyRecordsResult.Add(looseRecord);
                                    }
                                }

                                mountResidue = mountTotal - chmount;//优先级里面的期权总数

                                List<GALRONOR.DBAccess.StrategyRecord> strategyRecords_BATS = priorityStrictDic[item.Key];//一个期权对应的期权总列表
                                for (int i = strategyRecords_BATS.Count - 1; i >= 0; i--)
                                {
                                    if (mountResidue == 0) break; //list扣完
                                    var strictRecord = strategyRecords_BATS[i];
                                    //索引单个期权 6+对应的数量大于期权总数
                                    if (strictRecord.real_hold_amount <= mountResidue)
                                    {
                                        strictRecord.choose_hold_amount -= strictRecord.real_hold_amount;
                                        strategyRecordsResult.Add(strictRecord);
                                        mountResidue -= strictRecord.real_hold_amount;
                                    }
                                    else
                                    {
                                        strictRecord.choose_hold_amount -= mountResidue;
                                        strategyRecordsResult.Add(strictRecord);
                                        break; //list扣完
                                    }
                                }
                                // The loose section is skipped here too, because its records were
                                // already cut in full.
                                continue;
                            }
                        }
                        #endregion

                        #region Loose
                        //不能直接写else因为可能(strictDic少于looseStrict)
                        if (priorityLooseDic.ContainsKey(item.Key))
                        {
                            int mountTotal = PCSLooseDic[item.Key];
                            if (chmount < mountTotal)
                            {
                                int mountResidue = mountTotal - chmount;
                                for (int i = priorityLooseDic[item.Key].Count - 1; i >= 0; i--)
                                {
                                    if (mountResidue == 0) break;

                                    var looseRecord = priorityLooseDic[item.Key][i];
                                    if (looseRecord.real_hold_amount <= mountResidue)
                                    {
                                        looseRecord.choose_hold_amount -= looseRecord.real_hold_amount;
                                        strategyRecordsResult.Add(looseRecord);
                                        mountResidue -= looseRecord.real_hold_amount;
                                    }
                                    else
                                    {
                                        looseRecord.choose_hold_amount -= mountResidue;
                                        strategyRecordsResult.Add(looseRecord);
                                        break; //list扣完
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }

                // As in the single version, only changed records are written, in one batch.
                if (strategyRecordsResult.Count > 0)
                {
                    //批量修改
                    ClientStrategyCRUD.updateStrategyRecordsChooseAmount(strategyRecordsResult);
                }

                #region 单元格冲突刷新策略持仓
                var EventList_T = new List<string>(EventList);
                foreach (var item in EventList_T)
                {
                    UcfContext.EventAggregator.Publish<string>("", true, "needUpdateStrategyHold", item);
                }
                #endregion
            }


        }



        /// <summary>
        /// Fund pushes are compared with the account id of the user they belong to, and every
        /// registered asset filter gets its own converted copy of the fund data.
        /// </summary>
        private void TradeInterImpl_SoptFundNotify(SpeedRspQryTradingAccountField fund, UserBase user)
        {
            string currentUserID = CommonFields.currentTradeLoginOperator() == null ?
                 "" : CommonFields.currentTradeLoginOperator().OperatorNo;
            if (currentUserID != user.AccountID)
                return;
            lock (_assertLock)
            {
                foreach (CommonOptionAssetFilter optionAssetFilter in _assertTablefilters)
                {
                    optionAssetFilter.EventName?.Invoke(ResearchConvert.ConvertToOptionAsset(fund));
                }
            }
        }


        /// <summary>
        /// Sends one fee query per underlying, using the first market code whose underlying
        /// matches; replies arrive in TradeInterImpl_QuoteCommissionReceived.
        /// </summary>
        public void QryQuoteCommissionByUser(UserBase user)
        {
            var unders = PublicDataService.GetInstance().GetUnderlyingCodes();
            var Hqs = PublicDataService.GetInstance().GetAllMarketCode();
            foreach (var under in unders)
            {
                // An underlying with no market code gives a null Hq, and reading Hq.Code then
                // throws, stopping the remaining queries.
                var Hq = Hqs.Where(c => c.UnderlyingCode == under.SubjectCode).FirstOrDefault();
                var accountFaresRequest = new ReqAccountFares
                {
                    FutuCode = Hq.Code,
                    ExchangeType = Hq.ExchangeType,
                    FutucodeType = Hq.HqTypeCode
                };
                ClientService.GetInstance().QryQuoteCommission(accountFaresRequest, user);
            }
        }
        /// <summary>
        /// Cuts diffVal from the chosen amounts of the matching records, starting with the last
        /// strategy in the list and recursing toward the first. It removes entries from the
        /// caller's list as it goes and returns 0 in every case.
        /// </summary>
        private int UpdateStrategyChooseHoldMount(List<Strategy> strategys, int diffVal, string optionCode, string entrustBs)
        {
            if (diffVal <= 0 || strategys.Count == 0) { return 0; }
            int i = strategys.Count - 1;
            //1 先看最后一个策略
            StrategyRecord strategyRecord = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategys[i].strategy_id).
                Where(item => item.option_code.Equals(optionCode) && item.entrust_bs.ToString().Equals(entrustBs)).
                FirstOrDefault();
            // A strategy whose record is used up, or that has no matching record, is removed and the
            // cut moves on to the strategy before it.
            if (strategyRecord != null)
            {
                int originAmount = strategyRecord.choose_hold_amount;//策略选定的
                // Example: diffVal 5 and the last record chosen 3 set that record to 0, leave 2
                // and recurse; a previous record with 4 then drops to 2 and the recursion ends.
                if (strategyRecord.choose_hold_amount >= diffVal)
                {
                    strategyRecord.choose_hold_amount -= diffVal;
                    ClientStrategyCRUD.updateStrategyRecordByRecordId(strategyRecord);
                    return 0;
                }
                else
                {
                    strategyRecord.choose_hold_amount = 0;
                    ClientStrategyCRUD.updateStrategyRecordByRecordId(strategyRecord);
                    diffVal -= originAmount;
                }


            }
            // An empty list ends the recursion through the guard at the top, even if some of
            // diffVal is left uncut.
            strategys.RemoveAt(i);
            return UpdateStrategyChooseHoldMount(strategys, diffVal, optionCode, entrustBs);
        }

        /// <summary>
        /// Returns the subscriber for a source id, creating the list and the subscriber on first
        /// use; ids compare with string Equals, so case matters.
        /// </summary>
        private QuoteSubscriber GetHqSuber(string source)
        {
            if (SuberList == null)
            {
                SuberList = new List<QuoteSubscriber>();
                QuoteSubscriber tmp = new QuoteSubscriber
                {
                    Subscriber = source
                };
                SuberList.Add(tmp);
                return tmp;
            }
            var finds = SuberList.Where(s => s.Subscriber.Equals(source));
            var subObject = (finds == null ? null : finds.FirstOrDefault());
            if (subObject != null)
                return subObject;
            subObject = new QuoteSubscriber
            {
                Subscriber = source
            };
            SuberList.Add(subObject);
            return subObject;
        }
        /// <summary>
        /// Queues a subscription for the listed option codes; codes without a last snapshot are
        /// left out, and only snapshots of product type '7' are converted and passed to the
        /// filter's EventName.
        /// </summary>
        public void GetAllOptionMarketByFilter(CommonOptionMarketFilter filter)
        {
            Action windowAction = () =>
            {
                List<RspQryHQSnapshot> hqList = new List<RspQryHQSnapshot>();
                foreach (string key in filter.Optionlist)
                {
                    var query = PublicDataService.GetInstance().GetLastHQ(key);
                    if (query != null)
                    {
                        hqList.Add(query);
                    }
                }


                var hqSuber = GetHqSuber(filter.Id);
                // Assigning the callback replaces any earlier callback on the shared subscriber
                // for this filter Id.
                hqSuber.QuoteReceived = snapshot =>
                {
                    if (snapshot.ProductType == '7')
                    {
                        //返回行情数据给前端
                        CommonMarketInfo info = ResearchConvert.ConvertToMarketInfo(snapshot);
                        filter.EventName?.Invoke(info);
                    }
                }

                ;



                ClientService.GetInstance().ReqSubHqList(hqSuber, hqList, true);
            };
            _subThreadQueueSchedueller.AddAction(windowAction);
        }

        /// <summary>
        /// Queues a subscription to all underlyings with a last snapshot; each update is converted,
        /// stored in MarketSecData by stock code and then passed to the filter.
        /// </summary>
        public void GetAllSecMarket(CommonSecOptionMarketFilter filter)
        {
            Action windowAction = () =>
            {
                var hqSuber = GetHqSuber(filter.Id);
                List<RspQryHQSnapshot> hqList = new List<RspQryHQSnapshot>();
                foreach (OptionUnderlying under in PublicDataService.GetInstance().GetUnderlyingCodes())
                {
                    var query = PublicDataService.GetInstance().GetLastHQ(under.SubjectCode);
                    if (query != null)
                    {
                        hqList.Add(query);
                    }
                }
                hqSuber.QuoteReceived = snapshot =>
                {

                    //返回行情数据给前端
                    CommonSecMarketInfo info = ResearchConvert.ConvertToSecMarketInfo(snapshot);
                    {
                        if (MarketSecData.ContainsKey(info.stock_code))
                        {
                            MarketSecData[info.stock_code] = info;
                        }
                        else
                        {
                            MarketSecData.Add(info.stock_code, info);
                        }
                    }

                    filter.EventName?.Invoke(info);
                };
                ClientService.GetInstance().ReqSubHqList(hqSuber, hqList, true);
            };
            _subThreadQueueSchedueller.AddAction(windowAction);
        }

        /// <summary>
        /// Builds market info for every product type '7' code from the service's market list; a
        /// repeated code makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<string, CommonMarketInfo> GetMarketData()
        {
            Dictionary<string, CommonMarketInfo> res = new Dictionary<string, CommonMarketInfo>();
            foreach (var item in PublicDataService.GetInstance().GetAllMarketCode().ToList())
            {
                if (item.ProductType == '7')
                {
                    CommonMarketInfo tmpInfo = ResearchConvert.ConvertToMarketInfo(item);
                    res.Add(item.Code, tmpInfo);
                }
            }
            return res;
        }


        /// <summary>
        /// 获取只读的标的物数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, CommonSecMarketInfo> GetMarketSecData()
        {
            // Builds underlying quote info for every underlying and replaces MarketSecData with
            // the result, so later lookups see this snapshot until new pushes arrive.
            Dictionary<string, CommonSecMarketInfo> res = new Dictionary<string, CommonSecMarketInfo>();
            foreach (var underlying in PublicDataService.GetInstance().GetUnderlyingCodes())
            {
                var query = PublicDataService.GetInstance().GetLastHQ(underlying.SubjectCode);
                if (query == null)
                {
                    CommonSecMarketInfo tmpInfo = new CommonSecMarketInfo();
                    // For an underlying without a last quote, each public field of the placeholder
                    // that is null is set to the string "0" by reflection before the code is
                    // filled in.
                    foreach (FieldInfo fieldInfo in typeof(CommonSecMarketInfo).GetFields())
                    {
                        if (fieldInfo.GetValue(tmpInfo) is null)
                        {
                            fieldInfo.SetValue(tmpInfo, "0");
                        }
                    }
                    tmpInfo.stock_code = underlying.SubjectCode;
                    res.Add(underlying.SubjectCode, tmpInfo);
                }
                else
                {
                    res.Add(underlying.SubjectCode, ResearchConvert.ConvertToSecMarketInfo(query));
                }
            }
            MarketSecData = res;
            return res;
        }

        /// <summary>
        /// 获取多标多期权
        /// </summary>
        public Dictionary<string, CommonOptionInfo> GetOptionData()
        {
            // Converts every market code into option info keyed by option_code; a duplicate code
            // makes Add throw.
            Dictionary<string, CommonOptionInfo> res = new Dictionary<string, CommonOptionInfo>();
            foreach (var item in PublicDataService.GetInstance().GetAllMarketCode().ToList())
            {
                CommonOptionInfo tmp = ResearchConvert.ConvertToOptionInfo(item);
                res.Add(tmp.option_code, tmp);
            }
            return res;
        }

        /// <summary>
        /// 获取标的物的日期集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<string>> GetOptionDateDic()
        {
            // Lists the distinct expiry dates of each underlying as strings, in the order the
            // option months are returned.
            Dictionary<string, List<string>> ret = new Dictionary<string, List<string>>();
            var underlyings = PublicDataService.GetInstance().GetUnderlyingCodes();
            foreach (var item in underlyings)
            {

                if (!ret.ContainsKey(item.TargetCode))
                {
                    var date = PublicDataService.GetInstance().GetOptionMonth(item.SubjectCode);
                    List<string> dateStrings = new List<string>();
                    foreach (var optionMonth in date)
                    {
                        if (!dateStrings.Contains(optionMonth.ExeEndDate.ToString()))
                        {
                            dateStrings.Add(optionMonth.ExeEndDate.ToString());
                        }
                    }
                    ret.Add(item.SubjectCode, dateStrings);
                }
            }
            return ret;
        }

        public UserBase getCurrentOptionOrStockUserBase(BusiType BusiSopt)
        {
            return ResearchConvert.getCurrentOptionOrStockUserBase(BusiSopt);
        }

        /// <summary>
        /// 暴露用于策略同步hold
        /// </summary>
        /// <returns></returns>
        public List<CommonHoldInfo> GetOptionHold()
        {
            // Reads holds of the current option user with an empty code filter and converts them;
            // this is the live source for UpdateStrategyDBList.
            return ResearchConvert.ConvertToHoldInfos(ClientService.GetInstance().GetHoldByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.BusiSopt), ""));
        }

        /// <summary>
        /// Makes sure the full strategy reconciliation runs only on the first
        /// GetOptionTradeHoldList call of this instance.
        /// </summary>
        bool firstGetOptionTradeHoldList = true;
        /// <summary>
        /// 【联动入口1/切换标签】
        /// 期权持仓
        /// </summary>
        /// <param name="id">调用方模块id</param>
        public CommonOptionHoldTableFilter GetOptionTradeHoldList(string id)
        {
            CommonOptionHoldTableFilter result = new CommonOptionHoldTableFilter
            {
                Id = id,
                HoldTables = new List<CommonHoldTable>()
            };

            lock (_holdLock)
            {
                if (_holdTableFilters.Count((flt) => flt.Id == id) == 0)
                {
                    _holdTableFilters.Add(result);
                }
            }

            // The snapshot is built outside _holdLock, so a hold push can reach the registered
            // filter while this list is still being filled.
            foreach (var item in ClientService.GetInstance().GetHoldByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.BusiSopt), ""))
            {
                CommonHoldTable table = ResearchConvert.ConvertToHoldTable(item);
                if (table != null)
                {
                    result.HoldTables.Add(table);
                }
            }
            if (firstGetOptionTradeHoldList) {
                UpdateStrategyDBList();
                firstGetOptionTradeHoldList = false;
            }
            return result;
        }
        /// <summary>
        /// Returns the first hold for the code and hold type, passing ' ' as the last filter
        /// argument, or null when there is none.
        /// </summary>
        public CommonHoldTable GetOptionTradeHoldSingle(string optionCode,char OptholdType)
        {
            RspQryHold item = ClientService.GetInstance().GetHoldByUserBaseAndCodeBs(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.BusiSopt), optionCode, OptholdType, ' ').FirstOrDefault();
            if (item != null)
                return ResearchConvert.ConvertToHoldTable(item);
            return null;
        }

        /// <summary>
        /// 获取标的物代码列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetOptionType()
        {
            // The list is rebuilt from the service on each call and also stored in ETFTypes.
            var underlyings = PublicDataService.GetInstance().GetUnderlyingCodes();
            ETFTypes = underlyings.Select(under => under.SubjectCode).ToList();
            return ETFTypes;
        }

        /// <summary>
        /// 获取标的物各到期日的剩余天数
        /// </summary>
        /// <param name="subCode"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetRemainingDate(string subCode)
        {
            // Maps each expiry date of the underlying to its remaining days, keeping the first
            // entry when a date repeats, and stores the map in remainingDate.
            Dictionary<string, string> dateDic = new Dictionary<string, string>();
            foreach (var month in PublicDataService.GetInstance().GetOptionMonth(subCode))
            {
                if (!dateDic.ContainsKey(month.ExeEndDate.ToString()))
                {
                    dateDic.Add(month.ExeEndDate.ToString(), month.RemainingDays.ToString());
                }
            }
            if (remainingDate.ContainsKey(subCode))
            {
                remainingDate[subCode] = dateDic;
            }
            else
            {
                remainingDate.Add(subCode, dateDic);
            }
            return dateDic;
        }

        /// <summary>
        /// 期权撤单
        /// </summary>
        /// <param name="WithdrawList"></param>
        /// <returns></returns>
        public Dictionary<int, CommonWithdrawReturn> OptionWithdraw(List<CommonOptionWithdrawParameter> WithdrawList)
        {
            // Sends one withdraw per parameter and records 0 for success or -1 for failure, keyed
            // by EntrustNo; a repeated EntrustNo makes Add throw after its withdraw was already
            // sent.
            Dictionary<int, CommonWithdrawReturn> result = new Dictionary<int, CommonWithdrawReturn>();
            foreach (CommonOptionWithdrawParameter withdraw in WithdrawList)
            {
                UserBase user = ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.BusiSopt);
                ReqWithdrawField withdrawField = ResearchConvert.ConvertToReqWithdrawField(withdraw, user);
                int errorNo = ClientService.GetInstance().Withdraw(withdrawField, user) ? 0 : -1;
                result.Add(withdraw.EntrustNo, new CommonWithdrawReturn
                {
                    ErroNo = errorNo
                });
            }
            return result;
        }

        /// <summary>
        /// 期权下单 以命令单方式报入
        /// </summary>
        /// <param name="entrustInfos"></param>
        /// <param name="commonTraceInfo">追单参数 为空时取配置</param>
        /// <param name="enableTrace"></param>
        /// <param name="currentHandleIdAndstrategyId"></param>
        /// <returns></returns>
        public Dictionary<string, CommonEntrustReturn> sendEntrust(List<CommonEntrustInfo> entrustInfos, CommonTraceInfo commonTraceInfo, bool enableTrace, string currentHandleIdAndstrategyId)
        {
            Dictionary<string, CommonEntrustReturn> result = new Dictionary<string, CommonEntrustReturn>();
            // Without caller trace settings they are read from configuration; a missing or
            // non-numeric value makes int.Parse throw before any order is sent.
            if (commonTraceInfo == null)
            {
                commonTraceInfo = new CommonTraceInfo();
                commonTraceInfo.Tolerability = int.Parse(CommonFields.ReadConfig("Tolerability"));
                commonTraceInfo.PriceIndex = int.Parse(CommonFields.ReadConfig("PriceIndex"));
                commonTraceInfo.TimeIndex = int.Parse(CommonFields.ReadConfig("TimeIndex"));
                commonTraceInfo.TraceTimes = int.Parse(CommonFields.ReadConfig("TraceTimes"));
                commonTraceInfo.IsEnablePriceIndex = CommonFields.ReadConfig("IsEnablePriceIndex") == "1";
                commonTraceInfo.IsEnableTimeIndex = CommonFields.ReadConfig("IsEnableTimeIndex") == "1";
                commonTraceInfo.TracePriceType = int.Parse(CommonFields.ReadConfig("OrderType"));
            }
            // Turning tracing off clears both trigger flags, also on a settings object supplied by
            // the caller, which is changed in place.
            if (!enableTrace)
            {
                commonTraceInfo.IsEnablePriceIndex = false;
                commonTraceInfo.IsEnableTimeIndex = false;
            }
            foreach (CommonEntrustInfo entrustInfo in entrustInfos)
            {
                int errorNo = ReqCreateTradeCmd(entrustInfo.EntrustReference, ResearchConvert.ConvertToTradeCmdPara(entrustInfo, commonTraceInfo), currentHandleIdAndstrategyId);
                // Results are keyed by option code, so for two entrusts of the same code in one
                // batch a failed result is kept over a later success.
                if (errorNo != 0 || !result.ContainsKey(entrustInfo.OptionCode))
                {
                    result[entrustInfo.OptionCode] = new CommonEntrustReturn
                    {
                        ErroNo = errorNo
                    };
                }
            }
            return result;
        }

        /// <summary>
        /// 记录命令单关系并报入止损命令单
        /// </summary>
        /// <returns>0成功 -1失败</returns>
        private int ReqCreateTradeCmd(string entrustReference, StopLossEntrust entrust, string currentHandleIdAndstrategyId)
        {
            int requestId = ResearchConvert.ReqID;
            CmdEntrustRel cmdEntrustRel = new CmdEntrustRel
            {
                request_id = requestId,
                client_id = CommonFields.currentTradeLoginOperator().OperatorNo,
                entrust_reference = entrustReference,
                entrust_code = entrust.EntrustCode,
                entrust_kp = entrust.KpFlag,
                entrust_bs = entrust.EntrustBS,
                entrust_amount = entrust.EntrustAmount,
                src_page_id = currentHandleIdAndstrategyId,
                request_status = 0,
                create_time = DateTime.Now.ToString("yyyyMMddHHmmss"),
                update_time = DateTime.Now.ToString("yyyyMMddHHmmss")
            };
            CmdEntrustRelCRUD.saveCmdEntrustRel(cmdEntrustRel);
            return CMDClientService.GetInstance().EntrustStopLossStrategy(entrust, true, requestId) ? 0 : -1;
        }

        /// <summary>
        /// 撤销命令单
        /// </summary>
        private bool WithdrawCmd(string cmdId)
        {
            // Sends a local withdraw for the command id and reports true only when the service
            // returns 0.
            return CMDService.GetInstance().Withdraw(TradeCmdFrameType.Local, "", cmdId, 0) == 0;
        }

        /// <summary>
        /// 期权账户登录
        /// </summary>
        public CommonErrorInfo Login(string account, string password, string serverKey)
        {
            // An online user with this account answers at once: a matching decrypted password
            // gives error 0, and a different one gives -1 without contacting the server.
            List<UserBase> loginUsers = ClientService.GetInstance().GetAllLoginUser();
            if (loginUsers.Count > 0)
            {
                foreach (UserBase user in loginUsers)
                {
                    if (user.Stauts == UserStatus.StatusOnline)
                    {
                        if (user.AccountID == account && Util.Decrypt(user.Password) == password)
                        {
                            return new CommonErrorInfo
                            {
                                ErrorNo = 0,
                                ErrorInfo = "登录成功"
                            };
                        }
                        if (user.AccountID == account && Util.Decrypt(user.Password) != password)
                        {
                            return new CommonErrorInfo
                            {
                                ErrorNo = -1,
                                ErrorInfo = "登陆失败，密码错误！"
                            };
                        }
                    }
                }
            }
            // Otherwise a login request is sent and null is returned; the outcome arrives later
            // through the login notification.
            ReqLoginField loginField = new ReqLoginField
            {
                AccountContent = account,
                Password = password,
                InputContent = '1',
                PasswordType = '2'
            };
            loginField.ServerKey = serverKey;
            ClientService.GetInstance().Login(loginField);
            return null;
        }

        /// <summary>
        /// 获取已登录期权账户的密码
        /// </summary>
        public string GetOptionLoginPass(string account)
        {
            // Returns the decrypted password of the last online or logged-in user with this
            // account, or an empty string when there is none.
            string pass = "";
            List<UserBase> loginUsers = ClientService.GetInstance().GetAllLoginUser();
            if (loginUsers.Count > 0)
            {
                foreach (UserBase user in loginUsers)
                {
                    if (user.Stauts == UserStatus.StatusOnline || user.Stauts == UserStatus.StatusLogined)
                    {
                        if (user.AccountID == account)
                        {
                            pass = Util.Decrypt(user.Password);
                        }
                    }
                }
            }
            return pass;
        }

        public Dictionary<string, CommonExeciseEntrustReturn> sendExeciseEntrust(List<CommonExeciseEntrustInfo> entrustInfos)
        {
            return new Dictionary<string, CommonExeciseEntrustReturn>();
        }

        /// <summary>
        /// 注销模块事件
        /// </summary>
        public void T2Uint(string id)
        {
            // Removes the module id so it receives no further strategy publishes.
            if (EventList.Exists(x => x == id))
            {
                EventList.Remove(id);
            }
        }

        /// <summary>
        /// 获取分类到期目已到期合约
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<CommonOptionInfo>> GetOption(string subCode)
        {
            // Groups the options of one underlying by expiry date string, using the market list of
            // the underlying's exchange; an unknown subCode makes First throw.
            Dictionary<string, List<CommonOptionInfo>> res = new Dictionary<string, List<CommonOptionInfo>>();
            List<RspQryHQSnapshot> hqList = new List<RspQryHQSnapshot>();
            var codes = PublicDataService.GetInstance().GetUnderlyingCodes();
            var first = codes.First(under => under.SubjectCode == subCode);
            string exchange = first?.ExchangeType;
            exchange = Util.ExchangeIdToLocal(exchange);
            if (PublicDataService.GetInstance().Market.ContainsKey(exchange))
                hqList = PublicDataService.GetInstance().Market[exchange].ToList();
            //找出想要的类型
            foreach (var item in hqList)
            {
                if (item.UnderlyingCode != subCode)
                {
                    continue;
                }
                string dateString = item.ExeEndDate.ToString();
                if (!res.ContainsKey(dateString))
                {
                    res.Add(dateString, new List<CommonOptionInfo>());
                }
                CommonOptionInfo infoOpt = ResearchConvert.ConvertToOptionInfo(item);
                res[dateString].Add(infoOpt);
            }

            return res;
        }

        /// <summary>
        /// 获取标的的单股盘面数据
        /// </summary>
        /// <param name="optionCode"></param>
        /// <returns></returns>
        public CommonMarketInfo GetSingleMarketInfo(string optionCode)
        {
            // An unknown code gives a placeholder carrying only the code instead of null.
            var item = PublicDataService.GetInstance().GetLastHQ(optionCode);
            if (item == null)
                return new CommonMarketInfo
                {
                    OptionCode = optionCode
                };
            return ResearchConvert.ConvertToMarketInfo(item);
        }

        /// <summary>
        /// 获取期权标赤物的单股盘面数据
        /// </summary>
        /// <param name="stockCode"></param>
        /// <returns></returns>
        public CommonSecMarketInfo GetSingleSecMarketInfo(string stockCode)
        {
            // Returns the cached underlying info for the code, or null when the code is not in
            // MarketSecData.
            if (!MarketSecData.ContainsKey(stockCode))
                return null;

            CommonSecMarketInfo retInfo = null;
            var keys = (from key in MarketSecData.Keys select key).ToArray();
            var values = (from item in MarketSecData.Values select item).ToArray();
            for (int i = 0; i < keys.Length; i++)
            {
                if (keys[i].Equals(stockCode))
                {
                    retInfo = values[i];
                    break;
                }
            }
            return retInfo;
        }



        /// <summary>
        /// 计算delta
        /// </summary>
        /// <param name="dCurrentPrice">标的物现价</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">剩余日期</param>
        /// <param name="dDividend">红利-固定股息率金额</param>
        /// <returns></returns>
        public double CalcDeltaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend)
        {
            // The Greek, price and implied-volatility methods pass their arguments unchanged, in
            // the same order, to BsModel and return its result.
            return BsModel.CalcDeltaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }
        /// <summary>
        /// 计算delta
        /// </summary>
        /// <param name="dCurrentPrice">标的物现价</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">剩余日期</param>
        /// <param name="dDividend">红利-固定股息率金额</param>
        /// <returns></returns>
        public double CalcDeltaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend)
        {
            return BsModel.CalcDeltaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }
        /// <summary>
        /// 计算gamma
        /// </summary>
        /// <param name="dCurrentPrice">标的物现价</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">剩余日期</param>
        /// <param name="dDividend">红利-固定股息率金额</param>
        /// <returns></returns>
        public double CalcGamMaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend)
        {
            return BsModel.CalcGamMaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }
        /// <summary>
        /// 计算gamma
        /// </summary>
        /// <param name="dCurrentPrice">标的物现价</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">剩余日期</param>
        /// <param name="dDividend">红利-固定股息率金额</param>
        /// <returns></returns>
        public double CalcGamMaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend)
        {
            return BsModel.CalcGamMaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        /// <summary>
        /// 计算theta
        /// </summary>
        /// <param name="dCurrentPrice">标的物现价</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">剩余日期</param>
        /// <param name="dDividend">红利-固定股息率金额</param>
        /// <returns></returns>
        public double CalcThetaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend)
        {
            return BsModel.CalcThetaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }
        /// <summary>
        /// 计算theta
        /// </summary>
        /// <param name="dCurrentPrice">标的物现价</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">剩余日期</param>
        /// <param name="dDividend">红利-固定股息率金额</param>
        /// <returns></returns>
        public double CalcThetaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend)
        {
            return BsModel.CalcThetaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }
        public double CalcVegaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
            double dExpirationTime, double dDividend)
        {
            return BsModel.CalcVegaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }
        public double CalcVegaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
            double dExpirationTime, double dDividend)
        {
            return BsModel.CalcVegaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }
        public double CalcRhoCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
            double dExpirationTime, double dDividend)
        {
            return BsModel.CalcRhoCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }
        public double CalcRhoPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility,
            double dExpirationTime, double dDividend)
        {
            return BsModel.CalcRhoPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }
        /// <summary>
        /// 计算期权价格
        /// </summary>
        /// <param name="dCurrentPrice">标的物现价</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">剩余日期</param>
        /// <param name="dDividend">红利-固定股息率金额</param>
        /// <returns></returns>
        public double OptionPriceCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend)
        {
            return BsModel.OptionPriceCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }
        public double OptionPricePut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend)
        {
            return BsModel.OptionPricePut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }
        public double InverseVolCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend)
        {
            // Here the expiration time comes before the option price and the two float bounds,
            // unlike the other BsModel calls.
            return BsModel.InverseVolCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dExpirationTime, dOptionPrice, dFloatTop, dFloatFloor, dDividend);
        }
        public double InverseVolPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend)
        {
            return BsModel.InverseVolPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dExpirationTime, dOptionPrice, dFloatTop, dFloatFloor, dDividend);
        }

        /// <summary>
        /// 期权委托查询【期权界面】
        /// </summary>
        public CommonOptionEnturstTableFilter GetOptionRightTradeEntrustList(string id)
        {
            // The filter runs over the new, empty EntrustTables list, so the result is always
            // empty, and this filter is not added to _entrustTableFilters.
            CommonOptionEnturstTableFilter ret = new CommonOptionEnturstTableFilter
            {
                Id = id,
                EntrustTables = new List<CommonEntrustTable>()
            };

            var eTlist = ret.EntrustTables;
            var eTNotOpenClose = new List<CommonEntrustTable>();
            foreach (var item in eTlist)
            {
                if (!(item.EntrustOc.ToString().Equals("O") || item.EntrustOc.ToString().Equals("C")))
                { eTNotOpenClose.Add(item); }
            }
            ret.EntrustTables = eTNotOpenClose;
            return ret;
        }

        /// <summary>
        /// 融合行权委托查询界面【融券行权 系统级别】
        /// </summary>
        public CommonMergeExerciseEnturstTableFilter GetMergeExerciseEntrustList(string id)
        {
            // Returns an empty table for the given Id and registers nothing.
            return new CommonMergeExerciseEnturstTableFilter
            {
                Id = id,
                EntrustTables = new List<CommonMergeExerciseEntrustTable>()
            };
        }

        /// <summary>
        /// 【入口2，单开，下单界面-快速行权->
        /// 期权行权】
        /// 期权期历【终极入口 AOF！！！】
        /// </summary>
        /// <param name="id">调用方模块id</param>
        public CommonOptionHoldTableFilter GetOptionRightTradeHoldList(string id)
        {
            // Keeps only holds of type '0' and fills RemainDate from GetRemainingDate, which also
            // refreshes remainingDate; this filter is not registered for pushes.
            CommonOptionHoldTableFilter result = new CommonOptionHoldTableFilter
            {
                Id = id,
                HoldTables = new List<CommonHoldTable>()
            };

            foreach (var item in ClientService.GetInstance().GetHoldByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.BusiSopt), ""))
            {
                CommonHoldTable table = ResearchConvert.ConvertToHoldTable(item);
                if (table != null)
                {
                    if (table.OptholdType.ToString().Equals("0"))
                    {
                        //给个余留日期 冗余自然日 没什么作用
                        var remainingDateDic = GetRemainingDate(table.StockCode);
                        if (remainingDateDic.ContainsKey(table.ExerciseDate.ToString()))
                        {
                            // RemainingDays was stored as text by GetRemainingDate and is parsed
                            // back here; a date missing from the map leaves RemainDate unchanged.
                            table.RemainDate = int.Parse(remainingDateDic[table.ExerciseDate.ToString()]);
                        }
                        result.HoldTables.Add(table);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 委托查询【成交数据】
        /// </summary>
        public CommonOptionDealTableFilter GetOptionTradeDealList(string id)
        {
            // Registers the filter for deal pushes unless the Id exists, then adds every current
            // deal to the snapshot without a null check.
            CommonOptionDealTableFilter ret = new CommonOptionDealTableFilter
            {
                Id = id,
                DealTables = new List<CommonDealTable>()
            };

            lock (_dealLock)
            {
                if (_dealTableFilters.Count((flt) => flt.Id == id) == 0)
                {
                    _dealTableFilters.Add(ret);
                }
            }

            foreach (var item in ClientService.GetInstance().GetBusByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.BusiSopt), ""))
            {
                CommonDealTable table = ResearchConvert.ConvertToDealTable(item);
                ret.DealTables.Add(table);
            }
            return ret;
        }

        /// <summary>
        /// 【委托查询数据】
        /// </summary>
        public CommonOptionEnturstTableFilter GetOptionTradeEntrustList(string id)
        {
            // The snapshot keeps only open and close orders (EntrustOc O or C), while the push
            // handler forwards every order to registered filters.
            CommonOptionEnturstTableFilter result = new CommonOptionEnturstTableFilter
            {
                Id = id,
                EntrustTables = new List<CommonEntrustTable>()
            };

            lock (_entrustLock)
            {
                if (_entrustTableFilters.Count((flt) => flt.Id == id) == 0)
                {
                    _entrustTableFilters.Add(result);
                }
            }

            foreach (var item in ClientService.GetInstance().GetOrderByUserBase(ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.BusiSopt), ""))
            {
                CommonEntrustTable table = ResearchConvert.ConvertToEntrustTable(item);
                if (table.EntrustOc.ToString().Equals("O") || table.EntrustOc.ToString().Equals("C"))
                {
                    result.EntrustTables.Add(table);
                }
            }
            return result;
        }

        /// <summary>
        /// 【期权结算单 资产数据】
        /// </summary>
        public CommonOptionAssetFilter GetOptionAsset(string id)
        {
            // Takes the current fund snapshot for the option user and registers the filter for
            // fund pushes unless one with this Id exists.
            UserBase currentuser = ResearchConvert.getCurrentOptionOrStockUserBase(BusiType.BusiSopt);
            SpeedRspQryTradingAccountField userFund = ClientService.GetInstance().GetSoptFundInfoByUserBase(currentuser);
            CommonOptionAssetFilter result = new CommonOptionAssetFilter
            {
                Id = id,
                optionAsset = ResearchConvert.ConvertToOptionAsset(userFund)
            };

            lock (_assertLock)
            {
                if (_assertTablefilters.Count((flt) => flt.Id == id) == 0)
                {
                    _assertTablefilters.Add(result);
                }
            }
            return result;
        }


        /// <summary>
        /// Static lock shared by every instance; it serialises the command relation updates in
        /// CloseUnDealCmdByPageId, OnCreateTradeCmdRsp and OnCmdRunStatusRsp.
        /// </summary>
        static readonly object Lock = new object();

        public void GetEvent(string id)
        {
            // Adds the id once; EventList is read by copying before each publish loop.
            if (!EventList.Exists(x => x == id))
            {
                EventList.Add(id);
            }
        }

        /// <summary>
        /// 获取合约啊数据
        /// </summary>
        /// <param name="optionCode"></param>
        /// <returns></returns>
        public CommonOptionInfo GetSingleOptionInfo(string optionCode)
        {
            // An unknown code gives a placeholder carrying only option_code instead of null.
            var market = PublicDataService.GetInstance().GetLastHQ(optionCode);
            if (market == null)
            {
                return new CommonOptionInfo
                {
                    option_code = optionCode
                };
            }
            else
                return ResearchConvert.ConvertToOptionInfo(market);
        }

        public void OperrateAfterLogin()
        {
        }
        private bool LoadConfigFlag = false;
        //期权 策略清单
        public void CloseUnDealCmdByPageId(string pageId)
        {
            // Marks the page's undealt relation rows: status 0 becomes -1, every row gets a new
            // update time and is saved, and a withdraw is sent for its command id, whose result is
            // not checked.
            lock (Lock)
            {
                var untradedEntrusts = CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId(pageId, 0, CommonFields.currentTradeLoginOperator().OperatorNo);
                if (untradedEntrusts == null)
                {
                    return;
                }
                foreach (var item in untradedEntrusts)
                {
                    if (item.request_status == 0)
                    {
                        item.request_status = -1;
                    }

                    item.update_time = DateTime.Now.ToString("yyyyMMddHHmmss");
                    CmdEntrustRelCRUD.updateCmdEntrustRel(item);
                    WithdrawCmd(item.cmd_id);
                }
            }
        }

        /// <summary>
        /// 查询命令单回调
        /// </summary>
        /// <param name="rsp"></param>
        public void OnRspQryCmd(TradeCmd rsp)
        {
        }

        /// <summary>
        /// 创建命令单响应方法
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="requestId"></param>
        /// <param name="bIsLast"></param>
        public void OnCreateTradeCmdRsp(TradeCmd cmd, int requestId, bool bIsLast)
        {


            // Finds the relation row by request id for the current operator, stores the command id
            // and sets status 0 on success or -1 on error; an unknown request id is ignored.
            lock (Lock)
            {
                CmdEntrustRel cmdEntrustRel = CmdEntrustRelCRUD.SelectCmdEntrustRelByRequestId(requestId,
                            CommonFields.currentTradeLoginOperator().OperatorNo);
                if (cmdEntrustRel == null)
                {
                    return;
                }
                cmdEntrustRel.cmd_id = cmd.CmdId;
                if (cmd.ErrorNo == 0)
                {
                    cmdEntrustRel.request_status = 0;
                }
                else
                {
                    cmdEntrustRel.request_status = -1;
                }
                cmdEntrustRel.update_time = DateTime.Now.ToString("yyyyMMddHHmmss");
                CmdEntrustRelCRUD.updateCmdEntrustRel(cmdEntrustRel);
            }

        }

        /// <summary>
        /// 操作命令单响应方法
        /// </summary>
        /// <param name="rsp"></param>
        public void OnActionTradeCmdRsp(RspActionTradeCmdFeild rsp)
        {

        }

        /// <summary>
        /// 监控命令单风控消息
        /// </summary>
        /// <param name="rsp"></param>
        public void OnCmdCmdRiskRsp(TradeCmd rsp, RiskType riskType, String riskContent)
        {

        }

        /// <summary>
        /// 监控命令单运行状态变化消息
        /// </summary>
        /// <param name="rsp"></param>
        public void OnCmdRunStatusRsp(TradeCmd cmd, int errorNo, string message)
        {
            // Status changes are handled in two cases: a voided strategy ('9') is published to
            // listeners, and a finished run ('2') is turned into synthetic cancel and fill records
            // that update strategy data.
            lock (Lock)
            {
                if (cmd.StrategyStatus == '9')
                {
                    //策略作废时
                    Dictionary<string, object> eventParam = new Dictionary<string, object>();
                    eventParam.Add("message", message);
                    var cmdEntrustRel = CmdEntrustRelCRUD.SelectCmdEntrustRelByCmdId(cmd.CmdId, CommonFields.currentTradeLoginOperator().OperatorNo);
                    if (cmdEntrustRel != null)
                    {
                        eventParam.Add("cmdEntrustRel", cmdEntrustRel);

                        // Example: a page id of "page_12" gives src_page_id "page" and strategy_id
                        // "12"; ids containing "DeltaHedge" are passed whole, and ids without '_'
                        // add neither key.
                        if (cmdEntrustRel.src_page_id.Contains('_'))
                        {
                            if (cmdEntrustRel.src_page_id.Contains("DeltaHedge"))
                            {
                                eventParam.Add("src_page_id", cmdEntrustRel.src_page_id);
                            }
                            else
                            {
                                var param_split = cmdEntrustRel.src_page_id.Split('_');
                                eventParam.Add("src_page_id", param_split[0]);
                                eventParam.Add("strategy_id", param_split[1]);
                            }


                        }
                        UcfContext.EventAggregator.Publish<Dictionary<string, object>>(eventParam);
                    }

                }
                else if (cmd.RunStatus == '2')
                {
                    var obj = CmdEntrustRelCRUD.SelectCmdEntrustRelByCmdId(cmd.CmdId, CommonFields.currentTradeLoginOperator().OperatorNo);
                    if (obj == null)
                    {
                        return;
                    }
                    string entrust_reference = obj.entrust_reference;
                    // References containing "_apart" are cut at the first underscore, so
                    // "abc_apart" becomes "abc" and the strategy record stored under "abc" is the
                    // one matched.
                    if (obj.entrust_reference.Contains("_apart"))
                    {
                        entrust_reference = obj.entrust_reference.Split('_')[0];
                    }
                    if (cmd.CancelAmount > 0)
                    {
                        RspQryOrder Order = new RspQryOrder();
                        // Status '6' is one of the two statuses entrustUIAndDBData acts on, so the
                        // cancelled amount reaches the strategy data.
                        Order.EntrustStatus = '6';
                        Order.EntrustKp = obj.entrust_kp;
                        Order.EntrustReference = entrust_reference;
                        Order.BusinessAmount = cmd.CancelAmount;
                        Order.BusinessPrice = cmd.TradePrice;
                        entrustUIAndDBData(Order);
                    }
                    if (cmd.TradeAmount > 0)
                    {
                        RspQryBusiness business = new RspQryBusiness();
                        business.EntrustReference = entrust_reference;
                        business.EntrustKp = obj.entrust_kp;
                        business.EntrustBs = obj.entrust_bs;
                        business.EntrustCode = obj.entrust_code;
                        business.BusinessPrice = cmd.TradePrice;
                        business.BusinessAmount = cmd.TradeAmount;
                        dealUIAndDBData(business);

                    }
                    // Status 1 is stored by command id once the synthetic records have been
                    // processed.
                    obj.request_status = 1;
                    obj.update_time = DateTime.Now.ToString("yyyyMMddHHmmss");
                    CmdEntrustRelCRUD.updateCmdEntrustRelByCmdId(obj);
                }
            }
        }

        /// <summary>
        /// Acts only on order statuses '5' and '6': for EntrustKp '1' it publishes the matching
        /// strategy record to each module, otherwise it writes the amount to the hedge record with
        /// this token.
        /// </summary>
        void entrustUIAndDBData(RspQryOrder entrustCallBack)
        {
            Dictionary<string, object> eventParam = new Dictionary<string, object>();

            if (entrustCallBack.EntrustStatus.ToString().Equals("5")
              || entrustCallBack.EntrustStatus.ToString().Equals("6"))
            {
                if (entrustCallBack.EntrustKp.ToString().Equals("1"))
                {
                    StrategyRecord strategyRecord = ClientStrategyCRUD.
                        SelectStrategyRecordsByEntrustToken(entrustCallBack.EntrustReference);
                    if (strategyRecord != null)
                    {
                        //alt及结构体清的事件都属于期权子跟策
                        var EventList_ = new List<string>(EventList);
                        foreach (var item in EventList_)
                        {
                            eventParam.Clear();
                            eventParam.Add("statuNo", 1);
                            eventParam.Add("entrustReference", entrustCallBack.EntrustReference);
                            eventParam.Add("callModel", strategyRecord);
                            eventParam.Add("putModel", null);
                            UcfContext.EventAggregator.Publish<Dictionary<string, object>>(eventParam, true, "T2InterFace", item);
                        }
                    }
                }
                else
                {//cs
                    StrategyRecordHedge strategyRecordHedge =
                        new StrategyRecordHedge();
                    strategyRecordHedge.entrust_token = entrustCallBack.EntrustReference;
                    // The amount goes through double and is rounded to an int by Convert.ToInt32
                    // before the two hedge updates run by entrust token.
                    strategyRecordHedge.choose_hold_amount = Convert.ToInt32(Convert.ToDouble(entrustCallBack.BusinessAmount));
                    strategyRecordHedge.OptBusinessPrice = entrustCallBack.BusinessPrice.ToString();
                    ClientStrategyCRUD.UpdateChooseHoldAmountHedgeByEntrustToken(strategyRecordHedge);
                    ClientStrategyCRUD.UpdateAndDeleteChooseHoldAmountHedgeByEntrustToken(strategyRecordHedge);
                }
            }

        }

        /// <summary>
        /// 主要是为了刷新BATS数据 用户保证socket推送与查询一致
        /// </summary>
        /// <param name="dealCallBack"></param>
        void dealUIAndDBData(RspQryBusiness dealCallBack)
        {
            Dictionary<string, object> eventParam = new Dictionary<string, object>();
            if (!dealCallBack.EntrustReference.Contains("single"))
            {
                if (dealCallBack.EntrustKp.ToString().Equals("1"))
                {
                    StrategyRecord strategyRecord = ClientStrategyCRUD.SelectStrategyRecordsByEntrustToken(dealCallBack.EntrustReference);
                    if (strategyRecord == null)
                    {
                        return;
                    }
                    else
                    {
                        //合成价格的公式是采用移动加权平均法，旧成交数量*价格+新成交数量*价格/成交数量和
                        strategyRecord.opt_cost_price =
                            (strategyRecord.opt_cost_price * strategyRecord.choose_hold_amount + dealCallBack.BusinessPrice * dealCallBack.BusinessAmount)
                            / (strategyRecord.choose_hold_amount + dealCallBack.BusinessAmount);
                        strategyRecord.choose_hold_amount = strategyRecord.choose_hold_amount + dealCallBack.BusinessAmount;
                        ClientStrategyCRUD.updateStrategyRecordByRecordId(strategyRecord);
                        //alt及结构体清的事件都属于期权子跟策
                        var EventList_ = new List<string>(EventList);
                        foreach (var item in EventList_)
                        {
                            eventParam.Clear();
                            eventParam.Add("statuNo", 2);
                            eventParam.Add("entrustReference", dealCallBack.EntrustReference);
                            eventParam.Add("BusinessAmount", dealCallBack.BusinessAmount);
                            eventParam.Add("option_code", strategyRecord.option_code);
                            eventParam.Add("buy_sale", strategyRecord.entrust_bs);
                            eventParam.Add("strategy_no", strategyRecord.strategy_id);
                            UcfContext.EventAggregator.Publish<Dictionary<string, object>>(eventParam, true, "T2InterFace", item);
                        }

                    }
                }
                else
                {
                    // Fills with EntrustKp other than "1" update the hedge record and publish
                    // status 3; an unknown token leaves everything unchanged.
                    StrategyRecordHedge strategyRecordHedge =
                        ClientStrategyCRUD.SelectStrategyRecordHedgesByEntrustToken(dealCallBack.EntrustReference);
                    if (strategyRecordHedge != null)
                    {
                        //合成价格的公式是采用移动加权平均法，旧成交数量*价格+新成交数量*价格/成交数量和
                        strategyRecordHedge.opt_cost_price =
                            (strategyRecordHedge.opt_cost_price * strategyRecordHedge.choose_hold_amount + dealCallBack.BusinessPrice * dealCallBack.BusinessAmount)
                            / (strategyRecordHedge.choose_hold_amount + dealCallBack.BusinessAmount);
                        strategyRecordHedge.choose_hold_amount = strategyRecordHedge.choose_hold_amount + dealCallBack.BusinessAmount;
                        ClientStrategyCRUD.updateStrategyRecordHedgeByRecordId(strategyRecordHedge);
                        //alt及结构体清的事件都属于期权子跟策
                        var EventList_ = new List<string>(EventList);
                        foreach (var item in EventList_)
                        {
                            eventParam.Clear();
                            eventParam.Add("statuNo", 3);
                            eventParam.Add("entrustReference", dealCallBack.EntrustReference);
                            eventParam.Add("BusinessAmount", dealCallBack.BusinessAmount);
                            eventParam.Add("option_code", strategyRecordHedge.option_code);
                            eventParam.Add("buy_sale", strategyRecordHedge.entrust_bs);
                            eventParam.Add("strategy_no", strategyRecordHedge.strategy_id);
                            UcfContext.EventAggregator.Publish<Dictionary<string, object>>(eventParam, true, "T2InterFace", item);
                        }

                    }
                }
            }
            else
            {
                // Fills whose EntrustKp is "1" on a "single" reference are ignored; others compare
                // the strategies' net amount for the direction with the live enable amount and cut
                // the excess.
                if (!dealCallBack.EntrustKp.ToString().Equals("1"))
                {
                    var strategys = ClientStrategyCRUD.LoadStrategyList(CommonFields.currentTradeLoginOperator().OperatorNo);
                    //交易所多头持仓的策略=开平*买卖方向*动态对冲 空取反
                    //持仓量 主要是买多给买上和配股看行情 卖多给卖
                    //可交易数量 买多卖上做卖开  卖多做卖出平仓
                    int strategyAmount = 0;
                    int holdAmount = 0;

                    string entrustBs = "";
                    string entrustBsHedge = "";
                    // EntrustBs 1 checks records of direction 2 against long holds ('1');
                    // EntrustBs 2 checks direction 1 against short holds ('0'); any other value
                    // leaves the totals at 0, so nothing is cut.
                    switch (dealCallBack.EntrustBs.ToString())
                    {
                        case "1":
                            entrustBs = "2";
                            entrustBsHedge = "1";
                            holdAmount = CommonDataInterfaceCenter.TradeUtility.getInstance().GetOptionHold().Where(
                                item => item.OptionCode.Equals(dealCallBack.EntrustCode) && item.OptholdType.ToString().Equals("1")).FirstOrDefault()?.EnableAmount ?? 0;

                            break;
                        case "2":
                            entrustBs = "1";
                            entrustBsHedge = "2";
                            holdAmount = CommonDataInterfaceCenter.TradeUtility.getInstance().GetOptionHold().Where(
                                item => item.OptionCode.Equals(dealCallBack.EntrustCode) && item.OptholdType.ToString().Equals("0")).FirstOrDefault()?.EnableAmount ?? 0;

                            break;
                    }

                    // Each strategy adds its chosen record amounts for this code and direction,
                    // minus its hedge amounts on the paired direction.
                    strategys.ForEach(item =>
                    {
                        var item_strategyRecords = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(item.strategy_id);
                        var item_strategyRecordsHedge = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(item.strategy_id);


                        int strategyAmount_one = item_strategyRecords.Where(item_ => item_.option_code.Equals(dealCallBack.EntrustCode) && item_.entrust_bs.ToString().Equals(entrustBs)).Sum(item__ => item__.choose_hold_amount);
                        int entrustBsHedgeAmount_one = item_strategyRecordsHedge.Where(item_ => item_.option_code.Equals(dealCallBack.EntrustCode) && item_.entrust_bs.ToString().Equals(entrustBsHedge)).Sum(item__ => item__.choose_hold_amount);

                        strategyAmount = strategyAmount + (strategyAmount_one - entrustBsHedgeAmount_one);
                    });

                    if (strategyAmount > 0)
                    {
                        // Example: net strategy amount 10 and a live amount of 7 give 3, cut from
                        // the last strategy in the list backward by UpdateStrategyChooseHoldMount.
                        int differenceValue = (strategyAmount - holdAmount);
                        if (differenceValue > 0)
                        {
                            UpdateStrategyChooseHoldMount(strategys, differenceValue, dealCallBack.EntrustCode, entrustBs);
                            //alt及结构体清的事件都属于期权子跟策
                            var EventList_ = new List<string>(EventList);
                            foreach (var item in EventList_)
                            {
                                // Each registered module receives the entrust reference as a plain
                                // string on the T2InterFace channel.
                                UcfContext.EventAggregator.Publish<string>(dealCallBack.EntrustReference, true, "T2InterFace", item);
                            }
                        }

                    }
                }
            }
        }




        #endregion

        #endregion

    }
}
