using System.Collections.Concurrent;
using Prironor.DataModel.Common;

namespace Prironor.Common.Utilities
{
    /// <summary>
    /// Handing out order references, and the caller's own reference (StpOrderRef) an order was
    /// sent with, found again from the session and order reference the counter reports.
    /// </summary>
    public partial class OrderRefMgr
    {
        private readonly object _refLock = new object();

        private readonly ConcurrentDictionary<string, string> _stpOrderRefs = new ConcurrentDictionary<string, string>();

        private static string RefKey(string account, int sessionNo, string orderRef)
        {
            return account + "|" + sessionNo + "|" + orderRef;
        }

        /// <summary>
        /// The next order reference of the user's trading account; 0 on success, -1 without a user.
        /// </summary>
        public int GetOrderRef(UserBase user, ref string orderRef, OrderRefSource refSource = OrderRefSource.MTOrderRef, string stpOrderRef = null)
        {
            if (user == null)
            {
                return -1;
            }
            string key = AccountKey(user);
            int next;
            lock (_refLock)
            {
                next = _nextOrderRef.GetOrAdd(key, 1);
                _nextOrderRef[key] = next + 1;
            }
            orderRef = next.ToString();
            if (!string.IsNullOrEmpty(stpOrderRef))
            {
                _stpOrderRefs[RefKey(key, user.SessionID, orderRef)] = stpOrderRef;
            }
            return 0;
        }

        /// <summary>
        /// The StpOrderRef given with the order of that account, session and reference; null when
        /// the order was not sent with one from here. Every order the counter reports passes here,
        /// so the account's next reference goes on after each numeric one reported (the login's
        /// order query holds those of earlier runs of the trade day).
        /// </summary>
        public string MatchStpOrderRef(string account, int sessionNo, string entrustReference)
        {
            int reported;
            if (account != null && int.TryParse(entrustReference, out reported))
            {
                RaiseNextOrderRef(account, reported + 1);
            }
            string stpOrderRef;
            return _stpOrderRefs.TryGetValue(RefKey(account, sessionNo, entrustReference), out stpOrderRef) ? stpOrderRef : null;
        }

        /// <summary>
        /// Moves the account's next reference up to next, under the lock that numbering holds;
        /// it is never lowered.
        /// </summary>
        private void RaiseNextOrderRef(string key, int next)
        {
            lock (_refLock)
            {
                if (_nextOrderRef.GetOrAdd(key, next) < next)
                {
                    _nextOrderRef[key] = next;
                }
            }
        }
    }
}
