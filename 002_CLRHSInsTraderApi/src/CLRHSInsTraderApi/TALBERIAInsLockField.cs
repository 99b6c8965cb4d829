/*
 * Holds one underlying lock request as a mutable record whose properties each read and write one
 * private field, with no checks or side effects. Fields are independent, so they may be set in any
 * order. Unset strings stay null and unset numbers stay zero.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Built through the implicit parameterless constructor. It is compared by reference, since no
    /// equality members are declared.
    /// </summary>
    public class TALBERIAInsLockField
    {
        /// <summary>
        /// One underlying lock request. It has TradingDay and InsertTime but no InsertDate, unlike
        /// the order record.
        /// </summary>
        private string accountIdField;
        private string lockOrderSysIdField;
        /// <summary>
        /// SessionID is an int with zero as its unset value. LockRef beside it is a string and
        /// stays null until assigned.
        /// </summary>
        private int sessionIdField;
        private string lockRefField;
        private string exchangeIdField;
        private string underlyingInstrIdField;
        /// <summary>
        /// A signed byte code for the kind of lock. Zero if never set.
        /// </summary>
        private sbyte lockTypeField;
        /// <summary>
        /// OrderVolume is a double, so fractional volumes pass through unchanged.
        /// </summary>
        private double orderVolumeField;
        private sbyte orderStatusField;
        /// <summary>
        /// TradingDay and InsertTime are ints with no format or range check beyond the int range.
        /// </summary>
        private int tradingDayField;
        private int insertTimeField;
        private string errorMsgField;
        /// <summary>
        /// An sbyte code from -128 to 127. A larger int must be cast, and unchecked((sbyte)200)
        /// yields -56.
        /// </summary>
        private sbyte orderSourceField;

        public string AccountID
        {
            get { return accountIdField; }
            set { accountIdField = value; }
        }
        public string LockOrderSysID
        {
            get { return lockOrderSysIdField; }
            set { lockOrderSysIdField = value; }
        }
        public int SessionID
        {
            get { return sessionIdField; }
            set { sessionIdField = value; }
        }
        public string LockRef
        {
            get { return lockRefField; }
            set { lockRefField = value; }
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
        public sbyte LockType
        {
            get { return lockTypeField; }
            set { lockTypeField = value; }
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
        public int TradingDay
        {
            get { return tradingDayField; }
            set { tradingDayField = value; }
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
    }
}
