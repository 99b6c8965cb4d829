/*
 * Tracks which subscriber objects get real-time quotes for each product, keyed by ProdCode and
 * Mic. Add and remove return true only when a product's subscriber set is created or deleted, so
 * callers can start or stop a feed once per product. All dictionary access runs under one monitor,
 * which Lock and Unlock also expose.
 */
using System.Collections.Generic;
using QUABERIX.Common.Models;

namespace QUABERIX.QuoteAdapter.QuoteCommon
{
    public class SubscribeManager
    {
        private readonly object SubscribersLock;

        
        private Dictionary<string, HashSet<object>> subscribers;

        public SubscribeManager()
        {
            SubscribersLock = new object();
            subscribers = new Dictionary<string, HashSet<object>>();
        }

        
        /// <summary>
        /// Pair this with Unlock on the same thread. Monitor is reentrant, so a thread holding the
        /// lock can still call Subscribe or IsSubscribed.
        /// </summary>
        public void Lock()
        {
            System.Threading.Monitor.Enter(SubscribersLock);
        }

        public void Unlock()
        {
            System.Threading.Monitor.Exit(SubscribersLock);
        }

        public bool Subscribe(object target, QuoteCode product, SubscribeType subType)
        {
            // For example, ProdCode "700" with Mic "XHKG" gives the key "700_XHKG".
            var key = product.ProdCode + "_" + product.Mic;
            switch (subType)
            {
                case SubscribeType.Real:
                    return AddSubscribers(key, target);
                case SubscribeType.CancelReal:
                    return RemoveSubscribers(key, target);
                default:
                    return false;
            }
        }

        
        public bool IsSubscribed(object target, QuoteCode product)
        {
            lock (SubscribersLock)
            {
                var key = product.ProdCode + "_" + product.Mic;
                return subscribers.ContainsKey(key) && subscribers[key].Contains(target);
            }
        }

        
        private bool AddSubscribers(string key, object x)
        {
            lock (SubscribersLock)
            {
                var newContained = subscribers.ContainsKey(key);
                if (!newContained)
                {
                    subscribers.Add(key, new HashSet<object>());
                }

                if (!subscribers[key].Contains(x))
                {
                    subscribers[key].Add(x);
                }

                // True only for a product's first subscriber; adding a target that is already
                // present changes nothing and returns false.
                return !newContained;
            }
        }

        
        private bool RemoveSubscribers(string key, object x)
        {
            lock (SubscribersLock)
            {
                if (!subscribers.ContainsKey(key)) return false;

                if (subscribers[key].Contains(x))
                {
                    subscribers[key].Remove(x);
                }

                // Empty sets are dropped, so every stored key has at least one subscriber; true
                // means the last one has left.
                if (subscribers[key].Count == 0)
                {
                    subscribers.Remove(key);
                    return true;
                }
                return false;
            }
        }
    }
}
