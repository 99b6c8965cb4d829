/*
 * Builds the request for function 338220. A caller sets the plain properties, then passes a packer
 * to InitParams, which declares fourteen fields and appends one row of values. The field
 * declarations and the value appends are two parallel sequences, so the n-th AddValue fills the
 * n-th AddField. The password is sent only as the byte array that Pwd derives from Password each
 * time it is read. RequestID is held here but is not packed.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// 股指期货撤销状态报价
	/// </summary>
	public class Req338220 : IApiReq
	{
		/// <summary>
		/// 功能号
		/// </summary>
		public int FunctionID
		{
			
			
			get
			{
				
				
				// This value is the same for every instance, and with no setter it cannot vary per
				// request.
				return 338220;
				
				
			}
		}

		/// <summary>
		/// 委托请求号
		/// </summary>
		int requestId;
		/// <summary>
		/// Stored for the caller only; InitParams does not pack this value.
		/// </summary>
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
		
		
		/// <summary>
		/// 操作分公司代码
		/// </summary>
		int opBranchNo;
		public int OpBranchNo
		{
			
			
			get
			{
				
				
				
				return opBranchNo;
				
				
			}
			set
			{
				
				
				
				opBranchNo = value;
				
				
			}
		}
		
		
		/// <summary>
		/// 委托方式
		/// </summary>
		char opEntrustWay;
		public char OpEntrustWay
		{
			
			
			get
			{
				
				
				
				return opEntrustWay;
				
				
			}
			set
			{
				
				
				
				opEntrustWay = value;
				
				
			}
		}
		
		
		/// <summary>
		/// 客户委托地址
		/// </summary>
		string opStation;
		public string OpStation
		{
			
			
			get
			{
				
				
				
				return opStation;
				
				
			}
			set
			{
				
				
				
				opStation = value;
				
				
			}
		}
		
		
		/// <summary>
		/// 分支机构代码
		/// </summary>
		int branchNo;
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
		
		
		/// <summary>
		/// 客户代码
		/// </summary>
		string clientId;
		public string ClientId
		{
			
			
			get
			{
				
				
				
				return clientId;
				
				
			}
			set
			{
				
				
				
				clientId = value;
				
				
			}
		}
		
		
		/// <summary>
		/// 客户资金账号
		/// </summary>
		string fundAccount;
		public string FundAccount
		{
			
			
			get
			{
				
				
				
				return fundAccount;
				
				
			}
			set
			{
				
				
				
				fundAccount = value;
				
				
			}
		}
		
		
		/// <summary>
		/// 密码
		/// </summary>
		string password;
		/// <summary>
		/// Holds the plain text; only its encoded form, read through Pwd, reaches the packer.
		/// </summary>
		public string Password
		{
			
			
			get
			{
				
				
				
				return password;
				
				
			}
			set
			{
				
				
				
				password = value;
				
				
			}
		}
		
		/// <summary>
		/// 密码(byte[])
		/// </summary>
		public byte[] Pwd
		{
			
			
			get
			{
				
				
				
				// Computed again on every read: Tool.PwdString2Byte turns Password into bytes, and
				// the result goes through Crypto.EncodeExCSharp. A change to Password therefore
				// shows up on the next read, with no cached copy to clear.
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
				
				
			}
		}
		
		
		/// <summary>
		/// 密码类别
		/// </summary>
		char passwordType;
		public char PasswordType
		{
			
			
			get
			{
				
				
				
				return passwordType;
				
				
			}
			set
			{
				
				
				
				passwordType = value;
				
				
			}
		}
		
		
		/// <summary>
		/// 用户权限令牌
		/// </summary>
		string userToken;
		public string UserToken
		{
			
			
			get
			{
				
				
				
				return userToken;
				
				
			}
			set
			{
				
				
				
				userToken = value;
				
				
			}
		}
		
		
		/// <summary>
		/// 期货交易所类别
		/// </summary>
		string futuExchType;
		public string FutuExchType
		{
			
			
			get
			{
				
				
				
				return futuExchType;
				
				
			}
			set
			{
				
				
				
				futuExchType = value;
				
				
			}
		}
		
		
		/// <summary>
		/// 期权下单流水号
		/// </summary>
		int quoteNo;
		public int QuoteNo
		{
			
			
			get
			{
				
				
				
				return quoteNo;
				
				
			}
			set
			{
				
				
				
				quoteNo = value;
				
				
			}
		}
		
		
		/// <summary>
		/// 原委托编号
		/// </summary>
		string confirmId;
		public string ConfirmId
		{
			
			
			get
			{
				
				
				
				return confirmId;
				
				
			}
			set
			{
				
				
				
				confirmId = value;
				
				
			}
		}
		
		
		/// <summary>
		/// 请求会话号
		/// </summary>
		int sessionNo;
		public int SessionNo
		{
			
			
			get
			{
				
				
				
				return sessionNo;
				
				
			}
			set
			{
				
				
				
				sessionNo = value;
				
				
			}
		}
		
		
		/// <summary>
		/// 下单请求序列号
		/// </summary>
		string quoteReference;
		public string QuoteReference
		{
			
			
			get
			{
				
				
				
				return quoteReference;
				
				
			}
			set
			{
				
				
				
				quoteReference = value;
				
				
			}
		}
		
		
		public Req338220()
		{
		}

		/// <summary>
		/// Writes the field list first and then a single row of values, in matching positions.
		/// Adding a property means inserting its AddField and its AddValue at the same index in
		/// both sequences, or every later value lands under the wrong field.
		/// </summary>
		public void InitParams(IT2Packer packer,IT2DataHandler t2 = null)
		{
			
				// Every field passes the same 16000000 and 4 arguments, so only the name and type
				// differ. Each type must suit the property packed at the same position below: INT
				// for int, CHAR for char, STRING for string and RAW for the byte array.
				packer.AddField("23780",T2PackerFieldType.TYPE_INT,16000000, 4);
			
				packer.AddField("18858",T2PackerFieldType.TYPE_CHAR,16000000, 4);
			
				packer.AddField("11078",T2PackerFieldType.TYPE_STRING,16000000, 4);
			
				packer.AddField("906",T2PackerFieldType.TYPE_INT,16000000, 4);
			
				packer.AddField("9286",T2PackerFieldType.TYPE_STRING,16000000, 4);
			
				packer.AddField("928",T2PackerFieldType.TYPE_STRING,16000000, 4);
			
				// This RAW field is the seventh declared, so it pairs with the seventh value, Pwd,
				// which is the only byte array in the row.
				packer.AddField("23838",T2PackerFieldType.TYPE_RAW,16000000, 4);
			
				packer.AddField("23808",T2PackerFieldType.TYPE_CHAR,16000000, 4);
			
				packer.AddField("8502",T2PackerFieldType.TYPE_STRING,16000000, 4);
			
				packer.AddField("5820",T2PackerFieldType.TYPE_STRING,16000000, 4);
			
				packer.AddField("13488",T2PackerFieldType.TYPE_INT,16000000, 4);
			
				packer.AddField("3256",T2PackerFieldType.TYPE_STRING,16000000, 4);
			
				packer.AddField("8662",T2PackerFieldType.TYPE_INT,16000000, 4);
			
				packer.AddField("13574",T2PackerFieldType.TYPE_STRING,16000000, 4);
			
			// Values follow the field order exactly. A property that was never set goes in with
			// its default: 0 for int, '\0' for char and null for string.
			packer.AddValue(OpBranchNo);
			
			packer.AddValue(OpEntrustWay);
			
			packer.AddValue(OpStation);
			
			packer.AddValue(BranchNo);
			
			packer.AddValue(ClientId);
			
			packer.AddValue(FundAccount);
			
			// Reading Pwd here runs the encoding, so Password has to be set before InitParams is
			// called.
			packer.AddValue(Pwd);
			
			packer.AddValue(PasswordType);
			
			packer.AddValue(UserToken);
			
			packer.AddValue(FutuExchType);
			
			packer.AddValue(QuoteNo);
			
			packer.AddValue(ConfirmId);
			
			packer.AddValue(SessionNo);
			
			// This is the fourteenth and last value, and it pairs with field 13574; the row is
			// complete once it is added.
			packer.AddValue(QuoteReference);
			

		}
	}
}
