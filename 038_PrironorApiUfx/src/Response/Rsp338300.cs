/*
 * Holds one reply record of account balance figures and fills it from a T2 unpacker. Parser reads
 * the error code and text, the branch number, trade unit and currency, then a long run of double
 * money figures, each under the key that the matching Field method returns. Nearly every read is
 * independent. Premium is computed from InPremium and OutPremium. The two Begin…Impawn reads pass
 * values parsed just before them, so those lines depend on their order. RequestID,
 * UnfrozenBalance, TotalIncome, StaticBalance, BeginHoldMargin, CurrEntrustMargin and
 * TotalIncomeFloat are never assigned by Parser.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 统一账户余额变化读取
    /// </summary>
    public partial class Rsp338300 : IApiRsp
    {
        /// <summary>
        /// Backing store for RequestID. Parser never writes it, so after parsing it still holds 0
        /// on a new instance, or whatever value a caller set before.
        /// </summary>
        int requestID;
        /// <summary>
        /// 请求编号(仅异步响应有值)
        /// </summary>
        public int RequestID
        {
            // MethodImplOptions.NoInlining stops the JIT from inlining this accessor, so each read
            // or write of the property runs as a real method call. Every accessor in the class,
            // and Parser itself, carries the same attribute.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return requestID; }
            // The setter stores any value as given. Neither this setter nor any other in the class
            // checks range or null.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { requestID = value; }
        }
        /// <summary>
        /// Parser reads this first, using GetInt with 0 as the second argument. The balance figures
        /// are still read afterwards whatever value it gets, so a non-zero code does not stop
        /// parsing.
        /// </summary>
        int errorNo;
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo
        {
            // Plain read of the backing field. Nothing is computed or cached here.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return errorNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { errorNo = value; }
        }
        /// <summary>
        /// Parser reads it second, with GetStr and "" as the second argument. The same pattern is
        /// used for TradeUnit and MoneyType, the only other string fields.
        /// </summary>
        string errorInfo;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return errorInfo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { errorInfo = value; }
        }
        /// <summary>
        /// Read in Parser after BranchNo and before MoneyType. It is kept exactly as the unpacker
        /// returns it, with no trimming or checks.
        /// </summary>
        string tradeUnit;
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return tradeUnit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { tradeUnit = value; }
        }
        /// <summary>
        /// Read right after TradeUnit. It is the last string field parsed; every later read is
        /// numeric.
        /// </summary>
        string moneyType;
        /// <summary>
        /// 货币类别
        /// </summary>
        public string MoneyType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return moneyType; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { moneyType = value; }
        }
        /// <summary>
        /// This and every money field after it is a double. Sums or differences built from them,
        /// such as Premium, carry binary floating-point rounding and should not be compared for
        /// exact equality.
        /// </summary>
        double currentBalance;
        /// <summary>
        /// 当前余额
        /// </summary>
        public double CurrentBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return currentBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { currentBalance = value; }
        }
        /// <summary>
        /// Parsed third among the doubles, after CurrentBalance and BeginBalance. The class does
        /// not relate it to CurrentBalance or FrozenBalance.
        /// </summary>
        double enableBalance;
        /// <summary>
        /// 可用余额
        /// </summary>
        public double EnableBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return enableBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { enableBalance = value; }
        }
        /// <summary>
        /// Read between FetchBalance and PreEntrustBalance. Its value comes straight from the
        /// packet.
        /// </summary>
        double frozenBalance;
        /// <summary>
        /// 冻结余额
        /// </summary>
        public double FrozenBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return frozenBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { frozenBalance = value; }
        }
        /// <summary>
        /// Parser does not assign this field, so parsing leaves its earlier value in place (0 on a
        /// fresh instance).
        /// </summary>
        double unfrozenBalance;
        /// <summary>
        /// 解冻资金
        /// </summary>
        public double UnfrozenBalance
        {
            // Returns only what was last stored through the setter, because the packet read never
            // touches this field.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return unfrozenBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { unfrozenBalance = value; }
        }
        /// <summary>
        /// Read right after PreEntrustBalance and before the three Entrust… fields for margin,
        /// premium and fare. All four are separate packet values.
        /// </summary>
        double entrustBalance;
        /// <summary>
        /// 委托冻结资金
        /// </summary>
        public double EntrustBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return entrustBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { entrustBalance = value; }
        }
        /// <summary>
        /// Filled in Parser right after EntrustFare. It is a separate value from HoldIncomeFloat;
        /// neither is derived from the other.
        /// </summary>
        double holdIncome;
        public double HoldIncome
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return holdIncome; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { holdIncome = value; }
        }
        /// <summary>
        /// Read immediately after HoldIncome with 0 as the second argument, like the other doubles.
        /// </summary>
        double holdIncomeFloat;
        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double HoldIncomeFloat
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return holdIncomeFloat; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { holdIncomeFloat = value; }
        }
        /// <summary>
        /// Read before EquityBalance. Both come straight from the packet, and nothing here checks
        /// that they agree.
        /// </summary>
        double beginEquityBalance;
        /// <summary>
        /// 期初权益
        /// </summary>
        public double BeginEquityBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return beginEquityBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { beginEquityBalance = value; }
        }
        /// <summary>
        /// Parser copies it as delivered. It is not recomputed from BeginEquityBalance, the income
        /// fields or the fees.
        /// </summary>
        double equityBalance;
        /// <summary>
        /// 当前权益
        /// </summary>
        public double EquityBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return equityBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { equityBalance = value; }
        }
        /// <summary>
        /// Read after InterestBalance and kept apart from DropIncomeFloat, which is parsed on the
        /// next line.
        /// </summary>
        double dropIncome;
        /// <summary>
        /// 平仓收益
        /// </summary>
        public double DropIncome
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return dropIncome; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { dropIncome = value; }
        }
        /// <summary>
        /// A separate packet value that is never combined with DropIncome by this class.
        /// </summary>
        double dropIncomeFloat;
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double DropIncomeFloat
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return dropIncomeFloat; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { dropIncomeFloat = value; }
        }
        /// <summary>
        /// Read just before HoldMargin. No fee totals are summed here.
        /// </summary>
        double businessFare;
        /// <summary>
        /// 手续费
        /// </summary>
        public double BusinessFare
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return businessFare; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { businessFare = value; }
        }
        /// <summary>
        /// Parsed right before ExchHoldMargin. The two margins are independent values, and neither
        /// is scaled from the other.
        /// </summary>
        double holdMargin;
        /// <summary>
        /// 保证金（估算）
        /// </summary>
        public double HoldMargin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return holdMargin; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { holdMargin = value; }
        }
        /// <summary>
        /// Taken as delivered. The class does not compute it from margin and equity, so it can
        /// disagree with those fields if the packet does.
        /// </summary>
        double clientRiskRate;
        /// <summary>
        /// 风险度
        /// </summary>
        public double ClientRiskRate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return clientRiskRate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { clientRiskRate = value; }
        }
        /// <summary>
        /// Read between HoldMargin and ClientRiskRate.
        /// </summary>
        double exchHoldMargin;
        /// <summary>
        /// 交易所保证金（估算）
        /// </summary>
        public double ExchHoldMargin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return exchHoldMargin; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { exchHoldMargin = value; }
        }
        /// <summary>
        /// Read after ClientRiskRate and just before the premium pair.
        /// </summary>
        double exchRiskRate;
        /// <summary>
        /// 交易所风险度
        /// </summary>
        public double ExchRiskRate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return exchRiskRate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { exchRiskRate = value; }
        }
        /// <summary>
        /// One of only three int fields, with RequestID and ErrorNo. Parser reads it with GetInt
        /// right after ErrorInfo, before any string or double.
        /// </summary>
        int branchNo;
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return branchNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { branchNo = value; }
        }
        /// <summary>
        /// Read right after EnableBalance. No limit against EnableBalance is applied here.
        /// </summary>
        double fetchBalance;
        /// <summary>
        /// 取现金额
        /// </summary>
        public double FetchBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return fetchBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { fetchBalance = value; }
        }
        /// <summary>
        /// Read between FrozenBalance and EntrustBalance.
        /// </summary>
        double preEntrustBalance;
        /// <summary>
        /// 预占用冻结保证金
        /// </summary>
        public double PreEntrustBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return preEntrustBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { preEntrustBalance = value; }
        }
        /// <summary>
        /// Parsed between EquityBalance and DropIncome.
        /// </summary>
        double interestBalance;
        /// <summary>
        /// 利息资金
        /// </summary>
        public double InterestBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return interestBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { interestBalance = value; }
        }
        /// <summary>
        /// One of the two inputs of Premium. Setting OutPremium after Parser has run does not
        /// update Premium, which is computed once during parsing.
        /// </summary>
        double outPremium;
        /// <summary>
        /// 期权卖收入
        /// </summary>
        public double OutPremium
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return outPremium; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { outPremium = value; }
        }
        /// <summary>
        /// The other input of Premium, read on the line just before the subtraction, so Premium
        /// always sees this packet's value.
        /// </summary>
        double inPremium;
        /// <summary>
        /// 期权买支出
        /// </summary>
        public double InPremium
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return inPremium; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { inPremium = value; }
        }
        /// <summary>
        /// Read right after Premium is computed. It is not part of that calculation.
        /// </summary>
        double marketValue;
        public double MarketValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return marketValue; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { marketValue = value; }
        }
        /// <summary>
        /// Read between MarketValue and MarketBalance. All three are separate packet values.
        /// </summary>
        double dynaMarketValue;
        /// <summary>
        /// 期权市值
        /// </summary>
        public double DynaMarketValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return dynaMarketValue; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { dynaMarketValue = value; }
        }
        /// <summary>
        /// Read just before OutImpawnBalance.
        /// </summary>
        double marketBalance;
        /// <summary>
        /// 可用市值
        /// </summary>
        public double MarketBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return marketBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { marketBalance = value; }
        }
        /// <summary>
        /// Parser does not assign this field, so it keeps its prior value (0 on a new instance).
        /// </summary>
        double totalIncome;
        public double TotalIncome
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return totalIncome; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { totalIncome = value; }
        }
        /// <summary>
        /// Not filled by Parser, so it keeps its prior value, the same as TotalIncome.
        /// </summary>
        double staticBalance;
        public double StaticBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return staticBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { staticBalance = value; }
        }
        /// <summary>
        /// Parsed after InImpawnBalance and before the Ine… group.
        /// </summary>
        double impawnEnableBalance;
        /// <summary>
        /// 质押可用资金
        /// </summary>
        public double ImpawnEnableBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return impawnEnableBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { impawnEnableBalance = value; }
        }
        /// <summary>
        /// First of the six Ine… values. Parser reads them as a consecutive block.
        /// </summary>
        double inePreHoldBalance;
        /// <summary>
        /// 预约/保证金
        /// </summary>
        public double InePreHoldBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return inePreHoldBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { inePreHoldBalance = value; }
        }
        /// <summary>
        /// Read between InePreHoldBalance and IneFrozenFare.
        /// </summary>
        double ineBailBalance;
        public double IneBailBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ineBailBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { ineBailBalance = value; }
        }
        /// <summary>
        /// Read third in the Ine… block.
        /// </summary>
        double ineFrozenFare;
        /// <summary>
        /// 预约/资金冻结
        /// </summary>
        public double IneFrozenFare
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ineFrozenFare; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { ineFrozenFare = value; }
        }
        /// <summary>
        /// Read after IneFrozenFare. The two are independent values, not a frozen/unfrozen pair
        /// computed here.
        /// </summary>
        double inePreFrozenFare;
        /// <summary>
        /// 预约/已解冻资金
        /// </summary>
        public double InePreFrozenFare
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return inePreFrozenFare; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { inePreFrozenFare = value; }
        }
        /// <summary>
        /// Fifth value of the Ine… block.
        /// </summary>
        double ineDropProfit;
        /// <summary>
        /// 预约/平仓盈亏
        /// </summary>
        public double IneDropProfit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ineDropProfit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { ineDropProfit = value; }
        }
        /// <summary>
        /// Last value of the Ine… block. PurQuotaSz follows it.
        /// </summary>
        double ineHoldProfit;
        /// <summary>
        /// 预约/持仓盈亏
        /// </summary>
        public double IneHoldProfit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ineHoldProfit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { ineHoldProfit = value; }
        }
        /// <summary>
        /// Read just before PurQuotaSh. The two quotas are separate packet values.
        /// </summary>
        double purQuotaSz;
        /// <summary>
        /// 可申购基金份额
        /// </summary>
        public double PurQuotaSz
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return purQuotaSz; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { purQuotaSz = value; }
        }
        /// <summary>
        /// Read right after PurQuotaSz.
        /// </summary>
        double purQuotaSh;
        /// <summary>
        /// 可申赎基金份额
        /// </summary>
        public double PurQuotaSh
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return purQuotaSh; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { purQuotaSh = value; }
        }
        /// <summary>
        /// Parsed after the two quota fields and before InBalance.
        /// </summary>
        double enableBailBalance;
        /// <summary>
        /// 预约可用/保证金
        /// </summary>
        public double EnableBailBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return enableBailBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { enableBailBalance = value; }
        }
        /// <summary>
        /// Read just before OutBalance. Their difference is not computed anywhere in this class.
        /// </summary>
        double inBalance;
        /// <summary>
        /// 流入资金
        /// </summary>
        public double InBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return inBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { inBalance = value; }
        }
        /// <summary>
        /// Read right after InBalance and before the futures pledge values.
        /// </summary>
        double outBalance;
        /// <summary>
        /// 流出资金
        /// </summary>
        public double OutBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return outBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { outBalance = value; }
        }
        /// <summary>
        /// Read second among the doubles, directly after CurrentBalance.
        /// </summary>
        double beginBalance;
        public double BeginBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return beginBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { beginBalance = value; }
        }
        /// <summary>
        /// Parser never assigns this field, so its value comes only from earlier writes.
        /// </summary>
        double beginHoldMargin;
        /// <summary>
        /// 累计开仓冻结保证
        /// </summary>
        public double BeginHoldMargin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return beginHoldMargin; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { beginHoldMargin = value; }
        }
        /// <summary>
        /// Not set by Parser. It is distinct from EntrustMargin, which Parser does read from the
        /// packet.
        /// </summary>
        double currEntrustMargin;
        public double CurrEntrustMargin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return currEntrustMargin; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { currEntrustMargin = value; }
        }
        /// <summary>
        /// Never read from the packet. Parser sets it to InPremium minus OutPremium.
        /// </summary>
        double premium;
        /// <summary>
        /// 权利金 premium
        /// </summary>
        public double Premium
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return premium; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { premium = value; }
        }
        /// <summary>
        /// Parser leaves this field untouched, so it keeps its prior value (0 on a new instance).
        /// </summary>
        double totalIncomeFloat;
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double TotalIncomeFloat
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return totalIncomeFloat; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { totalIncomeFloat = value; }
        }
        /// <summary>
        /// Read right after MarketBalance.
        /// </summary>
        double outImpawnBalance;
        /// <summary>
        /// 转出质押资金证券市值
        /// </summary>
        public double OutImpawnBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return outImpawnBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { outImpawnBalance = value; }
        }
        /// <summary>
        /// Must be parsed before BeginInImpawnBalance, because that read passes this value as its
        /// second argument.
        /// </summary>
        double inImpawnBalance;
        /// <summary>
        /// 转入质押资金证券市值
        /// </summary>
        public double InImpawnBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return inImpawnBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { inImpawnBalance = value; }
        }
        /// <summary>
        /// Its read in Parser passes InImpawnBalance instead of 0 as the second argument.
        /// </summary>
        double beginInImpawnBalance;
        /// <summary>
        /// 前日转入质押资金证券市值
        /// </summary>
        public double BeginInImpawnBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return beginInImpawnBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { beginInImpawnBalance = value; }
        }
        /// <summary>
        /// Parsed before BeginFutuImpawnBalance, which passes this value as its own second
        /// argument.
        /// </summary>
        double futuImpawnBalance;
        /// <summary>
        /// 期货质押资金
        /// </summary>
        public double FutuImpawnBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return futuImpawnBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { futuImpawnBalance = value; }
        }
        /// <summary>
        /// Its read passes FutuImpawnBalance, parsed one line earlier, as the second argument.
        /// </summary>
        double beginFutuImpawnBalance;
        /// <summary>
        /// 前日期货质押资金
        /// </summary>
        public double BeginFutuImpawnBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return beginFutuImpawnBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { beginFutuImpawnBalance = value; }
        }
        /// <summary>
        /// Read last in Parser, after both Begin…Impawn values.
        /// </summary>
        double fuSwapBalance;
        /// <summary>
        /// 场外期货互换临时额度
        /// </summary>
        public double FuSwapBalance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return fuSwapBalance; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { fuSwapBalance = value; }
        }
        /// <summary>
        /// Read right after EntrustBalance.
        /// </summary>
        double entrustMargin;
        /// <summary>
        /// 委托冻结保证金
        /// </summary>
        public double EntrustMargin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return entrustMargin; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { entrustMargin = value; }
        }
        /// <summary>
        /// Read last of the Entrust… group, directly before HoldIncome.
        /// </summary>
        double entrustFare;
        /// <summary>
        /// 委托冻结手续费
        /// </summary>
        public double EntrustFare
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return entrustFare; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { entrustFare = value; }
        }
        /// <summary>
        /// Read between EntrustMargin and EntrustFare.
        /// </summary>
        double entrustPremium;
        /// <summary>
        /// 委托冻结权利金
        /// </summary>
        public double EntrustPremium
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return entrustPremium; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { entrustPremium = value; }
        }

        /// <summary>解析数据包</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each line asks the unpacker for one value under the key from the matching Field
            // method, passing 0, "" or an earlier value as the second argument. Most lines depend
            // on nothing else, so they can be reordered freely, apart from the three noted below.
            ErrorNo = unPacker.GetInt(FieldErrorNo(), 0);
            ErrorInfo = unPacker.GetStr(FieldErrorInfo(), "");
            // This is the only int read after ErrorNo. Reading it with GetDouble would need the
            // property type changed as well.
            BranchNo = unPacker.GetInt(FieldBranchNo(), 0);
            TradeUnit = unPacker.GetStr(FieldTradeUnit(), "");
            MoneyType = unPacker.GetStr(FieldMoneyType(), "");
            // Start of the double reads. Each one passes 0 as the second argument unless a line
            // says otherwise.
            CurrentBalance = unPacker.GetDouble(FieldCurrentBalance(), 0);
            BeginBalance = unPacker.GetDouble(FieldBeginBalance(), 0);
            EnableBalance = unPacker.GetDouble(FieldEnableBalance(), 0);
            FetchBalance = unPacker.GetDouble(FieldFetchBalance(), 0);
            FrozenBalance = unPacker.GetDouble(FieldFrozenBalance(), 0);
            PreEntrustBalance = unPacker.GetDouble(FieldPreEntrustBalance(), 0);
            EntrustBalance = unPacker.GetDouble(FieldEntrustBalance(), 0);
            EntrustMargin = unPacker.GetDouble(FieldEntrustMargin(), 0);
            EntrustPremium = unPacker.GetDouble(FieldEntrustPremium(), 0);
            EntrustFare = unPacker.GetDouble(FieldEntrustFare(), 0);
            HoldIncome = unPacker.GetDouble(FieldHoldIncome(), 0);
            HoldIncomeFloat = unPacker.GetDouble(FieldHoldIncomeFloat(), 0);
            BeginEquityBalance = unPacker.GetDouble(FieldBeginEquityBalance(), 0);
            EquityBalance = unPacker.GetDouble(FieldEquityBalance(), 0);
            InterestBalance = unPacker.GetDouble(FieldInterestBalance(), 0);
            DropIncome = unPacker.GetDouble(FieldDropIncome(), 0);
            DropIncomeFloat = unPacker.GetDouble(FieldDropIncomeFloat(), 0);
            BusinessFare = unPacker.GetDouble(FieldBusinessFare(), 0);
            HoldMargin = unPacker.GetDouble(FieldHoldMargin(), 0);
            ExchHoldMargin = unPacker.GetDouble(FieldExchHoldMargin(), 0);
            ClientRiskRate = unPacker.GetDouble(FieldClientRiskRate(), 0);
            ExchRiskRate = unPacker.GetDouble(FieldExchRiskRate(), 0);
            OutPremium = unPacker.GetDouble(FieldOutPremium(), 0);
            InPremium = unPacker.GetDouble(FieldInPremium(), 0);
            // Uses the two values read on the previous two lines, so it must stay after them. For
            // example, InPremium 1500 and OutPremium 400 give Premium 1100, while InPremium 0 and
            // OutPremium 250 give -250.
            Premium = InPremium - OutPremium;
            // Reads continue with MarketValue. Nothing after this line changes Premium.
            MarketValue = unPacker.GetDouble(FieldMarketValue(), 0);
            DynaMarketValue = unPacker.GetDouble(FieldDynaMarketValue(), 0);
            MarketBalance = unPacker.GetDouble(FieldMarketBalance(), 0);
            OutImpawnBalance = unPacker.GetDouble(FieldOutImpawnBalance(), 0);
            InImpawnBalance = unPacker.GetDouble(FieldInImpawnBalance(), 0);
            ImpawnEnableBalance = unPacker.GetDouble(FieldImpawnEnableBalance(), 0);
            InePreHoldBalance = unPacker.GetDouble(FieldInePreHoldBalance(), 0);
            IneBailBalance = unPacker.GetDouble(FieldIneBailBalance(), 0);
            IneFrozenFare = unPacker.GetDouble(FieldIneFrozenFare(), 0);
            InePreFrozenFare = unPacker.GetDouble(FieldInePreFrozenFare(), 0);
            IneDropProfit = unPacker.GetDouble(FieldIneDropProfit(), 0);
            IneHoldProfit = unPacker.GetDouble(FieldIneHoldProfit(), 0);
            PurQuotaSz = unPacker.GetDouble(FieldPurQuotaSz(), 0);
            PurQuotaSh = unPacker.GetDouble(FieldPurQuotaSh(), 0);
            EnableBailBalance = unPacker.GetDouble(FieldEnableBailBalance(), 0);
            InBalance = unPacker.GetDouble(FieldInBalance(), 0);
            OutBalance = unPacker.GetDouble(FieldOutBalance(), 0);
            FutuImpawnBalance = unPacker.GetDouble(FieldFutuImpawnBalance(), 0);
            // Passes FutuImpawnBalance, read on the line above, as the second argument. Moving
            // this line before that read would pass the property's earlier value instead.
            BeginFutuImpawnBalance = unPacker.GetDouble(FieldBeginFutuImpawnBalance(), FutuImpawnBalance);
            // Same pattern with InImpawnBalance, which was read earlier in this method, so this
            // line must stay after that read.
            BeginInImpawnBalance = unPacker.GetDouble(FieldBeginInImpawnBalance(), InImpawnBalance);
            // Final read. After it returns, every packet-backed property has been refreshed, while
            // RequestID and the other fields Parser skips keep their old values.
            FuSwapBalance = unPacker.GetDouble(FieldFuSwapBalance(), 0);
        }
    }
}
