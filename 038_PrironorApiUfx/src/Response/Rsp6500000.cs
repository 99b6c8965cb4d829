/*
 * Holds the reply to an order-entry request: the trade unit, the batch number, the entrust number
 * given to the order, its reference, the session number, the entrust time and the error code and
 * text. Parser reads each field from an IT2UnPacker by a name taken from StringTable.Strings. It
 * passes a default of 0 for numbers or an empty string for text. RequestID is left out of parsing
 * and keeps whatever value it was given.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp6500000 : IApiRsp
	{
		/// <summary>
		/// 请求标识
		/// </summary>
		private int _requestId;

		/// <summary>
		/// 报盘批号
		/// </summary>
		private int _batchNo;

		/// <summary>
		/// 交易单元
		/// </summary>
		private string _tradeUnit;

		/// <summary>
		/// 委托号
		/// </summary>
		private int _entrustNo;

		/// <summary>
		/// 委托参考
		/// </summary>
		private string _entrustReference;

		/// <summary>
		/// 会话号
		/// </summary>
		private int _sessionNo;

		/// <summary>
		/// 委托时间
		/// </summary>
		private int _entrustTime;

		/// <summary>
		/// 错误码
		/// </summary>
		private int _errorNo;

		/// <summary>
		/// 错误信息
		/// </summary>
		private string _errorInfo;

		/// <summary>
		/// 请求标识
		/// </summary>
		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_requestId = value;
			}
		}

		/// <summary>
		/// 报盘批号
		/// </summary>
		public int BatchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _batchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_batchNo = value;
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
		/// 委托号
		/// </summary>
		public int EntrustNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _entrustNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_entrustNo = value;
			}
		}

		/// <summary>
		/// 委托参考
		/// </summary>
		public string EntrustReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _entrustReference;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_entrustReference = value;
			}
		}

		/// <summary>
		/// 会话号
		/// </summary>
		public int SessionNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _sessionNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_sessionNo = value;
			}
		}

		/// <summary>
		/// 委托时间
		/// </summary>
		public int EntrustTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _entrustTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_entrustTime = value;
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
		/// 业务返回包解析方法
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			TradeUnit = unPacker.GetStr(StringTable.Strings.Get(2106), "");
			BatchNo = unPacker.GetInt(StringTable.Strings.Get(1492), 0);
			// The entrust number defaults to 0. A result of 0 can mean the packet carried no order
			// number, so check ErrorNo before trusting it.
			EntrustNo = unPacker.GetInt(StringTable.Strings.Get(1262), 0);
			EntrustReference = unPacker.GetStr(StringTable.Strings.Get(2208), "");
			SessionNo = unPacker.GetInt(StringTable.Strings.Get(2252), 0);
			// The error code uses the same key as Rsp6500001 but a different one from Rsp6411505.
			// The error text on the next line uses key 852, which all three classes share.
			ErrorNo = unPacker.GetInt(StringTable.Strings.Get(20174), 0);
			ErrorInfo = unPacker.GetStr(StringTable.Strings.Get(852), "");
			// EntrustTime is stored as a plain int, not a time type. It is read last, and an
			// absent time becomes 0 like the other numeric fields.
			EntrustTime = unPacker.GetInt(StringTable.Strings.Get(2768), 0);
		}

		/// <summary>
		/// 构造方法
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp6500000()
		{
		}
	}
}
