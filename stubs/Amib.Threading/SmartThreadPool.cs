// Stand-in for SmartThreadPool (Amib.Threading): a pool of worker threads that run queued work items, higher
// priorities first, and hand back each item's result.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Amib.Threading
{
    public enum WorkItemPriority
    {
        Lowest,
        BelowNormal,
        Normal,
        AboveNormal,
        Highest
    }

    public interface IWorkItemResult<TResult>
    {
        bool IsCompleted { get; }

        /// <summary>Waits for the work item and returns its result; rethrows what the item threw.</summary>
        TResult Result { get; }
    }

    public class SmartThreadPool : IDisposable
    {
        public const int DefaultMaxWorkerThreads = 25;

        private class WorkItem<TResult> : IWorkItemResult<TResult>
        {
            private readonly ManualResetEvent done = new ManualResetEvent(false);
            private TResult result;
            private Exception error;

            public Func<TResult> Callback;

            public void Run()
            {
                try
                {
                    result = Callback();
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            }

            public bool IsCompleted { get { return done.WaitOne(0); } }

            public TResult Result
            {
                get
                {
                    done.WaitOne();
                    if (error != null)
                        throw new InvalidOperationException("The work item failed.", error);
                    return result;
                }
            }
        }

        private readonly List<KeyValuePair<WorkItemPriority, Action>> queue = new List<KeyValuePair<WorkItemPriority, Action>>();
        private readonly int maxThreads;
        private int threads;
        private int idle;
        private bool shutdown;

        public SmartThreadPool() : this(DefaultMaxWorkerThreads)
        {
        }

        public SmartThreadPool(int maxWorkerThreads)
        {
            maxThreads = Math.Max(1, maxWorkerThreads);
        }

        public IWorkItemResult<TResult> QueueWorkItem<TResult>(Func<TResult> callback, WorkItemPriority priority = WorkItemPriority.Normal)
        {
            var item = new WorkItem<TResult> { Callback = callback };
            lock (queue)
            {
                if (shutdown)
                    throw new InvalidOperationException("The thread pool has been shut down.");
                int at = queue.FindIndex(q => q.Key < priority);
                queue.Insert(at < 0 ? queue.Count : at, new KeyValuePair<WorkItemPriority, Action>(priority, item.Run));
                if (idle > 0)
                    Monitor.Pulse(queue);
                else if (threads < maxThreads)
                {
                    threads++;
                    var t = new Thread(Work) { IsBackground = true };
                    t.Start();
                }
            }
            return item;
        }

        private void Work()
        {
            while (true)
            {
                Action next;
                lock (queue)
                {
                    while (queue.Count == 0 && !shutdown)
                    {
                        idle++;
                        Monitor.Wait(queue);
                        idle--;
                    }
                    if (queue.Count == 0)
                    {
                        threads--;
                        return;
                    }
                    next = queue[0].Value;
                    queue.RemoveAt(0);
                }
                next();
            }
        }

        public void Shutdown()
        {
            lock (queue)
            {
                shutdown = true;
                queue.Clear();
                Monitor.PulseAll(queue);
            }
        }

        public void Dispose()
        {
            Shutdown();
        }
    }
}
