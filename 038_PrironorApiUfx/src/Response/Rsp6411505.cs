/*
 * Holds one reply packet for a futures margin query. The reply carries the open margin ratio, the
 * open margin amount, the newly added position and the code, market and flag fields that go with
 * them. Parser copies each field out of an IT2UnPacker by name, looking the names up in
 * StringTable.Strings by index. Each read passes the unpacker a default: 0 for ints, an empty
 * string for text, a space for single-character flags and 0d for amounts. Parser writes every
 * property except RequestID, which the caller owns.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp6411505 : IApiRsp
	{
		/// <summary>
		/// 请求标识
		/// </summary>
		private int _requestId;

		/// <summary>
		/// 错误码
		/// </summary>
		private int _errorNo;

		/// <summary>
		/// 错误信息
		/// </summary>
		private string _errorInfo;

		/// <summary>
		/// 交易单元
		/// </summary>
		private string _tradeUnit;

		/// <summary>
		/// 交易市场
		/// </summary>
		private string _exchangeType;

		/// <summary>
		/// 期货代码
		/// </summary>
		private string _futuCode;

		/// <summary>
		/// 委托方向
		/// </summary>
		private char _entrustBs;

		/// <summary>
		/// 投机套保标志
		/// </summary>
		private char _hedgeType;

		/// <summary>
		/// 开仓保证金率
		/// </summary>
		private double _openRatio;

		/// <summary>
		/// 开仓保证金
		/// </summary>
		private double _openMargin;

		/// <summary>
		/// 新增持仓量
		/// </summary>
		private string _positionStr;

		/// <summary>
		/// 期货产品类型
		/// </summary>
		private char _futuProductType;

		/// <summary>
		/// 期货代码类型
		/// </summary>
		private string _futucodeType;

		/// <summary>
		/// 请求标识
		/// </summary>
		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Parser never assigns RequestID, so it stays 0 unless code outside this class
				// sets it before or after parsing.
				return _requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_requestId = value;
			}
		}

		/// <summary>
		/// 错误码
		/// </summary>
		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _errorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_errorNo = value;
			}
		}

		/// <summary>
		/// 错误信息
		/// </summary>
		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _errorInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_errorInfo = value;
			}
		}

		/// <summary>
		/// 交易单元
		/// </summary>
		public string TradeUnit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _tradeUnit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_tradeUnit = value;
			}
		}

		/// <summary>
		/// 交易市场
		/// </summary>
		public string ExchangeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _exchangeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_exchangeType = value;
			}
		}

		/// <summary>
		/// 期货代码
		/// </summary>
		public string FutuCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _futuCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_futuCode = value;
			}
		}

		/// <summary>
		/// 委托方向
		/// </summary>
		public char EntrustBs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _entrustBs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_entrustBs = value;
			}
		}

		/// <summary>
		/// 投机套保标志
		/// </summary>
		public char HedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _hedgeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_hedgeType = value;
			}
		}

		/// <summary>
		/// 开仓保证金率
		/// </summary>
		public double OpenRatio
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _openRatio;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_openRatio = value;
			}
		}

		/// <summary>
		/// 开仓保证金
		/// </summary>
		public double OpenMargin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _openMargin;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_openMargin = value;
			}
		}

		/// <summary>
		/// 新增持仓量
		/// </summary>
		public string PositionStr
		{
			// The new position volume is held as text rather than a number, so any arithmetic on
			// it needs the caller to convert it first.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _positionStr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_positionStr = value;
			}
		}

		/// <summary>
		/// 期货产品类型
		/// </summary>
		public char FutuProductType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _futuProductType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_futuProductType = value;
			}
		}

		/// <summary>
		/// 期货代码类型
		/// </summary>
		public string FutucodeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _futucodeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_futucodeType = value;
			}
		}

		/// <summary>
		/// 业务返回包解析方法
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// The error code is read under a different table key from the one Rsp6500000 and
			// Rsp6500001 use for theirs, while the error text shares key 852 with both. Keep the
			// keys as they stand when copying lines between response classes.
			ErrorNo = unPacker.GetInt(StringTable.Strings.Get(832), 0);
			ErrorInfo = unPacker.GetStr(StringTable.Strings.Get(852), "");
			TradeUnit = unPacker.GetStr(StringTable.Strings.Get(2106), "");
			ExchangeType = unPacker.GetStr(StringTable.Strings.Get(1004), "");
			FutuCode = unPacker.GetStr(StringTable.Strings.Get(3234), "");
			// Single-character flags default to a space, not '\0'. An entrust direction, hedge
			// flag or product type that the packet does not supply therefore reads back as ' '.
			EntrustBs = unPacker.GetChar(StringTable.Strings.Get(1206), ' ');
			HedgeType = unPacker.GetChar(StringTable.Strings.Get(2606), ' ');
			// The margin ratio and margin amount default to 0d. A zero here can come from the
			// packet or from the field being absent, and the two cases cannot be told apart after
			// parsing.
			OpenRatio = unPacker.GetDouble(StringTable.Strings.Get(7320), 0d);
			OpenMargin = unPacker.GetDouble(StringTable.Strings.Get(7344), 0d);
			FutuProductType = unPacker.GetChar(StringTable.Strings.Get(5852), ' ');
			FutucodeType = unPacker.GetStr(StringTable.Strings.Get(3722), "");
			// PositionStr is read last with GetStr. An absent volume leaves an empty string, not
			// "0", so callers parsing it must handle the empty case.
			PositionStr = unPacker.GetStr(StringTable.Strings.Get(5758), "");
		}

		/// <summary>
		/// 构造方法
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp6411505()
		{
		}
	}
}
