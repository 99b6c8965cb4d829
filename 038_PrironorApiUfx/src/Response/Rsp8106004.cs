/*
 * Holds one set of position query values and fills them from a T2 unpacker. Parser copies each
 * packet field into a property by a fixed key, using typed getters for int, string, char and
 * double and passing a fallback value with each call. The request and error properties are plain
 * storage that Parser never assigns. No property checks or converts its value, so the object
 * simply keeps the last values parsed or assigned.
 */
using System.Data;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;


namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 持仓查询应答 [功能号:8106004]
	/// </summary>
	public class Rsp8106004 : IApiRsp
	{
		// 请求序列号
		private int requestID;
		/// <summary>
		/// Parser never sets this, so it stays 0 unless something else assigns it.
		/// </summary>
		public int RequestID
		{
			get { return requestID; }
			set { requestID = value; }
		}
		// 错误号
		private int errorNo;
		/// <summary>
		/// Parser leaves this untouched as well, so a fresh object reports 0 here until it is
		/// assigned.
		/// </summary>
		public int ErrorNo
		{
			get { return errorNo; }
			set { errorNo = value; }
		}
		// 错误信息
		private string errorInfo;
		/// <summary>
		/// Null until assigned, since the field has no initializer and Parser does not read it.
		/// </summary>
		public string ErrorInfo
		{
			get { return errorInfo; }
			set { errorInfo = value; }
		}
		// 开仓日期 
		private int openDate;
		/// <summary>
		/// Stored as a plain int, so a date keeps whatever numeric form the packet uses; nothing
		/// here turns it into a date type.
		/// </summary>
		public int OpenDate
		{
			get { return openDate; }
			set { openDate = value; }
		}
		// 委托序列号 
		private int serialNo;
		public int SerialNo
		{
			get { return serialNo; }
			set { serialNo = value; }
		}
		// 分支机构 
		private int branchNo;
		public int BranchNo
		{
			get { return branchNo; }
			set { branchNo = value; }
		}
		// 交易单元 
		private string tradeUnit;
		public string TradeUnit
		{
			get { return tradeUnit; }
			set { tradeUnit = value; }
		}
		// 交易员代码 
		private string traderId;
		public string TraderId
		{
			get { return traderId; }
			set { traderId = value; }
		}
		// 期货资金账户 
		private string prodAccount;
		public string ProdAccount
		{
			get { return prodAccount; }
			set { prodAccount = value; }
		}
		// 经纪公司代码 
		private string brokerId;
		public string BrokerId
		{
			get { return brokerId; }
			set { brokerId = value; }
		}
		// 接入平台类型 
		private char accessPlatType;
		/// <summary>
		/// Single-character code; Parser passes a space as its fallback rather than '\0'.
		/// </summary>
		public char AccessPlatType
		{
			get { return accessPlatType; }
			set { accessPlatType = value; }
		}
		// 资金账户 
		private string fundAccount;
		public string FundAccount
		{
			get { return fundAccount; }
			set { fundAccount = value; }
		}
		// 交易所类型 
		private string exchangeType;
		public string ExchangeType
		{
			get { return exchangeType; }
			set { exchangeType = value; }
		}
		// 期货代码 
		private string futuCode;
		public string FutuCode
		{
			get { return futuCode; }
			set { futuCode = value; }
		}
		// 买卖标志 
		private char entrustBs;
		public char EntrustBs
		{
			get { return entrustBs; }
			set { entrustBs = value; }
		}
		// 投机保值类型 
		private char hedgeType;
		public char HedgeType
		{
			get { return hedgeType; }
			set { hedgeType = value; }
		}
		// 货币代码 
		private string moneyType;
		public string MoneyType
		{
			get { return moneyType; }
			set { moneyType = value; }
		}
		// 期初持仓 
		private int beginAmount;
		/// <summary>
		/// Position quantities are whole ints, unlike prices and balances, which are doubles.
		/// </summary>
		public int BeginAmount
		{
			get { return beginAmount; }
			set { beginAmount = value; }
		}
		// 当前持仓 
		private int currentAmount;
		public int CurrentAmount
		{
			get { return currentAmount; }
			set { currentAmount = value; }
		}
		// 可平仓位 
		private int businessAmount;
		public int BusinessAmount
		{
			get { return businessAmount; }
			set { businessAmount = value; }
		}
		// 开仓价格 
		private double futuOpenPrice;
		/// <summary>
		/// Prices and money values are doubles, so sums of them can carry binary rounding error.
		/// </summary>
		public double FutuOpenPrice
		{
			get { return futuOpenPrice; }
			set { futuOpenPrice = value; }
		}
		// 平仓盈亏 
		private double squarePrice;
		public double SquarePrice
		{
			get { return squarePrice; }
			set { squarePrice = value; }
		}
		// 当前保证金 
		private double holdMargin;
		public double HoldMargin
		{
			get { return holdMargin; }
			set { holdMargin = value; }
		}
		// 当前盈亏 
		private double holdIncome;
		public double HoldIncome
		{
			get { return holdIncome; }
			set { holdIncome = value; }
		}
		// 浮动盈亏 
		private double holdIncomeFloat;
		public double HoldIncomeFloat
		{
			get { return holdIncomeFloat; }
			set { holdIncomeFloat = value; }
		}
		// 被平仓位 
		private int dropAmount;
		public int DropAmount
		{
			get { return dropAmount; }
			set { dropAmount = value; }
		}
		// 被平盈亏 
		private double dropBalance;
		public double DropBalance
		{
			get { return dropBalance; }
			set { dropBalance = value; }
		}
		// 产品组编码 
		private string businessId;
		public string BusinessId
		{
			get { return businessId; }
			set { businessId = value; }
		}
		// 每手交易额 
		private double amountPerHand;
		/// <summary>
		/// Double like the other per-hand values, so no rounding is applied to what the packet
		/// gives.
		/// </summary>
		public double AmountPerHand
		{
			get { return amountPerHand; }
			set { amountPerHand = value; }
		}
		// 每手保证金 
		private double marginPerHand;
		public double MarginPerHand
		{
			get { return marginPerHand; }
			set { marginPerHand = value; }
		}
		// 对锁出顺序号 
		private int splitSerialNo;
		public int SplitSerialNo
		{
			get { return splitSerialNo; }
			set { splitSerialNo = value; }
		}
		// 套利方向 
		private char arbitrageType;
		public char ArbitrageType
		{
			get { return arbitrageType; }
			set { arbitrageType = value; }
		}
		// 投保组合标志 
		private char futuCombineType;
		public char FutuCombineType
		{
			get { return futuCombineType; }
			set { futuCombineType = value; }
		}
		// 套利持仓ID 
		private string arbitholdId;
		public string ArbitholdId
		{
			get { return arbitholdId; }
			set { arbitholdId = value; }
		}
		// 腿合约编号 
		private int futulegNo;
		public int FutulegNo
		{
			get { return futulegNo; }
			set { futulegNo = value; }
		}
		// 当前维持保证金 
		private double maintainMargin;
		public double MaintainMargin
		{
			get { return maintainMargin; }
			set { maintainMargin = value; }
		}
		// 每手维持保证金 
		private double maintainMarginPerHand;
		public double MaintainMarginPerHand
		{
			get { return maintainMarginPerHand; }
			set { maintainMarginPerHand = value; }
		}
		// 结算日期 
		private int settleDate;
		public int SettleDate
		{
			get { return settleDate; }
			set { settleDate = value; }
		}
		// 持仓串 
		 private string positionStr;
		/// <summary>
		/// Filled from the "reserve_str" key, not from "posi_str", which feeds ArbitholdId instead.
		/// </summary>
		public string PositionStr
		{
			get { return positionStr; }
			set { positionStr = value; }
		}		
 
		/// <summary>
		/// 反序列化函数
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    
			// Keys are not derived from property names: each property takes the field under the
			// key written beside it, so OpenDate comes from "v11" and SerialNo from "wtbh".
			// Renaming a property changes nothing here, but changing a key changes which packet
			// field lands in it.
			OpenDate = unPacker.GetInt("v11", 0);
			SerialNo = unPacker.GetInt("wtbh", 0);
			BranchNo = unPacker.GetInt("branch_no", 0);
			TradeUnit = unPacker.GetStr("jydy", "");
			TraderId = unPacker.GetStr("yyb", "");
			ProdAccount = unPacker.GetStr("zjzh", "");
			BrokerId = unPacker.GetStr("jjgs", "");
			// Char fields pass a space as the fallback, string fields pass an empty string, and
			// numeric fields pass 0.
			AccessPlatType = unPacker.GetChar("jrpt", ' ');
			FundAccount = unPacker.GetStr("fund_account", "");
			ExchangeType = unPacker.GetStr("sysd", "");
			FutuCode = unPacker.GetStr("hyh", "");
			EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			HedgeType = unPacker.GetChar("kpbz", ' ');
			MoneyType = unPacker.GetStr("money_type", "");
			BeginAmount = unPacker.GetInt("ncfxcl", 0);
			// The current position comes from "dq_cl", while the closable amount on the next line
			// comes from "weituo_amount".
			CurrentAmount = unPacker.GetInt("dq_cl", 0);
			BusinessAmount = unPacker.GetInt("weituo_amount", 0);
			// Price and balance fields pass 0 as their fallback, which looks the same as a real
			// zero value.
			FutuOpenPrice = unPacker.GetDouble("cj_price", 0);
			SquarePrice = unPacker.GetDouble("gain_balance", 0);
			HoldMargin = unPacker.GetDouble("frozen_balance", 0);
			HoldIncome = unPacker.GetDouble("kccbj", 0);
			HoldIncomeFloat = unPacker.GetDouble("market_value", 0);
			DropAmount = unPacker.GetInt("beiping_amount", 0);
			DropBalance = unPacker.GetDouble("beiping_balance", 0);
			// The target property is a string, so the text of this field is kept as it arrives,
			// with no numeric parsing.
			BusinessId = unPacker.GetStr("giveup_amount", "");
			AmountPerHand = unPacker.GetDouble("lpkpss", 0);
			MarginPerHand = unPacker.GetDouble("single_withdraw", 0);
			SplitSerialNo = unPacker.GetInt("package_no", 0);
			ArbitrageType = unPacker.GetChar("lot_status", ' ');
			FutuCombineType = unPacker.GetChar("op_entrust_way", ' ');
			// Read as text from "posi_str"; this key is separate from the "reserve_str" key that
			// fills PositionStr.
			ArbitholdId = unPacker.GetStr("posi_str", "");
			FutulegNo = unPacker.GetInt("reserve_int1", 0);
			MaintainMargin = unPacker.GetDouble("reserve_double1", 0);
			MaintainMarginPerHand = unPacker.GetDouble("reserve_double2", 0);
			SettleDate = unPacker.GetInt("settle_date", 0);
			// Last assignment: once Parser returns, every property except RequestID, ErrorNo and
			// ErrorInfo holds the value the unpacker returned for its key.
			PositionStr = unPacker.GetStr("reserve_str", "");
		}
	}
}
