/*
 * Holds one account-funds reply as a flat set of typed properties and fills part of it from an
 * unpacker. Parser takes one Int32 error code, three strings and sixteen Double amounts out of the
 * IT2UnPacker. It reads each one under the field key that the
 * A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2 lookup returns for a fixed integer, and stores
 * it through the public setter into a private backing field. RequestID and the properties from
 * BranchNo onward are not touched by Parser, so they keep whatever was assigned to them, which is
 * zero on a fresh instance. Every explicit accessor and Parser carry NoInlining, so the JIT keeps
 * each of them as a real method call.
 */
using System;
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

// ReSharper disable All
namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 功能: 资金信息查询
	/// </summary>
	public class Rsp6411500 : IApiRsp
	{
	    /// <summary>
		/// 请求流水号
		/// </summary>
		public		Int32			RequestID		{ get; set; }
	    		/// <summary>
	    		/// Backing fields for the explicit properties below. In the shown code each one is
	    		/// read and written only through its own property, and Parser also goes through the
	    		/// properties.
	    		/// </summary>
	    		private		Int32			_errorNo		;
	    		/// <summary>
	    		/// Null on a new instance until ErrorInfo is assigned, because a String field has
	    		/// no other default.
	    		/// </summary>
	    		private		String			_errorInfo		;
	    		private		String			_tradeUnit		;
	    		private		String			_moneyType		;
	    		/// <summary>
	    		/// Every amount is a binary double, so totals carry rounding. For example, 0.1 +
	    		/// 0.2 gives 0.30000000000000004, so exact equality between summed balances can
	    		/// fail by such tiny margins.
	    		/// </summary>
	    		private		Double			_currentBalance		;
	    		private		Double			_enableBalance		;
	    		private		Double			_frozenBalance		;
	    		private		Double			_unfrozenBalance		;
	    		private		Double			_entrustBalance		;
	    		private		Double			_holdIncome		;
	    		private		Double			_holdIncomeFloat		;
	    		private		Double			_beginEquityBalance		;
	    		private		Double			_equityBalance		;
	    		private		Double			_dropIncome		;
	    		private		Double			_dropIncomeFloat		;
	    		private		Double			_businessFare		;
	    		private		Double			_holdMargin		;
	    		/// <summary>
	    		/// The stored value has no range limit, so a rate above 1 or below 0 is kept
	    		/// exactly as it was set.
	    		/// </summary>
	    		private		Double			_clientRiskRate		;
	    		private		Double			_exchHoldMargin		;
	    		private		Double			_exchRiskRate		;
	    		private		Int32			_branchNo		;
	    		private		Double			_fetchBalance		;
	    		private		Double			_preEntrustBalance		;
	    		private		Double			_entrustFare		;
	    		private		Double			_interestBalance		;
	    		private		Double			_outPremium		;
	    		private		Double			_inPremium		;
	    		private		Double			_marketValue		;
	    		private		Double			_dynaMarketValue		;
	    		private		Double			_marketBalance		;
	    		private		Double			_totalIncome		;
	    		private		Double			_staticBalance		;
	    		private		Double			_outImpawnBalance		;
	    		private		Double			_inImpawnBalance		;
	    		private		Double			_impawnEnableBalance		;
	    		private		Double			_inePreHoldBalance		;
	    		private		Double			_ineBailBalance		;
	    		private		Double			_ineFrozenFare		;
	    		private		Double			_inePreFrozenFare		;
	    		private		Double			_ineDropProfit		;
	    		private		Double			_ineHoldProfit		;
	    		private		Double			_purQuotaSz		;
	    		private		Double			_purQuotaSh		;
	    		private		Double			_enableBailBalance		;
	    		private		Double			_inBalance		;
	    		private		Double			_outBalance		;
	    		private		Double			_futuImpawnBalance		;
	    		private		Double			_beginBalance		;
	    		private		Double			_beginHoldMargin		;
	    		private		Double			_currEntrustMargin		;
	    		private		Double			_premium		;
	    		private		Double			_currEntrustPremium		;
	    		private		Double			_currEntrustFare		;
	    		private		Double			_totalIncomeFloat		;


		/// <summary>
		/// 错误码
		/// </summary>
		public		Int32			ErrorNo		
		{
		    // A new instance reads 0 here until Parser or a caller assigns a code.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _errorNo;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        // No validation takes place, so any Int32, including a negative one, is stored as
		        // given.
		        _errorNo = value;
		    }
		}
		/// <summary>
		/// 错误信息
		/// </summary>
		public		String			ErrorInfo		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _errorInfo;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        // The reference is stored as is, and strings are immutable, so the getter returns
		        // the same instance that was assigned, null included.
		        _errorInfo = value;
		    }
		}
		/// <summary>
		/// 交易单元 
		/// </summary>
		public		String			TradeUnit		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _tradeUnit;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _tradeUnit = value;
		    }
		}
		/// <summary>
		/// 币种 
		/// </summary>
		public		String			MoneyType		
		{
		    // The currency is only stored as text. The Double amounts below are not tagged with it
		    // or converted by this class.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _moneyType;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _moneyType = value;
		    }
		}
		/// <summary>
		/// 当前余额 
		/// </summary>
		public		Double			CurrentBalance		
		{
		    // The getter returns the stored double unchanged, with no rounding to cent precision
		    // on read or write.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _currentBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _currentBalance = value;
		    }
		}
		/// <summary>
		/// 可用余额 
		/// </summary>
		public		Double			EnableBalance		
		{
		    // Nothing ties this value to CurrentBalance or FrozenBalance. Parser reads each from
		    // its own key, so any relation among them is whatever the unpacked reply carried.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _enableBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _enableBalance = value;
		    }
		}
		/// <summary>
		/// 冻结资金 
		/// </summary>
		public		Double			FrozenBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _frozenBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        // A negative value is accepted, because no setter in this class checks the sign of
		        // an amount.
		        _frozenBalance = value;
		    }
		}
		/// <summary>
		/// 解冻资金 
		/// </summary>
		public		Double			UnfrozenBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _unfrozenBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _unfrozenBalance = value;
		    }
		}
		/// <summary>
		/// 委托资金 
		/// </summary>
		public		Double			EntrustBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _entrustBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        // Writing this property does not adjust EnableBalance or any other balance. Each
		        // setter changes only its own backing field.
		        _entrustBalance = value;
		    }
		}
		/// <summary>
		/// 昨日持仓盯市盈亏 
		/// </summary>
		public		Double			HoldIncome		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _holdIncome;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _holdIncome = value;
		    }
		}
		/// <summary>
		/// 当日持仓盈亏(浮动) 
		/// </summary>
		public		Double			HoldIncomeFloat		
		{
		    // The Float and non-Float income pairs are separate stores, and this class never
		    // derives one from the other.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _holdIncomeFloat;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _holdIncomeFloat = value;
		    }
		}
		/// <summary>
		/// 昨日权益金额 
		/// </summary>
		public		Double			BeginEquityBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _beginEquityBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _beginEquityBalance = value;
		    }
		}
		/// <summary>
		/// 权益金额 
		/// </summary>
		public		Double			EquityBalance		
		{
		    // Parser fills EquityBalance and BeginEquityBalance independently. Any daily change,
		    // for example 1050.0 - 1000.0 = 50.0, has to be computed by the caller.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _equityBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _equityBalance = value;
		    }
		}
		/// <summary>
		/// 平仓盈亏 
		/// </summary>
		public		Double			DropIncome		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _dropIncome;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _dropIncome = value;
		    }
		}
		/// <summary>
		/// 平仓盈亏(浮动) 
		/// </summary>
		public		Double			DropIncomeFloat		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _dropIncomeFloat;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _dropIncomeFloat = value;
		    }
		}
		/// <summary>
		/// 手续费 
		/// </summary>
		public		Double			BusinessFare		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _businessFare;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        // Fees are stored as positive or negative doubles exactly as received, and nothing
		        // here subtracts them from any balance.
		        _businessFare = value;
		    }
		}
		/// <summary>
		/// 持仓占用保证金 
		/// </summary>
		public		Double			HoldMargin		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _holdMargin;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _holdMargin = value;
		    }
		}
		/// <summary>
		/// 客户风险度 
		/// </summary>
		public		Double			ClientRiskRate		
		{
		    // The rate is stored as received and is not recomputed from HoldMargin and
		    // EquityBalance inside this class.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _clientRiskRate;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _clientRiskRate = value;
		    }
		}
		/// <summary>
		/// 交易所持仓保证金 
		/// </summary>
		public		Double			ExchHoldMargin		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _exchHoldMargin;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _exchHoldMargin = value;
		    }
		}
		/// <summary>
		/// 交易所风险度 
		/// </summary>
		public		Double			ExchRiskRate		
		{
		    // ExchRiskRate is the final value Parser writes, so if any earlier read throws, this
		    // property keeps its previous value.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _exchRiskRate;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _exchRiskRate = value;
		    }
		}
		/// <summary>
		/// 分支机构代码 
		/// </summary>
		public		Int32			BranchNo		
		{
		    // This is an Int32 among Double amounts, so an unassigned value reads 0 rather than
		    // 0.0.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _branchNo;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _branchNo = value;
		    }
		}
		/// <summary>
		/// 可取资金 
		/// </summary>
		public		Double			FetchBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _fetchBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        // Like every setter here, it overwrites without comparing to the old value, so
		        // assigning the same number twice has no further effect.
		        _fetchBalance = value;
		    }
		}
		/// <summary>
		/// 前委托资金 
		/// </summary>
		public		Double			PreEntrustBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _preEntrustBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _preEntrustBalance = value;
		    }
		}
		/// <summary>
		/// 委托预估手续费 
		/// </summary>
		public		Double			EntrustFare		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _entrustFare;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _entrustFare = value;
		    }
		}
		/// <summary>
		/// 利息积数 
		/// </summary>
		public		Double			InterestBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _interestBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _interestBalance = value;
		    }
		}
		/// <summary>
		/// 今日质押比例之和 
		/// </summary>
		public		Double			OutPremium		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _outPremium;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _outPremium = value;
		    }
		}
		/// <summary>
		/// 申购质押扣回比例 
		/// </summary>
		public		Double			InPremium		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _inPremium;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _inPremium = value;
		    }
		}
		/// <summary>
		/// 持仓市值 
		/// </summary>
		public		Double			MarketValue		
		{
		    // MarketValue, DynaMarketValue and MarketBalance are three independent fields, and
		    // setting one leaves the other two unchanged.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _marketValue;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _marketValue = value;
		    }
		}
		/// <summary>
		/// 动态持仓市值 
		/// </summary>
		public		Double			DynaMarketValue		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _dynaMarketValue;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _dynaMarketValue = value;
		    }
		}
		/// <summary>
		/// 总参考市值 
		/// </summary>
		public		Double			MarketBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _marketBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _marketBalance = value;
		    }
		}
		/// <summary>
		/// 盈亏 
		/// </summary>
		public		Double			TotalIncome		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _totalIncome;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _totalIncome = value;
		    }
		}
		/// <summary>
		/// 静态资产 
		/// </summary>
		public		Double			StaticBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _staticBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _staticBalance = value;
		    }
		}
		/// <summary>
		/// 今日标准券产生金额 
		/// </summary>
		public		Double			OutImpawnBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _outImpawnBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _outImpawnBalance = value;
		    }
		}
		/// <summary>
		/// 申购质押扣除金额 
		/// </summary>
		public		Double			InImpawnBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _inImpawnBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _inImpawnBalance = value;
		    }
		}
		/// <summary>
		/// 可用标准券金额 
		/// </summary>
		public		Double			ImpawnEnableBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _impawnEnableBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _impawnEnableBalance = value;
		    }
		}
		/// <summary>
		/// 融资债券指定预占金额 
		/// </summary>
		public		Double			InePreHoldBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _inePreHoldBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _inePreHoldBalance = value;
		    }
		}
		/// <summary>
		/// 融资债券保证金金额 
		/// </summary>
		public		Double			IneBailBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _ineBailBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _ineBailBalance = value;
		    }
		}
		/// <summary>
		/// 融资债券冻结利息金额 
		/// </summary>
		public		Double			IneFrozenFare		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _ineFrozenFare;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _ineFrozenFare = value;
		    }
		}
		/// <summary>
		/// 融资债券指定预制冻结金额 
		/// </summary>
		public		Double			InePreFrozenFare		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _inePreFrozenFare;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _inePreFrozenFare = value;
		    }
		}
		/// <summary>
		/// 融资债券今日折算券盈利金额 
		/// </summary>
		public		Double			IneDropProfit		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _ineDropProfit;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _ineDropProfit = value;
		    }
		}
		/// <summary>
		/// 融资债券折算券盈利金额 
		/// </summary>
		public		Double			IneHoldProfit		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _ineHoldProfit;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _ineHoldProfit = value;
		    }
		}
		/// <summary>
		/// 深圳当日已预占购回初始交易份额 
		/// </summary>
		public		Double			PurQuotaSz		
		{
		    // The two market quotas live in separate fields. A combined figure must be added by
		    // the caller, for example 100.0 + 250.0 = 350.0.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _purQuotaSz;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _purQuotaSz = value;
		    }
		}
		/// <summary>
		/// 上海当日已预占购回初始交易份额 
		/// </summary>
		public		Double			PurQuotaSh		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _purQuotaSh;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _purQuotaSh = value;
		    }
		}
		/// <summary>
		/// 可用履约保险额 
		/// </summary>
		public		Double			EnableBailBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _enableBailBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _enableBailBalance = value;
		    }
		}
		/// <summary>
		/// 今日申购/赎回股票的金额 
		/// </summary>
		public		Double			InBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _inBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _inBalance = value;
		    }
		}
		/// <summary>
		/// 今日赎回/申购股票的金额 
		/// </summary>
		public		Double			OutBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _outBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _outBalance = value;
		    }
		}
		/// <summary>
		/// 股指期货备兑入质冻结资金 
		/// </summary>
		public		Double			FutuImpawnBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _futuImpawnBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _futuImpawnBalance = value;
		    }
		}
		/// <summary>
		/// 期初余额 
		/// </summary>
		public		Double			BeginBalance		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _beginBalance;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _beginBalance = value;
		    }
		}
		/// <summary>
		/// 昨日持仓保证金 
		/// </summary>
		public		Double			BeginHoldMargin		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _beginHoldMargin;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _beginHoldMargin = value;
		    }
		}
		/// <summary>
		/// 当前委托冻结保证金 
		/// </summary>
		public		Double			CurrEntrustMargin		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _currEntrustMargin;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _currEntrustMargin = value;
		    }
		}
		/// <summary>
		/// 权利金 
		/// </summary>
		public		Double			Premium		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _premium;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        // The setter stores whatever double it receives, including NaN or infinity,
		        // because there is no check.
		        _premium = value;
		    }
		}
		/// <summary>
		/// 当前委托占用权利金额 
		/// </summary>
		public		Double			CurrEntrustPremium		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _currEntrustPremium;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _currEntrustPremium = value;
		    }
		}
		/// <summary>
		/// 当前委托占用手续费 
		/// </summary>
		public		Double			CurrEntrustFare		
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _currEntrustFare;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _currEntrustFare = value;
		    }
		}
		/// <summary>
		/// 总盈亏(浮动) 
		/// </summary>
		public		Double			TotalIncomeFloat		
		{
		    // TotalIncomeFloat sits beside TotalIncome with no link in the code, so updating one
		    // leaves the other unchanged.
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get {
		        return _totalIncomeFloat;
		    }
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set {
		        _totalIncomeFloat = value;
		    }
		}


		/// <summary>
		/// Reads twenty values from unPacker in a fixed order and writes each through its property
		/// setter. A second call overwrites the same twenty and leaves every other property as it
		/// was. A null unPacker makes the first member call throw NullReferenceException before any
		/// property changes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public		void				Parser( IT2UnPacker  unPacker, IT2DataHandler t2 = null)
		{
		    // Each key comes from calling the lookup with a fixed integer. That number belongs to
		    // this line, so moving or reordering a line must carry its number along with its
		    // property.
		    ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
		    // Nothing here catches exceptions. If a later read throws, the properties already set
		    // on earlier lines keep their new values and the rest keep their old ones.
		    ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
		    TradeUnit = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2106), "");
		    MoneyType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), "");
		    // From here on, GetDouble fills sixteen consecutive Double properties, ending with
		    // ExchRiskRate.
		    CurrentBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11278), 0);
		    EnableBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11312), 0);
		    FrozenBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11374), 0);
		    UnfrozenBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11406), 0);
		    EntrustBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13816), 0);
		    HoldIncome = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13884), 0);
		    HoldIncomeFloat = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13910), 0);
		    BeginEquityBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13948), 0);
		    EquityBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13992), 0);
		    DropIncome = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14060), 0);
		    DropIncomeFloat = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14086), 0);
		    // The lookup numbers do not run in ascending order, for example 3658 here and 14186
		    // before 14150 below. Line order follows the properties, not the numbers.
		    BusinessFare = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3658), 0);
		    HoldMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14124), 0);
		    ClientRiskRate = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14186), 0);
		    ExchHoldMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14150), 0);
		    ExchRiskRate = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(14222), 0);
		}
	}
}
