/*
 * Holds a reply whose only parsed value is the single character BillFlag, next to the request ID
 * and error fields. Parser reads it under a key from StringTable.Get, passing a space as the
 * fallback character. It does not assign the request ID or error fields.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Response;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp8020007 : IApiRsp
	{
		private int requestId;

		private int errorNo;

		private string errorInfo;

		private char billFlag;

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

		public char BillFlag
		{
			get
			{
				return billFlag;
			}
			set
			{
				billFlag = value;
			}
		}

		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			BillFlag = unPacker.GetChar(StringTable.Get(10762), ' ');
		}
	}
}
