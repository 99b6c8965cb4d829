/*
 * Holds the reply to a request that carries a single value, OrderOperatorNo, alongside the request
 * ID and error fields. Parser reads only that value, looking it up under a key from
 * StringTable.Get with an empty-string fallback. The request ID and error fields are not assigned
 * anywhere in this class.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Response;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp8020005 : IApiRsp
	{
		private int requestId;

		private int errorNo;

		private string errorInfo;

		private string orderOperatorNo;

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

		public string OrderOperatorNo
		{
			get
			{
				return orderOperatorNo;
			}
			set
			{
				orderOperatorNo = value;
			}
		}

		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			OrderOperatorNo = unPacker.GetStr(StringTable.Get(20944), "");
		}
	}
}
