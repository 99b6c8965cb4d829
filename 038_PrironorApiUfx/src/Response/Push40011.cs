/*
 * Holds one pushed message as plain fields behind get/set properties and fills nine of them from a
 * T2 unpacker in Parser. Each key passed to the unpacker comes from a lookup call on a numeric
 * argument. Each read falls back to an empty string or zero when the field is absent, so a message
 * with none of the keys gives empty values rather than an error. Parser does not assign ErrorNo,
 * ErrorInfo or RequestID, so they keep their defaults or whatever a caller sets on them.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Push40011 : IApiRsp
	{
		private string topicName;

		private int issueType;

		private string operatorNo;

		private int batchNo;

		private string combiNo;

		private string prodAccount;

		private int autoType;

		private int sumCount;

		private int businessCount;

		private int errorNo;

		private string errorInfo;

		private int requestID;

		public string TopicName
		{
			get
			{
				return topicName;
			}
			set
			{
				topicName = value;
			}
		}

		public int IssueType
		{
			get
			{
				return issueType;
			}
			set
			{
				issueType = value;
			}
		}

		public string OperatorNo
		{
			get
			{
				return operatorNo;
			}
			set
			{
				operatorNo = value;
			}
		}

		public int BatchNo
		{
			get
			{
				return batchNo;
			}
			set
			{
				batchNo = value;
			}
		}

		public string CombiNo
		{
			get
			{
				return combiNo;
			}
			set
			{
				combiNo = value;
			}
		}

		public string ProdAccount
		{
			get
			{
				return prodAccount;
			}
			set
			{
				prodAccount = value;
			}
		}

		public int AutoType
		{
			get
			{
				return autoType;
			}
			set
			{
				autoType = value;
			}
		}

		public int SumCount
		{
			get
			{
				return sumCount;
			}
			set
			{
				sumCount = value;
			}
		}

		public int BusinessCount
		{
			get
			{
				return businessCount;
			}
			set
			{
				businessCount = value;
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

		public int RequestID
		{
			get
			{
				return requestID;
			}
			set
			{
				requestID = value;
			}
		}

		/// <summary>
		/// Every read goes through the public setter and overwrites the earlier value, so reusing
		/// one instance for a second message replaces all nine parsed fields while the three
		/// unparsed ones are left as they were.
		/// </summary>
		public void Parser(IT2UnPacker unPack, IT2DataHandler t2 = null)
		{
			TopicName = unPack.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2008), "");
			// Integer fields default to 0 here, and that default cannot be told apart from a real
			// zero sent in the message.
			IssueType = unPack.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2032), 0);
			OperatorNo = unPack.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), "");
			BatchNo = unPack.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1492), 0);
			CombiNo = unPack.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2320), "");
			ProdAccount = unPack.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2458), "");
			AutoType = unPack.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3774), 0);
			SumCount = unPack.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3796), 0);
			BusinessCount = unPack.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3818), 0);
		}
	}
}
