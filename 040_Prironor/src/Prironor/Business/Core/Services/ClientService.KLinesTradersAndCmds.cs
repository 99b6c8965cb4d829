/*
 * Serves history K-line and time-share queries, trader selection, product, account and strategy
 * lookups, and trade command requests for ClientService. Plain contracts are forwarded to the
 * subscribers of the history request events. Combination contracts are split into one request per
 * leg, and the replies are gathered in a concurrent dictionary keyed by leg contract. The full set
 * then goes to the combination calculation event, whose merged result reaches the caller. Lookups
 * read from the UserLoginMgr and StrategyMgr singletons. Command requests use the API held by
 * ClientCmdApiMgr, which InitCmd sets up, and return -1 whenever that manager has no API.
 */
using Prironor.Api.CmdApi.Api;
using Prironor.Api.CmdApi.Mgr;
using Prironor.DataModel.Common;
using Prironor.DataModel.KLines;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.UserComb;
using Prironor.Log;
using Prironor.Business.Calc.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common;
using Prironor.DataModel.Combine;
using Prironor.DataModel.TradeCmd;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Business.Core.Services
{
    public partial class ClientService
    {
        /// <summary>
        /// Subscribers receive a K-line request and must invoke the supplied callback with the
        /// bars. ReQryHistoryKLines gets its data only through that callback, so with no subscriber
        /// it never answers its caller.
        /// </summary>
        public event Action<ReqKLineField, Action<List<KLineData>>> ReqHistoryKlinesFromH5
        {
            add { kLineReqDelegate += value; }
            remove { kLineReqDelegate -= value; }
        }
        /// <summary>
        /// Subscribers merge the per-leg bars, keyed by leg contract, for the given combination
        /// model. They pass the merged bars to the callback, which forwards them to the original
        /// caller.
        /// </summary>
        public event Action<UserCombContractModel, ConcurrentDictionary<string, List<KLineData>>, Action<List<KLineData>>> CalcUserCombKLinesRequest
        {
            add { calcUserCombKLinesHandlers += value; }
            remove { calcUserCombKLinesHandlers -= value; }
        }
        /// <summary>
        /// 查询历史K线
        /// </summary>
        public void ReQryHistoryKLines(ReqKLineField req, Action<List<KLineData>> callBack)
        {
            #region 组合

            // Combination codes are rebuilt from their legs' history. Both early exits still
            // invoke callBack with an empty list, so the caller is not left waiting.
            if (req.ExchangeType == Constant.Comb)
            {
                // The latest quote for a combination code must be a UserCombContractMarketData;
                // any other type, or no quote, makes the cast yield null.
                var combMarketData = PublicDataService.GetInstance().GetLastHQ(req.Code, req.ExchangeType) as UserCombContractMarketData;
                if (combMarketData == null)
                {
                    NLogger.LogSysError(req.Code + "行情数据不是组合数据，不能生成历史K线");
                    callBack?.Invoke(new List<KLineData>());
                    return;
                }
                var model = combMarketData.GetUserCombContract();
                var userLegs = model.GetUserCombLegList();
                if (userLegs == null || userLegs.Count == 0)
                {
                    NLogger.LogSysError(req.Code + "腿合约为空");
                    callBack?.Invoke(new List<KLineData>());
                    return;
                }
                // All leg callbacks share these: klineDic collects each leg's bars, alreadyCount
                // counts replies, and _isCallBack marks that the combination calculation has
                // started.
                ConcurrentDictionary<string, List<KLineData>> klineDic = new ConcurrentDictionary<string, List<KLineData>>();
                var alreadyCount = 0;
                bool _isCallBack = false;
                foreach (var leg in userLegs)
                {
                    // Each leg reuses the caller's dates, times, count, direction, mode and
                    // period, and swaps in only the leg's contract and exchange.
                    var legreq = new ReqKLineField()
                    {
                        Code = leg.Contract,
                        ExchangeType = leg.ExchangeType,
                        BeginDate = req.BeginDate,
                        BeginTime = req.BeginTime,
                        Count = req.Count,
                        Direction = req.Direction,
                        EndDate = req.EndDate,
                        EndTime = req.EndTime,
                        KLineMode = req.KLineMode,
                        KLinePeriod = req.KLinePeriod
                    };
                    var legStartTick = Environment.TickCount;
                    // The per-leg callback may run synchronously inside Invoke or later on another
                    // thread; the counter is incremented atomically after the leg is stored, so
                    // completion is detected even if callbacks overlap.
                    kLineReqDelegate?.Invoke(legreq, (klines) =>
                    {
                        // Entries are keyed by contract, so two legs with the same contract share
                        // one entry and the later reply replaces the earlier one.
                        klineDic[leg.Contract] = klines;
                        // Example with legs A and B: A's reply makes the counter 1, and B's makes
                        // it 2, which equals the leg count. Only that reply hands the dictionary,
                        // now holding both entries, to the combination handler. The counter counts
                        // callback calls, so a subscriber that answers twice for one leg also
                        // advances it.
                        if (System.Threading.Interlocked.Increment(ref alreadyCount) == userLegs.Count)
                        {
                            calcUserCombKLinesHandlers?.Invoke(model, klineDic, (combineKLines) =>
                            {
                                callBack?.Invoke(combineKLines);
                            });
                            _isCallBack = true;
                        }
                    });
                    // The flag is set only once the reply count reaches the leg count. This return
                    // therefore stops the loop only after the combined calculation has already
                    // started, as when every reply arrives synchronously inside Invoke.
                    if (_isCallBack)
                    {
                        return;
                    }
                }
            } 
            #endregion
            //实时K线
            else
            {
                // Non-combination requests pass through unchanged, and the callback relays the
                // subscriber's bars to the caller.
                kLineReqDelegate?.Invoke(req, (klines) =>
                {
                    callBack?.Invoke(klines);
                });
            }
        }

        /// <summary>
        /// Same contract as the K-line request event, but for the time-share data that
        /// ReQryHistorTrends requests.
        /// </summary>
        public event Action<ReqTrendField, Action<List<TrendData>>> ReqHistoryTrendsFromH5
        {
            add { trendH5Handlers += value; }
            remove { trendH5Handlers -= value; }
        }
        public event Action<UserCombContractModel, ConcurrentDictionary<string, List<TrendData>>, Action<List<TrendData>>> CalcUserCombTrendsRequest
        {
            add { calcUserCombTrendsHandlers += value; }
            remove { calcUserCombTrendsHandlers -= value; }
        }
        /// <summary>
        /// 查询历史分时
        /// </summary>
        public void ReQryHistorTrends(ReqTrendField req, Action<List<TrendData>> callBack)
        {
            #region 组合

            // Mirrors the combination path of ReQryHistoryKLines. It checks the quote and the
            // legs, requests each leg, and merges once the reply count reaches the leg count, with
            // the same keying and counting rules.
            if (req.ExchangeType == Constant.Comb)
            {
                var combMarketData = PublicDataService.GetInstance().GetLastHQ(req.Code, req.ExchangeType) as UserCombContractMarketData;
                if (combMarketData == null)
                {
                    NLogger.LogSysError(req.Code + "行情数据不是组合数据，不能生成历史分时");
                    callBack?.Invoke(new List<TrendData>());
                    return;
                }
                var model = combMarketData.GetUserCombContract();
                var userLegs = model.GetUserCombLegList();
                if (userLegs == null || userLegs.Count == 0)
                {
                    NLogger.LogSysError(req.Code + "腿合约为空");
                    callBack?.Invoke(new List<TrendData>());
                    return;
                }
                ConcurrentDictionary<string, List<TrendData>> trendDic = new ConcurrentDictionary<string, List<TrendData>>();
                var alreadyCount = 0;
                bool _isCallBack = false;

                foreach (var leg in userLegs)
                {
                    // Only the date, date offset, minute time and time are carried from the
                    // caller's request into each leg request.
                    var legreq = new ReqTrendField()
                    {
                        Code = leg.Contract,
                        ExchangeType = leg.ExchangeType,
                        Date = req.Date,
                        DateOffset = req.DateOffset,
                        MinTime = req.MinTime,
                        Time = req.Time
                    };
                    var legStartTick = Environment.TickCount;
                    trendH5Handlers?.Invoke(legreq, (trends) =>
                    {
                        trendDic[leg.Contract] = trends;
                        if (System.Threading.Interlocked.Increment(ref alreadyCount) == userLegs.Count)
                        {
                            calcUserCombTrendsHandlers?.Invoke(model, trendDic, (combineTrends) =>
                            {
                                callBack?.Invoke(combineTrends);
                            });
                            _isCallBack = true;
                        }
                    });
                    if (_isCallBack)
                    {
                        return;
                    }
                }
            }
            #endregion
            //实时分时
            else
            {
                trendH5Handlers?.Invoke(req, (trends) =>
                {
                    callBack?.Invoke(trends);
                });
            }
        }

        public TraderInfo TraderInfo => currentTrader;
        public event Action<TraderInfo> TraderInfoNotify
        {
            add { traderInfoDelegate += value; }
            remove { traderInfoDelegate -= value; }
        }
        /// <summary>
        /// The trader is stored before notifying, so subscribers reading the TraderInfo property
        /// during the notification already see the new value.
        /// </summary>
        public void SetTrader(TraderInfo trader)
        {
            this.currentTrader = trader;
            traderInfoDelegate?.Invoke(this.currentTrader);
        }

        /// <summary>
        /// 获取所有交易者信息
        /// </summary>
        public List<TraderInfo> AllTraderInfos => UserLoginMgr.GetInstance().AllTraderInfos;
        public List<RspStrategy> GetStrategyList()
        {
            return UserLoginMgr.GetInstance().GetStrategyList();
        }

        /// <summary>
        /// 获取所有产品信息
        /// </summary>
        public List<RspProduct> AllProducts => UserLoginMgr.GetInstance().AllProducts;
        public List<CombProduct> CombProductList => UserLoginMgr.GetInstance().CombProductList;
        /// <summary>
        ///根据交易员查询组合策略
        /// </summary>
        /// <param name="traderId"></param>
        /// <returns></returns>
        public List<CombProduct> GetProductByTraderId(string traderId)
        {
            return UserLoginMgr.GetInstance().GetProductByTraderId(traderId);
        }

        /// <summary>
        /// 获取所有账户信息
        /// </summary>
        public List<RspAccInfoRelation> RspAccInfos => UserLoginMgr.GetInstance().accountRelations;

        /// <summary>
        /// 根据交易信息取账户信息列表
        /// </summary>
        /// <param name="tradeID"></param>
        /// <returns></returns>
        public List<RspAccInfoRelation> GetRspAccInfosByTraderID(string tradeID)
        {
            return UserLoginMgr.GetInstance().GetRspAccInfosByTraderID(tradeID);
        }

        /// <summary>
        /// 根据交易信息取账户信息列表
        /// </summary>
        /// <param name="tradeID"></param>
        /// <returns></returns>
        public List<UserBase> GetFundAccountsByTraderID(string tradeID)
        {
            return UserLoginMgr.GetInstance().GetFundAccountsByTraderID(tradeID);
        }

        /// <summary>
        /// 查询策略和账户列表
        /// </summary>
        /// <param name="user"></param>
        /// <param name="callBack"></param>
        public void QryAllStrategyInfo(ReqStrategyInfo req, UserBase user, Action<List<RspStrategy>> callBack = null, bool refreshhold = true)
        {
            // The callback is wrapped, so a null callBack is tolerated; refreshhold is passed to
            // QueryStrategies unchanged.
            StrategyMgr.GetInstance().QueryStrategies(req, user, refreshhold, (strategys) =>
            {
                callBack?.Invoke(strategys);
            });
        }

        /// <summary>
        /// 查询所有组合持仓
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public void QryAllStrategyHold(ReqQryField req, UserBase user)
        {
            // Calls StrategyMgr.RefreshStrategies and returns nothing, so any results must come
            // through StrategyMgr itself.
            StrategyMgr.GetInstance().RefreshStrategies(req, user);
        }
        /// <summary>
        /// 查询组合持仓
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public void QryStrategyHold(ReqQryField req, UserBase user)
        {
            StrategyMgr.GetInstance().QueryStrategyHolds(req, user);
        }

        /// <summary>
        /// 获取组合持仓
        /// </summary>
        /// <returns></returns>
        public List<RspStrategyHold> GetStrategyHold(string combiNo = "")
        {
            // combiNo defaults to an empty string and is forwarded unchanged; StrategyMgr decides
            // what that selects.
            return StrategyMgr.GetInstance().GetStrategyHolds(combiNo);
        }

        #region 指令

        /// <summary>
        /// Reflects only the API cached by InitCmd. The request methods below instead look the API
        /// up in ClientCmdApiMgr on every call.
        /// </summary>
        public bool IsSupportServerCmd()
        {
            return clientCmdApi != null;
        }
        /// <summary>
        /// Initializes the command manager with the user, the server and OnRtnCmdConnected as the
        /// connection handler. It then caches the manager's API, so IsSupportServerCmd becomes true
        /// whenever that API is non-null.
        /// </summary>
        public ClientCmdApi InitCmd(UserBase user, ServerConfig server)
        {
            ClientCmdApiMgr.GetIntance().Init(user, server, OnRtnCmdConnected);
            var cmdApi = ClientCmdApiMgr.GetIntance().GetCmdApi();
            clientCmdApi = cmdApi;
            return cmdApi;
        }

        /// <summary>
        /// 创建一条交易相关的指令
        /// </summary>
        /// <param name="req"></param>
        /// <param name="nRequestID"></param>
        /// <returns></returns>
        public int ReqCreateTradeCmd(TradeCmdParam req, int nRequestID)
        {
            // Returns -1 when the command API is not available. Replies to creation go to the
            // RspTradeCmdInsertNotify handlers with the request's nRequestID.
            return ClientCmdApiMgr.GetIntance().GetCmdApi()?.ReqCreateTradeCmd(req, (rspSubscribeField, bIsLast) =>
            {
                tradeCmdInsertHandlers?.Invoke(rspSubscribeField, nRequestID, bIsLast);
            }) ?? -1;
        }

        /// <summary>
        /// 对一条指令进行撤单等操作
        /// </summary>
        /// <returns></returns>
        public int ReqActionTradeCmd(ReqActionTradeCmdFeild req)
        {
            // Returns -1 without an API, like ReqCreateTradeCmd; replies are routed to
            // RaiseActionTradeCmd instead of a handler captured per request.
            return ClientCmdApiMgr.GetIntance().GetCmdApi()?.ReqActionTradeCmd(req, RaiseActionTradeCmd) ?? -1;
        }

        /// <summary>
        /// 指令状态机支持的状态
        /// </summary>
        /// <returns></returns>
        public int ReqCmdStatusAction(ReqCmdStatusActionField req)
        {
            // Status-action replies go to RaiseCmdStatusAction; the int result is the API's return
            // value, or -1 when there is no command API.
            return ClientCmdApiMgr.GetIntance().GetCmdApi()?.ReqCmdStatusAction(req, RaiseCmdStatusAction) ?? -1;
        }

        /// <summary>
        /// 查询指令
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public int ReqQryTradeCmd(ReqQryTradeCmdFeild req)
        {
            // Query results arrive through RaiseTradeCmd rather than the return value, which
            // carries only the API's status or -1 when there is no command API.
            return ClientCmdApiMgr.GetIntance().GetCmdApi()?.ReqQryTradeCmd(req, RaiseTradeCmd) ?? -1;
        }
        #endregion
    }
}
