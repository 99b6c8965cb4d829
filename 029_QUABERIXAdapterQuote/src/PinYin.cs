/*
 * Maps each character of a string to its candidate first letters through a shared table, then
 * expands them into every combination, behind a one-time initialisation guarded by one lock. Init
 * runs InitInternal once and then queues InitCompleted listeners on the thread pool.
 * GetFirstPinyin calls Init itself when needed, so callers need no call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
namespace QUABERIX.Adapter.Quote
{
    public static partial class PinYin
    {
        /// <summary>
        /// Each value holds alternative letters for a character, and the first one is used by every
        /// combination. The table is read only under objLock.
        /// </summary>
        private static Dictionary<char, char[]> pinyinFirstLetters;
        private static readonly object objLock;
        public static event EventHandler InitCompleted;
        [MethodImpl(MethodImplOptions.NoInlining)]
        static PinYin()
        {
            pinyinFirstLetters = new Dictionary<char, char[]>(21000);
            objLock = new object();
            _init = false;
        }
        private static bool _init = false;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Init()
        {
            lock (objLock)
            {
                if (_init)
                {
                    return;
                }
                _init = true;
                InitInternal();
            }
            // The event is raised outside the lock, and only by the call that did the
            // initialisation. Each listener runs as its own thread-pool item with a null sender
            // and null arguments, so Init does not wait for them.
            EventHandler completed = InitCompleted;
            if (completed != null)
            {
                foreach (EventHandler listener in completed.GetInvocationList())
                {
                    EventHandler handler = listener;
                    ThreadPool.QueueUserWorkItem(state => handler(null, null));
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] GetFirstPinyin(this string chinessStr)
        {
            lock (objLock)
            {
                if (!_init)
                {
                    // Monitor locks are re-entrant, so Init can take objLock again from inside
                    // this lock.
                    Init();
                }
                List<char[]> pys = new List<char[]>();
                foreach (char c in chinessStr)
                {
                    if (pinyinFirstLetters.ContainsKey(c))
                    {
                        pys.Add(pinyinFirstLetters[c]);
                    }
                    else
                    {
                        // Characters missing from the table are kept unchanged.
                        pys.Add(new char[] { c });
                    }
                }
                List<string> result = new List<string>();
                // The list starts with one empty string, so an empty input returns a single empty
                // result.
                result.Add(string.Empty);
                foreach (char[] charArray in pys)
                {
                    for (int i = 0; i < charArray.Length; i++)
                    {
                        if (i == 0)
                        {
                            for (int p = 0; p < result.Count; p++)
                            {
                                result[p] += charArray[i].ToString();
                            }
                        }
                        else
                        {
                            // Each extra letter copies the combinations so far with their last
                            // letter swapped. For example, a character with ['z','c'] followed by
                            // one with ['x'] gives "z","c" and then "zx","cx".
                            int len = result.Count;
                            for (int p = 0; p < len; p++)
                            {
                                result.Add(result[p].Remove(result[p].Length - 1) + charArray[i].ToString());
                            }
                        }
                    }
                }
                return result.ToArray();
            }
        }
    }
}
