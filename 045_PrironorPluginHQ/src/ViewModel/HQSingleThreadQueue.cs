/*
 * Runs queued callbacks one at a time, in the order they were added, on one background thread.
 * Callers add an action with its argument, and the thread waits while the queue is empty. Stopping
 * lets the thread finish the items already queued before it returns.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Prironor.Plugin.HQ.ViewModel
{
    public class DoActionParam
    {
        public object obj;
        public Action<object> fun;
    }

    public class HQSingleThreadQueue
    {
        private readonly BlockingCollection<DoActionParam> _queue;
        private readonly Thread _consumeThread;

        public HQSingleThreadQueue()
        {
            _queue = new BlockingCollection<DoActionParam>();

            // As a background thread, it does not keep the process alive if StopSchedueller is
            // never called.
            _consumeThread = new Thread(Consume)
            {
                IsBackground = true,
                Name = "HQQueue"
            };

            _consumeThread.Start();
        }

        public void StopSchedueller()
        {
            // After this call the loop ends once the queue is drained, and Join waits for that;
            // any later AddActionParam call throws InvalidOperationException.
            _queue.CompleteAdding();
            _consumeThread.Join();
        }

        public void AddActionParam(DoActionParam action)
        {
            _queue.Add(action);
        }

        private void Consume()
        {
            foreach (var doActionParam in _queue.GetConsumingEnumerable())
            {
                try
                {
                    // An entry with a null fun is skipped.
                    doActionParam.fun?.Invoke(doActionParam.obj);
                }
                catch
                {
                    // ignore, so a failing task doesn't stop the following ones
                }
            }
        }
    }
}
