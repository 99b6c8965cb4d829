/*
 * Carries the filter values for an order query in six settable properties: five strings and one
 * sbyte. The class has no logic or checks. Each property only reads and writes its own private
 * field, so any value, null included, is stored exactly as the caller gives it.
 */
namespace CLRHSInsTraderApi
{
    public class TALBERIAInsReqQryOrderField
    {
        private string accountIdField;
        private string exchangeIdField;
        private string instrumentIdField;
        private string orderSysIdField;
        private string exchangeAccountIdField;
        /// <summary>
        /// As a signed byte this holds -128 to 127. If never set it stays 0, while the unset string
        /// fields stay null.
        /// </summary>
        private sbyte queryTypeField;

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
        public string OrderSysID
        {
            get { return orderSysIdField; }
            set { orderSysIdField = value; }
        }
        public string ExchangeAccountID
        {
            get { return exchangeAccountIdField; }
            set { exchangeAccountIdField = value; }
        }
        public sbyte QueryType
        {
            get { return queryTypeField; }
            set { queryTypeField = value; }
        }
    }
}
