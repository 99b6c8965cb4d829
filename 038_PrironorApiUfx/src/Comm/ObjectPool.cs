using System;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// 对象池：空闲对象池按取/还的用法
    /// </summary>
    internal class ObjectPool<TSource> : FreeSourcePool<TSource>
        where TSource : IDisposable
    {
        /// <summary>
        /// 取一个空闲对象，超时(ms)后没有则返回null
        /// </summary>
        public TSource Get(int timeout)
        {
            return GetFreeSourceWithTimeout(timeout);
        }

        /// <summary>
        /// 归还对象
        /// </summary>
        public void Put(TSource source)
        {
            AddFreeSource(source);
        }
    }
}
