/*
 * Runs a 300 ms timer that takes one ParamInfo work item off a concurrent queue per tick and puts
 * unfinished items back at the tail, so the queue keeps cycling. addRequest records each request
 * once under a key built from its business name and a user key, then queues it. RmRequest finds
 * that record for each response, counts it and marks it finished; once every record is finished it
 * queues an optional Ready notice and a final action. A notify action placed by WorkQueueInit
 * resends any unfinished request that has gone 15000 timestamp units without progress, unless the
 * request it depends on is still pending. The final action clears the records, runs FinishCallback
 * and resets the pool, and nothing is processed until Start is called.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
namespace Prironor.Business.Core.Services.Detail
{
    public class BasicDataPool
    {
        /// <summary>
        /// Gates all timer work: set by Start and cleared by Reset and the finalizer, so ticks
        /// while it is false leave the queue untouched.
        /// </summary>
        private bool _startFlag = false;
        private System.Timers.Timer _timer;
        /// <summary>
        /// Queue length captured at Start, which includes the notify item. It is passed as the
        /// second argument of every ProcessNotice call.
        /// </summary>
        private int _requesetCount = 0;
        /// <summary>
        /// 数据任务队列
        /// </summary>
        private ConcurrentQueue<ParamInfo> listRequest = new ConcurrentQueue<ParamInfo>();

        /// <summary>
        /// 请求记录
        /// </summary>
        private ConcurrentDictionary<string, ParamInfo> listRequestCount = new ConcurrentDictionary<string, ParamInfo>();

        /// <summary>
        /// Raised on the timer thread for Ready items and for Notice items that are working.
        /// </summary>
        public event Action<ParamInfo, int> ProcessNotice;

        /// <summary>
        /// Consulted once all recorded requests are finished; true adds a Ready item ahead of the
        /// final action.
        /// </summary>
        public Func<bool> PreviewCheck;

        /// <summary>
        /// Run by FinishReqAction and then cleared by Reset, so it must be set again before each
        /// run.
        /// </summary>
        public Action FinishCallback;

        public BasicDataPool()
        {
            //定时任务
            _timer = new System.Timers.Timer();
            // Each tick handles at most one item. With the notify item plus 3 requests queued,
            // each item comes round about every 4 × 300 = 1200 ms.
            _timer.Interval = 300;
            _timer.Elapsed += new System.Timers.ElapsedEventHandler(_timer_Elapsed);
            _timer.Start();
            // Seeds the queue with the notify action so it is already in place when Start is first
            // called.
            WorkQueueInit();
        }

        ~BasicDataPool()
        {
            _startFlag = false;
        }

        /// <summary>
        /// 定时过程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _timer_Elapsed(object sender, EventArgs e)
        {
            if (_startFlag)
            {
                ParamInfo param = null;
                if (listRequest.TryDequeue(out param))
                {
                    // Notice items are reported only after IsWorking is set, which ReqActionNotify
                    // does when it sends them. Ready items are reported every time they are
                    // dequeued.
                    if ((param.WorkType == WorkType.Notice && param.IsWorking) || param.WorkType == WorkType.Ready)
                    {
                        ProcessNotice?.Invoke(param, _requesetCount);
                    }
                    else if (param.WorkType == WorkType.Action)
                    {
                        param.ReqAction?.Invoke();
                    }
                    // Unfinished items go back to the tail. The Ready and final items are created
                    // with IsFinish true, so each runs once and is dropped.
                    if (!param.IsFinish)
                    {
                        listRequest.Enqueue(param);
                    }
                }
            }
        }

        /// <summary>
        /// Start
        /// </summary>
        public void Start()
        {
            // The timer is restarted because Reset stops it. The count is taken now, so addRequest
            // calls made before Start are included.
            _startFlag = true;
            _timer.Start();
            _requesetCount = listRequest.Count;
        }

        /// <summary>
        /// Reset
        /// </summary>
        public void Reset()
        {
            // The flag is cleared first so a tick already in progress skips its work. Then the
            // records and callback are dropped and the queue is rebuilt with only the notify item.
            _startFlag = false;
            _timer.Stop();
            listRequestCount.Clear();
            this.FinishCallback = null;
            WorkQueueInit();
        }

        /// <summary>
        /// WorkQueueInit
        /// </summary>
        public void WorkQueueInit()
        {
            ParamInfo obj;
            //清空list
            while (listRequest.TryDequeue(out obj)) ;
            // The notify item that drives timeouts and resends on each of its turns.
            listRequest.Enqueue(new ParamInfo() { ReqAction = ReqActionNotify, WorkType = WorkType.Action });

        }

        /// <summary>
        /// addRequest
        /// </summary>
        /// <param name="info"></param>
        /// <param name="user"></param>
        /// <param name="isOnly"></param>
        public void addRequest(ParamInfo info, UserBase user,bool isOnly=false)
        {
            string key;
            // With isOnly, every user of the same BusiType shares one record. RmRequest must be
            // called with the same isOnly value to find it.
            if (isOnly)
            {
                key = $"{info.BusiName}_{user.BusiType}";
            }
            else
            {
                key = $"{info.BusiName}_{user.GetUserKey()}";
            }
            // A repeated key is ignored, so the first ParamInfo stays the tracked one.
            if (!listRequestCount.ContainsKey(key))
            {
                //添加到字典
                if (!listRequestCount.TryAdd(key, info))
                {
                    // TryAdd fails if another thread added the key after the check. The item is
                    // still queued after the error is logged.
                    Log.NLogger.LogSysError("添加记录错误", "添加请求记录");
                }
                Log.NLogger.LogSysInfo($"添加到请求记录：{info.BusiName}_{info.UserKey}");
                listRequest.Enqueue(info);
            }
        }

        /// <summary>
        /// 请求记录
        /// </summary>
        /// <param name="mname"></param>
        /// <param name="user"></param>
        /// <param name="info"></param>
        public void RmRequest(string mname, UserBase user, ResponseInfo info, bool isOnly = false)
        {
            string key;
            if (isOnly)
            {
                key = $"{mname}_{user.BusiType}";
            }
            else
            {
                key = $"{mname}_{user.GetUserKey()}";
            }
            // Responses whose key has no record are ignored.
            if (listRequestCount.TryGetValue(key, out ParamInfo p))
            {
                if (p == null) return;
                p.Count++;
                // A final response with an error stores the error but leaves the record
                // unfinished, so the notify item can resend it once it times out.
                if (info.isFinish && info.ErrorNo != 0)
                {
                    p.ErrorNo = info.ErrorNo;
                    p.ErrorInfo = info.ErrorInfo;
                    Log.NLogger.LogSysError($"{p.ShowName}[{p.UserKey}]:ErrorNo={info.ErrorNo},ErrorInfo={info.ErrorInfo}");
                }
                if (info.isFinish && info.ErrorNo == 0)
                {
                    Log.NLogger.LogSysInfo($"回报完成：【{p.ShowName} 总数：{p.Count} 交易账户：{user.GetUserKey()}】");
                    p.IsFinish = true;
                    // Checks a snapshot of all records; only when none is unfinished are the
                    // closing items queued.
                    if (!listRequestCount.ToList().Any(r => r.Value.IsFinish == false))
                    {
                        if (PreviewCheck?.Invoke() == true)
                        {
                            listRequest.Enqueue(new ParamInfo()
                            {
                                WorkType = WorkType.Ready,
                                ShowName = Prironor.Common.Utilities.ResourceUtility.LoadString(I18N.TradeI18N.rptAnalysisLoadDataReady),
                                IsFinish = true
                            });
                        }
                        // Queued after the optional Ready item, so it runs after that item is
                        // handled.
                        listRequest.Enqueue(new ParamInfo() { ReqAction = FinishReqAction, WorkType = WorkType.Action, ShowName = "列表加载", IsFinish = true });
                    }
                }
                if (info.ErrorNo != 0)
                {
                    Log.NLogger.LogBusiError($"错误：{Prironor.Common.Utilities.ResourceUtility.LoadString(I18N.TradeI18N.isLinkage)} <{info.ErrorNo}>{info.ErrorInfo}", "一键联动数据");
                }
                // Partial responses refresh the timestamp, so a request that keeps streaming rows
                // is not resent in the middle of a reply.
                if (!info.isFinish)
                {
                    //更新等待时间序列
                    p.Seconds = TimeUtil.GetTimestamp();
                }
            }
        }


        /// <summary>
        /// ReqActionNotify
        /// </summary>
        private void ReqActionNotify()
        {
            // Works on a snapshot so records can change while this loop runs.
            var list = listRequestCount.Values.ToList();
            foreach (var req in list)
            {
                //请求还没结束
                if (!req.IsFinish)
                {
                    //如果有前置清求，但是没有完成
                    if (!string.IsNullOrEmpty(req.PrePara) &&
                        list.FirstOrDefault(r => r.BusiName == req.PrePara) is ParamInfo e &&
                        e.IsFinish == false)
                    {
                        continue;
                    }

                    //当前时间
                    long nowTime = TimeUtil.GetTimestamp();

                    //超时重发
                    if (nowTime - req.Seconds >= 15000)
                    {
                        Log.NLogger.LogSysInfo(req.ShowName + "重发" + nowTime.ToString());
                        // Count restarts at 0 because the resent request returns its responses
                        // again.
                        req.Count = 0;
                        req.ReqAction();
                        req.IsWorking = true;
                        req.Seconds = nowTime;
                        Log.NLogger.LogSysInfo($"数据未及时获取重新请求：【{req.BusiName}  {req.UserKey}】");
                        // Sleeps on the timer thread after each resend, which spaces resends at
                        // least 300 ms apart.
                        System.Threading.Thread.Sleep(300);
                    }
                }
            }
        }

        /// <summary>
        /// FinishReqAction
        /// </summary>
        private void FinishReqAction()
        {
            // The callback runs before Reset, because Reset clears FinishCallback.
            listRequestCount.Clear();
            this.FinishCallback?.Invoke();
            Reset();
        }
    }
}
