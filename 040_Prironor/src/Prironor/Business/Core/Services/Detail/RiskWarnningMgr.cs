/*
 * A single shared instance keeps the latest risk warning for each key and passes each one to
 * ClientService on its own background thread. That thread reads from a blocking queue.
 * QueryRiskWarnning asks the trade API for a user's current warnings. Each reply is dispatched as
 * progress, and rows that have a risk id are queued. When the query ends or fails, the user is
 * marked as synced and any pushes held for that user are released. OnPushRisk holds real-time
 * pushes per user until that flag is true. A trade disconnect clears the flag, so pushes are held
 * again until the next query finishes.
 */
using Prironor.Api.TradeApi.Mgr;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Prironor.Business.Core.Services.Detail
{
    public class RiskWarnningMgr
    {
        /// <summary>
        /// Lazy with its default mode creates the instance once, even when the first calls come
        /// from several threads.
        /// </summary>
        private static Lazy<RiskWarnningMgr> instance = new Lazy<RiskWarnningMgr>(() => { return new RiskWarnningMgr(); });

        /// <summary>
        /// Guarded by locking on itself; the worker thread writes it and GetRiskWarnning copies it.
        /// </summary>
        private List<RspRiskWarnningInfo> riskWarnningList;

        /// <summary>
        /// True once the user's query has finished; a missing user counts as false.
        /// </summary>
        private ConcurrentDictionary<UserBase, bool> userRiskStatckSubFinishDic;
        /// <summary>
        /// Pushes that arrive before the user's query has finished, held in arrival order.
        /// </summary>
        private ConcurrentDictionary<UserBase, ConcurrentQueue<RspRiskWarnningInfo>> userRiskStatckSubDic;
        /// <summary>
        /// Unbounded queue read only by the worker thread, so items are forwarded in the order they
        /// were added.
        /// </summary>
        private BlockingCollection<RiskWorkItem> riskPushQueue;
        private Thread riskWarnningCacheWorkThread;

        /// <summary>
        /// GetInstance
        /// </summary>
        /// <returns></returns>
        public static RiskWarnningMgr GetInstance()
        {
            return instance.Value;
        }


        private RiskWarnningMgr()
        {
            userRiskStatckSubFinishDic = new ConcurrentDictionary<UserBase, bool>();
            userRiskStatckSubDic = new ConcurrentDictionary<UserBase, ConcurrentQueue<RspRiskWarnningInfo>>();
            riskPushQueue = new BlockingCollection<RiskWorkItem>();
            this.riskWarnningList = new List<RspRiskWarnningInfo>();
            UserLoginMgr.GetInstance().ApiConnectStatusChanged += userApiStatusChanged;
            // A background thread does not keep the process alive on its own.
            riskWarnningCacheWorkThread = new Thread(riskWarnningCacheWork)
            {
                IsBackground = true,
                Name = I18N.TradeI18N.riskWarnningCacheWorkThreadName
            };
            riskWarnningCacheWorkThread.Start();

        }

        /// <summary>
        /// GetRiskWarnning
        /// </summary>
        /// <returns></returns>
        public List<RspRiskWarnningInfo> GetRiskWarnning()
        {
            lock(riskWarnningList)
            {
                // Returns a copy of the list, so the caller can enumerate it without the lock; the
                // items in it are the same objects.
                return new List<RspRiskWarnningInfo>(riskWarnningList);
            }
        }


        internal void QueryRiskWarnning(ReqRiskWarnningInfo req, UserBase user)
        {
            //调用api请求风险预警信息查询
            var result = ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryRiskWarnningInfo(req, delegate (RspRiskWarnningInfo rsp, bool isEnd) 
            {
                // For codes other than 0 and -841701, the query is reported as finished with
                // ErrorNo 0 and the user counts as synced, so held pushes are not kept waiting.
                if (rsp.ErrorNo != 0 && rsp.ErrorNo != -841701)
                {        
                    Log.NLogger.LogSysInfo($"风控预警持仓查询:request=null,ErrorNo={rsp.ErrorNo},ErrorInfo={rsp.ErrorInfo}", "");
                    UserLoginMgr.GetInstance().DispatchResponse(Prironor.I18N.TradeI18N.riskWarnning, user,new ResponseInfo() 
                    {
                        ErrorNo = 0,
                        ErrorInfo="",
                        isFinish = true
                    }, false);
                    userRiskStatckSubFinishDic[user] = true;
                    drainHeldPushes(user);
                }
                else
                {
                    UserLoginMgr.GetInstance().DispatchResponse(Prironor.I18N.TradeI18N.riskWarnning, user, new ResponseInfo()
                    {
                        ErrorNo = rsp.ErrorNo,
                        ErrorInfo = rsp.ErrorInfo,
                        isFinish = isEnd
                    }, false);
                    // Only rows that carry a FutuRiskId are stored. Other rows only report
                    // progress.
                    if (!string.IsNullOrWhiteSpace(rsp.FutuRiskId))
                    {
                        riskPushQueue.TryAdd(new RiskWorkItem()
                        {
                            Kind = WorkKind.Query,
                            Info = rsp
                        });
                    }
                    // The flag is set before draining, so pushes that arrive from now on go
                    // straight to the work queue.
                    if (isEnd)
                    {
                        userRiskStatckSubFinishDic[user] = true;
                        drainHeldPushes(user);
                    }
                }
            });
            //error  badrequest Form Result
            if (result == -841701)
            {               
                UserLoginMgr.GetInstance().DispatchResponse(Prironor.I18N.TradeI18N.riskWarnning, user, new ResponseInfo()
                {
                    ErrorNo = 0,
                    ErrorInfo = "",
                    isFinish = true
                }, false);

                userRiskStatckSubFinishDic[user] = true;
                drainHeldPushes(user);
            }
        }

        /// <summary>
        /// Released pushes are queued as Query items, so they are forwarded with isNew false.
        /// </summary>
        private void drainHeldPushes(UserBase user)
        {
            if (userRiskStatckSubDic.TryGetValue(user, out ConcurrentQueue<RspRiskWarnningInfo> ccList))
            {
                while (ccList.TryDequeue(out RspRiskWarnningInfo rspRiskWarnningInfo))
                {
                    riskPushQueue.TryAdd(new RiskWorkItem() { Kind = WorkKind.Query, Info = rspRiskWarnningInfo });
                }
            }
        }

        internal void OnPushRisk(UserBase user, PushRiskRtn rtnInfo)
        {
            var rspInfo = new RspRiskWarnningInfo();
            rspInfo.TraderAccount = rtnInfo.TraderAccount;
            rspInfo.ExchangeType = rtnInfo.ExchangeType;
            rspInfo.FutuCode = rtnInfo.FutuCode;
            rspInfo.FutucodeType = rtnInfo.FutucodeType;
            rspInfo.FutuRiskId = rtnInfo.FutuRiskId;
            rspInfo.FutuRiskFlag = rtnInfo.FutuRiskFlag;
            rspInfo.FutuRiskType = rtnInfo.FutuRiskType;
            rspInfo.FutuRiskContent = rtnInfo.FutuRiskContent;
            // Held until this user's query has completed.
            if (!this.UserRiskStatckFinishSub(user))
            {
                if (userRiskStatckSubDic.TryGetValue(user, out ConcurrentQueue<RspRiskWarnningInfo> list))
                {
                    list.Enqueue(rspInfo);
                }
                else
                {
                    list = new ConcurrentQueue<RspRiskWarnningInfo>();
                    list.Enqueue(rspInfo);
                    userRiskStatckSubDic.TryAdd(user, list);
                }
                return;
            }
            // Only pushes that arrive after the sync are sent with isNew true.
            riskPushQueue.Add(new RiskWorkItem() { Kind = WorkKind.Push, Info = rspInfo });
        }


        /// <summary>
        /// SendRiskWarnningInfo
        /// </summary>
        /// <param name="rspInfo"></param>
        /// <param name="isNew"></param>
        private void SendRiskWarnningInfo(RspRiskWarnningInfo rspInfo, bool isNew)
        {
            // Replaces any entry with the same RiskInfoKey and moves it to the end, so the list
            // holds one entry per key.
            var key = RspRiskWarnningInfoEx.RiskInfoKey(rspInfo);
            lock (riskWarnningList)
            {
                var rsp = riskWarnningList.FirstOrDefault(x => RspRiskWarnningInfoEx.RiskInfoKey(x) == key);
                if (rsp != null)
                {
                    riskWarnningList.Remove(rsp);
                }
                riskWarnningList.Add(rspInfo);
                Console.WriteLine(rspInfo.FutuRiskContent);
            }
            // Raised outside the lock, on the worker thread.
            ClientService.GetInstance().RaiseRiskWarnning(rspInfo, isNew);
        }

        private void userApiStatusChanged(ConnectStatus status)
        {
            // Only a Trade disconnect clears the flag. Reconnecting does not set it again; only a
            // finished query does.
            if (status.SysEffect == ConstDefine.SystemEffect.Trade && status.ApiStatus == ApiStatus.Disconnected)
            {
                userRiskStatckSubFinishDic[status.User] = false;
            }
        }

        private bool UserRiskStatckFinishSub(UserBase user)
        {
            //用户风险统计订阅初始化，未完成则缓存风险预警信息
            bool flag = false;
            if (userRiskStatckSubFinishDic.TryGetValue(user, out flag))
            {
                return flag;
            }
            return false;
        }

        private void riskWarnningCacheWork()
        {
            // Blocks while the queue is empty and handles one item at a time.
            foreach (var info in riskPushQueue.GetConsumingEnumerable())
            {
                SendRiskWarnningInfo(info.Info, info.Kind == WorkKind.Push);
            }

        }

    }
}
