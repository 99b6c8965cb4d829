/*
 * Carries a trade query filter as four independent string properties, each a direct get and set
 * over one field with no validation or trimming.
 */
namespace CLRHSInsTraderApi
{
    public class TALBERIAInsReqQryTradeField
    {
        /// <summary>
        /// Trade query filter. Every field starts null until it is assigned.
        /// </summary>
        private string accountIdField;
        private string exchangeIdField;
        private string instrumentIdField;
        private string exchangeAccountIdField;

        public string AccountID
        {
            get { return accountIdField; }
            set { accountIdField = value; }
        }
        public string ExchangeID
        {
            get { return exchangeIdField; }
            set { exchangeIdField = value; }
        }
        public string InstrumentID
        {
            get { return instrumentIdField; }
            set { instrumentIdField = value; }
        }
        /// <summary>
        /// ExchangeAccountID is separate from AccountID, and setting one never fills the other.
        /// </summary>
        public string ExchangeAccountID
        {
            get { return exchangeAccountIdField; }
            set { exchangeAccountIdField = value; }
        }
    }
}
