/*
 * Carries one detail row of reply 6501001, covering account, security, direction and quantity
 * fields, and fills it from a T2 unpacker. Parser reads twenty fields by wire key into properties
 * of matching type: strings, ints, two doubles and one char. RequestID is not read, so it keeps
 * its prior value. Every accessor is marked NoInlining, which keeps gets and sets as real calls
 * under the JIT.
 */
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;


namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 差异明细汇总查询 响应集合
    /// </summary
    public class Rsp6501001 : IApiRsp
    {
        /// <summary>
        /// 请求序号
        /// </summary>
        public int RequestID {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 提示信息
        /// </summary>
        public string ErrorInfo {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// pt投资单元
        /// </summary>
        public string PtinvestAccount {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 产品帐户
        /// </summary>
        public string ProdAccount {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 委托批号
        /// </summary>
        public int BatchNo {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 组合编号
        /// </summary>
        public string CombiNo {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 市场代码
        /// </summary>
        public string ExchangeType {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCodeReset {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 目标持仓
        /// </summary>
        public int TargetAmount {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Quantity read from the entrust_amount key as an int, in the same group as TargetAmount,
        /// ShortAmount, ReportAmount and BusinessAmount.
        /// </summary>
        public int EntrustAmount {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 溢出数量
        /// </summary>
        public int ShortAmount {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 申报数量
        /// </summary>
        public int ReportAmount {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 成交均价
        /// </summary>
        public double CostPrice {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="unPacker">解包器</param>
        [MethodImpl(MethodImplOptions.NoInlining)] 
		public void Parser(Prironor.Api.Ufx.Comm.IT2UnPacker unPacker, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            
            // Keys are the snake_case form of the property names; for example, trade_unit goes to
            // TradeUnit. Strings use GetStr with "", integers use GetInt with 0, doubles use
            // GetDouble with 0, and the one char uses GetChar with a space as the second argument.
            ErrorInfo = unPacker.GetStr( "error_info", "");
            ErrorNo = unPacker.GetInt( "error_no", 0);
            OperatorNo = unPacker.GetStr( "operator_no", "");
            TradeUnit = unPacker.GetStr( "trade_unit", "");
            // ptinvest_account is stored in PtinvestAccount as sent. No check ties it to TradeUnit
            // or ProdAccount.
            PtinvestAccount = unPacker.GetStr( "ptinvest_account", "");
            ProdAccount = unPacker.GetStr( "prod_account", "");
            BatchNo = unPacker.GetInt( "batch_no", 0);
            CombiNo = unPacker.GetStr( "combi_no", "");
            ExchangeType = unPacker.GetStr( "exchange_type", "");
            // StockCodeReset is fed by the key stock_code_reset, not stock_code, so the property
            // and this key string must be changed together.
            StockCodeReset = unPacker.GetStr( "stock_code_reset", "");
            StockName = unPacker.GetStr( "stock_name", "");
            // EntrustBs is a char, so the second argument to GetChar is a space rather than an
            // empty string.
            EntrustBs = unPacker.GetChar( "entrust_bs", ' ');
            // The five amounts are ints read independently, and Parser derives none of them from
            // another. For example, ShortAmount is taken from short_amount rather than computed
            // from TargetAmount and EntrustAmount.
            TargetAmount = unPacker.GetInt( "target_amount", 0);
            EntrustAmount = unPacker.GetInt( "entrust_amount", 0);
            ShortAmount = unPacker.GetInt( "short_amount", 0);
            ReportAmount = unPacker.GetInt( "report_amount", 0);
            BusinessAmount = unPacker.GetInt( "business_amount", 0);
            // BusinessBalance and CostPrice are doubles read with GetDouble, and the 0 literal
            // converts to 0.0. Parser does not recompute CostPrice as BusinessBalance divided by
            // BusinessAmount, so both are copied exactly as the reply gives them.
            BusinessBalance = unPacker.GetDouble( "business_balance", 0);
            CostPrice = unPacker.GetDouble( "cost_price", 0);
            // PositionStr is the last field read and is stored as text without interpretation.
            // After this line, every property except RequestID holds this record's values.
            PositionStr = unPacker.GetStr( "position_str", "");
        }
    }
}
