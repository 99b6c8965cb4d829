/*
 * Holds the inputs for request 6117002 and writes them into a T2 packer for sending. A caller sets
 * the public properties, reads FunctionID to identify the request, then calls InitParams.
 * InitParams declares thirteen fields and appends one value for each, in matching order. The
 * password is never packed as entered: the Pwd property converts and encodes it at the moment
 * InitParams reads it, so Password must already hold its final value. RequestID is stored on the
 * object but not written to the packer.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Each property wraps one private field with no checks, so any value set, including a null
	/// string, reaches InitParams unchanged.
	/// </summary>
	public class Req6117002 : IApiReq
	{
		#region 业务参数

		//序号
		private int m_nRequestID;

		public int RequestID
		{
			get { return m_nRequestID; }
			set { m_nRequestID = value; }
		}

		//操作分支
		private int m_nOpBranchNo;
	    
		public int OpBranchNo
		{
			get { return m_nOpBranchNo; }
			set { m_nOpBranchNo = value; }
		}

        //操作员代码
		private string m_sOperatorNo;
	    
		public string OperatorNo
		{
			get { return m_sOperatorNo; }
			set { m_sOperatorNo = value; }
		}

        //操作方式
		private char m_cOpEntrustWay;
	    
		public char OpEntrustWay
		{
			get { return m_cOpEntrustWay; }
			set { m_cOpEntrustWay = value; }
		}

        //操作站点
		private string m_sOpStation;
	    
		public string OpStation
		{
			get { return m_sOpStation; }
			set { m_sOpStation = value; }
		}

        //分支机构
		private int m_nBranchNo;
	    
		public int BranchNo
		{
			get { return m_nBranchNo; }
			set { m_nBranchNo = value; }
		}

        //交易单元
		private string m_sTradeUnit;
	    
		public string TradeUnit
		{
			get { return m_sTradeUnit; }
			set { m_sTradeUnit = value; }
		}

        //密码类别
		private char m_cPasswordType;
	    
		public char PasswordType
		{
			get { return m_cPasswordType; }
			set { m_cPasswordType = value; }
		}

        //交易密码
		private string m_sPassword;
	    
		public string Password
		{
			get { return m_sPassword; }
			set { m_sPassword = value; }
		}


        //用户令牌
		private string m_sUserToken;
	    
		public string UserToken
		{
			get { return m_sUserToken; }
			set { m_sUserToken = value; }
		}

        //成批标志
		private char m_cBatchFlag;
	    
		public char BatchFlag
		{
			get { return m_cBatchFlag; }
			set { m_cBatchFlag = value; }
		}

        //市场代码
		private string m_sExchangeType;
	    
		public string ExchangeType
		{
			get { return m_sExchangeType; }
			set { m_sExchangeType = value; }
		}

        //委托号
		private int m_nEntrustNo;
	    
		public int EntrustNo
		{
			get { return m_nEntrustNo; }
			set { m_nEntrustNo = value; }
		}

        //机构属性
		private char m_cOrganProp;
	    
		public char OrganProp
		{
			get { return m_cOrganProp; }
			set { m_cOrganProp = value; }
		}


        //加密密码
		public byte[] Pwd
		{
			// Recomputed on every read from the current Password: Tool.PwdString2Byte turns the
			// text into bytes and Crypto.EncodeExCSharp encodes them, so no encoded copy is kept
			// on the object.
			get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));  }
		}
		#endregion

		public Req6117002()
		{
		}

		#region IApiReq成员

		public int FunctionID
		{
			get
			{
				// Fixed code that identifies this request; it is the number in the class name.
				return 6117002;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Declares the whole field layout first; AddValue names no field, so the values below
			// are paired with these fields by position.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Declared as raw because the value packed for it is the encoded byte array from Pwd,
			// not the plain Password string.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4); 
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("batch_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("organ_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

			// Thirteen values, one for each field above and in the same order; adding, removing or
			// reordering a field needs the same change here.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(BatchFlag);
			packer.AddValue(ExchangeType);
			packer.AddValue(EntrustNo);
			packer.AddValue(OrganProp);
		}

		#endregion
	}
}
