using System.Collections.Concurrent;
using System.Threading;
using System.Reflection;
namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// Process-wide singleton that runs queued callbacks one at a time on a single background
    /// thread, so callbacks never overlap and run in the order they were queued.
    /// </summary>
    public class PagingData
    {
        /// <summary>
        /// 队列
        /// </summary>
        private BlockingCollection<PageParamInfo> queue;
        private Thread _work_thread;

        private static readonly PagingData _instance = new PagingData();

        private PagingData()
        {
            queue = new BlockingCollection<PageParamInfo>();
            // The thread is a background thread, so it never keeps the process alive and any
            // callbacks still queued are dropped at exit.
            _work_thread = new Thread(Work);
            _work_thread.IsBackground = true;
            _work_thread.Start();
        }

        /// <summary>
        /// 获取一个该类实例
        /// </summary>
        /// <returns>PagingData类实例</returns>
        public static PagingData GetInstance()
        {
            return _instance;
        }
        private void Work()
        {
            // GetConsumingEnumerable blocks while the queue is empty and ends only after
            // CompleteAdding; an exception thrown by a callback is caught, so the thread keeps
            // running and later callbacks still run.
            foreach (var param in queue.GetConsumingEnumerable())
            {
                // Null entries are skipped; a null method or argument count that does not match
                // the method still throws, and that exception is caught here on the worker thread.
                if (param != null)
                {
                    try
                    {
                        param.method.Invoke(param.owner, param.param);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 将引发回调的处理对象、成员方法、参数加入队列，由当前单例对象的工作线程完成回调
        /// </summary>
        /// <param name="owner">创建委托的对象，也就是调用回调方法的所有者</param>
        /// <param name="method">回调方法的元数据信息</param>
        /// <param name="para1">方法参数1</param>
        /// <param name="para2">方法参数2</param>
        public void EnterQueue(object owner, MethodBase method, object para1, object para2)
        {
            // The method is invoked with exactly two arguments, so it must take two parameters
            // whose types accept para1 and para2.
            PageParamInfo info = new PageParamInfo();
            info.owner = owner;
            info.method = method;
            info.param = new object[] { para1, para2 };
            queue.Add(info);
        }

        /// <summary>
        /// 加入分页处理队列
        /// </summary>
        /// <param name="pdata">分页参数包</param>
        public void EnterQueue(PageParamInfo pdata)
        {
            // Entries queued here may be null, which the worker skips.
            queue.Add(pdata);
        }

        /// <summary>
        /// The running worker thread holds a reference to this instance through Work, so this
        /// finalizer is not expected to run while the process is alive.
        /// </summary>
        ~PagingData()
        {
            queue.CompleteAdding();
        }
    }
}
