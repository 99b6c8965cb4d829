/*
 * Runs callbacks one at a time on a thread-pool thread, each at a due time measured on the
 * exchange clock that PublicDataService reports for the queue's exchange type. Each call or timer
 * is an OperationCall node in one linked list, which is also the lock for all scheduling state.
 * Public methods add, reschedule or remove nodes under that lock and then set an auto-reset event.
 * The event wakes MinorityCallback, which runs every due node with the lock released, reschedules
 * or drops it, and then registers a new wait timed to the nearest due node. Stop ends this cycle,
 * and any entries added after it are ignored.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Prironor.Business.Core.Services;

namespace Prironor.Plugin.Trade.Common
{
    /// <summary>
    /// 期货提示方法
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [System.Diagnostics.DebuggerNonUserCode()]
    public class OperationQueue<T> : IDisposable
    {
        /// <summary>
        /// 定时回调方法
        /// </summary>
        /// <param name="arg">参数</param>
        public delegate void OperationCallback(T arg);

        /// <summary>
        /// One scheduled entry. expireTime is the due moment in DateTime ticks of exchange time,
        /// and long.MaxValue means dormant. period is the repeat interval in ticks: long.MinValue
        /// marks a one-shot call that is removed after it runs, and any other value not above zero
        /// leaves the entry in the list but dormant after it runs.
        /// </summary>
        internal class OperationCall : IOperationCall, IOperationTimer, IDisposable
        {
            public readonly OperationQueue<T> op;
            public long expireTime;
            public long period; // in ticks
            public OperationCallback callback;
            public T state;
            private string exchangeType;

            public OperationCall(OperationQueue<T> queue, string exchangeType)
            {
                this.op = queue;
                this.exchangeType = exchangeType;
            }
            /// <summary>
            /// 初始化定时器的信息
            /// </summary>
            /// <param name="dueTime">多长时间后执行,单位是ms</param>
            /// <param name="period">>执行之后在等待多少时间执行下一次,单位是ms</param>
            public void InitTimerInfo(int dueTime, int period)
            {
                // A negative dueTime leaves the entry dormant, so the scan skips it until Change,
                // Notify or Active gives it a time.
                if (dueTime < 0)
                {
                    expireTime = long.MaxValue;
                }
                else
                {
                    var lastTime = PublicDataService.GetInstance().GetCurrentExchangeTime(exchangeType);
                    // The due time is counted from the current exchange time, not the machine
                    // clock; for example, 500 ms adds 5,000,000 ticks.
                    this.expireTime = lastTime.AddMilliseconds(dueTime).Ticks;
                }
                if (period < 0)
                {
                    this.period = -1;
                }
                else
                {
                    // Converts milliseconds to ticks at 10,000 per ms, and the long cast keeps
                    // large periods from overflowing int. A period of 0 is stored as 0, which the
                    // scan treats like -1, so the timer runs once and then goes dormant.
                    this.period = ((long)period) * 10000;
                }
            }
            /// <summary>
            /// 转换定时器的信息
            /// </summary>
            /// <param name="dueTime">多少时间后执行</param>
            /// <param name="period">执行之后在等待多少时间执行下一次</param>
            public void Change(int dueTime, int period)
            {
                // Holding the queue lock keeps expireTime and period consistent with a scan
                // running on the pool thread.
                lock (op.callbackQueue)
                {
                    InitTimerInfo(dueTime, period);
                    // The thread is woken only when the entry may now be due sooner than the
                    // current wait; if both values are negative, the entry is dormant and the
                    // existing wait stays valid.
                    if (dueTime >= 0 || period > 0)
                    {
                        // the new execution time may be earlier than other timers
                        op.AwakeThread();
                    }
                }
            }
            /// <summary>
            /// 通知下次定时器事件执行的时间
            /// </summary>
            /// <param name="dueTime"></param>
            public void Notify(int dueTime)
            {
                if (dueTime < 0)
                {
                    throw new ArgumentException("Should specified non-negative dueTime", "dueTime");
                }
                lock (op.callbackQueue)
                {
                    // Notify always turns the entry into a single run. If the entry is already
                    // scheduled, its earlier expireTime is kept and only the repeat is dropped.
                    this.period = -1;
                    if (this.expireTime == long.MaxValue)
                    {
                        // if the next execution has been stopped previously, start it again
                        var lastTime = PublicDataService.GetInstance().GetCurrentExchangeTime(exchangeType);
                        this.expireTime = lastTime.AddMilliseconds(dueTime).Ticks;
                        op.AwakeThread();
                    }
                }
            }
            /// <summary>
            /// 重置定时器,停止执行
            /// </summary>
            public void ResetNotify()
            {
                lock (op.callbackQueue)
                {
                    // Has the same effect as Pause: the node stays in the queue but is skipped
                    // until it is rescheduled.
                    this.expireTime = long.MaxValue;
                    this.period = -1;
                }
            }
            /// <summary>
            /// 暂停执行定时器
            /// </summary>
            public void Pause()
            {
                lock (op.callbackQueue)
                {
                    this.expireTime = long.MaxValue;
                    this.period = -1;
                }
            }
            /// <summary>
            /// 激活定时器,从并开始定时器的倒计时
            /// </summary>
            public void Active()
            {
                lock (op.callbackQueue)
                {
                    // Zero ticks is earlier than any exchange time, so the next scan runs the
                    // entry at once, and period -1 makes it dormant afterwards.
                    this.expireTime = 0;
                    this.period = -1;
                }
                op.AwakeThread();
            }
            /// <summary>
            /// 取消操作
            /// </summary>
            public void Cancel()
            {
                // Removing an entry that is no longer in the queue has no effect.
                op.RemoveTimer(this);
            }
            /// <summary>
            /// 取消操作
            /// </summary>
            public void Dispose()
            {
                op.RemoveTimer(this);
            }
            public override string ToString()
            {
                if (state != null)
                    return state.ToString();
                else
                    return new DateTime(this.expireTime).ToString() + " " + this.callback.Method.ToString();
            }
        } // OperationCall class
        private string exchangeType;
        /// <summary>
        /// Set once by Stop. After that, AddCall drops new entries and the scan returns without
        /// registering another wait.
        /// </summary>
        private bool stop;
        private readonly LinkedList<OperationCall> callbackQueue = new LinkedList<OperationCall>();
        private readonly Object lockObject = new Object();
        /// <summary>
        /// Replaced each round, because each registration is made with executeOnlyOnce and fires
        /// only once.
        /// </summary>
        private RegisteredWaitHandle waitHandle;
        /// <summary>
        /// Auto-reset, so several Set calls made before the pool thread wakes collapse into one
        /// wake-up; that is enough because each wake-up scans the whole list.
        /// </summary>
        private readonly AutoResetEvent newCallArrived = new AutoResetEvent(false);

        /// <summary>
        /// Exposes the queue's lock object, so callers that lock it are serialized with every
        /// scheduling change and with the scan between callbacks.
        /// </summary>
        public object SyncRoot
        {
            get { return callbackQueue; }
        }
        /// <summary>
        /// 构造者
        /// </summary>
        /// <param name="exchangeType">交易类型</param>
        public OperationQueue(string exchangeType)
        {
            // The wait has an infinite timeout, so nothing runs until the first AddCall sets the
            // event.
            this.waitHandle = ThreadPool.RegisterWaitForSingleObject(this.newCallArrived, this.MinorityCallback, null, Timeout.Infinite, true);
            this.exchangeType = exchangeType;
        }
        /// <summary>
        /// 给调用队列的中添加步骤
        /// </summary>
        /// <param name="callback">回调方法</param>
        /// <returns></returns>
        public IOperationCall Call(OperationCallback callback)
        {
            if (callback == null) throw new ArgumentNullException("callback");
            // An expireTime of 0 is already past, so a plain Call runs on the next scan in list
            // order with other due entries, and long.MinValue makes it one-shot.
            OperationCall call = new OperationCall(this, this.exchangeType) { expireTime = 0, period = long.MinValue, callback = callback };
            this.AddCall(call);
            return call;
        }
        /// <summary>
        /// 添加调用队列中的
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public IOperationCall Call(OperationCallback callback, T state)
        {
            if (callback == null) throw new ArgumentNullException("callback");
            OperationCall call = new OperationCall(this, this.exchangeType) { expireTime = 0, period = long.MinValue, callback = callback, state = state };
            this.AddCall(call);
            return call;
        }

        /// <summary>
        /// 调用队列的添加操作
        /// </summary>
        /// <param name="callback">回调方法</param>
        /// <param name="state">数据</param>
        /// <param name="dueTime">延迟多少毫秒触发</param>
        /// <returns></returns>
        public IOperationCall Call(OperationCallback callback, T state, int dueTime)
        {

            if (callback == null) throw new ArgumentNullException("callback");
            // dueTime is added to the exchange clock; a negative value gives a time already past,
            // so the call runs at the next scan.
            var exchangeTime = PublicDataService.GetInstance().GetCurrentExchangeTime(exchangeType);
            exchangeTime = exchangeTime.AddMilliseconds(dueTime);
            OperationCall call = new OperationCall(this, this.exchangeType) { expireTime = exchangeTime.Ticks, period = long.MinValue, callback = callback, state = state };
            this.AddCall(call);
            return call;
        }

        /// <summary>
        /// 调用队列的添加
        /// </summary>
        /// <param name="callback">回调方法</param>
        /// <param name="state">数据</param>
        /// <param name="expire">什么时候执行</param>
        /// <returns></returns>
        public IOperationCall Call(OperationCallback callback, T state, DateTime expire)
        {
            if (callback == null) throw new ArgumentNullException("callback");
            // expire is compared tick for tick with the exchange clock, and its DateTimeKind plays
            // no part.
            OperationCall call = new OperationCall(this, this.exchangeType) { expireTime = expire.Ticks, period = long.MinValue, callback = callback, state = state };
            this.AddCall(call);
            return call;
        }

        /// <summary>
        /// 创建一个计时器
        /// </summary>
        /// <param name="callback">回调方法</param>
        /// <param name="state">数据</param>
        /// <returns></returns>
        public IOperationTimer CreateTimer(OperationCallback callback, T state)
        {
            if (callback == null) throw new ArgumentNullException("callback");
            OperationCall call = new OperationCall(this, this.exchangeType);
            // Created dormant, so it waits for Change, Notify or Active before its first run.
            call.InitTimerInfo(-1, -1);
            call.callback = callback;
            call.state = state;
            AddCall(call);
            return call;
        }
        /// <summary>
        /// 创建一个计时器
        /// </summary>
        /// <param name="callback">回调方法</param>
        /// <param name="state">数据</param>
        /// <param name="dueTime">延迟多少毫秒触发</param>
        /// <param name="period">执行之后在等待多少时间执行下一次,小于0则左右</param>
        /// <returns></returns>
        public IOperationTimer CreateTimer(OperationCallback callback, T state, int dueTime, int period)
        {
            if (callback == null) throw new ArgumentNullException("callback");
            OperationCall call = new OperationCall(this, this.exchangeType);
            call.InitTimerInfo(dueTime, period);
            call.callback = callback;
            call.state = state;
            AddCall(call);
            return call;
        }

        /// <summary>
        /// 删除定时器
        /// </summary>
        /// <param name="timer"></param>
        /// <returns></returns>
        public bool RemoveTimer(IOperationTimer timer)
        {
            // Only entries made by an OperationQueue can be removed. Anything else returns false,
            // as does an entry that is no longer in the list.
            OperationCall call = timer as OperationCall;
            if (call == null) 
                return false;
            lock (callbackQueue)
            {
                return callbackQueue.Remove(call);
            }
        }
        /// <summary>
        /// 将某个步骤加入到处理的队列中
        /// </summary>
        /// <param name="call">步骤信息</param>
        private void AddCall(OperationCall call)
        {
            lock (callbackQueue)
            {
                if (stop) return;   // if the operation queue has been stopped, the later calls won't be executed.
                callbackQueue.AddLast(call);
            }
            this.AwakeThread();
        }
        
        /// <summary>
        /// 通知开启线程执行处理步骤
        /// </summary>
        private void AwakeThread()
        {
            this.newCallArrived.Set();
        }

        /// <summary>
        /// Runs on a pool thread each time the event is set or the wait times out. The state and
        /// timeout arguments are unused, since every wake-up does a full scan.
        /// </summary>
        private void MinorityCallback(object state, bool timeout)
        {
            int maxDueTime;
            lock (this.callbackQueue)
            {
                while (true)
                {
                    // The clock is read once per pass and refreshed after each callback, so later
                    // entries are compared with the time after earlier callbacks have finished.
                    var exchangeTimeNow = PublicDataService.GetInstance().GetCurrentExchangeTime(exchangeType);
                    var ticksNow = exchangeTimeNow.Ticks;
                    {
                        var node = callbackQueue.First;
                        while (node != null)
                        {
                            if (stop) return;

                            // The successor is taken before the callback runs, because the
                            // callback may add or remove nodes while the lock is released.
                            var nextNode = node.Next;
                            // Skips a node that was detached from the list while the lock was
                            // released during an earlier callback.
                            if (node.List != null)
                            {
                                var call = node.Value;
                                if (ticksNow >= call.expireTime)
                                {
                                    // The entry is rescheduled before its callback runs, so that
                                    // while the lock is released, other threads and later checks
                                    // already see the next due time.
                                    if (call.period == long.MinValue)
                                    {
                                        callbackQueue.Remove(node);
                                    }
                                    else if (call.period > 0)
                                    {
                                        // Jumps to the first period boundary after now and
                                        // collapses missed runs into this single run. For example,
                                        // expireTime 1000, period 300 and now 1650 give (650 / 300
                                        // + 1) * 300 = 900, so the next due time is 1900.
                                        call.expireTime += ((ticksNow - call.expireTime) / call.period + 1) * call.period;
                                    }
                                    else
                                    {
                                        call.expireTime = long.MaxValue;
                                    }
                                    // The lock is released while the callback runs, so the
                                    // callback and other threads can add, change or remove
                                    // entries. The finally block takes the lock again, so the
                                    // enclosing lock statement's exit stays balanced.
                                    System.Threading.Monitor.Exit(this.callbackQueue);
                                    try
                                    {
                                        // Any exception from a callback is swallowed, so one
                                        // failing entry does not stop the other entries or the
                                        // queue.
                                        call.callback(call.state);
                                    }
                                    catch (ThreadAbortException)
                                    {
                                        // Cancels the abort, so the pool thread carries on with
                                        // the scan and later registers the next wait.
                                        Thread.ResetAbort();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    finally
                                    {
                                        exchangeTimeNow = PublicDataService.GetInstance().GetCurrentExchangeTime(exchangeType);
                                        ticksNow = exchangeTimeNow.Ticks;
                                        System.Threading.Monitor.Enter(this.callbackQueue);
                                    }
                                }
                            }
                            node = nextNode;
                        }
                    }
                    // A callback may have called Stop; returning here, without registering a new
                    // wait, ends the cycle.
                    if (stop) return;

                    // Finds the nearest due time among non-dormant entries, measured from the
                    // refreshed clock. It can be negative if an entry became due during the pass.
                    long minDueTicks = long.MaxValue;
                    for (var node = callbackQueue.First; node != null; node = node.Next)
                    {
                        if (node.Value.expireTime != long.MaxValue)
                        {
                            var dueTime = node.Value.expireTime - ticksNow;
                            if (dueTime < minDueTicks)
                            {
                                minDueTicks = dueTime;
                            }
                        }
                    }
                    if (minDueTicks == long.MaxValue)    // no operations need to be executed in recent time
                    {
                        // -1 is Timeout.Infinite, so the next wake-up comes only from the event.
                        maxDueTime = -1;
                        break;
                    }
                    // Converts ticks to ms with truncation, so 5,000 ticks becomes 0. Anything due
                    // within a millisecond, or already overdue, makes the while loop scan again
                    // instead of waiting.
                    minDueTicks /= 10000;
                    if (minDueTicks > 0)
                    {
                        if (minDueTicks > 60000)
                        {
                            minDueTicks = 60000; // have a check every minute
                        }
                        maxDueTime = (int)minDueTicks;
                        break;
                    }
                }
            }
            // new round of waiting
            this.waitHandle = ThreadPool.RegisterWaitForSingleObject(this.newCallArrived, this.MinorityCallback, null, maxDueTime, true);
        }

        /// <summary>
        /// 清空等待的队列
        /// </summary>
        public void Clear()
        {
            lock (this.callbackQueue)
            {
                // Drops every pending call and timer but, unlike Stop, leaves the queue accepting
                // new ones.
                this.callbackQueue.Clear();
            }
        }
        /// <summary>
        /// 停止操作
        /// </summary>
        public void Stop()
        {
            lock (this.callbackQueue)
            {
                if (stop)
                    return;
                // The flag is checked first, so repeated Stop or Dispose calls do nothing more.
                stop = true;
                this.waitHandle.Unregister(this.newCallArrived);
                this.callbackQueue.Clear();
                this.newCallArrived.Set();
            }
        }
        /// <summary>
        /// 销毁方法
        /// </summary>
        public void Dispose()
        {
            lock (this.callbackQueue)
            {
                // Stop takes the same lock again, which the monitor allows on the same thread, so
                // the event is disposed only after the wait has been unregistered.
                Stop();
                this.newCallArrived.Dispose();
            }
        }
    }
}
