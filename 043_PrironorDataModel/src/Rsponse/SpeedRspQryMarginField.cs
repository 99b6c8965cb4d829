using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
	/// <summary>
	/// Plain holder for one margin-rate record in a query response; it does no validation and no
	/// calculation. A field the back end leaves unset keeps its default: null for strings, 0 for
	/// doubles and '\0' for chars.
	/// </summary>
	public class SpeedRspQryMarginField : IRequest, IRspErrorInfo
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
		/// 投机/套保标识
		/// </summary>
		private char _hedgeType;
		/// <summary>
		/// 合约代码
		/// </summary>
		private string _instrumentID;
		/// <summary>
		/// 多头保证金
		/// </summary>
		private double _longMargin;
		/// <summary>
		/// 多头保证金率
		/// </summary>
		private double _longMarginRatio;
		/// <summary>
		/// 空头保证金
		/// </summary>
		private double _shortMargin;
		/// <summary>
		/// 空头保证金率
		/// </summary>
		private double _shortMarginRatio;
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
		/// 投机/套保标识
		/// </summary>
		public char HedgeType
		{
			// The flag is a single char and is passed through unchecked. A record built without it
			// reads '\0', so compare it against known codes rather than testing for truthiness.
			get
			{
				return _hedgeType;
			}
			set
			{
				_hedgeType = value;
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
		/// 多头保证金
		/// </summary>
		public double LongMargin
		{
			// The fixed amount and the ratio are stored side by side. Nothing here combines them,
			// so consumers must decide which one applies; a 0 in either may simply mean "not set".
			get
			{
				return _longMargin;
			}
			set
			{
				_longMargin = value;
			}
		}

		/// <summary>
		/// 多头保证金率
		/// </summary>
		public double LongMarginRatio
		{
			get
			{
				return _longMarginRatio;
			}
			set
			{
				_longMarginRatio = value;
			}
		}

		/// <summary>
		/// 空头保证金
		/// </summary>
		public double ShortMargin
		{
			// The short side mirrors the long side field for field. Keep the two pairs in step
			// when adding or renaming members.
			get
			{
				return _shortMargin;
			}
			set
			{
				_shortMargin = value;
			}
		}

		/// <summary>
		/// 空头保证金率
		/// </summary>
		public double ShortMarginRatio
		{
			get
			{
				return _shortMarginRatio;
			}
			set
			{
				_shortMarginRatio = value;
			}
		}

		/// <summary>
		/// 标的合约代码
		/// </summary>
		public string UnderlyingInstrID
		{
			// May be null for instruments that have no underlying; callers should not assume a
			// value.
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
			// Together with ErrorInfo this carries the back end's error result. The default 0 is
			// what an unset record reports, so check it before trusting the rate fields.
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
			// Echoes the number of the request this response answers and is how callers match
			// replies to queries; it is never generated here.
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
