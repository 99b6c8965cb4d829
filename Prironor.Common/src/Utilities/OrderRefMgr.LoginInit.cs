using System.Collections.Concurrent;
using Prironor.DataModel.Common;

namespace Prironor.Common.Utilities
{
    /// <summary>
    /// Order references per trading account (the operator when there is one, else the fund
    /// account): a logged-in account numbers its orders on from the highest reference and the
    /// session its login reported, and past every reference its orders report.
    /// </summary>
    public partial class OrderRefMgr
    {
        private static readonly OrderRefMgr _instance = new OrderRefMgr();

        private readonly ConcurrentDictionary<string, int> _nextOrderRef = new ConcurrentDictionary<string, int>();

        public static OrderRefMgr GetInstance()
        {
            return _instance;
        }

        internal static string AccountKey(UserBase user)
        {
            return string.IsNullOrEmpty(user.OperatorNo) ? user.AccountID : user.OperatorNo;
        }

        /// <summary>
        /// Called after a login has stored MaxOrderRef and SessionID in the user.
        /// </summary>
        public void Init(UserBase user)
        {
            int maxOrderRef;
            int.TryParse(user.MaxOrderRef, out maxOrderRef);
            string key = AccountKey(user);
            // A login again in the same run keeps the numbering it has reached.
            RaiseNextOrderRef(key, maxOrderRef + 1);
        }
    }
}
