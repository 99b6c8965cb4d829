// Stands in for the HSQC option component library: the entrust data centre that serves the components.
using System.Collections.Generic;
using System.Linq;
using Prironor.Adapter;
using Prironor.Adapter.Common;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;

namespace HSQC.DataCenter
{
    public class EntrustDataCenter
    {
        private readonly List<Account> _accounts = new List<Account>();
        private readonly HashSet<string> _subscribed = new HashSet<string>();

        /// <summary>The host's data interface the entrust data is read through.</summary>
        public object DataApi { get; private set; }

        public IList<Account> Accounts
        {
            get { lock (_accounts) { return _accounts.ToList(); } }
        }

        /// <summary>Raised on each push of a quote the lines show.</summary>
        public event System.Action Changed;

        public void SetDataApi(object dataApi)
        {
            DataApi = dataApi;
        }

        /// <summary>
        /// What the components show, read through the data interface: the last quote of each
        /// underlying that its user holds contracts on (subscribed), then each of the user's holds. Empty while
        /// the data interface serves no quotes and holds.
        /// </summary>
        public List<string> Lines()
        {
            var lines = new List<string>();
            var quotes = DataApi as IQuoteAdater;
            var trade = DataApi as ITradeAdapter;
            UserBase user = (DataApi as IDataApi)?.User;
            if (quotes == null || trade == null || user == null)
            {
                return lines;
            }
            List<RspQryHold> holds = trade.GetHolds(user);
            foreach (string underlying in holds.Select(h => quotes.GetLatestQuote(h.EntrustCode, h.ExchangeType)?.UnderlyingCode).Where(c => !string.IsNullOrEmpty(c)).Distinct())
            {
                // Its quote is subscribed once, so that each push shows the components again (Changed).
                if (!_subscribed.Contains(underlying) && quotes.Subscribe(nameof(EntrustDataCenter), underlying, "", q => Changed?.Invoke()) == 0) _subscribed.Add(underlying);
                RspQryHQSnapshot quote = quotes.GetLatestQuote(underlying);
                lines.Add(underlying + " " + quote?.CodeName + " " + (quote == null ? "--" : quote.LastPx.ToString()));
            }
            lines.AddRange(holds.Select(h => h.EntrustCode + " " + h.CodeName + " " + (h.EntrustBs == '1' ? "买" : "卖") + " " + h.HoldAmount));
            return lines;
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
