/*
 * Holds one set of values as a mutable object: each public property reads and writes only its own
 * private backing field, with no validation or conversion, and no property depends on any other.
 * An instance comes from the implicit parameterless constructor with strings null, numbers zero
 * and chars '\0', and callers fill it through the setters in any order. The account, exchange,
 * lock, order and underlying values sit in the same object as RequestID, ErrorNo and ErrorInfo.
 */
namespace Prironor.DataModel.Rsponse
{
    public class RspLockInsertField
    {
        private string accountId;
        public string AccountID
        {
            get
            {
                return this.accountId;
            }
            set
            {
                this.accountId = value;
            }
        }
        private string exchangeId;
        public string ExchangeID
        {
            get
            {
                return this.exchangeId;
            }
            set
            {
                this.exchangeId = value;
            }
        }
        /// <summary>
        /// Kept as a plain int with no range or format check, so an instance whose InsertTime was
        /// never assigned reads back 0.
        /// </summary>
        private int insertTime;
        public int InsertTime
        {
            get
            {
                return this.insertTime;
            }
            set
            {
                this.insertTime = value;
            }
        }
        private string lockOrderSysId;
        public string LockOrderSysID
        {
            get
            {
                return this.lockOrderSysId;
            }
            set
            {
                this.lockOrderSysId = value;
            }
        }
        /// <summary>
        /// LockType and OrderStatus each hold a single char; one never assigned reads as '\0',
        /// which cannot be told apart from an explicit '\0'.
        /// </summary>
        private char lockType;
        public char LockType
        {
            get
            {
                return this.lockType;
            }
            set
            {
                this.lockType = value;
            }
        }
        private char orderStatus;
        public char OrderStatus
        {
            get
            {
                return this.orderStatus;
            }
            set
            {
                this.orderStatus = value;
            }
        }
        /// <summary>
        /// Stored as a double, unlike the int fields, so fractional volumes are kept; binary
        /// rounding means a sum such as 0.1 + 0.2 reads back as 0.30000000000000004.
        /// </summary>
        private double orderVolume;
        public double OrderVolume
        {
            get
            {
                return this.orderVolume;
            }
            set
            {
                this.orderVolume = value;
            }
        }
        private string underlyingAccountId;
        public string UnderlyingAccountID
        {
            get
            {
                return this.underlyingAccountId;
            }
            set
            {
                this.underlyingAccountId = value;
            }
        }
        private string underlyingInstrId;
        public string UnderlyingInstrID
        {
            get
            {
                return this.underlyingInstrId;
            }
            set
            {
                this.underlyingInstrId = value;
            }
        }
        private int requestId;
        public int RequestID
        {
            get
            {
                return this.requestId;
            }
            set
            {
                this.requestId = value;
            }
        }
        /// <summary>
        /// ErrorNo and ErrorInfo are set independently, and nothing here ties a nonzero ErrorNo to
        /// a non-null ErrorInfo or the reverse.
        /// </summary>
        private int errorNo;
        public int ErrorNo
        {
            get
            {
                return this.errorNo;
            }
            set
            {
                this.errorNo = value;
            }
        }
        private string errorInfo;
        public string ErrorInfo
        {
            get
            {
                return this.errorInfo;
            }
            set
            {
                this.errorInfo = value;
            }
        }
    }
}
