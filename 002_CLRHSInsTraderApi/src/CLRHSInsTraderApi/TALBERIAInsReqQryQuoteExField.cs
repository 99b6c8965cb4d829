/*
 * Holds the filter values for a quote query as four strings and one sbyte, each behind a plain
 * get/set property. There is no validation, so whatever a caller assigns is what a reader gets
 * back.
 */
namespace CLRHSInsTraderApi
{
    public class TALBERIAInsReqQryQuoteExField
    {
        private string accountIdField;
        private string exchangeIdField;
        private string instrumentIdField;
        /// <summary>
        /// Unlike the string fields, which start as null, this starts at 0 when the caller never
        /// sets it.
        /// </summary>
        private sbyte quoteQueryTypeField;
        private string quoteBrokerIdField;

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
        public sbyte QuoteQueryType
        {
            get { return quoteQueryTypeField; }
            set { quoteQueryTypeField = value; }
        }
        public string QuoteBrokerID
        {
            get { return quoteBrokerIdField; }
            set { quoteBrokerIdField = value; }
        }
    }
}
