// Stands in for the HSQC option component library: the entrust data centre that serves the components.
using System.Collections.Generic;
using System.Linq;

namespace HSQC.DataCenter
{
    public class EntrustDataCenter
    {
        private readonly List<Account> _accounts = new List<Account>();

        /// <summary>The host's data interface the entrust data is read through.</summary>
        public object DataApi { get; private set; }

        public IList<Account> Accounts
        {
            get { lock (_accounts) { return _accounts.ToList(); } }
        }

        public void SetDataApi(object dataApi)
        {
            DataApi = dataApi;
        }

        /// <summary>An account already held (same ID and type) is not added twice.</summary>
        public void AddAccount(Account account)
        {
            lock (_accounts)
            {
                if (!_accounts.Any(a => a.AccountID == account.AccountID && a.AccountType == account.AccountType))
                {
                    _accounts.Add(account);
                }
            }
        }
    }
}
