/*
 * Holds one combine or split action as a mutable record of identifiers, single-byte codes, volumes
 * and int timestamps, with one public property per private field. Each getter returns its field
 * and each setter overwrites it with no check, conversion or event, so a value read back is
 * exactly the last one written. An unset string reads as null and an unset number reads as zero.
 * No member depends on another, so properties can be set in any order.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Not sealed and with no declared constructor, so it is built with the implicit parameterless
    /// one and filled in through setters. It overrides no equality, so two instances holding the
    /// same values still compare unequal with ==.
    /// </summary>
    public class TALBERIAInsCombActionField
    {
        /// <summary>
        /// One combine or split action. The local reference is named ComOrderRef, not CombOrderRef,
        /// so use that name exactly.
        /// </summary>
        private string accountIdField;
        /// <summary>
        /// SessionID is an int and stays zero when unset, so a real session of zero cannot be told
        /// apart from a missing one.
        /// </summary>
        private int sessionIdField;
        private string comOrderRefField;
        private string combOrderSysIdField;
        private string combPositionIdField;
        private string exchangeIdField;
        private string instrumentIdField;
        private string combStrategyIdField;
        private sbyte directionField;
        /// <summary>
        /// CombDirection is stored separately from Direction. The two codes are independent.
        /// </summary>
        private sbyte combDirectionField;
        private sbyte hedgeTypeField;
        /// <summary>
        /// OrderVolume and PositionMargin are doubles, so a volume such as 0.5 is kept as given.
        /// Sums of them may not compare exactly: 0.1 + 0.2 does not equal 0.3 in double.
        /// </summary>
        private double orderVolumeField;
        private double positionMarginField;
        private sbyte orderStatusField;
        /// <summary>
        /// TradingDay, InsertDate and InsertTime are plain ints with no format check. Any value
        /// from -2,147,483,648 to 2,147,483,647 is accepted.
        /// </summary>
        private int tradingDayField;
        private int insertDateField;
        private int insertTimeField;
        private string errorMsgField;
        private sbyte orderSourceField;
        /// <summary>
        /// The second leg's hedge code sits beside HedgeType. Both default to zero.
        /// </summary>
        private sbyte secondHedgeTypeField;

        public string AccountID
        {
            get { return accountIdField; }
            set { accountIdField = value; }
        }
        public int SessionID
        {
            get { return sessionIdField; }
            set { sessionIdField = value; }
        }
        public string ComOrderRef
        {
            get { return comOrderRefField; }
            set { comOrderRefField = value; }
        }
        public string CombOrderSysID
        {
            get { return combOrderSysIdField; }
            set { combOrderSysIdField = value; }
        }
        public string CombPositionID
        {
            get { return combPositionIdField; }
            set { combPositionIdField = value; }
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
        public string CombStrategyID
        {
            get { return combStrategyIdField; }
            set { combStrategyIdField = value; }
        }
        public sbyte Direction
        {
            get { return directionField; }
            set { directionField = value; }
        }
        public sbyte CombDirection
        {
            get { return combDirectionField; }
            set { combDirectionField = value; }
        }
        public sbyte HedgeType
        {
            get { return hedgeTypeField; }
            set { hedgeTypeField = value; }
        }
        public double OrderVolume
        {
            get { return orderVolumeField; }
            set { orderVolumeField = value; }
        }
        public double PositionMargin
        {
            get { return positionMarginField; }
            set { positionMarginField = value; }
        }
        public sbyte OrderStatus
        {
            get { return orderStatusField; }
            set { orderStatusField = value; }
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
        public string ErrorMsg
        {
            get { return errorMsgField; }
            set { errorMsgField = value; }
        }
        public sbyte OrderSource
        {
            get { return orderSourceField; }
            set { orderSourceField = value; }
        }
        public sbyte SecondHedgeType
        {
            get { return secondHedgeTypeField; }
            set { secondHedgeTypeField = value; }
        }
    }
}
