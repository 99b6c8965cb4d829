/*
 * Holds one position record from a derivatives holding query as plain private fields exposed
 * through get/set properties, with no logic, validation or derived values. Callers fill an
 * instance property by property, in any order, and read it back later. RequestID links the record
 * to the request that produced it, and ErrorNo shows whether it carries position data or an error.
 * Instances share no state with each other.
 */
using Prironor.Log;
               
namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Each property reads and writes its own backing field directly, so whatever is set, including
    /// null strings or negative numbers, is returned unchanged.
    /// </summary>
    public class UfxRspFutuQryHold
    {
        /// <summary>
        /// Defaults to 0 until set, so a record whose id was never assigned will match a request
        /// numbered 0.
        /// </summary>
        private int requestId;
        /// <summary>
        /// Defaults to 0, which the ErrorNo doc treats as success, so an instance that was never
        /// populated still reads as a correct response.
        /// </summary>
        private int errorNo;
        /// <summary>
        /// Stays null until something assigns it, including on records with ErrorNo 0.
        /// </summary>
        private string errorInfo;
        private int branchNo;
        private string tradeUnit;
        private string exchangeType;
        private string futuCode;
        private string moneyType;
        /// <summary>
        /// Defaults to '\0', which is neither 'B' nor 'S', so an unset direction can be told apart
        /// from a real one.
        /// </summary>
        private char entrustBs;
        /// <summary>
        /// Position quantities in this block are int, so they hold whole units, and nothing here
        /// rejects negative values.
        /// </summary>
        private int beginAmount;
        private int enableAmount;
        private int realEnableAmount;
        /// <summary>
        /// Money and price values from here on are stored as double, unlike the int quantities
        /// above.
        /// </summary>
        private double holdIncomeFloat;
        private double holdIncome;
        private double holdMargin;
        private double averagePrice;
        private double futuLastPrice;
        /// <summary>
        /// No codes are listed for this field; like the other char fields it holds '\0' until
        /// assigned.
        /// </summary>
        private char hedgeType;
        /// <summary>
        /// Stored exactly as given and never computed here: with 10 opened, 3 closed and 2
        /// exercised the doc formula gives 5, but the setter accepts any int, so the formula holds
        /// only if the producer keeps it.
        /// </summary>
        private int realAmount;
        /// <summary>
        /// The net-open balance and net-holding fields come in final and start-of-day pairs, and
        /// this class never relates the two values of a pair.
        /// </summary>
        private double realOpenBalance;
        private double oldOpenBalance;
        private int realCurrentAmount;
        private int oldCurrentAmount;
        /// <summary>
        /// Free-form string, null until set; it is not checked against the code or account fields.
        /// </summary>
        private string positionStr;
        private string futuresAccount;
        private double averageHoldPrice;
        /// <summary>
        /// Defaults to '\0', outside the documented '0' and '1' codes.
        /// </summary>
        private char futuProductType;
        /// <summary>
        /// Defaults to '\0', outside the documented 'C' and 'P' codes.
        /// </summary>
        private char foptType;
        private double exercisePrice;
        /// <summary>
        /// Held as its own field rather than derived from price and amount, so it can disagree with
        /// them if set that way.
        /// </summary>
        private double marketValue;
        private string underlyingCode;
        /// <summary>
        /// Signed int, so it can hold both the positive and the negative meaning given in its doc;
        /// 0 falls under neither case.
        /// </summary>
        private int optcombUsedAmount;
        /// <summary>
        /// Uses the same sign convention as optcombUsedAmount, and its default of 0 again falls
        /// under neither case.
        /// </summary>
        private int realOpenAmount;
        /// <summary>
        /// Last field of the record; like the others it is only ever set through its property.
        /// </summary>
        private int realDropAmount;

        /// <summary>
        /// 请求编号，与请求回报匹配
        /// </summary>
        public int RequestID { get { return this.requestId; } set { this.requestId = value; } }
        /// <summary>
        ///错误代码， 0表示正确，非0表示错误
        /// </summary>
        public int ErrorNo { get { return this.errorNo; } set { this.errorNo = value; } }
        /// <summary>
        ///错误信息
        /// </summary>
        public string ErrorInfo { get { return this.errorInfo; } set { this.errorInfo = value; } }
        /// <summary>
        ///营业部代码
        /// </summary>
        public int BranchNo { get { return this.branchNo; } set { this.branchNo = value; } }
        /// <summary>
        ///交易单元
        /// </summary>
        public string TradeUnit { get { return this.tradeUnit; } set { this.tradeUnit = value; } }
        /// <summary>
        ///交易所类型
        /// </summary>
        public string ExchangeType { get { return this.exchangeType; } set { this.exchangeType = value; } }
        /// <summary>
        ///期权代码
        /// </summary>
        public string FutuCode { get { return this.futuCode; } set { this.futuCode = value; } }
        /// <summary>
        ///币种
        /// </summary>
        public string MoneyType { get { return this.moneyType; } set { this.moneyType = value; } }
        /// <summary>
        ///委托买卖方向
        ///'B'买入
        ///'S'卖出
        /// </summary>
        public char EntrustBs { get { return this.entrustBs; } set { this.entrustBs = value; } }
        /// <summary>
        ///持仓日初
        /// </summary>
        public int BeginAmount { get { return this.beginAmount; } set { this.beginAmount = value; } }
        /// <summary>
        ///可用持仓
        /// </summary>
        public int EnableAmount { get { return this.enableAmount; } set { this.enableAmount = value; } }
        /// <summary>
        ///真实可用
        /// </summary>
        public int RealEnableAmount { get { return this.realEnableAmount; } set { this.realEnableAmount = value; } }
        /// <summary>
        ///持仓浮动盈亏
        /// </summary>
        public double HoldIncomeFloat { get { return this.holdIncomeFloat; } set { this.holdIncomeFloat = value; } }
        /// <summary>
        ///持仓盈亏
        /// </summary>
        public double HoldIncome { get { return this.holdIncome; } set { this.holdIncome = value; } }
        /// <summary>
        ///持仓占用保证金
        /// </summary>
        public double HoldMargin { get { return this.holdMargin; } set { this.holdMargin = value; } }
        /// <summary>
        ///开仓均价
        /// </summary>
        public double AveragePrice { get { return this.averagePrice; } set { this.averagePrice = value; } }
        /// <summary>
        ///期权最新价
        /// </summary>
        public double FutuLastPrice { get { return this.futuLastPrice; } set { this.futuLastPrice = value; } }
        /// <summary>
        ///套保类型
        /// </summary>
        public char HedgeType { get { return this.hedgeType; } set { this.hedgeType = value; } }
        /// <summary>
        ///最终持仓=开仓-平仓-行权
        /// </summary>
        public int RealAmount { get { return this.realAmount; } set { this.realAmount = value; } }
        /// <summary>
        ///最终净买开
        /// </summary>
        public double RealOpenBalance { get { return this.realOpenBalance; } set { this.realOpenBalance = value; } }
        /// <summary>
        ///期初净买开
        /// </summary>
        public double OldOpenBalance { get { return this.oldOpenBalance; } set { this.oldOpenBalance = value; } }
        /// <summary>
        ///最终净持仓
        /// </summary>
        public int RealCurrentAmount { get { return this.realCurrentAmount; } set { this.realCurrentAmount = value; } }
        /// <summary>
        ///期初净持仓
        /// </summary>
        public int OldCurrentAmount { get { return this.oldCurrentAmount; } set { this.oldCurrentAmount = value; } }
        /// <summary>
        ///头寸标识
        /// </summary>
        public string PositionStr { get { return this.positionStr; } set { this.positionStr = value; } }
        /// <summary>
        ///衍生品账户
        /// </summary>
        public string FuturesAccount { get { return this.futuresAccount; } set { this.futuresAccount = value; } }
        /// <summary>
        ///持仓均价
        /// </summary>
        public double AverageHoldPrice { get { return this.averageHoldPrice; } set { this.averageHoldPrice = value; } }
        /// <summary>
        ///衍生品类别
        ///'0' 商品期权
        ///'1' ETF期权
        /// </summary>
        public char FutuProductType { get { return this.futuProductType; } set { this.futuProductType = value; } }
        /// <summary>
        ///期权类型
        ///'C'看涨
        ///'P'看跌
        /// </summary>
        public char FoptType { get { return this.foptType; } set { this.foptType = value; } }
        /// <summary>
        ///行权价
        /// </summary>
        public double ExercisePrice { get { return this.exercisePrice; } set { this.exercisePrice = value; } }
        /// <summary>
        ///合约市值
        /// </summary>
        public double MarketValue { get { return this.marketValue; } set { this.marketValue = value; } }
        /// <summary>
        ///标的代码
        /// </summary>
        public string UnderlyingCode { get { return this.underlyingCode; } set { this.underlyingCode = value; } }
        /// <summary>
        ///期权组合权利金:大于0表示期权组合剩余股数 小于0表示期权组合占用数量
        /// </summary>
        public int OptcombUsedAmount { get { return this.optcombUsedAmount; } set { this.optcombUsedAmount = value; } }
        /// <summary>
        ///期初初始化权利金: 大于0表示期权组合剩余股数 小于0表示期权组合占用数量
        /// </summary>
        public int RealOpenAmount { get { return this.realOpenAmount; } set { this.realOpenAmount = value; } }
        /// <summary>
        ///最终真实释放权利金
        /// </summary>
        public int RealDropAmount { get { return this.realDropAmount; } set { this.realDropAmount = value; } }
    }
}
