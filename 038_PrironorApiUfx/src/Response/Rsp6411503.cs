/*
 * Holds one reply record as a flat set of properties, each backed by a private field whose get and
 * set accessors only read or store the value and check nothing. Parser fills the record from an
 * IT2UnPacker by reading named fields one after another, from error_no and error_info through the
 * position values down to position_str. RequestID and the fields from FuturesAccount onward are
 * not read by Parser, so they keep their defaults or whatever was assigned through their setters.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{

	//-----------------------服务功能定义-------------------------
	public class Rsp6411503 : IApiRsp
	{
		// private fields
		private int _fldRequestID;
		/// <summary>
		/// Filled first by Parser from error_no. Parser goes on to read every later field even when
		/// this is nonzero, so a nonzero value does not leave the position properties untouched.
		/// </summary>
		private int _fldErrorNo;
		private string _fldErrorInfo;
		private int _fldBranchNo;
		/// <summary>
		/// String fields stay null until Parser or a setter assigns them. Parser passes an empty
		/// string as the second argument of each GetStr call.
		/// </summary>
		private string _fldTradeUnit;
		private string _fldExchangeType;
		private string _fldFutuCode;
		private string _fldMoneyType;
		/// <summary>
		/// Char fields hold '\0' before any assignment. Parser passes a space as the second
		/// argument of each GetChar call, so after parsing they may hold ' ' rather than '\0'.
		/// </summary>
		private char _fldEntrustBs;
		/// <summary>
		/// Amount counts are plain ints with no range check, so a negative or zero value from the
		/// reply is stored as it is.
		/// </summary>
		private int _fldBeginAmount;
		private int _fldEnableAmount;
		private int _fldRealEnableAmount;
		/// <summary>
		/// Money and price values are doubles. Parser passes 0.0 as the second argument of each
		/// GetDouble call.
		/// </summary>
		private double _fldHoldIncomeFloat;
		private double _fldHoldIncome;
		private double _fldHoldMargin;
		private double _fldAveragePrice;
		private double _fldFutuLastPrice;
		private char _fldHedgeType;
		/// <summary>
		/// RealAmount and the two balance fields below it are the last numeric group that Parser
		/// reads before PositionStr.
		/// </summary>
		private int _fldRealAmount;
		private double _fldRealOpenBalance;
		private double _fldOldOpenBalance;
		private int _fldRealCurrentAmount;
		private int _fldOldCurrentAmount;
		private string _fldPositionStr;
		/// <summary>
		/// From here to the end of the list, no field is assigned by Parser. Each keeps its default
		/// (null, '\0', 0 or 0.0) unless code sets it through its property.
		/// </summary>
		private string _fldFuturesAccount;
		private double _fldAverageHoldPrice;
		private char _fldFutuProductType;
		private char _fldFoptType;
		private double _fldExercisePrice;
		private double _fldMarketValue;
		private string _fldUnderlyingCode;
		private int _fldOptcombUsedAmount;
		private int _fldRealOpenAmount;
		private int _fldRealDropAmount;

		/// <summary>返回行号</summary>
		public int RequestID
		{
			// NoInlining keeps this accessor a separate call in JIT-compiled code, and every
			// accessor and Parser carry the same attribute.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldRequestID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Parser never assigns RequestID, so it holds 0 or the last value stored through
				// this setter.
				_fldRequestID = value;
			}
		} 

		/// <summary>错误号</summary>
		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldErrorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Parser writes through this setter, not the field, so any logic added to a setter
				// also runs during parsing.
				_fldErrorNo = value;
			}
		} 

		/// <summary>错误原因</summary>
		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldErrorInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldErrorInfo = value;
			}
		} 

		/// <summary>营业部</summary>
		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldBranchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// BranchNo is an int read with 0 as the second argument, so a branch value of 0
				// after parsing can match the value passed for that argument.
				_fldBranchNo = value;
			}
		} 

		/// <summary>交易单元</summary>
		public string TradeUnit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldTradeUnit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldTradeUnit = value;
			}
		} 

		/// <summary>交易市场</summary>
		public string ExchangeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldExchangeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldExchangeType = value;
			}
		} 

		/// <summary>证券代码</summary>
		public string FutuCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldFutuCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldFutuCode = value;
			}
		} 

		/// <summary>币种</summary>
		public string MoneyType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldMoneyType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldMoneyType = value;
			}
		} 

		/// <summary>买卖方向</summary>
		public char EntrustBs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// EntrustBs is a single char, and Parser's second argument for it is ' ', not
				// '\0'.
				return _fldEntrustBs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldEntrustBs = value;
			}
		} 

		/// <summary>期初持仓</summary>
		public int BeginAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldBeginAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldBeginAmount = value;
			}
		} 

		/// <summary>可用持仓</summary>
		public int EnableAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldEnableAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldEnableAmount = value;
			}
		} 

		/// <summary>实时可用持仓</summary>
		public int RealEnableAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldRealEnableAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldRealEnableAmount = value;
			}
		} 

		/// <summary>浮动盈亏</summary>
		public double HoldIncomeFloat
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldHoldIncomeFloat;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldHoldIncomeFloat = value;
			}
		} 

		/// <summary>盈亏成本</summary>
		public double HoldIncome
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldHoldIncome;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldHoldIncome = value;
			}
		} 

		/// <summary>保证金占用</summary>
		public double HoldMargin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldHoldMargin;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldHoldMargin = value;
			}
		} 

		/// <summary>持仓均价</summary>
		public double AveragePrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldAveragePrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldAveragePrice = value;
			}
		} 

		/// <summary>最新价格</summary>
		public double FutuLastPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldFutuLastPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldFutuLastPrice = value;
			}
		} 

		/// <summary>套保标识</summary>
		public char HedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldHedgeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldHedgeType = value;
			}
		} 

		/// <summary>实时持仓数量</summary>
		public int RealAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// RealAmount is the first of the real/old pairs that Parser reads in a row:
				// RealAmount, RealOpenBalance, OldOpenBalance, RealCurrentAmount,
				// OldCurrentAmount.
				return _fldRealAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldRealAmount = value;
			}
		} 

		/// <summary>实时开仓金额</summary>
		public double RealOpenBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldRealOpenBalance;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldRealOpenBalance = value;
			}
		} 

		/// <summary>原开仓金额</summary>
		public double OldOpenBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldOldOpenBalance;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldOldOpenBalance = value;
			}
		} 

		/// <summary>实时当前持仓</summary>
		public int RealCurrentAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldRealCurrentAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldRealCurrentAmount = value;
			}
		} 

		/// <summary>原当前持仓</summary>
		public int OldCurrentAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldOldCurrentAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldOldCurrentAmount = value;
			}
		} 

		/// <summary>定位串</summary>
		public string PositionStr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// PositionStr is the last value Parser assigns, so it is set only if every earlier
				// read in Parser finished without throwing.
				return _fldPositionStr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldPositionStr = value;
			}
		} 

		/// <summary>股东账户</summary>
		public string FuturesAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldFuturesAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// FuturesAccount changes only through this setter, because Parser does not read
				// it.
				_fldFuturesAccount = value;
			}
		} 

		/// <summary>平均持仓价格</summary>
		public double AverageHoldPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldAverageHoldPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldAverageHoldPrice = value;
			}
		} 

		/// <summary>期货产品类型</summary>
		public char FutuProductType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldFutuProductType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldFutuProductType = value;
			}
		} 

		/// <summary>期权方向</summary>
		public char FoptType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldFoptType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldFoptType = value;
			}
		} 

		/// <summary>行权价格</summary>
		public double ExercisePrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldExercisePrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldExercisePrice = value;
			}
		} 

		/// <summary>标的市值</summary>
		public double MarketValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldMarketValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldMarketValue = value;
			}
		} 

		/// <summary>标的代码</summary>
		public string UnderlyingCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldUnderlyingCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldUnderlyingCode = value;
			}
		} 

		/// <summary>组合使用数量</summary>
		public int OptcombUsedAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldOptcombUsedAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldOptcombUsedAmount = value;
			}
		} 

		/// <summary>实时开仓数量</summary>
		public int RealOpenAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fldRealOpenAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldRealOpenAmount = value;
			}
		} 

		/// <summary>实时平仓数量</summary>
		public int RealDropAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// RealDropAmount, like the other properties after PositionStr, keeps 0 after
				// Parser returns unless it is assigned here.
				return _fldRealDropAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fldRealDropAmount = value;
			}
		} 

		/// <summary>
		/// 应答包解析方法
		/// </summary>
		/// <param name="unPacker">应答包解释器</param>
		/// <param name="t2">SDK接口对象</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// If unPacker is null, this first call throws NullReferenceException before any
			// property changes. The reads run in a fixed order, so an exception later on leaves
			// the properties before it updated and the ones after it unchanged.
			ErrorNo = unPacker.GetInt("error_no", 0);
			// Every later GetStr call also passes "" as its second argument, as this one does.
			ErrorInfo = unPacker.GetStr("error_info", "");
			BranchNo = unPacker.GetInt("branch_no", 0);
			TradeUnit = unPacker.GetStr("trade_unit", "");
			ExchangeType = unPacker.GetStr("exchange_type", "");
			FutuCode = unPacker.GetStr("futu_code", "");
			MoneyType = unPacker.GetStr("money_type", "");
			// GetChar is given a space as its second argument, and HedgeType below is read the
			// same way.
			EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			BeginAmount = unPacker.GetInt("begin_amount", 0);
			EnableAmount = unPacker.GetInt("enable_amount", 0);
			RealEnableAmount = unPacker.GetInt("real_enable_amount", 0);
			// The five double reads in a row here (float income, income, margin, average price,
			// last price) each pass 0.0 as the second argument.
			HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0.0);
			HoldIncome = unPacker.GetDouble("hold_income", 0.0);
			HoldMargin = unPacker.GetDouble("hold_margin", 0.0);
			AveragePrice = unPacker.GetDouble("average_price", 0.0);
			FutuLastPrice = unPacker.GetDouble("futu_last_price", 0.0);
			HedgeType = unPacker.GetChar("hedge_type", ' ');
			// RealAmount is read as an int with 0 as its second argument, in the same way as the
			// begin and enable amounts above it.
			RealAmount = unPacker.GetInt("real_amount", 0);
			RealOpenBalance = unPacker.GetDouble("real_open_balance", 0.0);
			OldOpenBalance = unPacker.GetDouble("old_open_balance", 0.0);
			RealCurrentAmount = unPacker.GetInt("real_current_amount", 0);
			OldCurrentAmount = unPacker.GetInt("old_current_amount", 0);
			// Parsing stops here. Any value from FuturesAccount onward in the reply needs its own
			// read added after this line before it reaches the matching property.
			PositionStr = unPacker.GetStr("position_str", "");
		}
	}
}
