/*
 * Holds one two-sided quote as a mutable record: account, exchange and instrument fields, a bid
 * leg and an ask leg with matching shapes, then identifiers and int timestamps. Every property is
 * a plain get and set over one private field, with no check, event or derived value, so the legs
 * can be filled independently and in any order. Nothing ties a bid member to its ask counterpart,
 * so keeping the two legs consistent is left to the caller. Unset strings read as null and unset
 * numbers as zero.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor or equality members are declared. Instances start with default values and
    /// compare by reference.
    /// </summary>
    public class TALBERIAInsQuoteField
    {
        /// <summary>
        /// One two-sided quote. Each side keeps its own offset, hedge, price, volume, system
        /// identifier, broker identifier and reference, and there is one shared OrderStatus.
        /// </summary>
        private string accountIdField;
        private string exchangeIdField;
        private string instrumentIdField;
        /// <summary>
        /// QuoteBrokerID is a quote-level string kept apart from the per-leg BidBrokerOrderID and
        /// AskBrokerOrderID. Setting it changes neither of them.
        /// </summary>
        private string quoteBrokerIdField;
        /// <summary>
        /// The quote has a single OrderStatus even though it has two legs, so one leg's state
        /// cannot be stored apart from the other's here.
        /// </summary>
        private sbyte orderStatusField;
        private sbyte bidOffsetFlagField;
        private sbyte bidHedgeTypeField;
        /// <summary>
        /// The bid and ask prices are not checked against each other. A bid above the ask is stored
        /// unchanged.
        /// </summary>
        private double bidOrderPriceField;
        /// <summary>
        /// Bid and ask volumes are separate doubles. They need not be equal, and zero on one side
        /// is stored like any other value.
        /// </summary>
        private double bidOrderVolumeField;
        private sbyte askOffsetFlagField;
        private sbyte askHedgeTypeField;
        private double askOrderPriceField;
        private double askOrderVolumeField;
        /// <summary>
        /// QuoteRef is the quote-level reference, separate from BidOrderRef and AskOrderRef. None
        /// of the three is generated here.
        /// </summary>
        private string quoteRefField;
        /// <summary>
        /// Links the quote to the request it answers, if any. Null when unset.
        /// </summary>
        private string forQuoteSysIdField;
        /// <summary>
        /// ErrorMsg stays null until set and is not cleared when OrderStatus changes.
        /// </summary>
        private string errorMsgField;
        /// <summary>
        /// QuoteSysID, BidOrderSysID and AskOrderSysID are three independent strings. Filling the
        /// quote identifier leaves both leg identifiers null.
        /// </summary>
        private string quoteSysIdField;
        private string bidOrderSysIdField;
        private string askOrderSysIdField;
        private string bidBrokerOrderIdField;
        private string askBrokerOrderIdField;
        private string bidOrderRefField;
        private string askOrderRefField;
        /// <summary>
        /// SessionID is an int with zero as its unset value, and one value serves both legs.
        /// </summary>
        private int sessionIdField;
        /// <summary>
        /// TradingDay, InsertDate, InsertTime and ReportTime are ints accepted without format or
        /// order checks, so a ReportTime below InsertTime is stored as given.
        /// </summary>
        private int tradingDayField;
        private int insertDateField;
        private int insertTimeField;
        private int reportTimeField;
        /// <summary>
        /// A signed byte code. Zero if never set.
        /// </summary>
        private sbyte topOrderTypeField;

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
        public string QuoteBrokerID
        {
            get { return quoteBrokerIdField; }
            set { quoteBrokerIdField = value; }
        }
        public sbyte OrderStatus
        {
            get { return orderStatusField; }
            set { orderStatusField = value; }
        }
        public sbyte BidOffsetFlag
        {
            get { return bidOffsetFlagField; }
            set { bidOffsetFlagField = value; }
        }

        public sbyte BidHedgeType
        {
            get { return bidHedgeTypeField; }
            set { bidHedgeTypeField = value; }
        }
        public double BidOrderPrice
        {
            get { return bidOrderPriceField; }
            set { bidOrderPriceField = value; }
        }
        public double BidOrderVolume
        {
            get { return bidOrderVolumeField; }
            set { bidOrderVolumeField = value; }
        }
        public sbyte AskOffsetFlag
        {
            get { return askOffsetFlagField; }
            set { askOffsetFlagField = value; }
        }
        public sbyte AskHedgeType
        {
            get { return askHedgeTypeField; }
            set { askHedgeTypeField = value; }
        }
        public double AskOrderPrice
        {
            get { return askOrderPriceField; }
            set { askOrderPriceField = value; }
        }
        public double AskOrderVolume
        {
            get { return askOrderVolumeField; }
            set { askOrderVolumeField = value; }
        }
        public string QuoteRef
        {
            get { return quoteRefField; }
            set { quoteRefField = value; }
        }
        public string ForQuoteSysID
        {
            get { return forQuoteSysIdField; }
            set { forQuoteSysIdField = value; }
        }
        public string ErrorMsg
        {
            get { return errorMsgField; }
            set { errorMsgField = value; }
        }
        public string QuoteSysID
        {
            get { return quoteSysIdField; }
            set { quoteSysIdField = value; }
        }
        public string BidOrderSysID
        {
            get { return bidOrderSysIdField; }
            set { bidOrderSysIdField = value; }
        }
        public string AskOrderSysID
        {
            get { return askOrderSysIdField; }
            set { askOrderSysIdField = value; }
        }
        public string BidBrokerOrderID
        {
            get { return bidBrokerOrderIdField; }
            set { bidBrokerOrderIdField = value; }
        }
        public string AskBrokerOrderID
        {
            get { return askBrokerOrderIdField; }
            set { askBrokerOrderIdField = value; }
        }
        public string BidOrderRef
        {
            get { return bidOrderRefField; }
            set { bidOrderRefField = value; }
        }
        public string AskOrderRef
        {
            get { return askOrderRefField; }
            set { askOrderRefField = value; }
        }
        public int SessionID
        {
            get { return sessionIdField; }
            set { sessionIdField = value; }
        }
        public int TradingDay
        {
            get { return tradingDayField; }
            set { tradingDayField = value; }
        }
        public int InsertDate
        {
            get { return insertDateField; }
            set { insertDateField = value; }
        }
        public int InsertTime
        {
            get { return insertTimeField; }
            set { insertTimeField = value; }
        }
        public int ReportTime
        {
            get { return reportTimeField; }
            set { reportTimeField = value; }
        }
        public sbyte TopOrderType
        {
            get { return topOrderTypeField; }
            set { topOrderTypeField = value; }
        }
    }
}
