/*
 * Plain reply holder: a request id, an error code and message, and the previous login information
 * as one string.
 */
namespace Prironor.DataModel.Rsponse
{
	public class RspFutuLoginLogInsert
	{
        ///<summary>请求id</summary>
		public int RequestID{get;set;}
        ///<summary>错误码</summary>
		public int ErrorNo{get;set;}
        ///<summary>错误信息</summary>
		public string ErrorInfo{get;set;}
        ///<summary>上次登入信息</summary>
		public string LastLoginInfo{get;set;}
	}
}
