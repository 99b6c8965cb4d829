/*
 * Keeps an index of option call/put pairs and derives each pair's implied volatility, Greeks,
 * leverage, premium and intrinsic and time value from quote snapshots. Init builds three lookups
 * from market data: each leg key to its shared OptRiskInfo, each month key (exchange, underlying,
 * expiry date) to that month's pairs sorted by strike, and each underlying key to its month keys.
 * UpdateByHQ is then fed snapshots. An option tick stores the leg's last price, settles the
 * underlying price from put-call parity or from the underlying's own snapshot (per the configured
 * TargetModel), recomputes, and copies the ticked leg's figures back onto the snapshot. A
 * product-type '6' snapshot that is not an indexed leg is looked up as an underlying and pushes
 * its price into its linked months.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
 
using Prironor.Common.Config;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Common;
using Prironor.Business.Core.Pub;
using Prironor.Business.Core.Services;
using Prironor.Api.TradeApi.Extend;
using Prironor.Common.Extend;

namespace Prironor.Business.Core.Pub
{
    public class OptionGreeksCalc
    {
        /// <summary>
        /// Shared through GetInstance; because the constructor is public, other instances can
        /// exist, each with its own indexes, and each needs its own Init before UpdateByHQ does
        /// anything.
        /// </summary>
        private static OptionGreeksCalc Instance = new OptionGreeksCalc();

        /// <summary>
        /// 标的、期权对应的key
        /// 标的key->期权key集合<期权key>
        /// </summary>
        private ConcurrentDictionary<String, List<String>> dicUnderlyingToOptMonthKey = null;

        /// <summary>
        /// 月份索引
        /// 月份key,市场+合约+日期
        /// </summary>
        private ConcurrentDictionary<String, List<OptRiskInfo>> dicOptRiskIndex = null;

        /// <summary>
        /// 索引的引用
        /// key为call和put的key
        /// </summary>
        private ConcurrentDictionary<String, OptRiskInfo> dicOptRiskInfo = null;

        /// <summary>
        /// 期权对索引的引用
        /// </summary>
        private List<OptRiskInfo> OptRiskInfoList = null;

        /// <summary>
        /// 期权类型
        /// </summary>
        private Dictionary<String, ProductType> dicPdOpt;

        /// <summary>
        /// Gates UpdateByHQ; it is set only at the end of Init, after all indexes are built, so
        /// snapshots that arrive earlier are ignored rather than hitting null dictionaries.
        /// </summary>
        private bool IsInit = false;

        /// <summary>
        /// 获取历史波动率事件
        /// </summary>
        public event Func<String, String, Action<double>, bool> GetHisVolatility;

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static OptionGreeksCalc GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public OptionGreeksCalc()
        {
            // Each of the seven market constants maps to ProductType.PtSopt.
            this.dicPdOpt = new Dictionary<string, ProductType>() { 
                { Constant.NY_Market, ProductType.PtSopt },
                { Constant.XH_Market, ProductType.PtSopt },
                { Constant.IC_Market, ProductType.PtSopt },
                { Constant.IF_Market, ProductType.PtSopt },
                { Constant.IH_Market, ProductType.PtSopt },
                { Constant.IO_Market, ProductType.PtSopt },
                { Constant.MO_Market, ProductType.PtSopt }
            };
        }

        public void Init()
        {
            // Init replaces every index, so a second call discards the previous pairs and month
            // lists; the cached historical volatilities in dicOpt50HisVolatility are not reset.
            this.dicUnderlyingToOptMonthKey = new ConcurrentDictionary<string, List<string>>();
            this.dicOptRiskIndex = new ConcurrentDictionary<String, List<OptRiskInfo>>();
            this.dicOptRiskInfo = new ConcurrentDictionary<String, OptRiskInfo>();
            this.OptRiskInfoList = new List<OptRiskInfo>();
            // Order matters little but has an effect: OptRiskInfoList accumulates across both
            // calls, so the second call regroups the first market's pairs too, skipping month keys
            // already indexed and retrying any that were skipped for lack of an underlying
            // snapshot.
            this.InitBy(Constant.SHOpt_Market);
            this.InitBy(Constant.SZOpt_Market);

            this.QuoteSuber = new QuoteSubscriber();
            // QuoteSuber is brand new, so the removal finds nothing; the handler that is added
            // ignores every pushed quote.
            this.QuoteSuber.QuotePushReceived -= (rsp, ispush) => { };//空事件
            this.QuoteSuber.QuotePushReceived += (rsp, ispush) => { };

            this.IsInit = true;
        }

        /// <summary>
        /// 订阅月份合约行情
        /// </summary>
        public void SuberHQByMonth(string exchangeID, string underlyingCode, int exeEndDate)
        {
            // Null or empty exchange or underlying, or a zero expiry date, requests nothing.
            if (string.IsNullOrEmpty(exchangeID) || string.IsNullOrEmpty(underlyingCode) || exeEndDate == 0)
            {
                return;
            }

            // The exchange is converted with ExchangeIdToServer so the key matches the month keys
            // InitBy builds from converted exchange IDs.
            String optMonthKey = String.Format(Constant.Key_Opt_RiskIndex, exchangeID.ExchangeIdToServer(), underlyingCode, exeEndDate);
            List<OptRiskInfo> LstRsp;
            // An unknown month subscribes nothing; Init must have run, since dicOptRiskIndex is
            // null until then.
            if (this.dicOptRiskIndex.TryGetValue(optMonthKey, out LstRsp))
            {
                LstRsp.ForEach(opt =>
                {
                    // For each pair, both legs first get a one-off quote query and then a
                    // subscription bound to QuoteSuber.
                    ClientService.GetInstance().ReqQuoteQry(opt.CallInstrumentID, opt.ExchangeID);
                    ClientService.GetInstance().ReqSubHq(QuoteSuber, opt.CallInstrumentID, opt.ExchangeID);
                    ClientService.GetInstance().ReqQuoteQry(opt.PutInstrumentID, opt.ExchangeID);
                    ClientService.GetInstance().ReqSubHq(QuoteSuber, opt.PutInstrumentID, opt.ExchangeID);
                });
            }
        }

        /// <summary>
        /// 初始化期权集合
        /// </summary>
        public void InitByMonth(string exchangeID, string UnderlyingCode, int exeEndDate)
        {
            // Unlike SuberHQByMonth, the month key below uses exchangeID exactly as passed,
            // without ExchangeIdToServer.
            string underlyingCode = UnderlyingCode;

            //判断是是否添加索引
            String optMonthKey = String.Format(Constant.Key_Opt_RiskIndex, exchangeID, underlyingCode, exeEndDate);
            List<OptRiskInfo> rspLst;
            // A month already present returns at once, whether it was built here or by InitBy.
            if (this.dicOptRiskIndex.TryGetValue(optMonthKey, out rspLst))
                return;

            rspLst = new List<OptRiskInfo>();
            // The empty list is registered before it is filled and then filled in place through
            // the same reference, so the month counts as built even if no pair is found, and a
            // later call will not retry it.
            this.dicOptRiskIndex.TryAdd(optMonthKey, rspLst);

            //从行情服务获取合约信息
            RspQryHQSnapshot rspLastHq = PublicDataService.GetInstance().GetLastHQ(underlyingCode, "");

            //标的跟期权绑定集合
            if (rspLastHq != null)
            {
                // Links the underlying to this month key so underlying price ticks reach it; the
                // underlying snapshot is fetched with an empty exchange, and when none is found no
                // link is made.
                String targetKey = String.Format(Constant.Key_TargerSubFlag, rspLastHq.ExchangeType, rspLastHq.Code);
                List<String> rspUnderlyToOptKeys;
                if (this.dicUnderlyingToOptMonthKey.TryGetValue(targetKey, out rspUnderlyToOptKeys))
                {
                    if (!rspUnderlyToOptKeys.Contains(optMonthKey))
                    {
                        rspUnderlyToOptKeys.Add(optMonthKey);
                    }
                }
                else
                {
                    rspUnderlyToOptKeys = new List<string>();
                    rspUnderlyToOptKeys.Add(optMonthKey);
                    this.dicUnderlyingToOptMonthKey.TryAdd(targetKey, rspUnderlyToOptKeys);
                }
            }

            // Picks the exchange's instruments for this underlying and expiry date.
            var optInfoLst = PublicDataService.GetInstance().GetMarket(exchangeID).Where(x => x.UnderlyingCode == underlyingCode && x.ExeEndDate == exeEndDate).ToList();
            // Groups legs by underlying, month, strike and expiry; unlike InitBy, the exercise
            // start date is not part of the key.
            var optList = optInfoLst.GroupBy(opt2 => {
                return new { UnderlyingCode = opt2.UnderlyingCode, CurrMonth = opt2.CurrMonth, ExePrice = opt2.ExePrice, ExeEndDate = opt2.ExeEndDate };
            });
            foreach (var opt in optList)
            {
                // Only groups of exactly two legs become a pair; single legs and groups of three
                // or more are dropped.
                if (opt.Count() == 2)
                {
                    // Only the group key fields and the two legs are set here; ExchangeID, PdType,
                    // ExeBeginDate and the expiry time are left at their defaults.
                    var optRiskInfo = new OptRiskInfo();
                    optRiskInfo.UnderlyingCode = opt.Key.UnderlyingCode;
                    optRiskInfo.CurrMonth = opt.Key.CurrMonth;
                    optRiskInfo.ExePrice = opt.Key.ExePrice;
                    optRiskInfo.ExeEndDate = opt.Key.ExeEndDate;
                    foreach (var opt2 in opt)
                    {
                        // OptionsType '1' or 'C' marks the call; every other value is stored as
                        // the put.
                        if (opt2.OptionsType == '1' || opt2.OptionsType == 'C')
                        {
                            optRiskInfo.SetCall(opt2);
                        }
                        else
                        {
                            optRiskInfo.SetPut(opt2);
                        }
                    }

                    rspLst.Add(optRiskInfo);

                    // TryAdd keeps an existing entry, so a leg already indexed by InitBy stays
                    // linked to its first pair.
                    this.dicOptRiskInfo.TryAdd(optRiskInfo.CallKey, optRiskInfo);
                    this.dicOptRiskInfo.TryAdd(optRiskInfo.PutKey, optRiskInfo);
                }
            }
        }

        private void InitBy(String exchangeID)
        {
            ObservableCollection<RspQryHQSnapshot> allOptLst = null;
            // A market missing from PublicDataService leaves every index unchanged.
            if (false == PublicDataService.GetInstance().Market.TryGetValue(exchangeID, out allOptLst))
                return;
            // Keeps only option product types and groups legs that share underlying, month,
            // strike, exercise start and expiry date, so each group should be one call and one
            // put.
            var optMonthLst = allOptLst.Where(x => x.ProductType == (char)ProductType.PtSoptT || x.ProductType == (char)ProductType.PtSopt).ToList().GroupBy(opt =>
            {
                return new { 
                    UnderlyingCode = opt.UnderlyingCode, 
                    CurrMonth = opt.CurrMonth, 
                    ExePrice = opt.ExePrice, 
                    ExeBeginDate = opt.ExeBeginDate,
                    ExeEndDate = opt.ExeEndDate 
                };
            });
            foreach (var opt in optMonthLst)
            {
                OptRiskInfo optRiskInfo = null;
                // Groups of any size other than two are ignored.
                if (opt.Count() == 2)
                {
                    optRiskInfo = new OptRiskInfo();
                    // ExchangeID is stored in server form; the month keys below and the key in
                    // SuberHQByMonth are built from this value.
                    optRiskInfo.ExchangeID = exchangeID.ExchangeIdToServer();
                    optRiskInfo.UnderlyingCode = opt.Key.UnderlyingCode;
                    optRiskInfo.CurrMonth = opt.Key.CurrMonth;
                    optRiskInfo.ExePrice = opt.Key.ExePrice;
                    optRiskInfo.ExeBeginDate = opt.Key.ExeBeginDate;
                    optRiskInfo.ExeEndDate = opt.Key.ExeEndDate;
                    // PdType is taken from the first leg and later chooses the growth rate in the
                    // parity formula.
                    optRiskInfo.PdType = (ProductType)opt.First().ProductType;
                    foreach (var opt2 in opt)
                    {
                        // A leg that is neither Call nor Put is not set, leaving its key blank so
                        // the check below drops the whole pair.
                        if (opt2.GetOptionType() == OptionType.Call)
                        {
                            optRiskInfo.SetCall(opt2);
                        }
                        else if (opt2.GetOptionType() == OptionType.Put)
                        {
                            optRiskInfo.SetPut(opt2);
                        }
                    }

                    // Only complete pairs enter dicOptRiskInfo, under both leg keys, and
                    // OptRiskInfoList.
                    if (!string.IsNullOrWhiteSpace(optRiskInfo.CallKey) && !string.IsNullOrWhiteSpace(optRiskInfo.PutKey))
                    {
                        this.dicOptRiskInfo.TryAdd(optRiskInfo.CallKey, optRiskInfo);
                        this.dicOptRiskInfo.TryAdd(optRiskInfo.PutKey, optRiskInfo);

                        this.OptRiskInfoList.Add(optRiskInfo);
                    }
                }
            }

            // Regroups every pair collected so far, from this and earlier calls, into months by
            // exchange, underlying and expiry date.
            var optInfoLst = this.OptRiskInfoList.GroupBy(opt2 =>
            {
                return new { ExchangeID = opt2.ExchangeID, UnderlyingCode = opt2.UnderlyingCode, ExeEndDate = opt2.ExeEndDate };
            });
            foreach (var opt in optInfoLst)
            {
                String exchange = opt.Key.ExchangeID;
                String underlyCode = opt.Key.UnderlyingCode;
                int exeEndDate = opt.Key.ExeEndDate;
                List<OptionMonth> quotes = PublicDataService.GetInstance().Month.ToList();

                String optMonthKey = String.Format(Constant.Key_Opt_RiskIndex, exchange, underlyCode, exeEndDate);
                List<OptRiskInfo> rspLst;
                // Months already indexed are left as they are, so each month list is built once.
                if (!this.dicOptRiskIndex.TryGetValue(optMonthKey, out rspLst))
                {
                    #region  非中金所
                    // For markets other than IO_Market, the month is linked to its underlying's
                    // key so underlying ticks can reach it.
                    if (exchange != Constant.IO_Market)
                    {
                        RspQryHQSnapshot hisRsp = PublicDataService.GetInstance().GetLastHQ(underlyCode, exchange);
                        // Without an underlying snapshot the whole month is skipped, index entry
                        // included, so a later InitBy call can still build it.
                        if (hisRsp == null)
                            continue;

                        //标的跟期权绑定集合
                        String target = String.Format(Constant.Key_TargerSubFlag, hisRsp.ExchangeType, hisRsp.Code);
                        List<String> rspOptLst;
                        if (this.dicUnderlyingToOptMonthKey.TryGetValue(target, out rspOptLst))
                        {
                            if (!rspOptLst.Contains(optMonthKey))
                            {
                                rspOptLst.Add(optMonthKey);
                            }
                        }
                        else
                        {
                            rspOptLst = new List<string>();
                            rspOptLst.Add(optMonthKey);
                            this.dicUnderlyingToOptMonthKey.TryAdd(target, rspOptLst);
                        }
                    }
                    #endregion

                    #region 排序
                    // The month's remaining days come from the OptionMonth entry with the same
                    // expiry date, underlying code and exchange.
                    OptionMonth quote = quotes.FirstOrDefault(x => x.ExeEndDate == exeEndDate && x.InstrumentID == underlyCode && x.ExchangeType == exchange);

                    rspLst = new List<OptRiskInfo>();
                    foreach (var mopt in opt)
                    {
                        // With no matching OptionMonth, RemainingDays is 0. ExpirationTime counts
                        // the current day as well: 29 remaining days give (29 + 1) / 365 ≈ 0.0822
                        // years, and 0 days gives 1/365.
                        mopt.RemainingDays = quote == null ? 0 : quote.RemainingDays;
                        mopt.ExpirationTime = (mopt.RemainingDays + 1) / 365f;
                        rspLst.Add(mopt);
                    }
                    // Ascending by strike, so strikes 2.6, 2.5 and 2.7 end up as 2.5, 2.6, 2.7;
                    // equal strikes compare as 0.
                    rspLst.Sort((x, y) => x.ExePrice > y.ExePrice ? 1 : x.ExePrice == y.ExePrice ? 0 : -1);
                    this.dicOptRiskIndex.TryAdd(optMonthKey, rspLst);
                    #endregion
                }
            }
        }

        /// <summary>
        /// 获取月份合约
        /// </summary>
        /// <param name="exchangeID"></param>
        /// <param name="underlyingCode"></param>
        /// <param name="exeEndDate"></param>
        /// <returns></returns>
        private List<OptRiskInfo> GetOptOfMonthIndex(String exchangeID, String underlyingCode, int exeEndDate)
        {
            // Returns the indexed month list itself, so changes to its items are seen by every
            // other lookup.
            List<OptRiskInfo> OptRiskInfoLst;

            String OptMonthKey = String.Format(Constant.Key_Opt_RiskIndex, exchangeID, underlyingCode, exeEndDate);
            if (this.dicOptRiskIndex.TryGetValue(OptMonthKey, out OptRiskInfoLst))
            {
                return OptRiskInfoLst;
            }
            // An unknown month yields a fresh empty list that is not stored, so adding to it does
            // not touch the index.
            return new List<OptRiskInfo>();
        }

        /// <summary>
        /// 根据行情更新
        /// </summary>
        /// <param name="hq"></param>
        /// <param name="isPush"></param>
        public void UpdateByHQ(RspQryHQSnapshot hq, bool isPush)
        {
            // Nothing runs until Init has finished.
            if (!IsInit) return;

            // Only option quotes (IsOpt, IsOptAdj) and product type '6' get past this point. Type
            // '6' is only used below when the code is not an indexed option.
            if (hq.ProductType != (char)ProductType.PtSopt &&
                 hq.ProductType != (char)ProductType.PtSoptT &&
                 hq.ProductType != '6')
            {
                return;
            }

            // Configuration is read on every call, so TargetModel and VolatilityModel changes take
            // effect on the next snapshot.
            var optConfig = ConfigManager.GetInstance().OptionIndexConfig;

            // The snapshot's exchange and code form the lookup key; dicOptRiskInfo holds each pair
            // under both its CallKey and its PutKey.
            String instrumentKey = String.Format(Constant.Key_TargerSubFlag, hq.ExchangeType, hq.Code);

            OptRiskInfo rsp;
            if (dicOptRiskInfo.TryGetValue(instrumentKey, out rsp))
            {
                // If the key matches neither leg, the snapshot is treated as a call and no last
                // price is stored.
                bool isCall = true;
                //更新单个期权合约现价
                if (rsp.PutKey == instrumentKey)
                {
                    rsp.PutLastPx = hq.LastPx;
                    isCall = false;
                }
                else if (rsp.CallKey == instrumentKey)
                {
                    rsp.CallLastPx = hq.LastPx;
                    isCall = true;
                }

                //是否根据目标价计算
                if (optConfig.TargetModel == TargetModel.ETF)
                {
                    // In the ETF model the pair's TargetPrice is implied from its own call and put
                    // prices by parity.
                    SetTargetPriceByETF(rsp);
                    List<OptRiskInfo> monthOptLst;
                    // The month key is built from the snapshot's converted exchange, underlying
                    // and expiry date, the same fields InitBy uses.
                    String optMonthKey = String.Format(Constant.Key_Opt_RiskIndex, 
                                                        hq.ExchangeType.ExchangeIdToServer(), 
                                                        hq.UnderlyingCode, 
                                                        hq.ExeEndDate);
                    if (this.dicOptRiskIndex.TryGetValue(optMonthKey, out monthOptLst))
                    {
                        // Recomputes every pair of the month against the average implied price, so
                        // one leg's tick refreshes the whole month; if the month is not found, no
                        // figures are copied onto hq.
                        UpdateGreeksValue(monthOptLst);

                        // Only the ticked leg's figures are written back onto the snapshot,
                        // although both legs of every pair in the month were recomputed.
                        if (isCall)
                        {
                            hq.Delta = rsp.CallDelta;
                            hq.Gamma = rsp.CallGamma;
                            hq.Vega = rsp.CallVega;
                            hq.Theta = rsp.CallTheta;
                            hq.Rho = rsp.CallRho;
                            hq.ValueTime = rsp.CallValueTime;
                            hq.ValueIntrinsic = rsp.CallValueIntrinsic;
                            hq.RealLever = rsp.CallRealLever;
                            hq.Lever = rsp.CallLever;
                            hq.PremiumPercent = rsp.CallPremiumPercent;
                        }
                        else
                        {
                            hq.Delta = rsp.PutDelta;
                            hq.Gamma = rsp.PutGamma;
                            hq.Vega = rsp.PutVega;
                            hq.Theta = rsp.PutTheta;
                            hq.Rho = rsp.PutRho;
                            hq.ValueTime = rsp.PutValueTime;
                            hq.ValueIntrinsic = rsp.PutValueIntrinsic;
                            hq.RealLever = rsp.PutRealLever;
                            hq.Lever = rsp.PutLever;
                            hq.PremiumPercent = rsp.PutPremiumPercent;
                        }
                    }
                }
                else
                {
                    // For IO_Market the parity price is set first, but the underlying's own last
                    // price below replaces TargetPrice whenever a snapshot for it exists.
                    if (hq.ExchangeType == Constant.IO_Market)//中金所使用平价计算
                    {
                        SetTargetPriceByETF(rsp);
                    }

                    // When no underlying snapshot is found, CalcTargetPrice keeps whatever value
                    // it had before, which may still be zero.
                    RspQryHQSnapshot targetRsp = PublicDataService.GetInstance().GetLastHQ(hq.UnderlyingCode, hq.ExchangeType.ExchangeIdToServer());
                    if (targetRsp != null)
                    {
                        rsp.TargetPrice = targetRsp.LastPx;
                        rsp.CalcTargetPrice = targetRsp.LastPx;
                    }

                    // In this model only this pair is recomputed, and below only the ticked leg's
                    // Greeks and levers.
                    UpdateCalcIV(rsp);

                    Tuple<double, double> volatility = GetVolatility(rsp);

                    if (isCall)
                    {
                        // The put leg keeps its previous Greeks until a put tick arrives.
                        UpdateCallLevers(rsp, volatility.Item1);
                        hq.Delta = rsp.CallDelta;
                        hq.Gamma = rsp.CallGamma;
                        hq.Vega = rsp.CallVega;
                        hq.Theta = rsp.CallTheta;
                        hq.Rho = rsp.CallRho;
                        hq.ValueTime = rsp.CallValueTime;
                        hq.ValueIntrinsic = rsp.CallValueIntrinsic;
                        hq.RealLever = rsp.CallRealLever;
                        hq.Lever = rsp.CallLever;
                        hq.PremiumPercent = rsp.CallPremiumPercent;
                    }
                    else
                    {
                        // The call leg keeps its previous Greeks until a call tick arrives.
                        UpdatePutLevers(rsp, volatility.Item2);
                        hq.Delta = rsp.PutDelta;
                        hq.Gamma = rsp.PutGamma;
                        hq.Vega = rsp.PutVega;
                        hq.Theta = rsp.PutTheta;
                        hq.Rho = rsp.PutRho;
                        hq.ValueTime = rsp.PutValueTime;
                        hq.ValueIntrinsic = rsp.PutValueIntrinsic;
                        hq.RealLever = rsp.PutRealLever;
                        hq.Lever = rsp.PutLever;
                        hq.PremiumPercent = rsp.PutPremiumPercent;
                    }
                }
            }
            else
            {
                //轮训处理，需处理50ETF订阅
                if (hq.ProductType != '6') return;

                // Type '6' snapshots that are not option legs are looked up as underlyings; their
                // price first seeds or replaces TargetPrice in every linked month.
                SetTargetPrice(hq);
                // In the ETF model an underlying tick only updates TargetPrice; the Greeks are
                // refreshed when the next option tick arrives.
                if (optConfig.TargetModel != TargetModel.ETF)
                {
                    CalcByTargetPrice(hq);
                }
            }
        }

        /// <summary>
        /// 目标价格发生变化计算月份合约
        /// </summary>
        /// <param name="target"></param>
        public void CalcByTargetPrice(RspQryHQSnapshot target)
        {
            List<OptRiskInfo> optLst;

            // The key format matches the one InitBy and InitByMonth use to link an underlying to
            // its months.
            String target2StringFlag = String.Format(Constant.Key_TargerSubFlag, target.ExchangeType, target.Code);
            List<String> rspNodes;
            if (this.dicUnderlyingToOptMonthKey.TryGetValue(target2StringFlag, out rspNodes))
            {
                foreach (var node in rspNodes)
                {
                    if (this.dicOptRiskIndex.TryGetValue(node, out optLst))
                    {
                        // Every pair in each linked month is recomputed with the underlying's last
                        // price as CalcTargetPrice, bypassing the parity estimate.
                        CalcByTargetPrice(optLst, target.LastPx);
                    }
                }
            }
        }

        /// <summary>
        /// 利用行情中的目标价计算月份合约
        /// </summary>
        /// <param name="target"></param>
        public void SetTargetPrice(RspQryHQSnapshot target)
        {
            // Only TargetPrice is touched here; CalcTargetPrice, which the Greeks actually use, is
            // set by the calculation paths.
            var optConfig = ConfigManager.GetInstance().OptionIndexConfig;

            List<OptRiskInfo> monthlyOpts;
            String target2StringFlag = String.Format(Constant.Key_TargerSubFlag, target.ExchangeType, target.Code);
            List<String> monthNodeKeys;
            if (this.dicUnderlyingToOptMonthKey.TryGetValue(target2StringFlag, out monthNodeKeys))
            {
                foreach (var monthkey in monthNodeKeys)
                {
                    if (this.dicOptRiskIndex.TryGetValue(monthkey, out monthlyOpts))
                    {
                        foreach (var opt in monthlyOpts)
                        {
                            // Lately overwrites TargetPrice on every underlying tick.
                            if (optConfig.TargetModel == TargetModel.Lately)
                            {
                                opt.TargetPrice = target.LastPx;
                            }
                            else
                            {
                                //由索引触发
                                if (opt.TargetPrice < 1e-6)
                                {
                                    opt.TargetPrice = target.LastPx;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 平价法计算
        /// </summary>
        /// <param name="optInfo"></param>
        private void SetTargetPriceByETF(OptRiskInfo optInfo)
        {
            // Only TargetPrice is written; CalcTargetPrice is unchanged until a calculation path
            // sets it.
            var optConfig = ConfigManager.GetInstance().OptionIndexConfig;
            double rate = optConfig.RiskFreeRate;
            double dividend = optConfig.Dividend;
            double expirationTime = optInfo.ExpirationTime;

            // When exercise spans several days, plain parity is used without discounting, S = C −
            // P + K: a call at 0.12, a put at 0.05 and a strike of 2.5 give 2.57.
            if (optInfo.ExeBeginDate != optInfo.ExeEndDate)
            {
                optInfo.TargetPrice = optInfo.CallLastPx - optInfo.PutLastPx + optInfo.ExePrice;
            }
            else
            {
                // Single exercise date: parity with the strike discounted, S = (C − P +
                // K·e^(−rT))·e^(qT). ProductType.PtSoptT grows the result by the risk-free rate,
                // other products by the configured dividend yield.
                if (optInfo.PdType == ProductType.PtSoptT)
                {
                    // With r = 0.03 and T ≈ 0.0822, the same prices give (0.07 +
                    // 2.5·0.99754)·1.00247 ≈ 2.5702.
                    optInfo.TargetPrice = (optInfo.CallLastPx - optInfo.PutLastPx + optInfo.ExePrice * Math.Exp(-rate * expirationTime)) * Math.Exp(rate * expirationTime);
                }
                else
                {
                    optInfo.TargetPrice = (optInfo.CallLastPx - optInfo.PutLastPx + optInfo.ExePrice * Math.Exp(-rate * expirationTime)) * Math.Exp(dividend * expirationTime);
                }
            }
        }

        /// <summary>
        /// 执行计算并更新结果
        /// </summary>
        /// <param name="LstRsp"></param>
        private void UpdateGreeksValue(List<OptRiskInfo> LstRsp)
        {
            // The month's implied prices are averaged into one underlying price, for example 2.57,
            // 2.59 and 2.58 give 2.58; an empty list makes Average throw
            // InvalidOperationException.
            double calcTargetPrice = LstRsp.Average(o => o.TargetPrice);
            CalcByTargetPrice(LstRsp, calcTargetPrice);
        }

        /// <summary>
        /// Every pair gets the same CalcTargetPrice before its Greeks are recomputed.
        /// </summary>
        private void CalcByTargetPrice(List<OptRiskInfo> LstRsp, double calcTargetPrice)
        {
            foreach (var optInfo in LstRsp)
            {
                optInfo.CalcTargetPrice = calcTargetPrice;
                UpdateGreeksValue(optInfo);
            }
        }

        /// <summary>
        /// Recomputes each pair with its current CalcTargetPrice left unchanged.
        /// </summary>
        private void UpdateAllGreeksValue(List<OptRiskInfo> LstRsp2)
        {
            foreach (var optInfo in LstRsp2)
            {
                UpdateGreeksValue(optInfo);
            }
        }

        /// <summary>
        /// 期权实时数据和历史波动率
        /// </summary>
        /// <param name="optInfo"></param>
        private void UpdateGreeksValue(OptRiskInfo optInfo)
        {
            // Implied volatilities are refreshed first because GetVolatility may return them as
            // the volatility for the Greeks.
            UpdateCalcIV(optInfo);

            // Item1 feeds the call and Item2 the put; under the historical model both carry the
            // same value.
            Tuple<double, double> volatility = GetVolatility(optInfo);
            UpdateCallLevers(optInfo, volatility.Item1);
            UpdatePutLevers(optInfo, volatility.Item2);
        }


        /// <summary>
        /// 计算期权使用的波动率
        /// </summary>
        /// <param name="c"></param>
        private Tuple<double, double> GetVolatility(OptRiskInfo c)
        {
            // The historical model applies only to pairs whose ExchangeID is NY_Market or
            // XH_Market; every other case uses implied volatility.
            var optConfig = ConfigManager.GetInstance().OptionIndexConfig;
            if (optConfig.VolatilityModel == VolatilityModel.Historyide)
            {
                if (c.ExchangeID == Constant.NY_Market || c.ExchangeID == Constant.XH_Market)
                {
                    // The cache key is formatted with the underlying code first and the exchange
                    // second, the reverse of the other Key_TargerSubFlag uses.
                    String underlyKey = String.Format(Constant.Key_TargerSubFlag, c.UnderlyingCode, c.ExchangeID);
                    double rspVal = 0;
                    // A cached historical volatility serves both legs.
                    if (this.dicOpt50HisVolatility.TryGetValue(underlyKey, out rspVal))
                    {
                        return new Tuple<double, double>(rspVal, rspVal);
                    }

                    //无历史波动率订阅
                    if (GetHisVolatility != null)
                    {
                        // When the callback fires, possibly later, it caches the value and
                        // recomputes this pair's implied volatilities and both legs' Greeks with
                        // it.
                        GetHisVolatility(c.UnderlyingCode, c.ExchangeID, (rspVal2) =>
                        {
                            this.dicOpt50HisVolatility.TryAdd(underlyKey, rspVal2);
                            UpdateCalcIV(c);
                            UpdateCallLevers(c, rspVal2);
                            UpdatePutLevers(c, rspVal2);
                        });
                    }
                    // Until the callback has stored a value, both legs get 0 as volatility, since
                    // rspVal stays 0 after the failed lookup.
                    return new Tuple<double, double>(rspVal, rspVal);
                }
            }
            // Otherwise the Greeks use each leg's own implied volatility, as last computed by
            // UpdateCalcIV.
            return new Tuple<double, double>(c.CallIV, c.PutIV);
        }

        /// <summary>
        /// 计算隐含波动率
        /// </summary>
        /// <param name="optInfo"></param>
        private void UpdateCalcIV(OptRiskInfo optInfo)
        {
            var optConfig = ConfigManager.GetInstance().OptionIndexConfig;

            // With no usable underlying price (at or below 1e-7), both implied volatilities keep
            // their previous values.
            if (optInfo.CalcTargetPrice > 1e-7)
            {
                // Solves each leg's volatility from its last price, using the configured risk-free
                // rate, dividend, FloatTop and FloatFloor.
                optInfo.CallIV = HsOptGreeks.InverseVolCall(optInfo.CalcTargetPrice,
                    optInfo.ExePrice, optConfig.RiskFreeRate, optInfo.ExpirationTime,
                    optInfo.CallLastPx, optConfig.FloatTop, optConfig.FloatFloor, optConfig.Dividend);

                optInfo.PutIV = HsOptGreeks.InverseVolPut(optInfo.CalcTargetPrice, optInfo.ExePrice, optConfig.RiskFreeRate,
                    optInfo.ExpirationTime, optInfo.PutLastPx,
                    optConfig.FloatTop, optConfig.FloatFloor, optConfig.Dividend);
            }
        }

        /// <summary>
        /// 计算具体参数
        /// </summary>
        /// <param name="optInfo"></param>
        /// <param name="volatility"></param>
        private void UpdateCallLevers(OptRiskInfo optInfo, double volatility)
        {
            var optConfig = ConfigManager.GetInstance().OptionIndexConfig;
            // All five Greeks use CalcTargetPrice as the underlying price; nothing here guards
            // against it being zero.
            optInfo.CallDelta = HsOptGreeks.CalcDeltaCall(optInfo.CalcTargetPrice, optInfo.ExePrice,
                                            optConfig.RiskFreeRate, volatility, optInfo.ExpirationTime, optConfig.Dividend);
            optInfo.CallGamma = HsOptGreeks.CalcGamMaCall(optInfo.CalcTargetPrice, optInfo.ExePrice,
                                            optConfig.RiskFreeRate, volatility, optInfo.ExpirationTime, optConfig.Dividend);
            optInfo.CallTheta = HsOptGreeks.CalcThetaCall(optInfo.CalcTargetPrice, optInfo.ExePrice,
                                            optConfig.RiskFreeRate, volatility, optInfo.ExpirationTime, optConfig.Dividend);
            optInfo.CallVega = HsOptGreeks.CalcVegaCall(optInfo.CalcTargetPrice, optInfo.ExePrice,
                                            optConfig.RiskFreeRate, volatility, optInfo.ExpirationTime, optConfig.Dividend);
            optInfo.CallRho = HsOptGreeks.CalcRhoCall(optInfo.CalcTargetPrice, optInfo.ExePrice,
                                            optConfig.RiskFreeRate, volatility, optInfo.ExpirationTime, optConfig.Dividend);

            // Premium is how far strike plus call price lies above the underlying: K = 2.5, C =
            // 0.12, S = 2.58 gives (2.62 / 2.58 − 1)·100 ≈ 1.55%.
            optInfo.CallPremiumPercent = ((optInfo.ExePrice + optInfo.CallLastPx) / optInfo.CalcTargetPrice - 1) * 100;
            // Lever is S / C, 2.58 / 0.12 = 21.5; a zero CallLastPx makes this double division
            // give Infinity rather than throw.
            optInfo.CallLever = optInfo.CalcTargetPrice / optInfo.CallLastPx;
            // Real lever scales the lever by delta: a delta of 0.6 turns 21.5 into 12.9.
            optInfo.CallRealLever = optInfo.CallLever * optInfo.CallDelta;
            // Intrinsic value is max(0, S − K), 0.08 in the example, and time value is the call
            // price minus it, 0.12 − 0.08 = 0.04.
            optInfo.CallValueIntrinsic = Math.Max(0, optInfo.CalcTargetPrice - optInfo.ExePrice);
            optInfo.CallValueTime = optInfo.CallLastPx - Math.Max(0, optInfo.CalcTargetPrice - optInfo.ExePrice);
        }

        /// <summary>
        /// 计算具体参数
        /// </summary>
        /// <param name="optInfo"></param>
        /// <param name="volatility"></param>
        private void UpdatePutLevers(OptRiskInfo optInfo, double volatility)
        {
            var optConfig = ConfigManager.GetInstance().OptionIndexConfig;
            // The put Greeks use the same underlying price, rate, dividend and expiry inputs as
            // the call side, with the put's volatility.
            optInfo.PutDelta = HsOptGreeks.CalcDeltaPut(optInfo.CalcTargetPrice, optInfo.ExePrice,
                                            optConfig.RiskFreeRate, volatility, optInfo.ExpirationTime, optConfig.Dividend);
            optInfo.PutGamma = HsOptGreeks.CalcGamMaPut(optInfo.CalcTargetPrice, optInfo.ExePrice,
                                            optConfig.RiskFreeRate, volatility, optInfo.ExpirationTime, optConfig.Dividend);
            optInfo.PutTheta = HsOptGreeks.CalcThetaPut(optInfo.CalcTargetPrice, optInfo.ExePrice,
                                            optConfig.RiskFreeRate, volatility, optInfo.ExpirationTime, optConfig.Dividend);
            optInfo.PutVega = HsOptGreeks.CalcVegaPut(optInfo.CalcTargetPrice, optInfo.ExePrice,
                                            optConfig.RiskFreeRate, volatility, optInfo.ExpirationTime, optConfig.Dividend);
            optInfo.PutRho = HsOptGreeks.CalcRhoPut(optInfo.CalcTargetPrice, optInfo.ExePrice,
                                            optConfig.RiskFreeRate, volatility, optInfo.ExpirationTime, optConfig.Dividend);

            // Premium is how far the underlying must fall to reach strike minus put price: K =
            // 2.6, P = 0.1, S = 2.58 gives (1 − 2.5 / 2.58)·100 ≈ 3.10%.
            optInfo.PutPremiumPercent = (1 - (optInfo.ExePrice - optInfo.PutLastPx) / optInfo.CalcTargetPrice) * 100;
            // Lever is S / P, 2.58 / 0.1 = 25.8; a zero PutLastPx gives Infinity.
            optInfo.PutLever = optInfo.CalcTargetPrice / optInfo.PutLastPx;
            optInfo.PutRealLever = optInfo.PutLever * optInfo.PutDelta;
            optInfo.PutRealLever = optInfo.PutLever * optInfo.PutDelta;
            // Intrinsic value is max(0, K − S), 0.02 in the example, and time value is 0.1 − 0.02
            // = 0.08.
            optInfo.PutValueIntrinsic = Math.Max(0, optInfo.ExePrice - optInfo.CalcTargetPrice);
            optInfo.PutValueTime = optInfo.PutLastPx - Math.Max(0, optInfo.ExePrice - optInfo.CalcTargetPrice);

        }

        #region 订阅
        /// <summary>
        /// 历史波动率
        /// </summary>
        private ConcurrentDictionary<String, double> dicOpt50HisVolatility = new ConcurrentDictionary<string, double>();

        /// <summary>
        /// 期权合约订阅回调
        /// </summary>
        private QuoteSubscriber QuoteSuber = null;

        #endregion
    }
}
