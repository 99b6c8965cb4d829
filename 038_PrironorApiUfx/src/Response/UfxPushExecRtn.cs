/*
 * Holds one exercise record as a mutable bag of values: twenty private fields, each exposed
 * through a matching get/set property that reads or writes the field directly, with no validation,
 * conversion, events or cross-field checks. Callers fill an instance by setting properties in any
 * order and read it back the same way; nothing links one field to another, so an object may be
 * only partly filled at any time. Every accessor carries NoInlining, which makes the JIT emit each
 * get and set as a separate call instead of folding it into the caller.
 */
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 行权。
    /// </summary>
    public class UfxPushExecRtn
    {
        /// <summary>
        /// The backing fields are read and written only through their matching properties. Until
        /// they are set, string fields are null, int and double fields are 0, and char fields are
        /// '\0', so a reader cannot tell a value that was never assigned from a real zero or empty
        /// value.
        /// </summary>
        private string tradeUnit;
        private string confirmId;
        private int exerciseNo;
        private string fundAccount;
        private int sessionNo;
        private string exerciseReference;
        private string futuExchType;
        private string futuCode;
        /// <summary>
        /// The char fields hold single characters with no restriction on which ones. Any char,
        /// including '\0', is stored and returned unchanged.
        /// </summary>
        private char hedgeType;
        private char applyFlag;
        private int applyAmount;
        private char entrustStatus;
        private int initDate;
        private int exerciseTime;
        private char autoDropFlag;
        private char applyReserveFoptFlag;
        /// <summary>
        /// These two amounts are stored as double, so a decimal figure is kept as its nearest
        /// binary value. For example, 0.1 assigned here reads back as that binary approximation,
        /// and exact equality tests against decimal literals may not match.
        /// </summary>
        private double execPreFrozenMargin;
        private double execPreFrozenFare;
        private string errorMessage;
        private string entrustOccasion;

        /// <summary>
        /// 交易单元。
        /// </summary>
        public string TradeUnit
        {
            // NoInlining keeps this getter as a real method call. It affects only how the JIT
            // compiles the call, not the value returned. The same attribute is applied to every
            // getter and setter in the class.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return tradeUnit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The setter stores the reference it is given. Null and empty strings are accepted
                // and later returned as they are. The same holds for every string property below.
                tradeUnit = value;
            }
        }

        /// <summary>
        /// 会员编码。
        /// </summary>
        public string ConfirmId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return confirmId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                confirmId = value;
            }
        }

        /// <summary>
        /// 申请编号。
        /// </summary>
        public int ExerciseNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return exerciseNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Any int is accepted, including zero and negative numbers. Nothing compares this
                // value with other instances, so duplicates are possible.
                exerciseNo = value;
            }
        }

        /// <summary>
        /// 资金账户。
        /// </summary>
        public string FundAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fundAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                fundAccount = value;
            }
        }

        /// <summary>
        /// 会话编号。
        /// </summary>
        public int SessionNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sessionNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The setter overwrites the previous value, with no check on range or on whether a
                // value was already set.
                sessionNo = value;
            }
        }

        /// <summary>
        /// 业务引用。
        /// </summary>
        public string ExerciseReference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return exerciseReference;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                exerciseReference = value;
            }
        }

        /// <summary>
        /// 期货交易所类型
        /// </summary>
        public string FutuExchType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return futuExchType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                futuExchType = value;
            }
        }

        /// <summary>
        /// 证券合约编码
        /// </summary>
        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return futuCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                futuCode = value;
            }
        }

        /// <summary>
        /// 套保类型。
        /// </summary>
        public char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return hedgeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                hedgeType = value;
            }
        }

        /// <summary>
        /// 行权标志。
        /// </summary>
        public char ApplyFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return applyFlag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                applyFlag = value;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this property has no summary. It behaves the same way: a plain
        /// int passed through with no range check, so zero or negative amounts are kept.
        /// </summary>
        public int ApplyAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return applyAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                applyAmount = value;
            }
        }

        /// <summary>
        /// 委托状态。
        /// </summary>
        public char EntrustStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return entrustStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                entrustStatus = value;
            }
        }

        /// <summary>
        /// 发生日期。
        /// </summary>
        public int InitDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The stored int is returned as written. No date parsing or checking happens here,
                // so its format is whatever the code that set it supplied.
                return initDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                initDate = value;
            }
        }

        /// <summary>
        /// 申报时间。
        /// </summary>
        public int ExerciseTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Like InitDate, this is an untyped int. It is not parsed into a time or combined
                // with InitDate anywhere in this class.
                return exerciseTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                exerciseTime = value;
            }
        }

        /// <summary>
        /// 自动放弃
        /// </summary>
        public char AutoDropFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return autoDropFlag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                autoDropFlag = value;
            }
        }

        /// <summary>
        /// 行权预减储备期权数量标志。
        /// </summary>
        public char ApplyReserveFoptFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The getter returns the last character assigned, or '\0' if none was. Callers
                // that branch on this flag need to handle the default case.
                return applyReserveFoptFlag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                applyReserveFoptFlag = value;
            }
        }

        /// <summary>
        /// 行权预冻结保证金。
        /// </summary>
        public double ExecPreFrozenMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reads the last stored value. Rounding or sign handling is left to the caller,
                // since the setter accepts any double, including NaN and infinities.
                return execPreFrozenMargin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                execPreFrozenMargin = value;
            }
        }

        /// <summary>
        /// 行权预冻结费用。
        /// </summary>
        public double ExecPreFrozenFare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return execPreFrozenFare;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                execPreFrozenFare = value;
            }
        }

        /// <summary>
        /// 错误原因。
        /// </summary>
        public string ErrorMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This stays null unless a setter assigns it. Callers should test for null or
                // empty before using it, rather than assume that a missing message means success.
                return errorMessage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorMessage = value;
            }
        }

        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return entrustOccasion;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Like every other setter, this replaces the prior value, so assigning twice keeps
                // only the latest string.
                entrustOccasion = value;
            }
        }
    }
}
