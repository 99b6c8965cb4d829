/*
 * Runs queued actions one at a time, in the order they were added, on a single background thread
 * that the constructor starts. Callers on any thread enqueue work through AddAction, and
 * StopSchedueller drains the queue and waits for the thread to finish.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    ///  单线程任务队列调度器
    /// </summary>
    public class SingleThreadQueueSchedueller
    {
        /// <summary>
        /// 队列
        /// </summary>
        private readonly BlockingCollection<Action> _actions;

        /// <summary>
        /// 工作线程
        /// </summary>
        private readonly Thread _workerThread;

        /// <summary>
        /// 构造调度器
        /// </summary>
        public SingleThreadQueueSchedueller()
        {
            _actions = new BlockingCollection<Action>();
            _workerThread = new Thread(ConsumeAction) { IsBackground = true, Name = "SingleThreadQueueSchedueller" };
            _workerThread.Start();
        }

        /// <summary>
        /// 停止调度器
        /// </summary>
        public void StopSchedueller()
        {
            // Marking the queue complete lets the consuming loop run the actions already queued
            // and then exit, so Join can return. Calling AddAction after this throws
            // InvalidOperationException.
            _actions.CompleteAdding();
            _workerThread.Join();
        }

        /// <summary>
        /// 添加一个任务
        /// </summary>
        /// <param name="action"></param>
        public void AddAction(Action action)
        {
            _actions.Add(action);
        }

        /// <summary>
        /// 消费任务
        /// </summary>
        private void ConsumeAction()
        {
            foreach (var action in _actions.GetConsumingEnumerable())
            {
                // An exception from one action is discarded so the worker thread survives and
                // keeps draining the actions queued after it.
                try
                {
                    action();
                }
                catch
                {

                }
            }
        }
    }
}
