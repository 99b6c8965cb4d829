/*
 * Holds the inputs for request 6111002 as settable properties and writes them into a T2 packer.
 * Constructing the object calls ReqOnceEvent.Init; the caller then fills the properties and passes
 * a packer to InitParams. InitParams first declares 29 named, typed fields and then appends 29
 * values in the same order, so each value lands in the field at the same position. The password is
 * not packed as stored text: the packed value comes from Pwd, which converts and encodes Password
 * each time it is read.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Each property reads or writes one private field with no checks, so unset strings stay null,
	/// and unset numbers and chars stay zero, until InitParams packs them.
	/// </summary>
	public class Req6111002 : IApiReq
	{
		/// <summary>
		/// Returned through RequestID; InitParams does not write it into the packer.
		/// </summary>
		private int requestId;

		private int opBranchNo;

		private char opEntrustWay;

		private string opStation;

		private string ptinvestAccount;

		private int branchNo;

		private string tradeUnit;

		private string operatorNo;

		/// <summary>
		/// Plain-text password kept as given; only the encoded bytes from Pwd reach the packer.
		/// </summary>
		private string password;

		private char passwordType;

		private string userToken;

		private string exchangeType;

		private string stockCode;

		/// <summary>
		/// Packed as TYPE_INT, so the amount is a whole count limited to the int range.
		/// </summary>
		private int entrustAmount;

		/// <summary>
		/// Packed as TYPE_DOUBLE with no rounding in this class.
		/// </summary>
		private double entrustPrice;

		private char entrustBs;

		private char entrustType;

		private char cashgroupProp;

		private char organProp;

		private string algoOrdid;

		private string ptEntrustProp;

		private string entrustProp;

		private string schemeNo;

		private string schemedetailNo;

		private int directNo;

		/// <summary>
		/// Returned through BatchNo; InitParams does not write it into the packer.
		/// </summary>
		private int batchNo;

		private string entrustReference;

		private string prodAuditOperatorNo;

		private string prodAuditOpStation;

		private string combiNo;

		private string meetingSeq;

		/// <summary>
		/// Has no backing field: each read runs Password through Tool.PwdString2Byte and then
		/// Crypto.EncodeExCSharp. A later change to Password therefore shows up in the next read.
		/// Each read repeats the work rather than caching the bytes.
		/// </summary>
		public byte[] Pwd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Conversion comes before encoding, so the encoder receives bytes, not the string.
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}

		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return requestId;
			}
			// NoInlining keeps every accessor a real method call, so the JIT does not fold it into
			// its callers.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				requestId = value;
			}
		}

		public int OpBranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return opBranchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				opBranchNo = value;
			}
		}

		public char OpEntrustWay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return opEntrustWay;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				opEntrustWay = value;
			}
		}

		public string OpStation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return opStation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				opStation = value;
			}
		}

		public string PtinvestAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ptinvestAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ptinvestAccount = value;
			}
		}

		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return branchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				branchNo = value;
			}
		}

		public string TradeUnit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return tradeUnit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				tradeUnit = value;
			}
		}

		public string OperatorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return operatorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				operatorNo = value;
			}
		}

		/// <summary>
		/// Setting this also changes what Pwd returns, because Pwd reads this property.
		/// </summary>
		public string Password
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return password;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				password = value;
			}
		}

		/// <summary>
		/// Packed as a single TYPE_CHAR right after the encoded password.
		/// </summary>
		public char PasswordType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return passwordType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				passwordType = value;
			}
		}

		public string UserToken
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return userToken;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				userToken = value;
			}
		}

		public string ExchangeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return exchangeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				exchangeType = value;
			}
		}

		public string StockCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return stockCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				stockCode = value;
			}
		}

		public int EntrustAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustAmount = value;
			}
		}

		public double EntrustPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustPrice = value;
			}
		}

		public char EntrustBs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustBs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustBs = value;
			}
		}

		public char EntrustType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustType = value;
			}
		}

		public char CashgroupProp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return cashgroupProp;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				cashgroupProp = value;
			}
		}

		public char OrganProp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return organProp;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				organProp = value;
			}
		}

		public string AlgoOrdid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return algoOrdid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				algoOrdid = value;
			}
		}

		public string PtEntrustProp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ptEntrustProp;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ptEntrustProp = value;
			}
		}

		/// <summary>
		/// Read twice by InitParams, once for each entrust_prop field declaration.
		/// </summary>
		public string EntrustProp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustProp;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustProp = value;
			}
		}

		public string SchemeNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return schemeNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				schemeNo = value;
			}
		}

		public string SchemedetailNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return schemedetailNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				schemedetailNo = value;
			}
		}

		public int DirectNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return directNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				directNo = value;
			}
		}

		public int BatchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return batchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				batchNo = value;
			}
		}

		public string EntrustReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustReference;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustReference = value;
			}
		}

		public string ProdAuditOperatorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return prodAuditOperatorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				prodAuditOperatorNo = value;
			}
		}

		public string ProdAuditOpStation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return prodAuditOpStation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				prodAuditOpStation = value;
			}
		}

		public string CombiNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return combiNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				combiNo = value;
			}
		}

		/// <summary>
		/// Returned through MeetingSeq; InitParams does not write it into the packer.
		/// </summary>
		public string MeetingSeq
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return meetingSeq;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				meetingSeq = value;
			}
		}

		/// <summary>
		/// Fixed value, with no setter, that names this request through the IApiReq interface.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 6111002;
			}
		}

		/// <summary>
		/// Works in two passes over the same packer. The first pass declares every field name and
		/// type, and the second adds one value per field. Moving, adding or removing a line in
		/// either list shifts every later value into the wrong field. The two lists must grow and
		/// shrink together.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Field order here sets the wire order. It follows neither the order of the properties
			// above nor alphabetical order.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Eighth field, declared TYPE_RAW because its value is the byte array from Pwd, not a
			// string.
			packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Price is declared before amount here, the reverse of the field order in the class.
			// The value list keeps this order too.
			packer.AddField("entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// A second entrust_prop declaration, at position 19. The value list pairs it with a
			// second EntrustProp, so both slots carry the same string.
			packer.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("cashgroup_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("organ_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("algo_ordid", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("scheme_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("schemedetail_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("prod_audit_operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("prod_audit_op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Last of the 29 declarations, giving the total the value list below must match.
			packer.AddField("combi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values start here, in the same order as the declarations above. The first value,
			// OpBranchNo, fills op_branch_no, and the last, CombiNo, fills combi_no.
			packer.AddValue(OpBranchNo);
			// Each value's C# type matches its declared type: int to TYPE_INT, char to TYPE_CHAR,
			// string to TYPE_STRING, double to TYPE_DOUBLE and byte[] to TYPE_RAW.
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(PtinvestAccount);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(OperatorNo);
			// Eighth value, matching the TYPE_RAW pwd field. Reading Pwd here runs the encoding at
			// packing time.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(PtEntrustProp);
			packer.AddValue(EntrustProp);
			packer.AddValue(ExchangeType);
			packer.AddValue(StockCode);
			packer.AddValue(EntrustBs);
			packer.AddValue(EntrustType);
			// Seventeenth value for entrust_price, followed by the eighteenth for entrust_amount,
			// keeping the declared price-then-amount order.
			packer.AddValue(EntrustPrice);
			packer.AddValue(EntrustAmount);
			// Nineteenth value, paired with the second entrust_prop declaration.
			packer.AddValue(EntrustProp);
			packer.AddValue(CashgroupProp);
			packer.AddValue(OrganProp);
			packer.AddValue(AlgoOrdid);
			packer.AddValue(SchemeNo);
			packer.AddValue(SchemedetailNo);
			packer.AddValue(DirectNo);
			packer.AddValue(EntrustReference);
			packer.AddValue(ProdAuditOperatorNo);
			packer.AddValue(ProdAuditOpStation);
			// Twenty-ninth value, closing the list so the counts match.
			packer.AddValue(CombiNo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req6111002()
		{
			// Runs during construction, before any property is set or InitParams is called, so
			// every new instance triggers ReqOnceEvent.Init.
			ReqOnceEvent.Init();
		}
	}
}
