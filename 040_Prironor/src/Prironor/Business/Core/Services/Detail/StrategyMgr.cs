/*
 * Holds the strategy (combination) list and its positions gathered from trade API queries, and
 * pushes the merged positions to the client service. QueryStrategies or RefreshStrategies fill the
 * strategy list. For each combination number they mark it pending in _dictEnd and start
 * QueryStrategyHolds. Each hold row is stored under its combination number and, as the same
 * object, in an aggregate list under PlaceQryMgr.EmptyCombiNo. RefreshViewModel publishes that
 * aggregate only after every known combination is marked done.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prironor.Api.TradeApi.Mgr;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// 策略管理类
    /// </summary>
    public class StrategyMgr
    {
        #region 单例

        private static readonly Lazy<StrategyMgr> Instance = new Lazy<StrategyMgr>(() => new StrategyMgr());

        public static StrategyMgr GetInstance()
        {
            return Instance.Value;
        }

        #endregion

        /// <summary>
        /// 
        /// </summary>
        private List<RspStrategy> _list;

        /// <summary>
        /// 
        /// </summary>
        private readonly ConcurrentDictionary<string, List<RspStrategyHold>> _dictHold;

        /// <summary>
        /// 
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> _dictEnd;

        /// <summary>
        /// 
        /// </summary>
        public StrategyMgr()
        {
            // Holds the strategies from the last query or refresh; the same instance is handed to
            // callers and callbacks.
            _list = new List<RspStrategy>();
            // Holds positions per combination number, plus the aggregate of all combinations under
            // PlaceQryMgr.EmptyCombiNo.
            _dictHold = new ConcurrentDictionary<string, List<RspStrategyHold>>();
            // For each combination number, this is false while its hold query runs and true once
            // the query has ended or failed.
            _dictEnd = new ConcurrentDictionary<string, bool>();
        }

        /// <summary>
        /// 获取策略数据
        /// </summary>
        /// <returns></returns>
        internal List<RspStrategy> GetStrategies()
        {
            return _list;
        }

        /// <summary>
        /// 获取策略持仓信息
        /// </summary>
        /// <returns></returns>
        internal List<RspStrategyHold> GetStrategyHolds(string combiNo)
        {
            // A null or empty number reads the aggregate of all combinations.
            if (string.IsNullOrEmpty(combiNo))
                combiNo = PlaceQryMgr.EmptyCombiNo;
            if (!_dictHold.ContainsKey(combiNo))
                _dictHold[combiNo] = new List<RspStrategyHold>();
            // Returns a copy so the caller's list does not grow as later rows arrive, though the
            // hold objects themselves are shared.
            return _dictHold[combiNo].ToList();
        }

        /// <summary>
        /// 请求策略信息
        /// </summary>
        internal void QueryStrategies(ReqStrategyInfo req, UserBase user, bool refreshHold, Action<List<RspStrategy>> callBack)
        {
            var tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            // The list is cleared before the API check, so with no trade API it stays empty and
            // callBack is never called.
            _list.Clear();
            if (tradeApi == null)
                return;
            tradeApi.QryStrategyInfo(req, (rsp, isEnd) =>
            {
                // Skips an error row, a row without CombiNo, and a row whose name and number match a
                // row already held, so a repeated server row does not add or re-query a strategy.
                if (rsp.ErrorNo == 0 && rsp.CombiNo != null && _list.Count(s => s.CombiName == rsp.CombiName && s.CombiNo == rsp.CombiNo) <= 0)
                {
                    _list.Add(rsp);
                    if (refreshHold)
                    {
                        if (rsp.CombiNo != null) _dictEnd[rsp.CombiNo] = false;
                        QueryStrategyHolds(new ReqQryField { CombiNo = rsp.CombiNo, TraderId = rsp.TraderId }, user);
                    }
                }
                if (isEnd)
                {
                    callBack(_list);
                }
            });
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="req"></param>
        internal void RefreshStrategies(ReqQryField req, UserBase user)
        {
            _list.Clear();
            // The list is replaced with the one cached at login, or with a new empty list; the old
            // instance handed out earlier was emptied just before.
            _list = UserLoginMgr.GetInstance().GetStrategyList() ?? new List<RspStrategy>();
            foreach (var rsp in _list)
            {
                if (rsp.CombiNo != null)
                {
                    _dictEnd[rsp.CombiNo] = false;
                    QueryStrategyHolds(new ReqQryField { CombiNo = rsp.CombiNo, TraderId = rsp.TraderId }, user);
                }
            }
        }

        /// <summary>
        /// 请求策略持仓信息
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        internal void QueryStrategyHolds(ReqQryField req, UserBase user)
        {
            // Before the new query, the requested trader's holds for this combination are dropped
            // from its list and from the aggregate, and other traders' holds are kept. For
            // example, with holds for T1 and T2 and TraderId T1, only T2's remain; an empty
            // TraderId drops them all.
            if (_dictHold.ContainsKey(req.CombiNo))
            {
                var list = _dictHold[req.CombiNo].ToList();
                _dictHold[req.CombiNo].Clear();
                foreach (var hold in list)
                {
                    if (!string.IsNullOrEmpty(req.TraderId) && hold.TraderId != req.TraderId)
                    {
                        _dictHold[req.CombiNo].Add(hold);
                        continue;
                    }
                    _dictHold[PlaceQryMgr.EmptyCombiNo].Remove(hold);
                }
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.QryStrategyHold(req, (rsp, isEnd) =>
            {
                // An error row or a row without a combination number ends this combination's query
                // at once, so the publish is not held back waiting for it.
                if (rsp.ErrorNo != 0 || rsp.CombiNo == null)
                {
                    if (req.CombiNo != null) _dictEnd[req.CombiNo] = true;
                    RefreshViewModel();
                    return;
                }
                if (!_dictHold.ContainsKey(rsp.CombiNo))
                {
                    _dictHold[rsp.CombiNo] = new List<RspStrategyHold>();
                }
                if (!_dictHold.ContainsKey(PlaceQryMgr.EmptyCombiNo))
                {
                    _dictHold[PlaceQryMgr.EmptyCombiNo] = new List<RspStrategyHold>();
                }
                // A row matches an existing hold when trader, combination, stock code and hold
                // type are all equal.
                var holds = _dictHold[rsp.CombiNo].Where(curr => curr.TraderId == rsp.TraderId && curr.CombiNo == rsp.CombiNo &&
                                                                 curr.StockCode == rsp.StockCode && curr.CombiHoldType == rsp.CombiHoldType).ToList();
                if (holds.Count <= 0)
                {
                    // The same object goes into both lists, so the in-place update below also
                    // shows in the aggregate.
                    _dictHold[rsp.CombiNo].Add(rsp);
                    _dictHold[PlaceQryMgr.EmptyCombiNo].Add(rsp);
                }
                else
                {
                    var first = holds.FirstOrDefault();
                    if (first != null)
                    {
                        // Only amount, cost price and income are refreshed; all other fields keep
                        // their first values.
                        first.HoldAmount = rsp.HoldAmount;
                        first.CostPrice = rsp.CostPrice;
                        first.IncomeBalance = rsp.IncomeBalance;
                    }
                }
                if (isEnd)
                {
                    if (req.CombiNo != null) _dictEnd[req.CombiNo] = true;
                    RefreshViewModel();                //添加最后一条数据时刷新页面
                }
            });
        }

        /// <summary>
        /// 刷新页面数据
        /// </summary>
        /// <param name="combiNo"></param>
        private void RefreshViewModel(string combiNo = "")
        {
            var flag = true;
            if (string.IsNullOrEmpty(combiNo))
            {
                // With no combination given, every flag must be true. If A is done and B is
                // pending, nothing is published; B's last row then triggers the publish.
                foreach (var value in _dictEnd.Values)
                {
                    if (value) continue;
                    flag = false;
                    break;
                }
            }
            else
            {
                // A combination number that has no flag leaves flag true.
                if (_dictEnd.ContainsKey(combiNo))
                {
                    flag = _dictEnd[combiNo];
                }
            }

            if (!flag || !_dictHold.ContainsKey(PlaceQryMgr.EmptyCombiNo)) return;
            // Hands over the live aggregate list, not a copy.
            ClientService.GetInstance().OnStrategyHold(_dictHold[PlaceQryMgr.EmptyCombiNo]);
        }
    }
}
