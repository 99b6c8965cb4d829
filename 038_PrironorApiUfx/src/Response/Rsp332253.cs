/*
 * Fills a response from a T2 unpacker, reading the error code, message and serial number by field
 * name, with 0 or an empty string as defaults.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp332253 : IApiRsp
	{
		/// <summary>
		/// 的请求序号
		/// </summary>
		public int RequestID { get; set; }
		/// <summary>
		/// 错误代码
		/// </summary>
		public int ErrorNo { get; set; }
		/// <summary>
		/// 错误信息
		/// </summary>
		public string ErrorInfo { get; set; }
		/// <summary>
		/// 流水号
		/// </summary>
		public int SerialNo { get; set; }
		
		/// <summary>
		/// Parser leaves RequestID unchanged and does not use t2.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.SerialNo = unPacker.GetInt("serial_no", 0);
		}
	}
}
