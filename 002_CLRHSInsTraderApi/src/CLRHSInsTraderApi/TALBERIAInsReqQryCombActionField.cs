/*
 * Carries the filter for a combination action query as four independent string properties. Each is
 * a plain get and set over its field, with no trimming or validation.
 */
namespace CLRHSInsTraderApi
{
    public class TALBERIAInsReqQryCombActionField
    {
        /// <summary>
        /// Combination action query filter. Unset fields stay null.
        /// </summary>
        private string accountIdField;
        private string combOrderSysIdField;
        private string exchangeIdField;
        private string instrumentIdField;

        public string AccountID
        {
            get { return accountIdField; }
            set { accountIdField = value; }
        }
        /// <summary>
        /// CombOrderSysID is kept as given, and an empty string and null are different values here.
        /// </summary>
        public string CombOrderSysID
        {
            get { return combOrderSysIdField; }
            set { combOrderSysIdField = value; }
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
    }
}
