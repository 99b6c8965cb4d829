/*
 * Holds one option exercise request and its status as a mutable record. Every property is a
 * pass-through to a private field: the getter returns it and the setter replaces it. No member
 * validates, converts or reacts to another, so fields may be filled in any order. Unset strings
 * read as null, and unset numbers and codes read as zero.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Has only the implicit parameterless constructor and no equality override, so instances
    /// compare by reference. It is not sealed.
    /// </summary>
    public class TALBERIAInsExerciseField
    {
        /// <summary>
        /// One option exercise request and its status. ExerciseRef together with SessionID is the
        /// local key, and ExerciseOrderSysID is the system key.
        /// </summary>
        private string accountIdField;
        /// <summary>
        /// ExerciseOrderSysID and BrokerOrderID are separate strings. Setting one leaves the other
        /// unchanged, and either can be null while the other is filled.
        /// </summary>
        private string exerciseOrderSysIdField;
        private string brokerOrderIdField;
        /// <summary>
        /// An int that reads zero when unset, so a session of zero and a missing session look the
        /// same.
        /// </summary>
        private int sessionIdField;
        private string exerciseRefField;
        private string exchangeIdField;
        private string instrumentIdField;
        private sbyte hedgeTypeField;
        /// <summary>
        /// ExerciseType, CloseFlag and OffsetFlag are separate single-byte codes. Setting one never
        /// changes another.
        /// </summary>
        private sbyte exerciseTypeField;
        /// <summary>
        /// OrderVolume is a double, so a fractional value like 2.5 is stored as is. No rounding to
        /// whole contracts happens here.
        /// </summary>
        private double orderVolumeField;
        private sbyte orderStatusField;
        private int insertDateField;
        private int insertTimeField;
        private string errorMsgField;
        /// <summary>
        /// UnderlyingInstrID is held apart from InstrumentID, and neither is filled from the other.
        /// </summary>
        private string underlyingInstrIdField;
        private sbyte orderSourceField;
        /// <summary>
        /// CloseFlag and OffsetFlag are sbyte with range -128 to 127, so a character must be cast
        /// on assignment; for example, (sbyte)'1' stores 49.
        /// </summary>
        private sbyte closeFlagField;
        private sbyte offsetFlagField;
        /// <summary>
        /// The pre-frozen margin and commission are stored as given. Nothing here releases or
        /// adjusts them.
        /// </summary>
        private double exercisePreFrozenMarginField;
        /// <summary>
        /// A double like the margin beside it. A negative value is stored without complaint.
        /// </summary>
        private double exercisePreFrozenCommissionField;

        public string AccountID
        {
            get { return accountIdField; }
            set { accountIdField = value; }
        }
        public string ExerciseOrderSysID
        {
            get { return exerciseOrderSysIdField; }
            set { exerciseOrderSysIdField = value; }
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
        public string ExerciseRef
        {
            get { return exerciseRefField; }
            set { exerciseRefField = value; }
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
        public sbyte HedgeType
        {
            get { return hedgeTypeField; }
            set { hedgeTypeField = value; }
        }
        public sbyte ExerciseType
        {
            get { return exerciseTypeField; }
            set { exerciseTypeField = value; }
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
        public sbyte CloseFlag
        {
            get { return closeFlagField; }
            set { closeFlagField = value; }
        }
        public sbyte OffsetFlag
        {
            get { return offsetFlagField; }
            set { offsetFlagField = value; }
        }
        public double ExercisePreFrozenMargin
        {
            get { return exercisePreFrozenMarginField; }
            set { exercisePreFrozenMarginField = value; }
        }
        public double ExercisePreFrozenCommission
        {
            get { return exercisePreFrozenCommissionField; }
            set { exercisePreFrozenCommissionField = value; }
        }
    }
}
