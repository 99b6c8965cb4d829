/*
 * Fills a reply object for a combination parameter query from a T2 unpacker. Parser reads the
 * error number and text first, then the position string and each data field. It takes every field
 * name from the static zgnUYztRHj2 helper by integer key, and passes each typed getter a default
 * that matches the property type. All properties are plain backing-field wrappers whose accessors
 * are marked NoInlining. RequestID is the only property Parser leaves untouched, so whatever the
 * caller assigns there survives parsing.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using static A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 综合期权查询参数套头信息
	/// </summary>
	public class Rsp338329 : IApiRsp
	{
		/// <summary>
		/// 请求號
		/// </summary>
		public int RequestID
		{
			// NoInlining on each accessor keeps every get and set a real method call, so no
			// accessor body is copied into its callers.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _requestId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _requestId = value; }
		}
		/// <summary>
		/// Parser never writes this field, so it stays 0 unless the caller sets RequestID itself.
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
		/// 组合号
		/// </summary>
		public int CombineNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _combineNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _combineNo = value; }
		}
		private int _combineNo;
		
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
		/// 套利代码
		/// </summary>
		public string ArbitCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _arbitCode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _arbitCode = value; }
		}
		private string _arbitCode;
		
		/// <summary>
		/// 主买卖方向
		/// </summary>
		public char EntrustBs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _entrustBs; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _entrustBs = value; }
		}
		private char _entrustBs;
		
		/// <summary>
		/// 副买卖方向
		/// </summary>
		public char SecondEntrustBs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _secondEntrustBs; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _secondEntrustBs = value; }
		}
		private char _secondEntrustBs;
		
		/// <summary>
		/// 腿聚合数量
		/// </summary>
		public int LegMultiple
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _legMultiple; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _legMultiple = value; }
		}
		private int _legMultiple;
		
		/// <summary>
		/// 组合保证金优惠
		/// </summary>
		public double CombMarginCoeff
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _combMarginCoeff; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _combMarginCoeff = value; }
		}
		private double _combMarginCoeff;
		
		/// <summary>
		/// 优先等级
		/// </summary>
		public int PriorityLevel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _priorityLevel; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _priorityLevel = value; }
		}
		private int _priorityLevel;
		
		/// <summary>
		/// 编织类别
		/// </summary>
		public char WeaveType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _weaveType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _weaveType = value; }
		}
		private char _weaveType;

		/// <summary>
		/// Every assignment below goes through the property setters rather than the backing fields,
		/// so any logic later added to a setter also runs during parsing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{	
			// Keys 832 and 852 give the error-number and error-text field names, and the same pair
			// opens Parser in each response class here, so ErrorNo and ErrorInfo are filled the
			// same way everywhere.
			ErrorNo = unPacker.GetInt(zgnUYztRHj2(832) , 0);
			ErrorInfo = unPacker.GetStr(zgnUYztRHj2(852) , "");
			// Keys 5758 and 5820 are reused by the other responses for the position string and
			// exchange type, so one helper entry serves all of them.
			PositionStr = unPacker.GetStr(zgnUYztRHj2(5758) , "");
			CombineNo = unPacker.GetInt(zgnUYztRHj2(17444) , 0);
			FutuExchType = unPacker.GetStr(zgnUYztRHj2(5820) , "");
			// Key 3234 is also the key Rsp338331 uses for FutuCode, so both properties read the
			// same field name from their unpackers.
			ArbitCode = unPacker.GetStr(zgnUYztRHj2(3234) , "");
			// Char getters get a space as their default, not '\0', so a direction read with that
			// default shows as ' '.
			EntrustBs = unPacker.GetChar(zgnUYztRHj2(1206) , ' ');
			SecondEntrustBs = unPacker.GetChar(zgnUYztRHj2(17468) , ' ');
			LegMultiple = unPacker.GetInt(zgnUYztRHj2(17506) , 0);
			// The margin value is the only double here, and its default is 0d, so a coefficient
			// read with that default is 0.0 rather than any other value.
			CombMarginCoeff = unPacker.GetDouble(zgnUYztRHj2(17534) , 0d);
			PriorityLevel = unPacker.GetInt(zgnUYztRHj2(17572) , 0);
			// The weave type is the last read and, like both direction fields, is a single char
			// with a space as its default.
			WeaveType = unPacker.GetChar(zgnUYztRHj2(3332) , ' ');
		}
	}
}
