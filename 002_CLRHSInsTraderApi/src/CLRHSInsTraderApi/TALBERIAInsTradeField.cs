/*
 * Holds one fill as a mutable record that also carries order-level values, identifiers and profit
 * figures. Each public property is a plain get and set over one private field, with no validation,
 * conversion or cross-field rule. The record holds exactly what was last assigned, and fields may
 * be filled in any order. Unset strings read as null and unset numbers as zero. Any aggregation
 * across fills, such as summing commission or volume, is left to callers.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor or equality members are declared, so fills with the same TradeID are still
    /// different objects unless the caller compares TradeID itself.
    /// </summary>
    public class TALBERIAInsTradeField
    {
        /// <summary>
        /// One fill. TradeVolume is this fill and TotalTradeVolume is the running figure. Nothing
        /// here checks that the total is at least the fill.
        /// </summary>
        private string accountIdField;
        /// <summary>
        /// TradeID, OrderSysID, BrokerOrderID and OrderRef are independent strings. Linking a fill
        /// to its order means matching one of them by hand.
        /// </summary>
        private string tradeIdField;
        private string orderSysIdField;
        private string brokerOrderIdField;
        /// <summary>
        /// SessionID is an int whose unset value is zero.
        /// </summary>
        private int sessionIdField;
        private string orderRefField;
        private string exchangeIdField;
        private string instrumentIdField;
        /// <summary>
        /// Direction, OffsetFlag and HedgeType are sbyte codes limited to -128 to 127, and each is
        /// zero when unset.
        /// </summary>
        private sbyte directionField;
        private sbyte offsetFlagField;
        private sbyte hedgeTypeField;
        /// <summary>
        /// TradeVolume and TradePrice are doubles for this fill. A fill of 3 at 10.5 stores exactly
        /// those numbers, and no notional such as 31.5 is computed.
        /// </summary>
        private double tradeVolumeField;
        private double tradePriceField;
        /// <summary>
        /// TradingDay is kept apart from TradeDate and TradeTime, and no member compares them.
        /// </summary>
        private int tradingDayField;
        /// <summary>
        /// Order-level values are carried on each fill. This lets a fill be read without looking up
        /// the order.
        /// </summary>
        private double totalTradeVolumeField;
        private double orderPriceField;
        /// <summary>
        /// OrderVolume and OrderPrice hold the order's values as given, so they can differ from
        /// TradePrice and TradeVolume without any check.
        /// </summary>
        private double orderVolumeField;
        /// <summary>
        /// OrderStatus is an sbyte code stored on this fill and not updated by anything here.
        /// </summary>
        private sbyte orderStatusField;
        private int tradeDateField;
        private int tradeTimeField;
        /// <summary>
        /// Commission for this record only. It is not added into any account total here.
        /// </summary>
        private double commissionField;
        /// <summary>
        /// UnderlyingInstrID, CombPositionID and ExchangeAccountID stay null unless assigned.
        /// </summary>
        private string underlyingInstrIdField;
        private string combPositionIdField;
        private string exchangeAccountIdField;
        /// <summary>
        /// The plain and by-date close profit are both carried. The same rule applies as on the
        /// account record.
        /// </summary>
        private double closeProfitField;
        private double closeProfitByDateField;
        /// <summary>
        /// ProxyOperatorID, ProjectID and StrategyID are plain strings stored as given, and empty
        /// strings are not turned into null.
        /// </summary>
        private string proxyOperatorIdField;
        private string projectIdField;
        private string strategyIdField;

        public string AccountID
        {
            get { return accountIdField; }
            set { accountIdField = value; }
        }
        public string TradeID
        {
            get { return tradeIdField; }
            set { tradeIdField = value; }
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
        public double TradeVolume
        {
            get { return tradeVolumeField; }
            set { tradeVolumeField = value; }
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
        public double TotalTradeVolume
        {
            get { return totalTradeVolumeField; }
            set { totalTradeVolumeField = value; }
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
        public int TradeDate
        {
            get { return tradeDateField; }
            set { tradeDateField = value; }
        }
        public int TradeTime
        {
            get { return tradeTimeField; }
            set { tradeTimeField = value; }
        }
        public double Commission
        {
            get { return commissionField; }
            set { commissionField = value; }
        }
        public string UnderlyingInstrID
        {
            get { return underlyingInstrIdField; }
            set { underlyingInstrIdField = value; }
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
        public double CloseProfit
        {
            get { return closeProfitField; }
            set { closeProfitField = value; }
        }
        public double CloseProfitByDate
        {
            get { return closeProfitByDateField; }
            set { closeProfitByDateField = value; }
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
