/*
 * Fills a reply row for a contract locating query from a T2 unpacker. Parser reads the error
 * number and text, the position string, and then five contract and exchange fields. It names each
 * field through zgnUYztRHj2 by integer key and passes each typed getter a default. Char fields
 * default to a space and string fields to an empty string. RequestID is never touched by Parser.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using static A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 综合期权国际业务合约多级定位表头信息
	/// </summary>
	public class Rsp338341 : IApiRsp
	{
		/// <summary>
		/// 请求號
		/// </summary>
		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _requestId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _requestId = value; }
		}
		/// <summary>
		/// Stays 0 after Parser unless the caller assigns RequestID, since parsing reads no request
		/// number.
		/// </summary>
		private int _requestId;
		
		/// <summary>
		/// 错误码
		/// </summary>
		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _errorNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _errorNo = value; }
		}
		private int _errorNo;
		
		/// <summary>
		/// 错误信息
		/// </summary>
		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _errorInfo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _errorInfo = value; }
		}
		private string _errorInfo;
		
		/// <summary>
		/// 定位串
		/// </summary>
		public string PositionStr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _positionStr; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _positionStr = value; }
		}
		private string _positionStr;
		
		/// <summary>
		/// 合约品种
		/// </summary>
		public char FutuProductType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _futuProductType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _futuProductType = value; }
		}
		private char _futuProductType;
		
		/// <summary>
		/// 合约代码类型
		/// </summary>
		public string FutucodeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _futucodeType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _futucodeType = value; }
		}
		private string _futucodeType;
		
		/// <summary>
		/// 录入标志
		/// </summary>
		public char EntradeFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _entradeFlag; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _entradeFlag = value; }
		}
		private char _entradeFlag;
		
		/// <summary>
		/// 合约交易所类型
		/// </summary>
		public string FutuExchType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _futuExchType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _futuExchType = value; }
		}
		private string _futuExchType;
		
		/// <summary>
		/// 交易所状态
		/// </summary>
		public char ExchStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _exchStatus; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _exchStatus = value; }
		}
		private char _exchStatus;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{	
			// The error keys 832 and 852 match those in every other response, so error handling
			// can treat this reply like the rest.
			ErrorNo = unPacker.GetInt(zgnUYztRHj2(832), 0);
			ErrorInfo = unPacker.GetStr(zgnUYztRHj2(852), "");
			// Key 5758 for the position string and key 5820 for the exchange type are the same
			// keys the other responses use.
			PositionStr = unPacker.GetStr(zgnUYztRHj2(5758) , "");
			// Product type, entry flag and exchange status are single chars with a space as their
			// default, while the code type and exchange type are strings with an empty default.
			FutuProductType = unPacker.GetChar(zgnUYztRHj2(5852) , ' ');
			FutucodeType = unPacker.GetStr(zgnUYztRHj2(3722) , "");
			EntradeFlag = unPacker.GetChar(zgnUYztRHj2(16946) , ' ');
			FutuExchType = unPacker.GetStr(zgnUYztRHj2(5820) , "");
			// The exchange status is read last, and like the other char fields it gets ' ' when
			// its default is used.
			ExchStatus = unPacker.GetChar(zgnUYztRHj2(16886) , ' ');
		}
	}
}
