/*
 * Holds one response record of account balances, equity, profit and loss, fees, margin and risk,
 * and fills it from an unpacker. Parser looks up each value by passing a number through
 * ApiFieldNum.GetNum and stores the result in the matching property. Each getter gets a fallback
 * as its second argument, so the record is still filled when a field is absent. An instance is
 * built with the empty constructor and then filled by one Parser call.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
    /// <summary>
    /// Implements IApiRsp. Parser does not read RequestID, ErrorNo and ErrorInfo, so those keep
    /// whatever value is assigned outside Parser.
    /// </summary>
    public class Rsp8106000 : IApiRsp
    {
    
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 交易单元
        ///<para>字母+数字</para>
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 操作员代码
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 产品账号
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 营业部代码
        /// </summary>
        public string BrokerId { get; set; }
        /// <summary>
        /// 接入平台类型
        ///<para>M-微信</para>
        ///<para>P-PC</para>
        ///<para>A-App</para>
        /// </summary>
        public char AccessPlatType { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 账户当前余额
        /// </summary>
        public double CurrentBalance { get; set; }
        /// <summary>
        /// 账户可用金额
        /// </summary>
        public double EnableBalance { get; set; }
        /// <summary>
        /// 总冻结金额
        /// </summary>
        public double FrozenBalance { get; set; }
        /// <summary>
        /// 非交易系统产生的冻结金额
        /// </summary>
        public double UnfrozenBalance { get; set; }
        /// <summary>
        /// 委托冻结金额
        /// </summary>
        public double EntrustBalance { get; set; }
        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double HoldIncome { get; set; }
        /// <summary>
        /// 浮动持仓盈亏
        /// </summary>
        public double HoldIncomeFloat { get; set; }
        /// <summary>
        /// 期初权益
        /// </summary>
        public double BeginEquityBalance { get; set; }
        /// <summary>
        /// 账户权益
        /// </summary>
        public double EquityBalance { get; set; }
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }
        /// <summary>
        /// 平仓浮动盈亏
        /// </summary>
        public double DropIncomeFloat { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        public double BusinessFare { get; set; }
        /// <summary>
        /// 占用保证金
        /// </summary>
        public double HoldMargin { get; set; }
        /// <summary>
        /// 账户风险度
        /// </summary>
        public double ClientRiskRate { get; set; }
        
        /// <summary>
        /// NoInlining stops the JIT from inlining Parser into its callers, so it always runs as its
        /// own call frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // String fields fall back to an empty string. A missing trade unit therefore shows up
            // as "" rather than as the null left by the constructor.
            TradeUnit = unPacker.GetStr(ApiFieldNum.GetNum(35), "");
            TraderId = unPacker.GetStr(ApiFieldNum.GetNum(150), "");
            ProdAccount = unPacker.GetStr(ApiFieldNum.GetNum(160), "");
            BrokerId = unPacker.GetStr(ApiFieldNum.GetNum(172), "");
            // The fallback is a space, which is none of the documented M, P or A codes. A reply
            // without this field can therefore be told apart from one that names a platform.
            AccessPlatType = unPacker.GetChar(ApiFieldNum.GetNum(183), ' ');
            FundAccount = unPacker.GetStr(ApiFieldNum.GetNum(1493), "");
            MoneyType = unPacker.GetStr(ApiFieldNum.GetNum(184), "");
            // Amount fields fall back to 0.0. A zero balance can therefore mean either a real zero
            // or a field that was not in the reply.
            CurrentBalance = unPacker.GetDouble(ApiFieldNum.GetNum(1712), 0.0);
            EnableBalance = unPacker.GetDouble(ApiFieldNum.GetNum(1713), 0.0);
            FrozenBalance = unPacker.GetDouble(ApiFieldNum.GetNum(1715), 0.0);
            UnfrozenBalance = unPacker.GetDouble(ApiFieldNum.GetNum(1716), 0.0);
            EntrustBalance = unPacker.GetDouble(ApiFieldNum.GetNum(1717), 0.0);
            HoldIncome = unPacker.GetDouble(ApiFieldNum.GetNum(1721), 0.0);
            HoldIncomeFloat = unPacker.GetDouble(ApiFieldNum.GetNum(1722), 0.0);
            BeginEquityBalance = unPacker.GetDouble(ApiFieldNum.GetNum(1723), 0.0);
            EquityBalance = unPacker.GetDouble(ApiFieldNum.GetNum(1725), 0.0);
            DropIncome = unPacker.GetDouble(ApiFieldNum.GetNum(1726), 0.0);
            DropIncomeFloat = unPacker.GetDouble(ApiFieldNum.GetNum(1727), 0.0);
            // The fee is read with the same 0.0 fallback as the other amounts.
            BusinessFare = unPacker.GetDouble(ApiFieldNum.GetNum(146), 0.0);
            HoldMargin = unPacker.GetDouble(ApiFieldNum.GetNum(1724), 0.0);
            ClientRiskRate = unPacker.GetDouble(ApiFieldNum.GetNum(1727), 0.0);
        }
        
        /// <summary>
        /// The constructor does nothing. Until Parser runs, the strings are null, AccessPlatType is
        /// '\0' and every number is 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp8106000() {}
    }
}
