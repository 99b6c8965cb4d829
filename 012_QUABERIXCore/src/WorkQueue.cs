using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace QUABERIX.Core.Common
{
    /// <summary>
    /// 工作队列：排入的动作在后台按顺序逐个执行
    /// </summary>
    public class WorkQueue
    {
        private readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        private int running;

        /// <summary>
        /// 排入一个动作；前一个动作结束后才执行下一个
        /// </summary>
        public void Enqueue(Action work)
        {
            queue.Enqueue(work);
            if (System.Threading.Interlocked.CompareExchange(ref running, 1, 0) == 0)
            {
                Task.Run(() => Run());
            }
        }

        private void Run()
        {
            do
            {
                Action work;
                while (queue.TryDequeue(out work))
                {
                    try { work(); }
                    catch (Exception) { }
                }
                running = 0;
            }
            while (!queue.IsEmpty && System.Threading.Interlocked.CompareExchange(ref running, 1, 0) == 0);
        }
    }
}
