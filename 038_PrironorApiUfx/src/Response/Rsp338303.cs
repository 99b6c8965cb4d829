/*
 * Holds one position row from a futures position reply and fills it from a T2 unpacker. Parser
 * reads each field by name and assigns it to the matching property. A missing field falls back to
 * a neutral default instead of failing, so callers cannot tell a missing value from a real zero or
 * blank.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Each instance carries one row. Nothing in this class reads or checks the values after Parser
    /// assigns them.
    /// </summary>
    public class Rsp338303 : IApiRsp
    {
		/// <summary>
		/// 本地委托号
		/// </summary>
		public int RequestID { get; set; }
        /// <summary>
        /// Parser does not set ErrorNo or ErrorInfo. They keep their defaults, 0 and null, unless
        /// other code assigns them.
        /// </summary>
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
		/// <summary>
		/// 交易所代码
		/// </summary>
		public string FutuExchType { get; set; }
		/// <summary>
		/// 资金账号
		/// </summary>
		public string FuturesAccount { get; set; }
		/// <summary>
		/// 合约号码
		/// </summary>
		public string FutuCode { get; set; }
		/// <summary>
		/// 币种
		/// </summary>
		public string MoneyType { get; set; }
		/// <summary>
		/// 买卖方向
		/// </summary>
		public char EntrustBs { get; set; }
		/// <summary>
		/// 期初持仓
		/// </summary>
		public int BeginAmount { get; set; }
		/// <summary>
		/// 持仓手数
		/// </summary>
		public int EnableAmount { get; set; }
		/// <summary>
		/// 实际持仓手数
		/// </summary>
		public int RealEnableAmount { get; set; }
		/// <summary>
		/// 浮动盈亏
		/// </summary>
		public double HoldIncomeFloat { get; set; }
		/// <summary>
		/// 平仓盈亏
		/// </summary>
		public double HoldIncome { get; set; }
		/// <summary>
		/// 持仓保证金(计算后)
		/// </summary>
		public double HoldMargin { get; set; }
		/// <summary>
		/// 成交均价(计算后)
		/// </summary>
		public double AveragePrice { get; set; }
		/// <summary>
		/// 持仓均价(计算后)
		/// </summary>
		public double AverageHoldPrice { get; set; }
		/// <summary>
		/// 当前价(前端计算使用)
		/// </summary>
		public double FutuLastPrice { get; set; }
		/// <summary>
		/// 投保标志
		/// </summary>
		public char HedgeType { get; set; }
		/// <summary>
		/// 实际持仓手数
		/// </summary>
		public int RealAmount { get; set; }
		/// <summary>
		/// 实际期初持仓额
		/// </summary>
		public double RealOpenBalance { get; set; }
		/// <summary>
		/// 共享盘期初持仓额
		/// </summary>
		public double OldOpenBalance { get; set; }
		/// <summary>
		/// 实际持仓额
		/// </summary>
		public double RealCurrentAmount { get; set; }
		/// <summary>
		/// 共享盘持仓手数
		/// </summary>
		public int OldCurrentAmount { get; set; }
		/// <summary>
		/// PositionStr has an empty-string default and is the last field Parser reads.
		/// </summary>
		public string PositionStr { get; set; }
		/// <summary>
		/// 产品类型
		/// </summary>
		public char ProductType { get; set; }
		/// <summary>
		/// 持仓均价(计算后)
		/// </summary>
		public double TasAverageHoldPrice { get; set; }
		/// <summary>
		/// 持仓额
		/// </summary>
		public double TasCurrentAmount { get; set; }
		/// <summary>
		/// Parser copies each named field with GetStr, GetChar, GetInt or GetDouble. Missing
		/// strings become "", chars become a space, and numbers become 0. For example, if a reply
		/// has no "HoldMargin" field, HoldMargin reads as 0, the same as a genuine zero margin. The
		/// t2 argument is not used here, and RequestID is left untouched.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            FutuExchType = unPacker.GetStr("FutuExchType", "");
            FuturesAccount = unPacker.GetStr("FuturesAccount", "");
            FutuCode = unPacker.GetStr("FutuCode", "");
            MoneyType = unPacker.GetStr("MoneyType", "");
            // Char fields default to a space rather than '\0'. A check for a missing direction or
            // hedge flag must therefore compare against ' '.
            EntrustBs = unPacker.GetChar("EntrustBs", ' ');
            BeginAmount = unPacker.GetInt("BeginAmount", 0);
            EnableAmount = unPacker.GetInt("EnableAmount", 0);
            RealEnableAmount = unPacker.GetInt("RealEnableAmount", 0);
            HoldIncomeFloat = unPacker.GetDouble("HoldIncomeFloat", 0d);
            HoldIncome = unPacker.GetDouble("HoldIncome", 0d);
            HoldMargin = unPacker.GetDouble("HoldMargin", 0d);
            AveragePrice = unPacker.GetDouble("AveragePrice", 0d);
            AverageHoldPrice = unPacker.GetDouble("AverageHoldPrice", 0d);
            FutuLastPrice = unPacker.GetDouble("FutuLastPrice", 0d);
            HedgeType = unPacker.GetChar("HedgeType", ' ');
            RealAmount = unPacker.GetInt("RealAmount", 0);
            RealOpenBalance = unPacker.GetDouble("RealOpenBalance", 0d);
            OldOpenBalance = unPacker.GetDouble("OldOpenBalance", 0d);
            RealCurrentAmount = unPacker.GetDouble("RealCurrentAmount", 0d);
            // OldCurrentAmount is read with GetInt, while RealCurrentAmount and TasCurrentAmount
            // are read with GetDouble.
            OldCurrentAmount = unPacker.GetInt("OldCurrentAmount", 0);
            TasAverageHoldPrice = unPacker.GetDouble("TasAverageHoldPrice", 0d);
            TasCurrentAmount = unPacker.GetDouble("TasCurrentAmount", 0d);
            PositionStr = unPacker.GetStr("PositionStr", "");
        }
    }
}
