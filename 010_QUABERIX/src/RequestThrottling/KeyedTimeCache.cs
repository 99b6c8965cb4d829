/*
 * Stores timestamped CacheItem values grouped by an arbitrary key in one shared Instance.
 * HasRecentEntry reports whether an equal item was recorded within one second of a given moment
 * and drops older matches. MarkOlderEntries calls TPiHBujsiY to set apart the newest equal item
 * from the rest.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using GRGbU1YiMNQ6ADywtq;

namespace RequestThrottling
{
    internal class KeyedTimeCache
    {
        internal static KeyedTimeCache Instance;
        /// <summary>
        /// The inner key is the timestamp, so a second item added under the same key and DateTime
        /// is not stored.
        /// </summary>
        public ConcurrentDictionary<object, ConcurrentDictionary<DateTime, CacheItem>> entries =
            new ConcurrentDictionary<object, ConcurrentDictionary<DateTime, CacheItem>>();

        public void Add(object c, DateTime m, CacheItem o)
        {
            if (!entries.ContainsKey(c))
            {
                var dt = new ConcurrentDictionary<DateTime, CacheItem>();
                dt.TryAdd(m, o);
                entries.TryAdd(c, dt);
            }
            else
                entries[c].TryAdd(m, o);
        }

        public void Remove(object c, DateTime m, CacheItem o)
        {
            if (entries.ContainsKey(c))
            {
                entries[c].TryRemove(m, out o);
            }
        }

        public void MarkOlderEntries(object c, CacheItem m, System.DateTime o)
        {
            if (!entries.ContainsKey(c)) return;
                var list = entries[c].Where(s => s.Value.Equals(m));
                if (list.Count() == 0)
                {
                    return;
                }
                // Newest equal item gets TPiHBujsiY(false), every older one TPiHBujsiY(true); the
                // DateTime argument is never read.
                var i = 0; foreach(var dt in list.OrderByDescending(x => x.Key))
            {
                dt.Value.TPiHBujsiY(i != 0);
                i++;
            }
        }

        public bool HasRecentEntry(object c, CacheItem m, DateTime o)
        {

            if (!entries.ContainsKey(c)) return false;
            var list = entries[c].Where(s => s.Value.Equals(m));
            if (list.Count() == 0)
            {
                return false;
            }
            var pack = new List<KeyValuePair<DateTime, CacheItem>>();
            var isTrue = false;
            foreach (var dt in list)
            {
                // With o at 10:00:01.500, an entry at 10:00:00.600 is 900 ms back and counts; one
                // at 10:00:00.000 is 1500 ms back and gets removed. Entries after o give negative
                // spans and count too.
                if ((o - dt.Key).TotalMilliseconds <= 1000)
                {
                    isTrue = true;
                }
                else
                {
                    pack.Add(dt);
                }
            }
            foreach (var dt in pack)
            {
                CacheItem removeTick = null;
                entries[c].TryRemove(dt.Key, out removeTick);
            }
            return isTrue;
        }

        /// <summary>
        /// Runs once before the type is first used, so Instance is set before any read.
        /// </summary>
        static KeyedTimeCache()
        {
            Instance = new KeyedTimeCache();
        }
    }
}
