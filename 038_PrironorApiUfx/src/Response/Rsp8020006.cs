/*
 * Holds a reply with two string values, Content and CheckTabData, next to the request ID and error
 * fields. Parser reads both from the unpacker, one after the other, using keys from
 * StringTable.Get and an empty-string fallback for each. It leaves the request ID and error fields
 * unchanged.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Response;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp8020006 : IApiRsp
	{
		private int requestId;

		private int errorNo;

		private string errorInfo;

		private string content;

		private string checkTabData;

		public int RequestID
		{
			get
			{
				return requestId;
			}
			set
			{
				requestId = value;
			}
		}

		public int ErrorNo
		{
			get
			{
				return errorNo;
			}
			set
			{
				errorNo = value;
			}
		}

		public string ErrorInfo
		{
			get
			{
				return errorInfo;
			}
			set
			{
				errorInfo = value;
			}
		}

		public string Content
		{
			get
			{
				return content;
			}
			set
			{
				content = value;
			}
		}

		public string CheckTabData
		{
			get
			{
				return checkTabData;
			}
			set
			{
				checkTabData = value;
			}
		}

		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			Content = unPacker.GetStr(StringTable.Get(17808), "");
			CheckTabData = unPacker.GetStr(StringTable.Get(18554), "");
		}
	}
}
