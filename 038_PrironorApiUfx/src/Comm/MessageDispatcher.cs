using Prironor.Api.Ufx.Threading;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// 消息分发：在通讯线程池的后台线程上按到达顺序处理收到的消息
    /// </summary>
    internal class MessageDispatcher : T2CommThreadPool
    {
        public MessageDispatcher(string traceFlag) : base(traceFlag)
        {
        }

        public void Start()
        {
            StartThread();
        }

        public void Stop()
        {
            StopThread();
        }

        /// <summary>
        /// 收到消息时的处理
        /// </summary>
        public void SetReceivedHandler(OnReceivedEventHandler handler)
        {
            OnReceivedEvent += handler;
        }

        /// <summary>
        /// 消息处理完后的回收
        /// </summary>
        public void SetReleaseHandler(OnReceivedExceptionHandler handler)
        {
            OnReceivedExceptionEvent += handler;
        }
    }
}
