using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
	/// <summary>
	/// Plain holder for one commission-rate record. Each charge type comes as a fixed amount plus a
	/// ratio for both long and short sides, and for open, close and close-today. Nothing here
	/// computes a fee from them; unset members stay 0, null or '\0'.
	/// </summary>
	public class SpeedRspQryCommissionField : IRequest, IRspErrorInfo
	{
		/// <summary>
		/// 客户账号
		/// </summary>
		private string _accountID;
		/// <summary>
		/// 交易所
		/// </summary>
		private string _exchangeID;
		/// <summary>
		/// 执行手续费
		/// </summary>
		private double _exerciseCommission;
		/// <summary>
		/// 执行手续费率
		/// </summary>
		private double _exerciseCommissionRatio;
		/// <summary>
		/// 合约代码
		/// </summary>
		private string _instrumentID;
		/// <summary>
		/// 多头平仓手续费
		/// </summary>
		private double _longCloseCommission;
		/// <summary>
		/// 多头平仓手续费率
		/// </summary>
		private double _longCloseCommissionRatio;
		/// <summary>
		/// 多头平今手续费
		/// </summary>
		private double _longCloseTodayCommission;
		/// <summary>
		/// 多头平今手续费率
		/// </summary>
		private double _longCloseTodayCommissionRatio;
		/// <summary>
		/// 多头开仓手续费
		/// </summary>
		private double _longOpenCommission;
		/// <summary>
		/// 多头开仓手续费率
		/// </summary>
		private double _longOpenCommissionRatio;
		/// <summary>
		/// 品种类型
		/// </summary>
		private char _productType;
		/// <summary>
		/// 空头平仓手续费
		/// </summary>
		private double _shortCloseCommission;
		/// <summary>
		/// 空头平仓手续费率
		/// </summary>
		private double _shortCloseCommissionRatio;
		/// <summary>
		/// 空头平今手续费
		/// </summary>
		private double _shortCloseTodayCommission;
		/// <summary>
		/// 空头平今手续费率
		/// </summary>
		private double _shortCloseTodayCommissionRatio;
		/// <summary>
		/// 空头开仓手续费
		/// </summary>
		private double _shortOpenCommission;
		/// <summary>
		/// 空头开仓手续费率
		/// </summary>
		private double _shortOpenCommissionRatio;
		/// <summary>
		/// 执行价
		/// </summary>
		private double _stockValue;
		/// <summary>
		/// 成交金额比例
		/// </summary>
		private double _tradeValueRatio;
		/// <summary>
		/// 标的合约代码
		/// </summary>
		private string _underlyingInstrID;
		/// <summary>
		/// 错误代码
		/// </summary>
		private int _errorNo;
		/// <summary>
		/// 请求Id
		/// </summary>
		private int _requestId;
		/// <summary>
		/// 错误信息
		/// </summary>
		private string _errorInfo;

		/// <summary>
		/// 客户账号
		/// </summary>
		public string AccountID
		{
			get
			{
				return _accountID;
			}
			set
			{
				_accountID = value;
			}
		}

		/// <summary>
		/// 交易所
		/// </summary>
		public string ExchangeID
		{
			get
			{
				return _exchangeID;
			}
			set
			{
				_exchangeID = value;
			}
		}

		/// <summary>
		/// 执行手续费
		/// </summary>
		public double ExerciseCommission
		{
			// The exercise fee pair sits apart from the long and short pairs and has no side
			// split.
			get
			{
				return _exerciseCommission;
			}
			set
			{
				_exerciseCommission = value;
			}
		}

		/// <summary>
		/// 执行手续费率
		/// </summary>
		public double ExerciseCommissionRatio
		{
			get
			{
				return _exerciseCommissionRatio;
			}
			set
			{
				_exerciseCommissionRatio = value;
			}
		}

		/// <summary>
		/// 合约代码
		/// </summary>
		public string InstrumentID
		{
			get
			{
				return _instrumentID;
			}
			set
			{
				_instrumentID = value;
			}
		}

		/// <summary>
		/// 多头平仓手续费
		/// </summary>
		public double LongCloseCommission
		{
			// The close and close-today rates are separate fields and may differ. Code that picks
			// a rate must choose by whether the position being closed was opened today.
			get
			{
				return _longCloseCommission;
			}
			set
			{
				_longCloseCommission = value;
			}
		}

		/// <summary>
		/// 多头平仓手续费率
		/// </summary>
		public double LongCloseCommissionRatio
		{
			get
			{
				return _longCloseCommissionRatio;
			}
			set
			{
				_longCloseCommissionRatio = value;
			}
		}

		/// <summary>
		/// 多头平今手续费
		/// </summary>
		public double LongCloseTodayCommission
		{
			// Leaving close-today at 0 while close is non-zero is a legal state; do not fall back
			// from one to the other without knowing the back end's rule.
			get
			{
				return _longCloseTodayCommission;
			}
			set
			{
				_longCloseTodayCommission = value;
			}
		}

		/// <summary>
		/// 多头平今手续费率
		/// </summary>
		public double LongCloseTodayCommissionRatio
		{
			get
			{
				return _longCloseTodayCommissionRatio;
			}
			set
			{
				_longCloseTodayCommissionRatio = value;
			}
		}

		/// <summary>
		/// 多头开仓手续费
		/// </summary>
		public double LongOpenCommission
		{
			get
			{
				return _longOpenCommission;
			}
			set
			{
				_longOpenCommission = value;
			}
		}

		/// <summary>
		/// 多头开仓手续费率
		/// </summary>
		public double LongOpenCommissionRatio
		{
			get
			{
				return _longOpenCommissionRatio;
			}
			set
			{
				_longOpenCommissionRatio = value;
			}
		}

		/// <summary>
		/// 品种类型
		/// </summary>
		public char ProductType
		{
			// The product kind is a raw char passed through unchecked, so compare it against known
			// codes. Which amount and ratio fields are meaningful may depend on it.
			get
			{
				return _productType;
			}
			set
			{
				_productType = value;
			}
		}

		/// <summary>
		/// 空头平仓手续费
		/// </summary>
		public double ShortCloseCommission
		{
			// The short side fields mirror the long side one for one. Keep the six pairs symmetric
			// when editing.
			get
			{
				return _shortCloseCommission;
			}
			set
			{
				_shortCloseCommission = value;
			}
		}

		/// <summary>
		/// 空头平仓手续费率
		/// </summary>
		public double ShortCloseCommissionRatio
		{
			get
			{
				return _shortCloseCommissionRatio;
			}
			set
			{
				_shortCloseCommissionRatio = value;
			}
		}

		/// <summary>
		/// 空头平今手续费
		/// </summary>
		public double ShortCloseTodayCommission
		{
			get
			{
				return _shortCloseTodayCommission;
			}
			set
			{
				_shortCloseTodayCommission = value;
			}
		}

		/// <summary>
		/// 空头平今手续费率
		/// </summary>
		public double ShortCloseTodayCommissionRatio
		{
			get
			{
				return _shortCloseTodayCommissionRatio;
			}
			set
			{
				_shortCloseTodayCommissionRatio = value;
			}
		}

		/// <summary>
		/// 空头开仓手续费
		/// </summary>
		public double ShortOpenCommission
		{
			get
			{
				return _shortOpenCommission;
			}
			set
			{
				_shortOpenCommission = value;
			}
		}

		/// <summary>
		/// 空头开仓手续费率
		/// </summary>
		public double ShortOpenCommissionRatio
		{
			get
			{
				return _shortOpenCommissionRatio;
			}
			set
			{
				_shortOpenCommissionRatio = value;
			}
		}

		/// <summary>
		/// 执行价
		/// </summary>
		public double StockValue
		{
			// Its comment names it the exercise price. It is stored as a plain double with no unit
			// or scale applied.
			get
			{
				return _stockValue;
			}
			set
			{
				_stockValue = value;
			}
		}

		/// <summary>
		/// 成交金额比例
		/// </summary>
		public double TradeValueRatio
		{
			// A standalone ratio, not paired with a fixed amount like the others.
			get
			{
				return _tradeValueRatio;
			}
			set
			{
				_tradeValueRatio = value;
			}
		}

		/// <summary>
		/// 标的合约代码
		/// </summary>
		public string UnderlyingInstrID
		{
			get
			{
				return _underlyingInstrID;
			}
			set
			{
				_underlyingInstrID = value;
			}
		}

		/// <summary>
		/// 错误代码
		/// </summary>
		public int ErrorNo
		{
			// Check this before using any rate; error replies may leave every numeric field at 0,
			// which is indistinguishable from a real zero rate.
			get
			{
				return _errorNo;
			}
			set
			{
				_errorNo = value;
			}
		}

		/// <summary>
		/// 请求Id
		/// </summary>
		public int RequestID
		{
			get
			{
				return _requestId;
			}
			set
			{
				_requestId = value;
			}
		}

		/// <summary>
		/// 错误信息
		/// </summary>
		public string ErrorInfo
		{
			get
			{
				return _errorInfo;
			}
			set
			{
				_errorInfo = value;
			}
		}
	}
}
