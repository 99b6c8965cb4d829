/*
 * Carries a quote query filter as four string properties that read and write their fields
 * unchanged, with no checks between them.
 */
namespace CLRHSInsTraderApi
{
    public class TALBERIAInsReqQryQuoteField
    {
        /// <summary>
        /// Quote query filter keyed by the quote system identifier.
        /// </summary>
        private string accountIdField;
        private string exchangeIdField;
        private string instrumentIdField;
        private string quoteSysIdField;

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
        /// QuoteSysID may be set without the other filters, or left null while they are set.
        /// </summary>
        public string QuoteSysID
        {
            get { return quoteSysIdField; }
            set { quoteSysIdField = value; }
        }
    }
}
