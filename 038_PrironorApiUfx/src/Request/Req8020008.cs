/*
 * Holds the input parameters for request function 8020008 and writes them into a T2 packer.
 * Callers set the public properties and then call InitParams with a packer. InitParams first
 * declares thirty named fields, each with a T2 type, and then adds one value per field in the same
 * order. The password is never packed as plain text: the Pwd property converts it to bytes and
 * encodes it each time it is read. RequestID and FunctionID are read through properties but are
 * not written by InitParams.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Implements IApiReq so callers can read the function number and have the request fill a
	/// packer.
	/// </summary>
	public class Req8020008 : IApiReq
	{
		/// <summary>
		/// Kept only on this object; InitParams does not add it to the packer.
		/// </summary>
		int requestId;
		public int RequestID{
			get{return requestId;}
			set{requestId=value;}
		}
		int opBranchNo;
		public int OpBranchNo{
			get{return opBranchNo;}
			set{opBranchNo=value;}
		}
		char opEntrustWay;
		public char OpEntrustWay{
			get{return opEntrustWay;}
			set{opEntrustWay=value;}
		}
		string opStation;
		public string OpStation{
			get{return opStation;}
			set{opStation=value;}
		}
		int branchNo;
		public int BranchNo{
			get{return branchNo;}
			set{branchNo=value;}
		}
		string operatorNo;
		public string OperatorNo{
			get{return operatorNo;}
			set{operatorNo=value;}
		}
		char passwordType;
		public char PasswordType{
			get{return passwordType;}
			set{passwordType=value;}
		}
		/// <summary>
		/// Stored as the caller's plain string; it is converted and encoded only when Pwd is read.
		/// </summary>
		string password;
		public string Password{
			get{return password;}
			set{password=value;}
		}
		string userToken;
		public string UserToken{
			get{return userToken;}
			set{userToken=value;}
		}
		string tradeUnit;
		public string TradeUnit{
			get{return tradeUnit;}
			set{tradeUnit=value;}
		}
		string traderId;
		public string TraderId{
			get{return traderId;}
			set{traderId=value;}
		}
		string prodAccount;
		public string ProdAccount{
			get{return prodAccount;}
			set{prodAccount=value;}
		}
		string brokerId;
		public string BrokerId{
			get{return brokerId;}
			set{brokerId=value;}
		}
		char accessPlatType;
		public char AccessPlatType{
			get{return accessPlatType;}
			set{accessPlatType=value;}
		}
		string fundAccount;
		public string FundAccount{
			get{return fundAccount;}
			set{fundAccount=value;}
		}
		int requestNum;
		public int RequestNum{
			get{return requestNum;}
			set{requestNum=value;}
		}
		char weaveType;
		public char WeaveType{
			get{return weaveType;}
			set{weaveType=value;}
		}
		char sortDirection;
		public char SortDirection{
			get{return sortDirection;}
			set{sortDirection=value;}
		}
		char roleType;
		public char RoleType{
			get{return roleType;}
			set{roleType=value;}
		}
		string arbitCode;
		public string ArbitCode{
			get{return arbitCode;}
			set{arbitCode=value;}
		}
		int entrustNo;
		public int EntrustNo{
			get{return entrustNo;}
			set{entrustNo=value;}
		}
		int directNo;
		public int DirectNo{
			get{return directNo;}
			set{directNo=value;}
		}
		int entrustSerialNo;
		public int EntrustSerialNo{
			get{return entrustSerialNo;}
			set{entrustSerialNo=value;}
		}
		string ptcombiNo;
		public string PtcombiNo{
			get{return ptcombiNo;}
			set{ptcombiNo=value;}
		}
		string futuCode;
		public string FutuCode{
			get{return futuCode;}
			set{futuCode=value;}
		}
		string enEntrustStatus;
		public string EnEntrustStatus{
			get{return enEntrustStatus;}
			set{enEntrustStatus=value;}
		}
		char entrustType;
		public char EntrustType{
			get{return entrustType;}
			set{entrustType=value;}
		}
		string exchangeType;
		public string ExchangeType{
			get{return exchangeType;}
			set{exchangeType=value;}
		}
		int beginDate;
		public int BeginDate{
			get{return beginDate;}
			set{beginDate=value;}
		}
		int endDate;
		public int EndDate{
			get{return endDate;}
			set{endDate=value;}
		}
		string positionStr;
		public string PositionStr{
			get{return positionStr;}
			set{positionStr=value;}
		}
		/// <summary>
		/// Runs on every read and caches nothing: Password goes through PwdString2Byte and then
		/// Crypto.EncodeExCSharp. InitParams sends this result, not Password.
		/// </summary>
		public byte[] Pwd{
			get{
			return Crypto.EncodeExCSharp((((Password).PwdString2Byte())));
			}
		}
		/// <summary>
		/// Fixed at 8020008, the number in the class name, so every instance reports the same
		/// function.
		/// </summary>
		public int FunctionID{
			get{
			return 8020008;
			}
		}
		/// <summary>
		/// Declares all fields before adding any value, because the AddValue calls name no field
		/// and follow declaration order. The thirty AddField calls and the thirty AddValue calls
		/// must stay aligned one to one. For example, the seventh field declared is "password" and
		/// the seventh value added is Pwd. Inserting, removing or reordering a line on only one
		/// side would shift every later value into the wrong field. Every field uses the same two
		/// trailing arguments.
		/// </summary>
		public void InitParams(IT2Packer packer,IT2DataHandler t2=null)
		{
			packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("operator_no",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			// Declared as TYPE_RAW because the matching value is the byte array from Pwd, not a
			// string.
			packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("trade_unit",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("trader_id",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("prod_account",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("broker_id",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("access_plat_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("request_num",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("weave_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("sort_direction",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("role_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("arbit_code",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("entrust_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("direct_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("entrust_serial_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("ptcombi_no",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("futu_code",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("en_entrust_status",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("entrust_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("begin_date",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("end_date",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("position_str",T2PackerFieldType.TYPE_STRING,16000000,4);
			// Adds the values as one row, from OpBranchNo through PositionStr, in declaration
			// order.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(PasswordType);
			// Reading Pwd here encodes the password at packing time. A change to Password after
			// InitParams returns does not reach this packer.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(TradeUnit);
			packer.AddValue(TraderId);
			packer.AddValue(ProdAccount);
			packer.AddValue(BrokerId);
			packer.AddValue(AccessPlatType);
			packer.AddValue(FundAccount);
			packer.AddValue(RequestNum);
			packer.AddValue(WeaveType);
			packer.AddValue(SortDirection);
			packer.AddValue(RoleType);
			packer.AddValue(ArbitCode);
			packer.AddValue(EntrustNo);
			packer.AddValue(DirectNo);
			packer.AddValue(EntrustSerialNo);
			packer.AddValue(PtcombiNo);
			packer.AddValue(FutuCode);
			packer.AddValue(EnEntrustStatus);
			packer.AddValue(EntrustType);
			packer.AddValue(ExchangeType);
			packer.AddValue(BeginDate);
			packer.AddValue(EndDate);
			packer.AddValue(PositionStr);
		}
		/// <summary>
		/// Sets no field, so anything the caller does not set is packed at its default. That is 0
		/// for ints, '\0' for chars and null for strings.
		/// </summary>
		public Req8020008()
		{
		}
	}	
}
