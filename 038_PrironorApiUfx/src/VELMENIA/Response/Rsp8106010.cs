/*
 * Holds one response record made of account identifiers and money figures such as balances,
 * income, margin and equity. Parser fills the properties by reading fields from an IT2UnPacker by
 * name, passing a fallback value with each read. RequestID, ErrorNo and ErrorInfo are declared
 * here but are not read in Parser.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// Implements IApiRsp. Parser writes every property except RequestID, ErrorNo and ErrorInfo, so
    /// those three keep their C# defaults (0, 0 and null) unless something else assigns them.
    /// </summary>
    public class Rsp8106010 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        
        /// <summary>
        /// 错误编号
        /// </summary>
        public int ErrorNo { get; set; }
        
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        
        /// <summary>
        /// 交易账户
        /// </summary>
        public string TraderAccount { get; set; }
        
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        
        /// <summary>
        /// 券商ID
        /// </summary>
        public string BrokerId { get; set; }
        
        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType { get; set; }
        
        /// <summary>
        /// 资产属性
        /// </summary>
        public char AssetProp { get; set; }
        
        /// <summary>
        /// 交易员
        /// </summary>
        public string TraderId { get; set; }
        
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }
        
        /// <summary>
        /// 货币类型
        /// </summary>
        public string MoneyType { get; set; }
        
        /// <summary>
        /// 当前余额
        /// </summary>
        public double CurrentBalance { get; set; }
        
        /// <summary>
        /// 可用资金
        /// </summary>
        public double EnableBalance { get; set; }
        
        /// <summary>
        /// 可取资金
        /// </summary>
        public double FetchBalance { get; set; }
        
        /// <summary>
        /// 冻结资金
        /// </summary>
        public double FrozenBalance { get; set; }
        
        /// <summary>
        /// 解冻资金
        /// </summary>
        public double UnfrozenBalance { get; set; }
        
        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double HoldIncome { get; set; }
        
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }
        
        /// <summary>
        /// 交易费用
        /// </summary>
        public double BusinessFare { get; set; }
        
        /// <summary>
        /// 履约保证金
        /// </summary>
        public double HoldMargin { get; set; }
        
        /// <summary>
        /// 出金金额
        /// </summary>
        public double OutBalance { get; set; }
        
        /// <summary>
        /// 入金金额
        /// </summary>
        public double InBalance { get; set; }
        
        /// <summary>
        /// (盯市)持仓浮动盈亏
        /// </summary>
        public double HoldIncomeFloat { get; set; }
        
        /// <summary>
        /// 期初权益
        /// </summary>
        public double BeginEquityBalance { get; set; }
        
        /// <summary>
        /// 期末权益
        /// </summary>
        public double EquityBalance { get; set; }
        
        /// <summary>
        /// 期货质押
        /// </summary>
        public double FutuImpawnBalance { get; set; }
        
        /// <summary>
        /// (盯市)平仓浮动盈亏
        /// </summary>
        public double DropIncomeFloat { get; set; }
        
        /// <summary>
        /// 风险度
        /// </summary>
        public double ClientRiskRate { get; set; }
        
        /// <summary>
        /// 市值
        /// </summary>
        public double MarketBalance { get; set; }
        

        /// <summary>
        /// NoInlining tells the JIT not to inline Parser into its callers, so it stays a separate
        /// frame in stack traces and profiles. The t2 parameter defaults to null, so callers may
        /// pass only the unpacker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each field is looked up by its lower-case name (here "trader_account") and stored in
            // the matching property. The second argument is the fallback passed for that read, an
            // empty string for every text field.
            TraderAccount = unPacker.GetStr("trader_account", "");
            FundAccount = unPacker.GetStr("fund_account", "");
            BrokerId = unPacker.GetStr("broker_id", "");
            // The two char fields pass a space ' ' as their fallback rather than '\0'. Any check
            // on these values should compare against ' ' when looking for that case.
            AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
            AssetProp = unPacker.GetChar("asset_prop", ' ');
            TraderId = unPacker.GetStr("trader_id", "");
            OperatorNo = unPacker.GetStr("operator_no", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // Every numeric field passes 0 as its fallback. If the fallback is used, a zero
            // balance cannot be told apart from a field that was not supplied.
            CurrentBalance = unPacker.GetDouble("current_balance", 0);
            EnableBalance = unPacker.GetDouble("enable_balance", 0);
            FetchBalance = unPacker.GetDouble("fetch_balance", 0);
            FrozenBalance = unPacker.GetDouble("frozen_balance", 0);
            UnfrozenBalance = unPacker.GetDouble("unfrozen_balance", 0);
            HoldIncome = unPacker.GetDouble("hold_income", 0);
            DropIncome = unPacker.GetDouble("drop_income", 0);
            BusinessFare = unPacker.GetDouble("business_fare", 0);
            HoldMargin = unPacker.GetDouble("hold_margin", 0);
            OutBalance = unPacker.GetDouble("out_balance", 0);
            InBalance = unPacker.GetDouble("in_balance", 0);
            HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
            // BeginEquityBalance and EquityBalance are read as separate fields. No value in this
            // class is computed from the others, so there is no consistency check between them.
            BeginEquityBalance = unPacker.GetDouble("begin_equity_balance", 0);
            EquityBalance = unPacker.GetDouble("equity_balance", 0);
            FutuImpawnBalance = unPacker.GetDouble("futu_impawn_balance", 0);
            DropIncomeFloat = unPacker.GetDouble("drop_income_float", 0);
            // ClientRiskRate is stored exactly as read, with no scaling. Whether it is a fraction
            // or a percentage depends on the value that arrives in "client_risk_rate".
            ClientRiskRate = unPacker.GetDouble("client_risk_rate", 0);
            // This is the last field read, and nothing is done after it, so the object is complete
            // once Parser returns.
            MarketBalance = unPacker.GetDouble("market_balance", 0);
        }
    }
}
