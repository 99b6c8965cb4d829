/*
 * Cancels open orders automatically at configured times of day. InitTimerTask reads the withdraw
 * time configuration and groups the entries by their HHmmss start time. It links the groups into a
 * ring of tasks, where each task points to the next later time and the last points back to the
 * earliest, then arms one Timer for the first time after the current exchange time. Each firing
 * reschedules that Timer for the next task in the ring, then cancels the non-final orders that
 * match that time's entries by exchange, quote type and contract. All withdraw requests carry one
 * shared request ID, which RspWithdrawRecv uses to pick out and log failures of this service's
 * requests.
 */
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Prironor.DataModel.Request;
using Prironor.Log;
using Prironor.DataModel;
using Prironor.Common;
using System.Diagnostics;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 撤单定时服务
    /// </summary>
    public class WithdrawOrderTimerService
    {
        //静态实例字段
        private static WithdrawOrderTimerService instance = new WithdrawOrderTimerService();

        //线程同步锁
        static object _Lock = new object();
        //定时器锁
        static object _Lock2 = new object();

        //定时器字段
        private Timer timer = null;

        /// <summary>
        /// 单次需要撤单的表
        /// </summary>
        private readonly ConcurrentDictionary<int, WithdrawTimerConfigInfoTask> dictConfigInfoTasks;

        //撤单请求ID
        private int _RequestID;

        /// <summary>
        /// 获取撤单定时服务
        /// </summary>
        public static WithdrawOrderTimerService GetInstance()
        {
            // The single instance is created by the static field initializer, so the constructor's
            // event subscription happens once per process.
            return instance;
        }

        //构造函数
        private WithdrawOrderTimerService()
        {
            // Keyed by StartTime in HHmmss form, so each distinct time of day holds exactly one
            // task; rebuilt from scratch by every InitTimerTask.
            dictConfigInfoTasks = new ConcurrentDictionary<int, WithdrawTimerConfigInfoTask>();
            // Every withdraw request sent by this service carries this same ID; RspWithdrawRecv
            // compares against it to tell this service's responses from others.
            _RequestID = -10006;
            //注册撤单响应
            ClientService.GetInstance().RspWithdrawNotice += RspWithdrawRecv;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void InitTimerTask()
        {
            try
            {
                // _Lock2 keeps two concurrent InitTimerTask calls from disposing and rebuilding
                // the timer and the task table at the same time.
                lock (_Lock2)
                {
                    // The old timer is disposed first so the previous schedule stops firing with
                    // tasks from a table that is about to be cleared; if the new configuration is
                    // empty, no timer is left running.
                    if (timer != null)
                    {
                        timer.Dispose();
                        timer = null;
                    }

                    InitWithdrawTimerConfig();

                }
            }
            catch (Exception e)
            {
                // The timer was already cleared above, so after any failure here automatic
                // withdrawal stays off until a later call succeeds.
                NLogger.LogSysError(ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_InitTimerTask_Error + e.Message + ResourcesModuleTradeBusiness.T_HQApi_LogHQRspMsg_17 + e.StackTrace, "");
                NLogger.LogBusiError(ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_InitTimerTask_Cancelinit, "");
            }
        }

        /// <summary>
        /// 根据配置撤单
        /// </summary>
        private void InitWithdrawTimerConfig()
        {
            // Clearing first means tasks from a previous configuration never survive a re-init.
            dictConfigInfoTasks.Clear();
            // StartTime is an int in HHmmss form (93000 is 09:30:00), so numeric order equals
            // time-of-day order.
            var filterItems = ConfigManager.GetInstance().WithdrawTimerConfig.WithdrawTimerConfigInfos.OrderBy(x => x.StartTime);
            // With no entries there is nothing to schedule, and no timer is created.
            if (filterItems.Count() == 0)
            {
                return;
            }

            NLogger.LogSysInfo(ResourcesModuleTradeBusiness.T_InitWithdrawTimerConfig, "");

            //按撤单时间分组
            var groupConfigInfos = filterItems.GroupBy(x => x.StartTime);

            // The loop links tasks into a ring: each task's NextTask is the following group, the
            // last one points back to minTask (the earliest time), and TimeDiff stores the gap to
            // the next task in milliseconds.
            WithdrawTimerConfigInfoTask prevTask = null;
            WithdrawTimerConfigInfoTask currentTask = null;
            WithdrawTimerConfigInfoTask fistCurrentTask = null;
            WithdrawTimerConfigInfoTask minTask = null;

            int index = 0;
            int group_Count = groupConfigInfos.Count();

            // The exchange clock, not the machine clock, supplies the date used to parse times and
            // the moment from which the first firing is chosen.
            DateTime currentTime = PublicDataService.GetInstance().GetCurrentExchangeTime();

            foreach (var item in groupConfigInfos)
            {
                currentTask = new WithdrawTimerConfigInfoTask();
                currentTask.CurrentTime = item.Key; //设置撤单时间
                currentTask.CurrentTimerConfigs = item.ToList(); //设置时间点的撤单集合用于构建条件
                // TryAdd cannot collide because GroupBy yields each StartTime once.
                dictConfigInfoTasks.TryAdd(item.Key, currentTask);

                // The previous task gets its link and gap only now, once the task that follows it
                // exists.
                if (prevTask != null)
                {
                    prevTask.NextTask = currentTask;
                    bool isInit = false;
                    //计算间隔时间
                    int timeDiff = CalcTimeDiff(currentTime, prevTask.CurrentTime, prevTask.NextTask.CurrentTime, out isInit);
                    // If either time is not a valid HHmmss value, the previous task keeps its
                    // NextTask link but gets no TimeDiff, and the rest of this iteration is
                    // skipped, including the first-task and last-task handling.
                    if (isInit)
                    {
                        prevTask.TimeDiff = timeDiff; //配置时间间隔
                    }
                    else
                    {
                        prevTask = currentTask;
                        index++;
                        continue;
                    }
                }

                // minTask is always set on the first group, because prevTask is still null there
                // and the skip above cannot happen.
                if (index == 0)
                {
                    minTask = currentTask;
                }

                // The last group closes the ring. Example: with times 93000 and 150000, task
                // 150000 wraps to 93000 with TimeDiff 66,600,000 ms (18.5 hours across midnight).
                // With a single group, the task points to itself and TimeDiff is 0.
                if (index == group_Count - 1)
                {
                    currentTask.NextTask = minTask;
                    //计算间隔时间
                    bool isInit = false;
                    int timeDiff = CalcTimeDiff(currentTime, currentTask.CurrentTime, currentTask.NextTask.CurrentTime, out isInit);
                    if (isInit)
                    {
                        currentTask.TimeDiff = timeDiff; //配置时间间隔
                    }
                }
                else
                {
                    // Every task except the last becomes the previous task for the next iteration.
                    prevTask = currentTask;
                }

                index++;
            }

            //获取当前时间之后的第一个撤单配置执行
            int selectTime = int.Parse(currentTime.ToString("HHmmss"));
            // Picks the first entry strictly later than now. At 14:00:00, selectTime is 140000, so
            // entries 93000 and 150000 give 150000. At 16:00:00 nothing is later, so the earliest
            // task, tomorrow's first time, is used. An entry equal to now is not chosen.
            var nextConfigInfo = filterItems.Where(x => x.StartTime > selectTime).FirstOrDefault();
            WithdrawTimerConfigInfoTask initTimerTask;
            if (nextConfigInfo == null)
            {
                initTimerTask = minTask;
            }
            else
            {
                // The lookup cannot miss, because every StartTime was added to the table before
                // any skip in the loop.
                initTimerTask = dictConfigInfoTasks[nextConfigInfo.StartTime];
            }
            InitTimer(initTimerTask);

        }

        /// <summary>
        /// 计算间隔时间
        /// </summary>
        /// <param name="dTime">日期</param>
        /// <param name="a">时间1</param>
        /// <param name="b">时间2</param>
        /// <param name="isInit">可用</param>
        /// <returns>间隔时间</returns>
        private int CalcTimeDiff(DateTime dTime, int a, int b, out bool isInit)
        {
            // Both times are attached to dTime's calendar date so they can be subtracted. When b
            // is earlier than a, b is taken as the next day.
            int diff = 0; //时间差

            //作为开始时间处理
            string startTimeString = a.ToString().PadLeft(6, '0');
            DateTime yearStartTime;
            // Padding to six digits lets 93000 become "093000" and fit the fixed format; the
            // invariant culture keeps parsing independent of locale.
            if (!DateTime.TryParseExact($"{dTime.ToString("yyyyMMdd")}{startTimeString}", "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out yearStartTime))
            {
                isInit = false;
                return diff;
            }

            //作为下一个时间处理
            string nextTimeString = b.ToString().PadLeft(6, '0');
            DateTime yearNextTime;
            if (!DateTime.TryParseExact($"{dTime.ToString("yyyyMMdd")}{nextTimeString}", "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out yearNextTime))
            {
                isInit = false;
                return diff;
            }

            //计算距离下次撤单的时间间隔
            diff = (int)(yearNextTime >= yearStartTime ? (yearNextTime - yearStartTime).TotalMilliseconds : (yearNextTime.AddDays(1) - yearStartTime).TotalMilliseconds);
            isInit = true;
            return diff;
        }


        /// <summary>
        /// 初始化撤单相关的定时器
        /// </summary>
        private Timer InitTimer(WithdrawTimerConfigInfoTask wTask)
        {
            // The delay is recomputed from the exchange time rather than taken from TimeDiff.
            // Example: at 14:00:00, task 93000 has already passed today, so the target is
            // tomorrow's 09:30:00, a delay of 70,200,000 ms. A task time equal to now gives delay
            // 0 and fires at once. Unlike CalcTimeDiff, ParseExact throws on an invalid time.
            string dealTime = wTask.CurrentTime.ToString().PadLeft(6, '0');
            DateTime currentTime = PublicDataService.GetInstance().GetCurrentExchangeTime();
            DateTime dealTime_Date = DateTime.ParseExact($"{currentTime.ToString("yyyyMMdd")}{dealTime}", "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            double currentTimeOffset = dealTime_Date >= currentTime ? (dealTime_Date - currentTime).TotalMilliseconds : (dealTime_Date.AddDays(1) - currentTime).TotalMilliseconds;

            // Each firing replaces the timer through InitTimer, so this 24-hour period only
            // matters if that rescheduling does not take place.
            int intervalTime = 86400000; //距离下次计算的间隔时间

            // Only one timer is kept; an existing one is disposed before the replacement is
            // created, so the old schedule does not fire again.
            if (timer == null)
            {
                timer = new Timer(TimerCallback, wTask, (int)currentTimeOffset, intervalTime);
            }
            else
            {
                timer.Dispose();
                timer = new Timer(TimerCallback, wTask, (int)currentTimeOffset, intervalTime);
            }
            return timer;
        }


        /// <summary>
        /// 定时回调
        /// </summary>
        public void TimerCallback(Object state)
        {
            // state is the task object that InitTimer passed to the Timer constructor.
            WithdrawTimerConfigInfoTask taskInfo = state as WithdrawTimerConfigInfoTask;
            if (taskInfo == null)
            {
                return;
            }

            // Logs the time of the next task, which is armed just below.
            NLogger.LogSysInfo(ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_TimerCallback_SettingWithdrawTimer + taskInfo.NextTask.CurrentTime.ToString().PadLeft(6, '0'), "");
            NLogger.LogBusiInfo(ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_TimerCallback_ExecisWithdraw, "");

            //处理下次撤单的时间
            InitTimer(taskInfo.NextTask);

            // The next firing is scheduled before any withdrawal runs, so a slow or failing batch
            // does not break the chain. _Lock keeps batches from overlapping if the next firing
            // arrives while one is still cancelling.
            lock (_Lock)
            {
                foreach (var configInfo in taskInfo.CurrentTimerConfigs)
                {
                    // A null entry is logged and skipped so the remaining entries for this time
                    // still run.
                    if (configInfo == null)
                    {
                        NLogger.LogBusiError(ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_TimerCallback_WithdrawerrorCannotFindRespondingWithdrawConfigurationItem, "");
                        continue;
                    }

                    //找到需要撤单的数据

                    this.EntrustWithdraw(configInfo);
                }
            }
        }


        /// <summary>
        /// 找到需要撤单的数据撤单处理
        /// </summary>
        private void EntrustWithdraw(WithdrawTimerConfigInfo config)
        {
            try
            {
                NLogger.LogBusiInfo(config.ToString(), "");

                //需要撤单的委托单
                IEnumerable<RspQryOrder> lResult = ClientService.GetInstance().GetAllOrders().
                    Where(x => !x.IsFinalState && string.IsNullOrEmpty(x.CmdId));

                // The base set is orders not in a final state and with an empty CmdId. Each filter
                // below is skipped when the config value is empty or IsAllExsits accepts it, so an
                // entry with all three fields blank targets every such order.
                if (!ConfigManager.GetInstance().IsAllExsits(config.ExchangeType) && !string.IsNullOrEmpty(config.ExchangeType))
                    lResult = lResult.Where(x => x.ExchangeType == config.ExchangeType);

                if (!ConfigManager.GetInstance().IsAllExsits(config.HQTypeCode) && !string.IsNullOrEmpty(config.HQTypeCode))
                {
                    // The quote type is not on the order, so each order's latest snapshot is
                    // looked up, and orders without a snapshot are dropped. Insert(0) reverses the
                    // order, and the result becomes a fixed list.
                    List<RspQryOrder> initTempRespondObject = new List<RspQryOrder>();
                    foreach (RspQryOrder rspObject in lResult)
                    {
                        RspQryHQSnapshot lastHQ = ClientService.GetInstance().GetLastHQ(rspObject.EntrustCode, rspObject.ExchangeType);
                        if (lastHQ != null && lastHQ.HqTypeCode == config.HQTypeCode)
                            initTempRespondObject.Insert(0, rspObject); //逆序
                    }
                    lResult = initTempRespondObject;
                }


                // The contract filter compares the configured code with the order's EntrustCode.
                if (!ConfigManager.GetInstance().IsAllExsits(config.ContractCode) && !string.IsNullOrEmpty(config.ContractCode))
                    lResult = lResult.Where(x => x.EntrustCode == config.ContractCode);

                foreach (RspQryOrder order in lResult)
                {
                    // Each order has its own try, so one failed withdrawal is logged and the rest
                    // still go out.
                    try
                    {
                        this.EntrustWithdraw(order);
                    }
                    catch (Exception ex)
                    {
                        NLogger.LogSysError(ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_EntrustWithdraw_Errorwithdrawingcancellationorder + order.EntrustNo + ResourcesModuleTradeBusiness.T_HQApi_LogHQRspMsg_17 + ex.Message + ResourcesModuleTradeBusiness.T_HQApi_LogHQRspMsg_17 + ex.StackTrace, "");
                    }
                }


                // The entrust numbers of the matched orders are joined for the log; the text is
                // empty when nothing matched.
                string debugMessage = lResult.Count() > 0 ? $"{ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_EntrustWithdraw_ExeCancellationForTheFollowingEntrusts}" + string.Join(",", lResult.Select(x => x.EntrustNo)) : string.Empty;
                NLogger.LogBusiInfo($"{ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_EntrustWithdraw_PendingOrders}：{debugMessage}", "");
            }
            catch (Exception ex)
            {
                // A failure outside the per-order loop, such as while fetching orders or quotes,
                // ends this config entry only; the callback moves on to the next entry.
                NLogger.LogSysError($"{ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_EntrustWithdraw_Errorwithdrawingcancellationorder}" + ex.Message + ResourcesModuleTradeBusiness.T_HQApi_LogHQRspMsg_17 + ex.StackTrace, "");
            }
        }

        private void EntrustWithdraw(RspQryOrder rOrder)
        {
            // A null order is ignored.
            if (rOrder == null)
            {
                return;
            }
            //可供撤单的委托单
            if (!rOrder.IsFinalState)
            {
                // Carries the shared _RequestID plus the order's identifying fields from the
                // queried order.
                ReqWithdrawField reqField = new ReqWithdrawField()
                {
                    RequestID = _RequestID,
                    EntrustNo = rOrder.EntrustNo,
                    ConfirmId = rOrder.ConfirmId,
                    SessionNo = rOrder.SessionNo,
                    EntrustReference = rOrder.EntrustReference,
                    ExchangeType = rOrder.ExchangeType,
                    EntrustCode = rOrder.EntrustCode,
                    InitDate = rOrder.InitDate,
                    ProdAccount = rOrder.ProdAccount,
                };
                // The account is resolved from fund account, broker and platform; when nothing
                // matches, the default user base is used instead.
                UserBase userBase = ClientService.GetInstance().GetUserBaseByStrAcount(rOrder.FundAccount, rOrder.BrokerId, rOrder.AccessPlatType);
                if (userBase == null)
                    userBase = ClientService.GetInstance().GetUserBase();
                // Only a true return is logged here; a rejection reported later arrives through
                // RspWithdrawRecv.
                if (ClientService.GetInstance().Withdraw(reqField, userBase))
                    NLogger.LogBusiBasic($"{ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_EntrustWitdrawByOrder_WithdrawTimerEntrustNoSuccess}{rOrder.EntrustNo}，{ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_EntrustWitdrawByOrder_StockCode}：{rOrder.EntrustCode}，{ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_EntrustWitdrawByOrder_WithdrawSucceed}", "");
            }
        }

        /// <summary>
        /// 撤单响应函数
        /// </summary>
        public void RspWithdrawRecv(RspWithdraw value)
        {
            // Only responses with this service's shared ID and a nonzero ErrorNo are logged;
            // successes and responses to other requests are ignored.
            if (value.RequestID == _RequestID && value.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format(ResourcesModuleTradeBusiness.T_WithdrawOrderTimerService_RspWithdrawRecv_Orderwithdrawalfailed, value.EntrustNo, value.EntrustCode, value.ErrorNo, value.ErrorInfo), "");
            }
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~WithdrawOrderTimerService()
        {
            // The finalizer releases the timer and removes the response handler that the
            // constructor registered.
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
            ClientService.GetInstance().RspWithdrawNotice -= RspWithdrawRecv;
        }


    }

    /// <summary>
    /// A node in the ring built by InitWithdrawTimerConfig: one per distinct time of day, holding
    /// that time's config entries, the link to the next later time (the last links to the earliest)
    /// and the gap to it in milliseconds.
    /// </summary>
    public class WithdrawTimerConfigInfoTask
    {
        /// <summary>
        /// 当前撤单的时间
        /// </summary>
        public int CurrentTime { get; set; }

        /// <summary>
        /// 当前时间点需要配置单
        /// </summary>
        public List<WithdrawTimerConfigInfo> CurrentTimerConfigs { get; set; }

        /// <summary>
        /// 距离下次撤单的时间
        /// </summary>
        public int TimeDiff { get; set; }

        /// <summary>
        /// 下次撤单的任务
        /// </summary>
        public WithdrawTimerConfigInfoTask NextTask { get; set; }
    }
}
