/*
 * Keeps a subscription reference count per code string. RefCounterMgr holds one RefCounter per
 * code in a concurrent dictionary, creating it on the first Increment and never removing it.
 * Increment and Decrement report the code's in-use state after the change. Counts change through
 * Interlocked operations and are clamped at zero on decrement.
 */
using System.Collections.Concurrent;
using System.Threading;

namespace Prironor.Api.HQAPI.Extend
{
    /// <summary>
    /// 代码引用计数器
    /// 用于统一管理代码订阅的引用计数
    /// </summary>
    public class RefCounter
    {
        private int _refnum;
        /// <summary>
        /// 构造函数
        /// </summary>
        public RefCounter()
        {
            this._refnum = 0;
        }

        /// <summary>
        ///  增加引用计数
        /// </summary>
        public void Increment()
        {
            System.Threading.Interlocked.Increment(ref this._refnum);
        }

        /// <summary>
        /// 减少引用计数
        /// </summary>
        public void Decrement()
        {
            System.Threading.Interlocked.Decrement(ref this._refnum);
            // An unmatched decrement, for example from 0 to -1, is reset to 0, so extra
            // unsubscribes leave the count at zero.
            if (this._refnum < 0)
            {
                this._refnum = 0;
            }
        }

        /// <summary>
        /// 是否已经使用 -- 被0次引用返回false
        /// </summary>
        public bool IsUsed { get { return this._refnum > 0; } }

        /// <summary>
        /// 返回引用计数
        /// </summary>
        public int Count { get { return _refnum; } }
    }

    /// <summary>
    /// 引用计数管理器
    /// 用于管理各个代码的引用计数管理器
    /// </summary>
    public class RefCounterMgr
    {
        private ConcurrentDictionary<string,RefCounter> _collection;
        /// <summary>
        /// 构造函数
        /// </summary>
        public RefCounterMgr()
        {
            this._collection = new ConcurrentDictionary<string, RefCounter>();
        }

        /// <summary>
        /// 增加引用计数， 等同于订阅
        /// </summary>
        /// <param name="code">代码</param>
        /// <returns>增加后此代码是否处于被引用状态</returns>
        public bool Increment(string code)
        {
            RefCounter counter = null;
            if (!this._collection.TryGetValue(code, out counter))
            {
                counter = new RefCounter();
                // If another thread added a counter for this code first, GetOrAdd returns that
                // one, so every caller shares a single counter per code.
                counter = this._collection.GetOrAdd(code, counter);
            }
            counter.Increment();
            return counter.IsUsed;
        }

        /// <summary>
        /// 减少引用计数，等同于取消订阅
        /// </summary>
        /// <param name="code">代码</param>
        /// <returns>此代码的订阅是否因此而终止</returns>
        public bool Decrement(string code)
        {
            RefCounter counter = null;
            if (!this._collection.TryGetValue(code, out counter))
            {
                // An unknown code counts as already unsubscribed.
                return true;
            }
            counter.Decrement();
            // True once the count reaches zero, for example after going from 1 to 0.
            return !counter.IsUsed;
        }
    }
}
