/*
 * Carries a lock query filter as four string properties that store and return values unchanged. No
 * member checks or combines them.
 */
namespace CLRHSInsTraderApi
{
    public class TALBERIAInsReqQryLockField
    {
        /// <summary>
        /// Lock query filter, keyed by underlying rather than instrument.
        /// </summary>
        private string accountIdField;
        private string exchangeIdField;
        private string underlyingInstrIdField;
        private string lockOrderSysIdField;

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
        public string UnderlyingInstrID
        {
            get { return underlyingInstrIdField; }
            set { underlyingInstrIdField = value; }
        }
        /// <summary>
        /// LockOrderSysID is independent of UnderlyingInstrID, so a system identifier can be set
        /// with or without an underlying.
        /// </summary>
        public string LockOrderSysID
        {
            get { return lockOrderSysIdField; }
            set { lockOrderSysIdField = value; }
        }
    }
}
