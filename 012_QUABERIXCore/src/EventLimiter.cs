/*
 * Throttles calls to executeAction. The first Trigger posts its argument to the dispatcher at once
 * and starts a timer. Later Triggers before the tick keep only the newest argument, and the tick
 * posts that argument once and reopens the gate.
 */
using System;
using System.Windows.Threading;

namespace QUABERIX.Core
{
    public class EventLimiter<T>
    {
        readonly Dispatcher dispatcher;
        readonly DispatcherPriority priority;
        readonly Action<T> executeAction;
        readonly DispatcherTimer timer;
        private T state;
        bool isExecuting, hasChangedWhileWaiting;

        public EventLimiter(Dispatcher dispatcher,
                            DispatcherPriority priority,
                            int checkInterval,Action<T> executeAction)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }
            if (executeAction == null)
            {
                throw new ArgumentNullException("executeAction");
            }

            this.dispatcher = dispatcher;
            this.priority = priority;
            this.executeAction = executeAction;

            timer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, checkInterval), priority, OnTimerTick,dispatcher);
        }

        public void Trigger(T arg)
        {
            // Example with checkInterval 100: Trigger(1) at 0 ms runs 1. Trigger(2) at 30 and
            // Trigger(3) at 60 overwrite state, and the tick at 100 runs only 3, so 2 is dropped.
            if (isExecuting)
            {
                state = arg;
                hasChangedWhileWaiting = true;
                return;
            }

            dispatcher.BeginInvoke(priority, executeAction, arg);
            isExecuting = true;
            timer.Start();
        }

        void OnTimerTick(object sender, EventArgs e)
        {
            // Pause timer
            timer.Stop();

            if (hasChangedWhileWaiting)
            {
                hasChangedWhileWaiting = false;
                dispatcher.BeginInvoke(priority, executeAction, state);
            }

            // The timer is not restarted after a trailing post, so the next Trigger posts
            // immediately.
            isExecuting = false;
        }
    }
}
