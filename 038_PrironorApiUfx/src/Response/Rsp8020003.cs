/*
 * Holds the reply fields of one response and fills them from a T2 unpacker. Parser reads sixteen
 * values from the unpacker, each under a key name fetched with StringTable.Get, and stores them
 * through the public setters. Parser does not touch RequestID, ErrorNo or ErrorInfo, so they keep
 * whatever a caller assigns before or after parsing. Each field is read with a typed getter for
 * strings, ints or chars, passing an empty string, zero or a space as the fallback argument.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Response;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp8020003 : IApiRsp
	{
		/// <summary>
		/// Request ID, error number and error text are plain storage behind the interface
		/// properties; nothing in this class assigns them.
		/// </summary>
		private int requestId;

		private int errorNo;

		private string errorInfo;

		private string tradeUnit;

		private int branchNo;

		private string clientName;

		private char assetProp;

		private char idKind;

		private string idNo;

		private string telephone;

		private string address;

		private int passwordUpdate;

		private int ptriskLevel;

		private string unitRights;

		private string ptbusinRights;

		private string fareKindStr;

		private char ptunitStatus;

		/// <summary>
		/// The open date is stored as the raw int from GetInt, with no conversion to a date type.
		/// </summary>
		private int openDate;

		private string remark;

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

		public string TradeUnit
		{
			get
			{
				return tradeUnit;
			}
			set
			{
				tradeUnit = value;
			}
		}

		public int BranchNo
		{
			get
			{
				return branchNo;
			}
			set
			{
				branchNo = value;
			}
		}

		public string ClientName
		{
			get
			{
				return clientName;
			}
			set
			{
				clientName = value;
			}
		}

		public char AssetProp
		{
			get
			{
				return assetProp;
			}
			set
			{
				assetProp = value;
			}
		}

		public char IdKind
		{
			get
			{
				return idKind;
			}
			set
			{
				idKind = value;
			}
		}

		public string IdNo
		{
			get
			{
				return idNo;
			}
			set
			{
				idNo = value;
			}
		}

		public string Telephone
		{
			get
			{
				return telephone;
			}
			set
			{
				telephone = value;
			}
		}

		public string Address
		{
			get
			{
				return address;
			}
			set
			{
				address = value;
			}
		}

		public int PasswordUpdate
		{
			get
			{
				return passwordUpdate;
			}
			set
			{
				passwordUpdate = value;
			}
		}

		public int PtriskLevel
		{
			get
			{
				return ptriskLevel;
			}
			set
			{
				ptriskLevel = value;
			}
		}

		public string UnitRights
		{
			get
			{
				return unitRights;
			}
			set
			{
				unitRights = value;
			}
		}

		public string PtbusinRights
		{
			get
			{
				return ptbusinRights;
			}
			set
			{
				ptbusinRights = value;
			}
		}

		public string FareKindStr
		{
			get
			{
				return fareKindStr;
			}
			set
			{
				fareKindStr = value;
			}
		}

		public char PtunitStatus
		{
			get
			{
				return ptunitStatus;
			}
			set
			{
				ptunitStatus = value;
			}
		}

		public int OpenDate
		{
			get
			{
				return openDate;
			}
			set
			{
				openDate = value;
			}
		}

		public string Remark
		{
			get
			{
				return remark;
			}
			set
			{
				remark = value;
			}
		}

		/// <summary>
		/// Every parsed field is overwritten on each call, so a reused instance keeps no earlier
		/// values except RequestID, ErrorNo and ErrorInfo.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			TradeUnit = unPacker.GetStr(StringTable.Get(2106), "");
			BranchNo = unPacker.GetInt(StringTable.Get(906), 0);
			ClientName = unPacker.GetStr(StringTable.Get(8182), "");
			// Char fields pass a space rather than a null character as the fallback.
			AssetProp = unPacker.GetChar(StringTable.Get(8526), ' ');
			IdKind = unPacker.GetChar(StringTable.Get(8834), ' ');
			IdNo = unPacker.GetStr(StringTable.Get(8852), "");
			Telephone = unPacker.GetStr(StringTable.Get(19122), "");
			Address = unPacker.GetStr(StringTable.Get(9016), "");
			// PasswordUpdate, PtriskLevel and OpenDate are read as ints with a fallback of 0, the
			// same as the fields' default value.
			PasswordUpdate = unPacker.GetInt(StringTable.Get(19144), 0);
			PtriskLevel = unPacker.GetInt(StringTable.Get(20858), 0);
			UnitRights = unPacker.GetStr(StringTable.Get(20886), "");
			PtbusinRights = unPacker.GetStr(StringTable.Get(20912), "");
			FareKindStr = unPacker.GetStr(StringTable.Get(19320), "");
			PtunitStatus = unPacker.GetChar(StringTable.Get(19260), ' ');
			OpenDate = unPacker.GetInt(StringTable.Get(8968), 0);
			Remark = unPacker.GetStr(StringTable.Get(11062), "");
		}
	}
}
