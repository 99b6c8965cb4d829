using System;
using System.Threading;
using System.Threading.Tasks;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    /// <summary>
    /// Invokes the action with the specified delay and execution mode.
    /// </summary>
    public class ThrottledAction
    {
        private readonly TaskScheduler scheduler;
        private readonly object lockObject;
        private readonly Timer timer;
        private readonly Action action;
        private readonly ThrottledActionMode mode;
        private readonly TimeSpan delayTime;
        /// <summary>
        /// Volatile so IsRunning reads the latest value without taking the lock.
        /// </summary>
        private volatile bool isRunning;

        /// <summary>
        /// Whether the action is currently waiting to execute.
        /// </summary>
        public bool IsRunning => isRunning;


        /// <summary>
        /// Initializes a new instance of the <see cref="ThrottledAction"/> class.
        /// </summary>
        /// <param name="action">The action that should be throttled.</param>
        /// <param name="mode">The throttled action execution mode.</param>
        /// <param name="delayTime">The delay time.</param>
        public ThrottledAction(Action action, ThrottledActionMode mode, TimeSpan delayTime)
        {
            this.lockObject = new object();

            if (action == null) throw new ArgumentNullException("action");
            // Captured at construction: created on the UI thread, the action later runs there;
            // without a synchronization context it runs on the thread pool.
            this.scheduler = SynchronizationContext.Current != null ?
                TaskScheduler.FromCurrentSynchronizationContext() : TaskScheduler.Default;
            // Created without a due time, so it stays idle until InvokeAccumulated arms it.
            this.timer = new Timer(TimerCallback);
            this.action = action;
            this.mode = mode;
            this.delayTime = delayTime;
        }



        /// <summary>
        /// Invokes the action with the specified delay and execution mode.
        /// </summary>
        public void InvokeAccumulated()
        {
            lock (lockObject)
            {
                // In idle mode every call restarts the delay; otherwise calls during a pending
                // delay are absorbed. With 500 ms and calls at 0, 300 and 600 ms, idle mode fires
                // once at 1100 ms, the other mode at 500 and 1100 ms.
                if (mode == ThrottledActionMode.InvokeOnlyIfIdleForDelayTime || !isRunning)
                {
                    isRunning = true;
                    // An infinite period makes the timer fire once per arming.
                    timer.Change(delayTime, Timeout.InfiniteTimeSpan);
                }
            }
        }

        public void Cancel()
        {
            lock (lockObject)
            {
                isRunning = false;
                // Disarms the timer so the next InvokeAccumulated starts a fresh delay.
                timer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
            }
        }

        private void TimerCallback(object state)
        {
            // Cleared before the action is scheduled, so a call made while the action runs starts
            // a new delay instead of being absorbed.
            lock (lockObject)
                isRunning = false;
            // Runs outside the lock on the captured scheduler, so a slow action does not block
            // InvokeAccumulated or Cancel.
            Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.DenyChildAttach, scheduler);
        }
    }
}
