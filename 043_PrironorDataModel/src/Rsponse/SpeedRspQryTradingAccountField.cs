/*
 * A plain mutable data holder: it stores one char code, two strings, twenty-seven double amounts
 * and two ints, and hands each back unchanged through a public property. No member computes,
 * checks or converts anything, and no property reads another, so callers may set them in any order
 * and in any number. A new instance starts with every field at its .NET default (null strings, 0.0
 * doubles, 0 ints, '\0' char) because the constructor body is empty. Whatever fills the object
 * decides every value, including the error fields.
 */
using Prironor.DataModel.BusinessFrame;
using System.Runtime.CompilerServices;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// The class has no base class and no logic of its own; it declares the two interfaces, and its
    /// members are all public read/write properties, so any code holding a reference can change any
    /// value at any time.
    /// </summary>
    public class SpeedRspQryTradingAccountField : Prironor.DataModel.BusinessFrame.IRequest, Prironor.DataModel.BusinessFrame.IRspErrorInfo
    {
        // Fields
        private char moneyType;
        /// <summary>
        /// Holds null until a caller assigns it, and the setter takes null or an empty string
        /// without complaint, so readers must handle both.
        /// </summary>
        private string accountId;
        /// <summary>
        /// First of twenty-seven double figures; each defaults to 0.0, so an amount that was never
        /// assigned reads the same as a real zero.
        /// </summary>
        private double availableBalance;
        private double closeProfit;
        private double closeProfitByDate;
        private double commission;
        private double deposit;
        private double equity;
        private double frozenBalance;
        private double frozenCommission;
        private double frozenMargin;
        private double frozenPremium;
        /// <summary>
        /// Stored independently of Equity and YdFundEquity; assigning one never touches the others.
        /// </summary>
        private double fundEquity;
        private double fundMortgage;
        private double margin;
        private double optionsMarketValue;
        private double positionProfit;
        private double positionProfitByDate;
        private double premium;
        /// <summary>
        /// Nothing here derives this value from Margin, Equity or any other field, so changing
        /// those leaves it as it was; for example, setting Equity to 0 does not turn it into
        /// infinity or NaN.
        /// </summary>
        private double riskDegree;
        /// <summary>
        /// Kept apart from RiskDegree; the two can hold unrelated numbers because no code links
        /// them.
        /// </summary>
        private double hedgeRiskDegree;
        /// <summary>
        /// No relation to FrozenBalance is enforced; with FrozenBalance 50 and this field 0, both
        /// are stored exactly as set.
        /// </summary>
        private double unFrozenBalance;
        private double warrantMortgage;
        private double withdraw;
        /// <summary>
        /// Not checked against AvailableBalance or Withdraw; a withdraw balance larger than the
        /// available balance is stored as given.
        /// </summary>
        private double withdrawBalance;
        private double ydBalance;
        private double ydFundEquity;
        private double ydPositionMargin;
        /// <summary>
        /// Not recomputed from the other margin fields: with Margin 100 and FrozenMargin 20
        /// assigned, this still reads 0.0 unless it is set as well.
        /// </summary>
        private double totalMargin;
        /// <summary>
        /// Defaults to 0, so a response that was never tagged cannot be told apart by this field
        /// from one tagged with request number 0.
        /// </summary>
        private int requestId;
        /// <summary>
        /// Nothing in the class sets this field; it reads 0 until the code that fills the object
        /// assigns an error number.
        /// </summary>
        private int errorNo;
        /// <summary>
        /// Null until assigned, independently of ErrorNo; a non-zero ErrorNo with a null ErrorInfo
        /// is a state the class allows.
        /// </summary>
        private string errorInfo;

        // Properties
        public char MoneyType
        {
            // Each accessor carries NoInlining, so the JIT keeps every get and set as a real
            // method call; the value that is stored and returned is the same as with inlining.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the stored char as is; a '\0' here may mean either an explicit '\0' or
                // no assignment at all.
                return this.moneyType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Any char is accepted, including '\0' and values outside any expected code set;
                // no mapping or validation takes place.
                this.moneyType = value;
            }
        }
        public string AccountID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the same string reference that was set; since .NET strings are
                // immutable, a caller cannot alter the stored text through it.
                return this.accountId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.accountId = value;
            }
        }
        public double AvailableBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Doubles pass through unchanged, so NaN, infinities and negative values set by a
                // caller come back out exactly.
                return this.availableBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.availableBalance = value;
            }
        }
        public double CloseProfit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.closeProfit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.closeProfit = value;
            }
        }
        public double CloseProfitByDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.closeProfitByDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.closeProfitByDate = value;
            }
        }
        public double Commission
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.commission;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.commission = value;
            }
        }
        public double Deposit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.deposit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.deposit = value;
            }
        }
        public double Equity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.equity;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.equity = value;
            }
        }
        public double FrozenBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.frozenBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.frozenBalance = value;
            }
        }
        public double FrozenCommission
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.frozenCommission;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.frozenCommission = value;
            }
        }
        public double FrozenMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.frozenMargin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.frozenMargin = value;
            }
        }
        public double FrozenPremium
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.frozenPremium;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.frozenPremium = value;
            }
        }
        public double FundEquity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fundEquity;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.fundEquity = value;
            }
        }
        public double FundMortgage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fundMortgage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.fundMortgage = value;
            }
        }
        public double Margin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.margin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.margin = value;
            }
        }
        public double OptionsMarketValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.optionsMarketValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.optionsMarketValue = value;
            }
        }
        public double PositionProfit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.positionProfit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.positionProfit = value;
            }
        }
        public double PositionProfitByDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.positionProfitByDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.positionProfitByDate = value;
            }
        }
        public double Premium
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.premium;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.premium = value;
            }
        }
        /// <summary>
        /// The get and set here only copy the double; no range such as 0 to 1 or 0 to 100 is
        /// applied.
        /// </summary>
        public double RiskDegree
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.riskDegree;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.riskDegree = value;
            }
        }
        public double HedgeRiskDegree
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.hedgeRiskDegree;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.hedgeRiskDegree = value;
            }
        }
        public double UnFrozenBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.unFrozenBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.unFrozenBalance = value;
            }
        }
        public double WarrantMortgage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.warrantMortgage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.warrantMortgage = value;
            }
        }
        public double Withdraw
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.withdraw;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.withdraw = value;
            }
        }
        public double WithdrawBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.withdrawBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.withdrawBalance = value;
            }
        }
        public double YdBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ydBalance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ydBalance = value;
            }
        }
        public double YdFundEquity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ydFundEquity;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ydFundEquity = value;
            }
        }
        public double YdPositionMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ydPositionMargin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ydPositionMargin = value;
            }
        }
        public double TotalMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.totalMargin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.totalMargin = value;
            }
        }
        /// <summary>
        /// Any int, negative values included, is stored as given and read back unchanged.
        /// </summary>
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
                this.requestId = value;
            }
        }
        /// <summary>
        /// Reading this only reports what a caller stored; the class itself never signals failure
        /// here or anywhere else.
        /// </summary>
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
        /// <summary>
        /// May return null or empty; code that prints or compares it should allow for both.
        /// </summary>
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
                this.errorInfo = value;
            }
        }

        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpeedRspQryTradingAccountField()
        {
        }
    }
}
