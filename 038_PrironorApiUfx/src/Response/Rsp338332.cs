/*
 * Holds one reply row of a combination rule configuration query and fills it from a T2 unpacker.
 * Parser reads only four fields: error number, error text, config number and config status. Each
 * field name comes from zgnUYztRHj2 by integer key. Unlike the other responses here, this one has
 * no position string, and RequestID is left for the caller.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using static A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 综合期权查询组合规则配置表头信息
	/// </summary>
	public class Rsp338332 : IApiRsp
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
		/// Parser does not assign this field, so it stays 0 unless the caller sets RequestID.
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
		/// 配置号
		/// </summary>
		public int ConfigNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _configNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _configNo = value; }
		}
		private int _configNo;
		
		/// <summary>
		/// 配置状态
		/// </summary>
		public string ConfigStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _configStatus; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _configStatus = value; }
		}
		private string _configStatus;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{	
			ErrorNo = unPacker.GetInt(zgnUYztRHj2(832) , 0);
			ErrorInfo = unPacker.GetStr(zgnUYztRHj2(852) , "");
			// ConfigNo gets 0 as its default and ConfigStatus gets the empty string, so the status
			// is kept as text, not as a char like the status fields in the other responses.
			ConfigNo = unPacker.GetInt(zgnUYztRHj2(17622) , 0);
			ConfigStatus = unPacker.GetStr(zgnUYztRHj2(17644) , "");
		}
	}
}
