/*
 * Schedules automatic withdrawal of orders at an expiry time of day. Timers maps each order key to
 * its IOperationTimer, and OperationQueues holds one OperationQueue per exchange code, created on
 * first use, which creates and removes those timers. GenerateExpireDateTime turns a time of day
 * into the next moment after now, AddWithdrawOrderTimer creates or reschedules an order's timer
 * under the shared lock, and TryRemoveWithdrawOrder takes it out of both the map and its exchange
 * queue. WithdrawOrderParam carries the order, its key and the insert and expire times, and is
 * passed with the callback to CreateTimer.
 */
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Threading;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.Common
{
    public class WithdrawOrderTimer
    {
        /// <summary>
        /// Shared instance; Lock is static, so it serializes AddWithdrawOrderTimer across every
        /// instance.
        /// </summary>
        public static WithdrawOrderTimer Instance = new WithdrawOrderTimer();
        /// <summary>
        /// 定时器集合
        /// </summary>
        private ConcurrentDictionary<BusinessOrderKey, IOperationTimer> Timers = new ConcurrentDictionary<BusinessOrderKey, IOperationTimer>();

        /// <summary>
        /// 委托操作队列
        /// </summary>
        private ConcurrentDictionary<string, OperationQueue<WithdrawOrderParam>> OperationQueues = new ConcurrentDictionary<string, OperationQueue<WithdrawOrderParam>>();

        /// <summary>
        /// 锁
        /// </summary>
        private static object Lock = new object();

        public WithdrawOrderTimer()
        {

        }

        /// <summary>
        /// 创建撤单过期时间
        /// </summary>
        /// <param name="currentDateTime">现在时间</param>
        /// <param name="settingTime">设置过期时间</param>
        /// <returns></returns>
        public DateTime GenerateExpireDateTime(DateTime currentDateTime, DateTime settingTime)
        {
            DateTime result;
            // Only the hour, minute and second of settingTime are used, applied to the date of
            // currentDateTime. With now at 15:00 and a setting of 14:30:00, today's 14:30 is not
            // after now, so the result becomes 14:30 tomorrow; a setting of 16:00 stays today, and
            // a setting equal to now also moves to tomorrow.
            DateTime expireTime = currentDateTime.Date;
            expireTime = expireTime.AddHours(settingTime.Hour);
            expireTime = expireTime.AddMinutes(settingTime.Minute);
            result = expireTime.AddSeconds(settingTime.Second);
            //设置的值 小于 现在的值 则是第二天操作
            if (result <= currentDateTime)
            {
                result = result.AddDays(1);
            }
            return result;
        }

        /// <summary>
        /// 新增撤单定时器
        /// </summary>
        /// <param name="callback">委托任务</param>
        /// <param name="state">委托参数</param>
        /// <param name="expire">过期时间</param>
        public void AddWithdrawOrderTimer(OperationQueue<WithdrawOrderParam>.OperationCallback callback, WithdrawOrderParam state, DateTime expire)
        {
            try
            {
                // Holding the lock makes the lookup-then-add on Timers and OperationQueues one
                // step for concurrent callers of this method.
                lock (Lock)
                {

                    // An order that already has a timer reuses it: its original callback and state
                    // stay, and only its due time is reset below.
                    IOperationTimer timer;
                    //查看定时器是否存在，存在则更改时间
                    if (!Timers.TryGetValue(state.BusinessOrderKey, out timer))
                    {
                        //查看是否存在交易所操作队列
                        OperationQueue<WithdrawOrderParam> operationQueue;
                        // The exchange queue is created on the first order from that exchange and
                        // reused afterwards.
                        if (!OperationQueues.TryGetValue(state.RspQryOrder.ExchangeType, out operationQueue))
                        {
                            operationQueue = new OperationQueue<WithdrawOrderParam>(state.RspQryOrder.ExchangeType);
                            OperationQueues.TryAdd(state.RspQryOrder.ExchangeType, operationQueue);
                        }
                        timer = operationQueue.CreateTimer(callback, state);
                        Timers.TryAdd(state.BusinessOrderKey, timer);
                        NLogger.LogBusiInfo(string.Format("添加到达过期时间撤单订单：{0} 资金账号：{1} 过期时间:{2}", state.RspQryOrder.EntrustNo, state.BusinessOrderKey.FundAccount, state.ExpireTime.ToString("yyyy/MM/dd hh:mm:ss")),"");
                    }
                    else
                    {
                        NLogger.LogBusiInfo(string.Format("替换到达过期时间撤单定时器：{0} 资金账号：{1} 过期时间:{2}", state.RspQryOrder.EntrustNo, state.BusinessOrderKey.FundAccount, state.ExpireTime.ToString("yyyy/MM/dd hh:mm:ss")), "");
                    }
                    // Due time is the span from InsertTime to ExpireTime in milliseconds, e.g.
                    // 09:00 to 15:00 gives 21,600,000; the span must fit in an int, about 24.8
                    // days.
                    timer.Change((int)(state.ExpireTime - state.InsertTime).TotalMilliseconds, Timeout.Infinite);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the caller cannot tell scheduling
                // failed.
                NLogger.LogSysError("新增到达过期时间撤单定时器发生异常：" + ex.Message + " 堆栈：" + ex.StackTrace, "");
            }
        }

        /// <summary>
        /// 移除撤单定时器
        /// </summary>
        /// <param name="businessOrderKey">订单主键</param>
        /// <param name="exchangeType">交易所代码</param>
        /// <returns></returns>
        public bool TryRemoveWithdrawOrder(BusinessOrderKey businessOrderKey, string exchangeType, string logMsg = "")
        {
            // Returns true only when the key had a timer and its exchange queue exists; logMsg is
            // appended only to the success log.
            bool result = false;
            try
            {
                IOperationTimer timer;
                if (Timers.TryRemove(businessOrderKey, out timer))
                {
                    OperationQueue<WithdrawOrderParam> operationQueue;
                    // When the exchange queue is missing, the timer has already left Timers but is
                    // removed from no queue, and the result stays false.
                    if (!OperationQueues.TryGetValue(exchangeType, out operationQueue))
                    {
                        NLogger.LogSysError("移除到达过期时间撤单定时器失败：队列没有" + exchangeType + "交易所的操作队列：" + businessOrderKey.EntrustNo, "");
                    }
                    else
                    {
                        operationQueue.RemoveTimer(timer);
                        result = true;
                        NLogger.LogBusiInfo(string.Format("移除到达过期时间撤单定时器成功： 订单编号 {0}  账号 {1} {2}", businessOrderKey.EntrustNo,businessOrderKey.FundAccount,logMsg),"");
                    }
                }
                else
                {
                    // A key with no timer logs the same text as a missing exchange queue.
                    NLogger.LogSysError("移除到达过期时间撤单定时器失败：队列没有" + exchangeType + "交易所的操作队列：" + businessOrderKey.EntrustNo, "");
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError("移除到达过期时间撤单定时器发生异常：" + ex.Message + " 堆栈：" + ex.StackTrace, "");
            }
            return result;
        }
    }

    /// <summary>
    /// 撤单处理定时器操作参数
    /// </summary>
    public class WithdrawOrderParam
    {
        /// <summary>
        /// 订单插入时间
        /// </summary>
        public DateTime InsertTime { get; set; }

        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime ExpireTime { get; set; }

        /// <summary>
        /// 订单主键
        /// </summary>
        public BusinessOrderKey BusinessOrderKey;

        /// <summary>
        /// 委托订单
        /// </summary>
        public RspQryOrder RspQryOrder;

    }
}
