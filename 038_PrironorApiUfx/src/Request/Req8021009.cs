/*
 * Describes one request with function number 8021009 as a set of settable values that get written
 * into a T2 packer. A caller fills the properties and then calls InitParams with a packer. That
 * method first declares twelve named fields and then appends one value per field in the same
 * order, so the Nth value belongs to the Nth field. The password is not sent as typed: the Pwd
 * property converts and encodes it each time it is read, and the result goes out as a raw field.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;
namespace Prironor.Api.Ufx.Request
{
	public class Req8021009 : IApiReq
	{
		/// <summary>
		/// Kept for the IApiReq contract only; InitParams never writes it into the packer, so it is
		/// not among the sent fields.
		/// </summary>
		private int requestId;

		private int opBranchNo;

		private char opEntrustWay;

		private string opStation;

		private int branchNo;

		private string operatorNo;

		private string password;

		private char passwordType;

		private string userToken;

		private string traderId;

		private string ptcombiNo;

		private int requestNum;

		private string positionStr;

		public int RequestID
		{
			get { return requestId; }
			set { requestId = value; }
		}
		
		public int OpBranchNo
		{
			get { return opBranchNo; }
			set { opBranchNo = value; }
		}
		
		public char OpEntrustWay
		{
			get { return opEntrustWay; }
			set { opEntrustWay = value; }
		}
		
		public string OpStation
		{
			get { return opStation; }
			set { opStation = value; }
		}
		
		public int BranchNo
		{
			get { return branchNo; }
			set { branchNo = value; }
		}
		
		public string OperatorNo
		{
			get { return operatorNo; }
			set { operatorNo = value; }
		}
		
		public string Password
		{
			get { return password; }
			set { password = value; }
		}
		
		public char PasswordType
		{
			get { return passwordType; }
			set { passwordType = value; }
		}
		
		public string UserToken
		{
			get { return userToken; }
			set { userToken = value; }
		}
		
		public string TraderId
		{
			get { return traderId; }
			set { traderId = value; }
		}
		
		public string PtcombiNo
		{
			get { return ptcombiNo; }
			set { ptcombiNo = value; }
		}
		
		public int RequestNum
		{
			get { return requestNum; }
			set { requestNum = value; }
		}
		
		public string PositionStr
		{
			get { return positionStr; }
			set { positionStr = value; }
		}

		/// <summary>
		/// Computed on every read from the current Password. The string is turned into bytes by
		/// Tool.PwdString2Byte and then passed through Crypto.EncodeExCSharp, so a later change to
		/// Password changes what is packed next.
		/// </summary>
		public byte[] Pwd => Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));

		public int FunctionID => 8021009;

		/// <summary>
		/// The field declarations must stay in step with the AddValue calls below. Inserting or
		/// reordering on one side alone would shift every later value into the wrong field.
		/// </summary>
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			// The encoded byte array fills the field declared as TYPE_RAW; the plain Password
			// string is never packed.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(TraderId);
			packer.AddValue(PtcombiNo);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
		}



		/// <summary>
		/// Each new instance registers a logger under event number 1022, keyed by its runtime type
		/// name, so a subclass would log under its own name.
		/// </summary>
		public Req8021009()
		{
			LogHelper.createLogger_EventNO(1022, GetType().ToString());
		}

	}
}
