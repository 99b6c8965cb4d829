/*
 * Holds one flat response record of an error code and text, identifier strings and numeric
 * amounts, and fills it from an IT2UnPacker. Parser reads every property except RequestID in a
 * fixed top-to-bottom sequence and stores each value through the matching property setter. Each
 * key passed to the unpacker comes from A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2 called
 * with an integer. Until Parser runs, the string properties are null and the numeric ones are
 * zero. RequestID is set only through its own setter, so a caller that needs it fills it in
 * separately.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;


namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Each property is a direct get and set on its backing field with no checks, so any value,
    /// including negative numbers or NaN, is stored exactly as given.
    /// </summary>
    public class Rsp339854 : IApiRsp
    {
        /// <summary>
        /// Parser never writes this field, so it is 0 on a new instance until RequestID is set, and
        /// it keeps its value across repeated Parser calls.
        /// </summary>
        int requestId;
        int errorNo;
        /// <summary>
        /// The string backing fields start as null after construction; they become non-null only
        /// when Parser or a setter assigns them.
        /// </summary>
        string errorInfo;
        string fundAccount;
        string clientId;
        string clientName;
        /// <summary>
        /// The double backing fields start at 0.0, and Parser overwrites all of them in a single
        /// pass.
        /// </summary>
        double beginBalance;
        double currentBalance;
        double sumIncome;
        double sumIncomeFloat;
        double holdIncome;
        double holdIncomeFloat;
        double dropIncome;
        double dropIncomeFloat;
        double clientRiskRate;
        double exchRiskRate;
        double beginHoldMargin;
        double holdMargin;
        double beginExchHoldMargin;
        double exchHoldMargin;
        double additionalMargin;
        double lateFee;
        double latefeeRate;
        double paymentBalance;
        double totalHoldBalance;
        double totalFare;
        double inBalance;
        double outBalance;
        double enableBalance;

///<summary>
///请求编号
///</summary>
public int RequestID
{
    // NoInlining stops the JIT from inlining this accessor, so every read or write of the property
    // is a real method call; every accessor below carries the same attribute.
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return requestId;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        requestId = value;
    }
}

///<summary>
///出错代码
///</summary>
public int ErrorNo
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return errorNo;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        errorNo = value;
    }
}

///<summary>
///出错信息
///</summary>
public string ErrorInfo
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return errorInfo;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        errorInfo = value;
    }
}

///<summary>
///资金账号
///</summary>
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

///<summary>
///客户号
///</summary>
public string ClientId
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return clientId;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        clientId = value;
    }
}

///<summary>
///客户名称
///</summary>
public string ClientName
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return clientName;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        clientName = value;
    }
}

///<summary>
///期初余额
///</summary>
public double BeginBalance
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return beginBalance;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        beginBalance = value;
    }
}

///<summary>
///当前余额
///</summary>
public double CurrentBalance
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return currentBalance;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        currentBalance = value;
    }
}

///<summary>
///当日内累计收益
///</summary>
public double SumIncome
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return sumIncome;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        sumIncome = value;
    }
}

///<summary>
///当日内累计浮动收益
///</summary>
public double SumIncomeFloat
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return sumIncomeFloat;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        sumIncomeFloat = value;
    }
}

///<summary>
///持仓盈亏
///</summary>
public double HoldIncome
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return holdIncome;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        holdIncome = value;
    }
}

///<summary>
///持仓浮动盈亏
///</summary>
public double HoldIncomeFloat
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return holdIncomeFloat;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        holdIncomeFloat = value;
    }
}

///<summary>
///平仓盈亏
///</summary>
public double DropIncome
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return dropIncome;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        dropIncome = value;
    }
}

///<summary>
///平仓浮动盈亏
///</summary>
public double DropIncomeFloat
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return dropIncomeFloat;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        dropIncomeFloat = value;
    }
}

///<summary>
///参考风险系数(本地)
///</summary>
public double ClientRiskRate
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return clientRiskRate;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        clientRiskRate = value;
    }
}

///<summary>
///交易所风险系数
///</summary>
public double ExchRiskRate
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return exchRiskRate;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        exchRiskRate = value;
    }
}

///<summary>
///期初保证金
///</summary>
public double BeginHoldMargin
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return beginHoldMargin;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        beginHoldMargin = value;
    }
}

///<summary>
///保证金
///</summary>
public double HoldMargin
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return holdMargin;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        holdMargin = value;
    }
}

///<summary>
///交易所期初保证金
///</summary>
public double BeginExchHoldMargin
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return beginExchHoldMargin;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        beginExchHoldMargin = value;
    }
}

///<summary>
///交易所保证金
///</summary>
public double ExchHoldMargin
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return exchHoldMargin;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        exchHoldMargin = value;
    }
}

///<summary>
///保证金补足金额
///</summary>
public double AdditionalMargin
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return additionalMargin;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        additionalMargin = value;
    }
}

///<summary>
///滞纳金
///</summary>
public double LateFee
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return lateFee;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        lateFee = value;
    }
}

///<summary>
///滞纳金日利率
///</summary>
public double LatefeeRate
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return latefeeRate;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        latefeeRate = value;
    }
}

///<summary>
///应付款项
///</summary>
public double PaymentBalance
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return paymentBalance;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        paymentBalance = value;
    }
}

///<summary>
///当前持仓保证金
///</summary>
public double TotalHoldBalance
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return totalHoldBalance;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        totalHoldBalance = value;
    }
}

///<summary>
///当日总费用
///</summary>
public double TotalFare
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return totalFare;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        totalFare = value;
    }
}

///<summary>
///当日入金
///</summary>
public double InBalance
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return inBalance;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        inBalance = value;
    }
}

///<summary>
///当日出金
///</summary>
public double OutBalance
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return outBalance;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        outBalance = value;
    }
}

///<summary>
///可用资金
///</summary>
public double EnableBalance
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
        return enableBalance;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
        enableBalance = value;
    }
}

/// <summary>
/// Assigns through the properties rather than the fields, so the setters run for each value. Reads
/// happen in source order, and if one call throws, the properties above it already hold new values
/// while those below keep their old ones.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
{
    // ErrorNo is read first, but nothing branches on it, so every remaining value is read and
    // assigned even when the error code is nonzero. A null unPacker throws NullReferenceException
    // on this call before any property changes.
    ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
    // GetStr receives an empty string as its second argument, and every string read below does the
    // same. Only GetStr's return value decides what ErrorInfo holds afterwards.
    ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
    FundAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(928), "");
    // The integer arguments do not follow the order of the properties, since ClientId uses 9286
    // and ClientName uses 8182. Each number belongs only to its own line, and changing one changes
    // the key that the getter receives.
    ClientId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(9286), "");
    ClientName = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8182), "");
    // From here every value goes through GetDouble with 0.0 as its second argument, and the result
    // is stored without rounding or conversion.
    BeginBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13744), 0.0);
    CurrentBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11278), 0.0);
    SumIncome = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18586), 0.0);
    SumIncomeFloat = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18610), 0.0);
    HoldIncome = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13884), 0.0);
    HoldIncomeFloat = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13910), 0.0);
    DropIncome = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14060), 0.0);
    DropIncomeFloat = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14086), 0.0);
    // The two risk rates are read the same way as the amounts, with no scaling, so whatever
    // GetDouble returns is kept unchanged.
    ClientRiskRate = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14186), 0.0);
    ExchRiskRate = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14222), 0.0);
    BeginHoldMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(15704), 0.0);
    // HoldMargin's argument (14124) is lower than BeginHoldMargin's (15704), which sits on the
    // line above, so an argument cannot be inferred from its neighbours.
    HoldMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14124), 0.0);
    BeginExchHoldMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(15742), 0.0);
    ExchHoldMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14150), 0.0);
    AdditionalMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18646), 0.0);
    LateFee = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18684), 0.0);
    LatefeeRate = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18704), 0.0);
    PaymentBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18732), 0.0);
    TotalHoldBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18766), 0.0);
    TotalFare = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18806), 0.0);
    // InBalance and OutBalance are read and stored independently; Parser derives nothing from
    // them, and no property is computed from others.
    InBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14820), 0.0);
    OutBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14844), 0.0);
    // After this line, every property except RequestID has been overwritten. Reusing an instance
    // for another Parser call therefore carries forward only RequestID from the earlier state.
    EnableBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11312), 0.0);
}
        /// <summary>
        /// Takes no arguments and assigns no fields, so strings stay null and numbers stay zero
        /// until Parser or the setters run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp339854()
        {
            // Calls the static l7ZQNcqzllceq on sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk before the
            // constructor returns. Any exception from it propagates out of the constructor, and no
            // instance is returned to the caller.
            sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
        }
    }
}
