using System;
using Prironor.Plugin.Trade.Common;

namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// Timer made by a TaskQueue: its callback runs on the queue, in turn with the queued calls.
    /// </summary>
    public interface ITaskTimer : IOperationTimer
    {
    }

    /// <summary>
    /// Work queue on the local clock: calls and timers run one at a time, in order, off the
    /// caller's thread (an OperationQueue that follows no exchange's clock).
    /// </summary>
    public class TaskQueue<T> : IDisposable
    {
        private readonly OperationQueue<T> queue = new OperationQueue<T>(null);

        public IOperationCall Call(OperationQueue<T>.OperationCallback callback)
        {
            return queue.Call(callback);
        }

        public IOperationCall Call(OperationQueue<T>.OperationCallback callback, T state)
        {
            return queue.Call(callback, state);
        }

        /// <summary>
        /// A parked timer: it first runs once Change gives it a due time.
        /// </summary>
        public ITaskTimer CreateTimer(OperationQueue<T>.OperationCallback callback, T state)
        {
            return new TaskTimer(queue.CreateTimer(callback, state));
        }

        public void Stop()
        {
            queue.Stop();
        }

        public void Dispose()
        {
            queue.Dispose();
        }

        private class TaskTimer : ITaskTimer
        {
            private readonly IOperationTimer timer;

            public TaskTimer(IOperationTimer timer)
            {
                this.timer = timer;
            }

            public void Change(int dueTime, int period) { timer.Change(dueTime, period); }

            public void Pause() { timer.Pause(); }

            public void Notify(int dueTime) { timer.Notify(dueTime); }

            public void ResetNotify() { timer.ResetNotify(); }

            public void Active() { timer.Active(); }

            public void Dispose() { timer.Dispose(); }
        }
    }

    /// <summary>
    /// Work queue whose callbacks take any state object.
    /// </summary>
    public class TaskQueue : TaskQueue<object>
    {
    }
}
