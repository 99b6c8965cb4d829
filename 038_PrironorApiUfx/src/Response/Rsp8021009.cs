using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 证券持仓查询
    /// </summary>
    public class Rsp8021009 : IApiRsp
    {
        /// <summary>
        /// int 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// int 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// string 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// int 分支代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// string 交易者代码
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// string 组合内部号
        /// </summary>
        public string PtcombiNo { get; set; }
        /// <summary>
        /// string 产品账户
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// char 组合资产类别
        /// </summary>
        public char CombiAssetKind { get; set; }
        /// <summary>
        /// string 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// string 货币类型
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// string 证券代码
        /// </summary>
        public string StockCodeReset { get; set; }
        /// <summary>
        /// int 持有数量
        /// </summary>
        public int HoldAmount { get; set; }
        /// <summary>
        /// double 持仓成本价
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// double 收益金额
        /// </summary>
        public double IncomeBalance { get; set; }
        /// <summary>
        /// string 公共交易区
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// string 产品简称
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// string 组合名称
        /// </summary>
        public string CombiName { get; set; }
        /// <summary>
        /// char 持仓类型
        /// </summary>
        public char CombiHoldType { get; set; }

        /// <summary>
        /// Fills the record from the current row of the unpacker. RequestID, ErrorNo and ErrorInfo
        /// are left untouched here and must be set by the caller; t2 is not used.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each field is read by its wire name with a fallback, so a field absent from the
            // reply yields 0, an empty string or a space instead of failing; a zero value cannot
            // be told apart from a missing one.
            BranchNo = unPacker.GetInt("branch_no", 0);
            TraderId = unPacker.GetStr("trader_id", "");
            PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            ProdAccount = unPacker.GetStr("prod_account", "");
            // Char fields fall back to a space, so callers should treat ' ' as "not supplied" for
            // the asset kind and the hold type.
            CombiAssetKind = unPacker.GetChar("combi_asset_kind", ' ');
            ExchangeType = unPacker.GetStr("exchange_type", "");
            MoneyType = unPacker.GetStr("money_type", "");
            StockCodeReset = unPacker.GetStr("stock_code_reset", "");
            // Holdings are read as a 32-bit int, so quantities above int.MaxValue cannot be held
            // by this property.
            HoldAmount = unPacker.GetInt("hold_amount", 0);
            // Cost and income are doubles and carry binary rounding; compare them with a tolerance
            // rather than exact equality.
            CostPrice = unPacker.GetDouble("cost_price", 0);
            IncomeBalance = unPacker.GetDouble("income_balance", 0);
            PositionStr = unPacker.GetStr("position_str", "");
            ProductName = unPacker.GetStr("product_name", "");
            CombiName = unPacker.GetStr("combi_name", "");
            CombiHoldType = unPacker.GetChar("combi_hold_type", ' ');
        }
    }
}
