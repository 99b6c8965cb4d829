using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 功能号：6411502
    /// </summary>
    public class Rsp6411502 : IApiRsp
    {
        public int RequestID { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 交易市场[0104]
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 币种[0142]
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 期货买卖方向[20031]
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 买卖方向[0121]
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 期货套保类型[20030]
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 成交均价
        /// </summary>
        public double FutuBusinessPrice { get; set; }
        /// <summary>
        /// 委托类型[20053]
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 成交时间
        /// </summary>
        public int BusinessTime { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 成交费用
        /// </summary>
        public double BusinessFare { get; set; }
        /// <summary>
        /// 成交编号
        /// </summary>
        public string BusinessId { get; set; }
        /// <summary>
        /// 保证金
        /// </summary>
        public double BusinessMargin { get; set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 委托引用
        /// </summary>
        public string EntrustReference { get; set; }
        /// <summary>
        /// 期货资金账号
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 成交合同序号[0008]
        /// </summary>
        public string ConfirmId { get; set; }
        /// <summary>
        /// 委托场合[20011]
        /// </summary>
        public string EntrustOccasion { get; set; }
        /// <summary>
        /// 期货套利代码
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 期货类型
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 期权类型
        /// </summary>
        public char FoptType { get; set; }
        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice { get; set; }
        /// <summary>
        /// 标的合约
        /// </summary>
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }
        /// <summary>
        /// 浮动平仓盈亏
        /// </summary>
        public double DropIncomeFloat { get; set; }
        /// <summary>
        /// 强平原因
        /// </summary>
        public char ForcedropReason { get; set; }
        /// <summary>
        /// 交易节ID
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 解析数据包
        /// </summary>
        /// <param name="unPacker">解析包</param>
        /// <param name="t2">SDK对象</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Parser fills only the fields read below; RequestID is never set here.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            TradeUnit = unPacker.GetStr("trade_unit", "");
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            ExchangeType = unPacker.GetStr("exchange_type", "");
            // The contract code is read from the "futu_sub" field, not a field named after
            // FutuCode, so renaming this key to match the property would leave FutuCode empty.
            FutuCode = unPacker.GetStr("futu_sub", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // Single-character code fields fall back to a space when absent, so a missing
            // direction, hedge type, entrust type or buy/sell flag reads as ' ' rather than '\0';
            // callers comparing against code values should treat ' ' as "not supplied".
            FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            // Numeric fields default to 0 when absent, so a zero price, amount, fee, margin or
            // turnover cannot be told apart from a field the packet did not carry; check ErrorNo
            // before trusting them.
            FutuBusinessPrice = unPacker.GetDouble("futu_business_price", 0);
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            // Business time is kept as the raw integer the packet sends, with no conversion to a
            // time-of-day value.
            BusinessTime = unPacker.GetInt("business_time", 0);
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BusinessFare = unPacker.GetDouble("business_fare", 0);
            BusinessId = unPacker.GetStr("business_id", "");
            BusinessMargin = unPacker.GetDouble("business_margin", 0);
            BusinessBalance = unPacker.GetDouble("business_balance", 0);
            PositionStr = unPacker.GetStr("position_str", "");
            EntrustReference = unPacker.GetStr("entrust_reference", "");
            FuturesAccount = unPacker.GetStr("futures_account", "");
            ConfirmId = unPacker.GetStr("confirm_id", "");
            EntrustOccasion = unPacker.GetStr("entrust_occasion", "");
            ArbitCode = unPacker.GetStr("arbit_code", "");
            FutuProductType = unPacker.GetChar("futu_product_type", ' ');
            FoptType = unPacker.GetChar("fopt_type", ' ');
            ExercisePrice = unPacker.GetDouble("exercise_price", 0);
            UnderlyingCode = unPacker.GetStr("underlying_code", "");
            DropIncome = unPacker.GetDouble("drop_income", 0);
            DropIncomeFloat = unPacker.GetDouble("drop_income_float", 0);
            ForcedropReason = unPacker.GetChar("forcedrop_reason", ' ');
            SessionNo = unPacker.GetInt("session_no", 0);
        }
    }
}
