/*
 * Records quote requests per key object and per timestamp so that repeated requests can be
 * detected. HasRecentEntry reports whether a request equal to the given one, as judged by
 * QuoteQueryRequest.Equals, was stored within 1000 ms of the given time, and it drops older equal
 * ones. FlagStaleEntries sets IncludeDelisted on equal requests by age. All callers share the one
 * Instance created in the static constructor.
 */
using QuoteRequests;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace RequestThrottling
{
    /// <summary>
    /// 硬件请求缓存
    /// </summary>
    class TimedEntryCache 
    {
        #region 单例模式
        internal static TimedEntryCache Instance;

        public ConcurrentDictionary<object, ConcurrentDictionary<DateTime, QuoteQueryRequest>> EntriesByKey;

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimedEntryCache()
        {
            //请求缓存
            EntriesByKey = new ConcurrentDictionary<object, ConcurrentDictionary<DateTime, QuoteQueryRequest>>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static TimedEntryCache()
        {
            Instance = new TimedEntryCache();
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEntry(object c, DateTime m, QuoteQueryRequest o)
        {
            if (!EntriesByKey.ContainsKey(c))
            {
                var d = new ConcurrentDictionary<DateTime, QuoteQueryRequest>();
                // A new key's inner dictionary starts out holding only this entry.
                d.TryAdd(m, o);

                EntriesByKey.TryAdd(c, d);
            }
            else
            {
                //可能由于与主线程时间差的原因，相同键值的数据可能存在延迟，暂时丢弃时间戳相同的数据
                EntriesByKey[c].TryAdd(m, o);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveEntry(object c, DateTime m, QuoteQueryRequest o)
        {
            if (EntriesByKey.ContainsKey(c))
            {
                // Removal goes by timestamp alone. The request argument is not compared and is
                // only reused as the out target.
                EntriesByKey[c].TryRemove(m,out o);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlagStaleEntries(object c, QuoteQueryRequest m, DateTime o)
        {
            if (!EntriesByKey.ContainsKey(c)) return;

            // Where is deferred, so the filter runs again for Count and again for the ordering
            // below.
            var _last = EntriesByKey[c].Where(s => s.Value.Equals(m));
            if (_last.Count() == 0) return;

            //按时间倒序，最新的记录置为false，其余记录置为true
            int i = 0;
            foreach (var s in _last.OrderByDescending(x => x.Key))
            {
                // Example: for equal requests stored at 10:00:00, 10:00:01 and 10:00:02, the one
                // at 10:00:02 ends with false and the other two end with true.
                s.Value.IncludeDelisted = i != 0;
                i++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasRecentEntry(object c, QuoteQueryRequest m, DateTime o)
        {
            if (!EntriesByKey.ContainsKey(c)) return false;

            var _last = EntriesByKey[c].Where(s => s.Value.Equals(m));
            if (_last.Count() == 0) return false;

            //1s内存在相同的请求记录
            bool bTag = false;
            //超过1秒的旧有记录移除
            List<KeyValuePair<DateTime, QuoteQueryRequest>> _need_remove = new List<KeyValuePair<DateTime, QuoteQueryRequest>>();

            foreach (var s in _last)
            {
                // The window is inclusive. With o at 12:00:01.500, an entry at 12:00:00.500
                // (exactly 1000 ms) counts as recent, while one at 12:00:00.400 is queued for
                // removal. Timestamps later than o give negative spans, so they also count as
                // recent.
                if ((o - s.Key).TotalMilliseconds <= 1000)
                {
                    bTag = true;
                }
                else
                {
                    _need_remove.Add( s);
                }
            }

            #region remove caches older than 1s
            // Only equal requests outside the window are removed, and other requests under the
            // same key stay. The returned result still reflects any recent match found above.
            foreach (var s in _need_remove)
            {
                QuoteQueryRequest _del;
                EntriesByKey[c].TryRemove(s.Key, out _del);
            }
            #endregion
            //返回结果
            return bTag;
        }
    }
}
