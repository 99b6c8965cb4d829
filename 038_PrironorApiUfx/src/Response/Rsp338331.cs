/*
 * Maps one reply row of an arbitrage rule query from a T2 unpacker onto simple properties. Parser
 * fills the error fields, the position string, the exchange type, the contract code and the rule
 * number. It looks up each field name through zgnUYztRHj2 by integer key and passes a typed
 * default alongside it. RequestID is not set by Parser and keeps whatever the caller assigns.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using static A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 综合期权查询套利规则套头信息
	/// </summary>
	public class Rsp338331 : IApiRsp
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
		/// Left at 0 by Parser, so any request correlation has to be assigned outside it.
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
		/// 交易所类型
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
		/// 合约代码
		/// </summary>
		public string FutuCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _futuCode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _futuCode = value; }
		}
		private string _futuCode;
		
		/// <summary>
		/// 优先级数
		/// </summary>
		public int RuleNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _ruleNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _ruleNo = value; }
		}
		private int _ruleNo;

		/// <summary>
		/// Error fields are read in the same order and under the same keys as every other response,
		/// before any row data.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{	
			ErrorNo = unPacker.GetInt(zgnUYztRHj2(832) , 0);
			ErrorInfo = unPacker.GetStr(zgnUYztRHj2(852) , "");
			PositionStr = unPacker.GetStr(zgnUYztRHj2(5758) , "");
			FutuExchType = unPacker.GetStr(zgnUYztRHj2(5820) , "");
			// FutuCode is read with key 3234, the same key Rsp338329 uses for ArbitCode, so both
			// properties come from one field name.
			FutuCode = unPacker.GetStr(zgnUYztRHj2(3234) , "");
			// RuleNo gets 0 as its default, so a 0 here looks the same whether the field held 0 or
			// the default was used.
			RuleNo = unPacker.GetInt(zgnUYztRHj2(17604) , 0);
		}
	}
}
