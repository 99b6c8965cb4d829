/*
 * Carries a position detail query filter as three string properties, each a direct get and set
 * over one field with no validation.
 */
namespace CLRHSInsTraderApi
{
    public class TALBERIAInsReqQryPositionDetailField
    {
        /// <summary>
        /// Position detail query filter. Null fields mean the caller left them unset.
        /// </summary>
        private string accountIdField;
        private string exchangeIdField;
        private string instrumentIdField;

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
        /// <summary>
        /// An empty string is stored unchanged and differs from null.
        /// </summary>
        public string InstrumentID
        {
            get { return instrumentIdField; }
            set { instrumentIdField = value; }
        }
    }
}
