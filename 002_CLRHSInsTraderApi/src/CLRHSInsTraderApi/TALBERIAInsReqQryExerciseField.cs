/*
 * Carries an exercise query filter as four string properties, each a direct get and set over one
 * field. Any combination may be set, and the rest stay null.
 */
namespace CLRHSInsTraderApi
{
    public class TALBERIAInsReqQryExerciseField
    {
        /// <summary>
        /// Exercise query filter. Unset fields stay null.
        /// </summary>
        private string accountIdField;
        private string exchangeIdField;
        private string instrumentIdField;
        private string exerciseOrderSysIdField;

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
        /// An empty string here is stored as is and is not turned into null.
        /// </summary>
        public string ExerciseOrderSysID
        {
            get { return exerciseOrderSysIdField; }
            set { exerciseOrderSysIdField = value; }
        }
    }
}
