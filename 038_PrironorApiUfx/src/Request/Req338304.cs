/*
 * Holds the input parameters for API function 338304 and writes them into a T2 packer as a single
 * record. Callers set the properties, then call InitParams, which first declares fifteen fields
 * with their types and then appends one value for each field in the same order. The password
 * reaches the packer only through Pwd, which converts and encodes Password each time it is read.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;
namespace Prironor.Api.Ufx.Request
{
	//请求参数
	public class Req338304 : IApiReq
	{
		private int requestID;
		private int opBranchNo;
		private char opEntrustWay;
		private string opStation;
		private int branchNo;
		private string operatorNo;
		private string userToken;
		private string tradeUnit;
		private string exchangeType;
		private string futuCode;
		private int requestNum;
		private string positionStr;
		private string clientId;
		private string fundAccount;
		private char futufareType;
		private string futucodeType;
		private char entrustBs;
		private char futuProductType;
		private string password;

		//请求id
		public int RequestID{
		// Every accessor and the constructor carry NoInlining, so the JIT keeps each one as a
		// separate call rather than folding it into its caller.
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.requestID;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.requestID=value;}
		}
		//拍发站点营业部
		public int OpBranchNo{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.opBranchNo;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.opBranchNo=value;}
		}
		//委托方式
		public char OpEntrustWay{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.opEntrustWay;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.opEntrustWay=value;}
		}
		//委托站点
		public string OpStation{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.opStation;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.opStation=value;}
		}
		//操作员所在营业部
		public int BranchNo{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.branchNo;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.branchNo=value;}
		}
		//操作员代码
		public string OperatorNo{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.operatorNo;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.operatorNo=value;}
		}
		//委托令牌
		public string UserToken{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.userToken;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.userToken=value;}
		}
		//交易单元
		public string TradeUnit{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.tradeUnit;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.tradeUnit=value;}
		}
		//交易所类别
		public string ExchangeType{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.exchangeType;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.exchangeType=value;}
		}
		//期货代码
		public string FutuCode{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.futuCode;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.futuCode=value;}
		}
		/// <summary>
		/// Packed as an INT value, the fourteenth field declared in InitParams.
		/// </summary>
		public int RequestNum{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.requestNum;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.requestNum=value;}
		}
		//持仓类型
		public string PositionStr{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.positionStr;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.positionStr=value;}
		}
		//客户代码
		public string ClientId{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.clientId;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.clientId=value;}
		}
		//资金账号
		public string FundAccount{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.fundAccount;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.fundAccount=value;}
		}
		//期货费用类别
		public char FutufareType{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.futufareType;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.futufareType=value;}
		}
		//期货代码类别
		public string FutucodeType{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.futucodeType;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.futucodeType=value;}
		}
		//委托方向
		public char EntrustBs{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.entrustBs;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.entrustBs=value;}
		}
		//期货产品类型
		public char FutuProductType{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.futuProductType;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.futuProductType=value;}
		}
		//用户登录密码
		public string Password{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return this.password;}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set{this.password=value;}
		}
		/// <summary>
		/// Has no setter and no cached value: each read converts the current Password with
		/// Tool.PwdString2Byte and passes the result to Crypto.EncodeExCSharp. A change to Password
		/// therefore shows up on the next read.
		/// </summary>
		public byte[] Pwd{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get{return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));}
		}
		
		/// <summary>
		/// Leaves every field at its default: ints at 0, chars at '\0' and strings at null. Any
		/// property the caller does not set goes to the packer with that default.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req338304()
		{
		}

		//api 功能号
		public int FunctionID
		{
			// Fixed for this type and equal to the number in the class name. It does not depend on
			// any property value.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get{return 338304;}  
		}
		//初始化参数
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// All field declarations must come before any AddValue call, and their order sets the
			// column order. Each field name is produced at run time by StrDecryptCsharp.Decrypt
			// from a stored EncryptCsharpStr entry. Every field is declared with the same last two
			// arguments, 16000000 and 4.
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.LSHGQKM)), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.AhZUwHr)), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.CIMlPvNs)), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.ByjEr)), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.ogaqS)), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.skQu)), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// This seventh field is declared as TYPE_RAW because its value, Pwd, is a byte array,
			// not a string.
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.YHCDldIhkj)), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.ceQRMdVaNl)), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.vcQTLOclfxI)), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.itysgMiDQ)), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.FlZEXSs)), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.sLZOfbEqynD)), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.QRqYEhWJ)), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.unCmJj)), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(((string)(object)StrDecryptCsharp.Decrypt(EncryptCsharpStr.bLAIjJNgXEW)), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values are matched to fields by position, not by name. For example, the first value
			// is an int to fit the first TYPE_INT field, and the second is a char to fit the
			// TYPE_CHAR field. Reordering, adding or removing a line here or among the
			// declarations shifts every later value into the wrong field.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.ClientId);
			packer.AddValue(this.FundAccount);
			// Reading Pwd here runs the password conversion and encoding, so Password must already
			// be set before InitParams is called.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.FutufareType);
			packer.AddValue(this.FutucodeType);
			packer.AddValue(this.FutuCode);
			packer.AddValue(this.EntrustBs);
			packer.AddValue(this.FutuProductType);
			// The count and the position string close the record. They are the fourteenth and
			// fifteenth values, matching the TYPE_INT and TYPE_STRING fields declared last.
			packer.AddValue(this.RequestNum);
			packer.AddValue(this.PositionStr);
		}
	}
}
