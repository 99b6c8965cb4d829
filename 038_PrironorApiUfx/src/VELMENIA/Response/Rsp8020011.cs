/*
 * Holds one reply to a query for the funds of a trading account and fills it from an IT2UnPacker
 * through the IApiRsp contract. Parser copies seventeen named fields into the matching properties:
 * three strings that identify the account and its money type, and fourteen doubles for balances,
 * profit and loss, fees, margin and risk rate. RequestID, ErrorNo and ErrorInfo are never assigned
 * by Parser, so they keep whatever values the object already held (0, 0 and null on a new
 * instance). Each value is fetched by its upper-case field name, so the order of the assignments
 * does not depend on the order of fields in the packet.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// VELMENIA_股东交易账户资金信息查询应答
    /// </summary>
    public class Rsp8020011 : IApiRsp
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 对应的错误号
        /// </summary>
        public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 交易账户
        /// </summary>
        public string TraderAccount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 交易者ID
        /// </summary>
        public string TraderId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 资金帐户类型
        /// </summary>
        public string MoneyType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 当前余额
        /// </summary>
        public double CurrentBalance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 可用金额
        /// </summary>
        public double EnableBalance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 冻结金额
        /// </summary>
        public double FrozenBalance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 解冻金额
        /// </summary>
        public double UnfrozenBalance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 委托金额
        /// </summary>
        public double EntrustBalance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double HoldIncome { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 浮动盈亏(逐笔计算)
        /// </summary>
        public double HoldIncomeFloat { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 参考清算权益
        /// </summary>
        public double BeginEquityBalance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 清算权益
        /// </summary>
        public double EquityBalance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 盘中盈亏
        /// </summary>
        public double DropIncome { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 盘中盈亏(逐笔计算)
        /// </summary>
        public double DropIncomeFloat { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 手续费
        /// </summary>
        public double BusinessFare { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 保证金
        /// </summary>
        public double HoldMargin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 风险度
        /// </summary>
        public double ClientRiskRate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="unPacker">解包器</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
			// The identifying strings come first and each receives an empty-string second
			// argument. A reader checking for a missing account should therefore test for an empty
			// value rather than for null after parsing.
			TraderAccount = unPacker.GetStr("TRADER_ACCOUNT", "");
			TraderId = unPacker.GetStr("TRADER_ID", "");
			// MoneyType stays a raw string here. Any mapping of its code to a meaning happens
			// outside this method.
			MoneyType = unPacker.GetStr("MONEY_TYPE", "");
			// Every numeric field from here on passes 0 as its second argument. A field that is
			// absent therefore looks the same as a real zero balance, such as an account with
			// nothing available, and callers cannot tell the two apart from this object alone.
			CurrentBalance = unPacker.GetDouble("CURRENT_BALANCE", 0);
			EnableBalance = unPacker.GetDouble("ENABLE_BALANCE", 0);
			FrozenBalance = unPacker.GetDouble("FROZEN_BALANCE", 0);
			UnfrozenBalance = unPacker.GetDouble("UNFROZEN_BALANCE", 0);
			EntrustBalance = unPacker.GetDouble("ENTRUST_BALANCE", 0);
			// HoldIncome and HoldIncomeFloat are separate wire fields, and the second is the
			// per-trade calculation. Neither is derived from the other here, so the two values may
			// differ.
			HoldIncome = unPacker.GetDouble("HOLD_INCOME", 0);
			HoldIncomeFloat = unPacker.GetDouble("HOLD_INCOME_FLOAT", 0);
			BeginEquityBalance = unPacker.GetDouble("BEGIN_EQUITY_BALANCE", 0);
			EquityBalance = unPacker.GetDouble("EQUITY_BALANCE", 0);
			// DropIncome and DropIncomeFloat follow the same pairing of a plain value and a
			// per-trade value as the two holding-income fields above.
			DropIncome = unPacker.GetDouble("DROP_INCOME", 0);
			DropIncomeFloat = unPacker.GetDouble("DROP_INCOME_FLOAT", 0);
			BusinessFare = unPacker.GetDouble("BUSINESS_FARE", 0);
			HoldMargin = unPacker.GetDouble("HOLD_MARGIN", 0);
			// The risk rate is stored exactly as received, with no scaling or range check. Nothing
			// here decides whether a value such as 0.85 means a fraction or a percentage.
			ClientRiskRate = unPacker.GetDouble("CLIENT_RISK_RATE", 0);
        }
    }
}
