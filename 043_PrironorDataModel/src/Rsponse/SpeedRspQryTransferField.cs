/*
 * A plain mutable record of five strings, one double, four ints and two chars, each stored in a
 * private field and exposed unchanged through a public get/set property. No member calculates,
 * validates or converts values, and no property depends on another, so setting them in any order
 * gives the same result. The empty constructor leaves every field at its default: null, 0, 0.0 or
 * '\0'.
 */
using Prironor.DataModel.BusinessFrame;
using System.Runtime.CompilerServices;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// It lists the same two interfaces in the reverse order; the order in the list has no effect
    /// on behaviour.
    /// </summary>
    public class SpeedRspQryTransferField : Prironor.DataModel.BusinessFrame.IRspErrorInfo, Prironor.DataModel.BusinessFrame.IRequest
    {
        // Fields
        private string bankId;
        /// <summary>
        /// Held separately from BankID; the class keeps no link between identifier and name, so one
        /// can be set without the other.
        /// </summary>
        private string bankName;
        private string businessName;
        /// <summary>
        /// The sign is not constrained and no rounding is applied, so -0.5 or 1e9 is stored as
        /// given.
        /// </summary>
        private double occurBalance;
        private string remarks;
        /// <summary>
        /// Defaults to 0, and duplicates across instances are not prevented.
        /// </summary>
        private int transferSerialId;
        /// <summary>
        /// Both char fields default to '\0' and accept any character, so an unset source or status
        /// reads the same as an explicit '\0'.
        /// </summary>
        private char transferSource;
        private char transferStatus;
        /// <summary>
        /// Stored as a plain int; no clock format is imposed and no conversion to a date or time
        /// type takes place.
        /// </summary>
        private int transferTime;
        private int requestId;
        private int errorNo;
        private string errorInfo;

        // Properties
        public string BankID
        {
            // Accessors are marked NoInlining, so each stays a separate call at run time with the
            // same result as an ordinary property.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.bankId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.bankId = value;
            }
        }
        public string BankName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.bankName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Any string, null included, replaces the previous value with no trimming or
                // length limit.
                this.bankName = value;
            }
        }
        public string BusinessName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.businessName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.businessName = value;
            }
        }
        public double OccurBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.occurBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.occurBalance = value;
            }
        }
        public string Remarks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.remarks;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.remarks = value;
            }
        }
        public int TransferSerialID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.transferSerialId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.transferSerialId = value;
            }
        }
        public char TransferSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.transferSource;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.transferSource = value;
            }
        }
        public char TransferStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.transferStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.transferStatus = value;
            }
        }
        public int TransferTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.transferTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.transferTime = value;
            }
        }
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The request number and the two error fields are set independently, so a caller
                // can pair any request number with any error number.
                this.requestId = value;
            }
        }
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.errorNo = value;
            }
        }
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Null remains a valid value after assignment, since the setter performs no check.
                this.errorInfo = value;
            }
        }

        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpeedRspQryTransferField()
        {
        }
    }
}
