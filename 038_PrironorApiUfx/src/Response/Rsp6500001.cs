/*
 * Holds the reply to a request that names an earlier order through OrigEntrustNo. The reply also
 * carries the current entrust number, the reference, the session number, the trade unit and the
 * error code and text. Parser reads these from an IT2UnPacker by names looked up in
 * StringTable.Strings, passing defaults of 0 or an empty string. Parser does not touch RequestID
 * and CmdId, so their values come only from outside this class.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp6500001 : IApiRsp
	{
		/// <summary>
		/// 请求标识
		/// </summary>
		private int _requestId;

		/// <summary>
		/// 交易单元
		/// </summary>
		private string _tradeUnit;

		/// <summary>
		/// 委托号
		/// </summary>
		private int _entrustNo;

		/// <summary>
		/// 原委托号
		/// </summary>
		private int _origEntrustNo;

		/// <summary>
		/// 委托参考
		/// </summary>
		private string _entrustReference;

		/// <summary>
		/// 会话号
		/// </summary>
		private int _sessionNo;

		/// <summary>
		/// 错误码
		/// </summary>
		private int _errorNo;

		/// <summary>
		/// 错误信息
		/// </summary>
		private string _errorInfo;

		/// <summary>
		/// 下单命令
		/// </summary>
		private string _cmdId;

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
		/// 原委托号
		/// </summary>
		public int OrigEntrustNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _origEntrustNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_origEntrustNo = value;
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
		/// 下单命令
		/// </summary>
		public string CmdId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// CmdId has no read in Parser. After parsing it holds null unless something else
				// assigned it.
				return _cmdId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_cmdId = value;
			}
		}

		/// <summary>
		/// 业务返回包解析方法
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			TradeUnit = unPacker.GetStr(StringTable.Strings.Get(2106), "");
			EntrustNo = unPacker.GetInt(StringTable.Strings.Get(1262), 0);
			// Rsp6500000 reads a batch number and an entrust time. This reply reads neither and
			// takes the original entrust number from its own key instead, defaulting to 0 when
			// absent.
			OrigEntrustNo = unPacker.GetInt(StringTable.Strings.Get(12078), 0);
			EntrustReference = unPacker.GetStr(StringTable.Strings.Get(2208), "");
			SessionNo = unPacker.GetInt(StringTable.Strings.Get(2252), 0);
			// The error text is read before the error code here, the reverse of Rsp6500000. Both
			// use the same keys as there (852 and 20174), and each is a separate named lookup.
			ErrorInfo = unPacker.GetStr(StringTable.Strings.Get(852), "");
			ErrorNo = unPacker.GetInt(StringTable.Strings.Get(20174), 0);
		}

		/// <summary>
		/// 构造方法
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp6500001()
		{
		}
	}
}
