/*
 * Bounded first-in-first-out pool of reusable disposable objects shared between threads. Every
 * access to the list happens under Objlock. AddFreeSource appends at the tail, and
 * GetFreeSourceWithTimeout takes from the head, waiting on hEvent when the pool is empty.
 * AddFreeSource sets the event only when the list goes from empty to one item. A waiter checks the
 * list again after waking, because another thread may have taken that item first. The count
 * property returns the size last stored by a mutating method, while Count() reads the list itself
 * under the lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// TSource must be IDisposable because an object refused by a full pool is disposed on the
    /// spot.
    /// </summary>
    internal class FreeSourcePool<TSource> 
        where TSource:IDisposable
    {

        private object Objlock = new object();
        /// <summary>
        /// 事件
        /// </summary>
        public AutoResetEvent hEvent;
        private List<TSource> myFreeSourceList;
        /// <summary>
        /// Used as the pool's capacity; 1000 unless the constructor taking MaxFreeCount sets it.
        /// </summary>
        private int MaxDelegateID = 1000;
        /// <summary>
        /// Cached size behind the count property; the property reads and writes it without taking
        /// the lock.
        /// </summary>
        private int _count = 0;
        /// <summary>
        /// 对象池中当前对象数
        /// </summary>
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// 构造函数，默认对象池中对象数为1000
        /// </summary>
        public FreeSourcePool()
        {
            Objlock = new object();
            MaxDelegateID = 1000;
            myFreeSourceList = new List<TSource>();
            hEvent = new AutoResetEvent(false);
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="MaxFreeCount">对象池对象数</param>
        public FreeSourcePool(int MaxFreeCount)
        {
            Objlock = new object();
            MaxDelegateID = 1000;
            myFreeSourceList = new List<TSource>();
            hEvent = new AutoResetEvent(false);
            MaxDelegateID = MaxFreeCount;
        }
        /// <summary>
        /// 对象池对象数
        /// </summary>
        /// <returns>对象数</returns>
        public int Count()
        {
            int No = 0;
            lock (Objlock)
            {
                No = myFreeSourceList.Count;
            }
            return No;
        }
        /// <summary>
        /// 清除对象池中Count个数
        /// </summary>
        /// <param name="Count"></param>
        public void Clear(int Count)
        {
            lock (Objlock)
            {
                // Removes items only when more than Count exist. With 5 items, Clear(3) drops the
                // three oldest and leaves 2, but with 3 items, Clear(3) removes none. Removed
                // objects are not disposed.
                if (myFreeSourceList.Count > Count)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        myFreeSourceList.RemoveAt(0);
                    }
                }
                _count = myFreeSourceList.Count;
            }
        }
        /// <summary>
        /// 从对象池中读取一个对象
        /// </summary>
        /// <param name="iTimeOut">超时(ms)</param>
        /// <returns>TSource</returns>
        public TSource GetFreeSourceWithTimeout(int iTimeOut)
        {
            lock (Objlock)
            {
                if (myFreeSourceList.Count > 0)
                {
                    TSource _source = myFreeSourceList[0];
                    myFreeSourceList.RemoveAt(0);
                    _count = myFreeSourceList.Count;
                    return _source;
                }
            }
            // A timeout of zero or less makes this a non-blocking try that returns
            // default(TSource), which is null for reference types.
            if (iTimeOut <= 0)
            {
                return default(TSource);
            }
            // An AutoResetEvent releases one waiter per Set. The list is checked again under the
            // lock because the item behind the signal may already have been taken.
            if (hEvent.WaitOne(iTimeOut, false))
            {
                lock (Objlock)
                {
                    if (myFreeSourceList.Count > 0)
                    {
                        TSource _source = myFreeSourceList[0];
                        myFreeSourceList.RemoveAt(0);
                        _count = myFreeSourceList.Count;
                        return _source;
                    }
                }
                _count = 0;
                return default(TSource);
            }
            else
            {
                return default(TSource);
            }
        }
        /// <summary>
        /// 从对象池中读取一个对象，默认超时时间为100ms
        /// </summary>
        /// <returns>TSource</returns>
        public TSource GetFreeSource()
        {
            return GetFreeSourceWithTimeout(100);
        }
        /// <summary>
        ///增加一个TSource对象到对象池
        /// </summary>
        /// <param name="_funcSource">TSource对象实例</param>
        /// <returns>0表示成功，-6表示对象池已满</returns>
        public int AddFreeSource(TSource _funcSource)
        {
            // A null object is ignored but still reported as success (0).
            if (_funcSource == null)
            {
                return 0;
            }
            lock (Objlock)
            {
                // When the pool is full, the offered object is disposed and -6 is returned.
                if (myFreeSourceList.Count >= MaxDelegateID)
                {
                    _funcSource.Dispose();
                    return -6;
                }
                // An object already in the pool, by Equals, is not added twice, and the call still
                // returns 0.
                if (!myFreeSourceList.Contains(_funcSource))
                {
                    myFreeSourceList.Add(_funcSource);
                }
                // Signals only on the change from empty to one item, which is the state a blocked
                // GetFreeSourceWithTimeout is waiting for.
                if (myFreeSourceList.Count == 1)
                {
                    hEvent.Set();
                }
                _count = myFreeSourceList.Count;
                return 0;
            }
        }

        /// <summary>
        /// 清除对象池中全部对象
        /// </summary>
        /// <returns>清除对象池是否成功</returns>
        public int Clear()
        {
            lock (Objlock)
            {
                _count = 0;
                // Returns -1 when the pool was already empty and 0 after emptying it; objects are
                // removed without being disposed.
                if (myFreeSourceList.Count == 0)
                {
                    return -1;
                }
                myFreeSourceList.Clear();
            }
            return 0;
        }
    }
    
}
