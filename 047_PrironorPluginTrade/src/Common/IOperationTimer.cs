using System;

namespace Prironor.Plugin.Trade.Common
{
    /// <summary>
    /// 内部定时器
    /// </summary>
    public interface IOperationTimer : IDisposable
    {
        /// <summary>
        /// 设置定时器到期时间及延续时间
        /// </summary>
        /// <param name="dueTime">指定要启动的Timer中第一次引发回调前经过的时间量(ms)。指定Timeout.Infinite阻止定时器启动</param>
        /// <param name="period">两次回调之间的时间段(ms)。指定Timeout.Infinite来禁用定期信号</param>
        void Change(Int32 dueTime, Int32 period);

        /// <summary>
        /// 暂停定时器
        /// </summary>
        void Pause();

        /// <summary>
        /// 通知定时器到期
        /// </summary>
        /// <param name="dueTime"></param>
        void Notify(Int32 dueTime);

        /// <summary>
        /// 重置定时器
        /// </summary>
        void ResetNotify();

        /// <summary>
        /// 激活定时器
        /// </summary>
        void Active();
    }
}
