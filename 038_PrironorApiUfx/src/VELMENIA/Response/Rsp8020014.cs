/*
 * Holds one decoded record of response type 8020014. Parser reads 33 typed values out of an
 * IT2UnPacker and stores them through the public properties. Each value is keyed by a string from
 * the same zgnUYztRHj2 lookup, paired with a reader that matches the property's C# type. The
 * properties are plain wrappers over private fields, with no checks or derived values. RequestID,
 * ErrorNo and ErrorInfo, which the IApiRsp contract exposes, are never written here, so whoever
 * creates or receives the object must set them.
 */
namespace Prironor.Api.Ufx.VELMENIA.Response
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Implements IApiRsp by pairing the three shared response members with 33 record-specific
    /// values. Every accessor carries NoInlining, so the JIT keeps each one as a real call.
    /// </summary>
    public class Rsp8020014 : IApiRsp
    {
        /// <summary>
        /// Backing fields for the three IApiRsp members. Parser leaves them alone, so after
        /// construction they stay at 0, 0 and null unless a caller assigns them.
        /// </summary>
        private int requestId;
        private int errorNo;
        private string errorInfo;
        /// <summary>
        /// From here to positionStr, each field matches one assignment in Parser, in the same
        /// order. Until Parser runs they hold C# defaults: 0 for int, 0.0 for double, '\0' for char
        /// and null for string.
        /// </summary>
        private int branchNo;
        private string traderAccount;
        private string traderId;
        private string exchangeType;
        private string futuCode;
        private string moneyType;
        /// <summary>
        /// Char fields start as '\0', while Parser passes ' ' as the fallback argument when it
        /// reads them. A maintainer testing for "no value" should not assume only one of these two
        /// appears.
        /// </summary>
        private char entrustBs;
        /// <summary>
        /// The three amount fields here are int, while several later amount-like fields
        /// (realCurrentAmount, the arbit amounts, oldEnableAmount) are double. The field type
        /// decides which unPacker reader Parser must use.
        /// </summary>
        private int beginAmount;
        private int enableAmount;
        private int realEnableAmount;
        private double holdIncomeFloat;
        private double holdIncome;
        private double holdMargin;
        private double averagePrice;
        private double averageHoldPrice;
        private double futuLastPrice;
        private char hedgeType;
        private int realAmount;
        private double realOpenBalance;
        private double oldOpenBalance;
        /// <summary>
        /// realCurrentAmount is double but oldCurrentAmount just below is int. Parser reads them
        /// with GetDouble and GetInt respectively.
        /// </summary>
        private double realCurrentAmount;
        private int oldCurrentAmount;
        private double todayArbitCurrentAmount;
        private double oldArbitCurrentAmount;
        private double todayArbitEnableAmount;
        private double oldArbitEnableAmount;
        private double oldEnableAmount;
        private double maintainMargin;
        private double dropUncomeIncome;
        private char futuProductType;
        private double tasAverageHoldPrice;
        private double tasCurrentAmount;
        private string positionStr;

        /// <summary>
        /// The constructor assigns no field of this class. The only work it does is one static
        /// call, so the object carries default values until Parser or the setters fill it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp8020014()
        {
            // This static call takes no arguments and its result is discarded. Nothing in this
            // class depends on a value it returns.
            sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
        }

        /// <summary>
        /// Copies one record from unPacker into this object, overwriting every field except
        /// requestId, errorNo and errorInfo. Each line follows the same shape: it fetches a key
        /// with zgnUYztRHj2, reads with GetInt, GetStr, GetChar or GetDouble, and passes a typed
        /// fallback of 0, "", ' ' or 0.0. Calling Parser twice on one instance keeps only the
        /// second record's values, since nothing is merged or accumulated. The t2 argument is
        /// optional and can be left out by callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Writes go through the property setters rather than the fields directly. Adding logic
            // to a setter would therefore also apply during parsing.
            this.BranchNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x38a), 0);
            this.TraderAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x59ba), "");
            this.TraderId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x984), "");
            this.ExchangeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3ec), "");
            this.FutuCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xca2), "");
            this.MoneyType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x9f0), "");
            // EntrustBs is read as a single char with ' ' as the fallback argument. The same
            // pattern is used later for HedgeType and FutuProductType.
            this.EntrustBs = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x4b6), ' ');
            // BeginAmount, EnableAmount and RealEnableAmount are read with GetInt because their
            // properties are int. Switching one of them to GetDouble would not compile, since C#
            // has no implicit conversion from double to int.
            this.BeginAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3b38), 0);
            this.EnableAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x2d32), 0);
            this.RealEnableAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3b54), 0);
            // HoldIncomeFloat, HoldIncome and HoldMargin are read as doubles with 0.0 as the
            // fallback argument. They are stored exactly as returned, with no rounding.
            this.HoldIncomeFloat = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3656), 0.0);
            this.HoldIncome = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x363c), 0.0);
            this.HoldMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x372c), 0.0);
            this.AveragePrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x18de), 0.0);
            this.AverageHoldPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3b7c), 0.0);
            this.FutuLastPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x17ac), 0.0);
            this.HedgeType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0xa2e), ' ');
            // RealAmount is int and uses GetInt, unlike RealOpenBalance and OldOpenBalance just
            // after it, which are doubles.
            this.RealAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3ba4), 0);
            this.RealOpenBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3bbe), 0.0);
            this.OldOpenBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3be4), 0.0);
            // RealCurrentAmount uses GetDouble while OldCurrentAmount on the next line uses
            // GetInt, each matching its own property type. Changing either property's type means
            // changing its reader here too. An int reader feeding a double property would compile
            // silently, while the reverse would not.
            this.RealCurrentAmount = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3c08), 0.0);
            this.OldCurrentAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3c32), 0);
            // The four arbit amount values are all doubles read in one run. Their keys come from a
            // separate range of lookup numbers than the surrounding fields, but each key is
            // fetched independently.
            this.TodayArbitCurrentAmount = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x5464), 0.0);
            this.OldArbitCurrentAmount = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x549c), 0.0);
            this.TodayArbitEnableAmount = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x54d0), 0.0);
            this.OldArbitEnableAmount = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x5506), 0.0);
            // OldEnableAmount is a double, whereas EnableAmount and RealEnableAmount above are
            // ints. Code comparing them mixes int and double arithmetic.
            this.OldEnableAmount = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x5538), 0.0);
            this.MaintainMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x555e), 0.0);
            this.DropUncomeIncome = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x5580), 0.0);
            // FutuProductType is the third char value. Like EntrustBs and HedgeType, it gets ' '
            // as the fallback argument.
            this.FutuProductType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x16dc), ' ');
            this.TasAverageHoldPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3c5a), 0.0);
            this.TasCurrentAmount = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x3c8a), 0.0);
            // PositionStr is the final read. It passes "" as the fallback argument, so a caller
            // checking for missing text should consider both null, from an unparsed object, and
            // "", from the fallback.
            this.PositionStr = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(0x167e), "");
        }

        /// <summary>
        /// Part of IApiRsp and never assigned by Parser. It keeps whatever the setter was last
        /// given, or 0 if the setter was never called.
        /// </summary>
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.requestId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.requestId = value;
        }

        /// <summary>
        /// Like RequestID, this is not touched by Parser. A freshly parsed object reports 0 here
        /// unless another piece of code sets it.
        /// </summary>
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.errorNo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.errorNo = value;
        }

        /// <summary>
        /// Remains null after construction and after Parser. It only changes through this setter.
        /// </summary>
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.errorInfo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.errorInfo = value;
        }

        /// <summary>
        /// From BranchNo through PositionStr, each property is filled by Parser and simply reads or
        /// writes its field. No range, sign or format check is applied, so a negative branch number
        /// or amount is kept as given.
        /// </summary>
        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.branchNo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.branchNo = value;
        }

        public string TraderAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.traderAccount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.traderAccount = value;
        }

        public string TraderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.traderId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.traderId = value;
        }

        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.exchangeType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.exchangeType = value;
        }

        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.futuCode;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.futuCode = value;
        }

        public string MoneyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.moneyType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.moneyType = value;
        }

        /// <summary>
        /// Holds '\0' before Parser runs. After parsing, it holds whatever GetChar returned for
        /// this key, with ' ' as the fallback argument.
        /// </summary>
        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.entrustBs;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.entrustBs = value;
        }

        public int BeginAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.beginAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.beginAmount = value;
        }

        public int EnableAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.enableAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.enableAmount = value;
        }

        /// <summary>
        /// Kept as a separate int alongside EnableAmount. This class never relates the two, for
        /// example by comparing or copying one into the other.
        /// </summary>
        public int RealEnableAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.realEnableAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.realEnableAmount = value;
        }

        public double HoldIncomeFloat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.holdIncomeFloat;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.holdIncomeFloat = value;
        }

        public double HoldIncome
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.holdIncome;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.holdIncome = value;
        }

        public double HoldMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.holdMargin;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.holdMargin = value;
        }

        public double AveragePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.averagePrice;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.averagePrice = value;
        }

        public double AverageHoldPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.averageHoldPrice;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.averageHoldPrice = value;
        }

        public double FutuLastPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.futuLastPrice;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.futuLastPrice = value;
        }

        public char HedgeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.hedgeType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.hedgeType = value;
        }

        /// <summary>
        /// RealAmount is int, while the neighbouring RealOpenBalance and RealCurrentAmount are
        /// double. Arithmetic mixing them promotes to double.
        /// </summary>
        public int RealAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.realAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.realAmount = value;
        }

        public double RealOpenBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.realOpenBalance;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.realOpenBalance = value;
        }

        public double OldOpenBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.oldOpenBalance;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.oldOpenBalance = value;
        }

        public double RealCurrentAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.realCurrentAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.realCurrentAmount = value;
        }

        /// <summary>
        /// The only "old" amount stored as int. The arbit amounts and OldEnableAmount that follow
        /// are double.
        /// </summary>
        public int OldCurrentAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.oldCurrentAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.oldCurrentAmount = value;
        }

        public double TodayArbitCurrentAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.todayArbitCurrentAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.todayArbitCurrentAmount = value;
        }

        public double OldArbitCurrentAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.oldArbitCurrentAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.oldArbitCurrentAmount = value;
        }

        public double TodayArbitEnableAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.todayArbitEnableAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.todayArbitEnableAmount = value;
        }

        public double OldArbitEnableAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.oldArbitEnableAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.oldArbitEnableAmount = value;
        }

        /// <summary>
        /// Double, unlike the int EnableAmount and RealEnableAmount. Assigning it to either of
        /// those needs an explicit cast.
        /// </summary>
        public double OldEnableAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.oldEnableAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.oldEnableAmount = value;
        }

        public double MaintainMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.maintainMargin;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.maintainMargin = value;
        }

        public double DropUncomeIncome
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.dropUncomeIncome;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.dropUncomeIncome = value;
        }

        /// <summary>
        /// Third char property. Before Parser runs it reads as '\0'.
        /// </summary>
        public char FutuProductType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.futuProductType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.futuProductType = value;
        }

        public double TasAverageHoldPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.tasAverageHoldPrice;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.tasAverageHoldPrice = value;
        }

        public double TasCurrentAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.tasCurrentAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.tasCurrentAmount = value;
        }

        /// <summary>
        /// The last value Parser fills. It is null on a new object and holds the GetStr result,
        /// with "" as the fallback argument, once parsed.
        /// </summary>
        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.positionStr;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.positionStr = value;
        }
    }
}
