/*
 * Coordinates asynchronous market-data and account queries. Nested state objects under
 * ClientService carry a request's callback and per-leg progress. K-line and trend replies for
 * every leg of a user combination are gathered into a shared dictionary and passed to a registered
 * combine handler. The caller gets a result at most once, with an empty list on missing data or
 * timeout. CodeInfoInitCheck decides from the logged-in business type whether contract codes have
 * finished loading. CoreDataService is a singleton that keeps one fund and one position query task
 * per user, queues them, and retries them on a background loop until each succeeds or fails three
 * times.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Prironor.Api.HQAPI;
using Prironor.Api.HQAPI.Services;
using Prironor.Api.TradeApi;
using Prironor.Api.CmdApi;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.KLines;
using Prironor.DataModel.Request;
using Prironor.Log;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.DataModel;
using System.Windows;
using QueryTasks;
using FundQueries;
using HoldQueries;

namespace Prironor.Business.Core.Services {
    /// <summary>
    /// 客户端路由
    /// </summary>
    public partial class ClientService 
    {
		/// <summary>
		/// Holds the caller's K-line callback and request; Deliver forwards a list to the callback
		/// and does nothing when none is set.
		/// </summary>
		private sealed class KLineQueryState {
			public Action<List<KLineData>> callBack;
			public ReqKLineField req;
			public ClientService Owner;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal void Deliver(List<KLineData> klines) { if(callBack != null) callBack(klines); }
		}
/// <summary>
/// Per-leg K-line reply handler. Parent reaches the shared batch state, whose Owner leads to the
/// request's callback and code, and from there to the client's combine handlers.
/// </summary>
private sealed class KLineLegState2 {
			public int legStartTick;
			public ReqKLineField legreq;
			public ClientService.KLineLegState Parent;

			/// <summary>
			/// A non-empty reply is stored under the leg's contract and the batch counter grows; an
			/// empty or null reply sends the caller one empty list, guarded by _isCallBack. Once
			/// the counter equals the leg count, the combine handler runs with the lazily cached
			/// OnKLinesReceived delegate, and a run over 2 s sends an empty list. If legs are still
			/// missing more than 5 s after this leg was requested, the caller gets an empty list.
			/// Timeouts are only checked when a reply arrives.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal void OnKLinesReceived(List<KLineData> klines) { if(klines != null&&klines.Count>0) { Parent.Owner.klineDic.TryAdd(Parent.Leg.Contract,klines); Parent.Owner.alreadyCount++; } else if(!Parent.Owner._isCallBack) { Parent.Owner.Owner.callBack?.Invoke(new List<KLineData>()); Parent.Owner._isCallBack=true; } if(Parent.Owner.alreadyCount==Parent.Owner.userLegs.Count) {int startTick=Environment.TickCount; Parent.Owner.Owner.Owner.calcUserCombKLinesHandlers?.Invoke(Parent.Owner.model,Parent.Owner.klineDic,Parent.Owner.Callback??(Parent.Owner.Callback=new Action<List<KLineData>>(Parent.Owner.OnKLinesReceived)));if(Environment.TickCount-startTick>2*1000 &&!Parent.Owner._isCallBack) {NLogger.LogSysError(Parent.Owner.Owner.req.Code+Environment.NewLine,"");Parent.Owner.Owner.callBack?.Invoke(new List<KLineData>());Parent.Owner._isCallBack=true; return;}}else if(Environment.TickCount-legStartTick>5*1000&&!Parent.Owner._isCallBack) {NLogger.LogSysError(Parent.Owner.Owner.req.Code+Environment.NewLine+legreq.Code,""); Parent.Owner.Owner.callBack?.Invoke(new List<KLineData>()); Parent.Owner._isCallBack=true;}}
		}
/// <summary>
/// Shared state for one trend batch: replies keyed by leg contract, the legs and combination model,
/// the original request, and the once-only flag every leg handler checks before answering the
/// caller.
/// </summary>
private sealed class TrendBatchState {
			public ConcurrentDictionary<string,List<TrendData>> trendDic;
			public int alreadyCount;
			public bool _isCallBack;
			public List<UserCombLegModel> userLegs;
			public UserCombContractModel model;
			public ClientService.TrendQueryState RequestState;
				/// <summary>
				/// Created on first use by a leg handler and then reused, so every combine call for
				/// this batch passes the same delegate.
				/// </summary>
				public Action<List<TrendData>> CombinedCallback;

			/// <summary>
			/// Combined trends reach the caller only if no empty answer was sent earlier.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal void OnTrendsCombined(List<TrendData> combtrends) { if(!this._isCallBack) {this.RequestState.callBack?.Invoke(combtrends);} }
		}
/// <summary>
/// Pairs one leg with its batch; LegTrendRequest reaches the batch through it.
/// </summary>
private sealed class TrendLegState {
			public UserCombLegModel leg;
			public ClientService.TrendBatchState CombineState;
		}
/// <summary>
/// Holds the caller's trend callback, the request whose Code is logged on failure, and the client
/// whose combine handlers are invoked.
/// </summary>
private sealed class TrendQueryState {
			public Action<List<TrendData>> callBack;
			public ReqTrendField req;
			public ClientService Client;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal void DeliverTrends(List<TrendData> trends) { if(callBack != null) callBack(trends); }
		}
private sealed class LegTrendRequest {
			public int legStartTick;
			public ReqTrendField legreq;
			public ClientService.TrendLegState LegState;

			/// <summary>
			/// Same flow as the K-line leg handler, with two differences. Completion is counted by
			/// distinct contract keys in trendDic, so a repeated reply for one contract doesn't
			/// count twice. The missing-leg timeout is 1 s instead of 5 s. A combine call over 2 s
			/// still yields an empty list.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal void OnTrendsReceived(List<TrendData> trends) { if(trends != null && trends.Count>0) { this.LegState.CombineState.trendDic.TryAdd(this.LegState.leg.Contract, trends); this.LegState.CombineState.alreadyCount++; } else if(!this.LegState.CombineState._isCallBack) { this.LegState.CombineState.RequestState.callBack?.Invoke(new List<TrendData>()); this.LegState.CombineState._isCallBack = true; } if(this.LegState.CombineState.trendDic.Keys.Count == this.LegState.CombineState.userLegs.Count) { int startTick = Environment.TickCount; this.LegState.CombineState.RequestState.Client.calcUserCombTrendsHandlers?.Invoke(this.LegState.CombineState.model, this.LegState.CombineState.trendDic, this.LegState.CombineState.CombinedCallback ?? (this.LegState.CombineState.CombinedCallback=new Action<List<TrendData>>(this.LegState.CombineState.OnTrendsCombined))); if(Environment.TickCount-startTick>2*1000&&!this.LegState.CombineState._isCallBack) { NLogger.LogSysError(this.LegState.CombineState.RequestState.req.Code+Environment.NewLine,""); this.LegState.CombineState.RequestState.callBack?.Invoke(new List<TrendData>()); this.LegState.CombineState._isCallBack=true; return;} } else {if(Environment.TickCount-legStartTick>1*1000&&!this.LegState.CombineState._isCallBack){ NLogger.LogSysError(this.LegState.CombineState.RequestState.req.Code+Environment.NewLine+legreq.Code,""); this.LegState.CombineState.RequestState.callBack?.Invoke(new List<TrendData>()); this.LegState.CombineState._isCallBack=true;}}}
		}
private sealed class StrategyQueryState {
			public Action<List<RspStrategy>> callBack;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal void DeliverStrategies(List<RspStrategy> strategys) { callBack?.Invoke(strategys); }
		}
private sealed class QuoteReplyState {
			public int nRequestID;
			public ClientService Client;

			/// <summary>
			/// Forwards each trade reply to the insert handlers with the stored request id and a
			/// fixed true flag; isEnd is not passed on.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal void OnTradeReply(Prironor.DataModel.TradeCmd.TradeCmd rsp, bool isEnd)  { Client.tradeCmdInsertHandlers?.Invoke(rsp,nRequestID,true);}
		}
private sealed class QuoteReQueryState {
			public List<ReqHQData> needReQryQuote;
			public ClientService Client;

			/// <summary>
			/// Sends one quote query per entry, in list order, using its instrument and exchange
			/// ids.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal void RequeryQuotes() { for(int i=0;i<needReQryQuote.Count;i++) {Client.ReqQuoteQry(needReQryQuote[i].InstrumentID,needReQryQuote[i].ExchangeID);} }
		}
    }
}
namespace Prironor.Business.Core.Services
{
    public static class CodeInfoInitEx
    {
        /// <summary>
        /// Reports whether contract codes for the current login's business type have loaded;
        /// options on futures reuse the futures flag, and any unlisted type returns false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CodeInfoInitCheck(this CodeInfoInit info)
        {
            //检查状态
            if (UserLoginMgr.GetInstance().BusiType==BusiType.BusiFutu)
            {
                return info.IsFutuCodeFinish;
            }
            if (UserLoginMgr.GetInstance().BusiType == BusiType.BusiSecu)
            {
                return info.IsSecuCodeFinish;
            }
            if (UserLoginMgr.GetInstance().BusiType == BusiType.BusiSopt)
            {
                return info.IsSoptCodeFinish;
            }
            if (UserLoginMgr.GetInstance().BusiType == BusiType.BusiFopt)
            {
                return info.IsFutuCodeFinish;
            }
            if (UserLoginMgr.GetInstance().BusiType == BusiType.BusiGold)
            {
                return info.IsGoldCodeFinish;
            }

            // For PBox, each of four code sets must be finished only when users of that type
            // exist. A null user list also counts as existing, since null?.Count != 0 is true.
            // Example: futures users exist and futures codes aren't finished, so the result is
            // false even if securities are done.
            if (UserLoginMgr.GetInstance().BusiType == BusiType.BusiPBox)
            {
                if (UserLoginMgr.GetInstance().GetUsersByBusiTypeAndAccount(BusiType.BusiFutu, "")?.Count != 0 && !info.IsFutuCodeFinish)
                {
                    return false;
                }
                if (UserLoginMgr.GetInstance().GetUsersByBusiTypeAndAccount(BusiType.BusiSecu, "")?.Count != 0 && !info.IsSecuCodeFinish)
                {
                    return false;
                }
                if (UserLoginMgr.GetInstance().GetUsersByBusiTypeAndAccount(BusiType.BusiSopt, "")?.Count != 0 && !info.IsSoptCodeFinish)
                {
                    return false;
                }
                if (UserLoginMgr.GetInstance().GetUsersByBusiTypeAndAccount(BusiType.BusiGold, "")?.Count != 0 && !info.IsGoldCodeFinish)
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// The constructor creates the worker thread but doesn't start it, so ThreadStart must be
    /// called before queued tasks run.
    /// </summary>
    public class CoreDataService
    {
        private int indx_max = 3;
        private Thread _thread;
        private ConcurrentQueue<QueryTask> queue;
        private ConcurrentDictionary<UserBase, int> workingBusiTypeMap;
        /// <summary>
        /// Created eagerly with the type, so the login timer starts at that point.
        /// </summary>
        private static CoreDataService mCoreDataInstance = new CoreDataService();
        /// <summary>
        /// While true the worker loop keeps running; the finalizer sets it false so the loop
        /// returns at its next dequeue.
        /// </summary>
        private bool Flag_Stop
        {
            get;
            set;
        }
        public static CoreDataService GetCoreDataInstance()
        {
            return mCoreDataInstance;
        }

        /// <summary>
        /// Two-level cache of one task per user per query kind. Tasks are reused across
        /// QueueUserTasks calls, so a task already queued isn't queued twice.
        /// </summary>
        ConcurrentDictionary<UserBase, ConcurrentDictionary<QueryKind, QueryTask>> WokerDic;
        System.Threading.Timer timer;
        CoreDataService()
        {
            queue = new ConcurrentQueue<QueryTask>();
            workingBusiTypeMap = new ConcurrentDictionary<UserBase, int>();
            WokerDic = new ConcurrentDictionary<UserBase, ConcurrentDictionary<QueryKind, QueryTask>>();
            // The first login query fires 30 s after construction, then every 300 s, independent
            // of the worker thread.
            timer = new System.Threading.Timer((obj) =>
            {
                ClientService.GetInstance().QrySysLogin();
            }, null, 30 * 1000, 300 * 1000);
            Flag_Stop = true;
            _thread = new Thread(ProcessWork);
            HSUCF.WPF.Core.UcfContext.EventAggregator.Subscribe(this);
        }
        /// <summary>
        /// Stops the worker loop and disposes the timer; CloseThread has no body.
        /// </summary>
        ~CoreDataService()
        {
            Flag_Stop = false;
            CloseThread();
            timer.Dispose();
        }
        #region helper

        /// <summary>
        /// Looks up the user's inner map and creates both the map and the task on a miss.
        /// </summary>
        private QueryTask GetORCreatWorker(UserBase busiType, QueryKind type)
        {
            QueryTask res;
            ConcurrentDictionary<QueryKind, QueryTask> dic;
            if (WokerDic.TryGetValue(busiType, out dic))
            {
                if (dic.TryGetValue(type, out res))
                { return res; }
                res = CreateWorker(busiType, type);
                dic.TryAdd(type, res);
            }
            else
            {
                res = CreateWorker(busiType, type);
                dic = new ConcurrentDictionary<QueryKind, QueryTask>();
                dic.TryAdd(type, res);
                WokerDic.TryAdd(busiType, dic);
            }
            return res;
        }
        /// <summary>
        /// Only funds and positions have task types; other kinds yield null.
        /// </summary>
        private QueryTask CreateWorker(UserBase busiType, QueryKind type)
        {
            switch (type)
            {
                case QueryKind.资金数据: return new FundQueryTask(busiType);
                case QueryKind.持仓数据: return new HoldQueryTask(busiType);

            }
            return null;
        }
        #endregion helper

        public void CloseThread()
        {

        }
        public void ThreadStart()
        {
            try
            {
                // A newly created thread is Unstarted, so it passes this check; a thread that is
                // running or in WaitSleepJoin is left alone.
                if (_thread.ThreadState != System.Threading.ThreadState.Running && _thread.ThreadState != System.Threading.ThreadState.WaitSleepJoin)
                {
                    if (_thread == null)
                        _thread = new Thread(ProcessWork);
                    _thread.IsBackground = true;
                    _thread.Start();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs passes over the queue until Flag_Stop goes false.
        /// </summary>
        private void ProcessWork()
        {
            while (true)
            {
                QueryTask item;
                // The count snapshot bounds a pass, so tasks requeued during it wait for the next
                // one. If the snapshot is 0 but tasks arrive first, i never equals count. That
                // pass then runs until the queue empties, retrying failures 1 ms apart.
                int count = queue.Count;
                int i = 0;
                while (queue.TryDequeue(out item))
                {
                    // The stop flag is only checked after a dequeue, so with an empty queue the
                    // loop keeps sleeping.
                    if (!this.Flag_Stop)
                    {
                        return;
                    }
                    // A task returning false goes back to the tail. Example: with count 2, the
                    // fund task fails and the hold task succeeds. The pass ends after two
                    // dequeues, and the next pass, 1 s later, has count 1.
                    if (!item.TryExecute())
                    {
                        queue.Enqueue(item);
                    }
                    ++i;
                    if (i == count)
                    {
                        break;
                    }
                    Thread.Sleep(1);
                }
                // The 1 s gap between passes spaces out retries.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// 写队列
        /// </summary>
        internal void QueueUserTasks(UserBase busiType)
        {
            // Users marked for trade calculation get no fund or position queries.
            if (busiType.IsTradeCalc)
            {
                return;
            }
            try
            {
                // Positions are queued before funds, so within a pass the position query runs
                // first.
                QueueAct(busiType, QueryKind.持仓数据);
                QueueAct(busiType, QueryKind.资金数据);
            }
            catch (Exception ex)
            {
                NLogger.LogSysInfo(ex.Message);
            }

        }
        /// <summary>
        /// A completed task is reset and queued again. A pending one is only reset, which restarts
        /// its retry count without adding a second queue entry.
        /// </summary>
        private void QueueAct(UserBase busiType, QueryKind type)
        {
            var worker = GetORCreatWorker(busiType, type);
            if (worker.IsCompleted())
            {
                worker.Reset();

                queue.Enqueue(worker);
            }
            else
            {
                worker.Reset();
            }
        }
    }
}
namespace QueryTasks {
	/// <summary>
	/// 一个工作
	/// </summary>
	internal class QueryTask {
		protected int retryCount;
		protected bool isCompleted;
		private UserBase user;

		public UserBase GetUser()
		{
			return user;
		}

		public void SetUser(UserBase user)
		{
			this.user = user;
		}

		public void Reset()
		{
			isCompleted = false;
			retryCount = 0;
		}

		public bool IsCompleted()
		{
			return isCompleted;
		}

		/// <summary>
		/// Returning true marks the task done and the loop drops it; false puts it back on the
		/// queue.
		/// </summary>
		public virtual bool TryExecute()
		{
			return false;
		}

		/// <summary>
		/// Starts as completed so QueueAct enqueues a fresh task on its first call.
		/// </summary>
		public QueryTask() {
			this.isCompleted=true;
		}
	}
}
namespace FundQueries {
	/// <summary>
	/// 资金
	/// </summary>
	internal class FundQueryTask:QueryTasks.QueryTask {
		private ReqQryField request;

		public FundQueryTask(UserBase busiType) {
			SetUser(busiType);
			this.request = new ReqQryField { QueryMode = '1',RequestNum = 500 };
	
		}
		/// <summary>
		/// A nonzero result from QryFunds counts as a failure. Success, or the third failure since
		/// the last Reset, completes the task. Example: fail, fail, fail returns false, false,
		/// true.
		/// </summary>
		public override bool TryExecute()
		{
			bool flag = false;
			if (ClientService.GetInstance().QryFunds(request, GetUser()) != 0)
			{
				++retryCount;
				flag = retryCount == 3;
			}
			else
			{
				flag = true;
			}
			if (flag)
			{
				base.isCompleted = true;
			}
			return flag;
		}
	}
}
namespace HoldQueries {
	/// <summary>
	/// 持仓
	/// </summary>
	internal class HoldQueryTask : QueryTasks.QueryTask {
		private ReqQryField request;

		public HoldQueryTask(UserBase busiType) {
			SetUser(busiType);
			this.request = new ReqQryField { QueryMode = '1',RequestNum = 500 };
		}
		/// <summary>
		/// Works like the fund task but calls QryHold: it completes on success or on the third
		/// failure since Reset.
		/// </summary>
		public override bool TryExecute()
		{
			bool flag = false;

			if (ClientService.GetInstance().QryHold(request, GetUser()) != 0)
			{
				++retryCount;
				flag = retryCount == 3;
			}
			else
			{
				flag = true;
			}
			if (flag)
			{
				base.isCompleted = true;
			}
			return flag;
		}
	}
}
