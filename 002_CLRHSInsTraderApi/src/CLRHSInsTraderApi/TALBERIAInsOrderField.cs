/*
 * Holds one reported order as a mutable record of identifiers, single-byte codes, prices, volumes
 * and int timestamps. Each public property reads and writes exactly one private field, with no
 * validation, conversion or derived value, so what is read back is always the last value set.
 * Fields are independent, so they can be filled in any order, and a partly filled instance is
 * allowed: unset strings are null and unset numbers and codes are zero. Callers that need
 * remaining volume, time ordering or code meanings must compute them from these raw values.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Uses only the implicit parameterless constructor and declares no Equals or GetHashCode. Two
    /// orders with identical values are therefore different keys in a dictionary or set.
    /// </summary>
    public class TALBERIAInsOrderField
    {
        /// <summary>
        /// One order as reported. Volumes are double, not int, so fractional or very large counts
        /// pass through unchanged.
        /// </summary>
        private string accountIdField;
        /// <summary>
        /// OrderSysID and BrokerOrderID are independent strings. Neither is filled from the other
        /// or from OrderRef.
        /// </summary>
        private string orderSysIdField;
        private string brokerOrderIdField;
        /// <summary>
        /// SessionID and OrderRef are kept together with OrderSysID and BrokerOrderID. This lets an
        /// order be matched either by its local reference or by the system identifier.
        /// </summary>
        private int sessionIdField;
        /// <summary>
        /// OrderRef is a string and SessionID is an int, so a lookup on the pair must allow for a
        /// null OrderRef and a zero SessionID as unset values.
        /// </summary>
        private string orderRefField;
        private string exchangeIdField;
        private string instrumentIdField;
        /// <summary>
        /// Direction, OffsetFlag, HedgeType, OrderStatus and the other sbyte members are
        /// single-byte codes. Their meanings are not defined in this class.
        /// </summary>
        private sbyte directionField;
        private sbyte offsetFlagField;
        private sbyte hedgeTypeField;
        /// <summary>
        /// OrderPrice is a double with no tick or sign check, so zero, negative and fractional
        /// prices are all stored as given.
        /// </summary>
        private double orderPriceField;
        /// <summary>
        /// OrderVolume shares the double type with the other volumes, so whole counts above the int
        /// limit of 2,147,483,647 still fit.
        /// </summary>
        private double orderVolumeField;
        private sbyte orderStatusField;
        /// <summary>
        /// TradeVolume and CancelVolume are stored separately from OrderVolume, and no remainder is
        /// computed. For example, 10 ordered, 3 traded and 2 cancelled leaves 5 open only if the
        /// caller works it out.
        /// </summary>
        private double tradeVolumeField;
        private double cancelVolumeField;
        /// <summary>
        /// TradePrice is stored beside OrderPrice and is not derived from it or from TradeVolume.
        /// </summary>
        private double tradePriceField;
        /// <summary>
        /// Dates and times are plain ints. Their format is whatever the sender supplies, and
        /// nothing checks it.
        /// </summary>
        private int tradingDayField;
        private int insertDateField;
        private int insertTimeField;
        /// <summary>
        /// ReportTime is an int kept apart from InsertTime. Nothing orders or compares the two.
        /// </summary>
        private int reportTimeField;
        /// <summary>
        /// OrderCommand is an int rather than a string, so it has no null state. Zero is its value
        /// until it is set.
        /// </summary>
        private int orderCommandField;
        /// <summary>
        /// MinVolume and SpringPrice are doubles stored as received. Nothing compares MinVolume
        /// with OrderVolume.
        /// </summary>
        private double minVolumeField;
        private double springPriceField;
        /// <summary>
        /// SwapOrderFlag and ForceCloseReason are sbyte codes with range -128 to 127. Each is zero
        /// when unset.
        /// </summary>
        private sbyte swapOrderFlagField;
        private sbyte forceCloseReasonField;
        /// <summary>
        /// Null unless set, even on an order that has no error.
        /// </summary>
        private string errorMsgField;
        /// <summary>
        /// UnderlyingInstrID is not taken from InstrumentID, so both must be set if both are
        /// needed.
        /// </summary>
        private string underlyingInstrIdField;
        private sbyte orderSourceField;
        /// <summary>
        /// Nothing requires CombPositionID, ExchangeAccountID, ProxyOperatorID, ProjectID or
        /// StrategyID to be set. Each stays null until assigned.
        /// </summary>
        private string combPositionIdField;
        private string exchangeAccountIdField;
        private string proxyOperatorIdField;
        private string projectIdField;
        private string strategyIdField;

        public string AccountID
        {
            get { return accountIdField; }
            set { accountIdField = value; }
        }
        public string OrderSysID
        {
            get { return orderSysIdField; }
            set { orderSysIdField = value; }
        }
        public string BrokerOrderID
        {
            get { return brokerOrderIdField; }
            set { brokerOrderIdField = value; }
        }
        public int SessionID
        {
            get { return sessionIdField; }
            set { sessionIdField = value; }
        }
        public string OrderRef
        {
            get { return orderRefField; }
            set { orderRefField = value; }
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
        public sbyte Direction
        {
            get { return directionField; }
            set { directionField = value; }
        }
        public sbyte OffsetFlag
        {
            get { return offsetFlagField; }
            set { offsetFlagField = value; }
        }
        public sbyte HedgeType
        {
            get { return hedgeTypeField; }
            set { hedgeTypeField = value; }
        }
        public double OrderPrice
        {
            get { return orderPriceField; }
            set { orderPriceField = value; }
        }
        public double OrderVolume
        {
            get { return orderVolumeField; }
            set { orderVolumeField = value; }
        }
        public sbyte OrderStatus
        {
            get { return orderStatusField; }
            set { orderStatusField = value; }
        }
        public double TradeVolume
        {
            get { return tradeVolumeField; }
            set { tradeVolumeField = value; }
        }
        public double CancelVolume
        {
            get { return cancelVolumeField; }
            set { cancelVolumeField = value; }
        }
        public double TradePrice
        {
            get { return tradePriceField; }
            set { tradePriceField = value; }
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
        public int OrderCommand
        {
            get { return orderCommandField; }
            set { orderCommandField = value; }
        }
        public double MinVolume
        {
            get { return minVolumeField; }
            set { minVolumeField = value; }
        }
        public double SpringPrice
        {
            get { return springPriceField; }
            set { springPriceField = value; }
        }
        public sbyte SwapOrderFlag
        {
            get { return swapOrderFlagField; }
            set { swapOrderFlagField = value; }
        }
        public sbyte ForceCloseReason
        {
            get { return forceCloseReasonField; }
            set { forceCloseReasonField = value; }
        }
        public string ErrorMsg
        {
            get { return errorMsgField; }
            set { errorMsgField = value; }
        }
        public string UnderlyingInstrID
        {
            get { return underlyingInstrIdField; }
            set { underlyingInstrIdField = value; }
        }
        public sbyte OrderSource
        {
            get { return orderSourceField; }
            set { orderSourceField = value; }
        }
        public string CombPositionID
        {
            get { return combPositionIdField; }
            set { combPositionIdField = value; }
        }
        public string ExchangeAccountID
        {
            get { return exchangeAccountIdField; }
            set { exchangeAccountIdField = value; }
        }
        public string ProxyOperatorID
        {
            get { return proxyOperatorIdField; }
            set { proxyOperatorIdField = value; }
        }
        public string ProjectID
        {
            get { return projectIdField; }
            set { projectIdField = value; }
        }
        public string StrategyID
        {
            get { return strategyIdField; }
            set { strategyIdField = value; }
        }
    }
}
