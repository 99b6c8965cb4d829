/*
 * Keeps a process-wide set of market-quote connections, one per business type, plus a separate
 * history-quote connection that lookups fall back to last. Callers create connections with InitHq,
 * InitExtHqService or InitHisHqService; until then lookups can return null and requests are
 * skipped. Subscriptions are counted per code, and each connection's subscribed exchange/code
 * pairs are cached so they can be sent again after a connect or heartbeat callback. Incoming
 * snapshots are routed by code: fast codes are raised at once through OnFastDepthMarketData, while
 * normal codes pass through the filter worker, which raises OnRtnDepthMarketData through
 * PushDepthMarketData.
 */
using Prironor.Api.HQAPI.Api;
using Prironor.Api.HQAPI.Extend;
using Prironor.Api.HQAPI.Handlers;
using Prironor.Api.HQAPI.Impl;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prironor.Common.Extend;

namespace Prironor.Api.HQAPI.Services
{
	public partial class HQServiceMgr
	{        
        /// <summary>
        /// Raised only for codes in the normal map, after the filter worker has passed the snapshot
        /// on.
        /// </summary>
        public event Action<RspQryHQSnapshot> OnRtnDepthMarketData;
        /// <summary>
        /// Raised on the feed callback itself, with no filtering, for codes subscribed with bFast
        /// set.
        /// </summary>
        public event Action<RspQryHQSnapshot> OnFastDepthMarketData;

        //行情复活事件
        public event Action<Object, string> QuoteBreakRecovered;

        /// <summary>
        /// Created eagerly with the type, so every GetInstance call returns this one object and its
        /// shared maps.
        /// </summary>
        private static HQServiceMgr instance = new HQServiceMgr();

        /// <summary>
        /// Registered connections by business type; connections made by InitHisHqService are not
        /// stored here.
        /// </summary>
        private ConcurrentDictionary<BusiType, QuoteApi> apiDic = new ConcurrentDictionary<BusiType, QuoteApi>();

        /// <summary>
        /// Last-resort fallback for GetQuoteApi; stays null until InitHisHqService succeeds.
        /// </summary>
        private QuoteApi hisQuoteApi;

        /// <summary>
        /// Counts subscriptions per code only, so the same code on two exchanges shares one count.
        /// </summary>
        private RefCounterMgr codeCounter = new RefCounterMgr();
        /// <summary>
        /// Per connection, the distinct exchange/code pairs currently subscribed; each list is
        /// locked while read or changed and is replayed by ResubSuboriptionCode.
        /// </summary>
        private ConcurrentDictionary<QuoteApi, List<ReqHQData>> cacheHQreqDataDic =
                                    new ConcurrentDictionary<QuoteApi, List<ReqHQData>>();

        /// <summary>
        /// Code to exchange for codes whose snapshots skip the filter; TryAdd keeps the first
        /// exchange seen for a code.
        /// </summary>
        private ConcurrentDictionary<string, string> fastCodeDic = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Code to exchange for codes whose snapshots go through filterWork.
        /// </summary>
        private ConcurrentDictionary<string, string> normaleCodeDic = new ConcurrentDictionary<string, string>();

        private FilterQuoteWork filterWork;

        private object loginLocker = new object();

        private HQServiceMgr()
        {
            // The filter settings are read once here, so later config changes do not reach the
            // worker.
            filterWork = new FilterQuoteWork(Common.Config.ConfigManager.GetInstance().SystemConfig.FilterMarketData,
                Common.Config.ConfigManager.GetInstance().SystemConfig.Tolerance);
            // Links the filter's output to OnRtnDepthMarketData, closing the normal-code path that
            // starts in OnRtnDepthMarketData2.
            filterWork.QuoteSnapshotEvent += PushDepthMarketData;
        }

        public static HQServiceMgr GetInstance()
        {
            return instance;
        }

        public QuoteApi InitHq(BusiType type, UserBase user, ServerConfig server)
        {
            QuoteApi returnVal = null;
            // An existing connection for the type is returned unchanged, even if user or server
            // differ from the first call.
            if (apiDic.ContainsKey(type))
            {
                returnVal = apiDic[type];
                return apiDic[type];
            }
            returnVal = LockInit(type, user, server);
            if (returnVal != null)
            {
                // A null result is not stored, so a later call for the same type tries to build it
                // again.
                apiDic.TryAdd(type, returnVal);
            }
            return returnVal;
        }

        /// <summary>
        /// Picks the implementation from the server's system type; any type not listed, including
        /// Alnonex, falls through to the HS implementation, which is the only one given the user.
        /// RM chooses between two implementations by an exact "2.0" version string.
        /// </summary>
        private QuoteApi LockInit(BusiType type, UserBase user, ServerConfig server)
        {
            QuoteApi api = null;
            if (apiDic.ContainsKey(type))
            {
                return apiDic[type];
            }
            if (server.SysType == SystemType.TDF)
            {
                api = new QuoteApiQUABERIXImpl(server);
            }
            else if (server.SysType == SystemType.SysUfxSecu)
            {
                api = new QuoteApiUfxSecuImpl(server);
            } else if (server.SysType == SystemType.MidRisk)
            {
                if (server.Version == "2.0")
                {
                    api = new QuoteApiRM2Impl(server);
                }
                else
                {
                    api = new QuoteApiRMImpl(server);
                }
            }
            else
            {
                api = new QuoteApiHSInsImpl(user, server);
            }

            // These three handlers connect the connection's callbacks to the logging and routing
            // methods below.
            api.OnRspDepthMarketDataCancel += OnRspUnSubscribeMarketData;
            api.OnRspDepthMarketDataSubscribe += OnRspSubscribeMarketData;
            api.OnRtnDepthMarketData += OnRtnDepthMarketData2;

            //行情连接回调
            api.OnConnected -= Hqapi_OnConnected;
            // Removing each handler before adding it leaves it attached once on this connection.
            api.OnConnected += Hqapi_OnConnected;

            api.OnDisconnected -= Hqapi_OnDisconnected;
            api.OnDisconnected += Hqapi_OnDisconnected;

            api.OnHeartCalled -= Hqapi_OnHeartCalled;
            api.OnHeartCalled += Hqapi_OnHeartCalled;

            return api;
        }

        /// <summary>
        /// Looks up the exact type first, then the BusiFutu connection, then the history
        /// connection, which may be null.
        /// </summary>
        public QuoteApi GetQuoteApi(BusiType tp)
        {
            if (apiDic.ContainsKey(tp))
            {
                return apiDic[tp];
            }

            if (apiDic.ContainsKey(BusiType.BusiFutu))
            {
                return apiDic[BusiType.BusiFutu];
            }

            return hisQuoteApi;
        }


        /// <summary>
        /// Same lookup as GetQuoteApi but without the history fallback, so callers can tell when no
        /// registered connection serves the type.
        /// </summary>
        public QuoteApi GetQuoteApiNullrable(BusiType tp)
        {
            if (apiDic.ContainsKey(tp))
            {
                return apiDic[tp];
            }

            if (apiDic.ContainsKey(BusiType.BusiFutu))
            {
                return apiDic[BusiType.BusiFutu];
            }

            return null;
        }


        /// <summary>
        /// Removes the exact type's connection, or, if that type is absent, the BusiFutu one, which
        /// mirrors the lookup fallback.
        /// </summary>
        public void ReleaseApi(BusiType tp)
        {
            if (apiDic.ContainsKey(tp))
            {
                QuoteApi t = null;
                if (apiDic.TryRemove(tp, out t))
                {
                    // Release runs on a background task so the caller is not held up; the entry is
                    // already gone from the map.
                    Task.Factory.StartNew(() =>
                    {
                        if (t != null)
                        {
                            t.Release();
                            t = null;
                        }
                    });
                }
            }
            else if (apiDic.ContainsKey(BusiType.BusiFutu))
            {
                QuoteApi t = null;
                if (apiDic.TryRemove(BusiType.BusiFutu, out t))
                {
                    Task.Factory.StartNew(() =>
                    {
                        if (t != null)
                        {
                            t.Release();
                            t = null;
                        }
                    });
                }
            }
        }

        public void ReleaseApi()
        {
            // Values are copied before Clear below, so the background task still releases every
            // connection that was registered.
            List<QuoteApi> hqs = apiDic.Values.ToList();
            Task.Factory.StartNew(() =>
            {
                foreach (QuoteApi t in hqs)
                {
                    // Each Release is caught separately, so one failing connection does not stop
                    // the others from being released.
                    try
                    {
                        t.Release();
                    }
                    catch (Exception e)
                    {
                        NLogger.LogSysError(e, "");
                    }
                }
            });

            apiDic.Clear();
        }

        public void InitHisHqService() 
        {
            // Only the first configured history server is used; if the list is empty, the index
            // below throws inside the try and is logged as fatal.
            var hisQuoteSer = Common.Config.ConfigManager.GetInstance().ServerXmlConfig.HisQuoteServer.ToList();
            try
            {
                // Built through LockInit, not InitHq, so the connection is kept in hisQuoteApi
                // rather than the type map.
                hisQuoteApi = LockInit(hisQuoteSer[0].SysType.SystemType2BusiType(), null, hisQuoteSer[0]);
            }
            catch (Exception ex)
            {
                NLogger.LogSysFatal(ex, "初始化行情失败");
            }
        }

        public void InitExtHqService(ServerConfig cfg)
        {
            try
            {
                // The business type comes from the server's system type; if one is already
                // registered for it, that connection is kept.
                InitHq(cfg.SysType.SystemType2BusiType(), null, cfg);
            }
            catch (Exception ex)
            {
                NLogger.LogSysFatal(ex, "初始化外挂行情服务器失败");
            }
        }


        public List<ReqHQData> GetSubscribedContracted(Object api)
        {
            // A non-QuoteApi argument becomes null here, and ConcurrentDictionary throws on a null
            // key.
            QuoteApi obj = api as QuoteApi;
            List<ReqHQData> itemlst = null;
            if (cacheHQreqDataDic.TryGetValue(obj, out itemlst))
            {
                // Returns a copy so callers can iterate while subscriptions change.
                return new List<ReqHQData>(itemlst);
            }
            return new List<ReqHQData>();
        } 
    
        private void Hqapi_OnConnected(ConnectStatus status)
        {
            // 开始登录                  
            Task.Factory.StartNew(() =>
            {
                this.LoginQuote(status.User);

                QuoteApi api = status.api as QuoteApi;

                ResubSuboriptionCode(api);

                if (QuoteBreakRecovered != null)
                {
                    QuoteBreakRecovered(status.api, status.Message);
                }
            });
        }

        private void Hqapi_OnDisconnected(ConnectStatus status)
        {
        }

        /// <summary>
        /// Unlike the connect path, this runs on the callback thread and does not log in first.
        /// </summary>
        private void Hqapi_OnHeartCalled(ConnectStatus status)
        {
            QuoteApi err = status.api as QuoteApi;
            if (err == null)
                return;

            // Each heartbeat resends every cached pair for this connection before the recovered
            // event is raised.
            ResubSuboriptionCode(err);

            if (QuoteBreakRecovered != null)
            {
                QuoteBreakRecovered(status.api, status.Message);
            }
        }

        /// <summary>
        /// Only logs the cancel result; nothing in the maps or cache changes here.
        /// </summary>
        private void OnRspUnSubscribeMarketData(RspInfoField arg1, bool arg2)
        {
            NLogger.LogSysInfo(string.Concat("取消行情订阅回调 ",
                "[错误代码:", arg1.ErrorNo, "] ",
                "[错误信息:", arg1.ErrorInfo ?? "", "] ",
                "[市场ID:", arg1.ExchangeID ?? "", "] ",
                "[代码:", arg1.InstrumentID ?? "", "] "), "");
        }

        /// <summary>
        /// Only logs the subscribe result; a failure is not removed from the cache or counter.
        /// </summary>
        private void OnRspSubscribeMarketData(RspInfoField arg1, bool arg2)
        {
            NLogger.LogSysInfo(string.Concat("行情订阅请求回调 ",
                "[错误代码:", arg1.ErrorNo, "] ",
                "[错误信息:", arg1.ErrorInfo ?? "", "] ",
                "[市场ID:", arg1.ExchangeID ?? "", "] ",
                "[代码:", arg1.InstrumentID ?? "", "] "), "");
        }

        private void OnRtnDepthMarketData2(RspQryHQSnapshot obj)
        {
            // Snapshots with a blank code are dropped before routing.
            if (String.IsNullOrWhiteSpace(obj.Code))
            {
                return;
            }

            String res;

            // A code present in both maps is delivered on both paths; a code in neither is
            // dropped.
            if (fastCodeDic.TryGetValue(obj.Code, out res))
            {
                if (OnFastDepthMarketData != null)
                    OnFastDepthMarketData(obj);
            }

            if (normaleCodeDic.TryGetValue(obj.Code, out res))
            {
                // The worker decides which snapshots reach PushDepthMarketData, using the
                // configured filter and tolerance.
                filterWork.AddQuoteSnapshot(obj);
            }
        }

        public void PushDepthMarketData(RspQryHQSnapshot snapshot)
        {
            if (OnRtnDepthMarketData != null)
            {
                OnRtnDepthMarketData(snapshot);
            }
        }

        /// <summary>
        /// Returns -1 on blank input, a missing callback or no connection; otherwise it returns the
        /// connection's own result.
        /// </summary>
        public int QryCodeQuote(BusiType key, String exchtype, String code, Action<RspQryHQSnapshot> callbackAction)
        {
            if (String.IsNullOrWhiteSpace(exchtype) || String.IsNullOrWhiteSpace(code) || callbackAction == null)
            {
                return -1;
            }

            QuoteApi err = this.GetQuoteApi(key);
            if (err != null)
            {
                return err.QryCodeQuote(new ReqDepthMarketDataField() { ExchangeID = exchtype, InstrumentID = code }, callbackAction);
            }
            return -1;
        }

        public void ReqSubHq(BusiType key, String exchtype, String code, bool bFast = false)
        {
            QuoteApi err = null;

            if (String.IsNullOrWhiteSpace(exchtype) || String.IsNullOrWhiteSpace(code))
            {
                NLogger.LogSysWarn(String.Format("参数为空不推送行情,市场代码[{0}],合约代码[{1}]", exchtype ?? "", code ?? ""), "");
                return;
            }
            
            //计数
            codeCounter.Increment(code);

            err = this.GetQuoteApi(key);

            if (err == null)
            {
                return;
            }

            // Caching happens before the request is sent, so a reconnect resends this pair even if
            // the first subscribe failed.
            cacheSubscriedCode(err, exchtype, code);

            // bFast picks the delivery path; the matching ReqCancelHq must pass the same flag, or
            // the code stays in the other map.
            if (bFast)
            {
                fastCodeDic.TryAdd(code, exchtype);
            }
            else
            {
                normaleCodeDic.TryAdd(code, exchtype);
            }

            //发起订阅请求！
            ReqDepthMarketDataField subscReq = new ReqDepthMarketDataField();
            subscReq.ExchangeID = exchtype;
            subscReq.InstrumentID = code;

            List<ReqDepthMarketDataField> reqlst = new List<ReqDepthMarketDataField>();
            reqlst.Add(subscReq);

            if (err != null)
            {
                // Sent on every call, even when the code was already subscribed and its count was
                // above zero.
                err.ReqDepthMarketDataSubscribe(reqlst);
            }
        }


        public void ReqCancelHq(BusiType key, String exchtype, String code, bool bFast = false)
        {
            QuoteApi err = null;

            if (String.IsNullOrWhiteSpace(exchtype) || String.IsNullOrWhiteSpace(code))
            {
                return;
            }

            //计数
            bool needUnSub = codeCounter.Decrement(code);

            err = this.GetQuoteApi(key);

            //发起取消订阅请求！
            ReqDepthMarketDataField subscReq = new ReqDepthMarketDataField();
            subscReq.ExchangeID = exchtype;
            subscReq.InstrumentID = code;

            List<ReqDepthMarketDataField> reqlst = new List<ReqDepthMarketDataField>();
            if (needUnSub)
            {
                reqlst.Add(subscReq);
            }

            if (reqlst.Count > 0)
            {
                // err may be null here; removeUnSubcriedCode then returns at once and no cancel is
                // sent, but the map entry is still removed.
                removeUnSubcriedCode(err, exchtype, code);
                string res;
                if (bFast)
                {
                    fastCodeDic.TryRemove(code, out res);
                }
                else
                {
                    normaleCodeDic.TryRemove(code, out res);
                }

                if (err != null)
                {
                    err.ReqDepthMarketDataCancel(reqlst);
                }
            }
        }

        /// <summary>
        /// Like the single-code overload with bFast false, this one adds codes to the normal map,
        /// so snapshots for these codes go through the filter worker.
        /// </summary>
        public void ReqSubHq(BusiType key, List<RspQryHQSnapshot> reqlst)
        {
            // Every code is counted and cached, even a blank one; blank codes are only kept out of
            // the normal map.
            QuoteApi err = null;
            if (reqlst == null || reqlst.Count <= 0)
            {
                return;
            }

            err = this.GetQuoteApi(key);

            if (err == null)
            {
                return;
            }

            List<ReqDepthMarketDataField> reqlst2 = new List<ReqDepthMarketDataField>();
            foreach (var p in reqlst)
            {
                ReqDepthMarketDataField req = new ReqDepthMarketDataField();
                req.ExchangeID = p.ExchangeType;
                req.InstrumentID = p.Code;

                codeCounter.Increment(req.InstrumentID);
                reqlst2.Add(req);

                cacheSubscriedCode(err, p.ExchangeType, p.Code);

                if (!String.IsNullOrWhiteSpace(p.Code))
                {
                    normaleCodeDic.TryAdd(p.Code, p.ExchangeType);
                }
            }

            if (err != null)
            {
                err.ReqDepthMarketDataSubscribe(reqlst2);
            }
        }

        /// <summary>
        /// Codes whose Decrement returns false are left subscribed and are not added to the cancel
        /// list.
        /// </summary>
        public void ReqCancelHq(BusiType key, List<RspQryHQSnapshot> reqlst)
        {
            QuoteApi err = null;
            if (reqlst == null || reqlst.Count <= 0)
            {
                return;
            }

            err = this.GetQuoteApi(key);

            List<ReqDepthMarketDataField> reqlst2 = new List<ReqDepthMarketDataField>();
            foreach (var p in reqlst)
            {
                ReqDepthMarketDataField req = new ReqDepthMarketDataField();
                req.ExchangeID = p.ExchangeType;
                req.InstrumentID = p.Code;

                //移除计数
                bool needUnsub = codeCounter.Decrement(req.InstrumentID);

                if (needUnsub)
                {
                    reqlst2.Add(req);
                    removeUnSubcriedCode(err, p.ExchangeType, p.Code);
                    string res;
                    normaleCodeDic.TryRemove(p.Code, out res);
                }
            }

            // The cancel call is made even when the list is empty because no code reached removal.
            if (err != null)
            {
                err.ReqDepthMarketDataCancel(reqlst2);
            }
        }

        private void ResubSuboriptionCode(QuoteApi api)
        {
            if (api == null)
            {
                return;
            }

            List<ReqHQData> itemlst = null;
            cacheHQreqDataDic.TryGetValue(api, out itemlst);

            if (itemlst == null)
            {
                return;
            }
            
            List<ReqHQData> itemlst2;

            // Copies under the lock so the subscribe calls below run without holding it while
            // other threads change the list.
            lock (itemlst)
            {
                itemlst2 = new List<ReqHQData>(itemlst);
            }

            foreach (var p in itemlst2)
            {
                // Each cached pair is sent as its own one-item request.
                List<ReqDepthMarketDataField> rs = new List<ReqDepthMarketDataField>();
                ReqDepthMarketDataField req = new ReqDepthMarketDataField();
                req.ExchangeID = p.ExchangeID;
                req.InstrumentID = p.InstrumentID;
                rs.Add(req);
                NLogger.LogSysInfo(string.Format("[登录回调]【{0}】【{1}】【{2}】订阅行情", p.BusiType, p.ExchangeID, p.InstrumentID), "");

                if (api != null)
                {
                    api.ReqDepthMarketDataSubscribe(rs);
                }
            };
        }

        private void cacheSubscriedCode(QuoteApi api, String exchangeId, String instrumentId)
        {

            // GetOrAdd hands every thread the one list stored for the connection, so no pair is
            // lost when two threads add the first pair at once.
            var itemlst = cacheHQreqDataDic.GetOrAdd(api, _ => new List<ReqHQData>());

            lock (itemlst)
            {
                // A pair matches only when both exchange and code are equal, so each pair is
                // stored at most once per connection.
                var p = from t in itemlst
                        where t.ExchangeID == exchangeId && t.InstrumentID == instrumentId
                        select t;

                if (p.FirstOrDefault() == null)
                {
                    itemlst.Add(new ReqHQData() { ExchangeID = exchangeId, InstrumentID = instrumentId });
                }
            }
        }

        private void removeUnSubcriedCode(QuoteApi api, String exchangeId, String instrumentId)
        {
            if (api == null)
            {
                return;
            }
            List<ReqHQData> itemlst = null;
            
            // A connection with no cached list is ignored; the list itself is kept even when it
            // becomes empty.
            if (cacheHQreqDataDic.TryGetValue(api, out itemlst))
            {
                lock (itemlst)
                {
                    var p = from t in itemlst
                            where t.ExchangeID == exchangeId && t.InstrumentID == instrumentId
                            select t;
                    var q = p.FirstOrDefault();
                    if (q != null)
                    {
                        // Removing the first match is enough, since cacheSubscriedCode never
                        // stores a pair twice.
                        itemlst.Remove(q);
                    }
                }
            }
        }
    }
}
