/*
 * Carries a combined-position query filter as four string properties that read and write their
 * fields directly. There are no checks, and no default other than null.
 */
namespace CLRHSInsTraderApi
{
    public class TALBERIAInsReqQryCombActionPositionField
    {
        /// <summary>
        /// Query filter for combined positions, narrowed by strategy as well.
        /// </summary>
        private string accountIdField;
        private string exchangeIdField;
        private string instrumentIdField;
        private string combStrategyIdField;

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
        /// CombStrategyID is independent of InstrumentID, so either may be set alone or both
        /// together.
        /// </summary>
        public string CombStrategyID
        {
            get { return combStrategyIdField; }
            set { combStrategyIdField = value; }
        }
    }
}
