/*
 * Keeps the quote-subscription side of ClientService. Two registries map subscribers to feeds:
 * snapshotSubscribers is keyed by snapshot objects and codeSubscribers by code strings, and each
 * holds an ordered list of QuoteSubscriber. For snapshot entries, the first subscriber starts the
 * HQServiceMgr feed and removing the last one stops it. Incoming data returns through
 * DispatchQuote and DispatchDepthMarketData, which deliver it in list order. Codes containing '&'
 * are split into legs with Util.SplitCombCode and handled alongside the whole code, while SSPP
 * codes also use PublicDataService's user-combination-contract calls.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using System.Collections.Generic;
using System;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Business.Core.Services.Detail;
using System.Collections.Concurrent;
using Prironor.DataModel.Hq.Request;
using System.Linq;
using Prironor.Log;
using Prironor.DataModel.TradeCalc;
using Prironor.Common.Extend;
using Prironor.Common;
using Prironor.Api.HQAPI.Services;

namespace Prironor.Business.Core.Services
{
    public partial class ClientService
    {
        /// <summary>
        /// Backing delegate for RtnLockFieldNotify, so handlers added through the event are the
        /// ones PushRtnLockField invokes.
        /// </summary>
        private Action<RspQryLockField> rtnLockHandlers;
        public event Action<RspQryLockField> RtnLockFieldNotify
        {
            add { rtnLockHandlers += value; }
            remove { rtnLockHandlers -= value; }
        }

        /// <summary>
        /// Pushes a lock-field response to every handler registered on RtnLockFieldNotify; with no
        /// handlers the null-conditional call does nothing.
        /// </summary>
        public void PushRtnLockField(RspQryLockField rsp)
        {
            rtnLockHandlers?.Invoke(rsp);
        }

        /// <summary>
        /// Returns -1 when the user is null or no trade API is found for that user, otherwise the
        /// integer the trade API returns for the request; responses reach cb with an isLast flag,
        /// and a null cb is tolerated.
        /// </summary>
        public int ReqQryExerciseAssign(ReqQryExerciseAssignField req, UserBase user, Action<RspQryExerciseAssignField, bool> cb = null)
        {
            if (user == null)
            {
                return -1;
            }

            var api = Prironor.Api.TradeApi.Mgr.ClientTradeApiMgr.GetIntance().TradeApi(user);
            // The lambda forwards each response as it arrives, so the caller's callback may be
            // invoked several times until isLast is true.
            var result = api?.ReqQryExerciseAssign(req, new Action<RspQryExerciseAssignField, bool>((rsp, isLast) =>
            {
                cb?.Invoke(rsp, isLast);
            }));

            if (result == null)
            {
                return -1;
            }

            return result.Value;
        }

        public event Action<RspQryExerciseAssignField> RspQryExerciseAssignFieldNotify
        {
            add { exerciseAssignHandlers += value; }
            remove { exerciseAssignHandlers -= value; }
        }

        public event Action<RspQryCoveredShortField> RspQryCoveredShortFieldNotify
        {
            add { coveredShortHandlers += value; }
            remove { coveredShortHandlers -= value; }
        }

        /// <summary>
        /// Same shape as ReqQryExerciseAssign: -1 for a null user or missing trade API, otherwise
        /// the API's result, with responses forwarded to the optional callback.
        /// </summary>
        public int ReqQryCoveredShort(ReqQryCoveredShortField req, UserBase user, Action<RspQryCoveredShortField, bool> cb = null)
        {
            if (user == null)
            {
                return -1;
            }

            var api = Prironor.Api.TradeApi.Mgr.ClientTradeApiMgr.GetIntance().TradeApi(user);
            var result = api?.ReqQryCoveredShort(req, new Action<RspQryCoveredShortField, bool>((rsp,isLast)=> {
                cb?.Invoke(rsp, isLast);
            }));

            if (result == null)
            {
                return -1;
            }

            return result.Value;
        }

        public RspQryHQSnapshot GetLastHQ(string Code, string ExchangeType)
        {
            return PublicDataService.GetInstance().GetLastHQ(Code, ExchangeType);
        }
        #region 行情服务

        /// <summary>
        /// 行情初始化
        /// </summary>
        public void InitHq(ServerConfig server)
        {
            UserLoginMgr.GetInstance().IniQuoteService(server);
        }

        public void ReqKLines(ReqKLinesStruct req, Action<object, bool> callback)
        {

        }

        /// <summary>
        /// Cancels the market-data feed for one code. SSPP codes with a cached snapshot are first
        /// removed from the user combination contract, and '&amp;' codes that split into more than
        /// one leg have each leg cancelled. The whole code is then cancelled in every case.
        /// </summary>
        private void StopHqSubscription(string ExchangeType="", string Code="")
        {
            // The business type is derived from the whole code and reused for every leg cancelled
            // below.
            var busi = PublicDataService.GetInstance().GetCodeType(Code, ExchangeType);
            if(ExchangeType == "SSPP")
            {
                var LastHq = GetLastHQ(Code, ExchangeType);
                if(LastHq != null)
                {
                    PublicDataService.GetInstance().ReqUnSubUserCombContract(LastHq);
                }
                
            }else if (Code.Contains("&") && ExchangeType != "SSPP")
            {
                var CodeArr = Util.SplitCombCode(Code);
                if (CodeArr.Count() > 1)
                {
                    for (var i = 0; i < CodeArr.Length; i++)
                    {
                        HQServiceMgr.GetInstance().ReqCancelHq(busi, ExchangeType, CodeArr[i]);
                    }
                }
            }

            HQServiceMgr.GetInstance().ReqCancelHq(busi, ExchangeType, Code);
        }

        /// <summary>
        /// 退订行情
        /// </summary>
        private void CancelHqList(List<RspQryHQSnapshot> codelst)
        {
            if (codelst == null || codelst.Count == 0)
            {
                return;
            }
            var busi = PublicDataService.GetInstance().GetCodeType(codelst[0].Code, codelst[0].ExchangeType);

            // Iteration runs over a copy, so the caller's list is only read here.
            var lst = new List<RspQryHQSnapshot>(codelst);

            foreach(var code in lst)
            {
                // Combination codes get an individual cancel before the grouped cancels below.
                if (code.Code?.Contains("&") == true)
                {
                    HQServiceMgr.GetInstance().ReqCancelHq(busi, code.ExchangeType, code.Code);
                }
            }

            // One batch cancel is sent per exchange type. For example, three entries on two
            // exchange types produce two batch calls.
            foreach (var item in lst.GroupBy(k => k.ExchangeType))
            {
                HQServiceMgr.GetInstance().ReqCancelHq(busi, item.ToList());
            }
        }

        /// <summary>
        /// Starts the feed for one code. An SSPP code with a cached snapshot is added to the user
        /// combination contract and nothing else happens; an SSPP code without one starts nothing.
        /// Other codes are queried and subscribed, and for '&amp;' codes with more than one leg
        /// each leg is handled first. For example, a code splitting into two legs produces three
        /// ReqQuoteQry/ReqSubHq pairs.
        /// </summary>
        private void StartHqSubscription(string ExchangeType = "", string Code = "")
        {
            var busi = PublicDataService.GetInstance().GetCodeType(Code, ExchangeType);
            if (ExchangeType == "SSPP")
            {
                var LastHq = GetLastHQ(Code, ExchangeType);
                if (LastHq != null)
                {
                    PublicDataService.GetInstance().ReqSubUserCombContract(LastHq);
                    return;
                }
            }
            else
            {
                if (Code.Contains("&"))
                {
                    var CodeArr = Util.SplitCombCode(Code);
                    if (CodeArr.Count() > 1)
                    {
                        for (var i = 0; i < CodeArr.Length; i++)
                        {
                            ReqQuoteQry(CodeArr[i], ExchangeType);
                            HQServiceMgr.GetInstance().ReqSubHq(busi, ExchangeType, CodeArr[i]);
                        }
                    }
                }

                ReqQuoteQry(Code, ExchangeType);
                HQServiceMgr.GetInstance().ReqSubHq(busi, ExchangeType, Code);
            }
        }

        /// <summary>
        /// 订阅行情
        /// </summary>
        private void SubscribeSnapshotList(List<RspQryHQSnapshot> codelst)
        {
            if (codelst == null || codelst.Count == 0)
            {
                return;
            }
            var busi = PublicDataService.GetInstance().GetCodeType(codelst[0].Code, codelst[0].ExchangeType);
            // The loop walks a copy because missing legs are appended to codelst itself, so the
            // caller's list grows; appended legs are not themselves queried with ReqQuoteQry.
            var reqList = new List<RspQryHQSnapshot>(codelst);
            foreach (var req in reqList)
            {
                if (req.Code?.Contains("&") == true)//订阅组合
                {
                    var CodeArr = Util.SplitCombCode(req.Code);
                    for (var i = 0; i < CodeArr.Length; i++)
                    {
                        // A leg is treated as already present when any entry has the same Code,
                        // whatever its exchange type.
                        if (codelst.Count(k => k.Code == CodeArr[i]) <= 0)
                        {
                            var hq = PublicDataService.GetInstance().GetLastHQ(CodeArr[i]);
                            // The leg quote comes from GetLastHQ and may be null, in which case the
                            // leg is not added to the batch.
                            if (hq != null)
                            {
                                codelst.Add(hq);
                            }
                        }
                    }
                }
                ReqQuoteQry(req.Code, req.ExchangeType);
            }

            // One subscription request covers the original entries plus any legs appended above.
            HQServiceMgr.GetInstance().ReqSubHq(busi, codelst);
        }

        /// <summary>
        /// 批量订阅行情
        /// </summary>
        public void ReqSubHqList(QuoteSubscriber suber, List<RspQryHQSnapshot> codelst, bool IsCover = false)
        {
            if (IsCover && snapshotSubscribers.Count > 0)
            {
                foreach (var key in snapshotSubscribers.Keys)
                {
                    if (snapshotSubscribers[key].Contains(suber))
                    {
                        // Removing the last subscriber drops the key entirely so a later
                        // subscription starts the feed again.
                        if (snapshotSubscribers[key].Count == 1)
                        {
                            List<QuoteSubscriber> subscribers = null;
                            snapshotSubscribers.TryRemove(key, out subscribers);
                            StopHqSubscription(key.ExchangeType, key.Code);
                        }
                        else
                        {
                            snapshotSubscribers[key].Remove(suber);
                        }
                    }
                }
            }

            foreach (var code in codelst)
            {
                if (!snapshotSubscribers.ContainsKey(code))
                {
                    snapshotSubscribers.TryAdd(code, new List<QuoteSubscriber>() { suber });
                    StartHqSubscription(code.ExchangeType, code.Code);
                }
                else if (!snapshotSubscribers[code].Contains(suber))
                {
                    // High-priority subscribers go to the front of the list, and DispatchQuote
                    // walks the list in order, so they receive each quote before the others.
                    if (suber.Priority == SubscribePriority.High)
                    {
                        snapshotSubscribers[code].Insert(0, suber);
                    }
                    else
                    {
                        snapshotSubscribers[code].Add(suber);
                    }
                }
            }
        }

        /// <summary>
        /// 快速订阅
        /// </summary>
        public void ReqFastSubHq(QuoteSubscriber suber, RspQryHQSnapshot code)
        {
            if (!codeSubscribers.ContainsKey(code.Code))
            {
                codeSubscribers.TryAdd(code.Code, new List<QuoteSubscriber>() { suber });
                var busi = PublicDataService.GetInstance().GetCodeType(code.Code, code.ExchangeType);
                ReqQuoteQry(code.Code, code.ExchangeType);
                HQServiceMgr.GetInstance().ReqSubHq(busi, code.ExchangeType, code.Code, true);
            }
            else
            {
                if (!codeSubscribers[code.Code].Contains(suber))
                {
                    codeSubscribers[code.Code].Add(suber);
                }
            }
        }
        /// <summary>
        /// 订阅行情（重要订阅方式）
        /// </summary>
        /// <param name="suber"></param>
        /// <param name="code"></param>
        public void ReqSubHq(QuoteSubscriber suber, RspQryHQSnapshot code)
        {
            // A null snapshot is logged and ignored rather than used as a key.
            if (code == null)
            {
                NLogger.LogSysInfo("订阅行情code==null", "");
                return;
            }
            // For a new key, only the feed is started and the method returns, so the subscriber
            // waits for the first pushed quote.
            if (!snapshotSubscribers.ContainsKey(code))
            {
                snapshotSubscribers.TryAdd(code, new List<QuoteSubscriber>() { suber });
                StartHqSubscription(code.ExchangeType, code.Code);
                return;
            }
            else
            {
                if (!snapshotSubscribers[code].Contains(suber))
                {
                    if (suber.Priority == SubscribePriority.High)
                    {
                        snapshotSubscribers[code].Insert(0, suber);
                    }
                    else
                    {
                        snapshotSubscribers[code].Add(suber);
                    }

                }
            }

            // For a key that already has subscribers, the cached last snapshot is dispatched at
            // once with isSubOnly false. This reaches every subscriber on the key and the global
            // handlers, not only the one just added, and happens even if the subscriber was
            // already listed.
            var lastHQ = PublicDataService.GetInstance().GetLastHQ(code.Code, code.ExchangeType);
            DispatchQuote(lastHQ, false);
        }

        /// <summary>
        /// 快速订阅
        /// </summary>
        public void ReqFastSubHq(QuoteSubscriber suber, string code, string exchange = "")
        {
            var hq = PublicDataService.GetInstance().GetLastHQ(code, exchange);
            if (hq != null)
            {
                ReqFastSubHq(suber, hq);
            }
            else
            {
                NLogger.LogSysError("订阅行情code未找到" + code + "最近一个行情", "");
            }
        }
        /// <summary>
        /// 订阅行情
        /// </summary>
        public void ReqSubHq(QuoteSubscriber suber, string code, string exchange = "")
        {
            // The string form needs a cached snapshot to build the key; without one, the request
            // is only logged.
            var hq = PublicDataService.GetInstance().GetLastHQ(code, exchange);
            if (hq != null)
            {
                ReqSubHq(suber, hq);
            }
            else
            {
                NLogger.LogSysError("订阅行情code未找到" + code + "最近一个行情", "");
            }
        }

        /// <summary>
        /// 取消订阅行情
        /// </summary>
        /// <param name="suber"></param>
        /// <param name="code"></param>
        public void ReqCancelSubHq(QuoteSubscriber suber, RspQryHQSnapshot code)
        {
            // Removes one subscriber from a snapshot entry. The last subscriber leaving removes
            // the entry and stops the feed. An unknown code or a subscriber not on the list is
            // logged as an error and changes nothing.
            if (code == null)
            {
                NLogger.LogSysInfo("取消订阅行情code==null", "");
                return;
            }
            List<QuoteSubscriber> list;
            if (snapshotSubscribers.TryGetValue(code, out list))
            {
                if (list.Contains(suber))
                {
                    if (list.Count == 1)
                    {
                        snapshotSubscribers.TryRemove(code, out list);
                        StopHqSubscription(code.ExchangeType, code.Code);
                    }
                    else
                    {
                        list.Remove(suber);
                    }
                }
                else
                {
                    NLogger.LogSysError("取消订阅未找到行情发起人" + suber.Subscriber + "code.Code = " + code.Code, "");
                }
            }
            else
            {
                NLogger.LogSysError("行情代码" + code.Code + "取消订阅行情code未找到", "");
            }
        }


        /// <summary>
        /// 取消订阅行情
        /// </summary>
        public void ReqCancelSubHq(QuoteSubscriber suber, string code, string exchange = "")
        {
            var hq = PublicDataService.GetInstance().GetLastHQ(code, exchange);
            if (hq != null)
            {
                ReqCancelSubHq(suber, hq);
            }
        }

        /// <summary>
        /// 取消订阅行情
        /// </summary>
        /// <param name="suber"></param>
        /// <param name="codelst"></param>
        public void ReqCancelSubHqList(QuoteSubscriber suber, List<RspQryHQSnapshot> codelst)
        {
            // Walks every key in the registry and removes the subscriber wherever it appears,
            // stopping the feed for entries it held alone.
            foreach (var key in snapshotSubscribers.Keys)
            {
                if (snapshotSubscribers[key].Contains(suber))
                {
                    if (snapshotSubscribers[key].Count == 1)
                    {
                        var subscribers = snapshotSubscribers[key];
                        snapshotSubscribers.TryRemove(key, out subscribers);
                        StopHqSubscription(key.ExchangeType, key.Code);
                    }
                    else
                    {
                        snapshotSubscribers[key].Remove(suber);
                    }
                }
            }
        }

        /// <summary>
        /// 请求快照
        /// </summary>
        public void ReqTickSnapshot(string Code, string HqTypeCode, uint Data = 0, uint StartMin = 0, uint EndMin = 0)
        {

        }

        /// <summary>
        /// 外部注册行情
        /// </summary>
        /// <param name="hqReceived"></param>
        public void RegisterHq(Action<RspQryHQSnapshot, bool> hqReceived)
        {
            this.RspQryHQSnapshotNotify += hqReceived;
        }

        public event Action<RspQryHQSnapshot, bool> RspQryHQSnapshotNotify
        {
            add { hqSnapshotDelegate += value; }
            remove { hqSnapshotDelegate -= value; }
        }
        #endregion

        /// <summary>
        /// Delivers a snapshot to the subscribers of its key, each getting QuoteReceived and then
        /// QuotePushReceived. The global snapshot handlers run afterwards even when no subscriber
        /// holds the key. A null snapshot is logged instead.
        /// </summary>
        internal void DispatchQuote(RspQryHQSnapshot hq, bool isSubOnly)
        {
            if (hq != null)
            {
                if (snapshotSubscribers.ContainsKey(hq))
                {
                    // ToList copies the subscriber list so handlers that subscribe or cancel
                    // during delivery do not change the list being walked.
                    foreach (var s in snapshotSubscribers[hq].ToList())
                    {
                        s.QuoteReceived?.Invoke(hq);
                        s.QuotePushReceived?.Invoke(hq, isSubOnly);
                    }
                }
                this.hqSnapshotDelegate?.Invoke(hq, isSubOnly);
            }
            else
            {
                NLogger.LogSysError("ProcessHqRcv但行情为null", "");
            }
        }
        /// <summary>
        /// Depth data is routed by InstrumentID to the code-string registry filled by ReqFastSubHq,
        /// iterating over a copy as in DispatchQuote.
        /// </summary>
        internal void DispatchDepthMarketData(CalcDepthMarketData callbackData)
        {
            if (codeSubscribers.ContainsKey(callbackData.InstrumentID))
            {
                foreach (var s in codeSubscribers[callbackData.InstrumentID].ToList())
                {
                    s.OnRtnCalcDepthMarketDataNotify?.Invoke(callbackData);
                }
            }
        }

        /// <summary>
        /// Hands the business type, futures code type and quote code to FundsService so funds are
        /// recalculated for that code.
        /// </summary>
        internal void ForwardToFundsService(BusiType BusiType, string FutCodeType, string HqCode)
        {
            FundsService.GetInstance().CalcFundsByBusiType(BusiType, FutCodeType, HqCode);
        }



    }



}
